/*
 * Handles clicks on buttons that share this script, branching on the clicked GameObject's name.
 */
using UnityEngine;


public class RoomDesign : MonoBehaviour {
	
	public GameObject subbuttons;
	public GameObject playerstatus;
	public GameObject mainbuttons;

	void OnClick(){
		string TempName = name;
		// The three button groups are read again from the user guide system on every click, so
		// indices 0, 1 and 2 must exist.
		mainbuttons = SWDApplication.instance.userGuideSystem.m_mainButtons.uiButtons[0];
		subbuttons = SWDApplication.instance.userGuideSystem.m_mainButtons.uiButtons[1];
		playerstatus = SWDApplication.instance.userGuideSystem.m_mainButtons.uiButtons[2];

		switch(TempName){
		// Entering the room hides all three groups and pauses the broadcast marquee.
		case "Button_2Room":
			subbuttons.SetActive(false);
			playerstatus.SetActive(false);
			mainbuttons.SetActive(false);
            SWDApplication.instance.OfflineMessagetSystem.m_Broadcast.PauseMarquee();
            break;
		case "Button_back":
            // Going back shows the avatar again and sends the stored furniture list.
            SWDApplication.instance.avatarSystem.SetAvatarActive(true);
            JsonSlot_Furniture.ChangeFurniture(SWDApplication.instance.roomSystem.m_TmpFurnitureDataList.ToArray());
            break;
		}
	}
}
