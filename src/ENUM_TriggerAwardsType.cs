/// <summary>
/// Award trigger kinds: Finalist at 0, which is the default, and Awards at 1.
/// </summary>
public enum ENUM_TriggerAwardsType
{
    ENUM_TriggerAwardsType_Finalist = 0,
    ENUM_TriggerAwardsType_Awards = 1,
}
