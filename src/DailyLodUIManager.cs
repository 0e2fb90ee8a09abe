/*
 * Drives the daily login panel. It fills three child panels from the login-day count and the
 * reward tables: a 28-cell reward grid, a special clothes page and a today/next-day reward
 * summary. It then sequences the panels with UIFade. OpenDailyUI stores the auto flag on
 * dailyLodSystem, refreshes all panels and brings in the grid. In auto mode the chain continues
 * through callbacks: OnDailyUIFadeIn shows the special page or stamps the grid, ExitSpecialPage
 * leads to the stamp, and the stamp callback swaps in the today panel. CloseUI fades everything
 * out, and OnCloseFinished resets the panels and hands control to onMessageFinished, either
 * directly or through the reward system.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DailyLodUIManager : MonoBehaviour
{
    /// <summary>
    /// Root object brought in with the grid on open and deactivated again in OnCloseFinished.
    /// </summary>
    [SerializeField]
    private GameObject rootGO;
    /// <summary>
    /// Objects sent out when the panel opens and brought back only on a close without reward.
    /// </summary>
    [SerializeField]
    private GameObject[] disableGOs;

    /// <summary>
    /// SetAllUI skips any missing panel, but OpenDailyUI and the stamp callbacks call dailyUI
    /// without a null check, so that panel must be assigned.
    /// </summary>
    public DailyLog_DailyUI dailyUI;
    public DailyLog_SpecialUI specialUI;
    public DailyLog_TodayUI todayUI;

    #region 快速取物件
    /// <summary>
    /// Returns null instead of throwing when the panel is unassigned, so arrays built from these
    /// properties for UIFade can hold nulls.
    /// </summary>
    public GameObject dailyUIGO
    {
        get
        {
            if (this.dailyUI == null)
                return null;
            return this.dailyUI.gameObject;
        }
    }
    public GameObject specialUIGO
    {
        get
        {
            if (this.specialUI == null)
                return null;
            return this.specialUI.gameObject;
        }
    }
    public GameObject todayUIGO
    {
        get
        {
            if (this.todayUI == null)
                return null;
            return this.todayUI.gameObject;
        }
    }
    #endregion

    /// <summary>
    /// Reads activeSelf of the manager's own GameObject, so an inactive parent does not change the
    /// result.
    /// </summary>
    public bool buttonIsActive
    {
        get
        {
            return this.gameObject.activeSelf;
        }
    }

    //UI啟動時的訊息回應
    private void Awake()
    {
        // Requires SWDApplication.instance to be set before this Awake runs; from then on the
        // system holds this manager as uiManager.
        SWDApplication.instance.dailyLodSystem.uiManager = this;
    }

    /// <summary>
    /// Walks every quest in the player's quest dictionary and returns true on the first one whose
    /// iDBFID is 100; null entries are skipped and a null dictionary gives false.
    /// </summary>
    private bool CheckQuset()
    {
        Dictionary<int, S_QuestData> sQuestData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData;
        if (sQuestData == null)
            return false;

        foreach (S_QuestData data in sQuestData.Values)
        {
            if (data == null)
                continue;

            if (data.iDBFID == 100)
                return true;
        }

        return false;
    }

    public void CheckCanvassing()
    {
    }

    private void SetAllUI()
    {
        // currDays is the login-day count mapped through the system's recycle rule; currMonth
        // numbers each 28-day block from 1, e.g. day 28 gives 27 / 28 + 1 = 1 and day 29 gives 28
        // / 28 + 1 = 2.
        int currDays = SWDApplication.instance.dailyLodSystem.GetLoginRewardRecycleDays(SWDApplication.instance.roleSystem.GetRole_LoginDays());
        int currMonth = (currDays - 1) / 28 + 1;
        // Evaluated once here and gates the whole special-page block below.
        bool hasSpecial = HasSpecial();

        #region DailyUI
        if (dailyUI != null)
        {
            // Items and marks are built by delayed coroutines in DailyLog_DailyUI, so they appear
            // shortly after this method returns, while the month label is set at once.
            ItemData[] datas = GetSprNames();
            dailyUI.SetItemsUI(datas);
            dailyUI.SetMarksUI(currDays);
            dailyUI.SetMonthUI(currMonth);
        }
        #endregion

        #region SpecialUI
        if (specialUI != null && hasSpecial)
        {
            specialUI.SetMonthUI(currMonth);
            specialUI.SetCurrDayUI(currDays);

            // Countdown, name, ability lines, power and icon all depend on specialInfor; without
            // it the special page gets only its month and day.
            if (SWDApplication.instance.dailyLodSystem.specialInfor != null)
            {
                specialUI.SetCountdownUI(SWDApplication.instance.dailyLodSystem.specialInfor.countdown);

                S_Clothes_Tmp clothesTmp = GameDataDB.ClothesDB.GetData(SWDApplication.instance.dailyLodSystem.specialInfor.guid);
                if (clothesTmp != null)
                {
                    specialUI.SetNameUI(clothesTmp.Name);

                    // Each of the four ability slots becomes its display word; SetValueUIs blanks
                    // any slot whose word is null or empty.
                    string aw1 = S_Ability.GetAbilityWord(clothesTmp.AbilityType1);
                    string aw2 = S_Ability.GetAbilityWord(clothesTmp.AbilityType2);
                    string aw3 = S_Ability.GetAbilityWord(clothesTmp.AbilityType3);
                    string aw4 = S_Ability.GetAbilityWord(clothesTmp.AbilityType4);
                    specialUI.SetValueUIs(aw1, clothesTmp.AbilityValue1, aw2, clothesTmp.AbilityValue2, aw3, clothesTmp.AbilityValue3, aw4, clothesTmp.AbilityValue4);

                    int power = GetPower(clothesTmp);
                    specialUI.SetPowerUI(power);

                    // The icon is matched by substring: the first atlas sprite whose name contains
                    // IconPath wins, and if none matches an empty sprite name is still sent along
                    // with the atlas.
                    UIAtlas atlas = ResourceManager.Instance.GetUI(clothesTmp.IconAtlas);
                    if (atlas != null)
                    {
                        string sprName = string.Empty;
                        BetterList<string> sprs = null;
                        if (atlas != null)
                            sprs = atlas.GetListOfSprites();
                        if (sprs != null)
                        {
                            for (int i = 0; i < sprs.size; i++)
                            {
                                if (sprs[i].Contains(clothesTmp.IconPath))
                                {
                                    sprName = sprs[i];
                                    break;
                                }
                            }
                        }
                        specialUI.SetItemICON(sprName, atlas);
                    }
                }
            }
        }
        #endregion

        #region TodayUI
        if (todayUI != null)
        {
            // Today's reward shows one icon and name, picked by the first positive field in the
            // order clothes, diamond, AP, exp, item, money; a template with none of them turns the
            // group on without touching icon or name.
            S_Reward_Tmp reward = RewardManager.GetLoginRewardTmp(currDays);
            if (reward != null)
            {
                todayUI.TodaySwitch(true);
                if (reward.ClothesGUID > 0)
                {
                    todayUI.SetGetItemICON("Icon_Clothes");

                    S_Clothes_Tmp ClothesTmp = GameDataDB.ClothesDB.GetData(reward.ClothesGUID);
                    if (ClothesTmp != null)
                        todayUI.SetGetItemName(ClothesTmp.Name);
                    else
                        todayUI.SetGetItemName(string.Empty);
                }
                else if (reward.Diamond > 0)
                {
                    todayUI.SetGetItemICON("Icon_Gem");
                    // Currency-style rewards pass their amount so the label gets an " X n" suffix;
                    // clothes and items pass no count and show only the name.
                    todayUI.SetGetItemName(SentenceManager.GetSystemSentence(5), reward.Diamond);
                }
                else if (reward.AP > 0)
                {
                    todayUI.SetGetItemICON("Icon_Energy");
                    todayUI.SetGetItemName(SentenceManager.GetSystemSentence(6), reward.AP);
                }
                else if (reward.Exp > 0)
                {
                    todayUI.SetGetItemICON("Icon_Exp");
                    string sw = S_Savvy.GetSavvyWord(reward.ExpType);
                    todayUI.SetGetItemName(sw + SentenceManager.GetSystemSentence(7), reward.Exp);
                }
                else if (reward.ItemGUID > 0)
                {
                    todayUI.SetGetItemICON("Icon_Materials");
                    // A missing item template falls back to a fixed system sentence rather than an
                    // empty name.
                    S_Item_Tmp itemTmp = GameDataDB.ItemDB.GetData(reward.ItemGUID);
                    if (itemTmp != null)
                        todayUI.SetGetItemName(itemTmp.Name);
                    else
                        todayUI.SetGetItemName(SentenceManager.GetSystemSentence(36304));
                }
                else if (reward.Money > 0)
                {
                    todayUI.SetGetItemICON("Icon_Money");
                    todayUI.SetGetItemName(SentenceManager.GetSystemSentence(4), reward.Money);
                }
            }
            else
            {
                todayUI.TodaySwitch(false);
            }

            // The next-day reward adds one to the login days before the recycle mapping, so it
            // wraps the same way as today's day.
            int nextCurrDays = SWDApplication.instance.dailyLodSystem.GetLoginRewardRecycleDays(SWDApplication.instance.roleSystem.GetRole_LoginDays() + 1);
            reward = RewardManager.GetLoginRewardTmp(nextCurrDays);
            // The next-day order differs from today's: money is tested right after clothes, ahead
            // of diamond, AP, exp and item.
            if (reward != null)
            {
                todayUI.NextSwitch(true);
                if (reward.ClothesGUID > 0)
                {
                    todayUI.SetNextItemICON("Icon_Clothes");

                    S_Clothes_Tmp clothesTmp = GameDataDB.ClothesDB.GetData(reward.ClothesGUID);
                    if (clothesTmp != null)
                        todayUI.SetNextItemName(clothesTmp.Name);
                    else
                        todayUI.SetNextItemName(string.Empty);
                }
                else if (reward.Money > 0)
                {
                    todayUI.SetNextItemICON("Icon_Money");
                    todayUI.SetNextItemName(SentenceManager.GetSystemSentence(4), reward.Money);
                }
                else if (reward.Diamond > 0)
                {
                    todayUI.SetNextItemICON("Icon_Gem");
                    todayUI.SetNextItemName(SentenceManager.GetSystemSentence(5), reward.Diamond);
                }
                else if (reward.AP > 0)
                {
                    todayUI.SetNextItemICON("Icon_Energy");
                    todayUI.SetNextItemName(SentenceManager.GetSystemSentence(6), reward.AP);
                }
                else if (reward.Exp > 0)
                {
                    todayUI.SetNextItemICON("Icon_Exp");
                    string sw = S_Savvy.GetSavvyWord(reward.ExpType);
                    todayUI.SetNextItemName(sw + SentenceManager.GetSystemSentence(7), reward.Exp);
                }
                else if (reward.ItemGUID > 0)
                {
                    todayUI.SetNextItemICON("Icon_Materials");
                    S_Item_Tmp itemTmp = GameDataDB.ItemDB.GetData(reward.ItemGUID);
                    if (itemTmp != null)
                        todayUI.SetNextItemName(itemTmp.Name);
                    else
                        todayUI.SetNextItemName(SentenceManager.GetSystemSentence(36304));
                }
            }
            else
            {
                todayUI.NextSwitch(false);
            }
        }
        #endregion
    }

    /// <summary>
    /// Returns 0 for a null template, for a wear position outside 0 to 18, or when no upgrade row
    /// exists; otherwise it returns the ENUM_QualityType_0 value of the upgrade row keyed by wear
    /// position.
    /// </summary>
    private int GetPower(S_Clothes_Tmp clothesTmp)
    {
        if (clothesTmp == null)
            return 0;

        int pos = (int)clothesTmp.WearPosition;
        if (pos < 0 || pos > 18)
            return 0;

        S_Upgrade_Tmp upTmp = GameDataDB.UpgradeDB.GetData((int)clothesTmp.WearPosition);
        if (upTmp == null)
            return 0;
        return upTmp.GetQualityValue(ENUM_QualityType.ENUM_QualityType_0);
    }

    //自動開啟特殊版面
    public void AutoEnableUI()
    {
        // Auto opens hide the return button and, after the grid fades in, move on by themselves to
        // the special page or the stamp.
        OpenDailyUI(true);
    }

    //純開啟每日打卡版面
    public void OnClickOpenUI()
    {
        OpenDailyUI(false);
    }

    public void OpenDailyUI(bool isAuto)
    {
        // isAuto is stored on the shared system before SetAllUI because DailyLog_DailyUI reads it
        // while placing marks, to hide the last mark for the stamp.
        SWDApplication.instance.dailyLodSystem.isAuto = isAuto;

        SetAllUI();
        // Manual opens show the return button; auto opens hide it and depend on OnDailyUIFadeIn to
        // continue the flow.
        dailyUI.ReturnButtonSwitch(!SWDApplication.instance.dailyLodSystem.isAuto);
        dailyUI.OnClickSwitch(!isAuto);
        // Passes disableGOs as the outgoing set and the root plus the grid as the incoming set to
        // UIFade, with OnDailyUIFadeIn as the callback.
        UIFade.FadeOutFadeIn(disableGOs, new GameObject[] { rootGO, dailyUIGO }, OnDailyUIFadeIn);
    }

    private void OnDailyUIFadeIn(object obj)
    {
        // Only auto opens continue here. With a special offer the special page is shown and the
        // stamp waits for ExitSpecialPage; without one the grid stamps at once.
        if (SWDApplication.instance.dailyLodSystem.isAuto)
        {
            if (HasSpecial())
                UIFade.FadeInFadeOut(specialUIGO);
            else
                dailyUI.Stamp(OnStampFinished);
        }
    }

    private bool HasSpecial()
    {
        // Calls GetSpecialInfor each time instead of caching the result, so SetAllUI and
        // OnDailyUIFadeIn each query it separately.
        return SWDApplication.instance.dailyLodSystem.GetSpecialInfor();
    }

    //離開特殊版面
    public void ExitSpecialPage()
    {
        // Uses OnSpecialUIFadeOut as the callback, which is what starts the stamp on the
        // special-page path.
        UIFade.FadeInFadeOut(null, specialUIGO, OnSpecialUIFadeOut);
    }

    private void OnSpecialUIFadeOut(object obj)
    {
        dailyUI.Stamp(OnStampFinished);
    }

    private void OnStampFinished(object obj)
    {
        // Runs after the stamp animation and its pause, and swaps the grid for the today panel.
        UIFade.FadeOutFadeIn(dailyUIGO, todayUIGO);
    }

    public void CloseUI(bool isOpenReward)
    {
        // Without reward the hidden disableGOs are brought back; with reward nothing is restored
        // here. isOpenReward travels to UIFade as the callback object and is read back in
        // OnCloseFinished.
        if (isOpenReward == false)
            UIFade.FadeOutFadeIn(new GameObject[] { dailyUIGO, specialUIGO, todayUIGO }, disableGOs, OnCloseFinished, isOpenReward);
        else if (isOpenReward == true)
            UIFade.FadeOutFadeIn(new GameObject[] { dailyUIGO, specialUIGO, todayUIGO }, null, OnCloseFinished, isOpenReward);
    }

    private void OnCloseFinished(object obj)
    {
        // Resets for the next open: the root is hidden while the grid is left active, ready for
        // OpenDailyUI to bring it in again.
        if (rootGO != null)
            rootGO.SetActive(false);
        if (dailyUIGO != null)
            dailyUIGO.SetActive(true);

        // obj must be the boxed bool that CloseUI passed; a null or any other type makes this cast
        // throw.
        bool isOpenReward = (bool)obj;
        if (isOpenReward == false)
        {
            if (SWDApplication.instance.dailyLodSystem.onMessageFinished != null)
                SWDApplication.instance.dailyLodSystem.onMessageFinished(null);
        }
        else if (isOpenReward == true)
        {
            // With reward, onMessageFinished is handed to the reward system instead of being
            // invoked here.
            SWDApplication.instance.rewardSystem.OpenSystemUI(SWDApplication.instance.dailyLodSystem.onMessageFinished);
        }

        SWDApplication.ReleaseUnusedMemory();
    }

    /// <summary>
    /// Builds exactly 28 entries for the 28-day block containing the current day, e.g. day 30 gives
    /// start 29 / 28 * 28 + 1 = 29 and end 56. Each entry takes the first match in the order
    /// clothes, diamond, item with a positive count, money, AP, exp. A day with no template keeps a
    /// null sprite name and the default GUID and type.
    /// </summary>
    public ItemData[] GetSprNames()
    {
        List<ItemData> sprNames = new List<ItemData>();

        int currDays = SWDApplication.instance.dailyLodSystem.GetLoginRewardRecycleDays(SWDApplication.instance.roleSystem.GetRole_LoginDays());
        int startIndex = (currDays - 1) / 28 * 28 + 1;
        int endIndex = startIndex + 28 - 1;
        for (int i = startIndex; i <= endIndex; i++)
        {
            ItemData item = new ItemData();
            S_Reward_Tmp reward = RewardManager.GetLoginRewardTmp(i);
            if (reward != null)
            {
                if (reward.ClothesGUID > 0)
                {
                    item.GUID = reward.ClothesGUID;
                    item.type = ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Clothes;
                    item.sprName = "Icon_Clothes";
                }
                else if (reward.Diamond > 0)
                {
                    // Diamond, money and AP get the fixed GUIDs -1, -2 and -3 instead of a table
                    // ID; the exp branch sets only the sprite and leaves GUID at 0.
                    item.GUID = -1;
                    item.type = ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item;
                    item.sprName = "Icon_Gem";
                }
                else if (reward.ItemGUID > 0 && reward.ItemCount > 0)
                {
                    item.GUID = reward.ItemGUID;
                    item.type = ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item;
                    item.sprName = "Icon_Materials";
                }
                else if (reward.Money > 0)
                {
                    item.GUID = -2;
                    item.type = ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item;
                    item.sprName = "Icon_Money";
                }
                else if (reward.AP > 0)
                {
                    item.GUID = -3;
                    item.type = ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item;
                    item.sprName = "Icon_Energy";
                }
                else if (reward.Exp > 0)
                {
                    item.sprName = "Icon_Exp";
                }
                else
                {
                    item.sprName = string.Empty;
                }
            }
            sprNames.Add(item);
        }
        return sprNames.ToArray();
    }

    /// <summary>
    /// One grid cell: the sprite name for the icon, plus the GUID and award type that
    /// DailyLog_DailyUI passes to ItemExplainButton.SetData.
    /// </summary>
    public class ItemData
    {
        public string sprName;
        public int GUID;
        public ENUM_DrawingBoxDataAwardType type;
    }
}
