/*
 * Displays one gift entry with its name, icon and count, and reports clicks to the love-date
 * system, which refreshes the selection highlights and records the chosen gift id.
 */
using UnityEngine;

public class LoveDate_GiftItemInfo : MonoBehaviour 
{
    public UISprite[] selectStatus;
    public UILabel giftName;
    public UISprite giftIcon;
    public UILabel giftNumber;

    public int giftID { get; private set; }

    void Start()
    { 
    
    }

    void OnClick()
    {
        SWDApplication.instance.loveDateSystem.RefreshGiftSelectStatus(giftID);
        SWDApplication.instance.loveDateSystem.SelectGift(giftID);
    }

    public void SetGiftInfo(S_ItemData itemData)
    {
        // giftID is stored before the template lookup, so an unknown item keeps its id while its
        // labels and selection sprites stay untouched.
        giftID = itemData.iDBFID;
        S_Item_Tmp itemTmp = GameDataDB.ItemDB.GetData(giftID);
        if (itemTmp == null)
            return;

        ChangeSelectStatus(false);

        giftName.text = itemTmp.Name;
        giftIcon.atlas = ResourceManager.Instance.GetUI(itemTmp.IconAtlas);
        giftIcon.spriteName = itemTmp.IconSprite;
        giftNumber.text = itemData.iCount.ToString();
    }

    /// <summary>
    /// Works like SetGiftInfo but leaves the count label and selection sprites as they are.
    /// </summary>
    public void SetTargetInfoGift(S_ItemData itemData)
    {
        giftID = itemData.iDBFID;
        S_Item_Tmp itemTmp = GameDataDB.ItemDB.GetData(giftID);

        if (itemTmp == null)
            return;

        giftName.text = itemTmp.Name;
        giftIcon.atlas = ResourceManager.Instance.GetUI(itemTmp.IconAtlas);
        giftIcon.spriteName = itemTmp.IconSprite;
    }

    public void ChangeSelectStatus(bool isSelect)
    {
        // Element 0 shows the selected state and element 1 the unselected one, so the array needs
        // at least two entries.
        selectStatus[0].enabled = isSelect;
        selectStatus[1].enabled = !isSelect;
    }
}
