// Stand-in for the phone's gallery/camera image picker (a device plug-in): instead of asking the
// user, it hands the newest image of the folder the host names (pastaGaleria) to the scene that
// asked for it, as the plug-in's callback would.
using System.IO;
using System.Linq;
using UnityEngine;

public class OpenGalleryPlugin : MonoBehaviour
{
    /// <summary>The folder that plays the device's gallery; the Player sets it (--gallery DIR).</summary>
    public static string pastaGaleria;

    /// <summary>0: the skin folder scene asked; 1: the destination-sign editor asked.</summary>
    public int tipoGaleriaPegarImagem;
    public cenaEscolhaSkinPasta objComScriptPasta;
    public cenaModLetreiro objComScritModLetreiro;

    public void OnClickOpenGalleryCamera(bool usarCamera)
    {
        string pasta = string.IsNullOrEmpty(pastaGaleria) ? Path.Combine(Application.persistentDataPath, "gallery") : pastaGaleria;
        string arquivo = null;
        if (Directory.Exists(pasta))
        {
            arquivo = new DirectoryInfo(pasta).GetFiles()
                .Where(f => f.Extension.ToLowerInvariant() == ".png" || f.Extension.ToLowerInvariant() == ".jpg" || f.Extension.ToLowerInvariant() == ".jpeg")
                .OrderByDescending(f => f.LastWriteTimeUtc).ThenBy(f => f.Name)
                .Select(f => f.FullName).FirstOrDefault();
        }
        if (arquivo == null)
        {
            Debug.Log("[Gallery] no image in " + pasta);
            return;
        }
        if (tipoGaleriaPegarImagem == 0 && objComScriptPasta != null)
        {
            objComScriptPasta.escolheuImagemDaGaleria(arquivo);
        }
        else if (tipoGaleriaPegarImagem == 1 && objComScritModLetreiro != null)
        {
            objComScritModLetreiro.escolheuImagemDaGaleria(arquivo);
        }
    }
}
