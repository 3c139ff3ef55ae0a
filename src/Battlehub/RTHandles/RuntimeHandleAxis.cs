/*
 * Nine axis choices: None, three single axes, three pairs, Screen and Free.
 */
namespace Battlehub.RTHandles
{
    public enum RuntimeHandleAxis
    {
        None,
        X,
        Y,
        Z,
        XY,
        XZ,
        YZ,
        Screen,
        Free
    }
}
