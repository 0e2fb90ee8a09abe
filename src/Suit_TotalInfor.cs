/*
 * Shows the combined ability bonuses from every unlocked suit and fades its panels in or out.
 * ShowSwitch sets a target alpha of 0 or 1, and Update moves all panels toward it at one unit per
 * second. SetInformation rewinds the suit table, walks every record and adds the four ability
 * values of each suit whose reward flag is set. It then writes one label per ability type, showing
 * "---" for a total of zero or less.
 */
using UnityEngine;

public class Suit_TotalInfor : MonoBehaviour
{
    [SerializeField]
    private UIPanel[] m_UIPanels;

    [SerializeField]
    private UILabel[] m_UILabValues;

    #region 顯示/隱藏
    /// <summary>
    /// Both start at 0, so Update changes nothing and the panels keep their authored alpha until
    /// the first ShowSwitch(true).
    /// </summary>
    private float m_CurrAlpha;
    private float m_TargetAlpha;
    /// <summary>
    /// 顯示/隱藏開關
    /// </summary>
    public void ShowSwitch(bool sw)
    {
        const bool ON = true;
        const bool OFF = false;

        if (sw == OFF)
        {
            m_TargetAlpha = 0f;
        }
        else if (sw == ON)
        {
            m_TargetAlpha = 1f;
        }
    }
    #endregion 顯示/隱藏

    /// <summary>
    /// Example: after ShowSwitch(true) from 0, the panels reach alpha 1 after one second of frames,
    /// and the last step is clamped to exactly 1.
    /// </summary>
    private void Update()
    {
        //Alpha
        if (!Mathf.Approximately(m_CurrAlpha, m_TargetAlpha))
        {
            //Current is smaller than target
            if (m_CurrAlpha < m_TargetAlpha)
            {
                m_CurrAlpha += Time.deltaTime;

                if (m_CurrAlpha >= m_TargetAlpha)
                    m_CurrAlpha = m_TargetAlpha;

                SetAlpha(m_CurrAlpha);
            }
            //Current is larger than target
            else
            {
                m_CurrAlpha -= Time.deltaTime;

                if (m_CurrAlpha <= m_TargetAlpha)
                    m_CurrAlpha = m_TargetAlpha;

                SetAlpha(m_CurrAlpha);
            }
        }
    }

    private void SetAlpha(float alpha)
    {
        if (m_UIPanels == null)
            return;

        for (int i = 0; i < m_UIPanels.Length; i++)
        {
            if (m_UIPanels[i] != null)
                m_UIPanels[i].alpha = alpha;
        }
    }

    /// <summary>
    /// 設定總合的裝備資訊
    /// </summary>
    public void SetInformation()
    {
        // There are 12 slots indexed by AbilityType. Every ability type must be 0–11, and
        // m_UILabValues must hold at least 12 labels, or indexing throws.
        int[] values = new int[12];

        //Reset
        for (int i = 0; i < values.Length; i++)
            values[i] = 0;

        // 先把 DataBase 重置
        GameDataDB.SuitDB.ResetByOrder();

        //Get data
        int iMax = GameDataDB.SuitDB.GetDataSize();
        // ResetByOrder rewinds the table's read position, so each GetDataByOrder call in this loop
        // returns the next record from the start. Null records are skipped.
        for (int i = 0; i < iMax; i++)
        {
            S_Suit_Tmp sData = GameDataDB.SuitDB.GetDataByOrder();
            if (sData == null)
            {
                continue;
            }

            // 確認該 套裝 已經解鎖
            if (!SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sSuitRewardFlag.GetFlag(sData.Flag))
            {
                continue;
            }
            // Each suit adds its four values to the slots named by its four types. Example: two
            // unlocked suits that both give type 3, one +5 and one +10, make values[3] = 15, which
            // is shown as "+15".
            values[sData.AbilityType1] += sData.AbilityValue1;
            values[sData.AbilityType2] += sData.AbilityValue2;
            values[sData.AbilityType3] += sData.AbilityValue3;
            values[sData.AbilityType4] += sData.AbilityValue4;
        }

        //Show Word
        for (int i = 0; i < values.Length; i++)
        {
            // A total of zero or less, including when no unlocked suit uses that type, is shown as
            // "---".
            if (values[i] <= 0)
                m_UILabValues[i].text = "---";
            else
                m_UILabValues[i].text = "+" + values[i].ToString();
        }
    }
}
