using UnityEngine;

public class UI_ChatRecording : MonoBehaviour
{
	public UI_ChatRoom ChatRoom;

	public GameObject ChatRecording;

	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
	    
	}

    /// <summary>
    /// Recording depends on ChatRecording being set; without it, presses neither show the indicator
    /// nor record.
    /// </summary>
    private void OnPress(bool isDown)
	{
		if (ChatRecording != null)
		{
			if (isDown)
			{
				ChatRecording.SetActive(true);
				ChatRoom.StartRecord();
			}
			else
			{
				ChatRecording.SetActive(false);
				ChatRoom.StopRecord();
			}
		}
	}
}
