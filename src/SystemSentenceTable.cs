/// <summary>
/// 系統字串編號 (SentenceManager.GetSystemSentence)
/// </summary>
public enum SystemSentenceTable
{
    Common_Money = 4,
    Common_Gem,
    Common_Action,
    Common_Exp,
    CommonGuildExp,
}
