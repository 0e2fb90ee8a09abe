/*
 * Shows one CG memory section as a row in a list. Initial stores the section record and its row
 * index, works out a Button_Status from quest progress and flags, styles the row for that status,
 * and then clones the hidden event template once for each visible event, stacking the clones
 * downward. Clicks are passed on through the delegates given to SetDeleget. Event items report
 * back through OnOpenConitionPage. EventTween opens or closes the event panel and asks the owner,
 * through OnTween, to shift the rows below by the panel's height. MoveToPos does that shift with
 * iTween, and m_IsMove blocks a new toggle on this row until MoveFinish runs.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewCGMemoriesSectionListItem : MonoBehaviour
{
    /// <summary>
    /// SettingButton picks the status. Max is only a sentinel, and ButtonStatusSetting does nothing
    /// when it sees it.
    /// </summary>
    public enum Button_Status
    {
        Finish_UnLock = 0,      //已经播放且有解鎖任務。
        Finish_Lock,            //已經播放但沒有解鎖任務。
        Unfinish,               //還沒有播放必須鎖起來。
        Max
    }

    /// <summary>
    /// IsShowEvent compares these as ints with S_Event_Tmp.Hide. AllShow, or any value not listed
    /// here, always shows the event.
    /// </summary>
    public enum EventHide_Type
    {
        AllShow = 0,
        AllHide,
        HalfHide,
        Max
    }

    
    [SerializeField]
    private UILabel m_SectionName;                              //Section的Name。
    
    [SerializeField]
    private UISprite m_StoryImg;                                //小圖

    [SerializeField]
    private UISprite m_StoryLockIcon;                           //如果Status是Finish_Lock就會顯示鎖頭圖片

    [SerializeField]
    public UISprite m_StoryMask;                                //遮罩物件

    [SerializeField]
    private UISprite m_ButtonBG;                                //按鈕的背景圖

    private bool m_IsImgLockNeedAsk;                            //是否需要詢問是否解鎖圖片
    private S_CGMemories_Tmp m_CGMemoriesTmp = null;            //傳進來的資料

    /// <summary>
    /// Kept inactive. Clones take its parent and are offset from its own localPosition, not from
    /// m_EventItemStartPos.
    /// </summary>
    [SerializeField]
    private GameObject m_EventSource;                           //右側的Event相關，此物件是來源需複製。

    [SerializeField]
    private string[] m_ItemSpriteName;                          //ListItem會使用到的按鈕背景圖，會依Status不同有不同的圖案。

    private Button_Status e_ButtonStatus;                       //按鈕的狀態。

    [SerializeField]
    private GameObject m_ReviewStoryBtn;                        //回顧劇情按鈕

    [SerializeField]
    private GameObject m_TweenObj;                              //不會觸發切換點擊的狀態。

    /// <summary>
    /// EventTween flips this. ClearEventList sets it back to false, to match the fade-out it
    /// starts.
    /// </summary>
    private bool m_IsTweenObjEnable;                            //只是紀錄TweenObj當前狀態。

    private List<NewCGMemoriesEventItem> m_EventList = new List<NewCGMemoriesEventItem>();      //右側的EventList

    [SerializeField]
    private Vector3 m_EventItemStartPos;                        //右側的EventItem的起始位置

    [SerializeField]
    private float m_EventInterval_Y;                            //右側的EventItem的間隔距離

    public delegate void OnClickDetallPicture();
    private OnClickDetallPicture m_ClickDetallPicture;          //點擊BigPicture相關的委派

    public delegate void OnClickReviewStory(int iGUID);
    private OnClickReviewStory m_ClickReviewStory;              //點擊回顧相關的委派

    public delegate void OnClickOpenConitionPage(int iGUID, string iTitle, bool iIsFinish);
    private OnClickOpenConitionPage m_ClickOpenConitionPage;    //點擊開啟一介頁面的委派

    /// <summary>
    /// This row's slot in the page's list. OnTween passes it back so the page knows which rows lie
    /// below.
    /// </summary>
    private int m_Index;

    private float m_Speed;

    /// <summary>
    /// -1 while the panel opens, so rows below move down, and 1 while it closes. The serialized
    /// value is overwritten by ClearEventList, EventTween and MoveToPos.
    /// </summary>
    [SerializeField]
    private int m_Direction;

    public delegate void OnTween(int iIndex, float iIntervalPos, int iDirection);
    private OnTween m_OnTween;

    /// <summary>
    /// True from MoveToPos until iTween calls MoveFinish.
    /// </summary>
    private bool m_IsMove;

    private Vector3 m_TargePos;

    private Vector3 m_StartPos;

    /// <summary>
    /// Returns false when the event list is null or every event was filtered out, and the page then
    /// destroys the row. The status is set before the events are built, and the row is activated
    /// even when false is returned.
    /// </summary>
    public bool Initial(S_CGMemories_Tmp iCGMemoriesTmp, int iIndex)
    {
        m_IsMove = false;
        m_EventSource.gameObject.SetActive(false);
        m_CGMemoriesTmp = iCGMemoriesTmp;
        m_Index = iIndex;
        SettingButton();
        CreateEventList();
        gameObject.SetActive(true);

        if (m_EventList == null || m_EventList.Count == 0)
        {
            return false;
        }
        return true;
    }

    private void SettingButton()
    {
        if (m_CGMemoriesTmp != null)
        {
            // A section counts as finished only when its check flag is set and at least one quest
            // record has iDBFID strictly greater than MainQuestGUID. With MainQuestGUID 100,
            // quests {90, 105} count as finished, but {90, 100} stay Unfinish.
            bool isFinishInfoMission = false;

            if (SWDApplication.instance.roleSystem.GetRole_EventFlag(m_CGMemoriesTmp.EventFlag_Check))
            {
                foreach (KeyValuePair<int, S_QuestData> questData in SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData)
                {
                    if (questData.Value.iDBFID > m_CGMemoriesTmp.MainQuestGUID)
                    {
                        isFinishInfoMission = true;
                        break;
                    }
                }
            }

            if (isFinishInfoMission)
            {
                // A ConditionFlag of 0 or less means there is no unlock rule, so a finished
                // section is also unlocked. A positive flag must be set in sCGMemoriesFlag, or the
                // status is Finish_Lock.
                if (m_CGMemoriesTmp.ConditionFlag > 0)
                {
                    if (!SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sCGMemoriesFlag.GetFlag(m_CGMemoriesTmp.ConditionFlag))
                    {
                        e_ButtonStatus = Button_Status.Finish_Lock;
                    }
                    else
                    {
                        e_ButtonStatus = Button_Status.Finish_UnLock;
                    }
                }
                else
                {
                    e_ButtonStatus = Button_Status.Finish_UnLock;
                }
            }
            else
            {
                e_ButtonStatus = Button_Status.Unfinish;
            }
        }

        // If m_CGMemoriesTmp is null, e_ButtonStatus keeps its earlier value, and the styling
        // still runs.
        ButtonStatusSetting();
    }

    #region 創建EventList

    /// <summary>
    /// 創建EventList
    /// </summary>
    private void CreateEventList()
    {
        // Clearing first keeps a repeated Initial from stacking new clones on old ones, and it
        // also resets the panel to closed.
        ClearEventList();

        List<S_Event_Tmp> cgMomoriesEventDataList = SWDApplication.instance.cgmemoriesSystem.GetCGMemoriesEventData(m_CGMemoriesTmp.GUID);
        if(cgMomoriesEventDataList == null)
        {
            return;
        }

        NewCGMemoriesEventItem item = null;
        // Counts only accepted events, so skipped ones leave no gaps in the layout.
        int index = 0;
        for (int i = 0; i < cgMomoriesEventDataList.Count; i++)
        {
            // Entries with a CGMemoriesGUID of 0 or less are never shown.
            if (cgMomoriesEventDataList[i].CGMemoriesGUID <= 0)
            {
                continue;
            }

            if (!IsShowEvent(cgMomoriesEventDataList[i]))
            {
                continue;
            }

            GameObject itemObj = Instantiate(m_EventSource) as GameObject;
            itemObj.transform.parent = m_EventSource.transform.parent;
            itemObj.transform.localScale = Vector3.one;
            if (itemObj != null)
            {
                item = itemObj.GetComponent<NewCGMemoriesEventItem>();
                if (item != null)
                {
                    // With m_EventInterval_Y 60 and index 2, the item sits 120 below the template.
                    item.transform.localPosition = m_EventSource.transform.localPosition + new Vector3(0, -(m_EventInterval_Y * index), 0);
                    item.Initial(cgMomoriesEventDataList[i], index);
                    // Item clicks come back to OnOpenConitionPage, which forwards them to the
                    // page's delegate.
                    item.SetDeleget(new NewCGMemoriesEventItem.OnReviewEvent(OnOpenConitionPage));
                    m_EventList.Add(item);
                    index++;
                }
                else
                {
                    // A clone without the item component is destroyed, so it never counts toward
                    // index or the list.
                    Destroy(itemObj);
                }
            }
        }
        m_EventSource.SetActive(false);
    }

    /// <summary>
    /// 需不需要顯示Event
    /// </summary>
    private bool IsShowEvent(S_Event_Tmp iEventTmp)
    {
        // AllHide events stay hidden until a flag is set. The flag is EventFlag_Set, or the
        // event's own GUID when EventFlag_Set is negative. With EventFlag_Set -1 and GUID 5003,
        // flag 5003 is checked. With EventFlag_Set 0 the flag is 0, and the event is never shown.
        if (iEventTmp.Hide == (int)EventHide_Type.AllHide)
        {
            int eventFlag = 0;
            if (iEventTmp.EventFlag_Set < 0)
            {
                eventFlag = iEventTmp.GUID;
            }
            else
            {
                eventFlag = iEventTmp.EventFlag_Set;
            }

            if (eventFlag > 0)
            {
                if (!SWDApplication.instance.roleSystem.GetRole_EventFlag(eventFlag))
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        else if(iEventTmp.Hide == (int)EventHide_Type.HalfHide)
        {
            if (iEventTmp.EventFlag_Check > 0)
            {
                if (!SWDApplication.instance.roleSystem.GetRole_EventFlag(iEventTmp.EventFlag_Check))
                {
                    return false;
                }
            }

            if (iEventTmp.EventFlag_Check2 > 0)
            {
                if (!SWDApplication.instance.roleSystem.GetRole_EventFlag(iEventTmp.EventFlag_Check2))
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// 清除EventList
    /// </summary>
    public void ClearEventList()
    {
        m_IsTweenObjEnable = false;
        m_Direction = -1;
        if (m_TweenObj != null)
        {
            // Fades the panel out, so a rebuilt row starts closed.
            UIFade.FadeInFadeOut(null, m_TweenObj, null, null, true);
        }
        if (m_EventList != null)
        {
            for (int i = 0; i < m_EventList.Count; i++)
            {
                // DestroyImmediate removes the old clones at once, so they never sit beside the
                // new clones under the same parent in the same frame.
                DestroyImmediate(m_EventList[i].gameObject);
            }
            m_EventList.Clear();
        }
    }
    #endregion

    #region 委派
    /// <summary>
    /// Replaces all four callbacks. The click handlers skip a null delegate, but EventTween calls
    /// m_OnTween without checking it.
    /// </summary>
    public void SetDeleget(OnClickDetallPicture iClickDetallPicture, OnClickReviewStory iClickReviewStory, OnClickOpenConitionPage iClickOpenConitionPage, OnTween iOnTween)
    {
        m_ClickDetallPicture = iClickDetallPicture;
        m_ClickReviewStory = iClickReviewStory;
        m_ClickOpenConitionPage = iClickOpenConitionPage;
        m_OnTween = iOnTween;
    }

    #endregion

    #region 所有按鈕的事件(BigImg,ReviewStory,亂驗系統)

    /// <summary>
    /// 點擊BigPicture按鈕時觸發
    /// </summary>
    public void OnDetallClick()
    {
        // The checks run in order: no record, an Unfinish status or an empty PicName ignore the
        // click. Finish_Lock opens the unlock check window with the section GUID. Only
        // Finish_UnLock with a picture goes on.
        if (m_CGMemoriesTmp == null)
        {
            return;
        }
        if (e_ButtonStatus == Button_Status.Unfinish)
        {
            return;
        }
        if (string.IsNullOrEmpty(m_CGMemoriesTmp.PicName))
        {
            return;
        }
        if (e_ButtonStatus == Button_Status.Finish_Lock)
        {
            SWDApplication.instance.ShowCheckWindow(CheckWindowType.UnlockCGStory, m_CGMemoriesTmp.GetGUID());
            return;
        }

        // The record is stored before the callback, so the detail view opened by the page can read
        // it.
        SWDApplication.instance.cgmemoriesSystem.SetCGMemoriesTmp(m_CGMemoriesTmp);

        if (m_ClickDetallPicture != null)
        {
            m_ClickDetallPicture();
        }
    }

    /// <summary>
    /// 點擊ReviewStory按鈕時觸發
    /// </summary>
    public void OnStoryReview()
    {
        if (m_ClickReviewStory != null)
        {
            // Sends the section GUID, which the page uses to pick the dialogue to replay.
            m_ClickReviewStory(m_CGMemoriesTmp.GUID);
        }
    }

    /// <summary>
    /// 點擊開啟條件按鈕光是
    /// </summary>
    public void OnOpenConitionPage(int iGUID, string iTitle, bool iIsFinish)
    {
        if (m_ClickOpenConitionPage != null)
        {
            m_ClickOpenConitionPage(iGUID, iTitle, iIsFinish);
        }
    }
    #endregion

    #region 初始化一些設定

    /// <summary>
    /// 初始化一些紀錄資訊的設定
    /// </summary>
    private void InitialInformation()
    {
        // Hides every part that depends on status, so ButtonStatusSetting only has to turn on what
        // the current status needs.
        m_StoryLockIcon.gameObject.SetActive(false);
        m_ReviewStoryBtn.SetActive(false);
        m_StoryMask.gameObject.SetActive(false);
        m_SectionName.gameObject.SetActive(false);
    }

    /// <summary>
    /// 依按鈕狀態作設定
    /// </summary>
    private void ButtonStatusSetting()
    {
        if (e_ButtonStatus == Button_Status.Max)
        {
            return;
        }

        if (m_ButtonBG == null)
        {
            return;
        }

        InitialInformation();

        m_SectionName.gameObject.SetActive(true);
        m_SectionName.text = m_CGMemoriesTmp.Name;

        UIButton picBtn = null;
        picBtn = m_ButtonBG.GetComponent<UIButton>();

        if (e_ButtonStatus == Button_Status.Finish_UnLock)
        {
            m_ReviewStoryBtn.SetActive(true);
            SetImgColor(true);
            // Sprite 0 is used when unlocked, and sprite 1 for both locked and unfinished, so
            // m_ItemSpriteName needs at least two entries.
            m_ButtonBG.spriteName = m_ItemSpriteName[0];
        }
        else
        {
            if (e_ButtonStatus == Button_Status.Finish_Lock)
            {
                m_StoryLockIcon.gameObject.SetActive(true);
                m_ButtonBG.spriteName = m_ItemSpriteName[1];

            }
            else if (e_ButtonStatus == Button_Status.Unfinish)
            {
                // An unfinished section also hides its name.
                m_SectionName.gameObject.SetActive(false);
                m_ButtonBG.spriteName = m_ItemSpriteName[1];
            }
            SetImgColor(false);
        }

        if (picBtn != null)
        {
            // Copies the background to the UIButton's normal sprite, so the button's state changes
            // keep showing the status sprite.
            picBtn.normalSprite = m_ButtonBG.spriteName;
        }

        // Runs last because it may hide the lock icon, the mask and the review button that were
        // turned on above.
        SetPictureAndStoryBtn();
    }

    /// <summary>
    /// 設置Picture與Story是否出現
    /// </summary>
    private void SetPictureAndStoryBtn()
    {
        if (m_CGMemoriesTmp == null)
        {
            return;
        }

        // With no picture, the thumbnail, lock icon and mask are all hidden, whatever the status.
        if(string.IsNullOrEmpty(m_CGMemoriesTmp.PicName))
        {
            m_StoryImg.gameObject.SetActive(false);
            m_StoryLockIcon.gameObject.SetActive(false);
            m_StoryMask.gameObject.SetActive(false);
        }
        else
        {
            if (e_ButtonStatus == Button_Status.Unfinish)
            {
                m_StoryMask.gameObject.SetActive(true);
            }


            // If AtlsaName finds no atlas, the previous atlas stays, but the sprite name is still
            // changed.
            UIAtlas retAtlas = ResourceManager.Instance.GetUI(m_CGMemoriesTmp.AtlsaName);
            if (retAtlas != null)
            {
                m_StoryImg.atlas = retAtlas;
            }
            // For PicName "A01", the sprite is "Icon_A01".
            m_StoryImg.spriteName = "Icon_" + m_CGMemoriesTmp.PicName;
            UIButton picBtn = m_StoryImg.GetComponent<UIButton>();
            if (picBtn != null)
            {
                picBtn.normalSprite = "Icon_" + m_CGMemoriesTmp.PicName;
            }
        }

        // With no dialogue (DialogueID_1 of 0 or less), the review button stays hidden even when
        // unlocked.
        if (m_CGMemoriesTmp.DialogueID_1 <= 0)
        {
            m_ReviewStoryBtn.SetActive(false);
        }
    }

    /// <summary>
    /// 設置是否要亮與輔色
    /// </summary>
    /// <param name="iEnable"></param>
    private void SetImgColor(bool iEnable)
    {
        // White shows the picture normally, and black darkens it fully. The same color goes to
        // every button state, so hovering or pressing can't bring the image back.
        Color color = iEnable ? Color.white : Color.black;

        m_StoryImg.color = color;
        // Unlike SetPictureAndStoryBtn, this expects m_StoryImg to carry a UIButton.
        UIButton btn = m_StoryImg.GetComponent<UIButton>();
        btn.defaultColor = color;
        btn.hover = color;
        btn.pressed = color;
        btn.disabledColor = color;
    }
    #endregion

    #region 按下按鈕使Item開始移動
    /// <summary>
    /// 按下按鈕使Item開始移動
    /// </summary>
    public void EventTween()
    {
        if (m_IsMove)
        {
            return;
        }
        // If closed, the panel fades in with direction -1, so rows below move down. If open, it
        // fades out with direction 1, so they move back up.
        if (!m_IsTweenObjEnable)
        {
            m_IsTweenObjEnable = true;
            m_Direction = -1;
            UIFade.FadeInFadeOut(m_TweenObj, null, null, null, true);
        }
        else
        {
            m_IsTweenObjEnable = false;
            m_Direction = 1;
            UIFade.FadeInFadeOut(null, m_TweenObj, null, null, true);
        }

        // The shift equals the panel height. For 3 events at interval 60 it is 180, and the page
        // adds its own gap. With no events the fade still toggles, but no rows move.
        float intervalY = m_EventList.Count * m_EventInterval_Y;
        if (m_EventList.Count != 0)
        {
            m_OnTween(m_Index, intervalY, m_Direction);
        }
    }

    /// <summary>
    /// The target is the current local position plus direction × distance on Y. For example, y -292
    /// with distance 190 and direction -1 gives -482. The move takes 0.5 s at a linear pace.
    /// </summary>
    public void MoveToPos(float iTargePos, int iDirection, float iSpeed)
    {
        m_Direction = iDirection;
        m_StartPos = transform.localPosition;
        m_TargePos = m_StartPos + new Vector3(0, m_Direction * iTargePos, 0);
        m_Speed = iSpeed;
        // iTween calls MoveFinish by name as a message on this GameObject when the move ends.
        iTween.MoveTo(gameObject, iTween.Hash("position", m_TargePos, "time", 0.5f, "easeType", "linear", "oncomplete", "MoveFinish", "islocal", true));
        m_IsMove = true;
    }

    private void MoveFinish()
    {
        m_IsMove = false;
    }

    private bool IsPosOnTarget()
    {
        // A downward move has arrived once y is at or below the target, and an upward move once y
        // is at or above it. A direction of 0 never arrives.
        if (m_Direction < 0)
        {
            if (transform.localPosition.y <= m_TargePos.y)
            {
                return true;
            }
        }
        if (m_Direction > 0)
        {
            if (transform.localPosition.y >= m_TargePos.y)
            {
                return true;
            }
        }
        return false;
    }
    #endregion

}
