/*
 * Fills one reward slot with an icon, a name, a count and an explain button on the icon. It also
 * tracks whether the slot holds a top award and whether the player already owned the reward. One
 * SetUI overload reads lottery data for item or clothes awards; the other takes a main-reward item
 * GUID. CloseInfo and OpenInfo hide and reveal the slot's parts, and PlayParticle turns on its
 * effect; OpenInfo resets that effect to off.
 */
using UnityEngine;

public class Backpack_LotteryResultInfo : MonoBehaviour
{
    [SerializeField]
    UISprite          m_IconSprite;
    [SerializeField]
    UILabel           m_NameLabel;
    [SerializeField]
    UILabel           m_CountLabel;

    [SerializeField]
    GameObject m_LightObj;
    [SerializeField]
    GameObject m_ParticleObj;

    /// <summary>
    /// 2016/11/24 已經有東西了
    /// </summary>
    [SerializeField]
    GameObject m_HasItemLabel;

    /// <summary>
    /// Set by both SetUI overloads and read by OpenInfo to decide whether m_LightObj is turned on.
    /// </summary>
    [SerializeField]
    bool                 m_IsMost;

    ItemExplainButton m_Explain;

    S_ItemLotteryData_Tmp m_ItemLotteryData_Tmp;
    
    /// <summary>
    /// Returns the name label's text, or null when a template lookup fails. For an unknown award
    /// type, the code still sets the explain button and returns whatever text the label already
    /// held.
    /// </summary>
    public string SetUI(S_ItemLotteryData_Tmp iItemLotteryData_Tmp, bool iIsHasItem = false)
    {
        if (iItemLotteryData_Tmp == null)
        {
            return null;
        }

        m_ItemLotteryData_Tmp = iItemLotteryData_Tmp;

        // 2016/11/24 是否已經有東西了
        m_HasItemLabel.SetActive(iIsHasItem);

        m_IsMost = iItemLotteryData_Tmp.FirstAward == 1 ? true : false;

        switch (iItemLotteryData_Tmp.AwardType)
        {
            case ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item:
                {
                    S_Item_Tmp iItemTmp = GameDataDB.ItemDB.GetData(iItemLotteryData_Tmp.AwardGUID);
                    if (iItemTmp == null)
                    {
                        SWDApplication.UniWarningDebug("Warning:設置圖標失敗，找不到道具樣版! 樣版編號:" + iItemLotteryData_Tmp.AwardGUID);
                        return null;
                    }
                    SetICON(ResourceManager.Instance.GetUI(iItemTmp.IconAtlas), iItemTmp.IconSprite);
                    SetCount(iItemLotteryData_Tmp.AwardCount);

                    SetItemName(iItemTmp.Name);
                }
                break;
            case ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Clothes:
                {
                    S_Clothes_Tmp iClothesTmp = GameDataDB.ClothesDB.GetData(iItemLotteryData_Tmp.AwardGUID);
                    if (iClothesTmp == null)
                    {
                        SWDApplication.UniWarningDebug("Warning:設置圖標失敗，找不到服飾樣版! 樣版編號:" + iItemLotteryData_Tmp.AwardGUID);
                        return null;
                    }
                    S_GirlClothesType_Tmp iPositionTmp = GameDataDB.GirlClothesTypeDB.GetData(iClothesTmp.GetGirlClothesTypeGUID());
                    if (iPositionTmp == null)
                    {
                        SWDApplication.UniWarningDebug("Warning:設置圖標失敗，找不到服飾部位樣版! 樣版編號:" + iClothesTmp.GetGirlClothesTypeGUID());
                        return null;
                    }
                    // The clothes icon sprite name is IconPath followed by the clothing position's
                    // PositionIconName.
                    SetICON(ResourceManager.Instance.GetUI(iClothesTmp.IconAtlas), iClothesTmp.IconPath + iPositionTmp.PositionIconName);
                    // Zero clears the count label, so clothes never show a count.
                    SetCount(0);

                    SetItemName(iClothesTmp.Name);
                }
                break;
            default:
                {
                    SWDApplication.UniWarningDebug("Warning:設置圖標失敗，獎勵type錯誤" + iItemLotteryData_Tmp.AwardGUID + ": " + iItemLotteryData_Tmp.ToString());
                }
                break;
        }

        SetExplainButton(iItemLotteryData_Tmp.AwardGUID, iItemLotteryData_Tmp.AwardType);
        

        return m_NameLabel.text;
    }

