/*
 * Enum of two values, Local as 0 and Global as 1.
 */
namespace Battlehub.RTHandles
{
    public enum RuntimePivotRotation
    {
        Local,
        Global
    }
}
