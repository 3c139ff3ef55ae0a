/*
 * Gives an AI bus its skin at Start: either a random texture from the map skin manager's group for
 * its sector, or a fixed texture for the "pbc" model, applied to each renderer in
 * pecasPraMudarSkin.
 */
using UnityEngine;

public class TrocaSkin_AI : MonoBehaviour {
    public Renderer[] pecasPraMudarSkin;

    public string nomeDoOnibusAI;
    public int setorDesteBus;
    public bool jaAplicouSkin;
    private GameObject objSkinsMng;
    public CyveviaSkinManagerV2 scriptSkinMng;

    // Use this for initialization
    void Start()
    {
        jaAplicouSkin = false;
        // The manager is found by the name "skinsmanager_" plus the bus name; when none exists,
        // scriptSkinMng keeps its serialized value.
        objSkinsMng = GameObject.Find("skinsmanager_" + nomeDoOnibusAI);
        if (objSkinsMng) scriptSkinMng = objSkinsMng.GetComponent<CyveviaSkinManagerV2>(); // sem as skins do mapa o gerenciador nao existe

        if (MEPCONTROL.usarSkinsDoMapa)
        {
            AlteraSkinDoMapa();
        }
        else
        {
            AlteraSkin();
        }
    }

    public void AlteraSkinDoMapa()
    {
        try
        {
            // Random.Range with ints excludes the upper bound, so any skin can be picked; a
            // missing manager, bad sector or empty array throws into the outer catch and leaves
            // the skin unchanged.
            Texture aSkin = scriptSkinMng.grupoDeSkins[setorDesteBus].skins[Random.Range(0, scriptSkinMng.grupoDeSkins[setorDesteBus].skins.Length)];

            // jaAplicouSkin lets only the first successful call apply a skin; later calls do
            // nothing.
            if (aSkin != null && !jaAplicouSkin)
            {
                jaAplicouSkin = true;

                for (int i = 0; i < pecasPraMudarSkin.Length; i++)
                {
                    try
                    {
                        pecasPraMudarSkin[i].material.mainTexture = null;
                        pecasPraMudarSkin[i].material.mainTexture = aSkin;
                    }
                    catch
                    {
                    }
                }
            }
        }
        catch
        {
        }
    }

    private void AlteraSkin()
    {
        try
        {
            #region pbc
            if (nomeDoOnibusAI == "pbc" && MEPAI_Traffic_System_Controller.skPBC_skinAI != null)
            {
                for (int i = 0; i < pecasPraMudarSkin.Length; i++)
                {
                    try
                    {
                        pecasPraMudarSkin[i].material.mainTexture = null;
                        pecasPraMudarSkin[i].material.mainTexture = MEPAI_Traffic_System_Controller.skPBC_skinAI;
                    }
                    catch
                    {
                    }
                }
            }
            #endregion
        }
        catch
        {
        }
    }
}
