/// <summary>
/// Two notice stage actions: LiftBreach at 0, which is the default, and Termination at 1.
/// </summary>
public enum ENUM_SetNoticeStage
{
    ENUM_SetNoticeStage_LiftBreach = 0,
    ENUM_SetNoticeStage_Termination = 1,
}
