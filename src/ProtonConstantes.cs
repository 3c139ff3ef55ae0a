/*
 * Holds static contact and store strings, preference key names, option enums and the user's
 * in-memory access flags, and works out the user's access level. GetAndSetCurrentUserAccessLevel
 * reads the stored user id and loads the yearly flags from PlayerPrefs. Then, in one if/else
 * chain, it sets one more flag from the id suffix or the stored keys and returns a short level
 * code. The ads, locked-bus and map-loading checks read those statics together with PlayerPrefs,
 * so suffix-based access only counts after the level call has run. ChecaBan asks a server about
 * the id and, on a reply of b, wipes the saved access through RemoveColaborador.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

public class ProtonConstantes : MonoBehaviour
{

    public static string emailUrbano = "support@game.example";
    public static string emailRodoviario = "road@game.example";
    public static string siteUrbano = "http://www.game.example";
    public static string siteRodoviario = "https://www.facebook.com/exampleroadpage/";
    public static string sitePagamentoUrbano = "http://api.game.example/colaborar.php";
    public static string sitePagamentoRodoviario = "http://api.game.example/colaborar.php";
    public static string siteAjudaUrbano = "http://www.game.example/help.php";
    public static string siteAjudaRodoviario = "http://www.game.example/help.php";
    public static string faceUrbano = "http://www.facebook.com/examplecitypage/";
    public static string faceRodoviario = "https://www.facebook.com/exampleroadpage/";
    public static string youtubeUrbano = "https://www.youtube.com/examplechannelone";
    public static string youtubeRodoviario = "https://www.youtube.com/user/examplechanneltwo";
    public static string urlChecaBanUrbano = "http://api.game.example/su/su.php?email=";
    public static string urlChecaBanRodoviario = "http://api.game.example/su/surod.php?email=";
    public static string urlColaborarRecorrenteU = "http://api.game.example/redirectpatreon.php";
    public static string urlColaborarRecorrenteR = "http://api.game.example/redirectpatreonrod.php";
    public static string urlSiteModsU = "http://api.game.example/redirectmods.php";
    public static string urlSiteModsR = "http://api.game.example/redirectmodsrod.php";

    public static string KEY_USUARIO_TRIAL_NOADS = "yoYa58e9sa74";        //Camarada pagou (pelo bem ou mal) ele tem acesso ate 1 ano apos pagar na loja host + acesso temporario NoAds pra 2019 do app por enquanto
    public static string KEY_TRIAL_ALLOWED_VERSION = "19824";    //Versao que pode ter o trial da cyvevia, limitada pra agora


    /// <summary>
    /// These are key names under which PlayerPrefs stores an int 1 for each purchase; every check
    /// compares the stored value with 1, and a missing key reads as 0.
    /// </summary>
    public static string KEY_USUARIO_OP1_NOADS = "Usuario";          //Camarada pagou na PlayStore, ganhou na hora, permanente
    public static string KEY_USUARIO_OP2_EAA = "UsuarioE";           //Camarada pagou na PlayStore no mod early access android, ganhou na hora, permanente
    public static string KEY_USUARIO_TEMP_EAA = "Device09";          //Camarada pagou no site de um mod early access android, acesso temporario por enquanto, vai ser movido pra ca quando ele acessar na cyvevia sem internet

    public static string KEY_USUARIO_OP3_EAFULL = "Usuario2";    //Camarada pagou na PlayStore no mod early access completo, ganhou na hora, permanente
    public static string KEY_USUARIO_TEMP_EAFULL = "Device01";   //Camarada pagou no site de um mod early access completo, acesso temporario por enquanto, vai ser movido pra ca quando ele acessar na cyvevia sem internet

    public static string KEY_USUARIO_OP3_EA19 = "UsuNin";   //Camarada pagou pelo anual de 2019
    public static string KEY_USUARIO_OP3_EA20 = "UsuTuan";   //Camarada pagou pelo anual de 2020

    // Unity Ads game ids: placeholders, the real ids are not in the code.
    public const string UNITY_ADS_GAMEID_RODOVIARIO = "placeholder-gameid-rodoviario";
    public const string UNITY_ADS_GAMEID_URBANO_LITE = "placeholder-gameid-urbano-lite";
    public const string UNITY_ADS_GAMEID_URBANO_FULL = "placeholder-gameid-urbano-full";

    // Stored as ints; MEPCONTROL reads them back as TiposAICarros / TiposAIBuses (Low, Mid, High).
    public enum AICarsModosEnum { Simples, Avancado, AvancadoMax }
    public enum AIBusesModosEnum { Desligado, Avancado, AvancadoMax }
    // "tipoAmbiente": 0 simple sky, 1 day-night cycle (cenaOpcoesExtras' dropdown).
    public enum TiposDeAmbienteOpcoes { Comum, MuitoRealistico }
    // "tiposPassageirosAUsar": 0 old, 1 complete (+ cyclists), 2 low poly (MEPAI_Traffic_System_Controller).
    public enum TiposPassageirosAUsarOpcoes { Comum, Todos, Reduzido }

    /// <summary>
    /// Set only by ChecaBan from the server reply; a network error leaves it unchanged.
    /// </summary>
    public static bool userTaBanido = false;

    /// <summary>
    /// In-memory flags. They are set by the access-level method and the Salva methods and cleared
    /// by RemoveColaborador, but are not saved themselves.
    /// </summary>
    public static bool usuarioL1GP = false;
    public static bool usuarioL2GP = false;
    public static bool usuarioL3GP = false;
    public static bool usuarioAnual2019 = false;
    public static bool usuarioAnual2020 = false;

    public static string GetAndSetCurrentUserAccessLevel()
    {
        string userString = GetCurrentUserID();

        // Called for its side effect: it copies the stored yearly flags into usuarioAnual2019 and
        // usuarioAnual2020 before the chain below tests them.
        usuarioAnual();

        // The priority is L3, then L2, then, only for ids not ending in .pc, A20, A19 and L1. Any
        // other id besides defaultuser also gets L3. With no stored keys or earlier flags: abc.a19
        // sets usuarioAnual2019 and returns A19, abc returns L3, and abc.pc returns an empty
        // string.
        if (userString.EndsWith(".l3") || usuarioCompleto())
        {
            usuarioL3GP = true;
        }
        else if (userString.EndsWith(".l2") || usuarioEarlyAccessAndroid())
        {
            usuarioL2GP = true;
        }
        else if (!userString.EndsWith(".pc"))
        {
            if (userString.EndsWith(".a20")|| usuarioAnual2020)
            {
                usuarioAnual2020 = true;
            }
            else if (userString.EndsWith(".a19") || usuarioAnual2019)
            {
                usuarioAnual2019 = true;
            }
            else if (userString.EndsWith(".l1") || usuarioSemAds())
            {
                usuarioL1GP = true;
            }
            else if (!userString.Equals("defaultuser"))
            {
                usuarioL3GP = true;
            }
        }

        // The result names the highest flag that is set, checking L3 first, so flags still true
        // from earlier calls count too.
        string s = "";

        if (usuarioL3GP)
        {
            s = "L3";
        }
        else if (usuarioL2GP)
        {
            s = "L2";
        }
        else if (usuarioAnual2020)
        {
            s = "A20";
        }
        else if (usuarioAnual2019)
        {
            s = "A19";
        }
        else if (usuarioL1GP)
        {
            s = "L1";
        }

        return s;
    }

    public static string GetCurrentUserID(bool mayReturnEmptyString = false)
    {
        // A null result is replaced either by an empty string or by defaultuser, depending on
        // mayReturnEmptyString.
        string a = PrefCrypt.GetString("u");
        if (a == null)
        {
            if (mayReturnEmptyString)
            {
                a = "";
            }
            else
            {
                a = "defaultuser";
            }
        }

        // Lower-cased and trimmed, so the suffix checks and the ban query ignore case and
        // surrounding spaces.
        return a.ToLower().Trim();
    }

    public static IEnumerator ChecaBan(string usuario)
    {

        // An empty or null id ends the coroutine before any request is sent.
        if (usuario == "" || usuario == null)
        {
            Debug.Log("Usuario vazio");
            yield break;
        }

        string urlUsade = "";

        if (MEPCONTROL.ehRodoviario)
        {
            urlUsade = ProtonConstantes.urlChecaBanRodoviario;
        }
        else
        {
            urlUsade = ProtonConstantes.urlChecaBanUrbano;
        }

        UnityWebRequest www = UnityWebRequest.Get(urlUsade + usuario.ToLower().Trim());
        yield return www.SendWebRequest();
        // On an error userTaBanido keeps its previous value, so an earlier ban still triggers
        // RemoveColaborador below.
        if (www.isNetworkError || www.isHttpError)
        {
            Debug.Log("Erro de rede ao validar usuario: " + www.error);
        }
        else
        {
            // Only a body that is exactly b counts as banned; any other reply clears the flag.
            userTaBanido = www.downloadHandler.text.Equals("b");
        }

        if (userTaBanido)
        {
            RemoveColaborador();
        }

        yield return null;
    }


    public static int TipoUsuario()
    {
        // Later checks overwrite earlier ones, so the highest tier wins: 2 beats 1, and 1 beats 0.
        // The result is -1 when none of them holds.
        int tipo = -1;      //-1 colaborador antigo no teste cyvevia
        if (usuarioSemAds())
        {
            tipo = 0;       //early access windows na postagem
        }

        if (usuarioEarlyAccessAndroid())
        {
            tipo = 1;       //early access android
        }

        if (usuarioCompleto())
        {
            tipo = 2;       //versão monetizada acima
        }
        return tipo;
    }

    public static bool UserTahBanido(string usuario)
    {
        bool tahBanidoLocalmente = false;

        return tahBanidoLocalmente;
    }

    public static bool PodeMostrarAdsPraEsseUser()
    {
        // Any one of the four paid states turns ads off, and a forceshowads.txt file in
        // ProtonPaths.pastaDados turns them back on.
        bool pode = true;

        if (usuarioTrialNoAds())
        {
            pode = false;
        }

        if (usuarioSemAds())
        {
            pode = false;
        }

        if (usuarioEarlyAccessAndroid())
        {
            pode = false;
        }

        if (usuarioCompleto())
        {
            pode = false;
        }

        if (!pode && System.IO.File.Exists(ProtonPaths.pastaDados + "/forceshowads.txt"))
        {
            pode = true;
        }


        return pode;
    }

    public static bool usuarioTrialNoAds()
    {
        return PlayerPrefs.GetInt(KEY_USUARIO_TRIAL_NOADS, 0) == 1;
    }


    public static bool usuarioSemAds()
    {
        // True from the stored key or from the in-memory L1 flag, so L1 granted by an id suffix
        // only counts once the access-level method has run.
        return PlayerPrefs.GetInt(KEY_USUARIO_OP1_NOADS, 0) == 1 || usuarioL1GP;
    }

    public static bool usuarioEarlyAccessAndroid()
    {
        return usuarioL2GP || PlayerPrefs.GetInt(KEY_USUARIO_OP2_EAA, 0) == 1 || PlayerPrefs.GetInt(KEY_USUARIO_TEMP_EAA, 0) == 1;
    }

    public static bool usuarioAnual()
    {
        // Only flags that are false get reloaded. A flag already true in memory stays true even
        // after its key is deleted, until RemoveColaborador clears it.
        if (!usuarioAnual2019)
        {
            usuarioAnual2019 = PlayerPrefs.GetInt(KEY_USUARIO_OP3_EA19, 0) == 1;
        }

        if (!usuarioAnual2020)
        {
            usuarioAnual2020 = PlayerPrefs.GetInt(KEY_USUARIO_OP3_EA20, 0) == 1;
        }

        return usuarioAnual2019 || usuarioAnual2020;
    }

    public static bool usuarioCompleto()
    {
        return PlayerPrefs.GetInt(KEY_USUARIO_OP3_EAFULL, 0) == 1 || PlayerPrefs.GetInt(KEY_USUARIO_TEMP_EAFULL, 0) == 1 || usuarioL3GP;
    }

    public static void RemoveColaborador()
    {
        // Deletes the temporary and yearly keys and the stored user id, then clears every
        // in-memory flag. The OP1, OP2 and EAFULL keys in PlayerPrefs are left in place.
        PlayerPrefs.DeleteKey(KEY_USUARIO_TEMP_EAA);
        PlayerPrefs.DeleteKey(KEY_USUARIO_TEMP_EAFULL);

        PlayerPrefs.DeleteKey(KEY_USUARIO_OP3_EA19);
        PlayerPrefs.DeleteKey(KEY_USUARIO_OP3_EA20);

        PrefCrypt.DeleteKey(KEY_USUARIO_TEMP_EAA);
        PrefCrypt.DeleteKey(KEY_USUARIO_TEMP_EAFULL);

        PrefCrypt.DeleteKey("u");       //Pra dar begin no cyvevia

        usuarioL1GP = false;
        usuarioL2GP = false;
        usuarioL3GP = false;
        usuarioAnual2019 = false;
        usuarioAnual2020 = false;
    }


    public static void SalvaUsuarioSemAds(bool ehPlayStore)
    {
        // Here, and in both yearly savers, a purchase made outside the store changes nothing; only
        // the store path sets the flag and the key.
        if (ehPlayStore)
        {
            usuarioL1GP = true;
            PlayerPrefs.SetInt(KEY_USUARIO_OP1_NOADS, 1);
        }
    }

    public static void SalvaUsuarioEarlyAccessAndroid(bool ehPlayStore)
    {
        if (ehPlayStore)
        {
            usuarioL2GP = true;
            PlayerPrefs.SetInt(KEY_USUARIO_OP2_EAA, 1);
        }
        else
        {
            // A purchase made outside the store only gets the temporary key, which
            // RemoveColaborador deletes. usuarioEarlyAccessAndroid still reads that key even
            // though the L2 flag is not set.
            PlayerPrefs.SetInt(KEY_USUARIO_TEMP_EAA, 1);
        }
    }

    public static void SalvaUsuarioAnual2019(bool ehPlayStore)
    {
        if (ehPlayStore)
        {
            usuarioAnual2019 = true;
            PlayerPrefs.SetInt(KEY_USUARIO_OP3_EA19, 1);
        }
    }

    public static void SalvaUsuarioAnual2020(bool ehPlayStore)
    {
        if (ehPlayStore)
        {
            usuarioAnual2020 = true;
            PlayerPrefs.SetInt(KEY_USUARIO_OP3_EA20, 1);
        }
    }

    public static void SalvaUsuarioCompleto(bool ehPlayStore)
    {
        if (ehPlayStore)
        {
            usuarioL3GP = true;
            PlayerPrefs.SetInt(KEY_USUARIO_OP3_EAFULL, 1);
        }
        else
        {
            PlayerPrefs.SetInt(KEY_USUARIO_TEMP_EAFULL, 1);
        }
    }

    public static void SalvaTrialSemAds()
    {
    }

    public static bool ehOnibusDeAcessoAntecipado()
    {
        // PlayerPrefs.GetString returns an empty string for a missing key, so a missing bus value
        // gives false.
        return (PlayerPrefs.GetString("bus").Equals("vip12p") || PlayerPrefs.GetString("bus").Equals("vip14p") || PlayerPrefs.GetString("bus").Equals("PAR1200"));
    }

    public static bool	podeUsarOnibusBloqueados()
    {
        // Yearly, Android early access or complete access unlocks the locked buses; L1 or the
        // trial alone does not.
        return usuarioAnual() || usuarioEarlyAccessAndroid() || usuarioCompleto();
    }

    public static void ClicouSiteColaborar()
    {
        if (MEPCONTROL.ehRodoviario)
            Application.OpenURL(ProtonConstantes.sitePagamentoRodoviario);
        else
            Application.OpenURL(ProtonConstantes.sitePagamentoUrbano);
    }

    static public void clicouBotaoColaborar(bool irDiretoProPagamento)
    {
        if (irDiretoProPagamento)
        {
            SceneManager.LoadScene("cenaCompras");
        }
        else
        {
            SceneManager.LoadScene("cenaComprasAntes1");
        }
    }

    public static void CarregaMapaAgora()
    {
        // In the restricted build, users without locked-bus access are sent to the password scene
        // instead of the map loader.
        if (MEPCONTROL.ehVersaoRestritaPraColaboradores && !podeUsarOnibusBloqueados())
        {
            SceneManager.LoadScene("cenaSenha");
            return;
        }

        SceneManager.LoadScene("carregaMapa");
    }
}
