/*
 * Fills one entry of a lottery reward list with an icon, a name and a count label, plus an
 * ItemExplainButton that is added on demand. Each Initial overload looks up the reward by award
 * type: clothes come from ClothesDB, with a position icon from GirlClothesTypeDB, and items come
 * from ItemDB. It then writes the count as either a single number or a min~max range and activates
 * the object. If a template lookup fails, it logs a warning and returns before the count, the
 * explain button or activation are set.
 */
using UnityEngine;

public class Backpack_LotteryListBox : MonoBehaviour {

    [SerializeField]
    UISprite m_Icon = null;

    [SerializeField]
    UILabel m_UILabName = null;

    [SerializeField]
    UILabel m_UILabCount = null;

    /// <summary>
    /// 道具說明
    /// </summary>
    private ItemExplainButton m_Explain = null;

    /// <summary>
    /// 給與獎勵的數量，用來用在以個的形式呈現時，當顯示個的時候，最大最小數量都是設一樣
    /// </summary>
    /// <param name="iGUID"></param>
    /// <param name="iCount"></param>
    public void Initial(int iGUID , int iCount, ENUM_DrawingBoxDataAwardType ieType)
    {
        // For clothes, the sprite name is the template's IconPath joined with the position icon
        // name of its clothes type, and both lookups must succeed.
        if (ieType == ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Clothes)
        {
            S_Clothes_Tmp aClothes = GameDataDB.ClothesDB.GetData(iGUID);
            if (null == aClothes)
            {
                SWDApplication.UniWarningDebug("Warning:設置圖標失敗，找不到服飾樣版! 樣版編號:" + iGUID);
                return;
            }

            S_GirlClothesType_Tmp aClothType = GameDataDB.GirlClothesTypeDB.GetData(aClothes.GetGirlClothesTypeGUID());
            if (null == aClothType)
            {
                SWDApplication.UniWarningDebug("Warning:設置圖標失敗，找不到服飾部位樣版! 樣版編號:" + aClothes.GetGirlClothesTypeGUID());
                return;
            }

            SetICON(ResourceManager.Instance.GetUI(aClothes.IconAtlas), aClothes.IconPath + aClothType.PositionIconName);
            SetItemName(aClothes.Name);
        }
        else if (ieType == ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item)
        {
            S_Item_Tmp aItem = GameDataDB.ItemDB.GetData(iGUID);
            if (null == aItem)
            {
                SWDApplication.UniWarningDebug("Warning:設置圖標失敗，找不到道具樣版! 樣版編號:" + iGUID);
                return;
            }
            
            SetICON(ResourceManager.Instance.GetUI(aItem.IconAtlas), aItem.IconSprite);
            SetItemName(aItem.Name);
        }

        SetCount(iCount);

        // The explain component is added once and reused on later Initial calls, so
        // re-initializing the same box does not stack components.
        if (null == m_Explain)
        {
            m_Explain = gameObject.AddComponent<ItemExplainButton>();
        }

        // The explain button gets the same GUID and award type that were used for the icon lookup.
        m_Explain.SetData(iGUID, ieType);

        gameObject.SetActive(true);
    }
    
    /// <summary>
    /// 給與獎勵的最大最小數量，用來用在以個數~個數形式呈現
    /// </summary>
    /// <param name="iGUID"></param>
    /// <param name="iMinCount"></param>
    /// <param name="iMaxCount"></param>
    public void Initial(int iGUID, int iMinCount , int iMaxCount, ENUM_DrawingBoxDataAwardType ieType)
    {
        // Same lookups as the single-count overload. Only the count label differs: it shows a
        // range.
        if (ieType == ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Clothes)
        {
            S_Clothes_Tmp aClothes = GameDataDB.ClothesDB.GetData(iGUID);
            if (null == aClothes)
            {
                SWDApplication.UniWarningDebug("Warning:設置圖標失敗，找不到服飾樣版! 樣版編號:" + iGUID);
                return;
            }

            S_GirlClothesType_Tmp aClothType = GameDataDB.GirlClothesTypeDB.GetData(aClothes.GetGirlClothesTypeGUID());
            if (null == aClothType)
            {
                SWDApplication.UniWarningDebug("Warning:設置圖標失敗，找不到服飾部位樣版! 樣版編號:" + aClothes.GetGirlClothesTypeGUID());
                return;
            }

            SetICON(ResourceManager.Instance.GetUI(aClothes.IconAtlas), aClothes.IconPath + aClothType.PositionIconName);
            SetItemName(aClothes.Name);
        }
        else if (ieType == ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item)
        {
            S_Item_Tmp aItem = GameDataDB.ItemDB.GetData(iGUID);
            if (null == aItem)
            {
                SWDApplication.UniWarningDebug("Warning:設置圖標失敗，找不到道具樣版! 樣版編號:" + iGUID);
                return;
            }

            SetICON(ResourceManager.Instance.GetUI(aItem.IconAtlas), aItem.IconSprite);
            SetItemName(aItem.Name);
        }

        SetMaxMinCount(iMinCount, iMaxCount);

        if (null == m_Explain)
        {
            m_Explain = gameObject.AddComponent<ItemExplainButton>();
        }

        m_Explain.SetData(iGUID, ieType);

        gameObject.SetActive(true);
    }

    /// <summary>
    /// 設定圖片
    /// </summary>
    /// <param name="iAtlas"></param>
    /// <param name="iSpriteName"></param>
    private void SetICON(UIAtlas iAtlas , string iSpriteName)
    {
        // A missing icon reference is skipped silently, and the rest of the setup still runs.
        if( null == m_Icon)
        {
            return;
        }

        m_Icon.atlas = iAtlas;
        m_Icon.spriteName = iSpriteName;
    }

    /// <summary>
    /// 設置個數最小到最大顯示
    /// </summary>
    /// <param name="iMin"></param>
    /// <param name="iMax"></param>
    private void SetMaxMinCount(int iMin, int iMax)
    {
        if (null == m_UILabCount)
        {
            return;
        }

        // The range is shown only when iMax is positive. For example, 1 and 3 give "X 1~3", while
        // a max of 0 leaves the label blank.
        if (0 < iMax && 0 < iMax)
        {
            m_UILabCount.text = "X " + iMin + "~" + iMax;
        }
        else
        {
            m_UILabCount.text = string.Empty;
        }
    }

    /// <summary>
    /// 設置最終顯示個數
    /// </summary>
    /// <param name="iCount"></param>
    private void SetCount(int iCount)
    {
        if (null == m_UILabCount)
        {
            return;
        }

        // For example, 5 gives "X 5", while zero or a negative count leaves the label blank.
        if (0 < iCount)
        {
            m_UILabCount.text = "X " + iCount;
        }
        else
        {
            m_UILabCount.text = string.Empty;
        }
    }

    /// <summary>
    /// The name is written only when the label is assigned.
    /// </summary>
    private void SetItemName(string name)
    {
        if(m_UILabName != null)
        {
            m_UILabName.text = name;
        }
    }
}
