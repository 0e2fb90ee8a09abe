/*
 * Singleton that skins the activity wheel screen in one of two styles, chosen by a function switch
 * value: zero selects the first style and any other value the second. SetInfomation runs
 * EnableObject, SetAtlas, SetInfomationUI and SetSwitchButton in that order. That sets the bottle
 * set, the help object, the atlas, the info labels, the row layout and the switch buttons.
 * SetButtonType, SetResultTitle, SetFillAmount and EnableExplosiveFrame rely on m_Atlas and
 * m_CurrBottleData as those steps leave them.
 */
using System;
using UnityEngine;

public class ActivityWheel_NewUIManage : MonoBehaviour {

    /// <summary>
    /// Holds one entry per style. Index 0 is used when the switch is zero and index 1 otherwise.
    /// Icon arrays are indexed by ENUM_WheelMode, switch names by button position, m_SwitchSize as
    /// width then height, and title names by cost type.
    /// </summary>
    [System.Serializable]
    public class SpriteData
    {
        public string[] m_IconBtnName;
        public string[] m_IconPressed;
        public string[] m_SwitchBtnName;
        public int[] m_SwitchSize;
        public string[] m_NewSysTitleName;
    }

    /// <summary>
    /// The numeric value indexes m_ResultTitle in SetResultTitle. Values past the end of that array
    /// are ignored there.
    /// </summary>
    public enum TitleType
    {
        Ten = 0,
        Most = 1,
        Lotto = 2,
        Normal = 3,
        Max = 4,
    }

    [System.Serializable]
    public class TitleIconData
    {
        public string m_OldName;
        public string m_NewName;
    }
    [System.Serializable]
    public class BottleObjData
    {
        public UISprite[] m_BottleFull;
        public GameObject m_Frame;
    }
    private static ActivityWheel_NewUIManage s_Instance;
    public string[] m_AtlasName;
    [SerializeField]
    private SpriteData[] m_SpriteData;

    [SerializeField]
    private GameObject[] m_NewSysObj;
    [SerializeField]
    private GameObject[] m_NewSySObjParent;
    [SerializeField]
    private UILabel m_ApPressuredLabel;
    [SerializeField]
    private UILabel m_DiamondTimesLabel;
    [SerializeField]
    private GameObject m_HelpObj;
    /// <summary>
    /// Sets the vertical spacing that SetInfoObjPos uses between visible info rows.
    /// </summary>
    [SerializeField]
    private float    m_CellHeight;
    /// <summary>
    /// Sets the base position for the stacked rows, used only for Diamond. Money stacks from the
    /// origin instead.
    /// </summary>
    [SerializeField]
    private Vector3  m_StartPos;
    private UIAtlas m_Atlas;

    [SerializeField]
    private TitleIconData [] m_ResultTitle;
    [SerializeField]
    private BottleObjData [] m_BottleDatas;
    [SerializeField]
    private GameObject[]     m_BottleObj;
    /// <summary>
    /// EnableObject chooses this set. Until then it is null, so SetFillAmount and
    /// EnableExplosiveFrame do nothing.
    /// </summary>
    private BottleObjData    m_CurrBottleData;
    public static ActivityWheel_NewUIManage Instance
    {
        get { return s_Instance; }
    }

    /// <summary>
    /// The first instance to wake becomes Instance. A later duplicate removes only its component;
    /// its GameObject stays.
    /// </summary>
    void Awake()
    {
        if (s_Instance == null)
        {
            s_Instance = this;
        }
        else
        {
            Destroy(this);
        }
    }

    public void SetInfomation(ENUM_ActivityWheelCostType ieType, GameObject[] iSwitchBtnIcon)
    {
        EnableObject();
        SetAtlas();
        SetInfomationUI(ieType);
        SetSwitchButton(ieType, iSwitchBtnIcon);
    }

    public void SetAtlas()
    {
        // Index 0 is used when the switch is zero and index 1 otherwise. With fewer than two
        // names, m_Atlas keeps its earlier value.
        int atlasIndex = 0;
        int functionValue = GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_33);
        if (functionValue != 0)
        {
            atlasIndex = 1;
        }

        if (m_AtlasName == null || m_AtlasName.Length < 2)
            return;

