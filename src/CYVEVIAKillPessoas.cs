/*
 * Passes each collider tagged CYVEVIAPeds that enters this trigger to the traffic controller's
 * RemovePed.
 */
using UnityEngine;

public class CYVEVIAKillPessoas : MonoBehaviour
{
    private void OnTriggerEnter(Collider pessoa)
    {
        if (pessoa.CompareTag("CYVEVIAPeds"))
        {
            MEPAI_Traffic_System_Controller.RemovePed(pessoa.gameObject);
        }
    }
}
