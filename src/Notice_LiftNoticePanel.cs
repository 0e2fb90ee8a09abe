/*
 * Fills the contract-breaking panel for one notice with three costs from the notice table
 * (diamonds, money and a continue cost), and passes each cost with the notice id to its button.
 */
using UnityEngine;

public class Notice_LiftNoticePanel : MonoBehaviour {
	public GameObject liftNoticePanel;
	public UILabel daimondLabel;
	public UILabel moneyLabel;
	public UILabel continueLabel;
	public UISprite continueIcon;
	public Notice_AcceptLiftNotice daimondButton;
	public Notice_AcceptLiftNotice moneyButton;
	public Notice_AcceptLiftNotice continueButton;
	public int noticeID
	{
		get;set;
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Set the lift notice content.
	/// </summary>
	/// <param name="noticeGUID">Notice GUID.</param>
	public void SetLiftNoticeContent(int noticeGUID)
	{ 
		noticeID = noticeGUID;
		S_Notice_Tmp noticeData = GameDataDB.NoticeDB.GetData(noticeID);
		if(noticeData != null)
		{
			daimondLabel.text = noticeData.BreachDiamond.ToString();
			// Integer math truncates: a wage of 7 gives 21/5 = 4.
			int money = noticeData.Wage*3/5;
			moneyLabel.text = money.ToString();
			int continueCount = 0;
			// Holding an item keyed by the continue item type costs one item; otherwise the
			// diamond cost is BreachDiamond times define value 10001 rounded up, so 10 with a
			// value of 0.25 gives 3.
			if(SWDApplication.instance.roleSystem.m_PlayerRoleData.sItemData.ContainsKey((int)Notice_LiftNoticeUIManager.ContinueType.Item))
			{
				continueCount = 1;
				continueIcon.spriteName = "Icon_Contract";
				continueButton.SetLiftType(Notice_AcceptLiftNotice.LiftType.ContinueContract_Item);
			}
			else
			{
				continueCount = Mathf.CeilToInt(noticeData.BreachDiamond*(float)SentenceManager.GetDefineValueFloat(10001));
				continueIcon.spriteName = "Icon_Gem";
				continueButton.SetLiftType(Notice_AcceptLiftNotice.LiftType.ContinueContract_Daimond);
			}
			
			continueLabel.text = continueCount.ToString();
			daimondButton.SetLiftNoticeID(noticeID,noticeData.BreachDiamond);
			moneyButton.SetLiftNoticeID(noticeID,money);
			continueButton.SetLiftNoticeID(noticeID,continueCount);
		}
	}
	
	
}
