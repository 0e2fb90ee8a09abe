/*
 * Fills the button label from a cached system sentence at start, and on click asks the linked chat
 * room for previous world messages.
 */
using UnityEngine;

public class UI_ChatPreviousMsgButton : MonoBehaviour
{
	public UI_ChatRoom ChatRoom;

	public UILabel Label;

	/// <summary>
	/// Shared by all instances; if the lookup returns null, the next Start retries it.
	/// </summary>
	private static string staticPreviousLabelString = null;

	private void Start()
	{
		if (staticPreviousLabelString == null)
		{
			staticPreviousLabelString = SentenceManager.GetSystemSentence(24007);
		}
		if (staticPreviousLabelString != null && Label != null)
		{
			Label.text = staticPreviousLabelString;
		}
	}
	
	// Update is called once per frame
	private void Update()
	{
	}

	private void OnClick()
	{
		if (ChatRoom != null)
		{
			ChatRoom.PreviousWorldMsgClick();
		}
	}
}
