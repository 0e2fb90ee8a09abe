/// <summary>
/// 定義值編號 (GameDataDB.DefineValueIntDB)
/// </summary>
public enum ENUM_DefineInt
{
    ENUM_SystemRoleCreateDepositPollEndDay,
}
