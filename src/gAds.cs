using UnityEngine;
/// <summary>Mostrador de Ads, a ser chamado depois da finalização de cada rodada.</summary>
public class gAds : MonoBehaviour
{
    /// <summary>Instância do Singleton pra achar o código mais facilmente.</summary>
    public static gAds instance = null;

    /// <summary>Variavel para guardar a instancia de quantas rodadas faltam pra mostrar o próximo ad, pra não mostrar sempre.</summary>
    public static int contador = 0;

    /// <summary>Máximo a atingir o contador, pra depois resetar a variável contador e mostrar um ad qualquer.</summary>
    public static int contadorMax = 4;

    /// <summary>Called at the beginning of the game.</summary>
    private void RequestInterstitial()
    {
        Debug.Log("Chamou RequestInterstitial");
    }

    /// <summary>Start.</summary>
    private void Start()
    {
        // Checa se pode mostrar ads pra esse user
        if (!ProtonConstantes.PodeMostrarAdsPraEsseUser())
        {
            instance = null;
            Destroy(gameObject);
            return;
        }

        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            RequestInterstitial();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>Exibe um anúncio interstitial.</summary>
    /// <remarks>
    /// Instancia o prefab adspbs_eng_ ou adspbs_pt_, de acordo com o idioma atual.
    /// </remarks>
    public void ShowInterstitial()
    {
        if (CYVEVIACanvasStart.qtdeRodadasSalva <= 100)
        {
            return;
        }

        contador++;
        if (contador <= contadorMax)
        {
            return;
        }

        contador = 0;
        if (!ProtonConstantes.PodeMostrarAdsPraEsseUser())
        {
            Debug.Log("Ad pulado para o user atual");
            return;
        }

        Debug.Log("Mostra Interstitial");

        try
        {
            if (CYVEVIACanvasStart.ehEng)
            {
                Instantiate(Resources.Load("AdsPBS/adspbs_eng_" + Random.Range(1, 30).ToString()));
            }
            else
            {
                Instantiate(Resources.Load("AdsPBS/adspbs_pt_" + Random.Range(1, 30).ToString()));
            }
        }
        catch
        {
        }
    }
}
