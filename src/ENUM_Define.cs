/// <summary>
/// 定義值編號 (SentenceManager.GetDefineValueInt)
/// </summary>
public enum ENUM_Define
{
    ENUM_Define_ChargeSpace = 201,
    ENUM_Define_RolenameDefineCost,
}
