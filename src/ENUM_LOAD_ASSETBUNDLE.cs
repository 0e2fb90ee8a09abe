/// <summary>
/// Chooses whether an asset bundle loads from the network (0) or locally (1).
/// </summary>
public enum ENUM_LOAD_ASSETBUNDLE
{
	ENUM_FROM_NET,
	ENUM_FROM_LOCAL,
};
