/*
 * Backs one furniture choice in the room designer. SetClothesItemGUID loads the item record and
 * fills the icon, name and room-level note. A click puts the furniture sprite on the preview and
 * on roomManager's matching ObjectFurniture slot. The chosen GUID is stored in roomSystem's
 * temporary furniture list at the type's Depth index, and conflicting types at other depths are
 * cleared. Type 2 has left and right halves drawn to two slots, and sibling cells under one parent
 * share a single tick that every click resets.
 */
using UnityEngine;

public class Avatar_FurnitureInfo : MonoBehaviour
{
    [SerializeField]
    private RoomManager roomManager;

    private S_Item_Tmp itemTmp;

    public int furnitureGUID;

    public int furnitureTypeGUID;

    public UIAtlas uiAs;

    public UISprite itemIcon;

    public UISprite tickIcon;

    public UILabel furnitureLabel;

    public UILabel levelLimitLabel;

    public UISprite mainFurniture;

    public UISprite mainFurniture_2;

    public string FurnitureSprite;

    public string FurnitureSprite_2;

    private GameObject MainRoomDesign;

    [SerializeField]
    private GameObject[] ObjectArray;

    [SerializeField]
    private int ObjectGUID;

    private void Start()
    {
        // Types 1–9 map to 0, 1 and 3–9, and type 11 shares index 7 with type 7. Any other type
        // keeps the serialized value.
        if (this.furnitureTypeGUID == 1)
        {
            this.ObjectGUID = 0;
        }
        else if (this.furnitureTypeGUID == 2)
        {
            this.ObjectGUID = 1;
        }
        else if (this.furnitureTypeGUID == 3)
        {
            this.ObjectGUID = 3;
        }
        else if (this.furnitureTypeGUID == 4)
        {
            this.ObjectGUID = 4;
        }
        else if (this.furnitureTypeGUID == 5)
        {
            this.ObjectGUID = 5;
        }
        else if (this.furnitureTypeGUID == 6)
        {
            this.ObjectGUID = 6;
        }
        else if (this.furnitureTypeGUID == 7)
        {
            this.ObjectGUID = 7;
        }
        else if (this.furnitureTypeGUID == 8)
        {
            this.ObjectGUID = 8;
        }
        else if (this.furnitureTypeGUID == 9)
        {
            this.ObjectGUID = 9;
        }
        else if (this.furnitureTypeGUID == 11)
        {
            this.ObjectGUID = 7;
        }
    }

    private void init()
    {
        // Shows the required room level, formatted with sentence 24103, only when it exceeds the
        // player's room level.
        if (this.itemTmp.RoomLv > SWDApplication.instance.roleSystem.GetRoomLevel())
        {
            this.levelLimitLabel.text = string.Format(SentenceManager.GetSystemSentence(24103), this.itemTmp.RoomLv.ToString());
        }
        else
        {
            this.levelLimitLabel.text = string.Empty;
        }
        if (this.itemTmp != null)
        {
            this.uiAs = ResourceManager.Instance.GetUI(this.itemTmp.IconAtlas);
            if (this.uiAs != null)
            {
                this.itemIcon.atlas = this.uiAs;
                this.itemIcon.spriteName = this.itemTmp.IconSprite;
            }
            this.furnitureLabel.text = this.itemTmp.Name;
        }
        // Builds the sprite name the click handler shows; for example, item 305 of type 2 gives
        // Furniture_305_L.
        this.FurnitureSprite = string.Format("Furniture_{0}", this.furnitureGUID);
        if (this.furnitureTypeGUID == 2)
        {
            this.FurnitureSprite += "_L";
        }
        // The tick and name label show only while the preview already displays this item's sprite
        // with an atlas loaded. If the furniture data list is empty, they keep their prefab state.
        for (int i = 0; i < SWDApplication.instance.roomSystem.m_FurnitureDataList.Count; i++)
        {
            if (this.FurnitureSprite == this.mainFurniture.spriteName && this.mainFurniture.atlas != null)
            {
                this.tickIcon.gameObject.SetActive(true);
                this.furnitureLabel.gameObject.SetActive(true);
            }
            else
            {
                this.tickIcon.gameObject.SetActive(false);
                this.furnitureLabel.gameObject.SetActive(false);
            }
        }
    }

