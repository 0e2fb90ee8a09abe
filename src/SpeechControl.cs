/*
 * Shows a speech bubble by activating its object and setting the speaker name and text;
 * CloseSpeechObject hides it again.
 */
using UnityEngine;

public class SpeechControl : MonoBehaviour {

    public GameObject speechObject;
    public UILabel speakerName;
    public UILabel speakContent;

	// Use this for initialization
	void Start () {
	
	}

    public void SetSpeechContent(string speaker, string content) {
        speechObject.SetActive(true);
        speakerName.text = speaker;
        speakContent.text = content;
    }

    public void CloseSpeechObject() {
        speechObject.SetActive(false);
    }
}
