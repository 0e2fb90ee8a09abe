/*
 * Makes one category button in the furniture menu show its icon and, when clicked, open the
 * matching scroll panel. Start points the icon at the Furniture atlas, finds the thirteen Scroll_
 * panels under the MenuList object, reads each type's icon name from FurnitureTypeDB, and picks
 * this button's icon by its GameObject name. OnClick turns that name into a panel name in
 * Scrollenble. Loop_enable then shows that panel and the tick at the same index, and hides every
 * other one.
 */
using UnityEngine;
using System.Collections.Generic;

public class Scroll_enble : MonoBehaviour {
    public GameObject[] Scroll;
    public GameObject MenuList;
    private static Dictionary< string , int > oi;
    private static Dictionary< string , int > oj;
    public UIButton itemButton;
    public UISprite itemIcon;
    public UISprite[] Tick;
    public string[] IconSprite;

    public string Scrollenble;
    public int furnitureTypeGUID;

    private void Start(){
        var imgAtlas = ResourceManager.Instance.GetUI("Furniture");
        itemIcon.atlas = imgAtlas;

        //=================Scroll物件初始化===================================
        MenuList = GameObject.Find("MenuList");
        // Scroll must hold at least thirteen slots, and a missing child makes the .gameObject
        // access throw.
        Scroll[0] = MenuList.transform.Find("Scroll_Floor").gameObject;
        Scroll[1] = MenuList.transform.Find("Scroll_Wall").gameObject;
        Scroll[2] = MenuList.transform.Find("Scroll_Mural").gameObject;
        Scroll[3] = MenuList.transform.Find("Scroll_Carpet_one").gameObject;
        Scroll[4] = MenuList.transform.Find("Scroll_CornerDecoration").gameObject;
        Scroll[5] = MenuList.transform.Find("Scroll_Wardrobe").gameObject;
        Scroll[6] = MenuList.transform.Find("Scroll_Bed").gameObject;
        Scroll[7] = MenuList.transform.Find("Scroll_Dresser").gameObject;
        Scroll[8] = MenuList.transform.Find("Scroll_Sofa").gameObject;
        Scroll[9] = MenuList.transform.Find("Scroll_BedChair").gameObject;
        Scroll[10] = MenuList.transform.Find("Scroll_TVCabinet").gameObject;
        Scroll[11] = MenuList.transform.Find("Scroll_MedalsCloset").gameObject;
        Scroll[12] = MenuList.transform.Find("Scroll_HomeTheater").gameObject;
        for(int i=0; i< Scroll.Length; i++){
            // Index i pairs with furniture type GUID i+1, so Scroll_Floor lines up with type 1 and
            // Scroll_HomeTheater with type 13; IconSprite also needs thirteen slots.
            var iFurnitureTypeDB = GameDataDB.FurnitureTypeDB.GetData(i+1);
            IconSprite[i] = iFurnitureTypeDB.IconSprite;
            // The switch runs on every pass of the loop, so the value left by the last pass, after
            // all thirteen icon names have been read, is the one that sticks; a name that matches
            // no case leaves the icon unchanged.
            switch(gameObject.name){
                case "List_Floor":
                // string.Format with a single argument treats the icon name itself as the format
                // string.
                itemIcon.spriteName = string.Format(IconSprite[0]);
                itemButton.normalSprite = string.Format(IconSprite[0]);
                break;
                case "List_Wall":
                itemIcon.spriteName = string.Format(IconSprite[1]);
                itemButton.normalSprite = string.Format(IconSprite[1]);
                break;
                case "List_Mural":
                itemIcon.spriteName = string.Format(IconSprite[2]);
                itemButton.normalSprite = string.Format(IconSprite[2]);
                break;
                case "List_Carpet_one":
                itemIcon.spriteName = string.Format(IconSprite[3]);
                itemButton.normalSprite = string.Format(IconSprite[3]);
                break;
                case "List_CornerDecoration":
                itemIcon.spriteName = string.Format(IconSprite[4]);
                itemButton.normalSprite = string.Format(IconSprite[4]);
                break;
                case "List_Wardrobe":
                itemIcon.spriteName = string.Format(IconSprite[5]);
                itemButton.normalSprite = string.Format(IconSprite[5]);
                break;
                case "List_Bed":
                itemIcon.spriteName = string.Format(IconSprite[6]);
                itemButton.normalSprite = string.Format(IconSprite[6]);
                break;
                case "List_Dresser":
                itemIcon.spriteName = string.Format(IconSprite[7]);
                itemButton.normalSprite = string.Format(IconSprite[7]);
                break;
                case "List_Sofa":
                itemIcon.spriteName = string.Format(IconSprite[8]);
                itemButton.normalSprite = string.Format(IconSprite[8]);
                break;
                case "List_BedChair":
                itemIcon.spriteName = string.Format(IconSprite[9]);
                itemButton.normalSprite = string.Format(IconSprite[9]);
                break;
                case "List_TVCabinet":
                itemIcon.spriteName = string.Format(IconSprite[10]);
                itemButton.normalSprite = string.Format(IconSprite[10]);
                break;
                case "List_MedalsCloset":
                itemIcon.spriteName = string.Format(IconSprite[11]);
                itemButton.normalSprite = string.Format(IconSprite[11]);
                break;
                case "List_HomeTheater":
                itemIcon.spriteName = string.Format(IconSprite[12]);
                itemButton.normalSprite = string.Format(IconSprite[12]);
                break;
            }
        }
        Debug.Log("seting scroll");
    }

    private void OnClick(){
        switch(gameObject.name){
            // Each List_ name maps to the Scroll_ panel with the same suffix; any other name
            // leaves Scrollenble as it was, so Loop_enable reapplies the earlier choice.
            case "List_Floor":
            Scrollenble = "Scroll_Floor";
            break;

            case "List_Wall":
            Scrollenble = "Scroll_Wall";
            break;

            case "List_Mural":
            Scrollenble = "Scroll_Mural";
            break;

            case "List_Carpet_one":
            Scrollenble = "Scroll_Carpet_one";
            break;

            case "List_CornerDecoration":
            Scrollenble = "Scroll_CornerDecoration";
            break;

            case "List_Wardrobe":
            Scrollenble = "Scroll_Wardrobe";
            break;

            case "List_Bed":
            Scrollenble = "Scroll_Bed";
            break;

            case "List_Dresser":
            Scrollenble = "Scroll_Dresser";
            break;

            case "List_Sofa":
            Scrollenble = "Scroll_Sofa";
            break;

            case "List_BedChair":
            Scrollenble = "Scroll_BedChair";
            break;

            case "List_TVCabinet":
            Scrollenble = "Scroll_TVCabinet";
            break;

            case "List_MedalsCloset":
            Scrollenble = "Scroll_MedalsCloset";
            break;

            case "List_HomeTheater":
            Scrollenble = "Scroll_HomeTheater";
            break;
        }
        Loop_enable();

    }



    private void Loop_enable(){
        // Tick is parallel to Scroll and needs at least as many entries; exactly the panels whose
        // name equals Scrollenble are shown together with their ticks.
        for(int i=0;i<Scroll.Length; i++){
            if(Scroll[i].name == Scrollenble){
                Scroll[i].SetActive(true);
                Tick[i].gameObject.SetActive(true);
            }else{
                Scroll[i].SetActive(false);
                Tick[i].gameObject.SetActive(false);
            }
        }



    }

}
