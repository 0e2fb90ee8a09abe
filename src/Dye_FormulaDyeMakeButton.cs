/*
 * Builds the dye-making recipe list from DyeMakerDB in the same way as the clothes-dyeing button,
 * but with the product item's icon and the item award type. It keeps recipes of every status,
 * including ones already made. The collected list goes through SortContent, and m_ContentList is
 * returned.
 */
using UnityEngine;
using System.Collections.Generic;
using FormulaItemData = DyeSystem.FormulaItemData;
using DyeGroup = DyeSystem.DyeGroup;

public class Dye_FormulaDyeMakeButton : IDye_FormulaButton
{
    public Dye_FormulaDyeMakeButton()
    {
        //讀取染料製作
        e_Type = DyeGroup.DyeMake;
    }

    //搜尋資料庫是否NPC正確
    public override List<DyeSystem.FormulaItemData> CollectDataList()
    {
        //先清空
        m_ContentList.Clear();
        List<DyeSystem.FormulaItemData> tmp = new List<DyeSystem.FormulaItemData>();
                
        int resultSize = GameDataDB.DyeMakerDB.GetDataSize();
                
        // Resets the read cursor so GetDataByOrder starts at the first of the GetDataSize records.
        GameDataDB.DyeMakerDB.ResetByOrder();//索引从0开始
        S_DyeMaker_Tmp resultdata = null;

        //製作所資料      
        for (int i = 0; i < resultSize; i++)
        {
            resultdata = GameDataDB.DyeMakerDB.GetDataByOrder();
            if(resultdata == null)
            {
                continue;
            }
            //活動物3.0
            if (!DyeSystem.IsShowDyeMakerActivityRecipe(resultdata))
            {
                continue;
            }

            FormulaItemData data = new FormulaItemData();
            //讀取道具照片
            if (GroupItemSpriteAndAtlas
                (ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item, resultdata.ProductItemGUID,
                ref data.AtlasName,
                ref data.SprName,
                ref data.ItemName))
            {
                //GUID參照
                data.e_FormulaGroupType = e_Type;
                data.GUID = resultdata.GUID;
                data.ProductGUID = resultdata.ProductItemGUID;
                data.e_MakeStatus = DyeSystem.CheckDyeMakerStatus(resultdata, 1);
                data.isHaveExplain = DyeSystem.IsShowDyeMakerExplain(resultdata);
                data.ExplainContent = GetExplainList(resultdata);

                tmp.Add(data);
            }
        }
        //等級排序
        SortContent(tmp);
        // Returns m_ContentList, not tmp; its content comes from SortContent.
        return m_ContentList;
    }
    //取得說明內容, 有空都要做
    private string GetExplainList(S_DyeMaker_Tmp iTmp)
    {
        // Same comma-joined text as the clothes version: start and end dates when above 0, and
        // show and hide event names when the ID is above -1 and the event exists.
        string explain = string.Empty;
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
