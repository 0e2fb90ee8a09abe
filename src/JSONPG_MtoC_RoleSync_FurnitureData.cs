// 【消息】装饰数据
public class JSONPG_MtoC_RoleSync_FurnitureData:JSONPG_ResultBase
{
	// 装饰数据
	public int[] sFurnitureData;

    /// <summary>
    /// Only runs the base constructor, so the furniture array stays null until it is filled.
    /// </summary>
    public JSONPG_MtoC_RoleSync_FurnitureData()
        : base()
    {

    }
}
