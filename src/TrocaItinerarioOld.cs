/*
 * Keeps destination-sign textures in an Inspector array of entries and cycles the selected entry's
 * digital frames on meshsLetreiros. TrocaItinerarioAutomatico loads either the built-in Resources
 * set or the saved PNG files into entry 0 only, falling back to the built-in set when the files
 * cannot be loaded. Update lets the Home and End keys step through entries and paints the frame
 * the clock selects.
 */
using UnityEngine;

public class TrocaItinerarioOld : MonoBehaviour
{
    [Header("DEFINICOES DOS DESTINOS")]
    public DestinoLetreiro[] destinosLetreiro;

    [Header("CONFIGURACOES DO LETREIRO")]
    public bool usarLetreiroDigital = true;
    public bool usarLetreiroLona;
    public bool usarCapelinhaDigital;
    public bool usarCapelinhaPVC;
    public float changeInterval = 2.33f;

    [Header("PECAS 3D DOS LETREIROS")]
    public Renderer[] meshsLetreiros;

    /// <summary>
    /// Index into destinosLetreiro of the entry being shown; changed by Home and End in Update.
    /// </summary>
    private int indiceLetreiro;
    private int indexAtual;

    /// <summary>
    /// One destination: any number of digital frames plus single lona and capelinha textures; this
    /// class paints only texturasLetreiro.
    /// </summary>
    [System.Serializable]
    public class DestinoLetreiro
    {
        public Texture[] texturasLetreiro;
        public Texture texturaLetreiroLona;
        public Texture texturaCapelinhaDigital;
        public Texture texturaCapelinhaPVC;
    }

