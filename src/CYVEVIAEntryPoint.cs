/*
 * Marks a spot named by nome, drawn in the editor as a yellow wire box of 2.5 by 3 by 2.5 units.
 */
using UnityEngine;

public class CYVEVIAEntryPoint : MonoBehaviour
{

    public string nome = "Vaga";

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireCube(transform.position, new Vector3(2.5f, 3f, 2.5f));
    }
}
