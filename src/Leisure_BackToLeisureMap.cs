/*
 * Handles the control that leaves a leisure scene. When the close-up flag is set it loads
 * Star_Main; otherwise it shows the map object again, hides the scene object and resets shop,
 * wardrobe, sound and quest-button state. Both paths clear the contacting notice and the explore
 * system's scene content. ActiveOnClick runs the same logic from code, then clears the static
 * instance that OnEnable sets.
 */
using UnityEngine;

public class Leisure_BackToLeisureMap : MonoBehaviour {

	public static Leisure_BackToLeisureMap instance { get; private set; }

	public GameObject mapObject;
	public GameObject sceneObject;
	public GameObject questButton;

	public bool isShop;

	/// <summary>
	/// Static, so one value is shared by every instance; true sends OnClick to the level load
	/// instead of SwitchMapObject.
	/// </summary>
	public static bool IsOpenCloseUp = false;

	void Start () {
	
	}

	void OnEnable () {
		instance = this;
	}
	void OnClick () {
		if (IsOpenCloseUp) {
			SWDApplication.instance.LoadLevelWithDelay ("Star_Main");
			SWDApplication.instance.avatarSystem.ResetDefaultWearData (ENUM_ClothesImage.ENUM_CLothesImage_None);
		} else {
			SwitchMapObject ();
		}
		SWDApplication.instance.noticeSystem.ConatctingNotice = 0;
		SWDApplication.instance.exploreSystem.sceneContent = null;
	}
	void SwitchMapObject () {
		SWDApplication.instance.dialogueSystem.isInShop = false;

		SWDApplication.instance.avatarSystem.SetAvatarActive (false);
		if (isShop) {
			SWDApplication.instance.avatarSystem.ResetDefaultWearData (ENUM_ClothesImage.ENUM_CLothesImage_None);
			SWDApplication.instance.avatarSystem.ResetDefaultSalonData ();
		}
		SWDApplication.instance.wardrobeSystem.currentSelectStoreItem = 0;
		mapObject.SetActive (true);
		sceneObject.SetActive (false);
		SWDApplication.instance.shoppingMallSystem.RemoveShoppingMallUI ();
		SWDApplication.instance.mastersSystem.newsManager.ChangeWear ();
		SWDApplication.instance.soundSetting.PlayDefaultBGM ();
		questButton.SetActive (true);
	}
	public void ActiveOnClick () {
		OnClick ();
		instance = null;
	}
}
