/// <summary>
/// 定義值編號 (SentenceManager.GetDefineValueInt), 粉絲系統用
/// </summary>
public enum ENUM_DefineID
{
    FNASE_MAX_HAVE = 2201,
    FANS_PROMISE_FREE,
    FANS_OPEN_REWARD_DIAMOND,
}
