/*
 * Shows one furniture suit when clicked: its piece names, sample sprites, ability bonuses and
 * either a set or a reward button. Start loads the suit's table row through SearchFurniture into
 * parallel arrays and caches the Select and Label children of each SelectLabel entry of the shared
 * item list. OnClick resets the samples to black with DelSuit, assigns sprites with SetSample and
 * clones bonus rows with SetValue. It then whitens and ticks each piece whose GUID is a key of the
 * player's item data. The shared UI_SetFurnitureSuitItemList supplies the labels and buttons
 * toggled here and collects the bonus row clones.
 */
using UnityEngine;

public class UI_FurnitureShow : MonoBehaviour
{
	[SerializeField]
	private UI_SetFurnitureSuitItemList FurnitureSuitItemList;

	private UILabel targetUILabel;

	private Transform targetLabel;

	private Transform targetSelect;

	/// <summary>
	/// Index into the item list's SetButton and RewardButton lists that picks which of those
	/// buttons this entry reveals.
	/// </summary>
	public int SwitchFunction;

	/// <summary>
	/// Suit key looked up in FurnitureSuitDB by Start.
	/// </summary>
	public int SuitNumber;

	/// <summary>
	/// Nine piece GUIDs in the order floor, wall, mural, carpet, bedside table, wardrobe, bed,
	/// dresser, chair; index m lines up with Select[m] and labelList[m].
	/// </summary>
	[SerializeField]
	private int[] furnitureGUID;

	[SerializeField]
	private Transform[] buttonShow;

	[SerializeField]
	private UILabel titleName;

	[SerializeField]
	private UISprite[] sampleFurniture;

	/// <summary>
	/// Ten sprite names, one more than the GUIDs because the wall has a left and a right sprite;
	/// entry i names the sprite of sampleFurniture[i].
	/// </summary>
	[SerializeField]
	private string[] sampleString;

	[SerializeField]
	private GameObject sample;

	[SerializeField]
	private UILabel valueLabel;

	[SerializeField]
	private UILabel nameLabel;

	[SerializeField]
	private UILabel thisName;

	/// <summary>
	/// Sentence GUIDs indexed by ability type value, so every AbilityType in the suit row must be a
	/// valid index here.
	/// </summary>
	[SerializeField]
	private global::System.Collections.Generic.List<int> abilityString;

	/// <summary>
	/// Filled in step with abilityValue by SearchFurniture, four entries per call; entry i of both
	/// lists describes the same bonus slot.
	/// </summary>
	private global::System.Collections.Generic.List<int> abilityType = new global::System.Collections.Generic.List<int>();

	private global::System.Collections.Generic.List<int> abilityValue = new global::System.Collections.Generic.List<int>();

	private global::System.Collections.Generic.List<Transform> labelList = new global::System.Collections.Generic.List<Transform>();

	private global::System.Collections.Generic.List<Transform> Select = new global::System.Collections.Generic.List<Transform>();

	private int suitCount;

	[SerializeField]
	private GameObject furnitureSetButton;

	[SerializeField]
	private GameObject rewardButton;

	[SerializeField]
	private UIPanel Button_FurnitureShow;

	/// <summary>
	/// True shows the set button, false the reward button.
	/// </summary>
	private bool flagTag;

	[SerializeField]
	private float x_move;

	private void Start()
	{
		// Runs before the loop so furnitureGUID is filled; the loop keeps Select and labelList in
		// SelectLabel order, which OnClick indexes alongside furnitureGUID.
		SearchFurniture(SuitNumber);
		for (int i = 0; i < FurnitureSuitItemList.SelectLabel.Count; i++)
		{
			targetSelect = FurnitureSuitItemList.SelectLabel[i].transform.Find("Select");
			targetLabel = FurnitureSuitItemList.SelectLabel[i].transform.Find("Label");
			Select.Add(targetSelect);
			labelList.Add(targetLabel);
		}
	}

