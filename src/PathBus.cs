/*
 * Plain data component: four flags and a reference to a door script, set in the inspector, with no
 * behaviour of its own.
 */
using UnityEngine;

public class PathBus : MonoBehaviour
{
    public bool teleportaProProximo;
    public bool releaseParent;
    public bool esperaNaPortaDeSaida = false;
    public CYVEVIACadaPortaBus scriptDaPortaDeSaida;
    public bool ehSaidaEsquerda = false;
}
