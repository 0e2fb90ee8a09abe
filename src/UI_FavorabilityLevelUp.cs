/*
 * Shows a popup for a favorability level-up. CheckFavorabilityLevelUp compares the level of a
 * previous value with the level of the player's current value for an NPC. It returns the old and
 * new levels and titles as LevelUpData, or null when the level did not rise, the current value is
 * 0, or a title is missing. OpenUI writes that data to four labels, shows the popup and keeps an
 * optional callback. CloseUI destroys the popup and then runs that callback once.
 */
using UnityEngine;

public class UI_FavorabilityLevelUp : MonoBehaviour
{
    public class LevelUpData
    {
        public string OriginalLevel;
        public string OriginalType;

        public string NextLevel;
        public string NextType;

        ~LevelUpData()
        {
            OriginalLevel = null;
            OriginalType = null;
            NextLevel = null;
            NextType = null;
        }
    }

    [SerializeField]
    private GameObject m_LevalUPObj;                // LevelUPObj
    [SerializeField]
    private UILabel m_OriginalType;
    [SerializeField]
    private UILabel m_OriginalLevel;
    [SerializeField]
    private UILabel m_NextType;
    [SerializeField]
    private UILabel m_NextLevel;


    private Callback m_Callback;

    public void OpenUI(LevelUpData iData, Callback iCallback = null)
    {
        // Null data closes the popup at once, which destroys the object and fires any callback
        // stored earlier.
        if (iData == null)
        {
            CloseUI();
            return;
        }

        m_OriginalType.text = iData.OriginalType;
        m_OriginalLevel.text = iData.OriginalLevel;
        m_NextType.text = iData.NextType;
        m_NextLevel.text = iData.NextLevel;
        m_LevalUPObj.SetActive(true);

        // A null callback keeps the callback stored by an earlier call instead of clearing it.
        if (iCallback != null)
        {
            m_Callback = iCallback;
        }
    }

    public void CloseUI()
    {
        // Destroy removes the popup object only at frame end, so the callback below still
        // runs.
        Destroy(gameObject);

        if (m_Callback != null)
        {
            m_Callback();
            // The callback is cleared after the call, so a second CloseUI does not run it again.
            m_Callback = null;
        }
    }

    static public LevelUpData CheckFavorabilityLevelUp(int iNpcID, int iLastValue)
    {
        int iSValue = SWDApplication.instance.roleSystem.GetFavorabilityValue(iNpcID);
        int iLevel = S_FavorabilityLevel_Tmp.GetLevel(iSValue);
        int iLastLevel = S_FavorabilityLevel_Tmp.GetLevel(iLastValue);

        string sOriginalType = string.Empty;
        string sNextType = string.Empty;

        // A current value of 0 returns null before any level comparison.
        if (iSValue == 0)
        {
            return null;
        }

        // For example, a last value at level 2 and a current value at level 4 yield "2" to "4"
        // with both titles. An equal or lower level returns null.
        if (iLastLevel < iLevel)
        {
            sOriginalType = S_FavorabilityLevel_Tmp.GetTitleForLevel(iLastLevel);
            sNextType = S_FavorabilityLevel_Tmp.GetTitleForLevel(iLevel);
            if (string.IsNullOrEmpty(sOriginalType))
            {
                SWDApplication.UniDebug("樣板表沒有Title");
                return null;
            }

            if (string.IsNullOrEmpty(sNextType))
            {
                SWDApplication.UniDebug("樣板表沒有Title");
                return null;
            }
        }
        else
        {
            return null;
        }

        LevelUpData iData = new LevelUpData()
        {
            OriginalLevel = iLastLevel.ToString(),
            OriginalType = sOriginalType,

            NextLevel = iLevel.ToString(),
            NextType = sNextType,
        };

        return iData;
        
    }
}
