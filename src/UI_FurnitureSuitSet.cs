/*
 * Drives the suit browser's buttons: one component serves as left or right page arrow, back
 * button, show-value button or help button, chosen by buttonFunction. A page holds four suit IDs
 * from GameDataDB.GetFurnitureSuitArray, handed to the item list through DelSuit. Each arrow keeps
 * its own page counter and copies it to the other arrow after a move.
 */
using UnityEngine;

public class UI_FurnitureSuitSet : MonoBehaviour
{
	private enum ButtonFunction
	{
		None,
		RoomSetLeft,
		RoomSetRight,
		RoomSetBackToSet,
		RoomSetShowValue,
		SuitHelp
	}

	[SerializeField]
	private ButtonFunction buttonFunction;

	[SerializeField]
	private GameObject RoomSetLeft;

	[SerializeField]
	private GameObject RoomSetRight;

	[SerializeField]
	private GameObject TitleName;

	[SerializeField]
	private UI_SetFurnitureSuitItemList furSuitList;

	private int GroupNumber;

	private int[] furnitureSuitsID;

	private int page;

	private int maxPage;

	private int[] furnitureSuitArray;

	[SerializeField]
	private int m_GUID;

	[SerializeField]
	private Transform[] buttonShow;

	private void Start()
	{
		GroupNumber = 4;
		furnitureSuitsID = new int[GroupNumber];
		furnitureSuitArray = GameDataDB.GetFurnitureSuitArray();
		// Last page index with four suits per page: 9 suits give (9 - 1) / 4 = 2, so pages 0 to 2.
		maxPage = (furnitureSuitArray.Length - 1) / GroupNumber;
		if (maxPage < 0)
		{
			maxPage = 0;
		}
		// Only the object named Button_Help loads the first page at start.
		if (base.name == "Button_Help")
		{
			ChangePage(0);
		}
	}

	private void ChangePage(int changePage)
	{
		// Slots past the end of the suit array get 0: page 2 of 9 suits takes index 8 and then
		// three zeros.
		int suitIndex = changePage * GroupNumber;
		for (int i = 0; i < furnitureSuitsID.Length; i++)
		{
			if (suitIndex < furnitureSuitArray.Length)
			{
				furnitureSuitsID[i] = furnitureSuitArray[suitIndex];
			}
			else
			{
				furnitureSuitsID[i] = 0;
			}
			suitIndex++;
		}
		furSuitList.DelSuit(furnitureSuitsID);
	}

	private void OnClick()
	{
		switch (buttonFunction)
		{
		case ButtonFunction.RoomSetLeft:
		{
			// The left arrow hides itself on the move that reaches page 0: from page 1 it hides,
			// then steps to 0.
			if (page <= 1)
			{
				RoomSetLeft.SetActive(value: false);
			}
			if (page <= 0)
			{
				break;
			}
			ChangePage(--page);
			UI_FurnitureSuitSet rightArrow = RoomSetRight.GetComponent<UI_FurnitureSuitSet>();
			rightArrow.page = page;
			RoomSetRight.SetActive(value: true);
			break;
		}
		case ButtonFunction.RoomSetRight:
		{
			// Mirror of the left arrow: with maxPage 2, a click on page 1 hides the right arrow
			// and moves to page 2.
			if (page >= maxPage - 1)
			{
				RoomSetRight.SetActive(value: false);
			}
			if (page >= maxPage)
			{
				break;
			}
			ChangePage(++page);
			UI_FurnitureSuitSet leftArrow = RoomSetLeft.GetComponent<UI_FurnitureSuitSet>();
			leftArrow.page = page;
			RoomSetLeft.SetActive(value: true);
			break;
		}
		case ButtonFunction.RoomSetBackToSet:
			// Both item list flags are cleared; buttonShow entries are shown again only while
			// TitleName is inactive.
			furSuitList.SuitClickOffon = false;
			furSuitList.SuitValueOffon = false;
			if (!TitleName.activeSelf)
			{
				for (int j = 0; j < buttonShow.Length; j++)
				{
					buttonShow[j].gameObject.SetActive(value: true);
				}
			}
			break;
		case ButtonFunction.RoomSetShowValue:
			furSuitList.ClearCountAility();
			furSuitList.SuitValueOffon = true;
			for (int i = 0; i < buttonShow.Length; i++)
			{
				buttonShow[i].gameObject.SetActive(value: true);
			}
			break;
		case ButtonFunction.SuitHelp:
			HelperManager.OpenHelper(m_GUID);
			break;
		}
	}
}
