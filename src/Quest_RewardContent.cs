/*
 * Shows one reward slot as either a clothes view or an item view, activating one and hiding the
 * other.
 */
using UnityEngine;

public class Quest_RewardContent : MonoBehaviour
{
	public GameObject clothesReward;
	public GameObject itemReward;
	public UISprite clothesRewardIcon;	// not the same as item reward icon
	public UISprite itemRewardIcon;
	public UILabel itemRewardCount;
	
	void Start()
	{
		
	}
	
	public void SetClothesRewardAndShow(int clothesGUID)
	{
		clothesReward.SetActive(true);
		itemReward.SetActive(false);
	}
	
	/// <summary>
	/// The atlas is set before the sprite name so the name resolves in the new atlas; the icon
	/// takes that sprite's size from the atlas and the count reads like x 5.
	/// </summary>
	public void SetItemRewardAndShow(string itemIcon, int itemCount, UIAtlas uiAt = null)
	{
		if(uiAt != null)
		{
			itemRewardIcon.atlas = uiAt;
		}
		itemRewardIcon.spriteName = itemIcon;
		itemRewardIcon.width = itemRewardIcon.GetAtlasSprite().width;
		itemRewardIcon.height = itemRewardIcon.GetAtlasSprite().height;
		itemRewardCount.text = "x " + itemCount.ToString();
		itemReward.SetActive(true);
		clothesReward.SetActive(false);
	}
}
