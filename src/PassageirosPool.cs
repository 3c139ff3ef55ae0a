using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class PassageirosPool : MonoBehaviour
{
	public static List<GameObject> poolPassageiros;
	public static int maxPassageiros = 180;

	public static void CreateRandomPassageirosPool()
	{
		poolPassageiros = new List<GameObject> ();

		for (int i = 0; i < maxPassageiros; i++)
		{
			GameObject go = null;

			switch (MEPAI_Traffic_System_Controller.tiposPassageirosAUsar) 
			{
			case 0:		//Passageiros cyvevia
				go = MEPAI_Traffic_System_Controller.ReturnRandomPeople ();
				break;
			case 1:		//CYVEVIA Complete
				go = MEPAI_Traffic_System_Controller.ReturnRandomPeopleComplete ();
				break;
			case 2:		//CYVEVIA LowPoly
				go = MEPAI_Traffic_System_Controller.ReturnRandomPeopleLowPoly ();
				break;
			}
			if (go != null) {
				try {		//19-08-2020: Essa tag eh primordial pra por ped na pool funcionar depois (ou nao quebrar o jogo), adicionei isso acidentalmente na roda gigante esses dias e nao percebi
					go.GetComponent<PedsCYVEVIASegueWayPoint> ().ehPedNoPonto = true;
				} catch {
				}
				poolPassageiros.Add (go);
			}
		}
	}

	public static GameObject GetPassageirosFromPool()
	{
		GameObject go = null;

		switch (MEPAI_Traffic_System_Controller.tiposPassageirosAUsar) 
		{
		case 0:		//Passageiros cyvevia
			go = MEPAI_Traffic_System_Controller.ReturnRandomPeople ();
			break;
		case 1:		//CYVEVIA Complete
			go = MEPAI_Traffic_System_Controller.ReturnRandomPeopleComplete ();
			break;
		case 2:		//CYVEVIA LowPoly
			go = MEPAI_Traffic_System_Controller.ReturnRandomPeopleLowPoly ();
			break;
		}

		if (go != null) {
			try {		//19-08-2020: Essa tag eh primordial pra por ped na pool funcionar depois (ou nao quebrar o jogo), adicionei isso acidentalmente na roda gigante esses dias e nao percebi
				go.GetComponent<PedsCYVEVIASegueWayPoint> ().ehPedNoPonto = true;
			} catch {
			}
		}
		return go;
	}

	public static void PutPassageiroIntoPool(GameObject obj)
	{
        Destroy(obj);
	}

	public static void ClearPassageiroPool()
	{
		for (int i = poolPassageiros.Count - 1; i >= 0; i--) 
		{
			GameObject go = poolPassageiros [i];
			poolPassageiros.RemoveAt (i);
			Destroy (go);
		}
		poolPassageiros = null;
	}

	public static void RemovePassageiro(GameObject ped)
    {
        PutPassageiroIntoPool(ped);
    }
}
