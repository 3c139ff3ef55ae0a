/*
 * Sets the start-menu labels for the chosen language and shows a random ad notice. Awake works out
 * the language once, saves it, keeps it in the static linguagemDoJogo and passes it to
 * AplicaTraducao. It uses the stored "idioma" preference, or the system language when none is
 * stored. English fills every label and picks one of the ad messages; any other language sets only
 * the ad notice and its button, so the other labels keep their scene text. Start, which Unity runs
 * after Awake, may then replace the ad notice with a thank-you text.
 */
using UnityEngine;
using UnityEngine.UI;
using XenStudio.UI;
using UnityEngine.SceneManagement;

public class CYVEVIACanvasEntrada_Translate : MonoBehaviour
{
    public Text jogarANoite;
    public Text jogarTempoLocal;
    public Text continuarJogo;
    public Text carregarSave;
    public Text iniciarJogo;
    public Text iniciarJogo2;
    public Text iniciarJogoMod;
    public Text botaoMods;
    public Text btPatrocine;
    public Text opcoesSom;
    public Text opcoesJogo;
    public Text opcoesGraficas;
    public Text opcoesExtras;
    public Text opcoesExtras2;
    public Text opcoesConfigBaixas;
    public Text opcoesConfigMedias;
    public Text opcoesConfigAltas;
    public Text opcoesConfigUltra;
    public Text opcoesConfigsG1;
    public Text opcoesConfigsG1Leve;
    public Text downloadPC;
    public Text chuva;
    public Text resetOpcoes;
    public Text avisoAnuncios;

    /// <summary>
    /// Static, so other scripts can read the resolved code after this component's Awake. It holds
    /// "pt-BR" or "en-US" unless the stored preference holds some other string, which is kept as
    /// read.
    /// </summary>
    public static string linguagemDoJogo = "";

    // Use this for initialization
    void Awake () {
        // This is the enum name of the OS language, such as "Portuguese" or "English"; only the
        // exact name "Portuguese" is tested below.
        string systemLang = Application.systemLanguage.ToString();
        // "vazia" marks that no preference has been saved yet and cannot be confused with a real
        // language code.
        linguagemDoJogo = CyveviaPrefs.GetString("idioma", "vazia");
        if (linguagemDoJogo.Equals("vazia"))
        {
            // Every system language other than Portuguese falls back to English, including ones
            // with no translation here.
            if (systemLang.Equals("Portuguese"))
            {
                linguagemDoJogo = "pt-BR";
            }
            else
            {
                linguagemDoJogo = "en-US";
            }
            // The language is saved only on first run, so later launches skip the system check and
            // keep a language the player chose.
            CyveviaPrefs.SetString("idioma", linguagemDoJogo);
        }

        // Running this in Awake sets the texts before the first frame is drawn.
        AplicaTraducao(linguagemDoJogo);
    }

	void Start()
	{
		// Start runs after Awake, so when this check passes the thank-you text overwrites the
		// random ad notice that AplicaTraducao chose.
		if (ProtonConstantes.podeUsarOnibusBloqueados())
        {
            // The language here comes from CYVEVIACanvasStart.ehEng rather than from
            // linguagemDoJogo.
            if (CYVEVIACanvasStart.ehEng)
            {
                avisoAnuncios.text = "Thank you very much for your support!";
                btPatrocine.text = "Manage subscriptions >>";
            }
            else
            {
                avisoAnuncios.text = "Muito obrigado por ser um colaborador!";
                btPatrocine.text = "Gerenciar assinaturas >>";
            }
        }
	}

