/*
 * Displays one selectable date location with its name, icon and two selection sprites. A click
 * tells loveDateSystem to refresh all location highlights and then to select this location.
 * SetMapInfo is for list entries and resets the highlight, while SetTargetInfoMap fills the same
 * fields without touching the highlight.
 */
using UnityEngine;

public class LoveDate_MapItemInfo : MonoBehaviour
{
    //選取狀態物件
    public UISprite[] selectStatus = null;
    //地圖名稱
    public UILabel mapName = null;
    //地圖圖標
    public UISprite mapIcon = null;

    //地圖ID
    public int mapID { get; private set; }

    void Start()
    {
    }

    /// <summary>
    /// 點擊地點
    /// </summary>
    void OnClick()
    {
        // Highlights are refreshed before SelectMap runs, so the list already shows the new choice
        // when selection logic acts.
        SWDApplication.instance.loveDateSystem.RefreshMapSelectStatus(mapID);
        SWDApplication.instance.loveDateSystem.SelectMap(mapID);
    }

    /// <summary>
    /// 設置地圖資訊
    /// </summary>
    /// <param name="mapGUID"></param>
    public void SetMapInfo(int mapGUID)
    {
        // mapID is assigned before the lookup, so a click still reports this ID even when the
        // scene template is missing and the labels stay unchanged.
        mapID = mapGUID;
        S_Scene_Tmp mapTmp = GameDataDB.SceneDB.GetData(mapID);
        if (mapTmp == null)
        {
            return;
        }

        ChangeSelectStatus(false);
        mapName.text = mapTmp.Name;
        mapIcon.atlas = ResourceManager.Instance.GetUI("Explore_Scene");
        mapIcon.spriteName = "BaseMap_Scene_Small_" + mapTmp.GUID;
    }

    /// <summary>
    /// 設置地圖資訊
    /// </summary>
    /// <param name="mapGUID"></param>
    public void SetTargetInfoMap(int mapGUID)
    {
        mapID = mapGUID;
        S_Scene_Tmp mapTmp = GameDataDB.SceneDB.GetData(mapID);
        if (mapTmp == null)
        {
            return;
        }
        mapName.text = mapTmp.Name;
        mapIcon.atlas = ResourceManager.Instance.GetUI("Explore_Scene");
        mapIcon.spriteName = "BaseMap_Scene_Small_" + mapTmp.GUID;
    }
    
    /// <summary>
    /// 改變選取狀態
    /// </summary>
    /// <param name="isSelect"></param>
    public void ChangeSelectStatus(bool isSelect)
    {
        // selectStatus needs at least two sprites. Sprite 0 is shown when the location is selected
        // and sprite 1 when it is not.
        selectStatus[0].enabled = isSelect;
        selectStatus[1].enabled = !isSelect;
    }
}
