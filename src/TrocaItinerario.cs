/*
 * Drives a vehicle's destination signs. It loads one set of textures, either from Resources
 * folders keyed by the saved map and entry point or from PNG files under the persistent data
 * folder keyed by a saved sign id, and applies it to the renderer groups enabled by the usar*
 * flags. TrocaItinerarioAutomatico runs each switch: it frees the previous file-based textures,
 * reads the id, then calls one of the two loaders. Static sign parts get their texture once at
 * load time, while Update cycles the digital sign through the three phase fields the loaders fill.
 */
using UnityEngine;

public class TrocaItinerario : MonoBehaviour
{
    /// <summary>
    /// Each texture field is overwritten by a loader only when its usar* flag is on; with the flag
    /// off it keeps whatever was assigned in the Inspector, and the loaders leave its renderer
    /// group alone.
    /// </summary>
    [Header("TEXTURAS DOS DESTINOS")]
    public Texture letreiroDigitalFase1;
    public Texture letreiroDigitalFase2;
    public Texture letreiroDigitalFase3;
    public Texture letreiroLonaUnificado;
    public Texture letreiroLonaSoLinha;
    public Texture letreiroLonaSoDestino;
    public Texture capelinhaDigital;
    public Texture capelinhaPVC;
    public Texture placa1;
    public Texture placa2;
    public Texture placa3;

    /// <summary>
    /// Update reads only usarLetreiroDigital; the other flags gate loading, and
    /// LigaDesligaLetreiros also reads them for the digital capelinha and the three lona groups.
    /// </summary>
    [Header("CONFIGURACOES DO LETREIRO")]
    public bool usarLetreiroDigital = true;
    public bool usarLetreiroLonaInteiro;
    public bool usarLetreiroLonaSoLinha;
    public bool usarLetreiroLonaSoDestino;
    public bool usarCapelinhaDigital;
    public bool usarCapelinhaPVC;
    public bool usarPlaca1;
    public bool usarPlaca2;
    public bool usarPlaca3;
    /// <summary>
    /// Seconds each digital phase stays on screen; with the default 2.33 the three phases repeat
    /// every 6.99 seconds.
    /// </summary>
    public float changeInterval = 2.33f;
    /// <summary>
    /// -1 means the current set came from the built-in Resources folders; 0 or above is the folder
    /// name under dest/ and marks the textures as created at runtime, which is the condition
    /// DestroyLetreiros checks before freeing them.
    /// </summary>
    private int idLetreiroSalvo = -1;
    /// <summary>
    /// Holds the id in effect before the latest switch; only TrocaItinerarioAutomatico reads it, to
    /// decide whether old textures are destroyed.
    /// </summary>
    private int idLetreiroSalvoAnterior = -1;

    /// <summary>
    /// meshsLetreiros is repainted by Update on every phase change; each other array receives one
    /// texture when a sign is loaded.
    /// </summary>
    [Header("PECAS 3D DOS LETREIROS")]
    public Renderer[] meshsLetreiros;
    public Renderer[] meshsLetreirosLonasInteiros;
    public Renderer[] meshsLetreirosLonaSoLinha;
    public Renderer[] meshsLetreirosLonaSoDestinos;
    public Renderer[] meshsCapelinhasDigitais;
    public Renderer[] meshsCapelinhasPVC;
    public Renderer[] meshsPlacas1;
    public Renderer[] meshsPlacas2;
    public Renderer[] meshsPlacas3;

    /// <summary>
    /// Phase (0 to 2) last painted on meshsLetreiros; -1 makes the next Update's phase differ and
    /// forces a repaint.
    /// </summary>
    private int indexAtual;

