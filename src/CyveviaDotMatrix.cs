/*
 * Drives an air-conditioning dot-matrix display from CYVEVIAControlesBus each frame. While the air
 * conditioning is on and MEPCONTROL.ehCameraInterna is true, it picks a number: the target
 * temperature, the fan level offset by 1000, or the interior temperature. It sends a TextCommand
 * to the matrix Controller only when that number has changed since the last frame. When the air
 * conditioning goes off, it hides the display and resets the tracking so the next switch-on
 * redraws.
 */
using UnityEngine;
using Leguar.DotMatrix;
using Cyvevia;

public class CyveviaDotMatrix : MonoBehaviour
{
    public CYVEVIAControlesBus scriptCtrlsBus;
    public DotMatrix scriptMatrixAr;
    public GameObject objMatrixAr;
    /// <summary>
    /// numArAnterior starts at -1 so the first reading always counts as a change and gets drawn.
    /// </summary>
    public int numArAtual, numArAnterior = -1;
    private Controller matrixControleArCondicionado;

    /// <summary>
    /// If the matrix Controller can't be obtained, the failure is logged and the whole GameObject
    /// is destroyed.
    /// </summary>
    void Start()
    {
        try
        {
            matrixControleArCondicionado = scriptMatrixAr.GetController();
        }
        catch
        {
            Debug.Log("Bugou o GetController da matrix do ar condicionado!");
            Destroy(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        try //Display Total do Ar Condicionado
        {
            if (scriptCtrlsBus.arCondicionadoLigado)
            {

                if (MEPCONTROL.ehCameraInterna)
                {
                    numArAnterior = numArAtual;
                    if (scriptCtrlsBus.arCondicionadoTelaMostraAlvo)
                    {
                        numArAtual = scriptCtrlsBus.temperaturaAlvo;
                    }
                    else if (scriptCtrlsBus.arCondicionadoTelaMostraVelocidade)
                    {
                        // Adding 1000 keeps fan readings apart from temperatures in the change
                        // check. Fan level 2 becomes 1002, so switching from a 22 target to fan
                        // level 2 still triggers a redraw.
                        numArAtual = 1000 + scriptCtrlsBus.arCondicionadoNivelVentilador;
                    }
                    else
                    {
                        numArAtual = (int)scriptCtrlsBus.temperaturaInterna;
                    }
                    if (numArAnterior != numArAtual)
                    {
                        if (!objMatrixAr.activeInHierarchy)
                        {
                            objMatrixAr.SetActive(true);
                        }
                        TextCommand zeroAr = null;

                        if (scriptCtrlsBus.arCondicionadoTelaMostraVelocidade)
                        {
                            // Only fan levels 0 to 2 have a display text here.
                            switch (scriptCtrlsBus.arCondicionadoNivelVentilador)
                            {
                                case 0:
                                    zeroAr = new TextCommand("u0");
                                    break;

                                case 1:
                                    zeroAr = new TextCommand("u1");
                                    break;

                                case 2:
                                    zeroAr = new TextCommand("u2");
                                    break;

                                default:
                                    break;
                            }
                        }
                        else
                        {
                            zeroAr = new TextCommand(numArAtual.ToString());
                        }
                        matrixControleArCondicionado.AddCommand(zeroAr);
                    }
                }
            }
            else if (objMatrixAr.activeInHierarchy)
            {
                // Resetting to 0 and -1 makes the next switch-on register a change and redraw.
                numArAtual = 0;
                numArAnterior = -1;
                objMatrixAr.SetActive(false);
            }
        }
        catch
        {

        }
    }
}
