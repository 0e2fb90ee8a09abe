/*
 * Lays out one limited-time bonus entry. Initial fills the title and remaining-time labels, then
 * SetContent builds two texts from the template's positive bonus fields: a list of bonus words and
 * a series of formatted condition sentences. While appending, SetBounsList and SetBonusCondition
 * estimate how many lines each text wraps to, from font size, label width and character count, and
 * the list estimate pushes the condition block down. The summed line counts set the background
 * height, which GetInterval reports so a parent can stack items.
 */
using System;
using UnityEngine;

public class ActivityBonusItem : MonoBehaviour
{
    [SerializeField]
    UILabel m_TitleLabel;
    [SerializeField]
    UILabel m_TimeLabel;
    [SerializeField]
    UILabel m_BonusListLabel;
    [SerializeField]
    GameObject m_BonusConditionObj;
    [SerializeField]
    UILabel m_BonusConditionLabel;
    [SerializeField]
    UISprite m_BG;
    /// <summary>
    /// These line estimates and the separator flag accumulate during one Initial call and are reset
    /// at its start, because SetContent and its helpers only ever add to them.
    /// </summary>
    private int m_BonusListLine = 0;
    private int m_BonusConditionLine = 0;
    private bool m_IsAddLine = false;
    [SerializeField]
    Vector3 m_BonusOrgPos;
    [SerializeField]
    int m_Interval = 72;

    public void Initial(S_ActivityBonusLimited_Tmp iBonusTmp)
    {
        // The template's End_Date digits are joined with the system's EndTime string into one
        // number, which SetTime reads as yyyyMMddHHmmss; long.Parse throws if the joined text is
        // not numeric.
        long EndTime = long.Parse(iBonusTmp.End_Date.ToString() + SWDApplication.instance.bonusLimitedSystem.EndTime);
        m_TimeLabel.text = SetTime(EndTime.ToString());
        m_TitleLabel.text = iBonusTmp.Name;
        // Counters, label texts, the separator flag and the condition block's position are reset
        // before SetContent, because SetContent appends to the texts and offsets the position from
        // whatever is already there; this lets the same item be initialised again.
        m_BonusConditionLine = 0;
        m_BonusListLine = 0;
        m_BonusListLabel.text = string.Empty;
        m_BonusConditionLabel.text = string.Empty;
        m_IsAddLine = false;
        m_BonusConditionObj.transform.localPosition = m_BonusOrgPos;
        SetContent(iBonusTmp);
        // The height is the condition label's font size times all estimated lines, plus
        // m_Interval. With font size 20, 3 list lines, 4 condition lines and the default interval
        // 72, it is 20 * 7 + 72 = 212.
        m_BG.height = m_BonusConditionLabel.fontSize * (m_BonusListLine + m_BonusConditionLine) + m_Interval;
        this.gameObject.SetActive(true);
    }

    private void SetBounsList(string iString)
    {
        m_BonusListLabel.text += iString + "\n\n";
        // Every character is treated as one font size wide. Font size 20, 30 characters and width
        // 300 give 600 / 300 = 2 lines, and the increment below adds one for the trailing blank
        // line, giving 3.
        float TmpValue = (float)(m_BonusListLabel.fontSize * iString.Length) / (float)m_BonusListLabel.width;
        int LineNum = Mathf.CeilToInt(TmpValue);
        m_BonusListLine += LineNum;
        m_BonusListLine++;
        float TmpHeight = m_BonusListLabel.fontSize * m_BonusListLine;
        // The condition block moves down by the accumulated list height, 60 units in that example;
        // Initial restores the original position first, so the offset does not build up across
        // calls.
        m_BonusConditionObj.transform.localPosition += new Vector3(0, -TmpHeight, 0);
    }

