/*
 * Shows the result panel for a wheel spin, with the title, effect and value text depending on
 * whether ActivityWheelSystem is in Money or Diamond mode. Initial fills the labels.
 * OnClickConfirm fades the panel out once, and OnFinished then opens the reward UI and destroys
 * the panel's parent. If the system is missing when Initial runs, Initial goes straight to
 * OnFinished.
 */
using System;
using UnityEngine;

public class ActivityWheel_NewResult : MonoBehaviour
{
    [SerializeField]
    private UILabel m_TitleLabel;
    [SerializeField]
    private UILabel m_TypeLabel;
    [SerializeField]
    private UILabel m_ValueLabel;
    [SerializeField]
    private GameObject m_InformationObj;

    /// <summary>
    /// The first confirm click sets this flag, so repeated clicks during the fade cannot start a
    /// second fade or a second destroy.
    /// </summary>
    private bool m_IsQuiting;

    /// <summary>
    /// Holds the spin count for each mode, indexed by the numeric value of ENUM_WheelMode: index 0
    /// gives 1 and index 1 gives 10. Any other index leaves headerCounter at 0.
    /// </summary>
    private int[] m_Times = new int[] { 1, 10 };

    public void Initial(ENUM_WheelMode ieType)
    {
        m_IsQuiting = false;
        if (ActivityWheelSystem.instance == null)
        {
            // 找不到系統
            OnFinished(null);
            return;
        }

        int headerCounter = 0;

        // For example, Money with StressReliever 5 and mode index 1 gives 5 × 10 = 50, shown as
        // the sentence followed by "-50". A cost type other than Money or Diamond leaves every
        // label untouched.
        if (ActivityWheelSystem.instance.executeType == ENUM_ActivityWheelCostType.ENUM_ActivityWheelCostType_Money)
        {
            if ((int)ieType <= m_Times.Length - 1)
            {
                headerCounter = ActivityWheelSystem.ActivityTmp.StressReliever * m_Times[(int)ieType];
            }
            m_TitleLabel.text = SentenceManager.GetSystemSentence(15211);
            m_TypeLabel.text = SentenceManager.GetSystemSentence(115) + "-" + headerCounter;
            if (ActivityWheelSystem.instance != null)
            {
                m_ValueLabel.text = string.Format(SentenceManager.GetSystemSentence(15213), ActivityWheelSystem.instance.CurrentValue, SWDApplication.instance.roleSystem.GetAbility(ENUM_AbilityType.ENUM_AbilityType_Pressure));
            }
            else
            {
                m_ValueLabel.text = string.Empty;
            }
        }
        else if (ActivityWheelSystem.instance.executeType == ENUM_ActivityWheelCostType.ENUM_ActivityWheelCostType_Diamond)
        {
            // Diamond multiplies IncreaseAP by the spin count and inserts the result through a
            // format sentence. The value label takes CurrentValue and the player's iAP in place of
            // the pressure ability.
            if ((int)ieType <= m_Times.Length - 1)
            {
                headerCounter = ActivityWheelSystem.ActivityTmp.IncreaseAP * m_Times[(int)ieType];
            }
            m_TitleLabel.text = SentenceManager.GetSystemSentence(15208);
            m_TypeLabel.text = string.Format(SentenceManager.GetSystemSentence(15212), headerCounter);
            if (ActivityWheelSystem.instance != null)
            {
                m_ValueLabel.text = string.Format(SentenceManager.GetSystemSentence(15213), ActivityWheelSystem.instance.CurrentValue, SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iAP);
            }
            else
            {
                m_ValueLabel.text = string.Empty;
            }
        }
    }

    public void OpenInformation()
    {
        m_InformationObj.SetActive(true);
    }

    public void OnClickConfirm()
    {
        if (m_IsQuiting)
        {
            return;
        }

        m_IsQuiting = true;

        UIFade.FadeOutFadeIn(gameObject, null, OnFinished, null, 0f, true);
    }

    /// <summary>
    /// Destroys the parent object, not just this one, and ignores its argument.
    /// </summary>
    private void OnFinished(System.Object obj)
    {
        if (ActivityWheelSystem.instance != null)
        {
            ActivityWheelSystem.instance.OpenRewardUI();
        }
        Destroy(gameObject.transform.parent.gameObject);
    }
}
