/*
 * Sets a one-run button for a notice: times is fixed at 1 and the cost label shows one run's
 * diamond cost, with no affordability or shortage check.
 */
using UnityEngine;

/// 单次托管
public class Work_DirectCheckButton_DirectOnce : Work_DirectCheckButton
{
	public Work_DirectCheckButton_DirectOnce()
	{
		buttonType = ButtonType.DirectOnce;
	}
	
	override public void SetData(int noticeGUID, Callback<int> callback)
	{
		onClick = callback;
		
		S_Notice_Tmp nt = GameDataDB.NoticeDB.GetData(noticeGUID);
		
		times = 1;
		SetTimes(string.Format(SentenceManager.GetSystemSentence(10035),times));
		SetCostValue("x" + times * nt.CostDiamond);
	}
}
