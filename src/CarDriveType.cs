/// <summary>
/// Internal enum of three drive values, numbered 0 to 2 by order.
/// </summary>
internal enum CarDriveType
{
    FrontWheelDrive,
    RearWheelDrive,
    FourWheelDrive
}
