/*
 * Switches between the outfit and wear clothes image modes. The toggle sprite's enabled flag holds
 * the state: enabled means outfit, disabled means wear.
 */
using UnityEngine;

public class WardrobeChangeClothesImage : MonoBehaviour {

    public UISprite useDressUpToggle;

	// Use this for initialization
	void Start () {

        // Any state besides Wear or Outfit leaves the toggle as the prefab set it.
        if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.emClothesImage == ENUM_ClothesImage.ENUM_ClothesImage_Wear)
        {
            useDressUpToggle.enabled = false;
        }else if(SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.emClothesImage == ENUM_ClothesImage.ENUM_ClothesImage_Outfit)
        {
            useDressUpToggle.enabled = true;
        }
	}

    /// <summary>
    /// Flips the sprite at once and then sends the new mode, so the sprite shows the requested mode
    /// before any reply arrives.
    /// </summary>
    void OnClick()
    {
        if (useDressUpToggle.enabled == false)
        {
            useDressUpToggle.enabled = true;

            JsonSlot_Clothes.ClothesImage(ENUM_ClothesImage.ENUM_ClothesImage_Outfit);
        }
        else
        {
            useDressUpToggle.enabled = false;

            JsonSlot_Clothes.ClothesImage(ENUM_ClothesImage.ENUM_ClothesImage_Wear);
        }
    }

}
