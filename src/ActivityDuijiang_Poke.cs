/*
 * Builds a grid of 48 clickable gift boxes, asks the server for the lottery state, and reopens
 * boxes from each reply. Ready loads the template, sets the cost label and atlas, clones the boxes
 * and requests info only. A box click sends a play request straight away. It records no drawn
 * index and sets no uiPlaying flag itself. OnGetLotteryInformation copies the hole and reward
 * flags, updates the held count, and opens either every flagged box or the one played box. allBoxs
 * is created only in Ready, so Ready must come first.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActivityDuijiang_Poke : ActivityDuijiang
{
	/// <summary> 盒子總數量 </summary>
	
	const int BOX_COUNT = 48;
	
	/// <summary> 禮物箱樣品 </summary>
	
	[SerializeField]
	ActivityDuijiang_PokeBox prefab;
	
	/// <summary> 當前持有禮物盒數量 </summary>
	
	[SerializeField]
	private UILabel uiLabHoldCount;
	
	/// <summary> 全部的盒子 </summary>
	
	List<ActivityDuijiang_PokeBox> allBoxs;
	
	/// <summary> 開啟特效(GameObject) </summary>
	
	[SerializeField]
	private GameObject m_Effect;
	
	[SerializeField]
	private GameObject effectBaseGO;

	/// <summary> 需設定圖集的 UISprite </summary>
	
	[SerializeField]
	private UISprite[] m_AllSprites;
	
	/// <summary> 獎賞清單洞標誌旗祥 </summary>
	
	public S_Flag_64 sHoleFlag
	{
		// Replaced on each reply; box i counts as opened when bit i is set.
		get;
		private set;
	}
	
	/// <summary> 獎賞清單獎品標誌旗祥 </summary>
	
	public S_Flag_64 sRewardFlag
	{
		// Stored for the reward list page that OnClickReward creates.
		get;
		private set;
	}

	/// <summary> 當前使用的抽紅包樣版 </summary>

	public static S_Lottery01_Tmp lottery01Tmp
	{
		// Static and shared by every instance; it is null when Ready's lookup fails.
		get;
		private set;
	}
	
	/// <summary> 準備物件 </summary>
	
	override public void Ready()
	{
		// 讀取當前使用的抽紅包樣版

		lottery01Tmp = GameDataDB.Lottery01DB.GetData(ActivityFestivalSystem.ActivityTmp.LotteryID);
		// Only a warning is logged; box creation below still goes ahead.
		if (lottery01Tmp == null)
		{
			SWDApplication.UniWarningDebug("ERROR:找不到戳戳樂樣版，編號 : " + ActivityFestivalSystem.ActivityTmp.LotteryID);
		}

		if (lottery01Tmp != null)
		{
			SetCostStar(ActivityFestivalSystem.ActivityTmp.CostCoupons);
			
			SetAtlas(ResourceManager.Instance.GetUI(lottery01Tmp.Atlas));
		}
		
		// A missing prefab stops Ready before allBoxs exists and before any request is sent.
		if (prefab == null)
		{
			SWDApplication.UniWarningDebug("ERROR:未設置點擊禮物箱預製物參照！");
			
			return;
		}
		
		allBoxs = new List<ActivityDuijiang_PokeBox>();
		
		// Each clone sits under the prefab's parent; its index matches a flag bit and the play
		// position.
		for (int i = 0; i < BOX_COUNT; i++)
		{
			GameObject cloneGo = Instantiate(prefab.gameObject) as GameObject;
			
			cloneGo.transform.parent = prefab.transform.parent;
			cloneGo.transform.localScale = Vector3.one;
			cloneGo.SetActive(true);

            ActivityDuijiang_PokeBox box = cloneGo.GetComponent<ActivityDuijiang_PokeBox>();
			// Boxes start closed until the info reply marks the opened ones.
			box.SetState(ActivityDuijiang_PokeBox.EState.Yet);
			box.index = i;
			box.onClick = OnClickBox;
			
			allBoxs.Add(box);
		}
		
		// Asks only for the current state; the OnlyInfo branch below handles this reply type.
		JsonSlot_Activity.Lottery01(ActivityFestivalSystem.ActivityTmp.GUID, ENUM_QequestLotteryType.ENUM_QequestLotteryType_OnlyInfo, 0);
	}
	
	/// <summary> 點擊禮物箱時 </summary>
	
	private void OnClickBox(ActivityDuijiang_PokeBox box)
	{
		// 玩轉盤時無法點擊

		if (ActivityFestivalSystem.instance.uiPlaying)
		{
			// Clicks are ignored while the festival system's uiPlaying flag is set.
			return;
		}
		
		PostDuijiang(box.index);
	}
	
	/// <summary> 傳送兌獎 </summary>
	
	private void PostDuijiang(int index)
	{
		// Sends the clicked index as the play position without setting uiPlaying first.
		JsonSlot_Activity.Lottery01(ActivityFestivalSystem.ActivityTmp.GUID, ENUM_QequestLotteryType.ENUM_QequestLotteryType_Play, index);
	}
	
	/// <summary> 設置消耗的星星數量 </summary>
	/// <param name="starCount"> 數量 </param>
	
	override public void SetCostStar(int starCount)
	{
		// Note is used as a format string with the cost as {0}; the label is unchanged without a
		// template.
		if (uiLabCostStar != null && lottery01Tmp != null)
		{
			uiLabCostStar.text = string.Format(lottery01Tmp.Note, starCount);
		}
	}

	/// <summary> 設置持有禮物箱數量 </summary>
	/// <param name="count"> 數量 </param>
	
	private void SetHoldCount(int count, int max)
	{
		if (uiLabHoldCount != null)
		{
			uiLabHoldCount.text = count + "/" + max;
		}
	}

	/// <summary> 獲獎兌獎區數據時 </summary>
	
	override public void OnGetLotteryInformation(object obj)
	{
		// A result of another type gives null here.
		JSONPG_MtoC_Lottery01Result result = obj as JSONPG_MtoC_Lottery01Result;
		
		// 轉換標誌旗祥

		sHoleFlag = new S_Flag_64();
		// The reply's array must have at least GetIntSize entries.
		for (int i = 0; i < sHoleFlag.GetIntSize(); i++)
		{
			sHoleFlag.SetSlotValue(i, result.sHoleFlag[i]);
		}
		
		// 轉換標誌旗祥

		sRewardFlag = new S_Flag_64();
		for (int i = 0; i < sRewardFlag.GetIntSize(); i++)
		{
			sRewardFlag.SetSlotValue(i, result.sRewardFlag[i]);
		}
		
		// 算出持有禮物箱數量

		int holdGiftBoxCount = 0;
		// Held count is the number of clear bits among the boxes, e.g. 10 opened of 48 shows
		// "38/48".
		for (int tmp = 0; tmp < allBoxs.Count; tmp++)
		{
			if (!sHoleFlag.GetFlag(tmp))
			{
				holdGiftBoxCount++;
			}
		}

		SetHoldCount(holdGiftBoxCount, BOX_COUNT);
		
		// 處理回應

		switch (result.emType)
		{
		case ENUM_QequestLotteryType.ENUM_QequestLotteryType_OnlyInfo:

			// Opens boxes whose bit is set and leaves the rest unchanged.
			for (int i = 0; i < allBoxs.Count; i++)
			{
				if (sHoleFlag.GetFlag(i))
				{
					allBoxs[i].SetState(ActivityDuijiang_PokeBox.EState.Already);
				}
			}

			break;
			
		case ENUM_QequestLotteryType.ENUM_QequestLotteryType_Play:
			
			// The box to open comes from the server's iPosition.
			allBoxs[result.iPosition].SetState(ActivityDuijiang_PokeBox.EState.Already);
			
			CreateEffect(m_Effect, allBoxs[result.iPosition].gameObject.transform.position, allBoxs[result.iPosition].gameObject);

			// Shows the festival system's current iCoupons value as the star count.
			SetCurrStar(ActivityFestivalSystem.instance.iCoupons);

			ActivityFestivalSystem.instance.OnDuijiangSuccess();
			
			break;
		}
	}
	

	/// <summary> 根據RewardGui得到獎賞類型 </summary>

	override public ENUM_LotteryRewardType GetRewardType(int rewardGuid)
	{
		// With no template, type 1 is returned.
		if (lottery01Tmp == null)
		{
			return ENUM_LotteryRewardType.ENUM_LotteryRewardType_1;
		}
		
		// The first matching slot of the ten wins; no match returns type 1.
		if (rewardGuid == lottery01Tmp.RewardGUID_00)	return lottery01Tmp.BigPrize_00;
		if (rewardGuid == lottery01Tmp.RewardGUID_01)	return lottery01Tmp.BigPrize_01;
		if (rewardGuid == lottery01Tmp.RewardGUID_02)	return lottery01Tmp.BigPrize_02;
		if (rewardGuid == lottery01Tmp.RewardGUID_03)	return lottery01Tmp.BigPrize_03;
		if (rewardGuid == lottery01Tmp.RewardGUID_04)	return lottery01Tmp.BigPrize_04;
		if (rewardGuid == lottery01Tmp.RewardGUID_05)	return lottery01Tmp.BigPrize_05;
		if (rewardGuid == lottery01Tmp.RewardGUID_06)	return lottery01Tmp.BigPrize_06;
		if (rewardGuid == lottery01Tmp.RewardGUID_07)	return lottery01Tmp.BigPrize_07;
		if (rewardGuid == lottery01Tmp.RewardGUID_08)	return lottery01Tmp.BigPrize_08;
		if (rewardGuid == lottery01Tmp.RewardGUID_09)	return lottery01Tmp.BigPrize_09;

		return ENUM_LotteryRewardType.ENUM_LotteryRewardType_1;
	}

    /// <summary> 點擊獎賞清單時 </summary>
	
	override public void OnClickReward()
	{
		// Does nothing while uiPlaying is set.
		if (ActivityFestivalSystem.instance.uiPlaying)
		{
			return;
		}
		
		//依照 名稱 載入獎賞清單
		
		GameObject pfRewardList = ResourceManager.Instance.GetGameObjectPrefab("ActivityRewardList_Poke");
		
		if (pfRewardList == null)
		{
			SWDApplication.UniWarningDebug("ERROR:找不到獎勵列表顯介面預製物!");
			
			return;
		}
		
		GameObject cloneGo = Instantiate(pfRewardList) as GameObject;
		
		cloneGo.transform.parent = transform.parent;
		cloneGo.transform.localScale = Vector3.one;
		cloneGo.SetActive(true);
		
		ActivityRewardList rewardList = cloneGo.GetComponent<ActivityRewardList>();
		// The array holds the reward flags, then the template.
		rewardList.Create(new object[]{sRewardFlag, lottery01Tmp});
		
		uiManager.rewardListPage = rewardList;
       
       	base.OnClickReward ();
	}
	
	public void CreateEffect(GameObject effectPrefab, Vector3 pos, GameObject referenceGO)
	{
		// Falls back to the BubbleBoom effect and gives up if that is missing as well.
		if (effectPrefab == null)
		{
			// 取得消除特效來源

            effectPrefab =ResourceManager.Instance.GetEffect ("BubbleBoom");
			if (effectPrefab == null)
			{
				return;         
	        }
		}

        if(effectPrefab == null)
		{
            return;         
        }

		GameObject go = Instantiate(effectPrefab) as GameObject;

		// Links the effect's render queue to the first UIWidget found under the box.
		RenderQueueModifier renderQueue = go.GetComponentInChildren<RenderQueueModifier>();

		UIWidget widget = referenceGO.GetComponentInChildren<UIWidget>();

		renderQueue.m_target = widget;
		
		go.transform.position = pos;
	}

    /// <summary> 設置圖集 </summary>
    
    private void SetAtlas(UIAtlas atlas)
    {
        if (m_AllSprites == null)
        {
            return;
        }
        
	    // Assigns the atlas to each non-null sprite in the array.
	    for(int i = 0; i < m_AllSprites.Length; i++)
	    {
	        if (m_AllSprites[i] == null)
	        {
	            continue;
	        }

	        m_AllSprites[i].atlas = atlas;
	    }
    }
}
