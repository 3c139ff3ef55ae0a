/*
 * While MEPCONTROL.mostrarInfo is true, shows a help overlay on the Text component of the same
 * GameObject. The text is rebuilt every frame from fixed key-binding lines plus live car and
 * pedestrian counts and limits read from MEPAI_Traffic_System_Controller.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>Display de informações do jogo, mostra as opções de controles, câmeras, etc. Acionado pela tecla 0 por padrão.</summary>
public class InfoDisplay : MonoBehaviour
{
    private Text texto;
    private string textoTemp;

    private void Update()
    {
        // The text's enabled state follows the flag each frame, and while it is hidden the string
        // is not rebuilt.
        texto.enabled = MEPCONTROL.mostrarInfo;
        if (MEPCONTROL.mostrarInfo)
        {
            textoTemp = "BUSGAME.EXAMPLE - DEVELOPMENT VERSION (WIP) by Carlos Souza (CS) - F1/F3/F4: Câmeras (WASD + Shift move na F4; bt direito libera do bus) - TAB: centralizar cam - F12: céu (+SHIFT: aleatório) - F11: dia/noite - F10: chuva";
            textoTemp += "\n0: Mostrar/ocultar isso - 1: reduzir visibilidade (+SHIFT: aumentar) - 2 e 3: campo de visão - 4: visão próxima - F9: luz da rua";
            // Counts are shown as current/limit, e.g. 37/100, and refresh every frame because the
            // whole string is rebuilt.
            textoTemp += "\nTotal de carros: " + MEPAI_Traffic_System_Controller.currentCars.ToString() + "/" + MEPAI_Traffic_System_Controller.maxCars.ToString() + " 6 e 7: aumentar/reduzir limite (+SHIFT: de 100 em 100) - 8: tirar todos (+SHIFT: zerar)";
            textoTemp += "\nTotal de pedestres: " + MEPAI_Traffic_System_Controller.currentPeds.ToString() + "/" + MEPAI_Traffic_System_Controller.maxPeds.ToString() + " F6 e F7: aumentar/reduzir limite (+SHIFT: de 100 em 100) - 8 também tira todos";
            textoTemp += "\nM: Ativar motor - N: neutro - R: ré - Ponto: freio de mão - Letra O: Dirigir com mouse - F5/F6/F7/F8 ou /*-: Portas - Ctrl ou Botão do Meio do Mouse: Girar visualização na cam F1";
            textoTemp += "\nP: Screenshot - Esc: Pausar - Backspace: Alternar veículo - Enter: Recarregar jogo (em caso de bug, colisão, etc) - Alt + F4: Sair - Alt: Ocultar cursor - Page Up/Down: trocar skin";

            // The last help line depends on the detection flag: it states the current mode and
            // that PauseBreak switches it.
            if (MEPAI_Traffic_System_Controller.MEPAI_MelhorDetecaoDoPlayer)
            {
                textoTemp += "\nMelhor detecção do ônibus do jogador ativada. Aperte PauseBreak para desativar (ganha fps).";
            }
            else
            {
                textoTemp += "\nMelhor detecção do ônibus do jogador desativada (só vão evitar o player bem de frente, não de lado). Aperte PauseBreak para ativar.";
            }

            textoTemp += "\nVERSÃO DE TESTES - TUDO O QUE VOCÊ VÊ ESTÁ SUJEITO A ALTERAÇÕES (OBJETOS, GRÁFICOS, MAPA ETC)";
            texto.text = textoTemp;
        }
    }

    private void Awake()
    {
        // A Text component on this same object is required, because Update uses texto without a
        // null check.
        texto = GetComponent<Text>();
    }
}