    private void SetBonusCondition(string iString)
    {
        m_BonusConditionLabel.text += iString;
        // Characters accepted by S_Tools.IsSpecialEnglishNumberEChar count as half a font size
        // wide; all others count as a full one.
        int CharNum = 0, IntNum = 0;
        for (int i = 0; i < iString.Length; i++)
        {
            if (S_Tools.IsSpecialEnglishNumberEChar(iString[i]))
            {
                CharNum++;
            }
            else
            {
                IntNum++;
            }
        }
        // With font size 20, 10 full-width and 6 half-width characters give 200 + 60 = 260, which
        // rounds up to 2 lines on a label 200 wide. No newline is added here; SetContent adds the
        // separators and counts their line.
        float TmpValue = m_BonusConditionLabel.fontSize * IntNum + m_BonusConditionLabel.fontSize * 0.5f * CharNum;
        float TmpHeight = TmpValue / m_BonusConditionLabel.width;
        int LineNum = Mathf.CeilToInt(TmpHeight);
        m_BonusConditionLine += LineNum;
    }

    /// <summary>
    /// Returns the system sentences for whichever of Notice, Wage and Train are positive, in that
    /// order, joined by "、". It is empty when none are positive. The result fills the first
    /// placeholder of every condition sentence.
    /// </summary>
    private string SetType(S_ActivityBonusLimited_Tmp iBonusTmp)
    {
        string Tmp = string.Empty;
        string Condition = string.Empty;
        string TypeTmp = string.Empty;
        string Content = string.Empty;
        if (iBonusTmp.Notice > 0)
        {
            Tmp += SentenceManager.GetSystemSentence(29);
        }

        if (iBonusTmp.Wage > 0)
        {
            if (!string.IsNullOrEmpty(Tmp))
            {
                Tmp += "、";
            }
            Tmp += SentenceManager.GetSystemSentence(30);
        }
        if (iBonusTmp.Train > 0)
        {
            if (!string.IsNullOrEmpty(Tmp))
            {
                Tmp += "、";
            }
            Tmp += SentenceManager.GetSystemSentence(31);
        }
        return Tmp;
    }

    /// <summary>
    /// Each positive bonus field adds a word to the list text and a condition to the condition
    /// label, formatted with the SetType string and the field's value. Fields are checked in a
    /// fixed order, so both texts follow it.
    /// </summary>
    private void SetContent(S_ActivityBonusLimited_Tmp iBonusTmp)
    {
        if (iBonusTmp == null)
        {
            return;
        }
        string Tmp = string.Empty;
        string Condition = string.Empty;
        float BonusRatio = 0;
        int BaseBonus = 0;
        string Type = SetType(iBonusTmp);
        // The attribute branch lists the words for all four ability types, skipping any with no
        // word. Because it runs first, it only sets the separator flag.
        if (iBonusTmp.AttributeProbability > 0)
        {
            Tmp += SetAbility(iBonusTmp.AbilityType1);
            Tmp += SetAbility(iBonusTmp.AbilityType2);
            Tmp += SetAbility(iBonusTmp.AbilityType3);
            Tmp += SetAbility(iBonusTmp.AbilityType4);
            Condition = string.Format(SentenceManager.GetSystemSentence(37016), Type, iBonusTmp.AttributeProbability.ToString());
            SetBonusCondition(Condition);
            m_IsAddLine = true;
        }
        if (iBonusTmp.Exp > 0)
        {
            Tmp += SentenceManager.GetSystemSentence(7) + " ";
            // m_IsAddLine becomes true once any condition has been written, so the blank-line
            // separator and its counted line go only between conditions, never before the first.
            if (m_IsAddLine)
            {
                m_BonusConditionLabel.text += "\n\n";
                m_BonusConditionLine++;
            }
            else
            {
                m_IsAddLine = true;
            }
            Condition = string.Format(SentenceManager.GetSystemSentence(37017), Type, iBonusTmp.Exp.ToString());
            SetBonusCondition(Condition);
        }

        if (iBonusTmp.Money > 0)
        {
            Tmp += SentenceManager.GetSystemSentence(4) + " ";
            Condition = string.Format(SentenceManager.GetSystemSentence(37018), Type, iBonusTmp.Money.ToString());
            if (m_IsAddLine)
            {
                m_BonusConditionLabel.text += "\n\n";
                m_BonusConditionLine++;
            }
            else
            {
                m_IsAddLine = true;
            }
            SetBonusCondition(Condition);
        }
        if (iBonusTmp.Views > 0)
        {
            Tmp += S_Ability.GetAbilityWord(ENUM_AbilityType.ENUM_AbilityType_Views) + " ";
            Condition = string.Format(SentenceManager.GetSystemSentence(37019), Type, iBonusTmp.Views.ToString());
            if (m_IsAddLine)
            {
                m_BonusConditionLabel.text += "\n\n";
                m_BonusConditionLine++;
            }
            else
            {
                m_IsAddLine = true;
            }
            SetBonusCondition(Condition);
        }

        if (iBonusTmp.NoticeRewardProbability > 0)
        {
            Tmp += SentenceManager.GetSystemSentence(32);
            Condition = string.Format(SentenceManager.GetSystemSentence(37020), Type, iBonusTmp.NoticeRewardProbability.ToString());
            if (m_IsAddLine)
            {
                m_BonusConditionLabel.text += "\n\n";
                m_BonusConditionLine++;
            }
            else
            {
                m_IsAddLine = true;
            }
            SetBonusCondition(Condition);
        }

        // The list is measured once, after all words are joined, so it counts as a single wrapped
        // block.
        SetBounsList(Tmp);
    }

