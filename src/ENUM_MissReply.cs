using UnityEngine;


/// <summary>
/// 被拒绝请求之后的回应
/// </summary>
public enum ENUM_MissReply
{
	/// <summary>
	/// Apologize is 0 and is the default reply.
	/// </summary>
	ENUM_MissReply_Apologize,
	ENUM_MissReply_Neglect,
};