    /// <summary>
    /// Fills destinosLetreiro[0] for the id saved under "letreiro"; no other entry is changed. For
    /// a saved id only the digital frames are loaded, since the lona and capelinha flags are read
    /// only in the built-in branch.
    /// </summary>
    public void TrocaItinerarioAutomatico()
    {
        int idLetreiroSalvo = CyveviaPrefs.GetInt("letreiro", -1);
        // The next Update paints the current phase of the new sign.
        indexAtual = -1;

        if (idLetreiroSalvo == -1)
        {
            try
            {
                string caminhoLetreiro = "imgsLetreiros/" + CyveviaPrefs.GetString("mapa", "") + "/" + CyveviaPrefs.GetString("entrypoint", "") + "/";

                if (usarLetreiroDigital)
                {
                    // Entry 0 needs at least three frame slots; otherwise the outer catch swallows
                    // the exception and the rest of this branch is skipped.
                    destinosLetreiro[0].texturasLetreiro[0] = null;
                    destinosLetreiro[0].texturasLetreiro[1] = null;
                    destinosLetreiro[0].texturasLetreiro[2] = null;
                    destinosLetreiro[0].texturasLetreiro[0] = Resources.Load(caminhoLetreiro + "1") as Texture;
                    destinosLetreiro[0].texturasLetreiro[1] = Resources.Load(caminhoLetreiro + "2") as Texture;
                    destinosLetreiro[0].texturasLetreiro[2] = Resources.Load(caminhoLetreiro + "3") as Texture;
                }

                if (usarLetreiroLona)
                {
                    destinosLetreiro[0].texturaLetreiroLona = null;
                    destinosLetreiro[0].texturaLetreiroLona = Resources.Load(caminhoLetreiro + "lona") as Texture;
                }

                if (usarCapelinhaDigital)
                {
                    destinosLetreiro[0].texturaCapelinhaDigital = null;
                    destinosLetreiro[0].texturaCapelinhaDigital = Resources.Load(caminhoLetreiro + "capelaDigital") as Texture;
                }

                if (usarCapelinhaPVC)
                {
                    destinosLetreiro[0].texturaCapelinhaPVC = null;
                    destinosLetreiro[0].texturaCapelinhaPVC = Resources.Load(caminhoLetreiro + "capelaPVC") as Texture;
                }
            }
            catch
            {
            }
        }
        else
        {
            string caminhoLetreiro = Application.persistentDataPath + "/dest/" + idLetreiroSalvo + "/";

            if (usarLetreiroDigital)
            {
                try
                {
                    try
                    {
                        // Guarded by the new id, so an id of 0 skips destruction.
                        if (idLetreiroSalvo > 0)
                        {
                            Destroy(destinosLetreiro[0].texturasLetreiro[0]);
                            Destroy(destinosLetreiro[0].texturasLetreiro[1]);
                            Destroy(destinosLetreiro[0].texturasLetreiro[2]);
                        }
                    }
                    catch
                    {
                    }

                    try
                    {
                        // All three files are decoded before entry 0 is touched, so a failure
                        // leaves the old frames in place for the fallback.
                        byte[] fileData = System.IO.File.ReadAllBytes(caminhoLetreiro + "1.png");
                        Texture2D texture = null;
                        texture = new Texture2D(1, 1, TextureFormat.RGB24, false);
                        texture.LoadImage(fileData);

                        byte[] fileData2 = System.IO.File.ReadAllBytes(caminhoLetreiro + "2.png");
                        Texture2D texture2 = null;
                        texture2 = new Texture2D(1, 1, TextureFormat.RGB24, false);
                        texture2.LoadImage(fileData2);

                        byte[] fileData3 = System.IO.File.ReadAllBytes(caminhoLetreiro + "3.png");
                        Texture2D texture3 = null;
                        texture3 = new Texture2D(1, 1, TextureFormat.RGB24, false);
                        texture3.LoadImage(fileData3);

                        destinosLetreiro[0].texturasLetreiro[0] = null;
                        destinosLetreiro[0].texturasLetreiro[1] = null;
                        destinosLetreiro[0].texturasLetreiro[2] = null;
                        destinosLetreiro[0].texturasLetreiro[0] = texture;
                        destinosLetreiro[0].texturasLetreiro[1] = texture2;
                        destinosLetreiro[0].texturasLetreiro[2] = texture3;
                    }
                    catch
                    {
                        // Rethrown so the outer handler runs the fallback.
                        System.GC.Collect();
                        Resources.UnloadUnusedAssets();
                        throw;
                    }
                }
                catch
                {
                    System.GC.Collect();
                    Resources.UnloadUnusedAssets();

                    //! Força destino embutido pois não há destino personalizado
                    //! Pode ser que o destino não tenha sido salvo pois é embutido no .carro ou o dispositivo não tem espaço livre suficiente na memória pra salvar o Destino
                    //! Ou o destino na verdade nem exista mais no dispositivo por que o jogador removeu os arquivos do destino manualmente
                    CyveviaPrefs.SetInt("letreiro", -1); //!Força Letreiro Original para evitar loop do onda fazer essa procedure dar ruim e causar crash no game
                    // The key now holds -1, so this nested call takes the built-in branch and
                    // recurses no further.
                    TrocaItinerarioAutomatico();
                }
            }
        }
    }

    private void Update()
    {
        // GetKeyUp fires once on release, so one press moves one entry.
        if (Input.GetKeyUp(KeyCode.Home))
        {
            indiceLetreiro++;
        }
        else if (Input.GetKeyUp(KeyCode.End))
        {
            indiceLetreiro--;
        }

        // Any step outside the array lands on entry 0 in both directions: with three entries, Home
        // from 2 gives 3 then 0, and End from 0 gives -1 then 0, not 2. destinosLetreiro needs at
        // least one entry, since entry 0 is then read unguarded.
        if (indiceLetreiro < 0 || indiceLetreiro >= destinosLetreiro.Length)
        {
            indiceLetreiro = 0;
        }

        if (destinosLetreiro[indiceLetreiro].texturasLetreiro.Length == 0)
        {
            return;
        }

        // The frame count sets the cycle length: with four frames, interval 2.33 and Time.time 10,
        // floor(4.29) = 4 and 4 % 4 = 0, the first frame.
        int index = Mathf.FloorToInt(Time.time / changeInterval);
        index %= destinosLetreiro[indiceLetreiro].texturasLetreiro.Length;

        if (index != indexAtual)
        {
            indexAtual = index;

            try
            {

                foreach (Renderer mesh in meshsLetreiros)
                {
                    try
                    {
                        mesh.material.mainTexture = destinosLetreiro[indiceLetreiro].texturasLetreiro[index];
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }
    }
}