	private void OnClick()
	{
		// Clicks are ignored while the show panel's alpha is below 1.
		if (!(Button_FurnitureShow.alpha < 1f))
		{
			FurnitureSuitItemList.SuitClickOffon = true;
			DelSuit();
			SetSample();
			SetValue();
			titleName.text = thisName.text;
			suitCount = 0;
			for (int i = 0; i < buttonShow.Length; i++)
			{
				buttonShow[i].gameObject.SetActive(value: true);
			}
			// Every entry's set and reward buttons are hidden first, so only the one chosen by
			// SwitchFunction below ends up visible.
			for (int j = 0; j < FurnitureSuitItemList.SetButton.Count; j++)
			{
				FurnitureSuitItemList.SetButton[j].SetActive(value: false);
			}
			for (int k = 0; k < FurnitureSuitItemList.RewardButton.Count; k++)
			{
				FurnitureSuitItemList.RewardButton[k].SetActive(value: false);
			}
			for (int l = 0; l < FurnitureSuitItemList.SelectLabel.Count; l++)
			{
				targetUILabel = labelList[l].GetComponent<UILabel>();
				targetUILabel.text = GameDataDB.ItemDB.GetData(furnitureGUID[l]).Name;
				FurnitureSuitItemList.SelectLabel[l].SetActive(value: true);
			}
			// Each owned item key is checked against all nine piece GUIDs; a match ticks Select[m]
			// and whitens the matching sample, undoing DelSuit's black.
			foreach (int key in SWDApplication.instance.roleSystem.m_PlayerRoleData.sItemData.Keys)
			{
				for (int m = 0; m < Select.Count; m++)
				{
					if (key != furnitureGUID[m])
					{
						continue;
					}
					Select[m].gameObject.SetActive(value: true);
					// Piece index maps to sample index because the wall has two samples: m 0
					// lights sample 0, m 1 lights samples 1 and 2, and m of 2 or more lights m +
					// 1, so the carpet at m 3 lights sample 4.
					switch (m)
					{
					case 0:
						sampleFurniture[m].color = Color.white;
						suitCount++;
						break;
					case 1:
						sampleFurniture[1].color = Color.white;
						sampleFurniture[2].color = Color.white;
						suitCount++;
						break;
					default:
						sampleFurniture[m + 1].color = Color.white;
						suitCount++;
						break;
					}
				}
			}
			// The reward flag is read per data.Flag here, as in SearchFurniture, and it decides
			// between the set button and the reward button.
			S_FurnitureSuit_Tmp data = GameDataDB.FurnitureSuitDB.GetData(SuitNumber);
			flagTag = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sFurnitureRewardFlag.GetFlag((data != null) ? data.Flag : SuitNumber);
			if (flagTag)
			{
				furnitureSetButton.SetActive(value: true);
				rewardButton.SetActive(value: false);
				FurnitureSuitItemList.SetButton[SwitchFunction].SetActive(value: true);
			}
			else if (!flagTag)
			{
				furnitureSetButton.SetActive(value: false);
				rewardButton.SetActive(value: true);
				FurnitureSuitItemList.RewardButton[SwitchFunction].SetActive(value: true);
			}
		}
	}

