/*
 * Drives the arena screen: it fills rank, CP, zone, remaining-battle and reset-price labels from
 * values passed in by callers, shows one panel per PVP opponent, and counts down the battle
 * cooldown each few frames against server time. Button handlers forward requests to the battle,
 * leaderboard and role systems, and some results come back through methods such as
 * OpenBattleRecordUI. The reset price is stored by SetResetLimitTimesPrice and then read by the
 * reset-button state logic and by ResetLimitTimes, so the price must be refreshed before those
 * checks. The arena avatar must be handed in through InitialArenaAvatar before the rule panel or
 * HideArenaAvatar is used.
 */
using UnityEngine;
using System;

public class Battle_ArenaManager : MonoBehaviour
{
    public UILabel rankLabel;
    public UILabel CPLabel;

    public UILabel upgradeCondition;
    public UILabel zoneLabel;

    public UILabel battleLimitLabel;
    public UILabel limitCoolDownLabel;
    public UILabel battleCoolDownLabel;

    public GameObject enemyList;
    /// <summary>
    /// Indexed by the opponent's emType value in SetPVPTargetStatus, so it needs one entry per
    /// value that type can take.
    /// </summary>
    public Battle_EnemyInfo[] enemyInfos;

    public Battle_RankUpBattle rankBattleInfo;

    public UILabel resetCost;
    public GameObject rankupButton;
    public GameObject rankupIcon;

    public UILabel battleTypeLabel;

    public GameObject resetButton;

    public GameObject recordPanel;

    public GameObject ruleDescription;
    public UILabel ruleContent;

    public GameObject frontCamera;

    public GameObject confirmPanel;

    private GameObject arenaAvatar;

    /// <summary>
    /// Battles left today, maximum minus used; ResetLimitTimes only opens the reset dialog once
    /// this has reached zero.
    /// </summary>
    private int challengeTime;
    /// <summary>
    /// Starts at 1, above the 0.8 threshold, so the first Update refreshes the cooldown label at
    /// once.
    /// </summary>
    private float battleCDTimer = 1;
    private GameObject m_RecordUI;

    private int resetLimitTimesPrice = 0;
    /// <summary>
    /// Server-time moment when the battle cooldown ends, fixed once in Start from the battle
    /// system's remaining seconds.
    /// </summary>
    private DateTime cdTime;

    void Start ()
    {
        cdTime = S_Tools.GetServerDateTime().AddSeconds(SWDApplication.instance.battleSystem.GetCountdown());
    }

    void OnEnable()
    {
        if (arenaAvatar != null)
        {
            arenaAvatar.SetActive(true);
        }
    }

    // Update is called once per frame
    void Update () 
    {
        // Adds a fixed 1/60 per frame rather than Time.deltaTime, so the 0.8 threshold is reached
        // every 48 frames whatever the real frame rate.
        battleCDTimer += 0.016666668f;
        if (battleCDTimer >= 0.8f)
        { 
            DetectBattleCoolDown();
        }
    }

    private void DetectBattleCoolDown() 
    {
        // Seconds left until cdTime, truncated toward zero; zero or less means the cooldown is
        // over.
        int totalSeconds = (int)cdTime.Subtract(S_Tools.GetServerDateTime()).TotalSeconds;

        if (totalSeconds > 0)
        {
            battleCoolDownLabel.enabled = true;
            // Pads each part to two digits, so 125 seconds gives minute 2 and second 5, shown as
            // "02:05" followed by the localized suffix.
            int minute = totalSeconds / 60;
            string minuteStr = minute.ToString();
            if (minute < 10)
            {
                minuteStr = "0" + minute.ToString();
            }

            int second = totalSeconds % 60;
            string secondStr = second.ToString();
            if (second < 10)
            {
                secondStr = "0" + second.ToString();
            }

            battleCoolDownLabel.text = minuteStr + ":" + secondStr + SentenceManager.GetSystemSentence(16011);
        }
        else
        {
            battleCoolDownLabel.enabled = false;
            // Clears the stored countdown so other readers of the battle system also see no
            // cooldown.
            SWDApplication.instance.battleSystem.SetCountdown(0);
        }

        // Restarts the frame counter so the next refresh comes 48 frames later.
        battleCDTimer = 0;
    }

    public void SetRankUpButtonEnable(bool isRankUp) 
    {
        rankupButton.GetComponent<BoxCollider>().enabled = isRankUp;
        rankupIcon.SetActive(isRankUp);
    }

    public void InitialArenaAvatar(GameObject avatar)
    {
        arenaAvatar = avatar;
    }

    public void HideArenaAvatar()
    {
        arenaAvatar.SetActive(false);
    }

