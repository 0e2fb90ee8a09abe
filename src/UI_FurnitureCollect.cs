/*
 * Applies a furniture suit to room sprites when clicked. Start finds eleven named parts under the
 * MainRoomDesign resource and caches their UISprites. OnClick clears the atlases of parts 1
 * onward. SetFurniture then loads suit SwitchFunction from FurnitureSuitDB, reorders its ten item
 * GUIDs by each furniture type's Depth, and writes them into roomSystem.m_TmpFurnitureDataList.
 * Finally it points each cached sprite at the matching room atlas and sprite name.
 */
using UnityEngine;

public class UI_FurnitureCollect : MonoBehaviour {
    private GameObject MainRoomDesign = null;

    private UISprite GetUISprite;

    /// <summary>
    /// Ten item GUIDs, overwritten by SetFurniture in the order floor, wall, mural, carpet, kept
    /// slot, beside table, wardrobe, bed, dresser, chair. It needs at least ten entries.
    /// </summary>
    [SerializeField]
    private int[] furnitureGUID;

    /// <summary>
    /// Indexed by furniture type Depth, so every Depth used must fall inside its length.
    /// </summary>
    [SerializeField]
    private int[] setGUID;

    [SerializeField]
    private UISprite[] mainFurniture;

    /// <summary>
    /// Holds "Furniture_&lt;guid&gt;" names by position. Position 1 feeds both wall sprites through
    /// the "_L" and "_R" suffixes.
    /// </summary>
    [SerializeField]
    private string[] FurnitureSprite;

    /// <summary>
    /// Start overwrites indices 0 to 10, so at least eleven entries are required.
    /// </summary>
    [SerializeField]
    private GameObject[] ObjectArray;

    [SerializeField]
    private int[] furGUID;

    [SerializeField]
    private int[] furDepth;
	
    /// <summary>
    /// The FurnitureSuitDB key that a click applies.
    /// </summary>
    public int SwitchFunction;

    void Start()
    {
        MainRoomDesign = ResourceManager.Instance.GetGameObjectPrefab("MainRoomDesign");

        // Each path must exist under MainRoomDesign, since .gameObject is read without a check.
        ObjectArray[0] = MainRoomDesign.transform.Find("MainCamera/RoomDesign/ItemList/Empty_floor/main_Floor").gameObject;
        ObjectArray[1] = MainRoomDesign.transform.Find("MainCamera/RoomDesign/ItemList/Empty_wall/main_Wall_L").gameObject;
        ObjectArray[2] = MainRoomDesign.transform.Find("MainCamera/RoomDesign/ItemList/Empty_wall/main_Wall_R").gameObject;
        ObjectArray[3] = MainRoomDesign.transform.Find("MainCamera/RoomDesign/ItemList/Empty_Mural/main_Mural").gameObject;
        ObjectArray[4] = MainRoomDesign.transform.Find("MainCamera/RoomDesign/ItemList/Empty_Carpet_one/main_Carpet_one").gameObject;
        ObjectArray[5] = MainRoomDesign.transform.Find("MainCamera/RoomDesign/ItemList/Empty_MedalsCloset/main_MedalsCloset").gameObject;
        ObjectArray[6] = MainRoomDesign.transform.Find("MainCamera/RoomDesign/ItemList/Empty_CornerDecoration/main_CornerDecoration").gameObject;
        ObjectArray[7] = MainRoomDesign.transform.Find("MainCamera/RoomDesign/ItemList/Empty_Wardrobe/main_Wardrobe").gameObject;
        ObjectArray[8] = MainRoomDesign.transform.Find("MainCamera/RoomDesign/ItemList/Empty_Bed/main_Bed").gameObject;
        ObjectArray[9] = MainRoomDesign.transform.Find("MainCamera/RoomDesign/ItemList/Empty_Dresser/main_Dresser").gameObject;
        ObjectArray[10] = MainRoomDesign.transform.Find("MainCamera/RoomDesign/ItemList/Empty_Sofa/main_Sofa").gameObject;

        for (int i = 0; i < ObjectArray.Length; i++)
        {
            if (ObjectArray[i] != null)
            {
                // mainFurniture[i] mirrors ObjectArray[i], so it must be at least as long as
                // ObjectArray.
                mainFurniture[i] = ObjectArray[i].GetComponent<UISprite>();
            }
        }
    }


    void OnClick()
    {
        int furnitureCount = 0;

        furnitureCount = SearchFurniture(furnitureGUID);

        // Clearing starts at index 1, so the floor sprite keeps its atlas until SetFurniture
        // reassigns all eleven.
        ClearFurniture();

        SetFurniture(SwitchFunction);
    }

    private void ClearFurniture()
    {
        for (int i = 1; i < ObjectArray.Length; i++)
        {
            if (ObjectArray[i] != null)
            {

                GetUISprite = ObjectArray[i].GetComponent<UISprite>();
                GetUISprite.atlas = null;
            }
        }
    }