	private void SearchFurniture(int SuitGUID)
	{
		// When the suit has no row, the arrays keep their serialized values and flagTag stays
		// unchanged.
		S_FurnitureSuit_Tmp data = GameDataDB.FurnitureSuitDB.GetData(SuitGUID);
		if (data != null)
		{
			furnitureGUID[0] = data.FloorGUID;
			furnitureGUID[1] = data.WallGUID;
			furnitureGUID[2] = data.MuralGUID;
			furnitureGUID[3] = data.CarpetGUID;
			furnitureGUID[4] = data.BesideTableGUID;
			furnitureGUID[5] = data.WardrobeGUID;
			furnitureGUID[6] = data.BedGUID;
			furnitureGUID[7] = data.DresserGUID;
			furnitureGUID[8] = data.ChairGUID;
			sampleString[0] = string.Format("Furniture_{0}", data.FloorGUID);
			sampleString[1] = string.Format("Furniture_{0}_L", data.WallGUID);
			sampleString[2] = string.Format("Furniture_{0}_R", data.WallGUID);
			sampleString[3] = string.Format("Furniture_{0}", data.MuralGUID);
			sampleString[4] = string.Format("Furniture_{0}", data.CarpetGUID);
			sampleString[5] = string.Format("Furniture_{0}", data.BesideTableGUID);
			sampleString[6] = string.Format("Furniture_{0}", data.WardrobeGUID);
			sampleString[7] = string.Format("Furniture_{0}", data.BedGUID);
			sampleString[8] = string.Format("Furniture_{0}", data.DresserGUID);
			sampleString[9] = string.Format("Furniture_{0}", data.ChairGUID);
			// These append rather than overwrite, so each call adds four slots; Start is the only
			// caller here.
			abilityType.Add(data.AbilityType1);
			abilityType.Add(data.AbilityType2);
			abilityType.Add(data.AbilityType3);
			abilityType.Add(data.AbilityType4);
			abilityValue.Add(data.AbilityValue1);
			abilityValue.Add(data.AbilityValue2);
			abilityValue.Add(data.AbilityValue3);
			abilityValue.Add(data.AbilityValue4);
		}
		if (data != null)
		{
			flagTag = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sFurnitureRewardFlag.GetFlag(data.Flag);
		}
	}

	private void DelSuit()
	{
		// Unticks every piece and blackens every sample before OnClick whitens owned ones; the
		// loops run to sampleString.Length, so sampleFurniture must be at least that long.
		for (int i = 0; i < Select.Count; i++)
		{
			Select[i].gameObject.SetActive(value: false);
		}
		for (int j = 0; j < sampleString.Length; j++)
		{
			sampleFurniture[j].color = Color.black;
		}
		for (int k = 0; k < sampleString.Length; k++)
		{
			sampleFurniture[k].color = Color.black;
		}
	}

	private void SetSample()
	{
		// The atlas comes from ResourceManager.GetRoom with the same name that becomes the sprite
		// name.
		for (int i = 0; i < sampleFurniture.Length; i++)
		{
			sampleFurniture[i].atlas = ResourceManager.Instance.GetRoom(sampleString[i]);
			sampleFurniture[i].spriteName = sampleString[i];
		}
	}

	private void SetValue()
	{
		for (int i = 0; i < abilityType.Count; i++)
		{
			// Zero-valued slots are skipped but still advance i, so gaps stay: values 5, 0, 3, 0
			// place clones at x and at x + 2 * x_move.
			if (abilityValue[i] != 0)
			{
				nameLabel.text = GetSystemSentence(abilityString[abilityType[i]]);
				valueLabel.text = $"+{abilityValue[i]}";
				GameObject gameObject = Object.Instantiate(sample) as GameObject;
				FurnitureSuitItemList.sampleTransform.Add(gameObject);
				// The clone takes the sample's parent, its local position shifted by x_move * i
				// and its scale, and is recorded in the item list's sampleTransform.
				gameObject.transform.parent = sample.transform.parent;
				gameObject.transform.localPosition = new Vector3(sample.transform.localPosition.x + x_move * (float)i, sample.transform.localPosition.y, sample.transform.localPosition.z);
				gameObject.transform.localScale = new Vector3(sample.transform.localScale.x, sample.transform.localScale.y, sample.transform.localScale.z);
				gameObject.SetActive(value: true);
			}
		}
	}

	private string GetSystemSentence(int sentenceGuid)
	{
		// A GUID with no sentence row yields an empty string.
		S_Sentence_Tmp data = GameDataDB.SentenceDB.GetData(sentenceGuid);
		if (data != null)
		{
			return data.Sentence;
		}
		return string.Empty;
	}
}
