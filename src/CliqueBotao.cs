/*
 * Logs this object's name when a mouse press on its collider is released.
 */
using UnityEngine;

public class CliqueBotao : MonoBehaviour
{
    private void OnMouseUp()
    {
        Debug.Log("clicou " + gameObject.name);
    }

   
	void Start () {
		
	}
}
