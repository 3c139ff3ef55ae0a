/// <summary>
/// Internal enum with MPH as 0 and KPH as 1.
/// </summary>
internal enum SpeedType
{
    MPH,
    KPH
}
