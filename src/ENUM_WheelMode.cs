/// <summary>
/// Wheel modes: Once at 0, which is the default, and TenTimes at 1.
/// </summary>
public enum ENUM_WheelMode
{
    Once = 0,
    TenTimes = 1,
}
