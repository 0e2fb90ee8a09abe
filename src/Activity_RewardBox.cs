/*
 * Shows one reward popup. SetReward looks up a reward template and shows the icon and name of a
 * single component. OnEnable sets the result title through the wheel UI singleton when one exists.
 * OnClickOK fades the box out once, then reports to onFinished and destroys the parent object.
 */
using UnityEngine;

public class Activity_RewardBox : MonoBehaviour
{
	public delegate void OnCloseFinishedHandler(Activity_RewardBox box);

	[SerializeField]
	private UISprite m_UISprItem;

	[SerializeField]
	private UISprite m_UISprFrame;

	[SerializeField]
	private UILabel m_UILabItemName;

	/// <summary>
	/// Makes OnClickOK start only one fade and one OnFinished, however many taps arrive.
	/// </summary>
	private bool quiting;

	[SerializeField]
	private GameObject m_TitleObj;

	[SerializeField]
	private ActivityWheel_NewUIManage.TitleType e_ResultType;

	public OnCloseFinishedHandler onFinished { get; set; }

	private void OnEnable()
	{
		if (ActivityWheel_NewUIManage.Instance != null)
		{
			ActivityWheel_NewUIManage.Instance.SetResultTitle(e_ResultType, m_TitleObj);
		}
	}

	public void OnClickOK()
	{
		if (!quiting)
		{
			quiting = true;
			UIFade.FadeOutFadeIn(base.gameObject, (GameObject)null, OnFinished, null, 0f, true);
		}
	}

	private void OnFinished(object obj)
	{
		if (onFinished != null)
		{
			onFinished(this);
		}
		// The parent object is destroyed, which takes this box with it.
		UnityEngine.Object.Destroy(base.transform.parent.gameObject);
	}

	public void SetReward(int rewardGUID)
	{
		// Only the first non-zero part is shown, checked in this order: clothes, diamond, AP, exp,
		// item, money. A reward with Diamond 50 and Money 100 shows only the diamond line ending "
		// + 50". A clothes GUID whose template is missing falls through to the later checks.
		S_Reward_Tmp data = GameDataDB.RewardDB.GetData(rewardGUID);
		if (data == null)
		{
			SWDApplication.UniErrorDebug("ERROR:找不到獎勵樣版，編號:" + rewardGUID);
			return;
		}
		if (data.ClothesGUID > 0)
		{
			S_Clothes_Tmp clothesTmp = GameDataDB.ClothesDB.GetData(data.ClothesGUID);
			if (clothesTmp != null)
			{
				if (m_UISprFrame != null)
				{
					m_UISprFrame.enabled = true;
				}
				UIAtlas atlas = ResourceManager.Instance.GetUI(clothesTmp.IconAtlas);
				if (atlas != null)
				{
					string iSpriteName = string.Empty;
					BetterList<string> betterList = null;
					if (atlas != null)
					{
						betterList = atlas.GetListOfSprites();
					}
					if (betterList != null)
					{
						for (int i = 0; i < betterList.size; i++)
						{
							// Takes the first atlas sprite whose name contains IconPath; with no
							// match the name stays empty. Clothes icons are drawn at 119 rather
							// than 112.
							if (betterList[i].Contains(clothesTmp.IconPath))
							{
								iSpriteName = betterList[i];
								break;
							}
						}
					}
					SetItemICON(iSpriteName, atlas, 119);
				}
				SetItemName(clothesTmp.Name);
				return;
			}
		}
		if (data.Diamond > 0)
		{
			UIAtlas atlas = ResourceManager.Instance.GetUI("CurrencyPic");
			SetItemName(SentenceManager.GetSystemSentence(5) + " + " + data.Diamond);
			SetItemICON("Icon_Gem", atlas, 112);
		}
		else if (data.AP > 0)
		{
			UIAtlas atlas = ResourceManager.Instance.GetUI("CurrencyPic");
			SetItemName(SentenceManager.GetSystemSentence(6) + " + " + data.AP);
			SetItemICON("Icon_Energy", atlas, 112);
		}
		else if (data.Exp > 0)
		{
			UIAtlas atlas = ResourceManager.Instance.GetUI("CurrencyPic");
			SetItemICON("Icon_Exp", atlas, 112);
			// The savvy word for ExpType goes in front of the exp sentence and amount.
			string savvyWord = S_Savvy.GetSavvyWord(data.ExpType);
			SetItemName(savvyWord + SentenceManager.GetSystemSentence(7) + " + " + data.Exp);
		}
		else if (data.ItemGUID > 0)
		{
			S_Item_Tmp itemTmp = GameDataDB.ItemDB.GetData(data.ItemGUID);
			// itemTmp is used without a null check, unlike the clothing branch.
			UIAtlas atlas = ResourceManager.Instance.GetUI(itemTmp.IconAtlas);
			SetItemICON(itemTmp.IconSprite, atlas, 112);
			SetItemName(itemTmp.Name);
		}
		else if (data.Money > 0)
		{
			UIAtlas atlas = ResourceManager.Instance.GetUI("CurrencyPic");
			SetItemName(SentenceManager.GetSystemSentence(4) + " + " + data.Money);
			SetItemICON("Icon_Money", atlas, 112);
		}
	}

	private void SetItemICON(string sprName, UIAtlas uiAt = null, int size = 112)
	{
		if (m_UISprItem != null)
		{
			// A null atlas keeps the sprite's current atlas; only the sprite name and square size
			// change.
			if (uiAt != null)
			{
				m_UISprItem.atlas = uiAt;
			}
			m_UISprItem.spriteName = sprName;
			m_UISprItem.width = size;
			m_UISprItem.height = size;
		}
	}

	private void SetItemName(string name)
	{
		if (m_UILabItemName != null)
		{
			m_UILabItemName.text = name;
		}
	}
}
