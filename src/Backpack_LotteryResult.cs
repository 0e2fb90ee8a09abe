/*
 * Routes a lottery result to the single-draw or ten-draw UI by the number of reward IDs. It passes
 * its own OnBack, PlayAudio and OpenReplayceUI as the callbacks, so either child closes, plays
 * sound and opens the replace list through this object.
 */
using UnityEngine;
using System.Collections.Generic;

public class Backpack_LotteryResult : MonoBehaviour 
{
    /// <summary>
    /// 2016/11/10 10連抽結果
    /// </summary>
    [SerializeField]
    Backpack_LotteryTenResultUI m_TenResultUI;

    [SerializeField]
    Backpack_LotteryOneResultUI m_OneResultUI;

    [SerializeField]
    Backpack_LotteryReplaceUI m_ReplaceUI;

	[SerializeField]
	AudioClip m_GetGigItem;
	[SerializeField]
	AudioClip m_GetItem;

    public void Initial(int[] iRewardIDs, int[] iAlternates, S_Item_Tmp iLotteryItem, int iRagularGUID, int iRagularCount)
    {
        // 1 to 9 IDs go to the single-draw UI, and 10 or more go to the ten-draw UI.
        if (iRewardIDs.Length < 10)
        {
            m_OneResultUI.Initial(iRewardIDs, iAlternates, iLotteryItem, OnBack, PlayAudio, OpenReplayceUI, iRagularGUID, iRagularCount);
        }
        else
        {
            m_TenResultUI.Initial(iRewardIDs, iAlternates, iLotteryItem, OnBack, PlayAudio, OpenReplayceUI, iRagularGUID, iRagularCount);
        }
    }

	public void OpenReplayceUI(List<int> iGUIDs)
	{
		// An empty list is ignored, so the replace panel does not fade in with no rows.
		if (iGUIDs != null &&
            iGUIDs.Count > 0)
		{
            m_ReplaceUI.SetAwards(iGUIDs);
		}
	}

	void PlayAudio(bool iIsHasGigReward)
	{
		// The top-award clip plays when any drawn entry has FirstAward == 1.
		AudioClip iClip = iIsHasGigReward ? m_GetGigItem : m_GetItem;
		
		SWDApplication.instance.soundSetting.PlayEffectSound(iClip, 1f);
	}

    public void OnBack()
    {
        // Destroying this object removes both child UIs along with it.
        Destroy(this.gameObject);
    }
}
