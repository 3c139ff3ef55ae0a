using System.Collections;
using UnityEngine;

public class carregaSkinPC : MonoBehaviour
{
	public Renderer[] pecasPraMudarSkin;

	public Texture[] texturasEmbutidas;

	public string nomeDaTextura = "millenniumpbc.jpg";

	private int texturaEmbutidaAtual;

	private string caminhoDaTexturaCompleta;

	private IEnumerator Start()
	{
		this.caminhoDaTexturaCompleta = Application.persistentDataPath + "/skins/" + this.nomeDaTextura;
		if (System.IO.File.Exists(this.caminhoDaTexturaCompleta))
		{
			Texture2D textura = new Texture2D(4, 4, TextureFormat.DXT1, false);
			using (WWW www = new WWW("file://" + this.caminhoDaTexturaCompleta))
			{
				yield return www;
				www.LoadImageIntoTexture(textura);
			}
			for (int i = 0; i < this.pecasPraMudarSkin.Length; i++)
			{
				this.pecasPraMudarSkin[i].material.mainTexture = textura;
			}
		}
	}

	private void Update()
	{
		if (Input.GetKeyUp(KeyCode.Keypad8))
		{
			this.AlteraTexturaEmbutida(1);
		}
		else if (Input.GetKeyUp(KeyCode.Keypad9))
		{
			this.AlteraTexturaEmbutida(-1);
		}
	}

	private void AlteraTexturaEmbutida(int maisOuMenos = 1)
	{
		this.texturaEmbutidaAtual += maisOuMenos;
		// Running past the end and going below zero both wrap to 0. With 3 textures, Keypad9 at
		// index 0 gives -1 and then 0 again, not the last texture.
		if (this.texturaEmbutidaAtual >= this.texturasEmbutidas.Length || this.texturaEmbutidaAtual < 0)
		{
			this.texturaEmbutidaAtual = 0;
		}
		for (int i = 0; i < this.pecasPraMudarSkin.Length; i++)
		{
			this.pecasPraMudarSkin[i].material.mainTexture = this.texturasEmbutidas[this.texturaEmbutidaAtual];
		}
	}

	/// <summary>
	/// Returns null when the file does not exist; otherwise a texture that LoadImage has resized to
	/// the image.
	/// </summary>
	public static Texture2D CarregaTextura(string filePath)
	{
		Texture2D textura = null;
		if (System.IO.File.Exists(filePath))
		{
			byte[] data = System.IO.File.ReadAllBytes(filePath);
			textura = new Texture2D(2, 2);
			textura.LoadImage(data);
		}
		return textura;
	}
}
