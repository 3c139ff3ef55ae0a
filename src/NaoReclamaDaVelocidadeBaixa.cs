/*
 * Sets the bus script's shared low-speed complaint flag to false while a collider tagged Player is
 * inside this trigger, and back to true when it leaves.
 */
using Cyvevia;
using UnityEngine;

public class NaoReclamaDaVelocidadeBaixa : MonoBehaviour
{
    private void OnTriggerEnter(Collider c)
    {
        if (c.CompareTag("Player"))
        {
            CYVEVIAControlesBus.podeReclamarVelocidadeBaixa = false;
        }
    }
    private void OnTriggerExit(Collider c)
    {
        if (c.CompareTag("Player"))
        {
            CYVEVIAControlesBus.podeReclamarVelocidadeBaixa = true;
        }
    }
}
