/*
 * Drives the formula list: one button per DyeGroup chooses which group's recipes fill the scroll
 * view, and choosing an entry opens its detail page through the dye system. OpenUI wires every
 * button back to GroupButtonClick, shows the requested group, then fades in and runs the stored
 * callback once the fade finishes.
 */
using UnityEngine;
using System.Collections.Generic;
using static DyeSystem;

public class Dye_FormulaManage : MonoBehaviour {
	#region SerializeField
	[SerializeField] private List<IDye_FormulaButton>  m_GroupButtons;
	[SerializeField] private UI_ScrollViewMultiple     m_FormulaScrollView;
	[SerializeField] private GameObject                m_NoFormulaLabel;
	#endregion

	#region PrivateVariable
	/// <summary>
	/// Not cleared after it runs, so a later OpenUI with a null callback runs the previous one
	/// again.
	/// </summary>
	private System.Action m_Callbakc = null;
	#endregion

	/// <summary>
	/// 開啟配方介面
	/// </summary>
	/// <param name="iCallback">介面開啟完成後，要做什麼</param>
	/// <param name="iGroup">開啟時，要顯示的配方種類</param>
	public void OpenUI(System.Action iCallback, DyeGroup iGroup) {
		if(iCallback != null) {
			m_Callbakc = iCallback;
		}

		SetDelegate();
		GroupButtonClick(iGroup);

		UIFade.FadeInFadeOut(this.gameObject, null, FadeInFinish);
	}

	/// <summary>
	/// Setdelegate to button
	/// </summary>
	private void SetDelegate() {
		if (m_GroupButtons != null) {
			for (int i = 0; i < m_GroupButtons.Count; i++) {
				m_GroupButtons[i].SetDelegate(GroupButtonClick);
			}
		}
	}

	private void FadeInFinish(object iObj) {
		if (m_Callbakc != null) {
			m_Callbakc();
		}
	}

	private void SetNoFormulaLabel(bool iIsEnable) {
		if (m_NoFormulaLabel != null) {
			m_NoFormulaLabel.gameObject.SetActive(iIsEnable);
		}
	}

	public void GroupButtonClick(DyeGroup ieGroup) {
		// Max stands for no group and only shows the empty-list label.
		if (ieGroup == DyeGroup.Max) {
			SetNoFormulaLabel(true);
			return;
		}

		// Buttons are indexed by the enum value, so m_GroupButtons must be ordered like DyeGroup;
		// a group whose value is 1 uses the second button.
		IDye_FormulaButton tmpButton = m_GroupButtons[(int)ieGroup];
		if (tmpButton != null) {
			List<FormulaItemData> dataList = tmpButton.CollectDataList();
			if (dataList == null || dataList.Count == 0) {
				SetNoFormulaLabel(true);
			}else {
				SetNoFormulaLabel(false);
			}

			// Initialised even with a null or empty list, so the previous group's entries are
			// replaced.
			if (m_FormulaScrollView != null) {
				m_FormulaScrollView.Initial(dataList, FormulaItemSelect);
			}

			// Only the chosen button stays focused. IDye_FormulaButton ignores clicks on a focused
			// button, so picking the current group again does nothing.
			if (m_GroupButtons != null) {
				for (int i = 0; i < m_GroupButtons.Count; i++) {
					m_GroupButtons[i].SetFocus(false);
				}

				tmpButton.SetFocus(true);
			}
		}
	}

	protected void FormulaItemSelect(IScrollViewElement iElement) {
		// Elements that are not a Dye_FormulaItem, or that have no data, are ignored.
		Dye_FormulaItem tmpItem = iElement as Dye_FormulaItem;
		if(tmpItem != null && tmpItem.Data != null) {
			SWDApplication.instance.dyeSystem.OpenDetailPage(tmpItem.Data);
		}
	}

	public void FadeOutUI() {
		UIFade.FadeInFadeOut(null, this.gameObject, null);
	}
}
