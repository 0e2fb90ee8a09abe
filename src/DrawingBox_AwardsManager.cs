/*
 * Builds the row of award cells for one drawing box and shows the details of the selected award.
 * SetAwards scans every DrawingBoxData record in table order and keeps the GUIDs whose
 * DrawingBoxGUID matches the requested box. It sorts them and hands them to CraeteBoxs, which
 * destroys the old cells, clears the details and clones the prefab once per award. After that the
 * first cell is selected. Selecting a cell, by click or automatically, runs OnClickAwardsBox. It
 * fills the icon, level and name, then either the item note or the four clothing ability lines,
 * and moves the highlight. m_AllBoxs is rebuilt on every SetAwards call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 所有獎項管理
/// </summary>
public class DrawingBox_AwardsManager : MonoBehaviour
{
    /// <summary>
    /// 道具的預製物
    /// </summary>
    [SerializeField]
    private DrawingBox_AwardsBox m_BoxPrefab;
    /// <summary>
    /// 明細的圖示ICON
    /// </summary>
    [SerializeField]
    private UISprite m_UISprICONDetail;
    /// <summary>
    /// Detail label for the level requirement; it is left blank when the level is 0.
    /// </summary>
    [SerializeField]
    private UILabel m_UILabLevelDetail;
    /// <summary>
    /// 明細的道具名稱
    /// </summary>
    [SerializeField]
    private UILabel m_UILabNameDetail;
    /// <summary>
    /// Detail label for the item description; it is never filled while the ability lines are.
    /// </summary>
    [SerializeField]
    private UILabel m_UILabRemarkDetail;
    /// <summary>
    /// Ability name labels, paired by index with m_UILabValues. Both arrays need at least four
    /// entries or attribute filling and clearing are skipped.
    /// </summary>
    [SerializeField]
    private UILabel[] m_UILabStrings;
    [SerializeField]
    private UILabel[] m_UILabValues;
    /// <summary>
    /// 所有創建的 Box 物件
    /// </summary>
    private List<DrawingBox_AwardsBox> m_AllBoxs;

    /// <summary>
    /// Scroll view holding the cells; it is reset after the row is rebuilt.
    /// </summary>
    [SerializeField]
    private UIScrollView m_UISclVi;

    /// <summary>
    /// 設置抽獎箱的獎項
    /// </summary>
    public void SetAwards(int GUID)
    {
        // The record count is read first so the ordered cursor below is advanced exactly once per
        // record.
        int size = GameDataDB.DrawingBoxDataDB.GetDataSize();
        // ResetByOrder rewinds the table's sequential cursor; without it GetDataByOrder would
        // continue from wherever an earlier scan stopped.
        GameDataDB.DrawingBoxDataDB.ResetByOrder();
        List<int> allAwards = new List<int>();
        for (int i = 0; i < size; i++)
        {
            S_DrawingBoxData_Tmp data = GameDataDB.DrawingBoxDataDB.GetDataByOrder();
            if (data == null)
            {
                continue;
            }
            if (data.DrawingBoxGUID != GUID)
            {
                continue;
            }
            allAwards.Add(data.GUID);
        }
        // An ascending sort makes cells appear in record-GUID order, whatever the table's
        // iteration order is.
        allAwards.Sort();
        CraeteBoxs(allAwards);
    }
    /// <summary>
    /// 創建所有獎項框
    /// </summary>
    private void CraeteBoxs(List<int> awardGUIDs)
    {
        // Old cells and details are cleared before any check, so a null list or a missing prefab
        // leaves an empty panel rather than a stale one.
        ClearBoxs();
        ClearDetail();
        if (awardGUIDs == null)
        {
            return;
        }
        if (m_BoxPrefab == null)
        {
            SWDApplication.UniWarningDebug("Warning:創建所有獎項介面失敗，未設置獎項預製物參照實例!");
            return;
        }
        m_AllBoxs = new List<DrawingBox_AwardsBox>();
        for (int i = 0; i < awardGUIDs.Count; i++)
        {
            S_DrawingBoxData_Tmp data = GameDataDB.DrawingBoxDataDB.GetData(awardGUIDs[i]);
            if (data == null)
            {
                SWDApplication.UniWarningDebug("Warning:創建獎項實例失敗，找不到獎項樣版! 樣版編號:" + awardGUIDs[i]);
                continue;
            }
            // Records whose FirstAward is 0 get no cell.
            if (data.FirstAward == 0)
            {
                continue;
            }
            DrawingBox_AwardsBox box = Instantiate(m_BoxPrefab) as DrawingBox_AwardsBox;
            // The clone is placed beside the template, and its scale is reset to one after the
            // reparenting.
            box.transform.parent = m_BoxPrefab.transform.parent;
            box.transform.localScale = Vector3.one;
            // The offset uses the index into awardGUIDs, not the number of cells created. The
            // third GUID (i = 2) sits 228 units right of the prefab, and a skipped record leaves a
            // 114-unit gap.
            box.transform.localPosition = m_BoxPrefab.transform.localPosition + new Vector3(114 * i, 0, 0);
            // The clone is switched on explicitly, since it inherits the prefab's active state.
            box.gameObject.SetActive(true);
            box.SetItemContent((int)data.AwardType, data.AwardGUID, data.AwardCount, OnClickAwardsBox);
            m_AllBoxs.Add(box);
        }
        if (m_AllBoxs.Count > 0)
        {
            // The first created cell is auto-selected, so the detail panel and highlight are
            // filled without a click.
            OnClickAwardsBox(m_AllBoxs[0]);
        }
        // The coroutine runs on the application object, so it still completes if this object is
        // deactivated. The 0.1-second wait lets the new cells settle before the scroll view is
        // reset.
        SWDApplication.instance.StartCoroutine(ResetPosition());
    }

    IEnumerator ResetPosition()
    {
        yield return new WaitForSeconds(0.1f);

        if (m_UISclVi != null)
        {
            m_UISclVi.ResetPosition();
        }
    }

    /// <summary>
    /// 清除所有箱子
    /// </summary>
    private void ClearBoxs()
    {
        // A null list means no cells have been built yet.
        if (m_AllBoxs == null)
        {
            return;
        }
        for (int i = 0; i < m_AllBoxs.Count; i++)
        {
            // Unity's null check also catches cells already destroyed elsewhere.
            if (m_AllBoxs[i] == null)
            {
                continue;
            }
            Destroy(m_AllBoxs[i].gameObject);
        }
        // The list is set to null rather than emptied, and CraeteBoxs allocates a fresh one.
        m_AllBoxs = null;
    }

    /// <summary>
    /// 清除明細欄位
    /// </summary>
    private void ClearDetail()
    {
        // A null atlas and empty sprite name blank the icon; level 0 blanks the level label.
        SetDetailICON(null, string.Empty);
        SetDetailLimitLevel(0);
        SetDetailName(string.Empty);
        ClearDetailRemark();
        ClearDetailAttributes();
    }
    /// <summary>
    /// 設置圖標
    /// </summary>
    private void SetDetailICON(UIAtlas atlas, string sprName)
    {
        if (m_UISprICONDetail == null)
        {
            return;
        }
        m_UISprICONDetail.atlas = atlas;
        m_UISprICONDetail.spriteName = sprName;
    }
    /// <summary>
    /// 設置限制等級
    /// </summary>
    private void SetDetailLimitLevel(int lv)
    {
        if (m_UILabLevelDetail == null)
        {
            return;
        }
        if (lv > 0)
        {
            // The label is system sentence 152 followed by the level number. Items pass 0 here, so
            // only clothes show a level.
            m_UILabLevelDetail.text = SentenceManager.GetSystemSentence(152) + lv;
        }
        else
        {
            m_UILabLevelDetail.text = string.Empty;
        }
    }
    /// <summary>
    /// 設置明細的道具名稱
    /// </summary>
    private void SetDetailName(string itemName)
    {
        if (m_UILabNameDetail == null)
        {
            return;
        }
        m_UILabNameDetail.text = itemName;
    }
    /// <summary>
    /// 設置敘述
    /// </summary>
    private void SetDetailRemark(string remark)
    {
        // The description and the ability lines are mutually exclusive: setting one clears the
        // other, and SetDetailAttributes clears the description in turn.
        ClearDetailAttributes();
        if (m_UILabRemarkDetail == null)
        {
            return;
        }
        m_UILabRemarkDetail.text = remark;
    }
    /// <summary>
    /// 清空敘述
    /// </summary>
    private void ClearDetailRemark()
    {
        if (m_UILabRemarkDetail == null)
        {
            return;
        }
        m_UILabRemarkDetail.text = string.Empty;
    }
    /// <summary>
    /// 清空屬性
    /// </summary>
    private void ClearDetailAttributes()
    {
        if (m_UILabStrings == null || m_UILabValues == null)
        {
            return;
        }
        // If either array has fewer than four labels, nothing is cleared.
        if (m_UILabStrings.Length < 4 || m_UILabValues.Length < 4)
        {
            return;
        }
        // The loop runs over the name-label count and indexes the value array with the same index.
        for (int i = 0; i < m_UILabStrings.Length; i++)
        {
            m_UILabStrings[i].text = string.Empty;
            m_UILabValues[i].text = string.Empty;
        }
    }
    /// <summary>
    /// 設置屬性
    /// </summary>
    private void SetDetailAttributes(List<ENUM_AbilityType> abilityTypes, List<int> values)
    {
        ClearDetailRemark();
        if (m_UILabStrings == null || m_UILabValues == null)
        {
            return;
        }
        if (abilityTypes == null || values == null)
        {
            return;
        }
        if (m_UILabStrings.Length < 4 || m_UILabValues.Length < 4)
        {
            return;
        }
        // Four ability entries are required. The loop then reads abilityTypes and values at each
        // label index.
        if (abilityTypes.Count < 4 || values.Count < 4)
        {
            return;
        }
        for (int i = 0; i < m_UILabStrings.Length; i++)
        {
            m_UILabStrings[i].text = S_Ability.GetAbilityWord(abilityTypes[i]);
            // A value of 5 shows "+5". Zero or negative values blank the value label while the
            // ability name is still written.
            if (values[i] > 0)
            {
                m_UILabValues[i].text = "+" + values[i];
            }
            else
            {
                m_UILabValues[i].text = string.Empty;
            }
        }
    }

    /// <summary>
    /// 被按下的事件
    /// </summary>
    private void OnClickAwardsBox(DrawingBox_AwardsBox box)
    {
        if (box == null)
        {
            return;
        }
        // Award types other than item and clothes skip the detail fill but still move the
        // highlight below.
        switch ((ENUM_DrawingBoxDataAwardType)box.awardsType)
        {
            case ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item:
                S_Item_Tmp itemTmp = GameDataDB.ItemDB.GetData(box.GUID);
                if (itemTmp == null)
                {
                    SWDApplication.UniWarningDebug("Warning:設置圖標失敗，找不到道具樣版! 樣版編號:" + box.GUID);
                    return;
                }
                SetDetailICON(ResourceManager.Instance.GetUI(itemTmp.IconAtlas), itemTmp.IconSprite);
                SetDetailLimitLevel(0);
                SetDetailName(itemTmp.Name);
                SetDetailRemark(itemTmp.Note);
                break;
            case ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Clothes:
                S_Clothes_Tmp clothesTmp = GameDataDB.ClothesDB.GetData(box.GUID);
                if (clothesTmp == null)
                {
                    SWDApplication.UniWarningDebug("Warning:設置圖標失敗，找不到服飾樣版! 樣版編號:" + box.GUID);
                    return;
                }
                S_GirlClothesType_Tmp typeTmp = GameDataDB.GirlClothesTypeDB.GetData(clothesTmp.GetGirlClothesTypeGUID());
                if (typeTmp == null)
                {
                    SWDApplication.UniWarningDebug("Warning:設置圖標失敗，找不到服飾部位樣版! 樣版編號:" + clothesTmp.GetGirlClothesTypeGUID());
                    return;
                }
                // The icon is built the same way as in DrawingBox_AwardsBox: clothes IconPath plus
                // the part's PositionIconName.
                SetDetailICON(ResourceManager.Instance.GetUI(clothesTmp.IconAtlas), clothesTmp.IconPath + typeTmp.PositionIconName);
                SetDetailLimitLevel(clothesTmp.ClothesLv);
                SetDetailName(clothesTmp.Name);
                // The four numbered ability fields are packed into parallel lists in order,
                // matching the four label pairs.
                List<ENUM_AbilityType> abilityTypes = new List<ENUM_AbilityType>();
                List<int> values = new List<int>();
                abilityTypes.Add(clothesTmp.AbilityType1);
                values.Add(clothesTmp.AbilityValue1);
                abilityTypes.Add(clothesTmp.AbilityType2);
                values.Add(clothesTmp.AbilityValue2);
                abilityTypes.Add(clothesTmp.AbilityType3);
                values.Add(clothesTmp.AbilityValue3);
                abilityTypes.Add(clothesTmp.AbilityType4);
                values.Add(clothesTmp.AbilityValue4);
                SetDetailAttributes(abilityTypes, values);
                break;
        }
        // The highlight loop needs m_AllBoxs, which CraeteBoxs creates before any cell can be
        // selected. Exactly the selected cell gets focus.
        for (int i = 0; i < m_AllBoxs.Count; i++)
        {
            if (m_AllBoxs[i] == box)
            {
                m_AllBoxs[i].SetFocus(true);
            }
            else
            {
                m_AllBoxs[i].SetFocus(false);
            }
        }
    }
}
