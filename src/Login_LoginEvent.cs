/*
 * Login button that moves the shared login state forward. Start writes the version label and,
 * under CN login unless onlyClick is set, enters the world without waiting for a click. OnClick
 * sets the state to EnterWorld, with a five-second lock against repeat clicks outside CN login.
 * Update answers a role-creation request by swapping views.
 */
using UnityEngine;
using System.Collections;

public class Login_LoginEvent : MonoBehaviour
{
    private bool buttonLock = false;

	public GameObject parentView;
	public GameObject[] nextView;
	public GameObject disableView;
	public UILabel versionLabel;
    public bool onlyClick;

	void Start ()
	{        
        string tmp = "Version ";
        if (SWDApplication.instance.language == LanguageType.SimplifiedChinese)
        {
            tmp = string.Empty;
        }

        versionLabel.text = tmp + SWDApplication.instance.version + "." + SWDApplication.instance.versionTmp.Local.ToString()
                            + "." + SWDApplication.instance.versionTmp.P1.ToString() + "." + SWDApplication.instance.versionTmp.P2.ToString();

        if (SWDApplication.instance.UseCNLogin && !onlyClick)
        {
            disableView.SetActive(false);
            SWDApplication.instance.tempDataSystem.loginState = ENUM_LoginState.ENUM_LoginState_EnterWorld;
        }
    }
	
	void Update () {
	
		switch(SWDApplication.instance.tempDataSystem.loginState)
		{
		// Handled once per request: after the state moves to WaitCreateRole, later frames no
		// longer match, and neither does Login_LoginHandler if it is present.
		case ENUM_LoginState.ENUM_LoginState_RequestCreateRole:
			
			SWDApplication.UniDebug("[ENUM_LoginState_RequestCreateRole]");

			SWDApplication.instance.avatarSystem.SetAvatarActive(true);
			SWDApplication.instance.avatarSystem.SetAvatarCameraSize(1f);
			
			parentView.SetActive(false);
			foreach(GameObject _view in nextView)
			{
				_view.SetActive(true);
			}
			
			SWDApplication.UniDebug("[ENUM_LoginState_WaitCreateRole]");
			SWDApplication.instance.tempDataSystem.loginState = ENUM_LoginState.ENUM_LoginState_WaitCreateRole;
			break;
		}
	}

	void OnClick()
	{
        if (buttonLock)
            return;

        if (!SWDApplication.instance.UseCNLogin)
        {
            // Running the coroutine on SWDApplication.instance means the unlock still happens if
            // this object is disabled. buttonLock is set before this call returns, because the
            // coroutine runs up to its first yield at once.
            SWDApplication.instance.StartCoroutine(ButtonLockTimer());
        }
        else
        {
            disableView.SetActive(false);
        }

        SWDApplication.instance.tempDataSystem.loginState = ENUM_LoginState.ENUM_LoginState_EnterWorld;
    }

    public void ActiveOnClick()
    {
        // Public entry that goes through the same lock as a real click.
        OnClick();
    }

    IEnumerator ButtonLockTimer()
    {
        buttonLock = true;

        yield return new WaitForSeconds(5.0f);

        buttonLock = false;
    }
}
