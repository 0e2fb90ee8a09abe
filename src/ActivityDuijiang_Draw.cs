/*
 * Builds a grid of 48 clickable gift boxes from a prefab, asks the server for the lottery state,
 * and redraws the boxes from each reply. Ready loads the lottery template, fills the cost label
 * and atlas, clones the boxes and sends an info-only request. A click sets the shared uiPlaying
 * flag, records the box index and sends a play request. OnGetLotteryInformation copies the
 * server's hole and reward flags, updates the held-count label, and opens boxes. Ready must run
 * before any reply is handled, because allBoxs is created there.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ActivityDuijiang_Draw : ActivityDuijiang
{
	/// <summary> 盒子總數量 </summary>
	
	const int BOX_COUNT = 48;
	
	/// <summary> 禮物箱樣品 </summary>
	
	[SerializeField]
	ActivityDuijiang_DrawBox prefab;
	
	/// <summary> 當前持有禮物盒數量 </summary>
	
	[SerializeField]
	private UILabel uiLabHoldCount;
	
	/// <summary> 全部的盒子 </summary>
	
	List<ActivityDuijiang_DrawBox> allBoxs;
	
	/// <summary> 開啟特效(GameObject) </summary>
	
	[SerializeField]
	private GameObject m_Effect;
	
	[SerializeField]
	private GameObject effectBaseGO;
    
    /// <summary> 自身GameObject </summary>
	
	[SerializeField]
	private GameObject m_GO;

	/// <summary> 需設定圖集的 UISprite </summary>
	
	[SerializeField]
	private UISprite[] m_AllSprites;
	
	/// <summary> 獎賞清單洞標誌旗祥 </summary>
	
	public S_Flag_64 sHoleFlag
	{
		// Rebuilt from every reply; a set bit i marks box i as opened, and a clear bit counts
		// toward the held total.
		get;
		private set;
	}
	
	/// <summary> 獎賞清單獎品標誌旗祥 </summary>
	
	public S_Flag_64 sRewardFlag
	{
		// Copied from every reply and passed with the template to the reward list page built in
		// OnClickReward.
		get;
		private set;
	}

	/// <summary> 當前使用的抽紅包樣版 </summary>

	public static S_Lottery01_Tmp lottery01Tmp
	{
		// Static, so every instance shares it; it stays null when the lookup in Ready finds
		// nothing, which SetCostStar and GetRewardType check for.
		get;
		private set;
	}
	
	/// <summary> 選取的Index ,-1表示沒有 </summary>
	
	private int m_DrawIndex = -1;
	
	/// <summary> 準備物件 </summary>
	
	override public void Ready()
	{
		// 讀取當前使用的抽紅包樣版

		lottery01Tmp = GameDataDB.Lottery01DB.GetData(ActivityFestivalSystem.ActivityTmp.LotteryID);
		// A missing template only logs a warning; boxes are still built, but the cost label and
		// atlas are not touched.
		if (lottery01Tmp == null)
		{
			SWDApplication.UniWarningDebug("ERROR:找不到抽紅包樣版，編號 : " + ActivityFestivalSystem.ActivityTmp.LotteryID);
		}

		if (lottery01Tmp != null)
		{
			SetCostStar(ActivityFestivalSystem.ActivityTmp.CostCoupons);
			
			SetAtlas(ResourceManager.Instance.GetUI(lottery01Tmp.Atlas));
		}
		
		// Without the prefab, allBoxs stays null and no info request is sent.
		if (prefab == null)
		{
			SWDApplication.UniWarningDebug("ERROR:未設置點擊禮物箱預製物參照！");
			
			return;
		}
		
		allBoxs = new List<ActivityDuijiang_DrawBox>();
		
		// Clones share the prefab's parent so they lay out beside it; index i ties each box to bit
		// i of sHoleFlag and to the position sent to the server.
		for (int i = 0; i < BOX_COUNT; i++)
		{
			GameObject cloneGo = Instantiate(prefab.gameObject) as GameObject;
			
			cloneGo.transform.parent = prefab.transform.parent;
			cloneGo.transform.localScale = Vector3.one;
			cloneGo.SetActive(true);

			ActivityDuijiang_DrawBox box = cloneGo.GetComponent<ActivityDuijiang_DrawBox>();
			box.SetState(ActivityDuijiang_DrawBox.EState.Yet);
			box.index = i;
			box.onClick = OnClickBox;
			
			allBoxs.Add(box);
		}
		
		// Info-only request; a reply of this type takes the OnlyInfo branch of
		// OnGetLotteryInformation.
		JsonSlot_Activity.Lottery01(ActivityFestivalSystem.ActivityTmp.GUID, ENUM_QequestLotteryType.ENUM_QequestLotteryType_OnlyInfo, 0);
	}
	
	/// <summary> 點擊禮物箱時 </summary>
	
	private void OnClickBox(ActivityDuijiang_DrawBox box)
	{
		// 玩轉盤時無法點擊

		if (ActivityFestivalSystem.instance.uiPlaying)
		{
			// Ignores clicks while uiPlaying is set, which PostDuijiang sets before each play
			// request.
			return;
		}
		
		PostDuijiang(box.index);
	}
	
	/// <summary> 傳送兌獎 </summary>
	
	private void PostDuijiang(int index)
	{
		// Set before sending so that more box clicks and OnClickReward return early; nothing in
		// this file sets it back to false.
		ActivityFestivalSystem.instance.uiPlaying = true;
		
		// Kept so that the next reply can lift m_GO from this box in Show.
		m_DrawIndex	= index;
		
		JsonSlot_Activity.Lottery01(ActivityFestivalSystem.ActivityTmp.GUID, ENUM_QequestLotteryType.ENUM_QequestLotteryType_Play, index);
	}
	
	/// <summary> 設置消耗的星星數量 </summary>
	/// <param name="starCount"> 數量 </param>
	
	override public void SetCostStar(int starCount)
	{
		// The template's Note is a format string, so {0} in it becomes the cost, e.g. a Note of
		// "Cost {0}" with 5 gives "Cost 5".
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
		// obj must be a Lottery01 result; any other type becomes null here.
		JSONPG_MtoC_Lottery01Result result = obj as JSONPG_MtoC_Lottery01Result;
		
		// 轉換標誌旗祥

		sHoleFlag = new S_Flag_64();
		// Copies GetIntSize slots from the reply's array, which must hold at least that many
		// entries.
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
		// Counts boxes whose hole bit is clear, e.g. 48 boxes with 5 bits set gives 43, shown as
		// "43/48".
		for (int tmp = 0; tmp < allBoxs.Count; tmp++)
		{
			if (!sHoleFlag.GetFlag(tmp))
			{
				holdGiftBoxCount++;
			}
		}

		// Stays -1 until a box has been played; after that, Show runs for the recorded box.
		if (m_DrawIndex != -1)
		{
			Show(m_DrawIndex);
		}

		SetHoldCount(holdGiftBoxCount, BOX_COUNT);
		
		// 處理回應

		switch (result.emType)
		{
		case ENUM_QequestLotteryType.ENUM_QequestLotteryType_OnlyInfo:

			// Opens each box whose bit is set; boxes with a clear bit keep their current state.
			for (int i = 0; i < allBoxs.Count; i++)
			{
				if (sHoleFlag.GetFlag(i))
				{
					allBoxs[i].SetState(ActivityDuijiang_DrawBox.EState.Already);
				}
			}

			break;
			
		case ENUM_QequestLotteryType.ENUM_QequestLotteryType_Play:
			
			// The server's iPosition, not m_DrawIndex, picks the box to open and where the effect
			// appears.
			allBoxs[result.iPosition].SetState(ActivityDuijiang_DrawBox.EState.Already);
			
			CreateEffect(m_Effect, allBoxs[result.iPosition].gameObject.transform.position, allBoxs[result.iPosition].gameObject);

			SetCurrStar(ActivityFestivalSystem.instance.iCoupons);

			ActivityFestivalSystem.instance.OnDuijiangSuccess();
			
			break;
		}
	}
	
	/// <summary>
	/// Moves m_GO into the box's parent at the box's local position, then runs the rise on
	/// SWDApplication's coroutine runner.
	/// </summary>
	private void Show(int index)
	{
		m_GO.transform.parent = allBoxs[index].transform.parent;
		m_GO.transform.localPosition = allBoxs[index].transform.localPosition;

        SWDApplication.instance.StartCoroutine(Show(m_GO.transform));
	}
	
	/// <summary>
	/// Reparents to this object's parent, then eases up 600 local units; t grows 2.5 per second, so
	/// the move takes about 0.4 s, e.g. about 24 frames at 60 fps, and Lerp clamps any overshoot
	/// past 1.
	/// </summary>
	IEnumerator Show(Transform trans)
	{
		float t = 0.0f;
		
		trans.parent = transform.parent;
		
		Vector3 init = trans.localPosition;
		
		Vector3 dest = trans.localPosition + new Vector3(0, 600, 0);

	    while (t < 1.0f)
	    {
	        t += Time.deltaTime * 2.5f;
	        
	        trans.localPosition = Vector3.Lerp(init, dest, t);

	        yield return 0;
	    }
	}

	/// <summary> 根據RewardGui得到獎賞類型 </summary>

	override public ENUM_LotteryRewardType GetRewardType(int rewardGuid)
	{
		if (lottery01Tmp == null)
		{
			return ENUM_LotteryRewardType.ENUM_LotteryRewardType_1;
		}
		
		// The ten slots are checked in order; the first RewardGUID equal to rewardGuid gives its
		// BigPrize, and no match falls back to type 1.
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
		if (ActivityFestivalSystem.instance.uiPlaying)
		{
			return;
		}
		
		//依照 名稱 載入獎賞清單
		
		GameObject pfRewardList = ResourceManager.Instance.GetGameObjectPrefab("ActivityRewardList_Poke");
		
		// When the prefab is missing, the method returns before base.OnClickReward.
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
		// Passes the reward flags first and the template second.
		rewardList.Create(new object[]{sRewardFlag, lottery01Tmp});
		
		// The page is stored on uiManager before the base method tells uiManager about the click.
		uiManager.rewardListPage = rewardList;
       
       	base.OnClickReward ();
	}
	
	public void CreateEffect(GameObject effectPrefab, Vector3 pos, GameObject referenceGO)
	{
		// With no prefab given, the BubbleBoom effect is loaded; if that is missing too, no effect
		// is created.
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

		// The effect's render queue follows the first UIWidget under the box, so it draws in step
		// with that widget.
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
        
	    // Null entries are skipped; a null atlas is still assigned to the others.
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
