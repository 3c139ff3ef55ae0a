/*
 * Keeps a pool of inactive standing-person instances built from the people prefab array. The first
 * component to wake becomes the static instance and fills the list with up to 100 copies; any
 * later one destroys its GameObject instead. Callers take objects from the front with
 * GetPeopleFromPool and give them back with PutPeopleIntoPool, which deactivates them.
 * GetPessoaStatic instead instantiates one of twenty named prefabs loaded from Resources and never
 * touches the pool.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolPessoasParadas : MonoBehaviour {
	public GameObject[] people;

    public static PoolPessoasParadas instance;
	List<GameObject> ListaPessoasParadas;

	void Awake()
	{
		// A second copy destroys itself and returns before CreatePool, so only one list is ever
		// built.
		if (instance != null) {
			Destroy (this.gameObject);
			return;
		}

		instance = this;
		CreatePool ();
	}

	void CreatePool()
	{
		ListaPessoasParadas = new List<GameObject> ();

		for (int i = 0; i < 100; ++i) 
		{
			// A null result is skipped, so the list can end up with fewer than 100 entries.
			GameObject go = GetPessoa ();
			if (go != null) {
				go.SetActive (false);
				ListaPessoasParadas.Add (go);
			}
		}
	}

	public GameObject GetPessoa()
	{
		// The integer overload of Random.Range excludes its upper bound, so the index runs from 0
		// to Length-1.
		return Instantiate (instance.people [Random.Range (0, people.Length)]);
	}

	public static GameObject GetPessoaStatic()
	{
		GameObject go = null;

		// Integer Random.Range(0, 20) yields 0 to 19, one case per prefab: 0 to 9 load the Girl
		// set and 10 to 19 the Man set. For example, 12 loads Man003.
		switch (Random.Range (0, 20)) {
		case 0:
			go = Instantiate (Resources.Load ("pessoasParadas/Girl001")) as GameObject;
			break;
		case 1:
			go = Instantiate (Resources.Load ("pessoasParadas/Girl002")) as GameObject;
			break;
		case 2:
			go = Instantiate (Resources.Load ("pessoasParadas/Girl003")) as GameObject;
			break;
		case 3:
			go = Instantiate (Resources.Load ("pessoasParadas/Girl004")) as GameObject;
			break;
		case 4:
			go = Instantiate (Resources.Load ("pessoasParadas/Girl005")) as GameObject;
			break;
		case 5:
			go = Instantiate (Resources.Load ("pessoasParadas/Girl006")) as GameObject;
			break;
		case 6:
			go = Instantiate (Resources.Load ("pessoasParadas/Girl007")) as GameObject;
			break;
		case 7:
			go = Instantiate (Resources.Load ("pessoasParadas/Girl008")) as GameObject;
			break;
		case 8:
			go = Instantiate (Resources.Load ("pessoasParadas/Girl009")) as GameObject;
			break;
		case 9:
			go = Instantiate (Resources.Load ("pessoasParadas/Girl010")) as GameObject;
			break;

		case 10:
			go = Instantiate (Resources.Load ("pessoasParadas/Man001")) as GameObject;
			break;
		case 11:
			go = Instantiate (Resources.Load ("pessoasParadas/Man002")) as GameObject;
			break;
		case 12:
			go = Instantiate (Resources.Load ("pessoasParadas/Man003")) as GameObject;
			break;
		case 13:
			go = Instantiate (Resources.Load ("pessoasParadas/Man004")) as GameObject;
			break;
		case 14:
			go = Instantiate (Resources.Load ("pessoasParadas/Man005")) as GameObject;
			break;
		case 15:
			go = Instantiate (Resources.Load ("pessoasParadas/Man006")) as GameObject;
			break;
		case 16:
			go = Instantiate (Resources.Load ("pessoasParadas/Man007")) as GameObject;
			break;
		case 17:
			go = Instantiate (Resources.Load ("pessoasParadas/Man008")) as GameObject;
			break;
		case 18:
			go = Instantiate (Resources.Load ("pessoasParadas/Man009")) as GameObject;
			break;
		case 19:
			go = Instantiate (Resources.Load ("pessoasParadas/Man010")) as GameObject;
			break;
		}

		return go;
	}

	public GameObject GetPeopleFromPool()
	{
		GameObject go = null;

		// Takes from index 0 and returns null once the list is empty. The object comes back
		// inactive, so the caller must handle null and activate it.
		if (ListaPessoasParadas.Count > 0) {
			go = ListaPessoasParadas [0];
			ListaPessoasParadas.RemoveAt (0);
		}

		return go;
	}

	public void PutPeopleIntoPool(GameObject obj)
	{
		if (obj != null) {
			// Returned objects are appended at the end, so the oldest entry is handed out first.
			// There is no check for duplicates, and an exception from SetActive is ignored.
			ListaPessoasParadas.Add (obj);
			try {
				obj.SetActive (false);
			} catch {
			}
		}
	}

	void ClearPool()
	{
		// Walks backwards so that RemoveAt never shifts entries not yet visited. Afterwards the
		// list itself is set to null.
		for (int i = ListaPessoasParadas.Count - 1; i >= 0; i--) {
			GameObject go = ListaPessoasParadas [i];
			ListaPessoasParadas.RemoveAt (i);
			Destroy (go);
		}
		ListaPessoasParadas = null;
	}
}
