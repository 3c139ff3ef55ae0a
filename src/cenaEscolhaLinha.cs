/*
 * Lets the player pick a bus line for the map chosen earlier and shows its preview image. It then
 * stores the line and the tile to start on before loading the map. Start fills the dropdown from a
 * fixed list per map, with a separate list when MEPCONTROL.ehRodoviario is set.
 * SalvaLinhaEVaiproMapa turns the caption text into a tile string through fixed tables, writes
 * both to CyveviaPrefs and calls ProtonConstantes.CarregaMapaAgora. Escape returns to the map
 * choice scene; arrows and Enter call the same methods as the buttons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class cenaEscolhaLinha : MonoBehaviour
{
    
	private string nomeDoMapa;

	private string nomeDoEntryPoint;

	public Dropdown listaEscolhaLinha;

	public Text textoLinhaEscolhida;
	
	public RawImage imgDemoLinha;

	private void Update()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			// Collects and unloads assets no longer referenced, such as earlier preview textures,
			// before going back.
			System.GC.Collect();
			Resources.UnloadUnusedAssets();
			SceneManager.LoadScene("LOAD3_cenaEscolhaMapa");
		}
		else if (Input.GetKeyUp(KeyCode.LeftArrow))
		{
			this.SetasVoltarAvancar(-1);
		}
		else if (Input.GetKeyUp(KeyCode.RightArrow))
		{
			this.SetasVoltarAvancar(1);
		}
		else if (Input.GetKeyUp(KeyCode.Return))
		{
			this.SalvaLinhaEVaiproMapa();
		}
	}
	
	/// <summary>
	/// Moves the selection by indice with wrap-around. With 38 options, 37 and +1 give 0, 0 and -1
	/// give 37, and 5 and +1 give 6. Any exception resets the selection to the first option.
	/// </summary>
	public void SetasVoltarAvancar(int indice)
	{
		try
		{
			if (this.listaEscolhaLinha.value == this.listaEscolhaLinha.options.Count - 1 && indice > 0)
			{
				this.listaEscolhaLinha.value = 0;
			}
			else if (this.listaEscolhaLinha.value == 0 && indice < 0)
			{
				this.listaEscolhaLinha.value = this.listaEscolhaLinha.options.Count - 1;
			}
			else
			{
				this.listaEscolhaLinha.value += indice;
			}
		}
		catch
		{
			this.listaEscolhaLinha.value = 0;
		}
	}
	
	private void Start()
	{
		// "Aricanduva" is used when no map was stored.
		this.nomeDoMapa = CyveviaPrefs.GetString("mapa", "Aricanduva");
		List<string> linhas = new List<string>();
		// In this mode only "UBETA" has lines; any other map leaves the list empty.
		if (MEPCONTROL.ehRodoviario)
		{
            if (this.nomeDoMapa == "UBETA")
            {
                linhas.Add("111");
                linhas.Add("22");
                linhas.Add("333");
                linhas.Add("etc");
            }
		}
		else 
		{
			// Both map variants share one list. List order is dropdown order, and a name must
			// match a branch in SalvaLinhaEVaiproMapa to get its own start tile.
			if (this.nomeDoMapa == "Aricanduva" || this.nomeDoMapa == "AricanduvaHD")
			{
				linhas.Add("101C-10 TP");
				linhas.Add("101C-10 TS");
				linhas.Add("1022-10 TP");
				linhas.Add("1022-10 TS");
				linhas.Add("407B-10 TP");
				linhas.Add("407B-10 TS");
				linhas.Add("407U-10 TP");
				linhas.Add("407U-10 TS");
				linhas.Add("123TRO TP");
				linhas.Add("123TRO TS");
				linhas.Add("767 TP");
				linhas.Add("768 TP");
				linhas.Add("2027-10 TP");
				linhas.Add("2027-10 TS");
				linhas.Add("407U-51 TP");
				linhas.Add("407U-51 TS");
				linhas.Add("127TRO TP");
				linhas.Add("127TRO TS");
				linhas.Add("880 TP");
				linhas.Add("880 TS");
				linhas.Add("3207-10 TP");
                linhas.Add("3209-10 TP");
				linhas.Add("4520-10 TP");
				linhas.Add("4520-10 TS");
				linhas.Add("5367-10 TP");
				linhas.Add("5367-10 TS");
                linhas.Add("515W-10 TP");
                linhas.Add("575Y-10 TP");
				linhas.Add("575Y-10 TS");
				linhas.Add("7700-10 TP");
				linhas.Add("7700-10 TS");
				linhas.Add("7700-51 TP");
				linhas.Add("7700-51 TS");
                linhas.Add("129I-10 TP");
                linhas.Add("129I-10 TS");
                linhas.Add("3005-10 TP");
                linhas.Add("3005-10 TS");
				linhas.Add("Garagem 1");
			}
			else if (this.nomeDoMapa == "Matagal")
			{
				linhas.Add("100-01");
				linhas.Add("100-02");
			}
			else if (this.nomeDoMapa == "Longeee")
			{
				linhas.Add("1");
				linhas.Add("2");
			}
			else if (this.nomeDoMapa == "Polo Industrial")
			{
				linhas.Add("1 TP");
				linhas.Add("1 TS");
				linhas.Add("2 TP");
				linhas.Add("2 TS");
				linhas.Add("3 TP");
				linhas.Add("3 TS");
				linhas.Add("4 TP");
				linhas.Add("4 TS");
				linhas.Add("5 TP");
				linhas.Add("6 TP");
			}
			else
			{
				linhas.Add("TREINAMENTO");
			}
		}

            // Clearing first keeps only this map's lines, and the preview is refreshed so it
            // matches the first option.
            this.listaEscolhaLinha.ClearOptions();
            this.listaEscolhaLinha.AddOptions(linhas);
            this.listaLinhasTrocouAtualizaVisualizacao();
        }
	
	public void listaLinhasTrocouAtualizaVisualizacao()
	{
		// Uses the caption text, not the dropdown index, so it depends on the label already
		// showing the selected option.
		this.nomeDoEntryPoint = this.textoLinhaEscolhida.text;
		
		// Example: map "Aricanduva" and line "880 TP" give "imgsLinhas/Aricanduva/880 TP". A
		// missing asset makes Resources.Load return null, which clears the image.
		string caminhoTextura = "imgsLinhas/" + this.nomeDoMapa + "/" + this.nomeDoEntryPoint;
		try
		{
			this.imgDemoLinha.texture = Resources.Load(caminhoTextura) as Texture;
		}
		catch
		{
			this.imgDemoLinha.texture = null;
		}

		// Lets the previous preview texture be released now that the RawImage no longer references
		// it.
		GC.Collect();
		Resources.UnloadUnusedAssets();
	}

	public void SalvaLinhaEVaiproMapa()
	{
		this.nomeDoEntryPoint = this.textoLinhaEscolhida.text;
		// An empty caption leaves the earlier "entrypoint" value in the prefs.
		if (this.nomeDoEntryPoint != "")
		{
			CyveviaPrefs.SetString("entrypoint", this.nomeDoEntryPoint);
		}
        
		// In this mode the table checks "Aricanduva", so lines of any other map keep the field's
		// current tile.
		if (MEPCONTROL.ehRodoviario == true)
		{
			if (this.nomeDoMapa.Equals("Aricanduva"))
			{
				string linha = this.nomeDoEntryPoint;
				if (linha != null)
				{
					if (linha == "111")
					{
						this.nomeDoPrimeiroTile = "0x0";
					}
					else if (linha == "222")
					{
						this.nomeDoPrimeiroTile = "0x0";
					}
				}
			}
		}
		else if (this.nomeDoMapa.Equals("Aricanduva") || this.nomeDoMapa == "AricanduvaHD")
		{
			// Each line name maps to a fixed tile string: for example "880 TS" gives "-4x0" and
			// "3207-10 TP" gives "-7x-6". A name with no branch keeps the current tile.
			string linha = this.nomeDoEntryPoint;
			if (linha != null)
			{
				if (linha == "101C-10 TP")
				{
					this.nomeDoPrimeiroTile = "0x0";
				}
				else if (linha == "101C-10 TS")
				{
					this.nomeDoPrimeiroTile = "0x1";
				}
				else if (linha == "1022-10 TP")
				{
					this.nomeDoPrimeiroTile = "-1x0";
				}
				else if (linha == "1022-10 TS")
				{
					this.nomeDoPrimeiroTile = "0x1";
				}
				else if (linha == "Garagem 1")
				{
					this.nomeDoPrimeiroTile = "-1x0";
				}
				else if (linha == "407B-10 TP")
				{
					this.nomeDoPrimeiroTile = "0x0";
				}
				else if (linha == "407B-10 TS")
				{
					this.nomeDoPrimeiroTile = "0x4";
				}
				else if (linha == "407U-10 TP")
				{
					this.nomeDoPrimeiroTile = "-1x0";
				}
				else if (linha == "407U-10 TS")
				{
					this.nomeDoPrimeiroTile = "0x4";
				}
				else if (linha == "767 TP")
				{
					this.nomeDoPrimeiroTile = "-1x4";
				}
				else if (linha == "768 TP")
				{
					this.nomeDoPrimeiroTile = "-1x4";
				}
				else if (linha == "123TRO TP")
				{
					this.nomeDoPrimeiroTile = "-1x4";
				}
				else if (linha == "123TRO TS")
				{
					this.nomeDoPrimeiroTile = "-1x0";
				}
				else if (linha == "2027-10 TP")
				{
					this.nomeDoPrimeiroTile = "0x0";
				}
				else if (linha == "2027-10 TS")
				{
					this.nomeDoPrimeiroTile = "-4x0";
				}
				else if (linha == "407U-51 TP")
				{
					this.nomeDoPrimeiroTile = "-4x0";
				}
				else if (linha == "407U-51 TS")
				{
					this.nomeDoPrimeiroTile = "0x4";
				}
				else if (linha == "127TRO TP")
				{
					this.nomeDoPrimeiroTile = "-1x4";
				}
				else if (linha == "127TRO TS")
				{
					this.nomeDoPrimeiroTile = "-4x0";
				}
				else if (linha == "880 TP")
				{
					this.nomeDoPrimeiroTile = "-3x2";
				}
				else if (linha == "880 TS")
				{
					this.nomeDoPrimeiroTile = "-4x0";
				}
				else if (linha == "3207-10 TP")
				{
					this.nomeDoPrimeiroTile = "-7x-6";
				}
				else if (linha == "3209-10 TP")
				{
					this.nomeDoPrimeiroTile = "-7x-6";
				}
				else if (linha == "4520-10 TP")
				{
					this.nomeDoPrimeiroTile = "-7x-6";
				}
				else if (linha == "4520-10 TS")
				{
					this.nomeDoPrimeiroTile = "-7x-2";
				}
				else if (linha == "5367-10 TP")
				{
					this.nomeDoPrimeiroTile = "-6x-1";
				}
				else if (linha == "5367-10 TS")
				{
					this.nomeDoPrimeiroTile = "-7x-2";
				}
				else if (linha == "515W-10 TP")
				{
					this.nomeDoPrimeiroTile = "-6x0";
				}
				else if (linha == "575Y-10 TP")
				{
					this.nomeDoPrimeiroTile = "-6x0";
				}
				else if (linha == "575Y-10 TS")
				{
					this.nomeDoPrimeiroTile = "-1x0";
				}
				else if (linha == "7700-10 TP")
				{
					this.nomeDoPrimeiroTile = "-7x-6";
				}
				else if (linha == "7700-10 TS")
				{
					this.nomeDoPrimeiroTile = "-4x0";
				}
				else if (linha == "7700-51 TP")
				{
					this.nomeDoPrimeiroTile = "-7x-6";
				}
				else if (linha == "7700-51 TS")
				{
					this.nomeDoPrimeiroTile = "0x4";
				}
				else if (linha == "129I-10 TP")
				{
					this.nomeDoPrimeiroTile = "-2x0";
				}
				else if (linha == "129I-10 TS")
				{
					this.nomeDoPrimeiroTile = "-5x0";
				}
				else if (linha == "3005-10 TP")
				{
					this.nomeDoPrimeiroTile = "-7x-6";
				}
				else if (linha == "3005-10 TS")
				{
					this.nomeDoPrimeiroTile = "-5x-6";
				}
			}
		}
		else if (this.nomeDoMapa.Equals("Matagal"))
		{
			string linha = this.nomeDoEntryPoint;
			if (linha != null)
			{
				if (linha == "100-01")
				{
					this.nomeDoPrimeiroTile = "0x0";
				}
				else if (linha == "100-02")
				{
					this.nomeDoPrimeiroTile = "0x1";
				}
			}
		}
		// The tile is written even when no branch matched, and Save runs before the map load
		// starts.
		CyveviaPrefs.SetString("tileQueTemOEntryPoint", this.nomeDoPrimeiroTile);
		CyveviaPrefs.Save();
		GC.Collect();
		Resources.UnloadUnusedAssets();
		ProtonConstantes.CarregaMapaAgora();
	}

	/// <summary>
	/// Start tile stored under "tileQueTemOEntryPoint". It begins at "0x0" and keeps its value for
	/// lines with no table entry, such as the "Polo Industrial" and "Longeee" lines or
	/// "TREINAMENTO".
	/// </summary>
	private string nomeDoPrimeiroTile = "0x0";

}
