/*
 * Pools 30 inactive umbrella instances built from the umbrellasMale prefabs and hands them out or
 * takes them back by a boolean. Only false is served: GetUmbrellaFromPool returns null for true or
 * when the list is empty, and PutUmbrellaIntoPool with true only deactivates the object without
 * storing it. Awake sets the static instance on every wake. OnDestroy destroys the pooled objects
 * and then clears the instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolUmbrellas : MonoBehaviour
{
    public GameObject[] umbrellasMale;

    public static PoolUmbrellas instance;
    List<GameObject> poolUmbrellasMale;

    void Awake()
    {
        instance = this;

        CreateRandomUmbrellaPool();
    }

    void OnDestroy()
    {
        ClearPool();
        instance = null;
    }

    void CreateRandomUmbrellaPool()
    {
        poolUmbrellasMale = new List<GameObject>();

        for (int i = 0; i < 30; ++i)
        {
            GameObject go = GetUmbrella(false);

            if (go != null)
            {
                go.SetActive(false);
                poolUmbrellasMale.Add(go);
            }
        }
    }

    GameObject GetUmbrella(bool ehMulher)
    {
        GameObject go = null;

        if (!ehMulher)      //Antigo perfis[2] == 1 , mulher antiga perfis[2] == 2
        {
            // Integer Random.Range excludes its upper bound, so any prefab in the array can be
            // picked.
            go = Instantiate(instance.umbrellasMale[Random.Range(0, umbrellasMale.Length)]);
        }

        return go;
    }

    public GameObject GetUmbrellaFromPool(bool ehMulher)
    {
        GameObject go = null;

        if (!ehMulher)        //Antigo perfis[2] == 1 , mulher antiga perfis[2] == 2
        {
            if (poolUmbrellasMale.Count > 0)
            {
                // Takes from the front, while PutUmbrellaIntoPool adds to the back, so the oldest
                // returned umbrella is reused first.
                go = poolUmbrellasMale[0];
                poolUmbrellasMale.RemoveAt(0);
            }
        }

        return go;
    }

    public void PutUmbrellaIntoPool(GameObject obj, bool ehMulher)
    {
        if (obj != null)
        {
            if (!ehMulher)        //Antigo perfis[2] == 1 , mulher antiga perfis[2] == 2
            {
                poolUmbrellasMale.Add(obj);
            }
            try
            {
                obj.SetActive(false);
            }
            catch
            {
            }
        }
    }

    void ClearPool()
    {
        for (int i = poolUmbrellasMale.Count - 1; i >= 0; i--)
        {
            GameObject go = poolUmbrellasMale[i];
            poolUmbrellasMale.RemoveAt(i);
            Destroy(go);
        }
        poolUmbrellasMale = null;
    }
}
