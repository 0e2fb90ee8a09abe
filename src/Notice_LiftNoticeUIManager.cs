/// <summary>
/// 解約通告視窗的編號
/// </summary>
public class Notice_LiftNoticeUIManager
{
    /// <summary>
    /// 續約時消耗的道具 (sItemData 的道具GUID)
    /// </summary>
    public enum ContinueType
    {
        Item,
    }
}
