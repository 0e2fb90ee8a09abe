using UnityEngine;

public enum ENUM_FunctionSwitchType
{
	/// <summary>
	/// Each switch is known by its position from 0. Adding or reordering members moves every later
	/// switch.
	/// </summary>
	ENUM_FunctionSwitchType_0,//允许陌生人约会
	ENUM_FunctionSwitchType_1,//允许陌生人语音
	ENUM_FunctionSwitchType_2,//允许陌生人视频
	ENUM_FunctionSwitchType_3,//允许陌生人送诡
	ENUM_FunctionSwitchType_4,//允许陌生人戳脸
	ENUM_FunctionSwitchType_5,//允许陌生人私聊
	ENUM_FunctionSwitchType_6,//微博通知
	ENUM_FunctionSwitchType_7,//私聊通知
	ENUM_FunctionSwitchType_8,//被赠送礼物通知
	ENUM_FunctionSwitchType_9,//被投票通知
	ENUM_FunctionSwitchType_10,//约会邀请通知
	ENUM_FunctionSwitchType_11,//被送诡通知
	/// <summary>
	/// Switches 12 and 13 are the BGM and SE toggles. They are separate from the saved prefs of the
	/// same name.
	/// </summary>
	ENUM_FunctionSwitchType_12,//BGM开关
	ENUM_FunctionSwitchType_13,//SE开关
	ENUM_FunctionSwitchType_14,//帮忙申请
	ENUM_FunctionSwitchType_15, //艺术赛 1v1pvp
	ENUM_FunctionSwitchType_16, //艺术赛 决斗
	ENUM_FunctionSwitchType_17, //艺术赛 图片
	ENUM_FunctionSwitchType_18, //CG权限
	ENUM_FunctionSwitchType_19, //内购权限
	ENUM_FunctionSwitchType_20, //语音CD
	ENUM_FunctionSwitchType_21, //告白特征开关
	ENUM_FunctionSwitchType_22, //艺术赛评价开关
	ENUM_FunctionSwitchType_23, //宝典评委状态
	ENUM_FunctionSwitchType_24, //宝典拉票状态
	ENUM_FunctionSwitchType_25, //是否匹配男性 宝典
	ENUM_FunctionSwitchType_26, //是否匹配女性 宝典
	ENUM_FunctionSwitchType_27, //和lobby无关的主界面变更
	ENUM_FunctionSwitchType_28, //带妆系统开关
	ENUM_FunctionSwitchType_29, //不忍睹 情绪表情开关
	ENUM_FunctionSwitchType_30, //花钱刷新
    ENUM_FunctionSwitchType_31, //指导有礼开放开关
    ENUM_FunctionSwitchType_32, //剧情杀开关
	/// <summary>
	/// Value 33.
	/// </summary>
	ENUM_FunctionSwitchType_33, //最后几秒引导
    ENUM_FunctionSwitchType_34, //经纪合辑开关开启流程
    ENUM_FunctionSwitchType_35, //经纪待合辑开发合辑
    ENUM_FunctionSwitchType_36, //好友宝典判断进入宝典界面
    ENUM_FunctionSwitchType_37, //好友宝典界面上方offValue界面下方offValue有奖状判断
    ENUM_FunctionSwitchType_38, //好友宝典界面上方OnValue界面下方OnValue有奖状判断
    ENUM_FunctionSwitchType_39, //好友宝典界面下方OnValue并且位置ON有奖状判断YI
    ENUM_FunctionSwitchType_40, //印象系统开关
    ENUM_FunctionSwitchType_41, //好友约会按钮系统开关
    ENUM_FunctionSwitchType_42, //好友告白按钮系统开关 
    ENUM_FunctionSwitchType_43, //好友送奖状按钮系统开关
    ENUM_FunctionSwitchType_44, //好友送礼界面通告申请按钮系统开关 
    ENUM_FunctionSwitchType_45, //物品界面送礼按钮系统开关
    ENUM_FunctionSwitchType_46, //物品服装界面商店按钮系统开关
    ENUM_FunctionSwitchType_47, //大喇叭发送消息界面商店按钮开关 
    ENUM_FunctionSwitchType_48, //实时通信界面自曝更新设置开关
    ENUM_FunctionSwitchType_49, //实时通信界面升级宝典更新设置开关
    ENUM_FunctionSwitchType_50, //实时通信界面亲密值更新设置开关 
    ENUM_FunctionSwitchType_51, //更新开关
    ENUM_FunctionSwitchType_52, //好友评委开关
    ENUM_FunctionSwitchType_53, //隐藏好友按钮系统开关
    ENUM_FunctionSwitchType_54, //书店未开放商品隐藏开关
    ENUM_FunctionSwitchType_55, //宝典周常
    ENUM_FunctionSwitchType_Buy_To_Win, //一键购买开关
    ENUM_FunctionSwitchType_SkipFriendSearch, //搜索好友后不直接申请
	/// <summary>
	/// Max is 58, one past the last switch. Use it as the size of any array indexed by switch.
	/// </summary>
	ENUM_FunctionSwitchType_Max,
};
