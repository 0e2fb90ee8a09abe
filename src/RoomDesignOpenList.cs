/*
 * Drives one furniture-category button. SetupFurnitureInfo stores the type's name, icon, GUID and
 * part objects, and a click fills the shared item list with them and asks the room system to
 * refresh the selection. SetTickIconEnable shows or hides the tick and recolours the label.
 */
using UnityEngine;

public class RoomDesignOpenList : MonoBehaviour {
    public UILabel typeName;
    public UISprite typeSprite;
    public GameObject tickIcon;
    public UI_SetFurnitureItemList setupList;
    public UIScrollBar scrollBar;
    public UILabel furnitureTypeLabel;
    private int furnitureGUID;
    private GameObject[] mainFurnitures;
    private bool isTick = false;
    public void SetupFurnitureInfo(S_FurnitureType_Tmp furnitureTmp, GameObject[] furnitures){
        typeName.text = furnitureTmp.Name;
        var iAtlas = ResourceManager.Instance.GetUI(furnitureTmp.IconAtlas);
        // If the atlas lookup fails, the sprite keeps its current atlas but still gets the new
        // sprite name.
        if(iAtlas != null){
            typeSprite.atlas = iAtlas;
        }
        typeSprite.spriteName = furnitureTmp.IconSprite;
        furnitureGUID = furnitureTmp.GUID;
        mainFurnitures = furnitures;
    }
    // 點了會顯示打勾
    private void OnClick(){
        isTick = true;
        setupList.SetupItem(furnitureGUID, mainFurnitures);
        scrollBar.value = 0;
        SWDApplication.instance.roomSystem.RefreshFurnitureSelectStatus();
    }

    public void SetTickIconEnable(bool tick = false){
        if(tick){
            tickIcon.SetActive(true);
            furnitureTypeLabel.color = Color.red;
        }else if(isTick){
            tickIcon.SetActive(true);
            furnitureTypeLabel.color = Color.red;
        }else{
            tickIcon.SetActive(false);
            furnitureTypeLabel.color = Color.black;
        }
        // Clearing isTick after every call means a click marks this button for exactly one
        // refresh.
        isTick = false;

    }
}
