/*
 * Loads a prefab from Resources and instantiates it as a child only while the main camera is
 * within minDistFromCamera. When the camera moves away, it destroys that child and unloads unused
 * assets. A repeating distance check drives both paths, and hasInstantiated stops a second load
 * from starting while the camera stays near.
 */
using System.Collections;
using UnityEngine;
using Xefier.Threading.Asynchronous;

/// <summary>Instanciador de objetos assíncronos.</summary>
public class InstanciaObjAsync : MonoBehaviour
{
    /// <summary>Min DistFromCamera</summary>
    public float minDistFromCamera = 500f;

    /// <summary>TimeToCheckDist</summary>
    public float timeToCheckDist = 5f;

    /// <summary>Variável que guarda o path do res do objeto a ser instanciado, vem preenchido via Inspector.</summary>
    public string resourcePath;
    private GameObject prefab;
    private Async<GameObject> asyncObj;
    private bool hasInstantiated;
    private Transform curCamera;

    private void Awake()
    {
        this.curCamera = Camera.main.transform;
        // Camera.main must exist at Awake. The repeat interval is drawn once, between 0.8 and 1.3
        // times timeToCheckDist (4 to 6.5 seconds for 5), which spreads the checks of many
        // instances over different frames.
        this.InvokeRepeating("CheckDistFromCamera", 1f, Random.Range(this.timeToCheckDist * 0.8f, this.timeToCheckDist * 1.3f));
    }

    private void CheckDistFromCamera()
    {
        Debug.Log(this.gameObject.name + " state of asyncObj:" + this.asyncObj);
        Debug.Log(this.gameObject.name + " state of the asset prefab:" + this.prefab);
        // While the camera is far, the destroy path runs on every check, even when nothing was
        // created.
        if (Vector3.Distance(this.curCamera.position, this.transform.position) < this.minDistFromCamera)
        {
            this.InstantiateNow();
        }
        else
        {
            this.DestroyObjectNow();
        }
    }

    private void InstantiateNow()
    {
        if (!this.hasInstantiated)
        {
            // The flag is set before the coroutine starts, so checks that happen during the async
            // load don't start a second load.
            this.hasInstantiated = true;
            this.StartCoroutine(this.InstantiateObject());
        }
    }

    private IEnumerator InstantiateObject()
    {
        ResourceRequest request = Resources.LoadAsync(this.resourcePath);
        while (!request.isDone)
        {
            yield return null;
        }
        this.prefab = (GameObject)request.asset;
        // The instance is created as a child at this object's pose; when Ready fires, Reset sets
        // its local position and rotation to identity and its scale to one.
        this.asyncObj = Async.Instantiate(this.prefab, this.transform.position, this.transform.rotation, this.transform);
        this.asyncObj.Ready += obj => this.Reset(obj.Instance);
        yield return new WaitForSeconds(0f);
        yield break;
    }

    private GameObject GetPrefabEditor()
    {
        return Resources.Load<GameObject>(this.resourcePath);
    }

    private void DestroyObjectNow()
    {
        // Stopping coroutines first halts a Resources load that is still pending.
        this.StopAllCoroutines();
        try
        {
            Async.Destroy(this.asyncObj, false);
            this.asyncObj = null;
            Object.Destroy(this.prefab);
            this.prefab = null;
        }
        catch
        {
        }

        // Pra liberar memória
        Resources.UnloadUnusedAssets();
        // The flag is cleared last, so the next check that finds the camera near loads and
        // instantiates again.
        this.hasInstantiated = false;
    }

    private void Reset(GameObject instance)
    {
        instance.transform.localPosition = Vector3.zero;
        instance.transform.localRotation = Quaternion.identity;
        instance.transform.localScale = Vector3.one;
    }


}