    private string SetAbility(ENUM_AbilityType ie_Type)
    {
        string Tmp = S_Ability.GetAbilityWord(ie_Type);
        if (!string.IsNullOrEmpty(Tmp))
        {
            return Tmp + " ";
        }
        return string.Empty;
    }

    private string SetTime(string iEndTime)
    {
        DateTime Now = S_Tools.GetServerDateTime();
        // iEndTime needs at least 14 characters. A field that fails to parse becomes 0, and a zero
        // month or day makes the DateTime constructor throw.
        DateTime Date = new DateTime(TimeStringToInt(iEndTime.Substring(0, 4)), TimeStringToInt(iEndTime.Substring(4, 2)), TimeStringToInt(iEndTime.Substring(6, 2)), TimeStringToInt(iEndTime.Substring(8, 2)), TimeStringToInt(iEndTime.Substring(10, 2)), TimeStringToInt(iEndTime.Substring(12, 2)));
        // A past end time gives a negative span.
        TimeSpan Ticks = new TimeSpan(Date.Ticks - Now.Ticks);
        string ReturnValue = string.Empty;
        // Only the largest positive unit picks the format. For example, 2 days 5 hours left uses
        // sentence 37023 with 2 and 5, and 40 minutes uses 37025 with 40. Less than a minute with
        // whole seconds left uses 37026, and anything without a positive whole second falls to
        // 37027.
        if (Ticks.Days > 0)
        {
            ReturnValue = string.Format(SentenceManager.GetSystemSentence(37023), Ticks.Days, Ticks.Hours);
        }
        else if (Ticks.Days <= 0 && Ticks.Hours > 0)
        {
            ReturnValue = string.Format(SentenceManager.GetSystemSentence(37024), Ticks.Hours, Ticks.Minutes);
        }
         else if (Ticks.Days <= 0 && Ticks.Hours <= 0 && Ticks.Minutes > 0)
        {
            ReturnValue = string.Format(SentenceManager.GetSystemSentence(37025), Ticks.Minutes);
        }
        else if (Ticks.Days <= 0 && Ticks.Hours <= 0 && Ticks.Minutes <= 0 && Ticks.Seconds > 0)
        {
            ReturnValue = string.Format(SentenceManager.GetSystemSentence(37026));
        }
        else
        {
            ReturnValue = SentenceManager.GetSystemSentence(37027);
        }
        return ReturnValue;
    }

    private int TimeStringToInt(string iString)
    {
        // TryParse leaves the out value at 0 when parsing fails, so bad text yields 0.
        int ReturnValue = 0;
        int.TryParse(iString, out ReturnValue);
        return ReturnValue;
    }

    /// <summary>
    /// Returns the background height set in Initial; ActivityBonusManage adds it to its running
    /// stack offset.
    /// </summary>
    public int GetInterval()
    {
        return m_BG.height;
    }

    public void SetPosition(Vector3 iPos)
    {
        this.transform.localPosition = iPos;
    }
}
