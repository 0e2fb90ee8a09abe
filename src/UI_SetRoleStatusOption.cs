/*
 * Highlights the role-status tab that matches a UI_RoleStatusSwitch.Page. Each of the four tabs
 * has a focus sprite and a defocus sprite. SetButtonShow shows the focus sprite of the chosen tab
 * and the defocus sprites of the other three, and hides their counterparts, so each assigned pair
 * shows one sprite. Unassigned sprites are skipped, and a page outside the four cases changes
 * nothing.
 */
using UnityEngine;

public class UI_SetRoleStatusOption : MonoBehaviour {

    [SerializeField]
    UISprite uiSprPropertiesDefocus;
    [SerializeField]
    UISprite uiSprPropertiesFocus;
    [SerializeField]
    UISprite uiSprTalentDefocus;
    [SerializeField]
    UISprite uiSprTalentFocus;
    [SerializeField]
    UISprite uiSprSavvyDefocus;
    [SerializeField]
    UISprite uiSprSavvyFocus;
    [SerializeField]
    UISprite uiSprCourseDefocus;
    [SerializeField]
    UISprite uiSprCourseFocus;

	/// <summary>
	/// Every case sets all eight sprites, so the result depends only on the page passed in, not on
	/// the previous state. Adding a tab means adding its pair to every case.
	/// </summary>
	public void SetButtonShow(UI_RoleStatusSwitch.Page page)
    {
        switch (page)
        {
            // Properties selected: its focus sprite is shown, and Talent, Savvy and Course show
            // their defocus sprites.
            case UI_RoleStatusSwitch.Page.Properties:
                // The null checks let a layout leave out any sprite without stopping the other
                // tabs from updating.
                if (uiSprPropertiesDefocus != null)
                    uiSprPropertiesDefocus.gameObject.SetActive(false);

                if (uiSprPropertiesFocus != null)
                    uiSprPropertiesFocus.gameObject.SetActive(true);

                if (uiSprTalentDefocus != null)
                    uiSprTalentDefocus.gameObject.SetActive(true);

                if (uiSprTalentFocus != null)
                    uiSprTalentFocus.gameObject.SetActive(false);

                if (uiSprSavvyDefocus != null)
                    uiSprSavvyDefocus.gameObject.SetActive(true);
                    
                if (uiSprSavvyFocus != null)
                    uiSprSavvyFocus.gameObject.SetActive(false);

                if (uiSprCourseDefocus != null)
                    uiSprCourseDefocus.gameObject.SetActive(true);
                    
                if (uiSprCourseFocus != null)
                    uiSprCourseFocus.gameObject.SetActive(false);
                    break;
            // Talent selected: its defocus sprite is hidden and its focus shown, while Properties,
            // Savvy and Course fall back to defocus.
            case UI_RoleStatusSwitch.Page.Talent:
                if (uiSprPropertiesDefocus != null)
                    uiSprPropertiesDefocus.gameObject.SetActive(true);

                if (uiSprPropertiesFocus != null)
                    uiSprPropertiesFocus.gameObject.SetActive(false);

                if (uiSprTalentDefocus != null)
                    uiSprTalentDefocus.gameObject.SetActive(false);

                if (uiSprTalentFocus != null)
                    uiSprTalentFocus.gameObject.SetActive(true);

                if (uiSprSavvyDefocus != null)
                    uiSprSavvyDefocus.gameObject.SetActive(true);
                    
                if (uiSprSavvyFocus != null)
                    uiSprSavvyFocus.gameObject.SetActive(false);

                if (uiSprCourseDefocus != null)
                    uiSprCourseDefocus.gameObject.SetActive(true);
                    
                if (uiSprCourseFocus != null)
                    uiSprCourseFocus.gameObject.SetActive(false);
                    break;
            // Savvy selected: only the Savvy pair flips to focus; the other three tabs show their
            // defocus sprites.
            case UI_RoleStatusSwitch.Page.Savvy:
                if (uiSprPropertiesDefocus != null)
                    uiSprPropertiesDefocus.gameObject.SetActive(true);

                if (uiSprPropertiesFocus != null)
                    uiSprPropertiesFocus.gameObject.SetActive(false);

                if (uiSprTalentDefocus != null)
                    uiSprTalentDefocus.gameObject.SetActive(true);

                if (uiSprTalentFocus != null)
                    uiSprTalentFocus.gameObject.SetActive(false);

                if (uiSprSavvyDefocus != null)
                    uiSprSavvyDefocus.gameObject.SetActive(false);
                    
                if (uiSprSavvyFocus != null)
                    uiSprSavvyFocus.gameObject.SetActive(true);

                if (uiSprCourseDefocus != null)
                    uiSprCourseDefocus.gameObject.SetActive(true);
                    
                if (uiSprCourseFocus != null)
                    uiSprCourseFocus.gameObject.SetActive(false);
                    break;
            // Course selected: the Course focus sprite is shown, and Properties, Talent and Savvy
            // show defocus.
            case UI_RoleStatusSwitch.Page.Course:
                if (uiSprPropertiesDefocus != null)
                    uiSprPropertiesDefocus.gameObject.SetActive(true);

                if (uiSprPropertiesFocus != null)
                    uiSprPropertiesFocus.gameObject.SetActive(false);

                if (uiSprTalentDefocus != null)
                    uiSprTalentDefocus.gameObject.SetActive(true);

                if (uiSprTalentFocus != null)
                    uiSprTalentFocus.gameObject.SetActive(false);

                if (uiSprSavvyDefocus != null)
                    uiSprSavvyDefocus.gameObject.SetActive(true);
                    
                if (uiSprSavvyFocus != null)
                    uiSprSavvyFocus.gameObject.SetActive(false);

                if (uiSprCourseDefocus != null)
                    uiSprCourseDefocus.gameObject.SetActive(false);
                    
                if (uiSprCourseFocus != null)
                    uiSprCourseFocus.gameObject.SetActive(true);
                    break;
            // Any other page value leaves the sprites as the previous call set them.
            default:
                break;
        }
    }
}
