using UnityEngine;

public class CyveviaDestroyParticulas : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        if (!MEPCONTROL.usarParticulasCenario)
        {
            Destroy(gameObject);
        }
    }
}
