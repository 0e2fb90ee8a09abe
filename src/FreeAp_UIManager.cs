/*
 * Panel for claiming free AP. On Start it reads every ProvideAPDB period, sorts them by begin hour
 * and writes them into the format of sentence 21003. The claim collider is enabled only when the
 * reward system allows it. A click sends the ProvideAP request, and OnGetSuccess turns the
 * collider off and refreshes the type 5 activity notice.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FreeAp_UIManager : MonoBehaviour
{
    [SerializeField]
    private UnityEngine.Collider m_CderButton;
    [SerializeField]
    private UILabel m_UILabTimeTip;

    public static FreeAp_UIManager instance { get; private set; }

    /// <summary>
    /// One claim window, given as begin and end hours.
    /// </summary>
    private struct Period
    {
        public int BeginHour;
        public int EndHour;
    }

    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        SetTimeTip();
    }


    /// <summary>
    /// 設定可領取體力的時間區段
    /// </summary>
    private void SetTimeTip()
    {
        if (m_UILabTimeTip == null)
        {
            return;
        }

        List<Period> iPeriods = new List<Period>();

        // The order cursor is reset before GetDataByOrder is read.
        GameDataDB.ProvideAPDB.ResetByOrder();
        int iNum = GameDataDB.ProvideAPDB.GetDataSize();
        for (int i = 0; i < iNum; i++)
        {
            S_ProvideAP_Tmp iTemp = GameDataDB.ProvideAPDB.GetDataByOrder();
            if (iTemp == null)
            {
                // A null entry stops the method, leaving the label text unchanged.
                return;
            }

            Period iPeriod = new Period
            {
                BeginHour = iTemp.BeginHour,
                EndHour = iTemp.EndHour
            };
            iPeriods.Add(iPeriod);
        }

        // Sorted by begin hour so the windows appear in time order.
        iPeriods.Sort((x, y) => x.BeginHour.CompareTo(y.BeginHour));
        string iFormat = SentenceManager.GetSystemSentence(21003);

        List<object> iContents = new List<object>();
        for (int i = 0; i < iPeriods.Count; i++)
        {
            int iBeginHour = iPeriods[i].BeginHour;
            // Each period adds two zero-padded arguments; periods 12-14 and 18-20 give
            // "12","14","18","20" for {0} to {3}. The format needs no more placeholders than there
            // are arguments, or string.Format throws.
            iContents.Add(iBeginHour.ToString("00"));
            int iEndHour = iPeriods[i].EndHour;
            iContents.Add(iEndHour.ToString("00"));
        }
        iFormat = string.Format(iFormat, iContents.ToArray());

        m_UILabTimeTip.text = iFormat;
    }

    /// <summary>
    /// 點擊取得AP
    /// </summary>
    public void OnClickGetAp()
    {
        JsonSlot_Reward.ProvideAP();
    }

    public void OpenUI()
    {
        // Activates the parent, so the panel root is this object's parent.
        base.gameObject.transform.parent.gameObject.SetActive(true);
    }

    private void OnEnable()
    {
        if (m_CderButton != null)
        {
            // Checked again each time the panel is enabled.
            m_CderButton.enabled = SWDApplication.instance.rewardSystem.DisplayButtonByProvideAP();
        }
    }

    public void OnGetSuccess()
    {
        if (m_CderButton != null)
        {
            m_CderButton.enabled = false;
            m_CderButton.gameObject.SetActive(false);
            m_CderButton.gameObject.SetActive(true);
            // The notice is refreshed only when a collider is assigned.
            SWDApplication.instance.activitySystem.IsOpenNotify(ENUM_ActivityType.ENUM_ActivityType_5, null);
        }
    }
}
