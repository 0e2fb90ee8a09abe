/*
 * Checks once at Start whether a Facebook bind button should be usable. During role creation the
 * object is hidden when a role already exists or Facebook login is off. In game only its
 * BoxCollider, which must be present, is disabled, so the button stays visible but unclickable.
 */
using UnityEngine;

public class Login_FacebookLogin : MonoBehaviour {

    public enum FacebookBindType
    {
        CreatRole = 0,
        InGame
    }

    public FacebookBindType bindType;

    public Login_LoginEvent nextButton;
	
	void Start () {

        if (bindType == FacebookBindType.CreatRole)
        {
            if (SWDApplication.instance.gsScript.GetRID() != 0 ||
                !SWDApplication.instance.facebookLogin)
            {
                gameObject.SetActive(false);
                return;
            }
        }
        else if (bindType == FacebookBindType.InGame)
        {
            if (SWDApplication.instance.gsScript.RoleGetInt(ENUM_RolePrefsInt.RoleFbBinded) != 0 ||
                !SWDApplication.instance.facebookLogin)
            {
                gameObject.GetComponent<BoxCollider>().enabled = false;
                return;
            }
        }
	}
}
