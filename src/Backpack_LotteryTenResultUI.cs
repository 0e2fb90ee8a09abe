/*
 * Shows a ten-draw result through a small state machine. Initial fills one info box per reward and
 * hides it, while recording any top award, broadcast entries and replaced entries; it then sets
 * the Normal state. Update waits for m_Animation to stop, then Play moves to Start and fires every
 * box's particles. FlyFinish sends the broadcast and either swaps the header to the main reward
 * through fades (RagularFadeIn) or finishes directly; both paths open the replace list at most
 * once and set Finish. CloseUI reaches the owner only in the Finish state.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Backpack_LotteryTenResultUI : MonoBehaviour
{
    [SerializeField]
    Backpack_LotteryResultInfo[] m_InfoBoxs;
    
    [SerializeField]
    UISprite m_LotterySprtie;
    [SerializeField]
    UILabel m_LotteryNameLabel;

    [SerializeField]
    Animation m_Animation;

    /// <summary>
    /// Assigned with =, so each Initial replaces any earlier handler instead of adding to it.
    /// </summary>
    event Action m_Callback;
    event Action<List<int>> m_OnOpenReplayceUI;

    /// <summary>
    /// Normal waits for the animation to end, Start means particles are playing, and Finish allows
    /// CloseUI to call back.
    /// </summary>
    Backpack_LotteryTenResultUI.Effect_Type e_EffectType;

    /// <summary>
    /// 2016/11/25 是否有主獎
    /// </summary>
    bool m_IsHaveRagular;

    /// <summary>
    /// 2016/12/06 是否初始化
    /// </summary>
    [HideInInspector]
    public bool m_IsInitial = false;

    bool m_IsHasGigItem;

    AudioClip m_Clip;

    S_Item_Tmp m_LotteryItem;

    int m_RagularGUID;
    int m_RagularCount;

    List<int> m_BroadcastIDs = new List<int>();
    List<int> m_Alternates = new List<int>();

    public void Initial(int[] iRewardIDs, int[] iAlternates, S_Item_Tmp iLotteryItem, Action iCallback, Action<bool> iPlayAudio, Action<List<int>> iOpenReplayceUI, int iRagularGUID, int iRagularCount)
    {
        m_LotteryItem = iLotteryItem;
        m_RagularGUID = iRagularGUID;
        m_RagularCount = iRagularCount;

        m_Clip = ResourceManager.Instance.GetSound("Game_BubbleSelect");

        if (iCallback != null)
        {
            m_Callback = iCallback;
        }

        if (iOpenReplayceUI != null)
        {
            m_OnOpenReplayceUI = iOpenReplayceUI;
        }

        m_IsInitial = true;

        // The number of IDs must match the number of boxes exactly. For example, 9 IDs with 10
        // boxes sets Finish, and CloseUI then fires the callback at once.
        if (iRewardIDs.Length != m_InfoBoxs.Length)
        {
            e_EffectType = Effect_Type.Finish;

            CloseUI();
            return;
        }

        if (iLotteryItem == null)
        {
            if (m_LotterySprtie != null)
            {
                m_LotterySprtie.gameObject.SetActive(false);
            }
            SetLotteryLebel(string.Empty);
        }
        else
        {
            SetLotterySprite(iLotteryItem.IconAtlas, iLotteryItem.IconSprite);
            SetLotteryLebel(string.Empty);

            // Set only when a lottery item is given; it decides which path FlyFinish takes.
            m_IsHaveRagular = iRagularGUID == 0 ? false : true;
        }
        
        // Reset on each call so flags and lists from an earlier draw do not carry over.
        m_IsHasGigItem = false;
        m_BroadcastIDs.Clear();
        m_Alternates.Clear();

        for (int i = 0; i < iRewardIDs.Length; i++)
        {
            S_ItemLotteryData_Tmp iTmlpData = GameDataDB.ItemLotteryDataDB.GetData(iRewardIDs[i]);

            if (iTmlpData == null)
            {
                continue;
            }

            if (iTmlpData.FirstAward == 1)
            {
                m_IsHasGigItem = true;
            }

            // The bounds check lets iAlternates be shorter than iRewardIDs; entries past its end
            // count as not replaced.
            if (i < iAlternates.Length && iAlternates[i] == 1)
            {
                m_Alternates.Add(iTmlpData.GUID);
                m_InfoBoxs[i].SetUI(iTmlpData, true);
            }
            else
            {
                m_InfoBoxs[i].SetUI(iTmlpData);
            }
            


            // Each box is filled and then hidden, so the draw animation can reveal it.
            m_InfoBoxs[i].CloseInfo();

            if (iTmlpData.BroadCast == 1)
            {
                m_BroadcastIDs.Add(iTmlpData.GUID);
            }
        }

        e_EffectType = Effect_Type.Normal;

        base.gameObject.SetActive(true);

        if (iPlayAudio != null)
        {
            iPlayAudio(m_IsHasGigItem);
        }
    }

	void SetLotterySprite(string iAtlasName, string iSpriteName)
	{
		if (m_LotterySprtie == null)
		{
			return;
		}

		m_LotterySprtie.atlas = ResourceManager.Instance.GetUI(iAtlasName);
		m_LotterySprtie.spriteName = iSpriteName;
	}

    void SetLotteryLebel(string iString)
    {
        if (m_LotteryNameLabel == null)
        {
            return;
        }

        if (string.IsNullOrEmpty(iString))
        {
            m_LotteryNameLabel.gameObject.SetActive(false);
        }
        else
        {
            m_LotteryNameLabel.gameObject.SetActive(true);

            m_LotteryNameLabel.text = iString;
        }
    }

    /// <summary>
    /// 2016/11/29 此技術為Animation.Event，撥放顯示獎勵的音效
    /// </summary>
    public void PlayShowItemAudio()
    {
        SWDApplication.instance.soundSetting.PlayEffectSound(m_Clip, 1f);
    }

    /// <summary>
    /// 2016/11/10 此技術為Animation.Event，抽獎開始時呼叫。
    /// </summary>
    public void Play()
    {
        e_EffectType = Effect_Type.Start;

        for (int i = 0; i < m_InfoBoxs.Length; i++)
        {
            m_InfoBoxs[i].PlayParticle();
        }
    }

    void Update()
    {
        if (e_EffectType == Effect_Type.Normal)
        {
            // Play switches the state to Start, so this check triggers Play only once per draw.
            if (!m_Animation.isPlaying)
            {
                Play();
            }
        }
    }

    /// <summary>
    /// 2016/11/16 抽獎閃光結束後通知UI飛行
    /// </summary>
    public void FlyFinish()
    {
        // The broadcast is sent here, after the flight, not in Initial.
        if (m_BroadcastIDs.Count > 0 && m_LotteryItem != null)
        {
            JsonSlot_Item.ItemLotterRewardBroadcast(m_LotteryItem.GUID, m_BroadcastIDs.ToArray());
        }

        if (m_IsHaveRagular)
        {
            if (m_LotteryNameLabel != null)
            {
                UIFade.FadeOutFadeIn(m_LotteryNameLabel.gameObject, null, null, null, 0, true);
            }

            if (m_LotterySprtie != null)
            {
                // Only the sprite fade carries the RagularFadeIn end handler, so the header swap
                // runs once.
                UIFade.FadeOutFadeIn(m_LotterySprtie.gameObject, null, RagularFadeIn, null, 0, true);
            }
        }
        else
        {
            e_EffectType = Effect_Type.Finish;
            if (m_OnOpenReplayceUI != null)
            {
                m_OnOpenReplayceUI(m_Alternates);
                // Cleared after use, so the replace list opens at most once per Initial.
                m_OnOpenReplayceUI = null;
            }
            
        }
    }

    /// <summary>
    /// After the fade-out, the header shows the main reward icon and a label such as name + "X5"
    /// for a count of 5, fades back in, then opens the replace list and sets Finish.
    /// </summary>
    void RagularFadeIn(object iObj)
    {
        S_Item_Tmp iItemTmp = GameDataDB.ItemDB.GetData(m_RagularGUID);
        if (iItemTmp != null)
        {
            SetLotterySprite(iItemTmp.IconAtlas, iItemTmp.IconSprite);
            SetLotteryLebel(iItemTmp.Name + "X" + m_RagularCount.ToString());
        }

        UIFade.FadeOutFadeIn(null, m_LotteryNameLabel.gameObject, null, null, 0, true);
        UIFade.FadeOutFadeIn(null, m_LotterySprtie.gameObject, null, null, 0, true);

        if (m_OnOpenReplayceUI != null)
        {
            m_OnOpenReplayceUI(m_Alternates);
            m_OnOpenReplayceUI = null;
        }

        e_EffectType = Effect_Type.Finish;

    }

    public void CloseUI()
    {
        // Calls made before Finish, for example during the animation, are ignored.
        if (e_EffectType != Effect_Type.Finish)
        {
            return;
        }

        if (m_Callback != null)
        {
            m_Callback();
        }
    }

    public enum Effect_Type
    {
        Normal   = 0,
        Start    = 1,
        Play     = 2,
        Finish   = 3,
        Max
    }
}