    private void SetResetLimitTimesPrice(int iDailyResetCount)
    {
        // Reads reset rule 1; if it is missing, both the stored price and the cost label keep
        // their earlier values.
        S_ResetRule_Tmp resetRuleData = GameDataDB.ResetRuleDB.GetData(1);
		if( resetRuleData != null )
        {
            resetLimitTimesPrice = resetRuleData.GetResetPrice(iDailyResetCount);

            if( resetLimitTimesPrice > 0 )
            {
                // A price of 50 shows as "x50"; a zero or negative price blanks the label and
                // later keeps the reset button disabled.
                resetCost.text = "x" + resetLimitTimesPrice.ToString();
            }
            else
            { 
				resetCost.text = string.Empty;
            }
        }
    }

    public void SetPlayerStatus(int areaID, int iRank, int iCP, int iTimes, int iDailyResetCount)
    {
        // Must run first, because the button state below reads the price it stores.
        SetResetLimitTimesPrice(iDailyResetCount);

        rankLabel.text = SentenceManager.GetSystemSentence(16001) + iRank;
        CPLabel.text = SentenceManager.GetSystemSentence(16002) + iCP;
        S_Battle_Tmp data = GameDataDB.BattleDB.GetData(areaID);
        if (data != null)
        {
            zoneLabel.text = SentenceManager.GetSystemSentence(16005) + data.Name;
            if (data.Rank == 0)
            {
                upgradeCondition.text = "--";
            }
            else
                upgradeCondition.text = SentenceManager.GetSystemSentence(16004) + "1~" + data.Rank;
        }
        else
        {
            zoneLabel.text = "--";
            upgradeCondition.text = "--";
        }
        int battleTime = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iMaxBattleTimes;
        // For a maximum of 5 and 3 used, this gives 2 and the label reads "2/5".
        challengeTime = battleTime - iTimes;
        battleLimitLabel.text = SentenceManager.GetSystemSentence(16003) + challengeTime.ToString() + "/" + battleTime.ToString();
        // The reset button is usable only when no battles remain and there is a positive price to
        // pay.
        if (challengeTime > 0 || resetLimitTimesPrice <= 0)
        {
            resetButton.GetComponent<BoxCollider>().enabled = false;
            UIButton[] buttons = resetButton.GetComponentsInChildren<UIButton>();
            foreach (UIButton btn in buttons)
                btn.SetState(UIButtonColor.State.Disabled, true);
        }
        else
        {
            resetButton.GetComponent<BoxCollider>().enabled = true;
            UIButton[] buttons = resetButton.GetComponentsInChildren<UIButton>();
            foreach (UIButton btn in buttons)
                btn.SetState(UIButtonColor.State.Normal, true);
        }
    }

    public void SetRankBattleNPCStatus(int iNpcID, string areaName, int iNpcCP)
    {
        rankBattleInfo.SetNPCStaus(iNpcID, areaName, iNpcCP);
    }

    public void HideAllPVPTargetInfo()
    {
        for (int check = 0; check < enemyInfos.Length; check++)
        {
            enemyInfos[check].gameObject.SetActive(false);
        }
    }

    public void SetPVPTargetStatus(S_BattleTarget bTarget)
    {
        int avtarID = bTarget.iRoleID;

        // A role id of 0 marks an empty opponent slot; its panel keeps whatever state it had, so
        // callers hide all panels first with HideAllPVPTargetInfo.
        if (avtarID == 0)
            return;

        enemyInfos[(int)bTarget.emType].gameObject.SetActive(true);

        enemyInfos[(int)bTarget.emType].SetEnemyInfo(bTarget.iRoleID, bTarget.strRoleName, bTarget.iRank, bTarget.iPower);
        // The five salon ids are read by position: hair with its color, then eyes, mouth, blush
        // and head, so the array needs at least five entries.
        enemyInfos[(int)bTarget.emType].SetHairPartTexture(bTarget.sSalonID[0], bTarget.iHairColor);
        enemyInfos[(int)bTarget.emType].SetEyesPartTexture(bTarget.sSalonID[1]);
        enemyInfos[(int)bTarget.emType].SetMouthPartTexture(bTarget.sSalonID[2]);
        enemyInfos[(int)bTarget.emType].SetBlushPartTexture(bTarget.sSalonID[3]);
        enemyInfos[(int)bTarget.emType].SetHeadPartTexture(bTarget.sSalonID[4]);
    }

    public void RefreshLimitTimes(int iTimes, int iDailyResetCount)
    {
        SetResetLimitTimesPrice(iDailyResetCount);

        int battleTime = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iMaxBattleTimes;
        challengeTime = battleTime - iTimes;
        battleLimitLabel.text = SentenceManager.GetSystemSentence(16003) + challengeTime.ToString() + "/" + battleTime.ToString();

        // Same rule as in SetPlayerStatus; the limit cooldown label is shown only when the reset
        // button is.
        if (challengeTime > 0 || resetLimitTimesPrice <= 0)
        {
            resetButton.GetComponent<BoxCollider>().enabled = false;
            UIButton[] buttons = resetButton.GetComponentsInChildren<UIButton>();
            foreach (UIButton btn in buttons)
                btn.SetState(UIButtonColor.State.Disabled, true);
            limitCoolDownLabel.enabled = false;
        }
        else
        {
            resetButton.GetComponent<BoxCollider>().enabled = true;
            UIButton[] buttons = resetButton.GetComponentsInChildren<UIButton>();
            foreach (UIButton btn in buttons)
                btn.SetState(UIButtonColor.State.Normal, true);
            limitCoolDownLabel.enabled = true;
        }
    }
	
