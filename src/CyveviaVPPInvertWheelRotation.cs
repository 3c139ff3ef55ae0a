/*
 * On Awake, copies invertRotation onto every collider in wheelColliders, so the whole set shares
 * one setting.
 */
using UnityEngine;

public class CyveviaVPPInvertWheelRotation : MonoBehaviour
{
    public bool invertRotation=true;
    public VPWheelCollider[] wheelColliders; 

    void Awake()
    {
        foreach (var item in wheelColliders)
        {
            item.invertedRotation=invertRotation;
        }
        
    }

}
