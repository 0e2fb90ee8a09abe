using UnityEngine;

/// <summary>
/// 記錄按鈕要顯示標籤的道具GUID, 由 ItemShowTipButton 讀取
/// </summary>
public class ItemShowTipReceiver : MonoBehaviour
{
    public int itemGUID;
}
