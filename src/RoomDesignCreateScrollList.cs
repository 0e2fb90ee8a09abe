/*
 * Builds the furniture-category buttons for the room design menu. Awake maps the ten part arrays
 * to furniture-type keys and counts the player's items per furniture type. It then clones
 * scrollOrigin once for each type the player owns whose Depth is not 4, in ascending numeric key
 * order, stacks the clones by offset.y and hands each one its type record and parts. The created
 * RoomDesignOpenList buttons are kept so ChangeTickIconStatus can refresh their ticks, and
 * GetFurnitureUISprites exposes the parts' sprites by type.
 */
using UnityEngine;
using System.Collections.Generic;
public class RoomDesignCreateScrollList : MonoBehaviour {
    private Dictionary<ENUM_FurnitureType, GameObject[]> furnitureParts = new Dictionary<ENUM_FurnitureType, GameObject[]>();
    private List<RoomDesignOpenList> openListBtns = new List<RoomDesignOpenList>();
    public GameObject scrollOrigin;
    public Vector2 offset;

    public GameObject[] floorParts;
    public GameObject[] wallParts;
    public GameObject[] muralParts;
    public GameObject[] carpetOneParts;
    public GameObject[] medalsClosetParts;
    public GameObject[] cornerDecorationParts;
    public GameObject[] wardrobeParts;
    public GameObject[] bedParts;
    public GameObject[] dresserParts;
    public GameObject[] sofaParts;

    /// <summary>
    /// Owned-item counts per furniture type, indexed by type GUID minus one, so type GUIDs must lie
    /// between 1 and 13.
    /// </summary>
    private int[] furnitureList = new int[13];
    void Awake () {
        SWDApplication.instance.roomSystem.InitialMainCreateScroll(this);
        furnitureParts.Add(ENUM_FurnitureType.ENUM_FurnitureType_0, floorParts);
        furnitureParts.Add(ENUM_FurnitureType.ENUM_FurnitureType_1, wallParts);
        furnitureParts.Add(ENUM_FurnitureType.ENUM_FurnitureType_2, muralParts);
        furnitureParts.Add(ENUM_FurnitureType.ENUM_FurnitureType_3, carpetOneParts);
        furnitureParts.Add(ENUM_FurnitureType.ENUM_FurnitureType_4, medalsClosetParts);
        furnitureParts.Add(ENUM_FurnitureType.ENUM_FurnitureType_5, cornerDecorationParts);
        furnitureParts.Add(ENUM_FurnitureType.ENUM_FurnitureType_6, wardrobeParts);
        furnitureParts.Add(ENUM_FurnitureType.ENUM_FurnitureType_7, bedParts);
        furnitureParts.Add(ENUM_FurnitureType.ENUM_FurnitureType_8, dresserParts);
        furnitureParts.Add(ENUM_FurnitureType.ENUM_FurnitureType_9, sofaParts);
        var furnitureTypeDB = GameDataDB.FurnitureTypeDB.GetDataDictionary();
        // Re-keys the type table by the integer value of its string keys so types are laid out in
        // numeric order; keys that do not parse are dropped, and two keys that parse to the same
        // number make Add throw.
        var sortFurnitureTypeTmp = new SortedDictionary<int, S_FurnitureType_Tmp>();
        foreach(KeyValuePair<string, S_FurnitureType_Tmp> furnitureType in furnitureTypeDB){
            int iOutCome = 0;
            if(int.TryParse(furnitureType.Key, out iOutCome)){
                sortFurnitureTypeTmp.Add(iOutCome, furnitureType.Value);
            }
        }
        foreach( int itemGUID in SWDApplication.instance.roleSystem.m_PlayerRoleData.sItemData.Keys ){
            S_Item_Tmp pItemDB = GameDataDB.ItemDB.GetData(itemGUID);
            if(pItemDB == null){
                continue;
            }
            // Skipping type 0 also keeps the index below from becoming -1.
            if(pItemDB.FurnitureTypeGUID == 0){
                continue;
            }
            furnitureList[pItemDB.FurnitureTypeGUID-1]++;
        }
        int iLoop = 0;
        foreach(KeyValuePair<int, S_FurnitureType_Tmp> furnitureType in sortFurnitureTypeTmp){
            // A type the player owns no item of gets no button.
            if(furnitureList[furnitureType.Key -1] == 0){
                continue;
            }
            if(furnitureType.Value.Depth == 4){
                continue;
            }
            GameObject newTitle = Instantiate(scrollOrigin) as GameObject;
            if(newTitle != null){
                newTitle.transform.parent = scrollOrigin.transform.parent;
                newTitle.transform.localScale = Vector3.one;
                // Only built buttons advance iLoop, so with offset.y of -60 the first shown type
                // sits at the origin's y, the second 60 units below it, and so on without gaps.
                newTitle.transform.localPosition = new Vector3(scrollOrigin.transform.localPosition.x,
                                                               scrollOrigin.transform.localPosition.y + offset.y * iLoop,
                                                               scrollOrigin.transform.localPosition.z + 0);
                var iBtnRoomDesignOpenList = newTitle.GetComponent<RoomDesignOpenList>();
                if(iBtnRoomDesignOpenList != null){
                    // The first button built starts with its tick shown.
                    if(iLoop == 0){
                        iBtnRoomDesignOpenList.SetTickIconEnable(true);
                    }
                    // Depth is cast to ENUM_FurnitureType to pick the parts array, so a Depth with
                    // no registered key makes the dictionary lookup throw.
                    iBtnRoomDesignOpenList.SetupFurnitureInfo(furnitureType.Value, furnitureParts[(ENUM_FurnitureType)furnitureType.Value.Depth]);
                    openListBtns.Add(iBtnRoomDesignOpenList);
                }
            }
            iLoop++;
            newTitle.SetActive(true);
        }
    }
    /// <summary>
    /// Changes the tick icon status.
    /// </summary>
    public void ChangeTickIconStatus(){
        // Each button keeps its tick only if it was clicked since the last refresh, because
        // SetTickIconEnable(false) still honours isTick.
        for(int i=0; i<openListBtns.Count; i++){
            openListBtns[i].SetTickIconEnable(false);
        }
    }

    /// <summary>
    /// Collects the UISprite of each part registered for type and skips parts without one; an
    /// unregistered type throws KeyNotFoundException.
    /// </summary>
    public UISprite[] GetFurnitureUISprites(ENUM_FurnitureType type){
        List<UISprite> tUISprites = new List<UISprite>();
        GameObject[] furnitures = furnitureParts[type];
        for(int i=0; i< furnitures.Length; i++){
            UISprite iUISprites = furnitures[i].GetComponent<UISprite>();
            if(iUISprites != null){
                tUISprites.Add(iUISprites);
            }
        }
        return tUISprites.ToArray();
    }
}
