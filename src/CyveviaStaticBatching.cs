/*
 * Merges the static meshes under this GameObject into static batches when BatchaJa is invoked.
 */
using UnityEngine;

public class CyveviaStaticBatching : MonoBehaviour
{
	void BatchaJa() {
        StaticBatchingUtility.Combine(gameObject);
    }
}
