/// <summary>
/// 伺服器回傳的成功結果, 值同 ENUM_ClientPacketResult
/// </summary>
public enum ENUM_Error_Code
{
    ENUM_Error_Code_Suceeful = 0,
    ENUM_Error_Code_FansPromiseSuccess = 160500,        //TakeFans 成功
    ENUM_Error_Code_FansRefreshListSuccess = 160700,    //RefreshFansList 成功
    ENUM_Error_Code_FansClearListSuccess = 160701,      //RefreshFansList 免費成功
}
