/// <summary>
/// Three path kinds, numbered 0 to 2 in declaration order.
/// </summary>
public enum PathType
{
    PeoplePath,
    VehiclePath,
    BcyclesGyroPath
}
