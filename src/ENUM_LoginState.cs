/// <summary>
/// LoginState
/// </summary>
public enum ENUM_LoginState
{
    /// <summary>
    /// The states follow the login sequence, so "at least X" comparisons depend on this order.
    /// </summary>
    ENUM_LoginState_Init,
    ENUM_LoginState_PatchStart,	                //正在更新   
	ENUM_LoginState_PatchSuccess,               //完成更新
    ENUM_LoginState_GetAccount,                 //获得玩家数据
    ENUM_LoginState_GetAccountSuccess,          //正在获得玩家数据    
    ENUM_LoginState_EnterWorld,                 //进入世界
	ENUM_LoginState_RequestAccountRoleData,     //正在请求进入世界 
	ENUM_LoginState_WaitAccountRoleData,        //等待进入世界
    /// <summary>
    /// InitMainConnect is 8 and comes between the world request and the role creation steps.
    /// </summary>
    ENUM_LoginState_InitMainConnect,            //初始化主连接
    ENUM_LoginState_RequestCreateRole,          //正在请求创建角色
    ENUM_LoginState_WaitCreateRole,             //等待角色创建中
    ENUM_LoginState_RequestLogin,               //正在请求登陆
    ENUM_LoginState_WaitLogin,                  //等待登陆中
    /// <summary>
    /// LoginFinish is 13 and is the last state.
    /// </summary>
    ENUM_LoginState_LoginFinish,                //登陆大厅完成
}