    private void OnClick()
    {
        // itemTmp must have been set through SetClothesItemGUID before any click.
        if (this.itemTmp.RoomLv > SWDApplication.instance.roleSystem.GetRoomLevel())
        {
            SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(1021));
            return;
        }
        S_FurnitureType_Tmp furnitureTypeTmp = GameDataDB.FurnitureTypeDB.GetData(this.itemTmp.FurnitureTypeGUID);
        if (furnitureTypeTmp == null)
        {
            return;
        }
        string spriteBaseName = string.Format("Furniture_{0}", this.itemTmp.GUID);
        this.furnitureGUID = this.itemTmp.GUID;
        UIAtlas roomAtlas = null;
        // For type 2 both halves are named; for other types FurnitureSprite keeps the value init
        // built.
        if (this.furnitureTypeGUID == 2)
        {
            this.FurnitureSprite = spriteBaseName + "_L";
            this.FurnitureSprite_2 = spriteBaseName + "_R";
        }
        // A different item replaces the preview using the room atlas looked up by sprite name. If
        // no atlas is found the preview keeps its old sprite, but slot 2 is still written for type
        // 2.
        if (this.FurnitureSprite != this.mainFurniture.spriteName)
        {
            roomAtlas = ResourceManager.Instance.GetRoom(this.FurnitureSprite);
            if (roomAtlas != null)
            {
                this.mainFurniture.atlas = roomAtlas;
                this.mainFurniture.spriteName = this.FurnitureSprite;
                this.roomManager.ObjectFurniture[this.ObjectGUID].atlas = roomAtlas;
                this.roomManager.ObjectFurniture[this.ObjectGUID].spriteName = this.FurnitureSprite;
            }
            if (this.ObjectGUID == 1)
            {
                this.roomManager.ObjectFurniture[2].atlas = ResourceManager.Instance.GetRoom(this.FurnitureSprite_2);
                this.roomManager.ObjectFurniture[2].spriteName = this.FurnitureSprite_2;
            }
        }
        else if (furnitureTypeTmp.Depth != 0 && furnitureTypeTmp.Depth != 1 && furnitureTypeTmp.Depth != 6 && furnitureTypeTmp.Depth != 7)
        {
            // Reached only when this item's sprite is already shown and its type's Depth is not 0,
            // 1, 6 or 7. Clicking toggles it off, setting furnitureGUID to 0 for the record below,
            // or back on using uiAs.
            if (this.mainFurniture.atlas != null)
            {
                this.mainFurniture.atlas = null;
                this.mainFurniture.spriteName = string.Empty;
                this.roomManager.ObjectFurniture[this.ObjectGUID].atlas = null;
                this.roomManager.ObjectFurniture[this.ObjectGUID].spriteName = string.Empty;
                this.furnitureGUID = 0;
            }
            else
            {
                this.mainFurniture.atlas = this.uiAs;
                this.mainFurniture.spriteName = this.FurnitureSprite;
                this.roomManager.ObjectFurniture[this.ObjectGUID].atlas = this.uiAs;
                this.roomManager.ObjectFurniture[this.ObjectGUID].spriteName = this.FurnitureSprite;
            }
        }
        // The second preview sprite, when wired, takes the right half named by FurnitureSprite_2.
        if (this.mainFurniture_2 != null)
        {
            roomAtlas = ResourceManager.Instance.GetRoom(this.FurnitureSprite_2);
            if (roomAtlas != null)
            {
                this.mainFurniture_2.atlas = roomAtlas;
                this.mainFurniture_2.spriteName = this.FurnitureSprite_2;
            }
        }
        // Each listed conflicting type at a different depth is emptied in the temporary list and
        // cleared from the room; zero entries are skipped.
        int[] conflictFurnitures = furnitureTypeTmp.GetConflictFurnitures();
        for (int i = 0; i < conflictFurnitures.Length; i++)
        {
            if (conflictFurnitures[i] > 0)
            {
                S_FurnitureType_Tmp conflictTypeTmp = GameDataDB.FurnitureTypeDB.GetData(conflictFurnitures[i]);
                if (conflictTypeTmp != null && conflictTypeTmp.Depth != furnitureTypeTmp.Depth)
                {
                    SWDApplication.instance.roomSystem.m_TmpFurnitureDataList[conflictTypeTmp.Depth] = 0;
                    SWDApplication.instance.roomSystem.ClearFurniture((ENUM_FurnitureType)conflictTypeTmp.Depth);
                }
            }
        }
        // Records the choice, or 0 after toggling off, at this type's depth.
        SWDApplication.instance.roomSystem.m_TmpFurnitureDataList[furnitureTypeTmp.Depth] = this.furnitureGUID;
        // Clears every sibling's tick and label, then shows this cell's unless the preview ended
        // up with no atlas.
        Avatar_FurnitureInfo[] componentsInChildren = base.gameObject.transform.parent.GetComponentsInChildren<Avatar_FurnitureInfo>();
        foreach (Avatar_FurnitureInfo furnitureInfo in componentsInChildren)
        {
            furnitureInfo.tickIcon.gameObject.SetActive(false);
            furnitureInfo.furnitureLabel.gameObject.SetActive(false);
        }
        this.tickIcon.gameObject.SetActive(true);
        this.furnitureLabel.gameObject.SetActive(true);
        if (this.mainFurniture.atlas == null)
        {
            this.tickIcon.gameObject.SetActive(false);
            this.furnitureLabel.gameObject.SetActive(false);
        }
        SWDApplication.ReleaseUnusedMemory();
    }

    public void SetClothesItemGUID(int guid)
    {
        this.furnitureGUID = guid;
        this.itemTmp = GameDataDB.ItemDB.GetData(this.furnitureGUID);
        // The furniture type comes from the item record, and init then fills the cell.
        this.furnitureTypeGUID = this.itemTmp.FurnitureTypeGUID;
        this.init();
    }

    public int GetClothesItemGUID()
    {
        return this.furnitureGUID;
    }
}