    /// <summary>
    /// When the global plate option is off, the three plate flags are cleared before any loader
    /// runs, so later loads skip the plate textures, and the plate renderers are hidden.
    /// </summary>
    private void Awake()
    {
        if (!MEPCONTROL.usarPlacas)
        {
            usarPlaca1 = false;
            usarPlaca2 = false;
            usarPlaca3 = false;

            // One try covers all three loops, so an exception in an earlier group, such as a null
            // array, leaves the later groups' renderers enabled.
            try
            {
                foreach (var placa in meshsPlacas1)
                {
                    placa.enabled = false;
                }

                foreach (var placa in meshsPlacas2)
                {
                    placa.enabled = false;
                }

                foreach (var placa in meshsPlacas3)
                {
                    placa.enabled = false;
                }
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// Loads the built-in set with Resources.Load from
    /// imgsLetreiros/&lt;mapa&gt;/&lt;entrypoint&gt;/, both parts read from CyveviaPrefs with empty
    /// defaults. Resources.Load returns null for a missing path and the as-cast gives null for a
    /// non-texture asset, so an absent image becomes a null mainTexture instead of an error. Each
    /// part has its own try, so a failure in one part does not stop the next.
    /// </summary>
    private void ConfiguraLetreiroEmbutido()
    {
        string caminhoLetreiro = "imgsLetreiros/" + CyveviaPrefs.GetString("mapa", "") + "/" + CyveviaPrefs.GetString("entrypoint", "") + "/";
        // The digital phases are only stored here; they reach meshsLetreiros on the next Update
        // whose phase differs from indexAtual.
        if (usarLetreiroDigital)
        {
            try
            {
                letreiroDigitalFase1 = Resources.Load(caminhoLetreiro + "1") as Texture;
                letreiroDigitalFase2 = Resources.Load(caminhoLetreiro + "2") as Texture;
                letreiroDigitalFase3 = Resources.Load(caminhoLetreiro + "3") as Texture;
            }
            catch
            {
            }
        }

        if (usarLetreiroLonaInteiro)
        {
            try
            {
                letreiroLonaUnificado = Resources.Load(caminhoLetreiro + "lona") as Texture;

                // Reading Renderer.material gives each renderer its own material instance, so the
                // change does not spread to other objects sharing the original material; the inner
                // try skips a bad renderer and keeps looping.
                foreach (var mesh in meshsLetreirosLonasInteiros)
                {
                    try
                    {
                        mesh.material.mainTexture = letreiroLonaUnificado;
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

        if (usarLetreiroLonaSoDestino)
        {
            try
            {
                letreiroLonaSoDestino = Resources.Load(caminhoLetreiro + "lonaDestino") as Texture;

                foreach (var mesh in meshsLetreirosLonaSoDestinos)
                {
                    try
                    {
                        mesh.material.mainTexture = letreiroLonaSoDestino;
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

        if (usarLetreiroLonaSoLinha)
        {
            try
            {
                letreiroLonaSoLinha = Resources.Load(caminhoLetreiro + "lonaLinha") as Texture;

                foreach (var mesh in meshsLetreirosLonaSoLinha)
                {
                    try
                    {
                        mesh.material.mainTexture = letreiroLonaSoLinha;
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

        if (usarCapelinhaDigital)
        {
            try
            {
                capelinhaDigital = Resources.Load(caminhoLetreiro + "capelinhaDigital") as Texture;

                foreach (var mesh in meshsCapelinhasDigitais)
                {
                    try
                    {
                        mesh.material.mainTexture = capelinhaDigital;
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

        if (usarCapelinhaPVC)
        {
            try
            {
                capelinhaPVC = Resources.Load(caminhoLetreiro + "capelinhaPVC") as Texture;

                foreach (var mesh in meshsCapelinhasPVC)
                {
                    try
                    {
                        mesh.material.mainTexture = capelinhaPVC;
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

        // The plate flags are still set here only if Awake did not clear them.
        if (usarPlaca1)
        {
            try
            {
                placa1 = Resources.Load(caminhoLetreiro + "placa1") as Texture;

                foreach (var mesh in meshsPlacas1)
                {
                    try
                    {
                        mesh.material.mainTexture = placa1;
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

        if (usarPlaca2)
        {
            try
            {
                placa2 = Resources.Load(caminhoLetreiro + "placa2") as Texture;

                foreach (var mesh in meshsPlacas2)
                {
                    try
                    {
                        mesh.material.mainTexture = placa2;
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

        if (usarPlaca3)
        {
            try
            {
                placa3 = Resources.Load(caminhoLetreiro + "placa3") as Texture;

                foreach (var mesh in meshsPlacas3)
                {
                    try
                    {
                        mesh.material.mainTexture = placa3;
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

    /// <summary>
    /// Loads a player-saved sign from &lt;persistentDataPath&gt;/dest/&lt;idLetreiroSalvo&gt;/, one
    /// PNG per part, named with the same keys the built-in loader uses. Each image is decoded into
    /// a new Texture2D owned by this component, which DestroyLetreiros later frees. A missing or
    /// unreadable file throws inside that part's try and leaves its field and renderers as they
    /// were.
    /// </summary>
    private void ConfiguraLetreiroPersonalizado()
    {
        string caminhoLetreiro = Application.persistentDataPath + "/dest/" + idLetreiroSalvo + "/";

        if (usarLetreiroDigital)
        {
            try
            {
                // All three phase files are read and decoded before any field is assigned, so if
                // one fails none of the three phase fields changes.
                byte[] fileData = System.IO.File.ReadAllBytes(caminhoLetreiro + "1.png");
                Texture2D texture = null;
                // LoadImage replaces the 1x1 size with the dimensions of the decoded PNG.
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

                letreiroDigitalFase1 = texture;
                letreiroDigitalFase2 = texture2;
                letreiroDigitalFase3 = texture3;
            }
            catch
            {
            }
        }

        if (usarLetreiroLonaInteiro)
        {
            try
            {
                byte[] fileData = System.IO.File.ReadAllBytes(caminhoLetreiro + "lona.png");
                Texture2D texture = null;
                texture = new Texture2D(1, 1, TextureFormat.RGB24, false);
                texture.LoadImage(fileData);

                letreiroLonaUnificado = texture;

                foreach (var mesh in meshsLetreirosLonasInteiros)
                {
                    try
                    {
                        mesh.material.mainTexture = letreiroLonaUnificado;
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

        if (usarLetreiroLonaSoDestino)
        {
            try
            {
                byte[] fileData = System.IO.File.ReadAllBytes(caminhoLetreiro + "lonaDestino.png");
                Texture2D texture = null;
                texture = new Texture2D(1, 1, TextureFormat.RGB24, false);
                texture.LoadImage(fileData);

                letreiroLonaSoDestino = texture;

                foreach (var mesh in meshsLetreirosLonaSoDestinos)
                {
                    try
                    {
                        mesh.material.mainTexture = letreiroLonaSoDestino;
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

        if (usarLetreiroLonaSoLinha)
        {
            try
            {
                byte[] fileData = System.IO.File.ReadAllBytes(caminhoLetreiro + "lonaLinha.png");
                Texture2D texture = null;
                texture = new Texture2D(1, 1, TextureFormat.RGB24, false);
                texture.LoadImage(fileData);

                letreiroLonaSoLinha = texture;

                foreach (var mesh in meshsLetreirosLonaSoLinha)
                {
                    try
                    {
                        mesh.material.mainTexture = letreiroLonaSoLinha;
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

        if (usarCapelinhaDigital)
        {
            try
            {
                byte[] fileData = System.IO.File.ReadAllBytes(caminhoLetreiro + "capelinhaDigital.png");
                Texture2D texture = null;
                texture = new Texture2D(1, 1, TextureFormat.RGB24, false);
                texture.LoadImage(fileData);

                capelinhaDigital = texture;

                foreach (var mesh in meshsCapelinhasDigitais)
                {
                    try
                    {
                        mesh.material.mainTexture = capelinhaDigital;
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

        if (usarCapelinhaPVC)
        {
            try
            {
                byte[] fileData = System.IO.File.ReadAllBytes(caminhoLetreiro + "capelinhaPVC.png");
                Texture2D texture = null;
                texture = new Texture2D(1, 1, TextureFormat.RGB24, false);
                texture.LoadImage(fileData);

                capelinhaPVC = texture;

                foreach (var mesh in meshsCapelinhasPVC)
                {
                    try
                    {
                        mesh.material.mainTexture = capelinhaPVC;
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

        if (usarPlaca1)
        {
            try
            {
                byte[] fileData = System.IO.File.ReadAllBytes(caminhoLetreiro + "placa1.png");
                Texture2D texture = null;
                texture = new Texture2D(1, 1, TextureFormat.RGB24, false);
                texture.LoadImage(fileData);

                placa1 = texture;

                foreach (var mesh in meshsPlacas1)
                {
                    try
                    {
                        mesh.material.mainTexture = placa1;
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

        if (usarPlaca2)
        {
            try
            {
                byte[] fileData = System.IO.File.ReadAllBytes(caminhoLetreiro + "placa2.png");
                Texture2D texture = null;
                texture = new Texture2D(1, 1, TextureFormat.RGB24, false);
                texture.LoadImage(fileData);

                placa2 = texture;

                foreach (var mesh in meshsPlacas2)
                {
                    try
                    {
                        mesh.material.mainTexture = placa2;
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

        if (usarPlaca3)
        {
            try
            {
                byte[] fileData = System.IO.File.ReadAllBytes(caminhoLetreiro + "placa3.png");
                Texture2D texture = null;
                texture = new Texture2D(1, 1, TextureFormat.RGB24, false);
                texture.LoadImage(fileData);

                placa3 = texture;

                foreach (var mesh in meshsPlacas3)
                {
                    try
                    {
                        mesh.material.mainTexture = placa3;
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

        // Forces a collection and asks Unity to unload assets nothing references any more, such as
        // built-in textures left from the previous sign.
        System.GC.Collect();
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Destroys all eleven texture fields, whatever the flags, but only when idLetreiroSalvo marks
    /// the current set as file-based; built-in sets (id -1) come from Resources and are left to
    /// UnloadUnusedAssets. The fields then point at destroyed objects until a loader refills them,
    /// which is why TrocaItinerarioAutomatico calls this just before loading.
    /// </summary>
    public void DestroyLetreiros()
    {
        try
        {
            if (idLetreiroSalvo >= 0)
            {
                Destroy(letreiroDigitalFase1);
                Destroy(letreiroDigitalFase2);
                Destroy(letreiroDigitalFase3);
                Destroy(letreiroLonaUnificado);
                Destroy(letreiroLonaSoLinha);
                Destroy(letreiroLonaSoDestino);
                Destroy(capelinhaDigital);
                Destroy(capelinhaPVC);
                Destroy(placa1);
                Destroy(placa2);
                Destroy(placa3);

                System.GC.Collect();
                Resources.UnloadUnusedAssets();
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// Switches to the sign saved under the "letreiro" key. Order matters: the old textures are
    /// destroyed while idLetreiroSalvo still holds the old id, because DestroyLetreiros checks that
    /// field, and only then is the new id read. Example: going from saved sign 4 to the built-in
    /// set destroys sign 4's textures, sets the id to -1 and loads from Resources.
    /// </summary>
    public void TrocaItinerarioAutomatico()
    {
        //! Código usado pra limpeza de memória dos letreiros
        idLetreiroSalvoAnterior = idLetreiroSalvo;

        // On the first call both ids are -1, so nothing is destroyed.
        if (idLetreiroSalvoAnterior >= 0)
        {
            DestroyLetreiros();
        }
        // The next Update paints the current phase of the new sign.
        indexAtual = -1;

        // A missing key yields -1, which selects the built-in set.
        idLetreiroSalvo = CyveviaPrefs.GetInt("letreiro", -1);

        if (idLetreiroSalvo == -1)
        {
            ConfiguraLetreiroEmbutido();
            return;
        }

        ConfiguraLetreiroPersonalizado();
    }

    /// <summary>
    /// Switches sign lighting on or off: the digital sign and digital capelinha renderers are shown
    /// or hidden, while the three lona groups stay visible and swap between the self-illuminated
    /// and the plain diffuse shader. The PVC capelinha and plates are not touched. Shader.Find
    /// works by name, so both shaders have to be included in the build.
    /// </summary>
    public void LigaDesligaLetreiros(bool ehPraLigar)
    {
        if (usarLetreiroDigital)
        {
            try
            {
                foreach (Renderer mesh in meshsLetreiros)
                {
                    mesh.enabled = ehPraLigar;
                }
            }
            catch
            {
            }
        }

        if (usarCapelinhaDigital)
        {
            try
            {
                foreach (var mesh in meshsCapelinhasDigitais)
                {
                    try
                    {
                        mesh.enabled = ehPraLigar;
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
        
        if (usarLetreiroLonaInteiro)
        {
            try
            {
                foreach (var mesh in meshsLetreirosLonasInteiros)
                {
                    try
                    {
                        if (ehPraLigar)
                        {
                            mesh.material.shader = Shader.Find("Self-Illumin/Diffuse");
                        }
                        else
                        {
                            mesh.material.shader = Shader.Find("Diffuse");
                        }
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

        if (usarLetreiroLonaSoDestino)
        {
            try
            {
                // Unlike the full-lona loop there is no per-renderer try here, so an exception on
                // one renderer ends the rest of this group.
                foreach (var mesh in meshsLetreirosLonaSoDestinos)
                {
                    if (ehPraLigar)
                    {
                        mesh.material.shader = Shader.Find("Self-Illumin/Diffuse");
                    }
                    else
                    {
                        mesh.material.shader = Shader.Find("Diffuse");
                    }
                }
            }
            catch
            {
            }
        }

        if (usarLetreiroLonaSoLinha)
        {
            try
            {
                foreach (var mesh in meshsLetreirosLonaSoLinha)
                {
                    if (ehPraLigar)
                    {
                        mesh.material.shader = Shader.Find("Self-Illumin/Diffuse");
                    }
                    else
                    {
                        mesh.material.shader = Shader.Find("Diffuse");
                    }
                }
            }
            catch
            {
            }
        }
    }

    /// <summary>
    /// The phase comes from absolute time rather than a timer: with changeInterval 2.33, Time.time
    /// 5.0 gives floor(2.15) = 2, the third phase; at 7.0 it gives floor(3.004) = 3 and 3 % 3 = 0,
    /// the first phase again. Materials are written only when the phase changes, not every frame.
    /// </summary>
    private void Update()
    {
        // While the interior camera is active nothing is painted and indexAtual keeps its value,
        // so after leaving it a repaint happens only once the phase differs.
        if (MEPCONTROL.ehCameraInterna)
        {
            return;
        }

        if (usarLetreiroDigital)
        {
            int index = Mathf.FloorToInt(Time.time / changeInterval);
            index %= 3;

            if (index != indexAtual)
            {
                indexAtual = index;

                foreach (Renderer mesh in meshsLetreiros)
                {
                    try
                    {
                        // A null phase field, such as a missing Resources image, is assigned as a
                        // null texture.
                        switch (index)
                        {
                            case 0:
                                mesh.material.mainTexture = letreiroDigitalFase1;
                                break;
                            case 1:
                                mesh.material.mainTexture = letreiroDigitalFase2;
                                break;
                            case 2:
                                mesh.material.mainTexture = letreiroDigitalFase3;
                                break;
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }
    }
}
