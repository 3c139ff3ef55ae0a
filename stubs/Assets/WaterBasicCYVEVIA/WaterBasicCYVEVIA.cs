// Stand-in for Unity's Standard Assets basic water script, in the studio's renamed copy
// (WaterBasicCYVEVIA, global namespace): the scripts only remove it; nothing is animated.
using UnityEngine;

public class WaterBasicCYVEVIA : MonoBehaviour
{
}
