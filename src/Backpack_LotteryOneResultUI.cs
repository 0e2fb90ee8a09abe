/*
 * Shows a single-draw result. The first reward ID fills m_RewardObj, and a nonzero main-reward
 * GUID fills m_RagularObj and moves the reward slot to the second position. While filling, the
 * code records whether the reward is a top award or needs broadcasting. It calls the replace-list
 * callback at once if the reward was flagged as substituted, then sends the broadcast, then calls
 * the audio callback. CloseUI runs the callback stored at the start of Initial.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Backpack_LotteryOneResultUI : MonoBehaviour 
{
    [SerializeField]
    Backpack_LotteryResultInfo m_RewardObj;
    [SerializeField]
    Backpack_LotteryResultInfo m_RagularObj;

    [SerializeField]
    Vector3[] m_InfoPositions;


    /// <summary>
    /// Stored before any early return, so CloseUI still reaches the owner when Initial bails out.
    /// </summary>
    Action m_OnCallback;

    public bool m_IsInitial;

    public void Initial(int[] iRewardIDs, int[] iAlternates, S_Item_Tmp iLotteryItem, Action iCallback, Action<bool> iPlayAudio, Action<List<int>> iOpenReplayceUI, int iRagularGUID, int iRagularCount)
    {
        m_OnCallback = iCallback;

		m_IsInitial = true;

		// With no rewards or no reward slot, the owner's callback runs immediately; in
		// Backpack_LotteryResult that callback is OnBack, which destroys the result object.
		if (iRewardIDs.Length == 0 ||
			m_RewardObj == null)
		{
			CloseUI();

			return;
		}

		bool bIsHasGigReward = false;

		List<int> iBroadcastIDs = new List<int>();
        List<int> iReplayceIDs = new List<int>();

		// Layout changes only when exactly two positions are configured: [0] for the reward alone,
		// and [1] when the main reward is shown as well.
		if (m_InfoPositions != null &&
			m_InfoPositions.Length == 2)
		{			
			if (iRagularGUID != 0)
			{
				if (m_RagularObj != null)
				{
					m_RagularObj.SetUI(iRagularGUID, iRagularCount);
                    m_RagularObj.gameObject.SetActive(true);
				}
				
				m_RewardObj.transform.localPosition = m_InfoPositions[1];
			}
			else
			{				
				if (m_RagularObj != null)
				{
					m_RagularObj.gameObject.SetActive(false);
				}
				m_RewardObj.transform.localPosition = m_InfoPositions[0];
			}
		}

		// Only the entry at i == 0 is displayed or flagged; the other IDs are looked up but not
		// used.
		for (int i = 0; i < iRewardIDs.Length; i++)
		{
			S_ItemLotteryData_Tmp iTmlpData = GameDataDB.ItemLotteryDataDB.GetData(iRewardIDs[i]);

			if (iTmlpData != null && i == 0)
			{
                // A flag of 1 shows the has-item label on the slot and passes this GUID to the
                // replace-list callback.
                if (iAlternates.Length > 0 && iAlternates[0] == 1)
                {
                    m_RewardObj.SetUI(iTmlpData, true);
                    iReplayceIDs.Add(iTmlpData.GUID);

                    if (iOpenReplayceUI != null)
                    {
                        iOpenReplayceUI(iReplayceIDs);
                    }
                }
                else
                {
                    m_RewardObj.SetUI(iTmlpData);
                }

				m_RewardObj.gameObject.SetActive(true);
				
				if (iTmlpData.FirstAward == 1)
				{
					bIsHasGigReward = true;
				}

				if (iTmlpData.BroadCast == 1)
				{
					iBroadcastIDs.Add(iTmlpData.GUID);
				}
			}
		}
		if (iBroadcastIDs.Count > 0 && iLotteryItem != null)
		{
            JsonSlot_Item.ItemLotterRewardBroadcast(iLotteryItem.GUID, iBroadcastIDs.ToArray());
		}

        if (iPlayAudio != null)
        {
            iPlayAudio(bIsHasGigReward);
        }

        gameObject.SetActive(true);
    }

    public void CloseUI()
    {
        if (m_OnCallback != null)
        {
            m_OnCallback();
        }
    }

}
