/*
 * Sets a one-run quick button: times is fixed at 1 and the cost label shows one run's CostCoupon,
 * with no affordability or shortage check.
 */
using UnityEngine;

/// 单次快速完成
public class Work_DirectCheckButton_QuickOnce : Work_DirectCheckButton
{
	public Work_DirectCheckButton_QuickOnce()
	{
		buttonType = ButtonType.QuickOnce;
	}
	
	override public void SetData(int noticeGUID, Callback<int> callback)
	{
		onClick = callback;
		
		S_Notice_Tmp nt = GameDataDB.NoticeDB.GetData(noticeGUID);
		
		times = 1;
		SetTimes(string.Format(SentenceManager.GetSystemSentence(10037),times));
		SetCostValue("x" + times * nt.CostCoupon);
	}
}
