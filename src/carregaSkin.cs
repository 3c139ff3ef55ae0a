/*
 * Paints a bus skin texture onto a set of renderers, and optionally onto a second set for a
 * trailer. Start reads the bus, skin and file names from CyveviaPrefs once, builds a Resources
 * path and a device-folder path, then calls AlteraSkinDoBusao, which picks the built-in or the
 * folder source by the "usarSkinEmbutida" pref. Both sources end in the same per-renderer step:
 * set the main texture, then pick the Standard shader (metallic 0, glossiness 1) or Diffuse by
 * MEPCONTROL.usarReflexos. AlteraSkinDemonstracao lets other code push any texture onto the body
 * parts.
 */
using System.IO;
using System.IO.Compression;
using UnityEngine;

public class carregaSkin : MonoBehaviour
{
	/// <summary>
	/// Body renderers; reading Renderer.material gives each its own material instance, so changes
	/// here don't touch the shared asset.
	/// </summary>
	public Renderer[] pecasPraMudarSkin;

	public Renderer[] pecasPraMudarSkinT1;

	public bool usarTrailer1 = false;

	private string nomeDoOnibus;

	private string nomeDaTextura;

	private string caminhoDaTexturaCompleta;

	private string caminhoDaTexturaCompletaT1;

	private string pastaDaSkinNoAparelho;

	private string arquivoDaSkinNoAparelho;

	private string caminhoArquivoSkinDaPasta;

	private string caminhoArquivoSkinDaPastaT1;

	private Shader shaderStandard;

	private Shader shaderLegacy;
	
    
	private void Start()
	{
		// Shaders are looked up once here, and every paint method reads these fields, so they
		// expect Start to have run first.
		shaderStandard = Shader.Find("Standard");
		shaderLegacy = Shader.Find("Diffuse");

		this.nomeDoOnibus = CyveviaPrefs.GetString("bus", "pbc");
		this.nomeDaTextura = CyveviaPrefs.GetString("skin", "default");
		// Example: bus "pbc" and skin "default" give "onibus/pbc/skins/default", and the trailer
		// path puts "t1_" before the skin name: "onibus/pbc/skins/t1_default".
		this.caminhoDaTexturaCompleta = "onibus/" + this.nomeDoOnibus + "/skins/" + this.nomeDaTextura;
		if (this.usarTrailer1)
		{
			this.caminhoDaTexturaCompletaT1 = "onibus/" + this.nomeDoOnibus + "/skins/t1_" + this.nomeDaTextura;
		}
		this.arquivoDaSkinNoAparelho = CyveviaPrefs.GetString("skinDaPasta", "");
		this.pastaDaSkinNoAparelho = Application.persistentDataPath + "/skins/" + this.nomeDoOnibus + "/";
		this.caminhoArquivoSkinDaPasta = this.pastaDaSkinNoAparelho + this.arquivoDaSkinNoAparelho;
		if (this.usarTrailer1)
		{
			// The trailer file sits in the same folder as the body file, with "t1_" in front of
			// its name.
			this.caminhoArquivoSkinDaPastaT1 = this.pastaDaSkinNoAparelho + "t1_" + this.arquivoDaSkinNoAparelho;
		}
		// Paths are built only here, so later changes to these prefs are not picked up by later
		// calls to AlteraSkinDoBusao.
		this.AlteraSkinDoBusao();
	}
	
	public void AlteraSkinDoBusao()
	{
		// With the default of 1, the built-in Resources skin is used unless the pref holds another
		// value.
		if (CyveviaPrefs.GetInt("usarSkinEmbutida",1) == 1)
		{
			this.AlteraSkinEmbutida();
		}
		else
		{
			this.AlteraSkinDaPasta();
		}
	}
    
    

