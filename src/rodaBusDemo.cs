using UnityEngine;

/// <summary>Posto no local do onibus de demonstracao da escolha de skin.</summary>
public class rodaBusDemo : MonoBehaviour
{
}
