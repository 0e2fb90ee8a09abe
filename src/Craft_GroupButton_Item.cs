/*
 * Acts as a recipe group tab. On focus it collects every recipe of its group from the craft table,
 * builds display content from the product's clothes or item data, sorts it, and passes the list to
 * the focus callback. When function switch 53 reads 0, activity recipes are dropped and the
 * activity tab hides itself. Otherwise a recipe is shown only if CraftSystem.IsShowActivityRecipe
 * passes. Sorting groups entries by make status in enum value order, then by GUID within each
 * group. The result stays in m_ContentList until Clear.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 手工業Group按鈕_道具
/// </summary>
public class Craft_GroupButton_Item : Craft_GroupButton {

    /// <summary>
    /// Index 0 is the unfocused sprite and index 1 the focused one; FocuceSwitch indexes both
    /// directly.
    /// </summary>
    [SerializeField]
    List<string> m_BtnSpriteName = null;

    /// <summary>
    /// Label colours, indexed the same way as m_BtnSpriteName.
    /// </summary>
    [SerializeField]
    List<Color> m_BtnLabelColor = null;

    /// <summary>
    /// 按鈕圖塊
    /// </summary>
    [SerializeField]
    UISprite m_BtnSprite = null;

    /// <summary>
    /// 按鈕名稱
    /// </summary>
    [SerializeField]
    UILabel m_BtnName = null;

    /// <summary>
    /// CollectionFinish invokes it at most once per assignment and then clears it.
    /// </summary>
    Action<object> m_Callback = null;

    /// <summary>
    /// BoxContent類別
    /// </summary>
    List<CraftUIManager.BoxContent> m_ContentList = null;

    /// <summary>
    /// 遊戲啟動時檢查是否關閉手工節活動的道具手工UI
    /// </summary>
    void OnEnable() {
        // This runs on every enable, not only at start, so the activity tab hides whenever switch
        // 53 reads 0.
        if ((GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_53) == 0) && (m_Group == ENUM_CraftGroup.ENUM_CraftGroup_Activity)) {
            gameObject.SetActive(false);
        }
	}

    protected override void CollectRecipe() {
        //取得手工列表
        SortedDictionary<string, S_Craft_Tmp> table = GameDataDB.CraftDB.GetDataDictionary();

        // Without a table, m_ContentList keeps whatever it held before.
        if (table == null) { return; }

        //列表
        List<CraftUIManager.BoxContent> list = new List<CraftUIManager.BoxContent>();

        foreach (KeyValuePair<string, S_Craft_Tmp> pair in table) {
            CraftUIManager.BoxContent box = null;
            // The switch is read again for each recipe in the table.
            if ((GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_53) == 0)) {//關閉活動手工節
                if( pair.Value.RecipeType == ENUM_CraftGroup.ENUM_CraftGroup_Activity){//排除活動手工節項目
                    continue;
                }
                if (pair.Value.RecipeType == m_Group) {//找到此類別項目
                    //設置顯示內容
                    box = SetBoxInformation(pair.Value);
                }
            } else {//顯示活動手工節
                // With the switch on, a recipe must pass IsShowActivityRecipe before its group is
                // even compared.
                if (CraftSystem.IsShowActivityRecipe(pair.Value)) {
                    if (pair.Value.RecipeType == m_Group) {//找到此類別項目
                        //設置顯示內容
                        box = SetBoxInformation(pair.Value);
                    }
                }
            }
            // A null box means the product's clothes, clothes type or item data was missing, so
            // the recipe is skipped rather than shown blank.
            if (box != null) {
                list.Add(box);
            }
        }
        //加入並排序狀態
        SortContent(list);
    }

    /// <summary>
    /// 設置按鈕顯示內容
    /// </summary>
    /// <param name="iTmp"></param>
    private CraftUIManager.BoxContent SetBoxInformation(S_Craft_Tmp iTmp) {
        
        CraftUIManager.BoxContent box = new CraftUIManager.BoxContent();
        // For product types other than clothes or item, the lookup succeeds without filling
        // anything, so the box keeps its default sprite and name and the atlas name stays empty.
        string atlas = string.Empty;
        //群組顯示資訊
        if (!GroupItemSpriteAndAtlas(iTmp.ProductItemType, iTmp.ProductItemGUID,
            ref atlas, ref box.sprName, ref box.boxName)) {
            return null;
        }
        //設置其他資訊
        box.GUID = iTmp.GUID;
        box.status = iTmp.RecipeType;
        box.CraftLevel = iTmp.RecipeLevel;
        box.atlas = ResourceManager.Instance.GetUI(atlas);
        // The make status is computed for one unit; SortContent groups the entries by it.
        box.MakeStatus = CraftSystem.CheckMakeStatus(iTmp.GUID, 1);
        //加入說明小圖示
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_53) == 1) {
            box.isHaveExplain = SWDApplication.instance.craftSystem.IsShowExplain(iTmp);
        } else {
            box.isHaveExplain = false;
        }
        return box;
    }

    /// <summary>
    /// 是否為焦點按鈕
    /// </summary>
    /// <param name="sw"></param>
    /// <param name="iCallback"></param>
    public override void FocuceSwitch(bool sw, Action<List<CraftUIManager.BoxContent>> iCallback) {
        if (m_BtnSprite == null) {
            SWDApplication.UniDebug("Craft_GroupButton_Item.FocuceSwitch m_BtnSprite is Null");
            return;
        }
        //設置按鈕樣式
        if (sw) {//焦點
            // Focusing rebuilds the list every time, while unfocusing only restyles the button.
            m_BtnSprite.spriteName = m_BtnSpriteName[1];
            //設置字形顏色
            m_BtnName.color = m_BtnLabelColor[1];
            //收集樣版
            CollectRecipe();
        } else {//無焦點
            m_BtnSprite.spriteName = m_BtnSpriteName[0];
            //設置字形顏色
            m_BtnName.color = m_BtnLabelColor[0];
        }
        m_BtnSprite.MakePixelPerfect();
        //傳回資料
        if (iCallback != null) {
            // Passes m_ContentList, which can be null, or a list from an earlier focus when
            // unfocused or when there was no craft table to collect from.
            iCallback.Invoke(m_ContentList);
        }
    }    

    /// <summary>
    /// 排序
    /// </summary>
    /// <param name="iContentList"></param>
    private void SortContent(List<CraftUIManager.BoxContent> iContentList) {
        // Null input leaves m_ContentList unchanged and empty input empties it; both skip
        // CollectionFinish, so m_Callback stays pending.
        if (iContentList == null) {
            return;
        }
        if (iContentList.Count == 0) {
            m_ContentList = iContentList;
            return;
        }

        //存放排序後的Content
        List<CraftUIManager.BoxContent> sortResList = new List<CraftUIManager.BoxContent>();
        //by the CraftStatus
        foreach (CraftSystem.ENUM_MakeStatus tmpStatus in Enum.GetValues(typeof(CraftSystem.ENUM_MakeStatus))) {
            List<CraftUIManager.BoxContent> tmpSortRes = new List<CraftUIManager.BoxContent>();
            tmpSortRes = SortForType(tmpStatus, iContentList);
            if (tmpSortRes.Count != 0) {
                //Save to Res.
                for (int i = 0; i < tmpSortRes.Count; i++) {
                    sortResList.Add(tmpSortRes[i]);
                }
            }
        }
        //最後結果
        m_ContentList = sortResList;
        CollectionFinish();
    }

    /// <summary>
    /// 依照狀態篩選
    /// </summary>
    /// <param name="ieType"></param>
    /// <param name="iContentList"></param>
    /// <returns></returns>
    private List<CraftUIManager.BoxContent> SortForType(CraftSystem.ENUM_MakeStatus ieType, List<CraftUIManager.BoxContent> iContentList) {
        List<CraftUIManager.BoxContent> res = new List<CraftUIManager.BoxContent>();
        // FindAll returns a new list, so sorting it leaves the input order untouched.
        res = iContentList.FindAll(_BoxObj => _BoxObj.MakeStatus == ieType);
        if (res.Count != 0) {
            //by the GUID.
            res.Sort(delegate(CraftUIManager.BoxContent x, CraftUIManager.BoxContent y) {
                // Ascending GUID within each status group; for example, GUIDs 12, 5 and 9 become
                // 5, 9, 12.
                return x.GUID.CompareTo(y.GUID);
            });
        }
        return res;
    }

    /// <summary>
    /// 收集完成刷新介面
    /// </summary>
    void CollectionFinish() {
        if (m_Callback != null) {
            if (m_ContentList == null) {
                Debug.Log("List is null");
            }
            m_Callback.Invoke(m_ContentList);
            // Cleared after the call so that a later collection does not notify the same receiver
            // again.
            m_Callback = null;
        }
    }

    /// <summary>
    /// 取得群組道具圖示與圖集
    /// </summary>
    /// <param name="ieType"></param>
    /// <param name="iGUID"></param>
    /// <param name="iAtlas"></param>
    /// <param name="iSpriteName"></param>
    /// <returns></returns>
    bool GroupItemSpriteAndAtlas(ENUM_DrawingBoxDataAwardType ieType, int iGUID,
        ref string iAtlas, ref string iSpriteName, ref string iBoxName) {
        switch (ieType) {
            case ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Clothes: {
                    // Clothes need both the clothes row and its clothes type row. The sprite name
                    // joins the clothes IconPath with the type's PositionIconName.
                    S_Clothes_Tmp _Clothes = GameDataDB.ClothesDB.GetData(iGUID);
                    if (_Clothes == null) {
                        return false;
                    }
                    S_GirlClothesType_Tmp _ClothesType = GameDataDB.GirlClothesTypeDB.GetData(_Clothes.GetGirlClothesTypeGUID());
                    if (_ClothesType == null) {
                        return false;
                    }
                    iSpriteName = _Clothes.IconPath + _ClothesType.PositionIconName;
                    iAtlas = _Clothes.IconAtlas;
                    iBoxName = _Clothes.Name;
                    break;
                }
            case ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item: {
                    S_Item_Tmp _Item = GameDataDB.ItemDB.GetData(iGUID);
                    if (_Item == null) {
                        return false;
                    }
                    iAtlas = _Item.IconAtlas;
                    iSpriteName = _Item.IconSprite;
                    iBoxName = _Item.Name;
                    break;
                }
            default:
                break;
        }
        return true;
    }

    /// <summary>
    /// Empties the list object itself before dropping the reference, so any other holder of that
    /// same list also sees it empty.
    /// </summary>
    public void Clear() {
        if (m_ContentList != null) {
            m_ContentList.Clear();
            m_ContentList = null;
        }
    }
}
