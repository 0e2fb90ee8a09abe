/*
 * Coordinates the dye screen's pages: recipe list, detail, check, explain, material picker,
 * animation and result. A single m_IsBtnLock flag blocks overlapping actions, and each path that
 * sets it hands UnLock to the page it opens, so the lock clears only when that page calls back. A
 * dye request goes out through JsonSlot_Dye, and its result returns through SetDyeMaskResult or
 * SetDyeHouseResult. These prepare the result page, close the detail page, play the animation and
 * then show the result. ResultBackFormula returns to the recipe list, and wherever m_TmpData is
 * null the DyeMake group is used instead.
 */
using UnityEngine;
using System.Collections.Generic;
using FormulaItemData = DyeSystem.FormulaItemData;
using DyeGroup = DyeSystem.DyeGroup;
using DyeMackMaterialData = DyeSystem.DyeMackMaterialData;

public class DyeUIManager : MonoBehaviour {
    //不鎖背景
    private bool m_IsBtnLock = false;
    [SerializeField]
    private string m_AtlasName = "Craft";
    
    //配方選擇頁
    [SerializeField]
    private Dye_FormulaManage m_FormulaManage = null;
    //明細頁
    [SerializeField]
    private Dye_DetailManager m_DetailManage = null;
    //說明頁
    [SerializeField]
    private DyeChekPageManage m_CheckManage = null;
    //色彩搭配彈跳
    [SerializeField]
    private Dye_ExplainPage m_ExplainPage = null;
    //結果頁
    [SerializeField]
    private Dye_DyeResultPage m_DyeResultPage = null;
    //動畫頁
    [SerializeField]
    private AnimationUIManager m_AnimationManage = null;
    //指定色彩
    private Dye_DyeMakeMaterialPage m_MakeMaterialPage = null;
    //暫存換頁時的上一個配方資料
    private FormulaItemData m_TmpData = null;
    private void Awake() 
    {
        // Done in Awake, before any page is opened, with the atlas name set in m_AtlasName.
        S_Tools.AtlasReplaceHandler(transform, m_AtlasName);   
    }
    #region 色彩搭配
    //開啟色彩搭配說明
    public void OpenExplainPage(FormulaItemData iData)
    {
        // Skipped when the explain page is already showing, so a second tap does not rebuild it;
        // this path neither checks nor sets m_IsBtnLock past the guard.
        if (m_ExplainPage != null && !m_ExplainPage.gameObject.activeSelf)
        {
            m_ExplainPage.Initial(iData);
        }
    }
    //解開背景鎖
    private void UnLock()
    {
        m_IsBtnLock = false;        
    }
    #endregion
    #region 配方點擊
    //開啟UI
    public void OpenUI()
    {
        if (m_IsBtnLock)
        {
            return;
        }
        m_IsBtnLock = true;
        //開啟配方選擇頁
        m_FormulaManage.OpenUI(UnLock, DyeGroup.DyeMake);
    }
    #endregion
    #region BackToLobby
    //回大廳
    public void BackToLobby()
    {
        if (m_IsBtnLock)
        {
            return;
        }
        // The lock is not set here; once the recipe page has faded out, FadeOutFinish tears down
        // this screen.
        UIFade.FadeInFadeOut(null, m_FormulaManage.gameObject,FadeOutFinish, null);
    }
    /// <summary>
    /// 註銷UI
    /// </summary>
    /// <param name="iObj"></param>
    public void FadeOutFinish(object iObj)
    {
        // Unity delays Destroy until the end of the frame, so the lobby call below still runs.
        Destroy(gameObject);
        SWDApplication.instance.dyeSystem.BackToLobby();
    }
    #endregion
    #region 配方明細
    //開啟配方明細
    public void OpenDetailPage(FormulaItemData iData)
    {
        if (iData == null)
        {
            return;
        }
        if (m_IsBtnLock)
        {
            return;
        }
        // Kept so the later back, dye and result paths know which recipe group to return to.
        m_TmpData = iData;
        m_IsBtnLock = true;
        
        // Fades the recipe page out while the detail page opens; the detail page releases the lock
        // through UnLock.
        UIFade.FadeInFadeOut(null, m_FormulaManage.gameObject,null, null);
        if (m_DetailManage != null)
        {
            m_DetailManage.OpenDetailPage(m_TmpData, UnLock);
        } 
    }
    //景明細頁回配方頁
    private void DetailBackFormula()
    {
        // Callback for the detail page's CloseUI. It hides that page and reopens the recipe list
        // on the saved group, and the list releases the lock through UnLock.
        m_DetailManage.gameObject.SetActive(false);
        if (m_TmpData == null)
        {
            m_FormulaManage.OpenUI(UnLock, DyeGroup.DyeMake);
        }
        else
        {
            m_FormulaManage.OpenUI(UnLock, m_TmpData.e_FormulaGroupType);
        }
    }
    //明細頁回配方頁
    public void DetailToFormula()
    {
        if (m_IsBtnLock)
        {
            return;
        }
        m_IsBtnLock = true;
        if (m_TmpData == null)
        {
            m_DetailManage.CloseUI(DyeGroup.DyeMake, DetailBackFormula);
        }
        else
        {
            m_DetailManage.CloseUI(m_TmpData.e_FormulaGroupType, DetailBackFormula);
        }
    }
    //合成失敗
    public void ResultPackgfailure()
    {
        // Unlike DetailToFormula, this neither checks nor sets the lock, so it still runs while a
        // dye request holds it.
        if (m_TmpData == null)
        {
            m_DetailManage.CloseUI(DyeGroup.DyeMake, DetailBackFormula);
        }
        else
        {
            m_DetailManage.CloseUI(m_TmpData.e_FormulaGroupType, DetailBackFormula);
        }
    }
    #endregion
    #region 染料製作
    //選擇添加
    private void SelectDyeMakeAddMaterail(DyeMackMaterialData iData)
    {
        if (m_DetailManage != null)
        {
            m_DetailManage.SelectDyeMakeAddMaterail(iData);
        }        
    }
    //打開可選列表
    public void DyeMakeMaterialChooseItem(ENUM_DyeMakeMaterialType iMaterialType,int iGroup,int iCostCount)
    {
        //上鎖
        if (m_IsBtnLock)
        {
            return;
        }
        m_IsBtnLock = true;
        List<DyeSystem.DyeMackMaterialData> MaterialList = new List<DyeSystem.DyeMackMaterialData>();
        // A null list means the group has no candidate items; the player sees sentence 1144 and
        // the lock is freed at once.
        List<int> itemTmps = SWDApplication.instance.dyeSystem.GetMaterialTmps(iGroup);
        if (itemTmps == null)
        {
            //沒有相關道具
            SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(1144));
            UnLock();
            return;
        }
        for (int i = 0; i < itemTmps.Count; i++)
        {
            S_Item_Tmp tmp = GameDataDB.ItemDB.GetData(itemTmps[i]);
            if (tmp == null)
            {
                continue;
            }
            // Keeps only items whose Material matches the group and that are held at least
            // iCostCount times. For example, with iCostCount 3, an item held twice is skipped. The
            // HoldCount <= 0 check also drops unheld items when iCostCount is 0.
            if (tmp.Material != iGroup)
            {
                continue;
            }
            int HoldCount = SWDApplication.instance.roleSystem.GetItemCount(tmp.GUID);
            if (HoldCount <= 0)
            {
                continue;
            }
            if (HoldCount < iCostCount)
            {
                continue;
            }
            DyeSystem.DyeMackMaterialData data = new DyeSystem.DyeMackMaterialData();
            data.GUID = tmp.GUID;
            data.HoldCount = HoldCount;
            data.Type = iMaterialType;
            data.MaterialValue = tmp.MaterialValue;
            data.AtlasName = tmp.IconAtlas;
            data.SprName = tmp.IconSprite;
            MaterialList.Add(data);
        }
        // The picker opens only if at least one item passed the filters; otherwise the same
        // message is shown as for a null list.
        if (MaterialList != null && MaterialList.Count != 0)
        {
            //有道具才會開啟
            OpenDyeMakeMaterialPage(MaterialList, iCostCount);
        }
        else
        {
            //沒有相關道具
            SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(1144));
            UnLock();
        }
    }
    
    //開啟染料配色頁
    private void OpenDyeMakeMaterialPage(List<DyeSystem.DyeMackMaterialData> iDatas, int iCount)
    {
        // Created from the DyeMakeMaterialPage prefab on first use and reused afterwards; the page
        // gets UnLock so it can release the lock.
        if (m_MakeMaterialPage == null)
        {
            GameObject tmp = InstnceUI("DyeMakeMaterialPage");
            m_MakeMaterialPage = tmp.GetComponent<Dye_DyeMakeMaterialPage>();
            m_MakeMaterialPage.OpenUI(iDatas, iCount, OnMaterialSelect, UnLock);
        }
        else
        {
            m_MakeMaterialPage.OpenUI(iDatas, iCount, OnMaterialSelect, UnLock);
        }
    }
    //點擊選擇置入
    private void OnMaterialSelect(DyeSystem.DyeMackMaterialData iData)
    {        
        // Ignored until the lock taken in DyeMakeMaterialChooseItem has been cleared through
        // UnLock.
        if (m_IsBtnLock)
        {
            return;
        }
        SelectDyeMakeAddMaterail(iData);
    }
    #endregion
    //服裝染料製作
    public void DetailToOpenAnimation()
    {
        // Closes the detail page, and once it has closed, OpenAnimationPage starts the animation.
        if (m_TmpData == null)
        {
            m_DetailManage.CloseUI(DyeGroup.DyeMake, OpenAnimationPage);
        }
        else
        {
            m_DetailManage.CloseUI(m_TmpData.e_FormulaGroupType, OpenAnimationPage);
        }
    }

    #region 染料製作
    //發送染料製作
    public void ExecuteDyeMake(int iFormulaGUID, int iBaseGUID, int iNeutralizer, int iCollectionGUID)
    {
        if (m_IsBtnLock)
        {
            return;
        }
        m_IsBtnLock = true;
        
        // The lock stays set until the result arrives and the result page or the recipe list is
        // given UnLock.
        JsonSlot_Dye.DyeMake(iFormulaGUID,iBaseGUID,iNeutralizer,iCollectionGUID);
    }
    //結果頁回主畫面
    public void ResultBackFormula()
    {
        // Set without checking: leaving the result page forces the lock on until the recipe list
        // opens and calls UnLock.
        m_IsBtnLock = true;
        if (m_AnimationManage.gameObject.activeSelf)
        {
            // Closes the animation page first if it is still active, so it is not left over the
            // recipe list.
            m_AnimationManage.CloseUI(null);
        }
        m_DyeResultPage.CloseUI(ResultToFormula);
    }

    //結果頁回主畫面
    private void ResultToFormula()
    {
        if (m_TmpData == null)
        {
            m_FormulaManage.OpenUI(UnLock, DyeGroup.DyeMake);
        }
        else
        {
            m_FormulaManage.OpenUI(UnLock, m_TmpData.e_FormulaGroupType);
        }
    }
    #endregion

    #region 服裝染料
    //是染製染料
    public void SetDyeMaskResult(int iRewardGUID, int iRewardCount, int iSubGUID, int iSubCount)
    {
        // Without a result page, the flow goes straight back to the recipe list.
        if (m_DyeResultPage == null)
        {
            DetailBackFormula();
            return;
        }
        // Order matters: the result page is prepared before the animation starts, and the
        // animation's finish callback OpenResultOpen then shows it.
        m_DyeResultPage.InitialMakeUI(iRewardGUID, iRewardCount, iSubGUID, iSubCount, UnLock);
        DetailToOpenAnimation();
    }
    #endregion

    #region 服裝染色
    //發送染色
    public void ExecuteDyeHouse(int iClothesGUID)
    {
        if (m_IsBtnLock)
        {
            return;
        }
        m_IsBtnLock = true;
        JsonSlot_Dye.DyeHouse(iClothesGUID);
    }
    //服裝染色結果
    public void SetDyeHouseResult(int iRewardGUID)
    {
        if (m_DyeResultPage == null)
        {
            DetailBackFormula();
            return;
        }
        // Same order as the dye-making result: prepare the result page, then close the detail page
        // and play the animation.
        m_DyeResultPage.InitialHouseUI(iRewardGUID, UnLock);
        DetailToOpenAnimation();
    }
    #endregion
    #region 結果頁
    //打開結果開關
    public void OpenResultOpen()
    {
        //打開當前整式方式
        m_DyeResultPage.OpenResultUI();
    }
    #endregion
    #region 說明
    //打開說明
    public void OpenDyeCheckPage(System.Action iCallback)
    {
        if (m_IsBtnLock)
        {
            return;
        }
        m_IsBtnLock = true;
        if (m_CheckManage != null)
        {
            m_CheckManage.OpenCheckPage(m_TmpData, UnLock, iCallback);
        }
    }
    #endregion
    #region 動畫
    //打開動畫頁
    public void OpenAnimationPage()
    {
        // OpenResultOpen runs when the animation timer expires and shows the result page prepared
        // earlier.
        m_AnimationManage.OpenUI(OpenResultOpen, m_TmpData);
    }    
    //關閉動畫頁
    public void AnimationCloses()
    {
        m_AnimationManage.CloseUI(null);
    }
    #endregion
    #region InstnceUI
    /// <summary>
    /// 實例化景的UI
    /// </summary>
    /// <returns></returns>
    protected GameObject InstnceUI(string iName)
    {
        //讀出製作設計物
        GameObject prefab = ResourceManager.Instance.GetGameObjectPrefab(iName);
        // If the prefab is missing, the lock is freed and null is returned.
        if (prefab == null)
        {
            //沒有預設物的錯誤表示
            SWDApplication.UniWarningDebug("Error: 找不到" + iName + "景預製物!");
            UnLock();
            return null;
        }
        //把設計物實作物生成
        GameObject obj = Instantiate(prefab) as GameObject;

        // The new object is parented under this screen, with its local position reset to zero and
        // its scale to one.
        obj.transform.parent = transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        return obj;
    }
    #endregion
}
