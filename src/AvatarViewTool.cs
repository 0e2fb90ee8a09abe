/*
 * Toggles a close-up view of the avatar. The first click saves the avatar's position, scale and
 * rotation and applies a preset view, hiding the wardrobe and main button 2. The next click
 * restores the saved transform and the UI. Awake disables the object when the view tool is off,
 * and picks the preset from the screen's aspect ratio.
 */
using UnityEngine;

public class AvatarViewTool : MonoBehaviour {

	public GameObject mainWardrobe;
	public UISprite background;
	Vector3 viewPos = new Vector3(1.59f,0,1);
	Vector3 viewScale = new Vector3(2,2,2);
	Quaternion viewRotate = new Quaternion();
	Vector3 prevPos;
	Vector3 prevScale;
	Quaternion prevRotate;
	bool viewSwitch;
	int currentPose;

	void Awake()
	{
		if(!SWDApplication.instance.useViewTool)
		{
			this.gameObject.SetActive(false);
			return;
		}

		// For example, 1920x1080 gives about 1.78 and uses the 1.7 preset, and 1024x768 gives 1.33
		// and uses the 1.29 preset; a ratio of exactly 1.7, or of 1.2 and below, keeps the field
		// defaults.
		float ratio = (float)Screen.width/(float)Screen.height;
		if(ratio > 1.7f)
		{
			viewPos = new Vector3(1.7f,0,1);
			viewScale = new Vector3(1.9f,1.9f,1.9f);
		}else if(ratio < 1.7f && ratio > 1.2f)
		{
			viewPos = new Vector3(1.29f,0,1);
			viewScale = new Vector3(1.5f,1.5f,1.5f);
		}
		viewRotate.eulerAngles = new Vector3(0,-180,-90);
	}
	
	void OnClick()
	{
		if(!viewSwitch)
		{
			viewSwitch = true;
			prevPos = SWDApplication.instance.avatarSystem.GetAvatarPostion();
			prevScale = SWDApplication.instance.avatarSystem.GetAvatarSize();
			prevRotate = SWDApplication.instance.avatarSystem.GetAvatarRotation();
			SWDApplication.instance.avatarSystem.SetAvatarPosition(viewPos);
			SWDApplication.instance.avatarSystem.SetAvatarScale(viewScale);
			SWDApplication.instance.avatarSystem.SetAvatarRotation(viewRotate);
			mainWardrobe.SetActive(false);
			SWDApplication.instance.wardrobeSystem.SwitchViewToolBackground(true);
			SWDApplication.instance.userGuideSystem.m_mainButtons.uiButtons[2].SetActive(false);
		}else
		{
			viewSwitch = false;
			SWDApplication.instance.avatarSystem.SetAvatarPosition(prevPos);
			SWDApplication.instance.avatarSystem.SetAvatarScale(prevScale);
			SWDApplication.instance.avatarSystem.SetAvatarRotation(prevRotate);
			mainWardrobe.SetActive(true);
			SWDApplication.instance.wardrobeSystem.SwitchViewToolBackground(false);
			SWDApplication.instance.userGuideSystem.m_mainButtons.uiButtons[2].SetActive(true);
		}
	}

	public void ChangeAvatarPose()
	{
		currentPose +=1;
		SWDApplication.instance.avatarSystem.ChangeAnimation(currentPose);
		// The pose is advanced before the wrap check, so the poses passed are 1 through 6, and the
		// counter restarts at 0 after 6 is sent.
		if(currentPose>=6)
			currentPose = 0;
	}
}
