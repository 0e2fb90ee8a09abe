/*
 * Works as a press-and-hold control: pressing shows ChatVoiceRecognize and starts recognition on
 * ChatRoom, and releasing hides it and stops recognition. Nothing happens while ChatVoiceRecognize
 * is unassigned.
 */
using UnityEngine;

public class UI_ChatVoiceRecognize : MonoBehaviour {

	public UI_ChatRoom ChatRoom;
	public GameObject ChatVoiceRecognize;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

    void OnPress(bool isDown)
    {
        if (null != ChatVoiceRecognize)
        {
            if (isDown)
            {
                ChatVoiceRecognize.SetActive(true);

                ChatRoom.StartRecognize();
            }
            else
            {
                ChatVoiceRecognize.SetActive(false);

                ChatRoom.StopRecognize();
            }
        }
    }
}