        m_Atlas = ResourceManager.Instance.GetUI(m_AtlasName[atlasIndex]);
    }

    /// <summary>
    /// Both the icon and the button take sprites from the current style's table at the
    /// ENUM_WheelMode index, with hover equal to normal. The icon uses the m_Atlas set by SetAtlas.
    /// </summary>
    public void SetButtonType(ENUM_ActivityWheelCostType ieType, ENUM_WheelMode ie_BtnType, UISprite iIcon, UIButton iButton)
    {
        if (m_SpriteData == null || m_SpriteData.Length < 2)
        {
            return;
        }

        if (iButton == null || iIcon == null)
        {
            return;
        }
        SpriteData useSprData = null;
        int functionValue = GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_33);
        if (functionValue == 0)
        {
            useSprData = m_SpriteData[0];
        }
        else
        {
            useSprData = m_SpriteData[1];
        }
        iIcon.atlas = m_Atlas;
        iIcon.spriteName = useSprData.m_IconBtnName[(int)ie_BtnType];
        iIcon.MakePixelPerfect();

        iButton.normalSprite = useSprData.m_IconBtnName[(int)ie_BtnType];
        iButton.hoverSprite  = useSprData.m_IconBtnName[(int)ie_BtnType];
        iButton.pressedSprite = useSprData.m_IconPressed[(int)ie_BtnType];
    }

    private void SetSwitchButton(ENUM_ActivityWheelCostType ie_Btype, GameObject[] iSwitchBtnIcon)
    {
        if (iSwitchBtnIcon == null)
        {
            return;
        }
        UISprite tempSprite = null;
        UIButton tempButton = null;
        SpriteData useSprData = null;
        int functionValue = GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_33);
        if (functionValue == 0)
        {
            useSprData = m_SpriteData[0];
        }
        else
        {
            useSprData = m_SpriteData[1];
        }
        // Every button needs its own sprite name; a length mismatch skips all of them. Because of
        // the continue statements, the size is applied only when the object also has a UIButton.
        if (useSprData.m_SwitchBtnName == null || iSwitchBtnIcon.Length != useSprData.m_SwitchBtnName.Length)
        {
            return;
        }

        for (int i = 0; i < iSwitchBtnIcon.Length; ++i)
        {
            tempSprite = iSwitchBtnIcon[i].GetComponent<UISprite>();
            if (tempSprite == null)
            {
                continue;
            }
            tempSprite.atlas = m_Atlas;
            tempSprite.spriteName = useSprData.m_SwitchBtnName[i];
            tempSprite.MakePixelPerfect();
            tempButton = iSwitchBtnIcon[i].GetComponent<UIButton>();
            if (tempButton == null)
            {
                continue;
            }
            tempButton.normalSprite = useSprData.m_SwitchBtnName[i];
            if (useSprData.m_SwitchSize != null && useSprData.m_SwitchSize.Length >= 2)
            {
                tempSprite.width = useSprData.m_SwitchSize[0];
                tempSprite.height = useSprData.m_SwitchSize[1];
            }
        }
    }
    /// <summary>
    /// When the switch is zero, bottle 0 and data 0 are used and the new-style parents are hidden;
    /// inside the bottle-array check, help is also hidden. Otherwise help shows, bottle 1 and data
    /// 1 are used, and the parents are shown.
    /// </summary>
    private void EnableObject()
    {
        int functionValue = GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_33);
        if (functionValue == 0)
        {
            if (m_BottleObj != null && m_BottleObj.Length >= 2)
            {
                if (m_HelpObj != null)
                {
                    m_HelpObj.SetActive(false);
                }
                if (m_BottleObj != null && m_BottleObj.Length >= 2)
                {
                    m_BottleObj[0].SetActive(true);
                    m_BottleObj[1].SetActive(false);
                    m_CurrBottleData = m_BottleDatas[0];
                }
            }
            EnableNewObjParent(false);
        }
        else
        {
            if (m_HelpObj != null)
            {
                m_HelpObj.SetActive(true);
            }
            if (m_BottleObj != null && m_BottleObj.Length >= 2)
            {
                m_BottleObj[0].SetActive(false);
                m_BottleObj[1].SetActive(true);
                m_CurrBottleData = m_BottleDatas[1];
            }
            EnableNewObjParent(true);
        }
    }

    private void EnableNewObjParent(bool iIsEnable)
    {
        if (m_NewSySObjParent == null)
            return;
        for (int i = 0; i < m_NewSySObjParent.Length; ++i)
        {
            m_NewSySObjParent[i].SetActive(iIsEnable);
        }
    }

    /// <summary>
    /// Needs at least three info objects, and index 2 is shown only for Diamond. The title sprite
    /// comes from the index 1 style table whatever the switch value.
    /// </summary>
    public void SetInfomationUI(ENUM_ActivityWheelCostType ieType)
    {
        if (m_NewSysObj.Length < 3)
        {
            return;
        }
        if (ActivityWheelSystem.ActivityTmp == null)
        {
            return;
        }
        if (m_ApPressuredLabel == null)
        {
            return;
        }
        switch (ieType)
        {
            case ENUM_ActivityWheelCostType.ENUM_ActivityWheelCostType_Money:
                m_NewSysObj[2].SetActive(false);
                m_ApPressuredLabel.text = string.Format(SentenceManager.GetSystemSentence(15207), SentenceManager.GetSystemSentence(15209), ActivityWheelSystem.ActivityTmp.StressReliever);
                break;
            case ENUM_ActivityWheelCostType.ENUM_ActivityWheelCostType_Diamond:
                m_NewSysObj[2].SetActive(true);
                if (m_DiamondTimesLabel != null)
                {
                    m_DiamondTimesLabel.text = string.Format(SentenceManager.GetSystemSentence(15210), SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iDayDiamondCount,ActivityWheelSystem.ActivityTmp.IncreaseAP_Limit);
                }
                m_ApPressuredLabel.text = string.Format(SentenceManager.GetSystemSentence(15207), SentenceManager.GetSystemSentence(15208), ActivityWheelSystem.ActivityTmp.IncreaseAP);
                break;
            default:
                break;
        }

        UISprite tempSprite = m_NewSysObj[0].GetComponent<UISprite>();
        if (tempSprite != null && (int)ieType <= m_SpriteData[1].m_NewSysTitleName.Length - 1)
        {
            tempSprite.atlas = m_Atlas;
            tempSprite.spriteName = m_SpriteData[1].m_NewSysTitleName[(int)ieType];
        }
        SetInfoObjPos(ieType);
    }

    /// <summary>
    /// Walks from the last index down to index 1, stacking only the active objects upward by
    /// m_CellHeight; index 0 never moves. For example, with Money, three objects, all active and a
    /// cell height of 40, index 2 lands at y 0 and index 1 at y 40. A hidden object takes no slot.
    /// </summary>
    private void SetInfoObjPos(ENUM_ActivityWheelCostType ieType)
    {
        int tempCounter = 0;
        Vector3 tempPos = Vector3.zero;
        if (ieType == ENUM_ActivityWheelCostType.ENUM_ActivityWheelCostType_Diamond)
        {
            tempPos = m_StartPos;
        }
        for (int i = m_NewSysObj.Length - 1; i >= 0; i--)
        {
            if (i == 0)
            {
                continue;
            }
            if (m_NewSysObj[i].activeSelf)
            {
                m_NewSysObj[i].transform.localPosition = tempPos + new Vector3(0, tempCounter * m_CellHeight, 0);
                tempCounter++;
            }
        }
    }

    /// <summary>
    /// With the switch at zero nothing changes. Otherwise help is shown when iIsStart is false and
    /// hidden when it is true.
    /// </summary>
    public void ChangeCostType(bool iIsStart)
    {
        // 設定新系統(顯示or隱藏舊系統)
        int functionValue = GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_33);
        if (functionValue == 0)
        {
            return;
        }
        m_HelpObj.SetActive(!iIsStart);
    }

    /// <summary>
    /// The sprite name is the old or the new name of the entry, chosen by the switch value, and
    /// m_Atlas is applied to the sprite.
    /// </summary>
    public void SetResultTitle(TitleType ieType, GameObject iIconObj)
    {
        if (iIconObj == null)
        {
            return;
        }
        int tempType = (int) ieType;
        if (m_ResultTitle == null || tempType > m_ResultTitle.Length - 1)
        {
            return;
        }
        UISprite tempIcon = iIconObj.GetComponent<UISprite>();
        if (tempIcon != null)
        {
            tempIcon.atlas = m_Atlas;
            int functionValue = GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_33);
            if (functionValue == 0)
            {
                tempIcon.spriteName = m_ResultTitle[(int)ieType].m_OldName;
            }
            else
            {
                tempIcon.spriteName = m_ResultTitle[(int)ieType].m_NewName;
            }
        }
    }
    /// <summary>
    /// Every bottle sprite gets the same fill amount. The call is skipped when the bottle set has
    /// fewer than two sprites.
    /// </summary>
    public void SetFillAmount(float ifloat)
    {
        if(m_CurrBottleData == null || m_CurrBottleData.m_BottleFull == null || m_CurrBottleData.m_BottleFull.Length < 2)
        {
            return;
        }
        for(int i=0;i<m_CurrBottleData.m_BottleFull.Length;++i)
        {
            m_CurrBottleData.m_BottleFull[i].fillAmount = ifloat;
        }
    }
    /// <summary>
    /// Uses the same guard as SetFillAmount before toggling the frame of the current bottle set.
    /// </summary>
    public void EnableExplosiveFrame(bool iIsEnable)
    {
        if(m_CurrBottleData == null || m_CurrBottleData.m_BottleFull == null || m_CurrBottleData.m_BottleFull.Length < 2)
        {
            return;
        }
        m_CurrBottleData.m_Frame.SetActive(iIsEnable);
    }
}
