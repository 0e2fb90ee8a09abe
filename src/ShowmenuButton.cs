/*
 * Handles clicks for both the open-menu and close-menu buttons, choosing the branch by GameObject
 * name. Opening shows the menu list, close button and backgrounds, hides itself and the help
 * button, and sets event flag 614 if it is not yet set. Closing reverses this and brings back
 * showMenu, while any other name does nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShowmenuButton : MonoBehaviour{
    private static Dictionary< string , int > ok;
    public GameObject menuList;
    public GameObject showMenu;
    public GameObject showHelp;
    public GameObject closeButton;

    public GameObject[] background;

    private void OnClick(){
        switch(gameObject.name){
            case "ShowMenu":
            menuList.SetActive(true);

            closeButton.SetActive(true);
            for (int i = 0; i < background.Length; i++){
                background[i].SetActive(true);
            }
            gameObject.SetActive(false);
            showHelp.gameObject.SetActive(false);
            //初次進入佈置房間去撿沙發
            if(!SWDApplication.instance.roleSystem.GetRole_EventFlag(614)){
                JsonSlot_Event.TriggerEventFlag(614, 0);
            }
            break;

            case "Button_closeMenu":
            menuList.SetActive(false);
            showMenu.SetActive(true);
            showHelp.gameObject.SetActive(true);
            for (int i = 0; i < background.Length; i++){
                background[i].SetActive(false);
            }
            // Here gameObject is the close button, which hides itself while showMenu reappears.
            gameObject.SetActive(false);
            break;
        }
    }
}
