using Cyvevia;
using UnityEngine;
using UnityEngine.UI;

/// <summary>O display de FPS do jogo.</summary>
public class FPSDisplayNovo : MonoBehaviour
{
    /// <summary>A instancia dele, facilita pra achar o codigo nele.</summary>
    public static FPSDisplayNovo instance;

    /// <summary>Variavel global que guarda o FPS atual.</summary>
    public static int fps;

    /// <summary>Objeto pai do Canvas do FPS.</summary>
    public GameObject canvasFPSNovo;

    /// <summary>Texto do FPS atual.</summary>
    public Text txtFPS;

    /// <summary>Texto da velocidade atual.</summary>
    public Text txtVelocidade;

    /// <summary>Deltatime suavizado usado no calculo do FPS.</summary>
    private float deltaTime;

    /// <summary>Se tem os controles do ônibus pra mostrar a velocidade.</summary>
    public static bool temCtrlBus = false;

    /// <summary>Variavel que salva se o FPS estah ligado ou desligado (1 ou 0).</summary>
    public static bool mostrarFPSNovo = true;

    /// <summary>Controles do ônibus, de onde vem a velocidade.</summary>
    public static CYVEVIAControlesBus ctrlBus;

    private void Awake()
    {
        instance = this;
        mostrarFPSNovo = CyveviaPrefs.GetInt("mostrarFPSNovo", 0) == 1;
    }

    /// <summary>Chamado quando fecha o jogo, salva se o display de FPS tá ligado/desligado pra lembrar no próximo boot.</summary>
    public void SalvaFPSNovo()
    {
        if (mostrarFPSNovo)
        {
            CyveviaPrefs.SetInt("mostrarFPSNovo", 1);
        }
        else
        {
            CyveviaPrefs.SetInt("mostrarFPSNovo", 0);
        }
    }

    private void OnDestroy()
    {
        SalvaFPSNovo();
        if (instance != null)
        {
            instance = null;
        }
    }

    private void Update()
    {
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
        fps = (int)(1f / deltaTime);
        if (Input.GetKeyUp(KeyCode.Menu))
        {
            mostrarFPSNovo = !mostrarFPSNovo;
        }

        if (mostrarFPSNovo)
        {
            if (CyveviaMobileControls.taPausado)
            {
                return;
            }

            if (!canvasFPSNovo.activeInHierarchy)
            {
                canvasFPSNovo.SetActive(true);
            }

            txtFPS.text = fps.ToString();
            if (temCtrlBus)
            {
                txtVelocidade.text = ((int)ctrlBus.speedkmh).ToString();
            }
        }
        else
        {
            if (canvasFPSNovo.activeInHierarchy)
            {
                canvasFPSNovo.SetActive(false);
            }
        }
    }
}
