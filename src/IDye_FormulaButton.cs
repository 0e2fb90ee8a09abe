/*
 * Base class for the group tabs of the formula list. Each subclass supplies its group's entries
 * through CollectDataList. It can use GroupItemSpriteAndAtlas to resolve a reward's icon and name,
 * and SortContent to order entries into m_ContentList. A click reports the button's e_Type to the
 * single handler registered with SetDelegate, and SetFocus swaps between a normal and a focused
 * look.
 */
using UnityEngine;
using System.Collections.Generic;
using static DyeSystem;

public abstract class IDye_FormulaButton : MonoBehaviour {
	public delegate void OnClickButton(DyeGroup ieGroup);

	/// <summary>
	/// Set by subclasses; this value is passed to the click handler.
	/// </summary>
	protected DyeGroup e_Type;
	#region SerializeField
	/// <summary>
	/// The three style lists are read at index 0 for the unfocused look and at index 1 for the
	/// focused look, so each needs at least two entries.
	/// </summary>
	[SerializeField] private List<string>               m_BtnSpriteName;
	[SerializeField] private List<Color>                m_BtnLabelColor;
	[SerializeField] private List<Color>                m_EffectColor;

	[SerializeField] private UISprite[]                 m_BtnSprite;
	[SerializeField] private UILabel                    m_BtnName;
	#endregion

	protected event OnClickButton m_ClickEvent;
	public DyeGroup Type {
		get { return e_Type; }
	}

	protected bool m_IsFocused = false;
	protected List<FormulaItemData> m_ContentList = new List<FormulaItemData>();

	/// <summary>
	/// Setup button click delegate
	/// </summary>
	/// <param name="iClickDelegate">i click delegate.</param>
	public void SetDelegate(OnClickButton iClickDelegate) {
		if (iClickDelegate != null) {
			// Assignment replaces any earlier handler rather than adding one, and a null argument
			// keeps the current handler.
			m_ClickEvent = iClickDelegate;
		}
	}

	void OnClick() {
		// Clicking the tab that is already focused does nothing, so the handler only sees group
		// changes.
		if (m_IsFocused) return;
		if (m_ClickEvent != null) {
			m_ClickEvent(e_Type);
		}
	}

	public virtual void SetFocus(bool iIsFocus) {
		if (m_BtnSprite == null) {
			SWDApplication.UniDebug("Dye_GroupButton_Item.FocuceSwitch m_BtnSprite is Null");
			return;
		}

		if (iIsFocus) {
			for (int i = 0; i < m_BtnSprite.Length; i++) {
				m_BtnSprite[i].spriteName = m_BtnSpriteName[1];
				m_BtnSprite[i].MakePixelPerfect();
			}

			m_BtnName.color              = m_BtnLabelColor[1];
			m_BtnName.effectColor        = m_EffectColor[1];
		}else {
			for (int i = 0; i < m_BtnSprite.Length; i++) {
				m_BtnSprite[i].spriteName = m_BtnSpriteName[0];
				m_BtnSprite[i].MakePixelPerfect();
			}

			m_BtnName.color           = m_BtnLabelColor[0];
			m_BtnName.effectColor     = m_EffectColor[0];
		}
	}

	public abstract List<FormulaItemData> CollectDataList();

	/// <summary>
	/// Fills the three ref strings for a clothes or item reward. It returns false only when that
	/// record is missing, leaving the strings unchanged; any other reward type returns true without
	/// touching them.
	/// </summary>
	protected bool GroupItemSpriteAndAtlas(ENUM_DrawingBoxDataAwardType ieType, int iGUID,
	                                       ref string iAtlas, ref string iSpriteName,
	                                       ref string iBoxName) {
		switch (ieType) {
			case ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Clothes: {
				S_Clothes_Tmp tmpClothesData = GameDataDB.ClothesDB.GetData(iGUID);
				if(tmpClothesData == null) return false;

				S_GirlClothesType_Tmp tmpClothesType = GameDataDB.GirlClothesTypeDB.GetData(tmpClothesData.GetGirlClothesTypeGUID());

				// A clothes icon joins the clothes icon path with the position icon name of its
				// clothes type.
				iSpriteName = tmpClothesData.IconPath + tmpClothesType.PositionIconName;
				
				iAtlas           = tmpClothesData.IconAtlas;
				iBoxName         = tmpClothesData.Name;
				break;
			}

			case ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item: {
				S_Item_Tmp tmpItemData = GameDataDB.ItemDB.GetData(iGUID);
				if(tmpItemData == null) return false;

				iAtlas           = tmpItemData.IconAtlas;
				iSpriteName      = tmpItemData.IconSprite;
				iBoxName         = tmpItemData.Name;
				break;
			}

			default: {
				break;
			}
		}

		return true;
	}

	/// <summary>
	/// Sorts the content.
	/// </summary>
	/// <param name="iContentList">I content list.</param>
	protected void SortContent(List<FormulaItemData> iContentList) {
		// Null or empty input leaves m_ContentList as it was.
		if (iContentList == null) { return; }
		if (iContentList.Count == 0) { return; }

		List<FormulaItemData> tmpContentList = new List<FormulaItemData>();

		// Groups entries by make status in the order Enum.GetValues returns them, sorted by value,
		// and sorts each group by GUID. Example: with statuses A=0 and B=1, the entries (B,5),
		// (A,9), (A,2) become (A,2), (A,9), (B,5). Entries whose status is not a declared enum
		// value are left out.
		foreach (var tmpType in System.Enum.GetValues(typeof(ENUM_MakeStatus))) {
			List<FormulaItemData> tmpTypeList = new List<FormulaItemData>();
			tmpTypeList = SortForType((ENUM_MakeStatus)tmpType, iContentList);

			if (tmpTypeList.Count != 0) {
				for (int i = 0; i < tmpTypeList.Count; i++) {
					tmpContentList.Add(tmpTypeList[i]);
				}
			}
		}

		// The result replaces the stored list; iContentList itself is not reordered.
		m_ContentList = tmpContentList;
	}

	/// <summary>
	/// Sorts for type.
	/// </summary>
	/// <returns>The for type.</returns>
	/// <param name="ieType">Ie type.</param>
	/// <param name="iContentList">I content list.</param>
	private List<FormulaItemData> SortForType(ENUM_MakeStatus ieType, List<FormulaItemData> iContentList) {
		List<FormulaItemData> tmpList = new List<FormulaItemData>();

		tmpList = iContentList.FindAll(_Data => _Data.e_MakeStatus == ieType);

		if (tmpList.Count != 0) {
			// List.Sort is not stable, so entries with equal GUIDs may come out in any order.
			tmpList.Sort(((x, y) => {
				return x.GUID.CompareTo(y.GUID);
			}));
		}

		return tmpList;
	}
}
