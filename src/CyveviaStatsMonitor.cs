/*
 * Keeps a single instance that survives scene loads, and each frame shows or hides obj to match
 * MEPCONTROL.mostrarSystemInfo.
 */
using UnityEngine;

public class CyveviaStatsMonitor : MonoBehaviour
{
	public static CyveviaStatsMonitor instac;

    public GameObject obj;

    void Awake()
    {
    	// A later copy, such as one from reloading its scene, destroys its own GameObject.
    	if(instac==null)
    	{
    		instac=this;
	        DontDestroyOnLoad(this.gameObject);
    	}
    	else
    		Destroy(this.gameObject);
    }

    void Update()
    {
        obj.SetActive(MEPCONTROL.mostrarSystemInfo);
    }
}
