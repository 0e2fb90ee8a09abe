/*
 * Fills in and shows a confirmation window. The window type picks the system sentence for the
 * label and retargets the OK button's CloseUpButtonEvent, so pressing OK then accepts the photo or
 * shares it.
 */
using UnityEngine;

public class CloseUpCheckWindows : MonoBehaviour 
{

	public string messageString;
	public UILabel label;
	public GameObject parent;
	public GameObject checkOk;
	public GameObject checkCancel;

	void Start () 
	{
	
	}

	public void SetupCheckActionMessage(CheckWindowType type, int parameter)
	{
		 
		Debug.Log("CheckActionMessage");

		// Any type other than these two leaves messageString and the OK action unchanged, yet the
		// window is still shown.
		switch(type)
		{
			case CheckWindowType.AcceptMagazinePhoto:

				messageString = SentenceManager.GetSystemSentence(5204);

				CloseUpButtonEvent event_check_1 = checkOk.GetComponent<CloseUpButtonEvent>();
				event_check_1.closeUpEvent = CloseUpButtonEvent.CUEvent.CU_AcceptPhoto;
				
			break;

			case CheckWindowType.UploadToFacebook:

                messageString = SentenceManager.GetSystemSentence(5205);
                
                CloseUpButtonEvent event_check_2 = checkOk.GetComponent<CloseUpButtonEvent>();
                event_check_2.closeUpEvent = CloseUpButtonEvent.CUEvent.CU_ShareToFB;
				
			break;

		};

		label.text = messageString;
		Debug.Log(messageString);
		parent.SetActive(true);
	}
	
}
