/*
 * Localizes the purchase screen and greets the player with a popup about the paid tiers. Awake
 * fills the labels and the two static strings, which other code can read later. Start reads the
 * same "idioma" preference, defaulting to "en-US", and opens an EasyMessageBox whose callback
 * opens a payment page. MEPCONTROL.ehRodoviario chooses both the billing email shown in the text
 * and which pair of URLs the callback uses.
 */
using UnityEngine;
using UnityEngine.UI;
using XenStudio.UI;

public class TraduzCenaComprar : MonoBehaviour
{
    /// <summary>
    /// These are written only by AplicaTraducao. They stay null before any instance has run Awake,
    /// or when the stored language is neither "en-US" nor "pt-BR".
    /// </summary>
    public static string txtObrigadoSkins;
    public static string txtErroNaCompra;

    public Text txtPagtoRemoveAds;
    public Text botaoVoltar;

    public Text txt1;
    public Text txt2;
    public Text txtAvisoDoacao3;
    public Text botaoSenha;
    public Text txtColaboradorAnual;

    // Use this for initialization
    void Awake()
    {
        AplicaTraducao(CyveviaPrefs.GetString("idioma", "en-US"));
    }

    void Start()
    {
        // Only the exact "en-US" code counts as English; "pt-BR" and every other stored value get
        // the Portuguese popup.
        bool ehEng = CyveviaPrefs.GetString("idioma", "en-US").Equals("en-US");

        string txt = "";
        string txtOk = "";
        string ltxt = "";

        if (ehEng)
        {
            txt = "We need your help to continue developing this project. If you pay for it, you must know that IT IS NOT COMPLETE, this is a beta, offered 'as-is'. For the next years it will receive continuous updates with improvements and bugfixes, but keep in mind that it is a small independent project, under development.\nPay only if you REALLY LOVE this project and really want to support us.\nWhy not cheap? Well, L2 and L3 are one time payments that will include future updates. So it cannot be too cheap since you will pay only once and receive updates for some years.";
            txtOk = "OK";
            ltxt = "Read more about our project";
        }
        else
        {
            txt = "Precisamos da sua ajuda para continuar o desenvolvimento. Se você pagar, saiba que ELE NÃO ESTÁ COMPLETO, é um beta oferecido 'no estado'. Nos próximos anos ele continuará recebendo atualizações, mas tenha em mente que este é um projeto independente de equipe pequena.\nPague somente se você REALMENTE GOSTAR MUITO do projeto e quiser nos ajudar.\nPorque esses preços? Bem, L2 e L3 é um pagamento único que inclui as futuras atualizações também, então não tem como ser muito barato considerando que você paga uma vez só e terá atualizações por alguns anos.";
            txtOk = "OK";
            ltxt = "Leia mais sobre nosso projeto";
        }
        // The call depends on argument order: the text, the OK and link labels and the callback
        // sit at fixed positions in a long list, so adding or removing an argument moves
        // everything after it.
        EasyMessageBox.Show(
            txt
            , null
            , null
           , null
           , false
           , null
           , txtOk
           , null
           , null
           , ltxt
           , () =>
           {
               // There are four possible pages. The line type (ehRodoviario) picks the R or U set,
               // and the language picks the recurring-support URL for English or the payment site
               // otherwise.
               if (MEPCONTROL.ehRodoviario)
               {
                   if (ehEng)
                   {
                       Application.OpenURL(ProtonConstantes.urlColaborarRecorrenteR);
                   }
                   else
                       Application.OpenURL(ProtonConstantes.sitePagamentoRodoviario);
               }
               else
               {
                   if (ehEng)
                   {
                       Application.OpenURL(ProtonConstantes.urlColaborarRecorrenteU);
                   }
                   else
                       Application.OpenURL(ProtonConstantes.sitePagamentoUrbano);
               }
           }
           , null
           , null
           , null
           , null
           , null
           , false
           , null
           , null
           , null
           , Buttons.Button1
           , InAnimationTypes.Popup
           , null
           , null
           , OutAnimationTypes.None
           , null
           , MessageLayout.Horizontal
           , MultipleCallBehaviours.ShowNewInstance
           , DragTypes.TitleOnly
           , 0
           );
    }

    void AplicaTraducao(string lang)
    { //https://lingohub.com/632/language-codes
        // Starts with the urban address and switches to the road address when ehRodoviario is set;
        // the result is inserted into txt1 in both languages.
        string emailCobranca = ProtonConstantes.emailUrbano;
        if (MEPCONTROL.ehRodoviario)
        {
            emailCobranca = ProtonConstantes.emailRodoviario;
        }
        // Codes other than these two leave every label and both static strings untouched.
        if (lang.Equals("en-US"))
        {
            // A missing Text ends this branch quietly. The static strings are assigned first, so
            // they are set even then.
            try { 
                txtObrigadoSkins = "Thank you very much! With your support this game will get better ;)";
                txtErroNaCompra = "Error";
                txtPagtoRemoveAds.text = "On Android activation is automatic with your Google account.\nFor L3 on PC, please contact us to get the password.\nYou may also donate at www.simulator-project.example. Thank you for you support!";
                botaoVoltar.text = "Back";
                txt1.text = "After you pay, please send us the invoice number that Google will email to you to " + emailCobranca + " (it begins with GPA...).You will receive the password for restoration or PC in a few days.";
                txtColaboradorAnual.text = "A19: VALID IN 2019 ONLY\nNo ads + unlock features only during 2019";
                txt2.text = "L2 ANDROID ONLY, LIFETIME\nNo ads + unlock features for Android, forever.";
                txtAvisoDoacao3.text = "L3 ANDROID + PC, LIFETIME\nBetter! Includes both Android and PC, forever!";
                botaoSenha.text = "Do you have a\npasswd?";
            }
            catch
            {
            }
        }
        else if (lang.Equals("pt-BR"))
        {
            // This branch has no try, so an unassigned Text here raises an exception out of Awake
            // and leaves the labels after it unset.
            txtObrigadoSkins = "Muito obrigado! Com seu apoio o game andará mais rápido ;)";
            txtErroNaCompra = "Erro";
            txtPagtoRemoveAds.text = "No Android a ativação é automática, associada à sua conta Google.\nPara o L3 no PC, por favor entre em contato para obter a senha.\nVocê pode fazer por boleto ou outras formas no www.simulator-project.example. Muito obrigado!";
            botaoVoltar.text = "Voltar";
            txt1.text = "Depois de pagar, por favor, envie o número do pedido (GPA...) que o Google vai lhe mandar por e-mail para " + emailCobranca + ". Você receberá em alguns dias a senha de restauração ou de PC.";
            txtColaboradorAnual.text = "A19: VÁLIDO APENAS EM 2019\nSem anúncios + recursos extras só em 2019";
            txt2.text = "L2 SÓ ANDROID, VITALÍCIO\nSem anúncios + recursos extras para Android, para sempre.";
            txtAvisoDoacao3.text = "L3 PC + ANDROID, VITALÍCIO\nA melhor! Versões Android e PC, para sempre!";
            botaoSenha.text = "Tem\nsenha?";
        }
    }
}
