/*
 * Fills a tip with an item's name, held count and note. It also prepares any object to act as a
 * tip source by giving it a touch collider and a receiver that carries the item GUID.
 */
using UnityEngine;
/// <summary>
/// Item標籤的腳本
/// </summary>
public class ItemShowTip : MonoBehaviour
{
    public UILabel itemName;

    public UILabel itemQuantity;

    public UILabel itemDescription;
    //道具GUID
    public int itemGUID { get; set; }

    /// <summary>
    /// The GUID is stored before the lookup, so it is set even if the tip is then destroyed.
    /// Quantity stays blank unless the player's item data holds the GUID, in which case its count
    /// is formatted through a system sentence.
    /// </summary>
    public void SetupItemInfo(int guid)
    {
        //存取itemGUID
        this.itemGUID = guid;

        //從道具db找到該道具
        S_Item_Tmp tempItem = GameDataDB.ItemDB.GetData(guid);
        // An unknown GUID destroys the tip instead of showing empty fields.
        if (tempItem == null)
        {
            Destroy(gameObject);
            return;
        }
        //道具名字
        itemName.text = tempItem.Name;

        //數量一開始設定為空
        itemQuantity.text = "";

        //確認使用者有該物品
        if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sItemData.ContainsKey(guid))
        {
            //有的話把數量設定為持有數量
            itemQuantity.text = string.Format(SentenceManager.GetSystemSentence(11014), SWDApplication.instance.roleSystem.m_PlayerRoleData.sItemData[guid].iCount);
        }
        //道具介紹
        itemDescription.text = tempItem.Note;

        //顯示語句
        SWDApplication.UniDebug("[" + tempItem.GUID + "]道具說明");
    }

    //開始製作自己的標籤系統
    public static void SetItemShowTipComponent(GameObject target, int itemGUID,Vector3 touchSize)
    {
        //實體化物件自訂範圍
        BoxCollider box = target.GetComponent<BoxCollider>();
        // An existing collider and receiver are reused, so calling again only resizes the touch
        // area and retargets the GUID.
        if (box == null)
        {
            box = target.AddComponent<BoxCollider>();
        }
        //設定輕觸範圍
        box.size = touchSize;

        //指定要看到道具GUID
        ItemShowTipReceiver receiver = target.gameObject.GetComponent<ItemShowTipReceiver>();
        if (receiver == null)
        {
            receiver = target.gameObject.AddComponent<ItemShowTipReceiver>();
        }
        //指定要看到的道具GUID
        receiver.itemGUID = itemGUID;
    }
}
