/*
 * Singleton that holds the shader, textures and reflection colour for wet-road looks at three rain
 * strengths. Awake registers the instance and OnDestroy clears it, so callers must check for null
 * after the object is destroyed.
 */
using UnityEngine;

public class CyveviaChuvaMaterialsManager : MonoBehaviour
{
    public static CyveviaChuvaMaterialsManager instance;

    [Header("Shader mais simples")]
    public Shader shaderChuvaTipo1;
    public Texture2D texturaChuvaTipo1;
    /// <summary>
    /// Mid grey, with alpha defaulting to 1.
    /// </summary>
    public Color corReflexoChuvaTipo1 = new Color(0.5f, 0.5f, 0.5f);

    [Header("Shader novo Chuva Leve")]
    public Texture2D texBumpMap1;
    public Texture2D texMetallicGlossMap1;
    public Texture2D texHeightMap1;
    public Texture2D texOcclusion1;

    [Header("Shader novo Chuva Media")]
    public Texture2D texBumpMap2;
    public Texture2D texMetallicGlossMap2;
    public Texture2D texHeightMap2;
    public Texture2D texOcclusion2;

    [Header("Shader novo Chuva Pesada")]
    public Texture2D texBumpMap3;
    public Texture2D texMetallicGlossMap3;
    public Texture2D texOcclusion3;
    public Texture2D texHeightMap3;

    /// <summary>
    /// Names two wet-asphalt variants. The enum is declared here for use by other code.
    /// </summary>
    public enum TipoDeAsfaltoMolhado
    {
        tipoSimples1,
        tipoMaterialSoAsfalto
    }

    private void Awake()
    {
        instance = this;
    }

    private void OnDestroy()
    {
        instance = null;
    }
}
