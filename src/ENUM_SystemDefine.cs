/// <summary>
/// 系統字串編號 (SentenceManager.GetSystemSentence), 粉絲獎勵訊息用
/// </summary>
public enum ENUM_SystemDefine
{
    ENUM_SystemDefine_EXP_DIAMOND = 5,
    ENUM_SystemDefine_EXP_AP = 6,
    ENUM_SystemDefine_EXP_SAVVY = 7,
    ENUM_SystemDefine_EXP_MONEY = 4,
    ENUM_SystemDefine_FANS_REWARD_NO_COUNT,
    ENUM_SystemDefine_FANS_REWARD_OF_COUNT,
}
