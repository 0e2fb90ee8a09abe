/// <summary>
/// 回忆类型ID
/// </summary>
public enum ENUM_MemoriesType
{
	/// <summary>
	/// The names start at 1 but the values start at 0.
	/// </summary>
	ENUM_MemoriesType_1 = 0,		//恋爱日记
	ENUM_MemoriesType_2 = 1,		//偶像属性
}
