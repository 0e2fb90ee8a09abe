using UnityEngine;

/// <summary>
/// Hides the verify window at start; verification itself does nothing yet.
/// </summary>
public class Login_VerifySerialCode : MonoBehaviour 
{

    public UIInput serialCodeInput;

    public GameObject verifyWindow;
    

	// Use this for initialization
	void Start () 
    {
        verifyWindow.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    public void StartVerifySerialCode()
    {
    }
}