    /// <summary>
    /// Always marks the slot as the top award, so OpenInfo lights it. If the item is missing, the
    /// slot is hidden instead.
    /// </summary>
    public void SetUI(int iGUID, int iRagularCount)
    {
        S_Item_Tmp iItemTmp = GameDataDB.ItemDB.GetData(iGUID);

        m_IsMost = true;
        if (iItemTmp != null)
        {
            SetICON(ResourceManager.Instance.GetUI(iItemTmp.IconAtlas), iItemTmp.IconSprite);
            SetItemName(iItemTmp.Name);
            SetCount(iRagularCount);

            OpenInfo();
        }
        else
        {
            CloseInfo();
        }
    }

	/// <summary>
	/// Adds the explain component and the BoxCollider only when they are missing, so repeated SetUI
	/// calls reuse them. The collider is resized to the sprite so taps hit the icon.
	/// </summary>
	void SetExplainButton(int iGUID, ENUM_DrawingBoxDataAwardType ieType)
	{
		ItemExplainButton iExplain = m_IconSprite.GetComponent<ItemExplainButton>();
		if (iExplain == null)
		{
			iExplain = m_IconSprite.gameObject.AddComponent<ItemExplainButton>();
		}

		BoxCollider iCollider = m_IconSprite.GetComponent<BoxCollider>();
		if (iCollider == null)
		{
			iCollider = m_IconSprite.gameObject.AddComponent<BoxCollider>();
		}

		m_IconSprite.autoResizeBoxCollider = true;
		m_IconSprite.ResizeCollider();

		iExplain.SetData(iGUID,ieType);
	}

    void SetICON(UIAtlas atlas, string sprName)
    {
        if (m_IconSprite == null)
        {
            return;
        }

        m_IconSprite.atlas = atlas;
        m_IconSprite.spriteName = sprName;
    }

    void SetCount(int count)
    {
        if (m_CountLabel == null)
        {
            return;
        }

        // A count of zero or less leaves the label blank.
        if (count > 0)
        {
            m_CountLabel.text = count.ToString();
        }
        else
        {
            m_CountLabel.text = string.Empty;
        }
    }

    void SetItemName(string name)
    {
        if (m_NameLabel == null)
        {
            return;
        }
        
        m_NameLabel.text = name;
        
    }

    public void CloseInfo()
    {
        if (m_IconSprite != null)
        {
            m_IconSprite.gameObject.SetActive(false);
        }

        if (m_CountLabel != null)
        {
            m_CountLabel.gameObject.SetActive(false);
        }

        if (m_NameLabel != null)
        {
            m_NameLabel.gameObject.SetActive(false);
        }

        if (m_LightObj != null)
        {
            m_LightObj.SetActive(false);
        }
    }

    public void OpenInfo()
    {
        if (m_NameLabel != null)
        {
            m_NameLabel.gameObject.SetActive(true);
        }

        if (m_CountLabel != null)
        {
            m_CountLabel.gameObject.SetActive(true);
        }

        if (m_IconSprite != null)
        {
            m_IconSprite.gameObject.SetActive(true);
        }

        // Lights only top-award slots; ordinary slots leave m_LightObj as it was.
        if (m_IsMost)
        {
            m_LightObj.SetActive(true);
        }

        // Turned off here so that a later PlayParticle call restarts it visibly.
        if (m_ParticleObj != null)
        {
            m_ParticleObj.SetActive(false);
        }
    }

    public void PlayParticle()
    {
        if (m_ParticleObj != null)
        {
            m_ParticleObj.SetActive(true);
        }
    }
}
