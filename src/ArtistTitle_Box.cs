/*
 * Shows one title level as a clickable box with a text label and one state object per EState.
 * Clicks go through onClick, carrying the index its owner assigned.
 */
using UnityEngine;

/// <summary>
/// <para>用於顯示某種藝人等級的方塊。</para>
/// </summary>
public class ArtistTitle_Box : MonoBehaviour
{
	/// <summary>
	/// <para>按鈕公用事件。</para>
	/// </summary>
	public OnClickHandler onClick;

	/// <summary>
	/// <para>文字標籤。</para>
	/// </summary>
	[SerializeField]
	private UILabel uiLabText;

	/// <summary>
	/// <para>狀態顯示集合。</para>
	/// </summary>
	[SerializeField]
	private GameObject[] stateGOs;

	/// <summary>
	/// <para>容器的位置索引值。</para>
	/// </summary>
	public int index { get; set; }

	/// <summary>
	/// <para>按下按鈕。</para>
	/// </summary>
	private void OnClick()
	{
		// Passes itself so the handler can read its index.
		if (onClick != null)
			onClick(this);
	}

	[SerializeField]
	private UIButton uiButton;

	/// <summary>
	/// <para>設置容器名稱文字。</para>
	/// </summary>
	public void SetText(string title)
	{
		if (uiLabText != null)
			uiLabText.text = title;
	}

	/// <summary>
	/// <para>狀態集合。</para>
	/// </summary>
	public enum EState
	{
		Now, Yet, Already
	}

	/// <summary>
	/// <para>根據狀態設置對應物件是顯示與否。</para>
	/// </summary>
	public void SetState(EState state)
	{
		if (stateGOs == null)
		{
			SWDApplication.UniWarningDebug("未設置按鈕物件實例");
			return;
		}
		// One object is needed per EState, because the state's integer value picks the array slot:
		// Now 0, Yet 1, Already 2.
		if (stateGOs.Length < System.Enum.GetNames(typeof(EState)).Length)
		{
			SWDApplication.UniWarningDebug("按鈕物件實例數量不足");
			return;
		}

		for (int i = 0; i < stateGOs.Length; i++)
		{
			if (stateGOs[i] == null)
				continue;

			stateGOs[i].SetActive(false);
		}

		if (stateGOs[(int)state] != null)
			stateGOs[(int)state].SetActive(true);

		// The button's tween target follows the state object now shown.
		if (uiButton != null)
			uiButton.tweenTarget = stateGOs[(int)state];
	}

	/// <summary>
	/// <para>執行被點擊時刻的委派宣告。</para>
	/// </summary>
	public delegate void OnClickHandler(ArtistTitle_Box box);
}
