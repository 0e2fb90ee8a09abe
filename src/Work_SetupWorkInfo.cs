/*
 * Fills a result panel after a work or notice run with the salary, the score, the notice progress
 * and one label per changed ability, then animates those labels. SetAbilityChangeValue reads the
 * selected work and notice IDs and takes one of two branches. Each branch fills statusSlots,
 * copies the ability gains, may append an experience gain, and hands off to the bonus or no-bonus
 * layout. m_Count, set there, is read later by JumpLabelEffect to choose slot backgrounds, so that
 * call should follow. ScoreStep is a coroutine that counts the score label up while the
 * added-score label counts down.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class Work_SetupWorkInfo : MonoBehaviour
{
    public UILabel workSalary;
    public UILabel workScore;
    public UILabel noticeProgress;
    public UILabel[] statusSlots;
    public UISprite[] upDownSlots;
    public UILabel[] upDetailValue;
    public bool jumpEffect;
    public UISprite[] statusSlotBGs;

   
    /// <summary>
    /// Holds -1 when no experience gain was appended; otherwise it is the length of abilityUps
    /// including the appended experience value. JumpLabelEffect compares slot indices with
    /// m_Count-1 and m_Count-2.
    /// </summary>
    private int m_Count = -1;
    [SerializeField] private GameObject m_ArrowGO = null;
    [SerializeField] private UILabel m_uiLabAddScore = null;
    [SerializeField] Color m_BonusColor;
    [SerializeField] Color m_OrColor;
    [SerializeField] GameObject[] m_BonusSprites;


    /// <summary>
    /// A positive value uses sentence 10001 and a negative value uses 10002 with the absolute
    /// value, so -30 is formatted as 30. Zero clears the label, which is how the notice branch
    /// hides the salary.
    /// </summary>
    public void SetWorkSalary(int value)
    {
        if (value > 0)
        {
            workSalary.text = string.Format(SentenceManager.GetSystemSentence(10001), value); 
        }
        else if (value < 0)
        {
            workSalary.text = string.Format(SentenceManager.GetSystemSentence(10002), Mathf.Abs(value)); 
        }
        else
        {
            workSalary.text = string.Empty;
        }
    }

    private void SetWorkScore(int value)
    {
        workScore.text = value.ToString();
    }

    private void SetNoticeProgress(int noticeID)
    {
        Debug.LogWarning("noticeID:" + noticeID);
        // ID 0 hides the progress label's parent object; the work branch relies on this.
        if (noticeID == 0)
        {
            noticeProgress.parent.gameObject.SetActive(false);
            return;
        }

        noticeProgress.parent.gameObject.SetActive(true);

        S_Notice_Tmp noticeTmp = GameDataDB.NoticeDB.GetData(noticeID);

        Debug.LogWarning("noticeTmp:" + noticeTmp + ", SWDApplication.instance.noticeSystem.gameEvaluation:" + SWDApplication.instance.noticeSystem.gameEvaluation);


        // A missing template, or an evaluation at ENUM_GameEvaluation_0, shows fixed sentence
        // 10003 instead of a count.
        if (noticeTmp == null || SWDApplication.instance.noticeSystem.gameEvaluation == ENUM_GameEvaluation.ENUM_GameEvaluation_0)
        {
            noticeProgress.text = SentenceManager.GetSystemSentence(10003);  
        }
        else
        {
            int iSuccessVal = 0; //玩家之前成功次數

            // If the player has no stored entry for this notice, the template's own TotalCount is
            // used, so the success and need values match and the completed sentence 10004 is
            // shown.
            if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sNoticeData.ContainsKey(noticeID))
            {
                iSuccessVal = SWDApplication.instance.roleSystem.m_PlayerRoleData.sNoticeData[noticeID].iTotalCount;
            }
            else
            {
                iSuccessVal = noticeTmp.TotalCount;
            }

            Debug.LogWarning("test:" + SWDApplication.instance.roleSystem.m_PlayerRoleData.sNoticeData.ContainsKey(noticeID));

            Debug.LogWarning("success:" + iSuccessVal + ", need:" + noticeTmp.TotalCount);

            // When the counts differ the label reads "success / need", e.g. 2 and 5 give "2 / 5".
            int iNeedVal = noticeTmp.TotalCount; //通知原本規定次數

            //玩家成绩已经达到完成的次数
            if (iSuccessVal == iNeedVal)
            {
                noticeProgress.text = SentenceManager.GetSystemSentence(10004); 
            }
            else
            {
                noticeProgress.text = iSuccessVal.ToString() + " / " + iNeedVal.ToString();
            }
        }
    }

    /// <summary>
    /// Clears and disables every upDetailValue label and the statusSlots label at the same index
    /// first, so statusSlots must be at least as long as upDetailValue. JumpLabelEffect later
    /// re-enables the labels that have text.
    /// </summary>
    public void SetAbilityChangeValue()
    { 
        for (int i = 0; i < upDetailValue.Length; i++)
        {
            this.upDetailValue[i].text = string.Empty;
            this.upDetailValue[i].enabled = false;

            statusSlots[i].text = string.Empty;
            statusSlots[i].enabled = false;
        }

        int selectWork = SWDApplication.instance.tempDataSystem.selectedWorkGUID;//工作ID
        int selectNotice = SWDApplication.instance.tempDataSystem.selectedNoticeGUID;//通告ID
        int FinishExpUp = SWDApplication.instance.noticeSystem.noticeExpUp;
        bool IsHasExp = false;
        // Hides and rewinds all bonus markers so that only markers reopened by the bonus layout
        // stay visible.
        BonusSprite();

        // Exactly one of work and notice must be selected. If both or neither are positive, the
        // panel stays cleared and only the log line runs.
        if (selectWork > 0 && selectNotice == 0)
        {
            //工作

            S_WageEarners_Tmp dataWorkTmp = GameDataDB.WageEarnersDB.GetData(selectWork);

            if (dataWorkTmp != null)
            {
                workSalary.text = string.Empty;

                SetWorkSalary(SWDApplication.instance.noticeSystem.salaryGet); 
                SetWorkScore(SWDApplication.instance.noticeSystem.scoreGet);
                SetNoticeProgress(0);

                List<string> writeList = dataWorkTmp.GetChangeWord();

                // The experience line is appended last, so its slot is writeList.Count-1 and that
                // index is passed as iCount. For example, two change words plus experience give
                // Count 3 and the experience value goes into slot 2.
                if(FinishExpUp> 0)
                {
                    IsHasExp = true;
                    writeList.Add(SentenceManager.GetSystemSentence(20));
                }
                if (writeList.Count == 0)
                {
                    // With no words the method returns before the layout step and the final log.
                    return;
                }
                // Writes one slot per word with no bound check, so the word list must not exceed
                // statusSlots.
                for (int i = 0; i < writeList.Count; i++)
                {
                    statusSlots[i].text = writeList[i];
                }
                

                // Copied into a new list so that appending the experience value does not change
                // noticeSystem's list.
                List<int> abilityUps = new List<int>(SWDApplication.instance.noticeSystem.workAbilityUp);
                List<ENUM_AbilityType> typeList = dataWorkTmp.GetChangeType();


                if (FinishExpUp > 0)
                { 
                    abilityUps.Add(FinishExpUp);
                }

                if (FinishExpUp > 0)
                    m_Count = abilityUps.Count;
                else
                    m_Count = -1;
                // The bonus layout is used only when BonusAbility exists and has entries.
                if (SWDApplication.instance.noticeSystem.BonusAbility == null || SWDApplication.instance.noticeSystem.BonusAbility.Count <= 0)
                {
                    NewNoBounsUISetting(abilityUps, typeList, dataWorkTmp.Maximum, FinishExpUp, writeList.Count-1, IsHasExp);
                }
                else
                {
                    NewBonusUISetting(abilityUps, typeList, dataWorkTmp.Maximum, FinishExpUp, writeList.Count-1, IsHasExp);
                }
                   
            }
        }
        else if (selectWork == 0 && selectNotice > 0)
        {
            // Mirrors the work branch, except that the salary is cleared, notice progress is shown
            // and the gains come from noticeAbilityUp.
            S_Notice_Tmp dataNoticeTmp = GameDataDB.NoticeDB.GetData(selectNotice);

            if (dataNoticeTmp != null)
            {
                SetWorkSalary(0); 
                SetWorkScore(SWDApplication.instance.noticeSystem.scoreGet);
                SetNoticeProgress(selectNotice); 

                List<string> writeList = dataNoticeTmp.GetChangeWord();

                if (FinishExpUp > 0)
                {
                    IsHasExp = true;
                    writeList.Add(SentenceManager.GetSystemSentence(20));
                }
                if (writeList.Count == 0)
                {
                    return;
                }
                for (int i = 0; i < writeList.Count; i++)
                {
                    statusSlots[i].text = writeList[i];
                } 

                List<int> abilityUps = new List<int>(SWDApplication.instance.noticeSystem.noticeAbilityUp);
                List<ENUM_AbilityType> typeList = dataNoticeTmp.GetChangeType();
                if (FinishExpUp > 0)
                { 
                    abilityUps.Add(FinishExpUp);
                }
                if (FinishExpUp > 0)
                    m_Count = abilityUps.Count;
                else
                    m_Count = -1;
                if (SWDApplication.instance.noticeSystem.BonusAbility == null || SWDApplication.instance.noticeSystem.BonusAbility.Count <= 0)
                {
                    NewNoBounsUISetting(abilityUps, typeList, dataNoticeTmp.Maximum, FinishExpUp, writeList.Count - 1, IsHasExp);
                }
                else
                {
                    NewBonusUISetting(abilityUps, typeList, dataNoticeTmp.Maximum, FinishExpUp, writeList.Count - 1, IsHasExp);
                }
            }
        }

        UnityEngine.Debug.LogWarning("SetAbilityChangeValue : selectWork = " + selectWork + " selectNotice = " + selectNotice);
    }
    /// <summary>
    /// 無加成顯示
    /// </summary>
    /// <param name="abilityUps"></param>
    /// <param name="changeTypeList"></param>
    /// <param name="maximum" > 上限數值 </param>
    /// <param name="iExp" >完成額外數值 </param>
    /// <param name="iCount" >第幾個顯示</param>
    /// <param name="iIsHasExp" >是否有額外數值</param>
    private void NewNoBounsUISetting(List<int> abilityUps, List<ENUM_AbilityType> changeTypeList, int maximum, int iExp, int iCount, bool iIsHasExp)
    {
        // Slot i shows the change for changeTypeList[i], but the value is read from abilityUps by
        // the ability's enum value, not by slot. For example, a type with value 3 in slot 0 shows
        // abilityUps[3]. Empty and Max types leave their slot blank. Non-negative gains get a "+"
        // prefix unless the ability is capped, in which case sentence 10211 replaces the number.
        for (int i = 0; i < changeTypeList.Count; i++)
        {
            if (i >= this.upDetailValue.Length)
            {
                break;
            }

            if (changeTypeList[i] == ENUM_AbilityType.ENUM_AbilityType_Empty || changeTypeList[i] == ENUM_AbilityType.ENUM_AbilityType_Max)
                continue;

            int iAbility = (int)changeTypeList[i];

            if (abilityUps[iAbility] >= 0)
            {

                upDetailValue[i].text = "+" + abilityUps[iAbility].ToString();
                if (i < changeTypeList.Count)
                {
                    if (CheckMaxAbility(changeTypeList[i], maximum))
                    {
                        upDetailValue[i].text = SentenceManager.GetSystemSentence(10211);
                    }
                }
            }
            else
            {
                upDetailValue[i].text = abilityUps[iAbility].ToString();
            }
        }

        // The experience value overwrites whatever the loop put in slot iCount and is coloured
        // m_OrColor.
        if (iIsHasExp)
        {
            if (iCount <= this.upDetailValue.Length - 1)
            {
                this.upDetailValue[iCount].text = "+" + iExp;
                this.upDetailValue[iCount].color = m_OrColor;
            }
        }
            
    }

    /// <summary>
    /// Each marker must carry a UITweener, since its result is used without a null check.
    /// </summary>
    private void BonusSprite()
    {
        if (m_BonusSprites != null)
        {
            for (int i = 0; i < m_BonusSprites.Length; i++)
            {
                m_BonusSprites[i].SetActive(false);
                UITweener ui = m_BonusSprites[i].GetComponent<UITweener>();
                ui.ResetToBeginning();
            }
        }
    }

    private void OpenBonus( int iIndex)
    {
        // Fades in the marker at the given slot only if the index is in range and the marker
        // exists.
        if(iIndex <= m_BonusSprites.Length-1 && m_BonusSprites[iIndex]!=null)
        {
            UIFade.FadeInFadeOut(m_BonusSprites[iIndex], null, null, null, true);
        }
        
    }
 
    /// <summary>
    /// Same slot mapping as the no-bonus layout, but adds BonusAbility at the type's index to the
    /// gain; e.g. gain 5 plus bonus 2 shows "+7". A capped ability shows sentence 10211 in
    /// m_OrColor. A positive bonus opens the slot's marker and uses m_BonusColor. Negative totals
    /// and zero bonuses use m_OrColor. Types past the end of abilityUps are skipped.
    /// </summary>
    private void NewBonusUISetting(List<int> abilityUps, List<ENUM_AbilityType> changeTypeList, int Maximum, int iExp, int iCount, bool iIsHasExp)
    {
        for (int i = 0; i < changeTypeList.Count; i++)
        {
            if (i >= this.upDetailValue.Length)
            {
                break;
            }

            if (changeTypeList[i] == ENUM_AbilityType.ENUM_AbilityType_Empty || changeTypeList[i] == ENUM_AbilityType.ENUM_AbilityType_Max)
                continue;

            int iAbility = (int)changeTypeList[i];

            if (iAbility < abilityUps.Count)
            {
                int iAddScore = BonusUISetting(iAbility);
                int iScore = abilityUps[iAbility] + iAddScore;
                if (iScore >= 0)
                {
                    
                    upDetailValue[i].text = "+" + iScore.ToString(); 

                    if (CheckMaxAbility(changeTypeList[i], Maximum))
                    {
                        upDetailValue[i].text = SentenceManager.GetSystemSentence(10211);
                        upDetailValue[i].color = m_OrColor;
                    }
                    else if (iAddScore > 0)
                    {
                        OpenBonus(i);
                        upDetailValue[i].color = m_BonusColor;
                    }
                    else
                    {
                        upDetailValue[i].color = m_OrColor;
                    }
                }
                else
                {
                    upDetailValue[i].text = iScore.ToString();
                    upDetailValue[i].color = m_OrColor;
                }
            }
        }

        if (iIsHasExp)
        {
            if (iCount <= this.upDetailValue.Length - 1)
            {
                // The shown experience is the notice bonus plus the base gain, e.g. bonus 10 and
                // base 5 show "+15"; the marker opens only when the bonus is positive.
                int iExpValue = SWDApplication.instance.noticeSystem.NoticeExpUpBonus + iExp;
                this.upDetailValue[iCount].text = "+" + iExpValue;
                if (SWDApplication.instance.noticeSystem.NoticeExpUpBonus > 0)
                {
                    OpenBonus(iCount);
                    upDetailValue[iCount].color = m_BonusColor;
                }
                else
                {
                    upDetailValue[iCount].color = m_OrColor;
                }
            }
        }
    }

    /// <summary>
    /// Returns 0 for an index past the end of a non-empty list. It is only called from the bonus
    /// layout, which runs only when the list has entries.
    /// </summary>
    private int BonusUISetting(int iIndex)
    {
        if (SWDApplication.instance.noticeSystem.BonusAbility.Count > 0)
        {
            if (iIndex > SWDApplication.instance.noticeSystem.BonusAbility.Count - 1)
                return 0;
        }

        return SWDApplication.instance.noticeSystem.BonusAbility[iIndex];
    }
    

    /// <summary>
    /// Pressure and Views are never treated as capped. Other abilities are capped once the current
    /// value reaches the player's maximum or the template maximum, and a limit of 0 turns that
    /// check off. For example, an ability of 100 with a player maximum of 100 returns true.
    /// </summary>
    private bool CheckMaxAbility(ENUM_AbilityType type, int maxLimit)
    {
        if(type ==  ENUM_AbilityType.ENUM_AbilityType_Pressure || type == ENUM_AbilityType.ENUM_AbilityType_Views)
        {
            return false;
        }

        int playerMax = SWDApplication.instance.roleSystem.GetMaxAbility(type);
        if (SWDApplication.instance.roleSystem.GetAbility(type) >= playerMax && playerMax != 0)
        {
            return true;
        }

         

        if (SWDApplication.instance.roleSystem.GetAbility(type) >= maxLimit && maxLimit != 0)
            return true;

        return false;
    }

    public void SetChangedStatus(int index, string text)
    {
        if (index < statusSlots.Length)
        {
            // The text must hold "label,spriteName"; without a comma strs[1] does not exist.
            string[] strs = text.Split(',');

            statusSlots[index].text = strs[0];
            upDownSlots[index].enabled = true;
            upDownSlots[index].spriteName = strs[1];
        }
    }

    /// <summary>
    /// Clears the salary, the slot texts and the up/down sprites but leaves upDetailValue and the
    /// score untouched.
    /// </summary>
    public void ResetWorkInfo()
    {
        workSalary.text = string.Empty;

        for (int i = 0; i < statusSlots.Length; i++)
        {
            statusSlots[i].text = string.Empty;
        }

        for (int i = 0; i < upDownSlots.Length; i++)
        {
            upDownSlots[i].enabled = false;
            upDownSlots[i].spriteName = string.Empty;
        }
    }

    /// <summary>
    /// Empty slots are deactivated; filled slots with a TweenScale replay a 0.2 s scale after a 0.3
    /// s delay. Slot m_Count-1 gets one background sprite, slot m_Count-2 another and the rest a
    /// third; with m_Count at -1 no index matches, so every slot gets the third. upDetailValue is
    /// indexed alongside, so it must be as long as statusSlots.
    /// </summary>
    public void JumpLabelEffect()
    {
        for (int i = 0; i < statusSlots.Length; i++)
        {
            if (string.IsNullOrEmpty(statusSlots[i].text))
            {
                statusSlots[i].gameObject.SetActive(false);
            }
            else
            {
                TweenScale s = statusSlots[i].gameObject.GetComponent<TweenScale>();
                if (s != null)
                {
                    statusSlots[i].gameObject.SetActive(true);
                    statusSlots[i].enabled = true;
                    s.ResetToBeginning();
                    s.duration = 0.2f;
                    s.delay = 0.3f;
                    s.PlayForward();

                    if(i == m_Count-1)
                    {
                        statusSlotBGs[i].spriteName = "T_G001";
                    }
                    else if (i == m_Count - 2)
                    {
                        statusSlotBGs[i].spriteName = "T_R001";
                    }
                    else
                    {
                        statusSlotBGs[i].spriteName = "T_B001";
                    }
                        

                }

                TweenScale s2 = upDetailValue[i].gameObject.GetComponent<TweenScale>();
                if (s2 != null)
                {
                    upDetailValue[i].enabled = true;
                    s2.ResetToBeginning();
                    s2.duration = 0.2f;
                    s2.delay = 0.3f;
                    s2.PlayForward();
                }
            }
        }
    }

    /// <summary>
    /// Three 0.35 s pauses separate the arrow, the full added score and the count. Each frame
    /// advances the shown score by the rounded-up fraction of the gap and clamps it at dest. For
    /// example, 100 to 200 over 1 s at 0.016 s frames adds ceil(1.6)=2 per frame. Rounding up can
    /// reach dest before t reaches 1.
    /// </summary>
    public IEnumerator ScoreStep(int init, int dest, float duration)
    {
        yield return new WaitForSeconds(0.35f);

        CreateArrow();
        yield return new WaitForSeconds(0.35f);

        SetAddScore(dest - init);
        yield return new WaitForSeconds(0.35f);

        // Keeps the divisor at least 0.1 s, so a zero duration cannot divide by zero.
        duration = Mathf.Max(duration, 0.1f);

        float t = 0f;

        int show = init;
        while (t < 1f)
        {
            t += Time.deltaTime / duration;

            show += Mathf.CeilToInt((dest - init) * (Time.deltaTime / duration));
            show = Mathf.Min(show, dest);
            SetAddScore(dest - show);

            if (workScore != null)
            {
                workScore.text = show.ToString();
            }
            yield return 0;
        }

        // Writes dest once more so the label ends exactly on the target.
        if (workScore != null)
        {
            workScore.text = dest.ToString();
        }
    }

    private void CreateArrow()
    {
        if (m_ArrowGO == null)
        {
            return;
        }

        // Each call clones the arrow template under the same parent and activates the clone, so
        // every ScoreStep run adds another arrow object.
        GameObject newGO = Instantiate(m_ArrowGO) as GameObject;

        newGO.transform.parent = m_ArrowGO.transform.parent;
        newGO.transform.localScale = Vector3.one;
        newGO.SetActive(true);

    }

    private void SetAddScore(int score)
    {
        if (m_uiLabAddScore != null)
        {
            m_uiLabAddScore.text = "+" + score;
        }
    }

    void OnDisable()
    {
        // Clears the added score so a value left from the last run is not shown when the panel is
        // next enabled.
        if (m_uiLabAddScore != null)
        {
            m_uiLabAddScore.text = string.Empty;
        }
    }
}
