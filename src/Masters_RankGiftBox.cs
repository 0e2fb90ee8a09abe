/*
 * Fills one rank-range row of a reward list. Two labels hold the rank bounds, and there are three
 * item slots, each made of a sprite and a count label. SetItem takes slots 1 and 2 as required
 * arguments and slot 0 as optional trailing ones. AddExplain_0/1/2 attach an ItemExplainButton
 * carrying an id and award type to the matching slot's sprite object.
 */
using UnityEngine;

public class Masters_RankGiftBox : MonoBehaviour
{
	[SerializeField] private UILabel uiLabRankL;
	[SerializeField] private UILabel uiLabRankR;

	[SerializeField] private UISprite uiSprItem_0;
	[SerializeField] private UILabel uiLabItemCount_0;

	[SerializeField] private UISprite uiSprItem_1;
	[SerializeField] private UILabel uiLabItemCount_1;

	[SerializeField] private UISprite uiSprItem_2;
	[SerializeField] private UILabel uiLabItemCount_2;

	public bool isUnload
	{
		get; set;
	}

	#region Function method.
	public void SetRank(int rankL, int rankR)
	{
		if(uiLabRankL != null)
		{
			uiLabRankL.text = rankL.ToString();
		}
		if(uiLabRankR != null)
		{
			uiLabRankR.text = rankR.ToString();
		}
	}
	
	public void SetItem(int count_1, int count_2, string sprName_1, string sprName_2, UIAtlas uiAt_1 = null, UIAtlas uiAt_2 = null, int count_0 = 0, string sprName_0 = null, UIAtlas uiAt_0 = null)
	{
		// 道具count。
		if(uiLabItemCount_1 != null)
		{
			// A zero count clears the label, so the slot shows an icon with no number.
			if(count_1 == 0)
			{
				uiLabItemCount_1.text = string.Empty;
			}
			else
			{
				uiLabItemCount_1.text = count_1.ToString();
			}
		}
		if(uiLabItemCount_2 != null)
		{
			if(count_2 == 0)
			{
				uiLabItemCount_2.text = string.Empty;
			}
			else
			{
				uiLabItemCount_2.text = count_2.ToString();
			}
		}
		
		// 道具sprite。
		if(uiSprItem_1 != null)
		{
			if(uiAt_1 != null)
			{
				uiSprItem_1.atlas = uiAt_1;
			}
			uiSprItem_1.spriteName = sprName_1;
		}
		if(uiSprItem_2 != null)
		{
			if(uiAt_2 != null)
			{
				uiSprItem_2.atlas = uiAt_2;
			}
			uiSprItem_2.spriteName = sprName_2;
		}

		// 道具0。
		if(uiLabItemCount_0 != null)
		{
			if(count_0 == 0)
			{
				uiLabItemCount_0.text = string.Empty;
			}
			else
			{
				uiLabItemCount_0.text = count_0.ToString();
			}
		}
		// When the caller omits slot 0, its count label is cleared and its sprite name is set to
		// null, while its atlas keeps its current value.
		if(uiSprItem_0 != null)
		{
			if(uiAt_0 != null)
			{
				uiSprItem_0.atlas = uiAt_0;
			}
			uiSprItem_0.spriteName = sprName_0;
		}
	}

	public void AddExplain_0(int GUID, ENUM_DrawingBoxDataAwardType type)
	{
		if(uiSprItem_0 != null)
		{
			// Each call adds a new component, so calling it again on the same box leaves the
			// earlier buttons in place.
			ItemExplainButton explainBt = uiSprItem_0.gameObject.AddComponent<ItemExplainButton>();
			explainBt.SetData(GUID, type);
		}
	}

	public void AddExplain_1(int GUID, ENUM_DrawingBoxDataAwardType type)
	{
		if(uiSprItem_1 != null)
		{
			ItemExplainButton explainBt = uiSprItem_1.gameObject.AddComponent<ItemExplainButton>();
			explainBt.SetData(GUID, type);
		}
	}

	public void AddExplain_2(int GUID, ENUM_DrawingBoxDataAwardType type)
	{
		if(uiSprItem_2 != null)
		{
			ItemExplainButton explainBt = uiSprItem_2.gameObject.AddComponent<ItemExplainButton>();
			explainBt.SetData(GUID, type);
		}
	}
	#endregion
}
