using UnityEngine;

/// <summary>
/// Base for a festival prize screen: holds the UI manager and the two star labels, and leaves
/// loading, server replies and reward lookup to subclasses.
/// </summary>
public abstract class ActivityDuijiang : MonoBehaviour
{
	/// <summary> 物件生成引用 </summary>

	protected ActivityFestivalUIManager uiManager;
	
	/// <summary> 當前星星數量 </summary>
	
	[SerializeField]
	protected UILabel uiLabStarCount;
	
	/// <summary> 要消耗的星星數量 </summary>
	
	[SerializeField]
	protected UILabel uiLabCostStar;
	
	/// <summary> 準備物件 </summary>
	
	public abstract void Ready();
	
	/// <summary> 獲取兌獎區數據時 </summary>
	
	public abstract void OnGetLotteryInformation(object obj);
	
	public abstract ENUM_LotteryRewardType GetRewardType(int rewardGuid);
	
	/// <summary> 設置UI管理器 </summary>
	
	public virtual void SetUIManaget(ActivityFestivalUIManager uiManager)
	{
		this.uiManager = uiManager;
	}
	
	/// <summary> 點擊返回按鈕時 </summary>
	
	public virtual void OnClickReturn()
	{
		// The manager is only set through SetUIManaget, so a screen that was never given one
		// ignores the click.
		if (uiManager != null)
		{
			uiManager.OnClickReturnActivityDuijiang();
		}
	}
	
	/// <summary> 點擊獎賞內容清單時 </summary>
	
	public virtual void OnClickReward()
	{
		if (uiManager != null)
		{
			uiManager.OnClickActivityDuijiangReward();
		}
	}

	/// <summary> 設置現星星數量 </summary>
	/// <param name="starCount"> 數量 </param>
	
	public virtual void SetCurrStar(int starCount)
	{
		// Labels may be left unassigned in the scene; a missing label skips the update.
		if (uiLabStarCount != null)
		{
			uiLabStarCount.text = starCount.ToString();
		}
	}
	
	/// <summary> 設置消耗的星星數量 </summary>
	/// <param name="starCount"> 數量 </param>
	
	public virtual void SetCostStar(int starCount)
	{
		if (uiLabCostStar != null)
		{
			uiLabCostStar.text = starCount.ToString();
		}
	}
}
