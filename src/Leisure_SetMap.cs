/*
 * Builds the leisure map's scene buttons from the scene table and keeps an event tip on each
 * button up to date. Awake registers the singleton and the scene event checkers. Start first sets
 * the big map sprites and the clip region. It then clones buttonItem for every scene the role has
 * unlocked, stores each clone by scene GUID in mapButtons, and may click one of them at once for a
 * pending notice, a wardrobe request or Leisure_OpenShop. ChecKAllSceneEvent walks mapButtons and
 * asks the checkers, in list order, which event each scene holds. Unity calls OnEnable before
 * Start, so the first event refresh finds no buttons; later re-enables refresh the built ones.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Leisure_SetMap : MonoBehaviour
{
    /// <summary>
    /// Read only once, when SetupLeisureMap runs, and not reset here. The code opens scene 302 for
    /// 1, scene 303 for 2 and scene 301 for 3.
    /// </summary>
    public static int Leisure_OpenShop = 0;//外部呼叫此類別中的static變數來決定是否開啟服飾店，0為不開啟服飾店,1為LeisureMap2的服飾店,2為LeisureMap3的服飾店
    /// <summary>
    /// Holds whichever instance ran Awake last; it is never cleared here.
    /// </summary>
    public static Leisure_SetMap instance
    {
        get;
        private set;
    }
    public GameObject mapItem;
    public GameObject buttonItem;
    public GameObject scrollMap;
    public UIPanel referenceRoot;
    public UIScrollBar scrollbar;
    public UISprite[] bigMaps;
    /// <summary>
    /// Matches bigMapSpriteName and bigMaps by index, so bigMaps must hold at most four sprites.
    /// </summary>
    private string[] bigMapAtlasName = { "BigMap", "BigMap2", "BigMap3", "BigMap4" };
    private string[] bigMapSpriteName = { "BaseMap_BigMap1", "BaseMap_BigMap2", "BaseMap_BigMap3", "BaseMap_BigMap4" };

    /// <summary>
    /// Maps a scene GUID to its cloned button. Dictionary.Add throws if two shown scene rows share
    /// a GUID.
    /// </summary>
    private Dictionary<int, GameObject> mapButtons = new Dictionary<int, GameObject>();

    /// <summary>
    /// Order matters: ChechSceneEvent returns the first non-Null result, so an earlier checker wins
    /// when several events sit on one scene.
    /// </summary>
    private List<Leisure_SceneEvent> m_AllSceneEvent;
    #region MonoBehaviour
    private void Awake()
    {
        instance = this;
        m_AllSceneEvent = new List<Leisure_SceneEvent>
        {
            new Leisure_SceneEvent_Quest(),
            new Leisure_SceneEvent_LoveDate(),
            new Leisure_SceneEvent_FansEvent()
        };
    }
    private void Start()
    {
        SetPanel();
        SetupLeisureMap();
    }
    private void OnEnable()
    {
        SWDApplication.instance.mastersSystem.newsManager.SetAvatarDataFollow();
        MapSystem.instance.mapTableSystem.StatusUISwitch(true);
        SWDApplication.instance.mastersSystem.newsManager.ChangeWear();
        ChecKAllSceneEvent();
    }
    private void OnDisable()
    {
        SWDApplication.instance.avatarSystem.ResetDefaultPosition();
    }
    #endregion
    /// <summary>
    /// If an atlas is missing, that big map sprite is left unchanged. The scroll panel's clip
    /// region is then sized to referenceRoot and centred at the origin.
    /// </summary>
    private void SetPanel()
    {
        for (int i = 0; i < bigMaps.Length; i++)
        {
            UIAtlas mAtlas = ResourceManager.Instance.GetUI(bigMapAtlasName[i]);
            if (mAtlas != null)
            {
                bigMaps[i].atlas = mAtlas;
                bigMaps[i].spriteName = bigMapSpriteName[i];
            }
        }

        UIPanel panel = scrollMap.GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.baseClipRegion = new Vector4(0, 0, referenceRoot.width, referenceRoot.height);
        }
    }

    /// <summary>
    /// Scenes are visited in the sorted order of their string keys. A row gets no button when its
    /// GUID is 0 or 310, when the role level is below SceneLv, when its positive EventFlag is not
    /// yet set, or when it is an explore button.
    /// </summary>
    private void SetupLeisureMap()
    {
        SortedDictionary<string, S_Scene_Tmp> tmpDictionary = GameDataDB.SceneDB.GetDataDictionary();
        SWDApplication.UniDebug("Dictionary Count : " + tmpDictionary.Count);

        foreach (KeyValuePair<string, S_Scene_Tmp> entry in tmpDictionary)
        {
            if (entry.Value.GUID == 0)//small hack: pretend that GUID 0 doens't exist
            {
                continue;
            }
            if (entry.Value.GUID == 310)
            {
                continue;// 不建換裝場的按鈕
            }
            if (SWDApplication.instance.roleSystem.GetRole_Level() < entry.Value.SceneLv)
            {
                continue;
            }
            if (entry.Value.EventFlag > 0)
            {
                if (!SWDApplication.instance.roleSystem.GetRole_EventFlag(entry.Value.EventFlag))
                {
                    continue;
                }
            }
            if (entry.Value.Type == ENUM_SceneType.ENUM_SceneType_ExploreButton)
            {
                continue;
            }

            GameObject obj = Instantiate(buttonItem) as GameObject;
            if (obj != null)
            {
                if (entry.Value.Type == ENUM_SceneType.ENUM_SceneType_Masters || entry.Value.Type == ENUM_SceneType.ENUM_SceneType_Advertising)
                {
                    //此型別是AD按鈕或顏值按鈕，有其他的程式控制
                    SwitchGameobjectEnable enableController = obj.GetComponent<SwitchGameobjectEnable>();
                    if (enableController != null)
                    {
                        Destroy(enableController);
                    }
                }

                // The clone sits beside the template under the same parent, at the table's icon
                // coordinates and at the template's z.
                obj.transform.parent = buttonItem.transform.parent;
                obj.transform.localScale = new Vector3(1, 1, 1);
                obj.transform.localPosition = new Vector3(entry.Value.Icon_X, entry.Value.Icon_Y, buttonItem.transform.localPosition.z);

                if (entry.Value.Type == ENUM_SceneType.ENUM_SceneType_Advertising)
                {
                    obj.name = "ADGO";
                }
                else
                {
                    BoxCollider collider = obj.GetComponent<BoxCollider>();
                    if (collider != null)
                    {
                        // A height of 0 keeps 144 and the current center. Otherwise the center
                        // moves down by half the extra height, so the top edge stays at 72, where
                        // a 144-high box centred on 0 ends. For example, Icon_H 200 gives center y
                        // -28, spanning -128 to 72.
                        if (entry.Value.Icon_H == 0)
                        {
                            collider.size = new Vector3(collider.size.x, 144, collider.size.z);
                        }
                        else
                        {
                            collider.size = new Vector3(collider.size.x, entry.Value.Icon_H, collider.size.z);
                            collider.center = new Vector3(0, -((entry.Value.Icon_H - 144) / 2), collider.center.z);
                        }
                    }
                }

                Leisure_EntryScene entryScene = obj.GetComponent<Leisure_EntryScene>();
                if (entryScene != null)
                {
                    entryScene.InitialEntryScene(entry.Value.GetGUID());
                }

                obj.SetActive(true);

                // Only registered buttons are seen by the event refresh and by the auto-click
                // below.
                mapButtons.Add(entry.Value.GUID, obj);

                if (entry.Value.Type == ENUM_SceneType.ENUM_SceneType_Advertising)
                {
                    SWDApplication.instance.mastersSystem.newsManager.SetAdvertisingButtonTrans(obj.transform);
                }
            }
            // Refreshes the tips of all buttons registered so far, so after the last loop pass
            // every created button has its tip set.
            ChecKAllSceneEvent();
        }

        // A pending notice wins over the wardrobe flag and Leisure_OpenShop. Its company's scene
        // is clicked only if that scene got a button.
        if (SWDApplication.instance.noticeSystem.ConatctingNotice != 0)
        {
            int sceneGuid = SWDApplication.instance.noticeSystem.GetNoticeScene(GameDataDB.NoticeDB.GetData(SWDApplication.instance.noticeSystem.ConatctingNotice).CompanyGUID);

            if (mapButtons.ContainsKey(sceneGuid))
            {
                mapButtons[sceneGuid].GetComponent<Leisure_EntryScene>().ActiveOnClick();
            }
        }
        else if (SWDApplication.instance.wardrobeSystem.OpenWardrobeByShop)
        {
            // OpenWardrobeByShop is cleared only when scene 302 has a button; otherwise it stays
            // set for the next map build.
            if (mapButtons.ContainsKey(302))
            {
                mapButtons[302].GetComponent<Leisure_EntryScene>().ActiveOnClick();
                SWDApplication.instance.wardrobeSystem.OpenWardrobeByShop = false;
            }
        }
        else if (Leisure_OpenShop == 1 && mapButtons.ContainsKey(302))
        {
            // Like the branches above, this runs only when scene 302 (303 or 301 below) has been
            // unlocked.
            mapButtons[302].GetComponent<Leisure_EntryScene>().ActiveOnClick();
            Leisure_BackToLeisureMap.IsOpenCloseUp = true;
            SWDApplication.UniWarningDebug("開啟服飾店");
        }
        else if (Leisure_OpenShop == 2 && mapButtons.ContainsKey(303))
        {
            mapButtons[303].GetComponent<Leisure_EntryScene>().ActiveOnClick();
            Leisure_BackToLeisureMap.IsOpenCloseUp = true;
            SWDApplication.UniWarningDebug("開啟服飾店");
        }
        else if (Leisure_OpenShop == 3 && mapButtons.ContainsKey(301))
        {
            mapButtons[301].GetComponent<Leisure_EntryScene>().ActiveOnClick();
            Leisure_BackToLeisureMap.IsOpenCloseUp = true;
            SWDApplication.UniWarningDebug("開啟沙龍店");
        }

        //設定scrollbar初始為左邊位置
        if(scrollbar != null)
        {
            scrollbar.value = 0;
        }

        UIScrollView scollView = scrollMap.GetComponent<UIScrollView>();
        if (scollView != null)
        {
            scollView.ResetPosition();
        }

        // The loading screen closes only after the buttons and any auto-click are done.
        SWDApplication.instance.CloseLoading();
    }

    /// <summary>
    /// For each registered button with a Leisure_EntryScene, hides the tip when no checker reports
    /// an event. Otherwise it shows the tip with the sprite of the checker whose eventType matches;
    /// that sprite name is null when none matches.
    /// </summary>
    public void ChecKAllSceneEvent()
    {
        if (mapButtons == null)
        {
            SWDApplication.UniWarningDebug("ERROR:確認所有場景是否有事件失敗，所有場景資料空值!");
            return;
        }

        foreach(GameObject obj in mapButtons.Values)
        {
            if(obj == null)
            {
                continue;
            }

            Leisure_EntryScene entryScene = obj.GetComponent<Leisure_EntryScene>();
            if (entryScene == null)
            {
                continue;
            }

            ENUM_LeisureEventType eventResult = ChechSceneEvent(entryScene.sceneGUID);
            if (eventResult == ENUM_LeisureEventType.ENUM_LeisureEventType_Null)
            {
                entryScene.EventTipSwitch(false);
            }
            else
            {
                entryScene.EventTipSwitch(true, GetEventTipSpriteName(eventResult));
            }
        }
    }

    /// <summary>
    /// Asks each non-null checker in list order and stops at the first result other than Null. Null
    /// means no checker found an event for sceneGUID.
    /// </summary>
    private ENUM_LeisureEventType ChechSceneEvent(int sceneGUID)
    {
        if (m_AllSceneEvent == null)
        {
            SWDApplication.UniWarningDebug("ERROR:確認場景是否有事件失敗，場景事件檢查器空值!");
            return ENUM_LeisureEventType.ENUM_LeisureEventType_Null;
        }

        for(int i=0; i<m_AllSceneEvent.Count; i++)
        {
            if (m_AllSceneEvent[i] == null)
            {
                continue;
            }

            ENUM_LeisureEventType result = m_AllSceneEvent[i].CheckHoldEvent(sceneGUID);
            if(result != ENUM_LeisureEventType.ENUM_LeisureEventType_Null)
            {
                return result;
            }
        }

        return ENUM_LeisureEventType.ENUM_LeisureEventType_Null;
    }

    private string GetEventTipSpriteName(ENUM_LeisureEventType eventType)
    {
        Leisure_SceneEvent sceneEvent = GetSceneEvent(eventType);

        if (sceneEvent != null)
        {
            return sceneEvent.GetEventTipSpriteName();
        }

        return null;
    }

    /// <summary>
    /// List.Find returns the first checker with a matching eventType, or null when none matches.
    /// </summary>
    private Leisure_SceneEvent GetSceneEvent(ENUM_LeisureEventType eventType)
    {
        if (m_AllSceneEvent == null)
        {
            SWDApplication.UniWarningDebug("ERROR:取事件觸發器實例失敗，所有場景事件檢查器空值!");
            return null;
        }

        return m_AllSceneEvent.Find(e => e.eventType == eventType);
    }
}
