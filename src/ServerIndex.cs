/// <summary>
/// 伺服器編號, 值同 ENUM_GameServerPortType
/// </summary>
public enum ServerIndex
{
    MainServer = 0,
}
