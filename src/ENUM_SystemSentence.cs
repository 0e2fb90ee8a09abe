/// <summary>
/// 系統字串編號 (SentenceManager.GetSystemSentence)
/// </summary>
public enum ENUM_SystemSentence
{
    Wardrobe_TopSetCanChange,
}
