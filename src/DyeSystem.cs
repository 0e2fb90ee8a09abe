/*
 * Drives the dye screens. OpenSystem instantiates the dye UI prefab and keeps its DyeUIManager,
 * and most instance methods pass page changes, dye requests and result displays on to that manager
 * until BackToLobby drops it and resets the entry button. The static methods decide whether the
 * player can make a colour formula or dye a garment by comparing template costs with the item
 * counts the role system reports. They also decide when time-limited or event-gated recipes and
 * their explanations are shown. The first colour-formula check builds a static cache that groups
 * item GUIDs by material type, and later checks reuse it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DyeSystem
{
    //入口
    private Dye_EntryButtom m_EntryButton;
    //染色系統場景腳本控制器
    private DyeUIManager m_UIManager;
    //場景鎖
    private bool m_IsLock;
    //取得所有材料的模板編號
    private static Dictionary<int, List<int>> m_MakeMaterialDict;

    #region 染料系統
    /// <summary>
    /// 進入系統
    /// </summary>
    /// <param name="iEntryButton"></param>
    public void OpenSystem(Dye_EntryButtom iEntryButton)
    {
        // The entry button is stored first so that both the failure path below and BackToLobby can
        // reset it.
        m_EntryButton = iEntryButton;
        //讀取染色系統場景預製物
        GameObject tObject = ResourceManager.Instance.GetGameObjectPrefab("DyeUI");
        // A missing prefab logs a warning, resets the entry button and returns without touching
        // m_UIManager, so no UI is opened.
        if (tObject == null)
        { 
            SWDApplication.UniWarningDebug("Error:找不到染色系統場景預製物!");
            m_EntryButton.ResetMainButton();
            return;
        }

        //宣告及實體化場景物件
        GameObject tGameObject = UnityEngine.Object.Instantiate(tObject) as GameObject;
        //取得場景控制器            
        DyeUIManager tUIManager = tGameObject.GetComponent<DyeUIManager>();
        // The manager is stored even when GetComponent finds none, which leaves m_UIManager null;
        // OpenUI is called only when a component is present.
        m_UIManager = tUIManager;
        //呼叫場景內的OpenUI
        if (tUIManager != null)
            tUIManager.OpenUI();
    }

    //場景解鎖
    private void UnLock()
    {
        m_IsLock = false;
    }

    /// <summary>
    /// 開啟選擇配方素材清單旁的頁面
    /// </summary>
    /// <param name="iMaterialType">配方類型</param>
    /// <param name="iGroup">配方群組(基底1/中和2/添加3)</param>
    /// <param name="iCount">配方清單數量</param>
    public void OpenDyeMakeMaterialPage(ENUM_DyeMakeMaterialType iMaterialType, int iGroup, int iCount)
    {
        //取得該配方的可選清單
        if (m_UIManager != null)
            m_UIManager.DyeMakeMaterialChooseItem(iMaterialType, iGroup, iCount);
    }


    /// <summary>
    /// 開啟配方染料說明頁
    /// </summary>
    /// <param name="iData"></param>
    public void OpenExplainPaga(FormulaItemData iData)
    {
        // Like the other forwarders here except OpenDyeMakeMaterialPage, this assumes OpenSystem
        // has set m_UIManager and BackToLobby has not yet cleared it.
        m_UIManager.OpenExplainPage(iData);
    }

    /// <summary>
    /// 開啟配方的產品詳細頁
    /// </summary>
    /// <param name="iData"></param>
    public void OpenDetailPage(FormulaItemData iData)
    {
        m_UIManager.OpenDetailPage(iData);
    }

    /// <summary>
    /// 關閉詳細頁回到配方頁
    /// </summary>
    public void DetailToFormula()
    {
        m_UIManager.DetailToFormula();
    }

    /// <summary>
    /// 返回大廳
    /// </summary>
    public void BackToLobby()
    {
        // The manager reference is cleared before ReleaseUnusedMemory runs, so this class no
        // longer holds the scene controller at that point; any later forwarding call needs a fresh
        // OpenSystem.
        m_UIManager = null;
        SWDApplication.ReleaseUnusedMemory();
        m_EntryButton.ResetMainButton();
    }

    /// <summary>
    /// 開啟調色確認頁
    /// </summary>
    /// <param name="iCallback"></param>
    public void OpenCheckPage(Action iCallback)
    {
        m_UIManager.OpenDyeCheckPage(iCallback);
    }

    #region 染色系統用waitWindow開關的Handler
    /// <summary>
    /// 服飾開始染色後封包回來失敗的選項
    /// </summary>
    public void ResultPackgfailure()
    {
        m_UIManager.ResultPackgfailure();
    }

    /// <summary>
    /// 執行調色
    /// </summary>
    /// <param name="iFormulaGUID"></param>
    /// <param name="iBaseGUID"></param>
    /// <param name="iNeutralizer"></param>
    public void ExecuteDyeMake(int iFormulaGUID, int iBaseGUID, int iNeutralizer, int iCollectionGUID)
    {
        // The formula, base, neutralizer and collection GUIDs go to the manager unchanged; no cost
        // check is done here.
        m_UIManager.ExecuteDyeMake(iFormulaGUID, iBaseGUID, iNeutralizer, iCollectionGUID);
    }

    #endregion

    #region 計算所選樣板的狀態
    /// <summary>
    /// 檢驗後的狀態
    /// </summary>
    public enum ENUM_MakeStatus
    {
        //可調色
        Allow,
        //材料不足
        Shortage,
        //已調色
        Already,
    }

    /// <summary>
    /// 檢查調色樣版並回傳狀態
    /// </summary>
    /// <param name="iDyeMaker"></param>
    /// <returns></returns>
    public static ENUM_MakeStatus CheckDyeMakerStatus(S_DyeMaker_Tmp iDyeMaker, int iAmount = 1)
    {
        // The material cache is built before the null check, so GetDyeMakeStatus, and later
        // GetMaterialTmps, find m_MakeMaterialDict in place once any check has run.
        SetTempMaterialGUIDs();
        if (iDyeMaker == null)
            return ENUM_MakeStatus.Shortage;

        // Slot 2 names one specific item GUID and is checked directly, while slots 0 and 1 below
        // name material types that any one item of that type may pay. Each cost is multiplied by
        // iAmount, so a count of 2 with iAmount 3 needs 6.
        if (!CheckEnough(iDyeMaker.CostItemGUID_2, iDyeMaker.CostItemCount_2 * iAmount))
            return ENUM_MakeStatus.Shortage;


        if (GetDyeMakeStatus(iDyeMaker.CostItemGUID_0, iDyeMaker.CostItemCount_0, iAmount) == ENUM_MakeStatus.Shortage)
            return ENUM_MakeStatus.Shortage;

        if(GetDyeMakeStatus(iDyeMaker.CostItemGUID_1, iDyeMaker.CostItemCount_1, iAmount) == ENUM_MakeStatus.Shortage)
            return ENUM_MakeStatus.Shortage;


        // This check never returns Already; only the garment check uses that status.
        return ENUM_MakeStatus.Allow;
    }

    /// <summary>
    /// 取得該材料類型的調色狀態
    /// </summary>
    /// <param name="iType"></param>
    /// <param name="iCostCount"></param>
    /// <param name="iAmount"></param>
    /// <returns></returns>
    private static ENUM_MakeStatus GetDyeMakeStatus(int iType, int iCostCount, int iAmount)
    {
        // A type that is not in the cache yields Shortage.
        if (m_MakeMaterialDict.ContainsKey(iType))
        {
            int tTotal = iCostCount * iAmount;
            List<int> tCostItems = m_MakeMaterialDict[iType];
            if (tCostItems != null)
            {
                // A single item of the type must cover the whole total, because counts are not
                // summed across items and the first item with enough wins. With a total of 6,
                // holding 4 of one item and 4 of another still gives Shortage.
                for (int i = 0; i < tCostItems.Count; i++)
                {
                    //判斷數量是否足夠
                    if (CheckEnough(tCostItems[i], tTotal))
                    {
                        return ENUM_MakeStatus.Allow;
                    }
                }
            }
        }

        return ENUM_MakeStatus.Shortage;
    }
    #endregion



    #region 印染活動的command     


    /// <summary>
    /// 是否有要顯示的活動配方
    /// </summary>
    /// <param name="iTmp"></param>
    /// <returns></returns>
    public static bool IsShowDyeMakerActivityRecipe(S_DyeMaker_Tmp iTmp)
    {
        //現日期
        bool isShow = true;
        // The server day value is compared directly with RecipeStart and RecipeEnd, so both must
        // use the same integer form; both bounds are inclusive.
        int NowTime = S_Tools.GetServerDateFormatForDay();

        // All four conditions are tested and any one of them hides the recipe. A start or end of 0
        // means no bound, and an event value of -1 means no flag condition.
        if (iTmp.RecipeStart > 0 && NowTime < iTmp.RecipeStart)
            isShow = false;
        if (iTmp.RecipeEnd > 0 && NowTime > iTmp.RecipeEnd)
            isShow = false;
        // The show flag must already be set on the role, and the hide flag must not be.
        if (iTmp.RecipeShowEvent > -1 && !SWDApplication.instance.roleSystem.GetRole_EventFlag(iTmp.RecipeShowEvent))
            isShow = false;
        if (iTmp.RecipeHideEvent > -1 && SWDApplication.instance.roleSystem.GetRole_EventFlag(iTmp.RecipeHideEvent))
            isShow = false;

        return isShow;
    }

    /// <summary>
    /// 取得是否顯示活動調色法說明
    /// </summary>
    /// <param name="iTmp"></param>
    /// <returns></returns>
    public static bool IsShowDyeMakerExplain(S_DyeMaker_Tmp iTmp)
    {
        if (iTmp == null)
        {
            return false;
        }
        int NowTime = S_Tools.GetServerDateFormatForDay();
        // Returns true when any activity condition is configured, whether or not it currently
        // holds, so a recipe whose end has passed still reports an explanation.
        if (iTmp.RecipeStart > 0)
        {
            return true;
        }
        if (iTmp.RecipeEnd > 0)
        {
            return true;
        }
        if (iTmp.RecipeShowEvent > -1)
        {
            return true;
        }
        if (iTmp.RecipeHideEvent > -1)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 開啟結果頁
    /// </summary>
    /// <param name="iRewardGUID"></param>
    /// <param name="iSubGUID">遺落的物件</param>
    /// <param name="iSubCount"></param>
    public void SetDyeMaskResult(int iRewardGUID, int iRewardCount, int iSubGUID, int iSubCount)
    {
        m_UIManager.SetDyeMaskResult(iRewardGUID, iRewardCount, iSubGUID, iSubCount);
    }

    /// <summary>
    /// 執行服飾染色
    /// </summary>
    /// <param name="iClothesGUID"></param>
    public void ExecuteDyeHouse(int iClothesGUID)
    {
        m_UIManager.ExecuteDyeHouse(iClothesGUID);
    }
    #endregion

    #region 配方計算    

    /// <summary>
    /// 檢查染色樣版並回傳狀態
    /// </summary>
    /// <param name="iDyeHouse"></param>
    /// <returns></returns>
    public static ENUM_MakeStatus CheckDyeHouseStatus(S_DyeHouse_Tmp iDyeHouse, int iAmount = 1)
    {
        if (iDyeHouse == null)
            return ENUM_MakeStatus.Shortage;

        // A template with no product garment is logged and reported as Already, the same answer
        // given when the player owns the product. Because the product check comes before the
        // requirement check, an owned product gives Already even if the required garment is
        // missing.
        if (iDyeHouse.ClothesGUID == 0)
        {
            SWDApplication.UniDebug("S_DyeHouse樣版錯誤, 成品服飾編號未填, 樣板編號: "+ iDyeHouse.GUID);
            return ENUM_MakeStatus.Already;
        }
        if (SWDApplication.instance.roleSystem.CheckHaveClothes(iDyeHouse.ClothesGUID))
        {
            return ENUM_MakeStatus.Already;
        }

        // A missing required-garment number is likewise logged and reported as Already.
        if (iDyeHouse.RequestGUID == 0)
        {
            SWDApplication.UniDebug("S_DyeHouse樣版錯誤, 需求服飾編號未填, 樣板編號: " + iDyeHouse.GUID);
            return ENUM_MakeStatus.Already;
        }
        // Without the required garment the result is Shortage before any material is counted.
        if (!SWDApplication.instance.roleSystem.CheckHaveClothes(iDyeHouse.RequestGUID))
        {
            return ENUM_MakeStatus.Shortage;
        }

        List<int> tItemGUIDs = new List<int>();
        // Each non-zero material must be held at CostItemCount times iAmount on its own, and the
        // first one short returns Shortage. An empty material array gives Allow.
        for (int i = 0; i < iDyeHouse.allMaterial.Length; i++)
        {
            if (iDyeHouse.allMaterial[i].CostItemGUID == 0)
                continue;

            S_DyeHouse_Tmp.MaterialContent tMaterial = iDyeHouse.allMaterial[i];
            if (tItemGUIDs.Contains(tMaterial.CostItemGUID))
                continue;

            if (!CheckEnough(tMaterial.CostItemGUID, tMaterial.CostItemCount * iAmount))
            {
                return ENUM_MakeStatus.Shortage;
            }
        }


        return ENUM_MakeStatus.Allow;

    }

    /// <summary>
    /// 是否有要顯示的活動配方
    /// </summary>
    /// <param name="iTmp"></param>
    /// <returns></returns>
    public static bool IsShowDyeHouseActivityRecipe(S_DyeHouse_Tmp iTmp)
    {
        //檢查有沒有已經不存在的材料
        bool isShow = true;
        //現日期
        int NowTime = S_Tools.GetServerDateFormatForDay();
        // A recipe that names an item missing from the item table is hidden at once, before the
        // date and flag checks; a GUID of 0 marks an unused slot.
        for (int i = 0; i < iTmp.allMaterial.Length; i++)
        {
            if (iTmp.allMaterial[i].CostItemGUID != 0)
            {
                S_Item_Tmp tItem = GameDataDB.ItemDB.GetData(iTmp.allMaterial[i].CostItemGUID);
                if (tItem == null)
                    return false;
            }
        }
        if (iTmp.RecipeStart > 0 && NowTime < iTmp.RecipeStart)
            isShow = false;
        if (iTmp.RecipeEnd > 0 && NowTime > iTmp.RecipeEnd)
            isShow = false;
        if (iTmp.RecipeShowEvent > -1 && !SWDApplication.instance.roleSystem.GetRole_EventFlag(iTmp.RecipeShowEvent))
            isShow = false;
        if (iTmp.RecipeHideEvent > -1 && SWDApplication.instance.roleSystem.GetRole_EventFlag(iTmp.RecipeHideEvent))
            isShow = false;
        // The date and flag rules match IsShowDyeMakerActivityRecipe.
        return isShow;
    }

    /// <summary>
    /// 取得是否顯示活動調色法說明
    /// </summary>
    /// <param name="iTmp"></param>
    /// <returns></returns>
    public static bool IsShowDyeHouseExplain(S_DyeHouse_Tmp iTmp)
    {
        if (iTmp == null)
        {
            return false;
        }
        int NowTime = S_Tools.GetServerDateFormatForDay();
        // Same rule as IsShowDyeMakerExplain: any configured condition yields true.
        if (iTmp.RecipeStart > 0)
        {
            return true;
        }
        if (iTmp.RecipeEnd > 0)
        {
            return true;
        }
        if (iTmp.RecipeShowEvent > -1)
        {
            return true;
        }
        if (iTmp.RecipeHideEvent > -1)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 開啟結果頁
    /// </summary>
    /// <param name="iRewardGUID"></param>
    public void SetDyeHouseResult(int iRewardGUID)
    {
        m_UIManager.SetDyeHouseResult(iRewardGUID);
    }

    #endregion

    #endregion

    #region 輔助功能
    /// <summary>
    /// 檢查指定道具是否足夠
    /// </summary>
    /// <param name="iGUID"></param>
    /// <param name="iCostCount"></param>
    /// <returns></returns>
    private static bool CheckEnough(int iGUID, int iCostCount)
    {
        // Enough means the held count is at least the cost, so holding exactly the cost passes.
        if (SWDApplication.instance.roleSystem.GetItemCount(iGUID) < iCostCount)
            return false; //數量不夠
        return true;
    }

    /// <summary>
    /// 找到所有的Material並放到Dictionary裡
    /// </summary>
    private static void SetTempMaterialGUIDs()
    {
        // The cache is built once and kept in a static field, so every DyeSystem instance shares
        // it and it is never rebuilt. The loop walks the item table with ResetByOrder and
        // GetDataByOrder for GetDataSize steps and leaves out items whose Material is 0 or less.
        // Each type lists its item GUIDs in table order, so two items of type 3 give key 3 with
        // both GUIDs in the order they were read.
        if (m_MakeMaterialDict == null)
        {
            m_MakeMaterialDict = new Dictionary<int, List<int>>();
            int tAmount = GameDataDB.ItemDB.GetDataSize();
            GameDataDB.ItemDB.ResetByOrder();
            for (int i = 0; i < tAmount; i++)
            {
                S_Item_Tmp tItem = GameDataDB.ItemDB.GetDataByOrder();
                if (tItem.Material <= 0)
                {
                    continue;
                }

                if (!m_MakeMaterialDict.ContainsKey(tItem.Material))
                {
                    List<int> tItemTMPs = new List<int>();
                    tItemTMPs.Add(tItem.GUID);
                    m_MakeMaterialDict.Add(tItem.Material, tItemTMPs);
                }
                else
                {
                    m_MakeMaterialDict[tItem.Material].Add(tItem.GUID);
                }
            }
        }
    }

    /// <summary>
    /// 取得分群取材料的字典
    /// </summary>
    /// <param name="ieGroup"></param>
    /// <returns></returns>
    public List<int> GetMaterialTmps(int ieGroup)
    {
        // Returns the cached list itself, so a caller that changes it changes the shared cache;
        // null means the type has no items. The cache exists only after CheckDyeMakerStatus has
        // run.
        if (m_MakeMaterialDict.ContainsKey(ieGroup))
        {
            return m_MakeMaterialDict[ieGroup];
        }
        return null;
    }
    #endregion

    #region calss公用資料
    /// <summary>
    /// 染色系統的群組分類
    /// </summary>
    public enum DyeGroup
    {
        /// <summary>
        /// 染色系統的調色功能
        /// </summary>
        DyeMake,
        /// <summary>
        /// 染色系統的服飾染色功能
        /// </summary>
        DyeHouse,

        /// <summary>
        /// 最大值，防止溢位
        /// </summary>
        Max,
    }

    /// <summary>
    /// 調色公式的Class
    /// </summary>
    public class FormulaItemData : IScrollVeiwData
    {
        /// <summary>
        /// 配方種類
        /// </summary>
        public DyeGroup e_FormulaGroupType;

        /// <summary>
        /// 調色公式的編號
        /// </summary>
        public int GUID;
        /// <summary>
        /// 產品的編號
        /// </summary>
        public int ProductGUID;
        /// <summary>
        /// 有沒有調色說明
        /// </summary>
        public bool isHaveExplain;

        /// <summary>
        /// Icon的主圖路徑
        /// </summary>
        public string AtlasName;
        /// <summary>
        /// Icon的遮罩路逕
        /// </summary>
        public string SprName;
        /// <summary>
        /// 項目的名稱文字
        /// </summary>
        public string ItemName;

        /// <summary>
        /// 該公式的狀態
        /// </summary>
        public ENUM_MakeStatus e_MakeStatus;

        /// <summary>
        /// 調色公式的混色說明(打組後的數值)
        /// </summary>
        public string ExplainContent;

    }
    /// <summary>
    /// 調色材料的Class
    /// </summary>
    public class DyeMackMaterialData : IScrollVeiwData
    {

        /// <summary>
        /// 材料編號GUID
        /// </summary>
        public int GUID;

        /// <summary>
        /// 持有數量
        /// </summary>
        public int HoldCount;

        /// <summary>
        /// Icon的主圖路徑
        /// </summary>
        public string AtlasName;
        /// <summary>
        /// Icon的遮罩路逕
        /// </summary>
        public string SprName;

        /// <summary>
        /// 對人物的影響數值
        /// </summary>
        public int MaterialValue;

        /// <summary>
        /// 去除染色劑的選項，則什麼編號都不填
        /// </summary>
        public ENUM_DyeMakeMaterialType Type;
    }
    #endregion
}
