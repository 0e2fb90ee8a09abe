/*
 * Shows the player's title levels for one of five specialty categories, lets the player rotate
 * between categories, and lets them inspect a title's conditions. OpenSystem picks the starting
 * category from the group of the role's current title. GetTitleData then rebuilds the title list
 * and the focused index, and the results go to ArtistTitleUIManager as buttons, a focus title and
 * condition rows. The manager calls back into OnTurn, OnClickBox and OnReturn, and m_IsTurn blocks
 * new turns until the manager reports the turn finished.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// <para>用於藝人稱號所有邏輯與資料操作的執行實例。</para>
/// </summary>
public class ArtistTitleSystem : MonoBehaviour
{
	/// <summary>
	/// <para>當前類別下的所有稱號集合。</para>
	/// </summary>
	private List<TitleContent> m_CurrAllTitles;

	/// <summary>
	/// <para>關閉時刻回報事件。</para>
	/// </summary>
	private OnFinishedHandler onFinished;

	/// <summary>
	/// <para>介面管理。</para>
	/// </summary>
	[SerializeField]
	private ArtistTitleUIManager uiManager;

	#region 系統外觀效果處理慾變數
	/// <summary>
	/// <para>當前類別。</para>
	/// </summary>
	private ESavvyType m_CurrType;

	/// <summary>
	/// <para>是否進行輪替中的旗標。</para>
	/// </summary>
	private bool m_IsTurn;
	#endregion

	/// <summary>
	/// <para>當前選取的稱號索引。</para>
	/// </summary>
	private int m_CurrChoosed;

	/// <summary>
	/// <para>傳回藝人專長性質類別。</para>
	/// </summary>
	public enum ESavvyType
	{
		/// <summary>
		/// Order matters: the integer value indexes the manager's angle table, is the group ID
		/// looked up in ArtistTitleGroupDB and is cast to ENUM_SavvyType.
		/// </summary>
		Acting, Song, Model, Host, Dance
	}

	/// <summary>
	/// <para>結束時刻的委派宣告。</para>
	/// </summary>
	public delegate void OnFinishedHandler(object obj);

	/// <summary>
	/// <para>內容宣告。</para>
	/// </summary>
	public class TitleContent
	{
		/// <summary>
		/// <para>稱號編號。</para>
		/// </summary>
		public int guid;

		/// <summary>
		/// <para>稱號的描述。</para>
		/// </summary>
		public string title;

		/// <summary>
		/// <para>當前狀態。</para>
		/// </summary>
		public ArtistTitle_Box.EState state;
	}

	/// <summary>
	/// <para>開啟系統。</para>
	/// </summary>
	public void OpenSystem(OnFinishedHandler onFinished)
	{
		this.onFinished = onFinished;

		// Without a UI manager nothing is shown and the finish callback runs at once with null.
		if (uiManager == null)
		{
			SWDApplication.UniWarningDebug("Warning:找不到介面管理腳本實例:ArtistTitleUIManager");

			if (this.onFinished != null)
				this.onFinished(null);

			return;
		}

		// GetTitleData must run before the focus calls below, because they index the list it
		// builds.
		m_CurrType = (ESavvyType)SWDApplication.instance.titleSystem.GetTitleGroup(SWDApplication.instance.roleSystem.GetRole_Title());
		GetTitleData(m_CurrType);

		uiManager.SetTitleType(m_CurrType);
		uiManager.SetButtons(m_CurrAllTitles);
		uiManager.SetFocusTitle(GetTitleString());
		uiManager.SetFocusCondition(GetConditions());

		// Fading in comes last, after every widget has its content.
		uiManager.UISwitch(true);
	}

	/// <summary>
	/// <para>回首頁。</para>
	/// </summary>
	public void OnReturn()
	{
		// The finish callback does not run here; it runs in OnUIFadeOutFinished once the manager's
		// closing fade ends.
		uiManager.UISwitch(false, OnUIFadeOutFinished);
	}
	private void OnUIFadeOutFinished(object obj)
	{
		if (onFinished != null)
			onFinished(null);

		SWDApplication.ReleaseUnusedMemory();
	}

	/// <summary>
	/// <para>轉動方向。</para>
	/// </summary>
	public enum ETurnDirect
	{
		Forward, Retreat
	}

	/// <summary>
	/// <para>進行左右輪次旋轉。</para>
	/// </summary>
	public void OnTurn(ETurnDirect direct)
	{
		// Input is ignored while a turn animates, and only OnTurnFinished clears the flag, when
		// the manager calls it back.
		if (m_IsTurn)
			return;

		m_IsTurn = true;

		int currType = (int)m_CurrType;
		int typeCount = System.Enum.GetNames(typeof(ESavvyType)).Length;

		// Wraps around the enum: with five categories, Forward from Dance (4) gives 5, which
		// resets to 0 (Acting), and Retreat from Acting gives -1, which becomes 4.
		switch (direct)
		{
			case ETurnDirect.Forward:
				currType++;
				if (currType >= typeCount)
					currType = 0;
				break;
			case ETurnDirect.Retreat:
				currType--;
				if (currType < 0)
					currType = typeCount - 1;
				break;
		}

		m_CurrType = (ESavvyType)currType;

		GetTitleData(m_CurrType);

		uiManager.SetButtons(m_CurrAllTitles);
		uiManager.SetFocusTitle(GetTitleString());
		uiManager.SetFocusCondition(GetConditions());

		// The list, labels and conditions are already updated before the roulette starts turning.
		uiManager.ExecuteTurn(m_CurrType, OnTurnFinished);
	}

	/// <summary>
	/// <para>取得當前聚焦的稱號名稱。</para>
	/// </summary>
	private string GetTitleString()
	{
		// A box index past the end of the list, such as one of the '???' boxes, is pulled back to
		// the last title.
		m_CurrChoosed = Mathf.Clamp(m_CurrChoosed, 0, m_CurrAllTitles.Count - 1);

		int titleID = m_CurrAllTitles[m_CurrChoosed].guid;

		// If the GUID has no data row, the result is an empty string.
		S_ArtistTitleData_Tmp ds = GameDataDB.ArtistTitleDataDB.GetData(titleID);
		if (ds != null)
			return ds.TitleName;

		return string.Empty;
	}

	/// <summary>
	/// <para>取得稱號的條件敘述。</para>
	/// </summary>
	private TitleContent GetConditions()
	{
		m_CurrChoosed = Mathf.Clamp(m_CurrChoosed, 0, m_CurrAllTitles.Count - 1);

		return m_CurrAllTitles[m_CurrChoosed];
	}

	/// <summary>
	/// <para>當旋轉結束所做的事情。</para>
	/// </summary>
	private void OnTurnFinished(object obj)
	{
		m_IsTurn = false;
	}

	/// <summary>
	/// <para>取得稱號資料。</para>
	/// </summary>
	private void GetTitleData(ESavvyType type)
	{
		// A fresh list is built on each call, so a missing group leaves the list empty.
		m_CurrAllTitles = new List<TitleContent>();

		S_ArtistTitleGroup_Tmp titleGroup = GameDataDB.ArtistTitleGroupDB.GetData((int)type);
		if (titleGroup == null)
			return;

		// The ESavvyType value is cast straight to ENUM_SavvyType, so the two enums must share
		// numbering.
		int topSavvyTitleIndex = SWDApplication.instance.roleSystem.GetRole_SavvyTitle((ENUM_SavvyType)type);

		int[] titles = titleGroup.GetTitleGUIDs();

		for (int i = 1; i < titles.Length; i++) // 因為不顯示第0等的稱號，所以從1開始
		{
			int titleGuid = titles[i];

			S_ArtistTitleData_Tmp titleData = GameDataDB.ArtistTitleDataDB.GetData(titleGuid);
			// A missing data row is skipped, which shifts every later title down one list
			// position.
			if (titleData == null)
				continue;

			TitleContent content = new TitleContent();
			content.guid = titleData.GUID;
			content.title = titleData.TitleName;

			// Entry i of the list is level i, so the level equal to topSavvyTitleIndex + 1 is
			// marked Now, lower levels Already, and higher levels Yet.
			if (i == topSavvyTitleIndex + 1)
				content.state = ArtistTitle_Box.EState.Now; // 現行的
			else if (i <= topSavvyTitleIndex + 1)
				content.state = ArtistTitle_Box.EState.Already; // 已達成
			else
				content.state = ArtistTitle_Box.EState.Yet; // 尚未

			m_CurrAllTitles.Add(content);
		}

		// List index topSavvyTitleIndex holds the Now entry, which sits one position further on in
		// the GUID list. When that index runs past the end, focus moves to the last entry: 9 GUIDs
		// give 8 entries, so a value of 8 is capped to 7.
		m_CurrChoosed = topSavvyTitleIndex;
		if (m_CurrChoosed >= titles.Length - 1)
			m_CurrChoosed = titles.Length - 2;
	}

	/// <summary>
	/// <para>當點擊文字方塊時刻所做的事情。</para>
	/// </summary>
	public void OnClickBox(int boxIndex)
	{
		// boxIndex is the box's slot in the manager's boxs array, assigned in the manager's Awake.
		m_CurrChoosed = boxIndex;
		uiManager.SetFocusTitle(GetTitleString());
		uiManager.SetFocusCondition(GetConditions());
	}
}
