/*
 * One room furniture sprite that redraws itself for a room level and reports clicks with its
 * ERoomBG category.
 */
using UnityEngine;

public class RoomFurn : MonoBehaviour {

    [SerializeField]
    private UISprite uiSpr;
    public ERoomBG roomBG;

    public delegate void OnClickRoomBG(ERoomBG bg);
    public OnClickRoomBG onClickBG;

    public int bgLevel
    {
        get;
        set;
    }

    void Awake()
    {
        if (uiSpr == null)
        {
            uiSpr = GetComponent<UISprite>();
        }
    }

    /// <summary>
    /// 更改房間背景
    /// </summary>
    public void ChangeBGUI(int lv)
    {
        // The level is stored for every piece, but only the Deep piece changes its sprite. For
        // example, lv 3 loads atlas "BaseMapRoomA03" and sprite "BaseMap_Room_A_03"; a missing
        // atlas keeps the old one.
        bgLevel = lv;
        if (uiSpr == null)
            return;
        if (roomBG != ERoomBG.Deep)
            return;
        
        UIAtlas atlas = ResourceManager.Instance.GetRoom("BaseMapRoomA"+bgLevel.ToString("00"));
        if (atlas != null)
        {
            uiSpr.atlas = atlas;
        }
        uiSpr.spriteName = "BaseMap_Room_A_"+bgLevel.ToString("00");
    }

    void OnClick()
    {
        onClickBG(roomBG);
    }
}