    /// <summary>
    /// Counts every pair of an owned item key and a matching GUID entry, so a GUID listed twice
    /// counts twice per owned item.
    /// </summary>
    private int SearchFurniture(int[] GUID)
    {
        int amount = 0;

        foreach (var myitem in SWDApplication.instance.roleSystem.m_PlayerRoleData.sItemData)
        {
            for (int i = 0; i < GUID.Length; i++)
            { 
                if (myitem.Key == GUID[i])
                {
                    amount = amount + 1;
                }
            }
        }
        return amount;
    }

    private void SetFurniture(int SuitGUID)
    {
        // System sentence 162 is shown before the suit is read.
        SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(162));
        S_FurnitureSuit_Tmp fursuit = GameDataDB.FurnitureSuitDB.GetData(SuitGUID);

        furnitureGUID[0] = fursuit.FloorGUID;
        furnitureGUID[1] = fursuit.WallGUID;
        furnitureGUID[2] = fursuit.MuralGUID;
        furnitureGUID[3] = fursuit.CarpetGUID;
        // Position 4 copies the current temporary list value instead of a suit field, so that slot
        // keeps what is already placed.
        furnitureGUID[4] = SWDApplication.instance.roomSystem.m_TmpFurnitureDataList[4];
        furnitureGUID[5] = fursuit.BesideTableGUID;
        furnitureGUID[6] = fursuit.WardrobeGUID;
        furnitureGUID[7] = fursuit.BedGUID;
        furnitureGUID[8] = fursuit.DresserGUID;
        furnitureGUID[9] = fursuit.ChairGUID;

        // For each position i, the inner pass maps all ten items into setGUID by their type's
        // Depth, and then position i takes whatever landed at index i. For example, an item whose
        // type Depth is 2 ends up in FurnitureSprite[2] and list entry 2. If two items share a
        // Depth, the later one wins, and an index no item reaches keeps its old value.
        for (int i =0; i < furnitureGUID.Length; i++)
        {
            for (int j = 0; j < furnitureGUID.Length; j++ )
            {
                S_Item_Tmp item = GameDataDB.ItemDB.GetData(furnitureGUID[j]);
                furGUID[j] = item.FurnitureTypeGUID;
                S_FurnitureType_Tmp furniturePos = GameDataDB.FurnitureTypeDB.GetData(furGUID[j]);
                furDepth[j] = furniturePos.Depth;
                setGUID[furDepth[j]] = furnitureGUID[j];
			}
           
            FurnitureSprite[i] = string.Format("Furniture_{0}", setGUID[i]);

            SWDApplication.instance.roomSystem.m_TmpFurnitureDataList[i] = setGUID[i];
        }

			// Sprite 0 uses position 0, sprites 1 and 2 are the left and right walls from position
			// 1, and sprites 3 to 10 use positions 2 to 9. Each atlas is looked up by the same
			// name as its sprite.
			mainFurniture[0].atlas = ResourceManager.Instance.GetRoom(FurnitureSprite[0]);
			mainFurniture[0].spriteName = FurnitureSprite[0];
        string temp = FurnitureSprite[1] + "_L";
			mainFurniture[1].atlas = ResourceManager.Instance.GetRoom(temp);
			mainFurniture[1].spriteName = string.Format("{0}_L", FurnitureSprite[1]);
        string temp2 = FurnitureSprite[1] + "_R";
			mainFurniture[2].atlas = ResourceManager.Instance.GetRoom(temp2);
			mainFurniture[2].spriteName = string.Format("{0}_R", FurnitureSprite[1]);
			mainFurniture[3].atlas = ResourceManager.Instance.GetRoom(FurnitureSprite[2]);
			mainFurniture[3].spriteName = FurnitureSprite[2];
			mainFurniture[4].atlas = ResourceManager.Instance.GetRoom(FurnitureSprite[3]);
			mainFurniture[4].spriteName = FurnitureSprite[3];
			mainFurniture[5].atlas = ResourceManager.Instance.GetRoom(FurnitureSprite[4]);
			mainFurniture[5].spriteName = FurnitureSprite[4];
			mainFurniture[6].atlas = ResourceManager.Instance.GetRoom(FurnitureSprite[5]);
			mainFurniture[6].spriteName = FurnitureSprite[5];
			mainFurniture[7].atlas = ResourceManager.Instance.GetRoom(FurnitureSprite[6]);
			mainFurniture[7].spriteName = FurnitureSprite[6];
			mainFurniture[8].atlas = ResourceManager.Instance.GetRoom(FurnitureSprite[7]);
			mainFurniture[8].spriteName = FurnitureSprite[7];
			mainFurniture[9].atlas = ResourceManager.Instance.GetRoom(FurnitureSprite[8]);
			mainFurniture[9].spriteName = FurnitureSprite[8];
			mainFurniture[10].atlas = ResourceManager.Instance.GetRoom(FurnitureSprite[9]);
			mainFurniture[10].spriteName = FurnitureSprite[9];
        SWDApplication.ReleaseUnusedMemory();
    }

}
