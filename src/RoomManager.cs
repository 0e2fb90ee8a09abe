/*
 * Lays out the furniture sprites of a room and can photograph it. Start writes the player's room
 * level into the level label, shows or hides RoomSuit from a function switch, and looks up ten
 * named sprites inside the MainRoomDesign prefab. ShowFurniture paints the player's own furniture
 * list and copies it to the room system's temporary list. CutPhotoforVisit paints a supplied list
 * and starts TakeShot, which renders CutCamera into m_CutTexture and then destroys this object.
 * GetFurnitureDataResult_Destory removes one set of clones and reactivates another.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RoomManager : MonoBehaviour{
    public UISprite main_Wall_L;
    public UIAtlas Wall_L_Atlas;
    public string Wall_L_SpriteName;
    public UISprite main_Wall_R;
    public UIAtlas Wall_R_Atlas;
    public string Wall_R_SpriteName;

    public Camera CutCamera;
    private RenderTexture playerRT;
    public GameObject buttonRoomGroup;
    public Texture2D m_CutTexture;
    [SerializeField]
    private GameObject[] ObjectArray;
    public UISprite[] ObjectFurniture;
    /// <summary>
    /// Slots are indexed by furniture type Depth, so every Depth the data uses must be below the
    /// array length, which is ten by default.
    /// </summary>
    public UISprite[] SpriteFurnitureList = new UISprite[10];
    public int RoomLv;
    public UISprite RoomLvSprite;
    public UILabel RoomLvLable;
    public List<GameObject> RewardButton;
    public GameObject RoomSuit;

    private GameObject mainRoomDesign;
    public List<GameObject> mainRoomSetClone;
    public List<GameObject> mainRoomDesignClone;
    public void Start(){
        RoomLv = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iRoomLevel;
        string iRoomLevel = SentenceManager.GetSystemSentence(8005);
        if(!string.IsNullOrEmpty(iRoomLevel)){
            RoomLvLable.text = string.Format(iRoomLevel, RoomLv.ToString());
        }else{
            RoomLvLable.text = string.Format(iRoomLevel, RoomLv.ToString());
        }
        SWDApplication.UniDebug("RoomLv: " + RoomLv);
        if(GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_39) == 0){
            RoomSuit.SetActive(false);
        }
        else{
            RoomSuit.SetActive(true);
        }


        mainRoomDesign = ResourceManager.Instance.GetGameObjectPrefab("MainRoomDesign");
        // Each path must exist under the prefab, because Find returning null makes the .gameObject
        // access throw; ObjectArray must also hold at least ten entries.
        ObjectArray[0] = mainRoomDesign.transform.Find("MainCamera/RoomDesign/ItemList/Empty_floor/main_Floor").gameObject;
        ObjectArray[1] = mainRoomDesign.transform.Find("MainCamera/RoomDesign/ItemList/Empty_wall/main_Wall_L").gameObject;
        ObjectArray[2] = mainRoomDesign.transform.Find("MainCamera/RoomDesign/ItemList/Empty_wall/main_Wall_R").gameObject;
        ObjectArray[3] = mainRoomDesign.transform.Find("MainCamera/RoomDesign/ItemList/Empty_Mural/main_Mural").gameObject;
        ObjectArray[4] = mainRoomDesign.transform.Find("MainCamera/RoomDesign/ItemList/Empty_Carpet_one/main_Carpet_one").gameObject;
        ObjectArray[5] = mainRoomDesign.transform.Find("MainCamera/RoomDesign/ItemList/Empty_CornerDecoration/main_CornerDecoration").gameObject;
        ObjectArray[6] = mainRoomDesign.transform.Find("MainCamera/RoomDesign/ItemList/Empty_Wardrobe/main_Wardrobe").gameObject;
        ObjectArray[7] = mainRoomDesign.transform.Find("MainCamera/RoomDesign/ItemList/Empty_Bed/main_Bed").gameObject;
        ObjectArray[8] = mainRoomDesign.transform.Find("MainCamera/RoomDesign/ItemList/Empty_Dresser/main_Dresser").gameObject;
        ObjectArray[9] = mainRoomDesign.transform.Find("MainCamera/RoomDesign/ItemList/Empty_Sofa/main_Sofa").gameObject;
        // ObjectFurniture needs at least as many slots as ObjectArray, and a null entry leaves the
        // matching slot untouched.
        for(int i = 0 ; i < ObjectArray.Length ; ++i){
            if(ObjectArray[i] != null){
                ObjectFurniture[i] = ObjectArray[i].GetComponent<UISprite>();
            }
        }


    }

    //設定角色房屋內的家具
    public void ShowFurniture(){
        // Every slot's atlas is cleared first, so a slot the new list does not fill is left with
        // no atlas.
        for(int i = 0 ; i < SpriteFurnitureList.Length ; ++i){
            if(SpriteFurnitureList[i] != null){
                SpriteFurnitureList[i].atlas = null;
            }
        }
        SWDApplication.instance.roomSystem.m_TmpFurnitureDataList.Clear();
        for(int i=0; i< SWDApplication.instance.roomSystem.m_FurnitureDataList.Count; i++){
            // Every entry is copied, zeros included, so the temporary list stays index-aligned
            // with m_FurnitureDataList.
            SWDApplication.instance.roomSystem.m_TmpFurnitureDataList.Add(SWDApplication.instance.roomSystem.m_FurnitureDataList[i]);
            if(SWDApplication.instance.roomSystem.m_FurnitureDataList[i] == 0){
                continue;
            }
            var iItem = GameDataDB.ItemDB.GetData(SWDApplication.instance.roomSystem.m_FurnitureDataList[i]);
            if(iItem == null){
                continue;
            }
            // For item GUID 305 the sprite is Furniture_305, and a wall item uses Furniture_305_L
            // and Furniture_305_R for the two wall halves.
            string tSpriteName = string.Format("Furniture_{0}", iItem.GUID);
            // Furniture type 2 paints both wall sprites instead of a Depth slot.
            if(iItem.FurnitureTypeGUID == 2){
                main_Wall_L.atlas = ResourceManager.Instance.GetRoom(tSpriteName +"_L");
                main_Wall_L.spriteName = tSpriteName +"_L";
                main_Wall_L.gameObject.SetActive(true);

                main_Wall_R.atlas = ResourceManager.Instance.GetRoom(tSpriteName +"_R");
                main_Wall_R.spriteName = tSpriteName +"_R";
                main_Wall_R.gameObject.SetActive(true);

            }else{
                int type = iItem.FurnitureTypeGUID;
                var iFurnitureTypeDB = GameDataDB.FurnitureTypeDB.GetData(type);
                if(iFurnitureTypeDB != null){
                    SpriteFurnitureList[iFurnitureTypeDB.Depth].atlas = ResourceManager.Instance.GetRoom(tSpriteName);
                    SpriteFurnitureList[iFurnitureTypeDB.Depth].spriteName = string.Format("Furniture_{0}", iItem.GUID);
                    SpriteFurnitureList[iFurnitureTypeDB.Depth].gameObject.SetActive(true);
                }

            }
        }
    }
    public Texture2D CutPhotoforVisit(int[] furnitureDataList){
        for(int i = 0 ; i < SpriteFurnitureList.Length ; ++i){
            if(SpriteFurnitureList[i] != null){
                SpriteFurnitureList[i].atlas = null;
            }
        }
        // A list whose first entry is 0 is treated as unset and is overwritten in place, entry by
        // entry, with defaults from CreateRoleFurnitureDB at the same index. The level 2 column is
        // used when the local player's room level is at least 2, and the caller's array is
        // changed.
        if(furnitureDataList[0] == 0){
            for(int i=0; i< furnitureDataList.Length; i++){
                if(SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iRoomLevel >= 2){
                    furnitureDataList[i] = GameDataDB.CreateRoleFurnitureDB.GetData(i).ItemGUID_Lv2;
                }else{
                    furnitureDataList[i] = GameDataDB.CreateRoleFurnitureDB.GetData(i).ItemGUID_Lv1;
                }
            }
        }
        for(int i=0; i< furnitureDataList.Length; i++){
            if(furnitureDataList[i] == 0){
                continue;
            }
            var iItem = GameDataDB.ItemDB.GetData(furnitureDataList[i]);
            if(iItem == null){
                continue;
            }
            string tSpriteName = string.Format("Furniture_{0}", iItem.GUID);
            if(iItem.FurnitureTypeGUID == 2){
                main_Wall_L.atlas = ResourceManager.Instance.GetRoom(tSpriteName +"_L");
                main_Wall_L.spriteName = tSpriteName +"_L";
                main_Wall_L.gameObject.SetActive(true);

                main_Wall_R.atlas = ResourceManager.Instance.GetRoom(tSpriteName +"_R");
                main_Wall_R.spriteName = tSpriteName +"_R";
                main_Wall_R.gameObject.SetActive(true);
            }else{
                var iFurnitureTypeDB = GameDataDB.FurnitureTypeDB.GetData(iItem.FurnitureTypeGUID);
                if(iFurnitureTypeDB != null){
                    SpriteFurnitureList[iFurnitureTypeDB.Depth].atlas = ResourceManager.Instance.GetRoom(tSpriteName);
                    SpriteFurnitureList[iFurnitureTypeDB.Depth].spriteName = string.Format("Furniture_{0}", iItem.GUID);
                    SpriteFurnitureList[iFurnitureTypeDB.Depth].gameObject.SetActive(true);
                }

            }
        }
        // The photo is not ready when this returns: TakeShot fills m_CutTexture at the end of the
        // frame, and the method itself returns null.
        StartCoroutine(TakeShot());
        return null;
    }


    private IEnumerator TakeShot(){
        // Waiting for end of frame lets the sprite changes above be rendered before the capture.
        yield return new WaitForEndOfFrame();
        CutCamera.gameObject.SetActive(true);
        // The previous target is released before a new screen-sized texture with a 24-bit depth
        // buffer replaces it.
        if(CutCamera.targetTexture != null){
            CutCamera.targetTexture.Release();
        }
        CutCamera.targetTexture = new RenderTexture(Screen.width, Screen.height, 24);
        m_CutTexture = SWDApplication.instance.captureTool.GetStardomRenderTexture(CutCamera);
        CutCamera.gameObject.SetActive(false);
        // The object is deactivated and destroyed right after the capture, so each RoomManager
        // instance takes a single photo.
        gameObject.SetActive(false);
        NGUITools.DestroyImmediate(this.gameObject);
    }
    public void GetFurnitureDataResult_Destory(){
        // Set clones are destroyed with no delay but remain in mainRoomSetClone, and each design
        // clone is then reactivated.
        for(int i = 0 ; i < mainRoomSetClone.Count ; i++){
            Destroy(mainRoomSetClone[i], 0);
        }
        for(int i = 0 ; i < mainRoomDesignClone.Count ; i++){
            mainRoomDesignClone[i].SetActive(true);
        }


    }
}
