/*
 * Reward popup for the daily grow reward. CheckReward fills in the icon, count and name of the
 * ActivityTmp item, shifts the tip label down and fades the panel in. The button sends the claim
 * after a fade-out, and OnSuccessGetReaward shows the item received, hides the icon and the cancel
 * button, and sets m_IsSuccess so the next press closes the popup. OnCancel restores the label to
 * the position captured in CheckReward.
 */
using UnityEngine;
 
public class ActivityGrow_DailyReward : MonoBehaviour
{
	[SerializeField]
	private UISprite m_Item;

	[SerializeField]
	private UILabel m_Count;

	[SerializeField]
	private UISprite m_CountBG;

	[SerializeField]
	private UILabel m_Tips;		
	private S_Item_Tmp m_ItemTmp;

	private const int COUNT_BG_WIDTH = 20;

	[SerializeField]
	private float m_TipsPos;

	[SerializeField]
	private GameObject m_CancelBtn;
		
	[SerializeField]
	private GameObject m_InfoObj;
	bool m_IsSuccess;


	public void OpenUI()
	{		
		this.gameObject.SetActive(true);

		CheckReward();
	}
	
	Vector3 m_TipsStartPos;	

	public void CheckReward()
	{
		// Captured before any shift so OnCancel can put the label back.
		m_TipsStartPos = m_Tips.cachedGameObject.transform.localPosition;

		if(ActivityGrowSystem.ActivityTmp == null)
		{
			SWDApplication.UniDebug("沒有活動資料");
			return;
		}

		S_Item_Tmp itemTmp = GameDataDB.ItemDB.GetData(ActivityGrowSystem.ActivityTmp.ItemGUID);
		if(itemTmp != null)
		{
			m_ItemTmp = itemTmp;
			ActivityGrowSystem.instance.SetIconValue(m_Item, m_Count, m_Tips, m_CountBG, COUNT_BG_WIDTH, itemTmp);
			m_Tips.text = m_Tips.text + "\n" + SentenceManager.GetSystemSentence(1703);
			// Moves the label down by m_TipsPos to fit the added line; OnSuccessGetReaward moves
			// it back up by the same amount.
			m_Tips.cachedGameObject.transform.localPosition = m_Tips.cachedGameObject.transform.localPosition + new Vector3(0, -m_TipsPos, 0);
			EnableIconAndBtn(true);
		}
		else
		{
			m_ItemTmp = null;
			SWDApplication.UniDebug("樣板找不到道具");
		}

		m_IsSuccess = false;
		UIFade.FadeOutFadeIn(null, m_InfoObj);
	}

	public void OnSuccessGetReaward(S_Item_Tmp iItem)
	{
		if(iItem == null)
		{
			SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(1008));
			SWDApplication.UniDebug("Server回傳道具是空的");
			return;
		}
		else
		{
			// A mismatch is only logged; the item shown below is the server's.
			if(m_ItemTmp != null && !m_ItemTmp.GUID.Equals(iItem.GUID))
			{
				SWDApplication.UniDebug("Server獎勵和樣板不一樣!!!");
			}
		}

		m_Tips.text = iItem.Name + "\n" + SentenceManager.GetSystemSentence(19);
		m_Tips.cachedGameObject.transform.localPosition = m_Tips.cachedGameObject.transform.localPosition + new Vector3(0, m_TipsPos, 0);
		m_IsSuccess = true;
		EnableIconAndBtn(false);
		UIFade.FadeOutFadeIn(null, m_InfoObj);
	}

	public void OnGetRewardSendToServer()
	{
		// After a successful claim the same button acts as close.
		if(m_IsSuccess)
		{
			OnCancel();
			return;
		}

		// The claim is sent only once the info panel has finished fading out.
		UIFade.FadeOutFadeIn(m_InfoObj, null, ServerGrowReward);
	}

	private void ServerGrowReward(object iObj)
	{
		SWDApplication.instance.growSystem.ServerGrowReward(ActivityGrowSystem.ActivityTmp.GUID);
	}

	public void OnCancel()
	{	
		m_Tips.cachedGameObject.transform.localPosition = m_TipsStartPos;		

		UIFade.FadeOutFadeIn(m_InfoObj, null, Close);
	}
	
	private void Close(object iObj)
	{
		this.gameObject.SetActive(false);
	}

	private void EnableIconAndBtn(bool iIsEnable)
	{
		m_Item.cachedGameObject.SetActive(iIsEnable);
		m_Count.cachedGameObject.SetActive(iIsEnable);
		m_CountBG.cachedGameObject.SetActive(iIsEnable);
		m_CancelBtn.SetActive(iIsEnable);
	}
}