	private void AlteraSkinDaPasta()
	{
		// A missing file (or no file name) or one that is no image leaves the parts unpainted.
		byte[] data = File.Exists(this.caminhoArquivoSkinDaPasta) ? File.ReadAllBytes(this.caminhoArquivoSkinDaPasta) : null;
		// The 1x1 size is only a placeholder: LoadImage replaces size and format with those of the
		// decoded image, and returns false when the bytes can't be decoded.
		Texture2D textura = new Texture2D(1, 1, TextureFormat.RGB24, false);
		if (data != null && textura.LoadImage(data))
		{
			for (int i = 0; i < this.pecasPraMudarSkin.Length; i++)
			{
				// The per-renderer try keeps one failing part, such as an empty slot in the array,
				// from stopping the rest.
				try
				{
					this.pecasPraMudarSkin[i].material.mainTexture = null;
					this.pecasPraMudarSkin[i].material.mainTexture = textura;
					// Reflections on means Standard with no metallic look and full glossiness; off
					// means the simpler Diffuse shader.
					if(MEPCONTROL.usarReflexos == true)
					{
						this.pecasPraMudarSkin[i].material.shader = this.shaderStandard;
						this.pecasPraMudarSkin[i].material.EnableKeyword("_Metallic");
						this.pecasPraMudarSkin[i].material.EnableKeyword("_Glossiness");
						this.pecasPraMudarSkin[i].material.SetFloat("_Metallic", 0f);
						this.pecasPraMudarSkin[i].material.SetFloat("_Glossiness", 1f);
					}
					else
					{
						this.pecasPraMudarSkin[i].material.shader = this.shaderLegacy;
					}
				}
				catch
				{
					//empty catch
				}
			}
		}

		// The trailer skin is loaded and applied on its own, so a missing trailer file does not
		// stop the body skin, and the other way round.
		if (this.usarTrailer1)
		{
			
			byte[] dataT1 = File.Exists(this.caminhoArquivoSkinDaPastaT1) ? File.ReadAllBytes(this.caminhoArquivoSkinDaPastaT1) : null;
			Texture2D texturaT1 = new Texture2D(1, 1, TextureFormat.RGB24, false);
			if(dataT1 != null && texturaT1.LoadImage(dataT1))
			{
				for (int i = 0; i < this.pecasPraMudarSkinT1.Length; i++)
				{
					try
					{
						this.pecasPraMudarSkinT1[i].material.mainTexture = null;
						this.pecasPraMudarSkinT1[i].material.mainTexture = texturaT1;
						if(MEPCONTROL.usarReflexos == true)
						{
							this.pecasPraMudarSkinT1[i].material.shader = this.shaderStandard;
							this.pecasPraMudarSkinT1[i].material.EnableKeyword("_Metallic");
							this.pecasPraMudarSkinT1[i].material.EnableKeyword("_Glossiness");
							this.pecasPraMudarSkinT1[i].material.SetFloat("_Metallic", 0f);
							this.pecasPraMudarSkinT1[i].material.SetFloat("_Glossiness", 1f);
						}
						else
						{
							this.pecasPraMudarSkinT1[i].material.shader = this.shaderLegacy;
						}
					}
					catch
					{
						//empty catch
					}
				}
			}
		}
	}

	private void AlteraSkinEmbutida()
	{
		// Resources.Load gives null for a missing asset and the cast gives null for a non-texture;
		// the Unity object test below skips both.
		Texture textura = Resources.Load(this.caminhoDaTexturaCompleta) as Texture;
		if (textura)
		{
			for (int i = 0; i < this.pecasPraMudarSkin.Length; i++)
			{
				try
				{
					this.pecasPraMudarSkin[i].material.mainTexture = null;
					this.pecasPraMudarSkin[i].material.mainTexture = textura;
					if(MEPCONTROL.usarReflexos == true)
					{
						this.pecasPraMudarSkin[i].material.shader = this.shaderStandard;
						this.pecasPraMudarSkin[i].material.EnableKeyword("_Metallic");
						this.pecasPraMudarSkin[i].material.EnableKeyword("_Glossiness");
						this.pecasPraMudarSkin[i].material.SetFloat("_Metallic", 0f);
						this.pecasPraMudarSkin[i].material.SetFloat("_Glossiness", 1f);
					}
					else
					{
						this.pecasPraMudarSkin[i].material.shader = this.shaderLegacy;
					}
				}
				catch
				{
					//empty catch
				}
			}
		}

		if (this.usarTrailer1)
		{
			Texture texturaT1 = Resources.Load(this.caminhoDaTexturaCompletaT1) as Texture;
			if (texturaT1)
			{
				for (int i = 0; i < this.pecasPraMudarSkinT1.Length; i++)
				{
					try
					{
						this.pecasPraMudarSkinT1[i].material.mainTexture = null;
						this.pecasPraMudarSkinT1[i].material.mainTexture = texturaT1;
						if(MEPCONTROL.usarReflexos == true)
						{
							this.pecasPraMudarSkinT1[i].material.shader = this.shaderStandard;
							this.pecasPraMudarSkinT1[i].material.EnableKeyword("_Metallic");
							this.pecasPraMudarSkinT1[i].material.EnableKeyword("_Glossiness");
							this.pecasPraMudarSkinT1[i].material.SetFloat("_Metallic", 0f);
							this.pecasPraMudarSkinT1[i].material.SetFloat("_Glossiness", 1f);
						}
						else
						{
							this.pecasPraMudarSkinT1[i].material.shader = this.shaderLegacy;
						}
					}
					catch
					{
						//empty catch
					}
				}
			}
		}
	}
    
    
 
	/// <summary>
	/// Applies a caller-given texture to the body parts only, always with the Standard shader and
	/// without the metallic and glossiness settings; a null or destroyed texture is ignored and
	/// trailer parts stay as they are.
	/// </summary>
	public void AlteraSkinDemonstracao(Texture texturaDemo)
	{
		if (texturaDemo)
		{
			for (int i = 0; i < this.pecasPraMudarSkin.Length; i++)
			{
				try
				{
					this.pecasPraMudarSkin[i].material.mainTexture = null;
					this.pecasPraMudarSkin[i].material.mainTexture = texturaDemo;
					this.pecasPraMudarSkin[i].material.shader = this.shaderStandard;
				}
				catch
				{
					//empty catch
				}
			}
		}
	}
}
