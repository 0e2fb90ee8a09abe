/// <summary>
/// 服务器端口类型
/// </summary>
internal enum ENUM_GameServerPortType
{
	/// <summary>
	/// Values are set explicitly with gaps (0, 10, 11, 100). Do not let them auto-number.
	/// </summary>
	ENUM_GameServerPortType_MainServer = 0,			//main 
	ENUM_GameServerPortType_GatewayServer = 10,		//gate网关服
    ENUM_GameServerPortType_ChatServer = 11,        //gate 聊天服
	ENUM_GameServerPortType_VersionServer = 100,	//version进程, ysdk资料, 等启动功能
}
