/*
 * Scene-wide login helper. Awake publishes the instance through the static property, and
 * OpenLoginItem shows loginItem. Update answers a role-creation request the same way
 * Login_LoginEvent does: it shows the avatar, swaps parentView for nextView and moves the state to
 * WaitCreateRole so this runs once.
 */
using UnityEngine;

public class Login_LoginHandler : MonoBehaviour {

    public static Login_LoginHandler instance { get; private set; }

    void Awake()
    {
        // The last object to wake replaces any earlier instance.
        instance = this;
    }

    public GameObject loginItem;

    public GameObject parentView;
    public GameObject[] nextView;
	
    public void OpenLoginItem()
    {
        loginItem.SetActive(true);
    }

	// Update is called once per frame
	void Update ()
    {
		switch(SWDApplication.instance.tempDataSystem.loginState)
		{
		    case ENUM_LoginState.ENUM_LoginState_RequestCreateRole:
			
                SWDApplication.UniDebug("[ENUM_LoginState_RequestCreateRole]");

                SWDApplication.instance.avatarSystem.SetAvatarActive(true);
                SWDApplication.instance.avatarSystem.SetAvatarCameraSize(1f);

                parentView.SetActive(false);
                foreach (GameObject _view in nextView)
                {
                    _view.SetActive(true);
                }
                SWDApplication.UniDebug("[ENUM_LoginState_WaitCreateRole]");
                SWDApplication.instance.tempDataSystem.loginState = ENUM_LoginState.ENUM_LoginState_WaitCreateRole;
                break;
		}
	}
}
