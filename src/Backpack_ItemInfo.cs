/*
 * Represents one backpack item slot and fills a detail panel when the slot is clicked. InitialItem
 * must run first: it loads the item template by GUID, draws the icon and count, and sets the
 * marker for new items or for mix items with enough copies. Without a template, OnClick and
 * RefreshItemCount do nothing. OnClick writes the name, note and icon into the panel, uses
 * SetMixUseInfo to decide the run button's visibility and label, and records the slot as the
 * current selection.
 */
using UnityEngine;

public class Backpack_ItemInfo : MonoBehaviour
{

    public UILabel selectItemName;
    public UILabel selectItemNote;
    public UISprite selectItemSprite;
    public UISprite itemSprite;
    public UISprite newItemMark;
    public UILabel itemCount;
    public GameObject runButton;

    public int itemGUID;
    private S_Item_Tmp itemTmp;
    private int itemQuantity;

    void Start()
    {

    }

    void OnClick()
    {
        if (itemTmp != null)
        {
            string iMixNeed = string.Empty;
            // The switch only affects lottery items: when it is not 1, their run button is hidden
            // after SetMixUseInfo shows it. Types other than mix, use, lottery and other leave the
            // button as it was.
            if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_50) == 1)
            {
                if (itemTmp.Type == ENUM_ItemType.ENUM_AbilityType_Mix ||
                itemTmp.Type == ENUM_ItemType.ENUM_ItemType_Use ||
                itemTmp.Type == ENUM_ItemType.ENUM_ItemType_Lottery)
                {
                    SetMixUseInfo(ref iMixNeed);
                }
            }
            else
            {
                if (itemTmp.Type == ENUM_ItemType.ENUM_AbilityType_Mix ||
                    itemTmp.Type == ENUM_ItemType.ENUM_ItemType_Use ||
                    itemTmp.Type == ENUM_ItemType.ENUM_ItemType_Lottery)
                {
                    SetMixUseInfo(ref iMixNeed);
                    if (itemTmp.Type == ENUM_ItemType.ENUM_ItemType_Lottery)
                        runButton.SetActive(false);
                }
            }
            if (itemTmp.Type == ENUM_ItemType.ENUM_AbilityType_Other)
            {
                runButton.SetActive(false);
            }

            selectItemName.text = itemTmp.Name + iMixNeed;
            selectItemNote.text = itemTmp.Note;
            selectItemSprite.atlas = ResourceManager.Instance.GetUI(itemTmp.IconAtlas);
            selectItemSprite.spriteName = itemTmp.IconSprite;
            // The name label's parent is the detail panel.
            selectItemName.gameObject.transform.parent.gameObject.SetActive(true);
            // InitialItem checks this GUID, so a rebuilt slot for the same item reselects itself.
            Backpack_Manager.CurrentSelectItem = itemGUID;
        }
    }

    /// <summary>
    /// For a mix item, holding 3 of a required 5 gives the suffix "(3/5)" and a hidden button; at 5
    /// or more the button shows. Use and lottery items always show it. The label comes from
    /// sentence 11003 for mix items and 11004 for use or lottery items.
    /// </summary>
    void SetMixUseInfo(ref string iMixNeed)
    {
        if (itemTmp.Type == ENUM_ItemType.ENUM_AbilityType_Mix)
        {
            iMixNeed = "(" + itemQuantity.ToString() + "/" + itemTmp.CastItemCount + ")";
            if (itemQuantity < itemTmp.CastItemCount)
            {
                runButton.SetActive(false);
            }
            else
            {
                runButton.SetActive(true);
            }
        }
        else
        {
            runButton.SetActive(true);
        }


        UILabel button = runButton.GetComponentInChildren<UILabel>();
        if (button != null)
        {
            if (itemTmp.Type == ENUM_ItemType.ENUM_AbilityType_Mix)
            {
                button.text = SentenceManager.GetSystemSentence(11003);
            }
            else if (itemTmp.Type == ENUM_ItemType.ENUM_ItemType_Use ||
                itemTmp.Type == ENUM_ItemType.ENUM_ItemType_Lottery)
            {
                button.text = SentenceManager.GetSystemSentence(11004);
            }
        }
    }


    /// <summary>
    /// An unknown GUID logs a warning and leaves itemTmp null, which disables clicks and refreshes
    /// for this slot.
    /// </summary>
    public void InitialItem(int GUID, int count)
    {
        itemGUID = GUID;
        itemQuantity = count;

        itemTmp = GameDataDB.ItemDB.GetData(itemGUID);
        if (itemTmp == null)
        {
            Debug.LogWarning("Item Null : " + itemGUID);
            return;
        }

        itemSprite.atlas = ResourceManager.Instance.GetUI(itemTmp.IconAtlas);
        itemSprite.spriteName = itemTmp.IconSprite;
        itemCount.text = count.ToString();

        // The per-role key joins the GetNewItem_ name with the GUID. A stored value of zero or
        // less shows the new-item marker.
        string combinationKey = SWDApplication.instance.gsScript.GetRoleIDCombinationKey(ENUM_RolePrefsInt.GetNewItem_.ToString() + itemGUID.ToString());
        if (SWDApplication.instance.gsScript.LoadUserPrefInt(combinationKey) <= 0)
        {
            newItemMark.enabled = true;
        }
        else
        {
            newItemMark.enabled = false;
        }
        // A mix item with enough copies reuses the marker with the FullPic sprite.
        if (itemTmp.Type == ENUM_ItemType.ENUM_AbilityType_Mix && itemQuantity >= itemTmp.CastItemCount)
        {
            newItemMark.spriteName = "FullPic";
            newItemMark.enabled = true;
        }



        if (Backpack_Manager.CurrentSelectItem == itemGUID)
        {
            OnClick();
        }
    }

    /// <summary>
    /// Unlike InitialItem, this hides the marker for every item except a mix item with enough
    /// copies, so a new-item marker does not survive a refresh.
    /// </summary>
    public void RefreshItemCount(int count)
    {
        if (itemTmp == null)
            return;

        itemQuantity = count;
        itemCount.text = count.ToString();

        if (itemTmp.Type == ENUM_ItemType.ENUM_AbilityType_Mix)
        {
            if (itemQuantity >= itemTmp.CastItemCount)
            {
                newItemMark.spriteName = "FullPic";
                newItemMark.enabled = true;
            }
            else
            {
                newItemMark.enabled = false;
            }
        }
        else
        {
            newItemMark.enabled = false;
        }
    }

    public void ActiveOnClick()
    {
        OnClick();
    }
}
