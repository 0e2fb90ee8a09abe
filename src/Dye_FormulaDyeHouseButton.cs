/*
 * Builds the clothes-dyeing recipe list from DyeHouseDB. Each record is read in order and skipped
 * if it is null, hidden by the activity-recipe check or already made. Otherwise it becomes a
 * FormulaItemData with the clothes icon, status, explain flag and explain text. Records for which
 * GroupItemSpriteAndAtlas returns false are dropped. The collected list goes to SortContent, and
 * the method returns m_ContentList, which it cleared at the start.
 */
using UnityEngine;
using System.Collections.Generic;
using FormulaItemData = DyeSystem.FormulaItemData;
using DyeGroup = DyeSystem.DyeGroup;

public class Dye_FormulaDyeHouseButton : IDye_FormulaButton
{
    public Dye_FormulaDyeHouseButton()
    {
        //讀取服裝染色
        e_Type = DyeGroup.DyeHouse;
    }

    //蒐集資料
    public override List<DyeSystem.FormulaItemData> CollectDataList()
    {
        //先清空
        m_ContentList.Clear();
        List<DyeSystem.FormulaItemData> tmp = new List<DyeSystem.FormulaItemData>();

        int resultSize = GameDataDB.DyeHouseDB.GetDataSize();

        // Resets the read cursor so GetDataByOrder walks from the first record; the loop reads
        // exactly GetDataSize records.
        GameDataDB.DyeHouseDB.ResetByOrder();//索引从0开始
        S_DyeHouse_Tmp resultdata = null;

        //製作所資料      
        for (int i = 0; i < resultSize; i++)
        {
            resultdata = GameDataDB.DyeHouseDB.GetDataByOrder();
            if (resultdata == null)
            {
                continue;
            }
            //活動物3.0
            if (!DyeSystem.IsShowDyeHouseActivityRecipe(resultdata))
            {
                continue;
            }
            //忽略製作過的
            if (DyeSystem.CheckDyeHouseStatus(resultdata, 1) == DyeSystem.ENUM_MakeStatus.Already)
            {
                continue;
            }

            FormulaItemData data = new FormulaItemData();
            //讀取道具照片
            if (GroupItemSpriteAndAtlas
                (ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Clothes, resultdata.ClothesGUID,
                ref data.AtlasName,
                ref data.SprName,
                ref data.ItemName))
            {
                //GUID參照
                data.e_FormulaGroupType = e_Type;
                data.GUID = resultdata.GUID;
                data.ProductGUID = resultdata.ClothesGUID;
                data.e_MakeStatus = DyeSystem.CheckDyeHouseStatus(resultdata, 1);
                data.isHaveExplain = DyeSystem.IsShowDyeHouseExplain(resultdata);
                data.ExplainContent = GetExplainList(resultdata);

                tmp.Add(data);
            }
        }
        //等級排序
        SortContent(tmp);
        // Returns m_ContentList rather than tmp; its content is whatever SortContent leaves there.
        return m_ContentList;
    }

    //取得說明內容, 有空都要做
    private string GetExplainList(S_DyeHouse_Tmp iTmp)
    {
        // Joins up to four parts with commas: a start-date part, an end-date part, and parts
        // naming the show and hide events. For example, with only RecipeStart set and
        // RecipeShowEvent found, it gives two parts, which the explain page shows as two labels.
        // With no parts it stays empty, and the explain page then does not open.
        string explain = string.Empty;
        // Dates count only when they are above 0; event IDs count when they are above -1 and the
        // event exists in EventDB.
        if (iTmp.RecipeStart > 0)
        {
            explain = SentenceManager.GetSystemSentence(176) + S_Tools.DateToString(iTmp.RecipeStart);
        }
        if (iTmp.RecipeEnd > 0)
        {
            if (!string.IsNullOrEmpty(explain))
            {
                explain += ",";
            }
            //配方公開 
            explain += SentenceManager.GetSystemSentence(177) + S_Tools.DateToString(iTmp.RecipeEnd);
        }
        if (iTmp.RecipeShowEvent > -1)
        {
            S_Event_Tmp showEvent = GameDataDB.EventDB.GetData(iTmp.RecipeShowEvent);
            if (showEvent != null)
            {
                if (!string.IsNullOrEmpty(explain))
                {
                    explain += ",";
                }
                explain += SentenceManager.GetSystemSentence(178) + showEvent.Name;
            }
        }
        if (iTmp.RecipeHideEvent > -1)
        {
            S_Event_Tmp hideEvent = GameDataDB.EventDB.GetData(iTmp.RecipeHideEvent);
            if (hideEvent != null)
            {
                if (!string.IsNullOrEmpty(explain))
                {
                    explain += ",";
                }
                explain += SentenceManager.GetSystemSentence(179) + hideEvent.Name;
            }
        }
        return explain;
    }
}
