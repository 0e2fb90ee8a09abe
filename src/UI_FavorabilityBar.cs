/*
 * Fills a favorability panel for one NPC: the level number, the level title, a "value/next" text,
 * a slider fraction and the NPC name. The level from the favorability table is capped at the NPC's
 * MaxFavorabilityLevel. The requirement for the next level is the denominator, and the value is
 * clamped to it. The private setters skip widgets that are unassigned.
 */
using UnityEngine;

public class UI_FavorabilityBar : MonoBehaviour
{
    [SerializeField]
    private UILabel m_UILabLevel;
    [SerializeField]
    private UILabel m_UILabLevelText;
    [SerializeField]
    private UILabel m_UILabFavorabilit;
    [SerializeField]
    private UISlider m_UIBar;
    [SerializeField]
    private UILabel m_UILabName;

    public void SetValue(int npcGUID)
    {
        // int.MaxValue means no cap when the NPC row is missing. In that case the name label is
        // also left unchanged.
        int iMax = int.MaxValue;
        S_NpcData_Tmp npcData = GameDataDB.NpcDataDB.GetData(npcGUID);
        if (null != npcData)
        {
            iMax = npcData.MaxFavorabilityLevel;
        }

        int iSelfValue = SWDApplication.instance.roleSystem.GetFavorabilityValue(npcGUID);
        int iLevel = S_FavorabilityLevel_Tmp.GetLevel(iSelfValue);
        // For example, a value of 350 that reaches level 4 on an NPC capped at 3 shows level 3. If
        // level 3 needs 300, the text reads 300/300 and the bar is full.
        iLevel = Mathf.Min(iMax, iLevel);
        int iMaxValue = S_FavorabilityLevel_Tmp.GetNextFavorabilityForLevel(iLevel);
        int iFavorabilit = Mathf.Min(iSelfValue, iMaxValue);

        SetLevel(iLevel);
        SetLevelText(S_FavorabilityLevel_Tmp.GetTitleForLevel(iLevel));
        SetFavorabilit(iFavorabilit + "/" + iMaxValue);
        SetBar(Mathf.Clamp01((float)iFavorabilit / (float)iMaxValue));
        if (null != npcData)
        {
            SetName(npcData.ArtsName);
        }
    }

    /// <summary>
    /// Repeats the steps of the first overload, but takes the favorability value from the caller
    /// instead of the role system. A change to one overload must be made in both.
    /// </summary>
    public void SetValue(int npcGUID, int favorability)
    {
        int iMax = int.MaxValue;
        S_NpcData_Tmp npcData = GameDataDB.NpcDataDB.GetData(npcGUID);
        if (null != npcData)
        {
            iMax = npcData.MaxFavorabilityLevel;
        }

        int iSelfValue = favorability;
        int iLevel = S_FavorabilityLevel_Tmp.GetLevel(iSelfValue);
        iLevel = Mathf.Min(iMax, iLevel);
        int iMaxValue = S_FavorabilityLevel_Tmp.GetNextFavorabilityForLevel(iLevel);
        int iFavorabilit = Mathf.Min(iSelfValue, iMaxValue);

        SetLevel(iLevel);
        SetLevelText(S_FavorabilityLevel_Tmp.GetTitleForLevel(iLevel));
        SetFavorabilit(iFavorabilit + "/" + iMaxValue);
        SetBar(Mathf.Clamp01((float)iFavorabilit / (float)iMaxValue));
        if (null != npcData)
        {
            SetName(npcData.ArtsName);
        }
    }

    public void SetActive(bool active)
    {
        // Unity's null check on a destroyed component returns false, so this call does nothing on
        // a destroyed bar instead of throwing.
        if (this != null)
        {
            gameObject.SetActive(active);
        }
    }

    private void SetLevel(int level)
    {
        if (m_UILabLevel != null)
        {
            m_UILabLevel.text = level.ToString();
        }
    }

    private void SetLevelText(string title)
    {
        if (m_UILabLevelText != null)
        {
            m_UILabLevelText.text = title;
        }
    }

    private void SetFavorabilit(string str)
    {
        if (m_UILabFavorabilit != null)
        {
            m_UILabFavorabilit.text = str;
        }
    }

    private void SetBar(float value)
    {
        if (m_UIBar != null)
        {
            m_UIBar.value = value;
        }
    }

    private void SetName(string name)
    {
        if (m_UILabName != null)
        {
            m_UILabName.text = name;
        }
    }
}
