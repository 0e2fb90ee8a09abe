/// <summary>
/// 定義值編號 (SentenceManager.GetDefineValueInt)
/// </summary>
public enum DefineSentenceTable
{
    MoneyLimit,
    GemLimit,
}