    /// <summary>
    /// Public, so it can be called again with another code. Only the exact string "en-US" selects
    /// English; every other value takes the Portuguese branch.
    /// </summary>
    public void AplicaTraducao(string lang)
    { //https://lingohub.com/632/language-codes

        if (lang.Equals("en-US"))
        {
            // A missing Text reference throws, and the empty catch ends the branch quietly. Every
            // assignment after the failing one is then skipped, including the ad message, so the
            // order of these lines matters when adding labels.
            try
            {
                jogarANoite.text = "Play at Night";
                jogarTempoLocal.text = "Local Time";
                continuarJogo.text = "Continue Game...";
                // The \n forces a line break inside the label.
                iniciarJogo.text = "New\nGame...";
                carregarSave.text = "Load\nSave...";
                iniciarJogo2.text = "New Game...";
                iniciarJogoMod.text = "Play with\nMod...";
                botaoMods.text = "Mods";
                opcoesSom.text = "Sounds";
                opcoesJogo.text = "Simulation Settings";
                opcoesGraficas.text = "Graphics Settings";
                opcoesExtras.text = "Extras";
                opcoesExtras2.text = "Extras 2";
                opcoesConfigBaixas.text = "Low";
                opcoesConfigMedias.text = "Med";
                opcoesConfigAltas.text = "High";
                opcoesConfigUltra.text = "Ultra";
                chuva.text = "Rain";
                resetOpcoes.text = "Reset Settings\nand Controls";
                opcoesConfigsG1.text = "Good\nSettings";
                opcoesConfigsG1Leve.text = "Light\nSettings";
                downloadPC.text = "Help and Tutorials Here";
                // Integer Random.Range excludes its upper bound, so this yields 0 to 9 and each of
                // cases 0 through 9 has a one-in-ten chance; all of them use the same button
                // label.
                switch (Random.Range(0,10))
                {
                    case 0:
                        avisoAnuncios.text = "Almost everything is for free.\nYou may pay to remove ads and get a few extras.";
                        btPatrocine.text = "Remove ads >>";
                        break;
                    case 1:
                        avisoAnuncios.text = "If you play PBS for a long time, please consider becoming premium to remove ads!";
                        btPatrocine.text = "Remove ads >>";
                        break;
                    case 2:
                        avisoAnuncios.text = "How much worth is your time for you?";
                        btPatrocine.text = "Remove ads >>";
                        break;
                    case 3:
                        avisoAnuncios.text = "Ads are a must in our current games. Did you know that you may live without them?";
                        btPatrocine.text = "Remove ads >>";
                        break;
                    case 4:
                        avisoAnuncios.text = "Enjoy your time!\nPlay PBS without ads now: ";
                        btPatrocine.text = "Remove ads >>";
                        break;
                    case 5:
                        avisoAnuncios.text = "Don't like ads? You may enjoy a full experience without them.";
                        btPatrocine.text = "Remove ads >>";
                        break;
                    case 6:
                        avisoAnuncios.text = "Almost all games have ads. You may skip them in PBS.";
                        btPatrocine.text = "Remove ads >>";
                        break;
                    case 7:
                        avisoAnuncios.text = "Did you know that watching ads is optional?";
                        btPatrocine.text = "Remove ads >>";
                        break;
                    case 8:
                        avisoAnuncios.text = "Go for a better experience without ads!";
                        btPatrocine.text = "Remove ads >>";
                        break;
                    case 9:
                        avisoAnuncios.text = "Tired of waiting for video ads? It's up to you to skip them.";
                        btPatrocine.text = "Remove ads >>";
                        break;
                    case 10:
                        avisoAnuncios.text = "Tired of waiting for video ads? It's up to you to skip them.";
                        btPatrocine.text = "Remove ads >>";
                        break;
                    default:
                        return;
                }
            }
            catch
            {
            }
        }
        else //PT
        {
            // This branch has no try, so a missing reference here throws out of Awake. It uses the
            // same 0 to 9 draw and touches only the ad notice and its button.
            switch (Random.Range(0, 10))
            {
                case 0:
                    avisoAnuncios.text = "Quase tudo é de graça! O jogo é mantido com anúncios. Você pode pagar para removê-los e ter acesso a alguns extras.";
                    btPatrocine.text = "Remover anúncios >>";
                    break;
                case 1:
                    avisoAnuncios.text = "Se você passa muito tempo no PBS, considere virar premium para remover os anúncios!";
                    btPatrocine.text = "Remover anúncios >>";
                    break;
                case 2:
                    avisoAnuncios.text = "As propagandas são chatas né? São um mal necessário na modernidade. Dê uma força e em troca jogue sem elas!";
                    btPatrocine.text = "Remover anúncios >>";
                    break;
                case 3:
                    avisoAnuncios.text = "Valorize o seu tempo!\nVire premium e jogue sem aqueles anúncios em vídeo!";
                    btPatrocine.text = "Remover anúncios >>";
                    break;
                case 4:
                    avisoAnuncios.text = "Curta o PBS com uma experiência independente, sem publicidade na espera das telas.";
                    btPatrocine.text = "Remover anúncios >>";
                    break;
                case 5:
                    avisoAnuncios.text = "Sabe aqules vídeos de anúncios?\nVocê pode curtir sem eles.";
                    btPatrocine.text = "Remover anúncios >>";
                    break;
                case 6:
                    avisoAnuncios.text = "Cansado dos anúncios?\nVire premium e livre-se deles!";
                    btPatrocine.text = "Remover anúncios >>";
                    break;
                case 7:
                    avisoAnuncios.text = "Todo jogo moderno tem propaganda, alguns mais, outros menos.\nVire premium e fique sem nenhuma!";
                    btPatrocine.text = "Remover anúncios >>";
                    break;
                case 8:
                    avisoAnuncios.text = "Sabia que os anúncios são opcionais?";
                    btPatrocine.text = "Remover anúncios >>";
                    break;
                case 9:
                    avisoAnuncios.text = "Xô propagandas!\nCurta uma experiência direta!";
                    btPatrocine.text = "Remover anúncios >>";
                    break;
                case 10:
                    avisoAnuncios.text = "Xô propagandas!\nCurta uma experiência direta!";
                    btPatrocine.text = "Remover anúncios >>";
                    break;
                default:
                    return;
            }
        }
    }
}
