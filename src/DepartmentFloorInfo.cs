/*
 * Shows one store floor entry and opens its shop when clicked. SetFloorInfo loads the store record
 * by ID and fills the entry's icon, name and description. OnClick copies these into the selection
 * header, tints the background from the store's colour record, fills and opens the shop panel,
 * shows the return panel and hides the floor list.
 */
using UnityEngine;

public class DepartmentFloorInfo : MonoBehaviour
{
    public UISprite floorIcon;
    public UILabel floorName;
    public UILabel floorDescription;

    public GameObject shopPanel;
    public GameObject floorPanel;
    public GameObject returnPanel;

    public UISprite selectFloorIcon;
    public UILabel selectFloorName;

    public UISprite currencyIcon;
    public UILabel remainCurrency;

    public UISprite colorBg;

    S_GoodsStore_Tmp storeTmp;

	// Use this for initialization
	void Start ()
    {
	
	}

    public void SetFloorInfo(int storeID, int floorIndex)
    {
        storeTmp = GameDataDB.GoodsStoreDB.GetData(storeID);

        // When no record is found, storeTmp stays null, and OnClick reads it without checking.
        if (storeTmp == null) { return; }

        // Example: floorIndex 3 gives the sprite name "Title_Floors_3".
        floorIcon.spriteName = "Title_Floors_" + floorIndex.ToString();
        floorName.text = storeTmp.Name;
        floorDescription.text = storeTmp.Note;
    }

    void OnClick()
    {
        selectFloorIcon.spriteName = floorIcon.spriteName;
        selectFloorName.text = floorName.text;

        S_Color_Tmp colorTmp = GameDataDB.ColorDB.GetData(storeTmp.ColorGUID);

        if (colorTmp != null)
        {
            // The colour record holds values from 0 to 255 per channel, so each is scaled to the
            // range 0 to 1; for example, 128 becomes about 0.502.
            colorBg.color = new Color(colorTmp.Red / 255f, colorTmp.Green / 255f, colorTmp.Blue / 255f);
        }

        shopPanel.SetActive(true);

        ShoppingMallManager shop = shopPanel.GetComponent<ShoppingMallManager>();
        if (shop != null)
        {
            shop.CreateGoodsItemList(storeTmp.GetGUID());
        }

        returnPanel.SetActive(true);
        floorPanel.SetActive(false);
    }
}
