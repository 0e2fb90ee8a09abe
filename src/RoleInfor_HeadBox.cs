/*
 * Shows one selectable portrait cell. SetUIData loads the portrait's icon from its atlas, then
 * checks the player's portrait ownership flag. An unowned portrait gets a darkened icon with its
 * price and VIP requirement; an owned one gets a normal white icon with those tips hidden. GUID
 * keeps the last portrait shown, so ResetState can look the same record up and redraw it, and
 * clicks are passed on through the onClick delegate.
 */
using UnityEngine;

public class RoleInfor_HeadBox : MonoBehaviour
{
    [SerializeField]
    private UISprite m_UISprHead;

    [SerializeField]
    private UISprite m_UISprSpend;

    [SerializeField]
    private UILabel m_UILabSpend;

    [SerializeField]
    private UILabel m_UILabVIP;

    [SerializeField]
    private GameObject m_Using;

    [SerializeField]
    private GameObject m_FocusGO;

    [SerializeField]
    private string m_SpriteNameDiamond;

    [SerializeField]
    private string m_SpriteNameMoney;

    /// <summary>
    /// The handler receives the clicked box itself, so one handler can serve many cells and read
    /// GUID from the sender.
    /// </summary>
    public delegate void OnClickHandler(RoleInfor_HeadBox box);
    public OnClickHandler onClick {get;set;}

    public int GUID {
        get;
        private set;
    }

    public string spriteNameDiamond{get{return m_SpriteNameDiamond;}}
    public string spriteNameMoney{get{return m_SpriteNameMoney;}}

    /// <summary>
    /// A null portrait leaves the whole cell and GUID unchanged. vipLv is not read; the level shown
    /// comes from the portrait record's VipLevel.
    /// </summary>
    public void SetUIData(S_Portrait_Tmp portraitTmp, int vipLv)
    {
        if (portraitTmp == null) {
            return;
        }

        GUID = portraitTmp.GUID;

        if (m_UISprHead != null) {
            UIAtlas atlas = ResourceManager.Instance.GetUI(portraitTmp.IconAtlas);
            m_UISprHead.atlas = atlas;
            m_UISprHead.spriteName = portraitTmp.IconSprite;
        }

        // Ownership is keyed by portrait GUID in the player's role data. An unowned icon is tinted
        // black at full alpha, so only its silhouette shows.
        bool isGetted = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sPortraitFlag.GetFlag(portraitTmp.GUID);
        if (!isGetted) {
            if (m_UISprHead != null) {
                m_UISprHead.color = new Color(0f, 0f, 0f, 1f);
            }

            // Diamond cost wins when both costs are set. If neither cost is positive, the spend
            // icon and label keep whatever state they had before.
            if (portraitTmp.CostDiamond > 0) {
                SetSpendType(true);
                SetSpend(portraitTmp.CostDiamond);
            } else if(portraitTmp.CostMoney > 0) {
                SetSpendType(false);
                SetSpend(portraitTmp.CostMoney);
            }

            SetVipLevel(portraitTmp.VipLevel);
        } else {
            if (m_UISprHead != null) {
                m_UISprHead.color = Color.white;
            }

            CloseTip();
        }
    }

    private void SetSpend(int spend)
    {
        if (m_UILabSpend == null)
            return;

        m_UILabSpend.gameObject.SetActive(true);
        m_UILabSpend.text = spend.ToString();
    }
    
    private void SetSpendType(bool isDiamond)
    {
        if (m_UISprSpend == null)
            return;

        m_UISprSpend.gameObject.SetActive(true);
        m_UISprSpend.spriteName = isDiamond ? m_SpriteNameDiamond : m_SpriteNameMoney;
    }

    private void SetVipLevel(int lv)
    {
        if (m_UILabVIP == null)
            return;
        // Level 0 means no requirement, so the label is hidden instead of showing a zero.
        if (lv == 0) {
            m_UILabVIP.gameObject.SetActive(false);
            return;
        }

        m_UILabVIP.gameObject.SetActive(true);
        m_UILabVIP.text = string.Format(SentenceManager.GetSystemSentence(22112), lv);
    }

    private void CloseTip()
    {
        if (m_UILabSpend != null) {
            m_UILabSpend.gameObject.SetActive(false);
        }

        if (m_UISprSpend != null) {
            m_UISprSpend.gameObject.SetActive(false);
        }

        if (m_UILabVIP != null) {
            m_UILabVIP.gameObject.SetActive(false);
        }
    }

    public void SetFocus(bool isFocus)
    {
        if (m_FocusGO != null) {
            m_FocusGO.SetActive(isFocus);
        }
    }

    public void SetUsing(bool isUsing)
    {
        if (m_Using != null) {
            m_Using.SetActive(isUsing);
        }
    }

    private void OnClick()
    {
        if (onClick != null) {
            onClick(this);
        }
    }
    
    /// <summary>
    /// 重新設定VIP以及洗淨
    /// </summary>
    public void ResetState(int vipLevel)
    {
        // Needs an earlier SetUIData so that GUID holds a portrait. The record is read again so
        // the owned state is checked afresh.
        S_Portrait_Tmp portraitTmp = GameDataDB.PortraitDB.GetData(GUID);
        SetUIData(portraitTmp, vipLevel);
    }
}
