/*
 * Shows one fans event button in one of two states: locked (gos[0]) with a requirement message, or
 * open (gos[1]) with money, strength, popularity gain and run-count labels. Clicks arrive through
 * NGUI's OnClick and go to the onClick delegate with this button's configured buttonType, which
 * FansUIManager points at the fans system. Each label setter returns without doing anything when
 * its label is unassigned.
 */
using UnityEngine;

/// <summary>
/// Serializable so that Fans_EventButton's array of these can be filled in the Unity inspector.
/// </summary>
[System.Serializable]
public class FansItemNeedUI
{
	[SerializeField] UISprite m_UISprItem;
	[SerializeField] UILabel m_UILabCount;
}

public class Fans_EventButton : MonoBehaviour {

	public delegate void OnClickHandler (ENUM_FansType type);
	
	[SerializeField] ENUM_FansType						buttonType;
	[SerializeField] GameObject[]						gos;
	[SerializeField] UILabel							uiLabNeedString;
	[SerializeField] UILabel							uiLabSpendMoney;
	[SerializeField] UILabel							uiLabSpendStrength;
	[SerializeField] UILabel							uiLabUpgradePopularity;
	[SerializeField] UILabel							uiLabTimes;
    [SerializeField] FansItemNeedUI[]                   m_FansItemNeedUI;

    /// <summary>
    /// Last count passed to SetTimes, kept even when uiLabTimes is unassigned.
    /// </summary>
    public int											currTimes { get; set; }

	public OnClickHandler								onClick;

	#region Public Method

	/// <summary>
	/// 增加花費資金
	/// </summary>
	/// <param name="money"></param>
	public void SetSpendMoney (int money)
	{
		if (null == uiLabSpendMoney) {
			return;
		}

		uiLabSpendMoney.text = money.ToString();
	}

	/// <summary>
	/// 增加花費體力
	/// </summary>
	/// <param name="strength"></param>
	public void SetSpendStrength (int strength)
	{
		if (null == uiLabSpendStrength) {
			return;
		}

		uiLabSpendStrength.text = strength.ToString();
	}

	public void SetUpgradePopularity (int popularity)
	{
		if (null == uiLabUpgradePopularity) {
			return;
		}

		// Gains are shown with a leading plus: 15 becomes +15.
		uiLabUpgradePopularity.text = "+" + popularity.ToString();
	}

	/// <summary>
	/// 設定已執行次數
	/// </summary>
	/// <param name="times"></param>
	/// <param name="max"></param>
	public void SetTimes (int times, int max)
	{
		currTimes = times;

		if (null == uiLabTimes) {
			return;
		}

		// System sentence 4003 is formatted with the current count and then the maximum, e.g.
		// times 2 and max 5.
		uiLabTimes.text = string.Format(SentenceManager.GetSystemSentence(4003), times, max);
	}

	/// <summary>
	/// 當點擊會觸發事件
	/// </summary>
	void OnClick ()
	{
		// With no handler assigned, the click is ignored.
		if (null != onClick) {
			onClick(buttonType);
		}
	}

	/// <summary>
	/// 開(鎖定狀態)
	/// </summary>
	public void OperaSwitch ()
	{
		// Locked state with fixed level and popularity figures in the requirement text.
		OperaSwitch(99999, 100);
	}
	/// <summary>
	/// 開(鎖定狀態)
	/// </summary>
	/// <param name="popularity"></param>
	/// <param name="level"></param>
	public void OperaSwitch (int popularity, int level)
	{
		if (null == gos) {
			return;
		}
		
		// Both overloads need at least two entries in gos: index 0 is the locked view and index 1
		// the open view.
		if (gos.Length<2) {
			return;
		}

		// 鎖定狀態
		gos[0].SetActive(true);
		gos[1].SetActive(false);

		if (null != uiLabNeedString) {
			// Sentence 4001 gets level as argument 0 and popularity as argument 1, the reverse of
			// this method's parameter order.
			uiLabNeedString.text = string.Format(SentenceManager.GetSystemSentence(4001), level, popularity);
		}
	}

	/// <summary>
	/// 開(開啟狀態)
	/// </summary>
	/// <param name="money"></param>
	/// <param name="strength"></param>
	/// <param name="popularity"></param>
	/// <param name="times"></param>
	/// <param name="maxTimes"></param>
    /// <param name="itemGUID_1"></param>
    /// <param name="itemCount_1"></param>
    /// <param name="itemGUID_2"></param>
    /// <param name="itemCount_2"></param>
    public void OperaSwitch (int money, int strength, int popularity, int times, int maxTimes, int itemGUID_1 = 0, int itemCount_1 = 0, int itemGUID_2 = 0, int itemCount_2 = 0)
	{
		if (null == gos) {
			return;
		}
		
		if (gos.Length<2) {
			return;
		}

		// 開啟狀態
		gos[0].SetActive(false);
		gos[1].SetActive(true);
		
		// The item arguments default to 0, so callers without item costs can pass only the first
		// five values.
		SetSpendMoney(money);
		SetSpendStrength(strength);
		SetUpgradePopularity(popularity);
		SetTimes(times, maxTimes);
        SetItemNeed(itemGUID_1, itemCount_1, itemGUID_2, itemCount_2);
	}

    /// <summary>
    /// 設定道具的需求
    /// </summary>
    /// <param name="itemGUID_1"></param>
    /// <param name="itemCount_1"></param>
    /// <param name="itemGUID_2"></param>
    /// <param name="itemCount_2"></param>
    public void SetItemNeed(int itemGUID_1, int itemCount_1, int itemGUID_2, int itemCount_2)
    {
        if (itemGUID_1 == 0)
        {
            return;
        }

        if (m_FansItemNeedUI == null || m_FansItemNeedUI.Length == 0)
        {
            return;
        }

        FansItemNeedUI fansItemNeedUI = m_FansItemNeedUI[0];

        if(fansItemNeedUI == null)
        {
            return;
        }

        var item = GameDataDB.ItemDB.GetData(itemGUID_1);

        if(item == null)
        {
           return;
        }


    }

    #endregion
}
