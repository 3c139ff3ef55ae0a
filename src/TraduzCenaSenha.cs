/*
 * Fills the account-login scene with captions and a contact message whose address depends on the
 * game edition. For "en-US", AplicaTraducao sets every label in English. For any other language it
 * only rewrites labelSuperior in Portuguese, leaving the other labels with their Inspector text.
 * Both branches pick the address the same way before their try.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

public class TraduzCenaSenha : MonoBehaviour {

    public Text btVoltar;
    public Text msgEmbaixo;
    public Text labelUser;
    public Text labelSenha;
    public Text labelSuperior;


    void Awake () {

        AplicaTraducao (CyveviaPrefs.GetString ("idioma", "en-US"));
    }

    void AplicaTraducao (string lang) {

        if (lang.Equals ("en-US")) {

            // The urban address is the default; it is swapped for the road one when the static
            // MEPCONTROL.ehRodoviario flag is set. That flag must be settled before this scene
            // wakes.
            string emailTemp = ProtonConstantes.emailUrbano;
            if (MEPCONTROL.ehRodoviario) {
                emailTemp = ProtonConstantes.emailRodoviario;			
            }

            try {

                btVoltar.text = "back";
                msgEmbaixo.text = "This is for the PC version, or to restore it on another device.";
                labelUser.text = "Username";
                labelSenha.text = "Password";
                labelSuperior.text = "If you are a L3 donor, please write to " + emailTemp + " and provide us the Google Play invoice number. So you'll be able to gain full access to the PC version too! The code comes at your Google email and may be retrieved at:\npayments.google.com\nPLEASE, WRITE ONLY IF YOU HAVE A VALID CODE, IT WILL BE NECESSARY!\nKeep the Google invoice to restore it in the future.";
            
            } catch (Exception) {
            
            }

        } else {

            string emailTemp = ProtonConstantes.emailUrbano;
            if (MEPCONTROL.ehRodoviario) {
                emailTemp = ProtonConstantes.emailRodoviario;			
            }
            try {

                // Only this label is touched outside English, so none of the other four fields is
                // read on a non-English run.
                labelSuperior.text = "Se você é colaborador L3, escreva para " + emailTemp + " com o número do pedido ou ID da transação da Google Play para obter acesso à versão PC! Este código vem no e-mail do Google e também pode ser recuperado em:\npayments.google.com\nSÓ ENVIE O E-MAIL COM ESTE CÓDIGO EM MÃOS, ELE SERÁ NECESSÁRIO!\nGuarde o comprovante do Google para acesso futuro em caso de perda.";
            
            } catch (Exception) {
            
            }
        }
    }
}
