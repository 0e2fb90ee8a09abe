/// <summary>
/// 系統字串編號 (SentenceManager.GetSystemSentence), 粉絲獎勵訊息用
/// </summary>
public enum ENUM_SystemDefine
{
    ENUM_SystemDefine_EXP_DIAMOND,
    ENUM_SystemDefine_EXP_AP,
    ENUM_SystemDefine_EXP_SAVVY,
    ENUM_SystemDefine_EXP_MONEY,
    ENUM_SystemDefine_FANS_REWARD_NO_COUNT,
    ENUM_SystemDefine_FANS_REWARD_OF_COUNT,
}
