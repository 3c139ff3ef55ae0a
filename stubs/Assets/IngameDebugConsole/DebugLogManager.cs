// Stand-in for the In-game Debug Console asset: its manager component (no console is shown; the
// log goes to the host).
using UnityEngine;

namespace IngameDebugConsole
{
    public class DebugLogManager : MonoBehaviour
    {
    }
}
