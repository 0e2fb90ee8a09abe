//此类型 NPC与玩家亲密度等级类型
public enum ENUM_NPCFriendlyType
{
	/// <summary>
	/// Friendliness levels named 1 to 3 hold the values 0 to 2, and no Max member bounds them.
	/// </summary>
	ENUM_NPCFriendlyType_1,
	ENUM_NPCFriendlyType_2,
	ENUM_NPCFriendlyType_3,
};
