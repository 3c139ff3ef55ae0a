/*
 * Releasing Enter instantiates a Resources prefab and releasing Space instantiates refObj, both
 * through Async.Instantiate at this position, parented here; Enter's early return skips Space.
 */
using System;
using UnityEngine;
using Xefier.Threading.Asynchronous;

public class exemploAsyncCyvevia : MonoBehaviour
{
	public GameObject refObj;

	private void Update()
	{
		if (Input.GetKeyUp(KeyCode.Return))
		{
			Async.Instantiate<UnityEngine.Object>(Resources.Load("onibus/pbcDesativado"), transform.position, Quaternion.identity, transform);
			return;
		}
		if (Input.GetKeyUp(KeyCode.Space))
		{
			Async.Instantiate<GameObject>(this.refObj, transform.position, Quaternion.identity, transform);
		}
	}
}
