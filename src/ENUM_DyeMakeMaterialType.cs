using UnityEngine;


/// <summary>
/// 调色原料类型
/// </summary>
public enum ENUM_DyeMakeMaterialType
{
	/// <summary>
	/// Colorant is 0. Max is 4 and counts the material kinds.
	/// </summary>
	Colorant,
	Base,
	Neutralizer,
	Collection,
	Max,
};
