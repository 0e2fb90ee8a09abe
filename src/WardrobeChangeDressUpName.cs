/*
 * A rename window for a stored outfit or wear slot. Awake moves it under the registered dress-up
 * anchor and hides it. OpenChangeNameWindow records the image type, slot and label to update,
 * AccessChangeName sends the new name, and SetChangeName writes it to the label and closes the
 * window.
 */
using UnityEngine;

public class WardrobeChangeDressUpName : MonoBehaviour {

    public UIInput strInput;

    private int iSlot;

    private ENUM_ClothesImage clothesImage;

    private UILabel nameLabelTmp;

    private string changeName;
	
    public static WardrobeChangeDressUpName instance
    {
        get;
        private set;
    }

    void Awake()
    {
        instance = this;

        strInput.characterLimit = 4;

        // Without a registered anchor, the window keeps its place and stays active.
        if (SWDApplication.instance.userGuideSystem.dressUpMark != null)
        {
            this.gameObject.transform.parent = SWDApplication.instance.userGuideSystem.dressUpMark.gameObject.transform;

            this.gameObject.transform.localScale = new Vector3(1, 1, 1);

            this.gameObject.transform.position = new Vector3(0, 0, 0);

            this.gameObject.SetActive(false);
        }
    }
	
    public void OpenChangeNameWindow(ENUM_ClothesImage imageType, int slot, UILabel nameLabel)
    {
        clothesImage = imageType;

        iSlot = slot;

        nameLabelTmp = nameLabel;

        strInput.value = string.Empty;

        this.gameObject.SetActive(true);
    }

    public void AccessChangeName()
    {
        changeName = strInput.value;

        // Empty input sends nothing and leaves the window open.
        if (string.IsNullOrEmpty(changeName))
        {
            //不做任何动作
            return;
        }

        JsonSlot_Clothes.StorageName(clothesImage, iSlot, changeName);
    }

    public void SetChangeName()
    {
        // Uses the name captured by the last AccessChangeName call, so it must run after that
        // call.
        nameLabelTmp.text = changeName;

        this.gameObject.SetActive(false);
    }

    public void CancelChangeName()
    {
        this.gameObject.SetActive(false);
    }
}
