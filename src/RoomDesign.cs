using UnityEngine;


public class RoomDesign : MonoBehaviour {
	
	public GameObject subbuttons;
	public GameObject playerstatus;
	public GameObject mainbuttons;

	/// <summary>
	/// Behaviour depends on this button's GameObject name. The first three user-guide buttons are
	/// read as main, sub and status bars.
	/// </summary>
	void OnClick(){
		string TempName = name;
		mainbuttons = VELDAVELApplication.instance.userGuideSystem.m_mainButtons.uiButtons[0];
		subbuttons = VELDAVELApplication.instance.userGuideSystem.m_mainButtons.uiButtons[1];
		playerstatus = VELDAVELApplication.instance.userGuideSystem.m_mainButtons.uiButtons[2];

		switch(TempName){
		case "Button_2Room":
			subbuttons.SetActive(false);
			playerstatus.SetActive(false);
			mainbuttons.SetActive(false);
            VELDAVELApplication.instance.OfflineMessagetSystem.m_Broadcast.PauseMarquee();
            break;
		case "Button_back":
            VELDAVELApplication.instance.avatarSystem.SetAvatarActive(true);
            // Going back sends the furniture layout being edited to the server.
            JsonSlot_Furniture.ChangeFurniture(VELDAVELApplication.instance.roomSystem.m_TmpFurnitureDataList.ToArray());
            break;
		}
	}
}
