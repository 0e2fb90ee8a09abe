/// <summary>
/// UI_ScrollViewMultiple 列表中每一格的資料, 由 IScrollViewElement.SetData 接收
/// </summary>
public interface IScrollVeiwData
{
}
