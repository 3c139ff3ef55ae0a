/*
 * Decides when the scene starts whether to show an ad, and then shows either a skippable ad or an
 * unskippable rewarded video. Start reads a persisted countdown, decrements it, clamps it at zero,
 * and forces it to zero when ProtonConstantes.ehOnibusDeAcessoAntecipado() is true. At zero it
 * calls MostraAnuncioAgora. OnDestroy writes the countdown back, so it carries over between
 * scenes. The public static viuAnuncioInteiro reports whether the last rewarded video was watched
 * to the end.
 */
using UnityEngine;

using UnityEngine.Advertisements;

public class carregaAnuncioAwake : MonoBehaviour
{

    private int numeroMostrarAds;
    private const int intervaloPraMostrarAds = 0;
    private bool naoMostrarAds;
    public static bool viuAnuncioInteiro;
    public bool ehNaoPulavel;

    public void ShowAd()
    {
        if (Advertisement.IsReady())
            Advertisement.Show();
    }

    // Implement a method to call when the Show Ad button is clicked
    public void ShowRewardedAd()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }

    /// <summary>
    /// Only a finished rewarded video sets the flag true. Skipped and failed results both clear it,
    /// and any other result leaves it unchanged.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:

                viuAnuncioInteiro = true;
                break;
            case ShowResult.Skipped:

                viuAnuncioInteiro = false;
                break;
            case ShowResult.Failed:
                viuAnuncioInteiro = false;
                break;
        }
    }

    void Start()
    {
        if (!ProtonConstantes.PodeMostrarAdsPraEsseUser())
        {
            naoMostrarAds = true;
        }
        numeroMostrarAds = CyveviaPrefs.GetInt("numeroMostrarAds", 0);

        // Example: a stored 3 becomes 2 and no ad shows. A stored 1 or 0 ends at 0, so an ad
        // shows.
        numeroMostrarAds--;
        if (numeroMostrarAds < 0)
        {
            numeroMostrarAds = 0;
        }

        if (ProtonConstantes.ehOnibusDeAcessoAntecipado())
        {
            numeroMostrarAds = 0;
        }

        if (numeroMostrarAds == 0)
        {
            Debug.Log("vai mostrar ad...");
            MostraAnuncioAgora();
        }
    }

    /// <summary>
    /// Users excluded by PodeMostrarAdsPraEsseUser in Start get no ad, even when the countdown has
    /// reached zero.
    /// </summary>
    private void MostraAnuncioAgora()
    {

        if (naoMostrarAds)
        {
            return;
        }
        // The flag is cleared before showing, so a true left by an earlier ad is not read as this
        // ad's result.
        viuAnuncioInteiro = false;

        //primeiro dia osn ads sempre vai ser rewards pra bonificar .s
        if (ProtonConstantes.ehOnibusDeAcessoAntecipado())
        {
            ehNaoPulavel = true;
        }
        else
        {
            // Range(0, 10) yields 0 to 9, so values 0 to 4 give an even chance of the rewarded
            // video.
            ehNaoPulavel = Random.Range(0, 10) < 5;
        }

        if (ehNaoPulavel)
        {
            Debug.Log("mostrando nao pulavel...");
            ShowRewardedAd();
        }
        else
        {
            Debug.Log("mostrando pulavel...");
            ShowAd();
        }
    }

    private void OnDestroy()
    {
        CyveviaPrefs.SetInt("numeroMostrarAds", numeroMostrarAds);
    }
}
