/*
 * Shows the item explanation popup. An award type and GUID map to a craft group, whose handler
 * fills the icon, name, held count and level, while the matching IExplain panel fills its own
 * details. The popup fades in and accepts a close click only after the fade-in ends. It then fades
 * out, runs the caller's callback and destroys itself. When no handler or panel matches, the
 * callback runs at once and the popup is destroyed without being shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemExplainUIManager : MonoBehaviour
{
    #region STATICPART
    /// <summary>
    /// Holds the first manager to wake; any later one destroys its own object in Awake.
    /// </summary>
    protected static ItemExplainUIManager S_Instance;

    #endregion STATICPART

    #region PART
    [SerializeField]
    List<IExplain> m_AllExplains;
    [SerializeField]
    UISprite m_UISprICON;
    [SerializeField]
    UILabel m_UILabName;
    [SerializeField]
    UILabel m_UILabHoldCount;
    [SerializeField]
    GameObject m_ManagerGO;
    [SerializeField]
    GameObject m_MaskGO;
    /// <summary>
    /// Kept from OpenUI until the fade-out ends, then passed the stored argument.
    /// </summary>
    System.Action<System.Object> m_Callback;
    System.Object m_CallbackObj;
    /// <summary>
    /// True only between the end of the fade-in and the first close click; OnClick ignores input
    /// otherwise.
    /// </summary>
    bool m_IsOpera = false;

    [SerializeField]
    UILabel m_UILabLevel;

    //暫存類型，用來給EditorUI設置
    ENUM_DrawingBoxDataAwardType awardType;

    void Awake()
    {
        if (S_Instance == null)
        {
            S_Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void OpenUI(ENUM_DrawingBoxDataAwardType type, int GUID, System.Action<System.Object> callback = null, System.Object obj = null)
    {
        // An unknown type or GUID 0 resolves to MAX, which has no handler and so takes the
        // early-exit path below.
        OpenUI(GetGroup(type, GUID), GUID, callback, obj);
    }
    public void OpenUI(ENUM_CraftGroup group, int GUID, System.Action<System.Object> callback = null, System.Object obj = null)
    {
        IGroupHandler groupHandler = GetGroupHandler(group);
        if (groupHandler == null)
        {
            if (callback != null)
            {
                callback(obj);
            }
            // Unity's overloaded null check, false once this object has already been destroyed.
            if (this != null)
            {
                Destroy(gameObject);
            }
            return;
        }

        IExplain explainUI = GetExplainUI(group);
        if (explainUI == null)
        {
            if (callback != null)
            {
                callback(obj);
            }
            if (this != null)
            {
                Destroy(gameObject);
            }
            return;
        }

        //預設TOUCH關閉
        m_Callback = callback;
        // Touch on the popup stays off until OnFadeInFinished sets m_IsOpera.
        m_CallbackObj = obj;

        //設置資訊
        groupHandler.SetItemUI(awardType, GUID, m_UISprICON);
        SetName(groupHandler.GetItemName(awardType, GUID));
        SetHoldCount(groupHandler.GetHoldCount(awardType, GUID));
        SetLevel(groupHandler.GetNeedLevel(awardType, GUID));
        explainUI.OpenUI(GUID);

        // Fades in the manager and mask together with nothing fading out, then enables closing
        // through the handler.
        UIFade.FadeInFadeOut(new GameObject[] { m_ManagerGO, m_MaskGO }, null, OnFadeInFinished);
    }

    void OnFadeInFinished(System.Object obj)
    {
        //開啟TOUCH
        m_IsOpera = true;
    }

    void SetName(string text)
    {
        if (m_UILabName != null)
        {
            m_UILabName.text = text;
        }
    }

    void SetHoldCount(int count)
    {
        if (m_UILabHoldCount != null)
        {
            m_UILabHoldCount.text = count.ToString();
        }
    }
    
    void SetLevel(int level)
    {
        if(m_UILabLevel == null)
        {
            return;
        }

        // A level of zero or below clears the label; a level of 5 shows the system sentence text
        // followed by "5".
        if (level > 0)
        {
            m_UILabLevel.text = SentenceManager.GetSystemSentence(152) + level.ToString();
        }
        else
        {
            m_UILabLevel.text = string.Empty;
        }
    }

    #region GETCONTENT
    ENUM_CraftGroup GetGroup(ENUM_DrawingBoxDataAwardType iAwardType, int GUID)
    {
        // The group overload of OpenUI passes this field, not a parameter, to every handler call.
        awardType = iAwardType;
        if (GUID == 0)
        {
            return ENUM_CraftGroup.MAX;
        }
        // Items split by item type: furniture goes to the furniture group and every other item
        // type to the item group, while clothes map directly. A missing item template or any other
        // award type logs a warning and falls through to MAX.
        switch (awardType)
        {
            case ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item:
                S_Item_Tmp item = GameDataDB.ItemDB.GetData(GUID);
                if (item != null)
                {
                    //根據道具類型存放群組
                    switch (item.Type)
                    {
                        case ENUM_ItemType.ENUM_AbilityType_Furniture:
                            return ENUM_CraftGroup.ENUM_CraftGroup_Furniture;
                        default:
                            return ENUM_CraftGroup.ENUM_CraftGroup_Item;
                    }
                }
                SWDApplication.UniWarningDebug("ERROR:取群組失敗，找不到道具樣版! 編號:" + GUID);
                break;

            case ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Clothes:
                return ENUM_CraftGroup.ENUM_CraftGroup_Clothes;
        }

        SWDApplication.UniWarningDebug("ERROR:找不到歸屬群組!");
        return ENUM_CraftGroup.MAX;
    }

    IExplain GetExplainUI(ENUM_CraftGroup group)
    {
        if(m_AllExplains == null || m_AllExplains.Count == 0)
        {
            SWDApplication.UniWarningDebug("ERROR:取群組說明介面實例失敗，未設置任何實例!");
            return null;
        }
        // Returns the first panel whose group matches, or null when none does.
        return m_AllExplains.Find(c => c.group == group);
    }

    IGroupHandler GetGroupHandler(ENUM_CraftGroup group)
    {
        // A new handler is built per open. The activity group is reachable only through the group
        // overload, since GetGroup never returns it, and any other group, MAX included, gets null.
        switch (group)
        {
            case ENUM_CraftGroup.ENUM_CraftGroup_Item:
                return new GroupHandler_Item();
            case ENUM_CraftGroup.ENUM_CraftGroup_Clothes:
                return new GroupHandler_Clothes();
            case ENUM_CraftGroup.ENUM_CraftGroup_Furniture:
                return new GroupHandler_Furniture();
            case ENUM_CraftGroup.ENUM_CraftGroup_Activity:
                return new GroupHandler_Activity();
        }
        return null;
    }
    #endregion GETCONTENT
    #endregion PART

    #region MonoClass
    /// <summary>
    /// 點擊關閉本視窗
    /// </summary>
    public void OnClick()
    {
        // Clicks during the fade-in or after a close has started are dropped, so the fade-out and
        // callback run once.
        if (!m_IsOpera)
        {
            return;
        }
        
        //關閉TOUCH
        m_IsOpera = false;

        // Only the manager object is faded out; the callback then runs before the object is
        // destroyed.
        UIFade.FadeOutFadeIn(m_ManagerGO, null, OnFadeOutFinished);
    }

    void OnFadeOutFinished(System.Object obj)
    {
        if(m_Callback != null)
        {
            m_Callback(m_CallbackObj);
        }

        if (this != null)
        {
            Destroy(gameObject);
        }
    }
    #endregion MonoClass
}
