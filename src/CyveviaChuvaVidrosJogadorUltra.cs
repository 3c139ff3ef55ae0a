/*
 * Animates rain on the player's windows by cycling a texture array on a material. Start searches
 * the Player-tagged object's children for names containing "ZTWN" or "ZTWC", gives them _mat, and
 * sets ehPraCoisar when any match. Update runs only while that flag is set and it is raining. The
 * rain type sets the frame rate, and the frame index advances over _texture.
 */
using UnityEngine;

public class CyveviaChuvaVidrosJogadorUltra : MonoBehaviour
{
    public Material _mat;
    public Texture[] _texture;
    public string textureName;
    [Range(0, 50)]
    public int _speed;
    [SerializeField] float _currentTex = 0;
    public MeshRenderer[] materiaisPraCoisar;

    bool ehPraCoisar;

    void Start()
    {
        SetupPecasPraCoisar();
    }

    void SetupPecasPraCoisar()
    {
        try
        {
            // If no Player exists, the exception is swallowed and ehPraCoisar stays false, so
            // Update does nothing.
            GameObject jogador = GameObject.FindGameObjectWithTag("Player");
            Transform[] objs = jogador.transform.GetComponentsInChildren<Transform>();
            foreach (Transform pecaReflexiva in objs)
            {
                try
                {
                    if (pecaReflexiva.name.Contains("ZTWN"))
                    {
                        ehPraCoisar = true;
                        pecaReflexiva.GetComponent<MeshRenderer>().material = _mat;
                    }

                    if (pecaReflexiva.name.Contains("ZTWC"))
                    {
                        ehPraCoisar = true;
                        pecaReflexiva.GetComponent<MeshRenderer>().material = _mat;
                    }
                }
                catch { }
            }
        }
        catch
        {

        }
    }

    void Update()
    {
        if (!ehPraCoisar)
            return;

        if (!MEPCONTROL.TahChovendo)
            return;

        // Rain types other than 1 to 3 keep the last speed.
        switch (MEPCONTROL.TipoChuva)
        {
            case 1:
                _speed = 5;
                break;
            case 2:
                _speed = 15;
                break;
            case 3:
                _speed = 50;
                break;
        }

        try
        {
            if (_currentTex < _texture.Length)
            {
                // Advances _speed frames per real second, so it is not affected by Time.timeScale.
                // With 8 textures and speed 15, one frame of 0.1 s moves 3.0 to 4.5, which shows
                // index 3.
                _currentTex = Mathf.MoveTowards(_currentTex, _texture.Length, _speed * Time.unscaledDeltaTime);
            }
            else
            {
                // After reaching Length, where the last texture is shown, it restarts at 1, which
                // maps to index 0, so the animation loops.
                _currentTex = 1;
            }

            if (string.IsNullOrEmpty(textureName))
                _mat.mainTexture = _texture[Mathf.Max((int)_currentTex - 1, 0)];
            else
                _mat.SetTexture(textureName, _texture[Mathf.Max((int)_currentTex - 1, 0)]);
        }
        catch { }
    }
}
