using UnityEngine;

/// <summary>As skins dos onibus da IA de um mapa, um grupo por setor; o TrocaSkin_AI sorteia uma do setor dele.</summary>
public class CyveviaSkinManagerV2 : MonoBehaviour
{
    /// <summary>As skins de um setor.</summary>
    [System.Serializable]
    public class SkinsDoSetor
    {
        public Texture[] skins;
    }

    /// <summary>Os grupos de skins, pelo numero do setor.</summary>
    public SkinsDoSetor[] grupoDeSkins;
}