	public void CloseUI()
	{
		SWDApplication.instance.battleSystem.RemoveArenaUI(true);
        SWDApplication.instance.tempDataSystem.currentSystemRequest = ENUM_SystemType.ENUM_SystemType_None;
        // Clears the pending system request before loading the leisure map so nothing reopens on
        // arrival.
        SWDApplication.instance.LoadLevelWithDelay("Star_LeisureMap");
		SWDApplication.instance.soundSetting.PlayDefaultBGM();
	}

    public void ResetEnemyList()
    {
        SWDApplication.instance.battleSystem.RequestBattleOpenUI();
    }

    public void ResetLimitTimes()
    {
        // Checks run in a fixed order, each showing its own message and stopping: missing rule,
        // daily reset cap reached, no price, too few diamonds.
        S_ResetRule_Tmp resetRuleData = GameDataDB.ResetRuleDB.GetData(1);
        if (resetRuleData == null) 
        {
            SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(1011));
            return;
        }

        int dailyResetCount = SWDApplication.instance.battleSystem.GetBattleData().iDailyResetCount;

        if (dailyResetCount >= SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iMaxResetBattle)
        {
            SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(4520));
            return;
        }

        if (resetLimitTimesPrice <= 0)
        {
            SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(16065));
            return;
        }

        if (SWDApplication.instance.roleSystem.GetRole_Diamond() < resetLimitTimesPrice)
        {
            SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.BuyStoreItem_LackOfDiamond);
            return;
        }

        // Battles still left ends the request with no message.
        if (challengeTime > 0)
        {
            return;
        }

		// Only opens a confirmation window with today's reset count; the reset itself happens
		// elsewhere.
		SWDApplication.instance.ShowCheckWindow(CheckWindowType.ResetArenaCoolDown, dailyResetCount);
    }

    public void OpenLeaderBoard()
    {
		SWDApplication.instance.leaderboardSystem.AddLeaderboardUIByArena();
    }

    public void SwitchBattleUI()
    {
        // Which list is visible decides the mode: showing the rank battle panel selects qualifying
        // mode, and showing the opponent list selects challenge mode.
        if (enemyList.activeSelf)
        {
            enemyList.SetActive(false);
            rankBattleInfo.gameObject.SetActive(true);
            battleTypeLabel.text = SentenceManager.GetSystemSentence(16009);
            rankupIcon.SetActive(false);
            //add rank battle
            SWDApplication.instance.battleSystem.SetQualifyingMode();
        }
        else
        {
            enemyList.SetActive(true);
            rankBattleInfo.gameObject.SetActive(false);
            battleTypeLabel.text = SentenceManager.GetSystemSentence(16008);
            rankupIcon.SetActive(true);
            //add challenge
            SWDApplication.instance.battleSystem.SetChallengeMode();
        }
    }

    public void RequestOpenRecordUI()
    {
        SWDApplication.instance.battleSystem.RequestBattleRecord();
    }

    public void OpenBattleRecordUI(S_BattleRecord[] records)
    {
        // Copies the recordPanel template and puts the copy under the same parent.
        GameObject recordUI = UnityEngine.Object.Instantiate(recordPanel) as GameObject;
        recordUI.transform.parent = recordPanel.transform.parent;
        // Assigning transform.parent keeps world scale, so the local scale is reset to 1 to match
        // the template's layout.
        recordUI.transform.localScale = new Vector3(1, 1, 1);
        Battle_SetupRecordList recordList = recordUI.GetComponent<Battle_SetupRecordList>();
        recordList.CreateRecordList(records);
        recordUI.SetActive(true);
        // Kept so CloseBattleRecordUI can destroy this copy and leave the template in place.
        m_RecordUI = recordUI;
    }

    public void CloseBattleRecordUI()
    {
        if (m_RecordUI != null)
        {
            UnityEngine.Object.DestroyObject(m_RecordUI);
            m_RecordUI = null;
        }
    }

    public void OpenRuleDescription()
    {
        ruleContent.text = SentenceManager.GetSystemSentence(16051);
        ruleDescription.SetActive(true);
        // Hides the front camera and the avatar while the rule text is open; CloseRuleDescription
        // shows them again.
        frontCamera.SetActive(false);
        arenaAvatar.SetActive(false);
    }

    public void CloseRuleDescription()
    {
        ruleDescription.SetActive(false);
        frontCamera.SetActive(true);
        arenaAvatar.SetActive(true);
    }

    void OnClose(object obj, bool isExecute) { }
}
