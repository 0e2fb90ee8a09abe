/*
 * Lists the clothes a player can buy in one shop tab, or the entries of the shopping cart, as a
 * two-row grid of clones of a template item. Rebuilds go through DelaySetupItem, which waits 0.4 s
 * and calls SetupItem. SetupItem picks the clothes group for the tab and starts CreateItemList or
 * CreateShoppingList; each waits another 0.4 s with the connecting indicator on, destroys the old
 * clones and builds new ones. Start defers the first build while a dialogue runs, and OnEnable
 * flags a rebuild when the number of owned clothes in the tab's group has changed. Update starts
 * these deferred builds once the dialogue or the server clothes sync has finished. Clothes the
 * player already owns are left out of both lists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Shop_SetShopItemList.cs
/// 商城物件排序
/// </summary>
public class Shop_SetShopItemList : MonoBehaviour
{
    /// <summary>
    /// OnEnable compares ShopPart as an int with the group from ClothesPositionToGroup. Its owned
    /// count only matches when a part's number equals the int value of the group SetupItem maps it
    /// to.
    /// </summary>
    public enum ShopPart
    {
        Upperbody = 0,
        Lowerbody = 1,
        Shoes = 2,
        Fitting = 3,
        Accessories = 4,
        Suit = 6,
        ShoppingCar = 5,
    }

    public ShopPart shopPart;
    public GameObject targetItem;
    /// <summary>
    /// Offset.x is the step between columns; Offset.y is the step from the first row to the second.
    /// </summary>
    public Vector2 Offset;
    public UIScrollBar scrollBar;
    public Leisure_SceneContent sceneContent;

    private int sceneID;
    private S_Scene_Tmp sceneTmp;

    /// <summary>
    /// Number of owned clothes in this tab's group at the last CreateItemList. OnEnable compares
    /// against it to decide on a rebuild; the cart tab never updates it.
    /// </summary>
    private int itemCount = 0;
    private bool enableUpdate = false;
    /// <summary>
    /// Set in Start when a dialogue is active. Update clears it and starts the build once the
    /// dialogue ends.
    /// </summary>
    private bool delayForDialogue = false;        //強制流程時有害 必須延遲處理

    private List<GameObject> itemList = new List<GameObject>();                   //可購買衣物

    void Start()
    {

        if (shopPart == ShopPart.ShoppingCar)
        {
            // Only the cart tab registers itself with the wardrobe system.
            SWDApplication.instance.wardrobeSystem.m_ShoppingCarUI = this;
        }

        if (SWDApplication.instance.dialogueSystem.isActiveDialogue)
        {
            delayForDialogue = true;
        }
        else
        {
            StartCoroutine(DelaySetupItem());
        }
    }

    void OnEnable()
    {
        if (scrollBar != null)
        {
            // The scroll position is reset to the start each time the tab is shown.
            scrollBar.value = 0f;
        }

        if (shopPart == ShopPart.ShoppingCar)
        {
            // The cart tab rebuilds on every enable and skips the owned-clothes count.
            StartCoroutine(DelaySetupItem());
            return;
        }

        int ownClothes = 0;
        foreach (KeyValuePair<int, S_ClothesData> data in SWDApplication.instance.roleSystem.m_PlayerRoleData.sClothesData)
        {
            S_Clothes_Tmp clothesTmp = GameDataDB.ClothesDB.GetData(data.Value.iDBFID);
            if (clothesTmp == null) { continue; }

            if ((int)clothesTmp.ClothesPositionToGroup() == (int)shopPart)
            {
                ownClothes++;
            }
        }

        // A mismatch means clothes in this group were gained or lost since the last build. The
        // rebuild is left to Update so it waits for the clothes sync.
        if (ownClothes != itemCount)
        {
            enableUpdate = true;
        }
    }
    void Update()
    {
        //等待伺服器回復拉取角色裝扮資料
        if (!JsonSlot_Clothes.syncingClothesData && enableUpdate)
        {
            // This runs only while no server clothes sync is in progress, so the list is built
            // from updated data. The flag is cleared so the rebuild starts once.
            StartCoroutine(DelaySetupItem());
            enableUpdate = false;
        }

        //delay
        if (delayForDialogue && !SWDApplication.instance.dialogueSystem.isActiveDialogue)
        {
            delayForDialogue = false;
            StartCoroutine(DelaySetupItem());
        }
    }

    IEnumerator DelaySetupItem()
    {
        // Combined with the 0.4 s wait inside the list coroutines, a list appears about 0.8 s
        // after a rebuild is requested.
        yield return new WaitForSeconds(0.4f);
        SetupItem();
    }

    void SetupItem()
    {
        //取得當前場景
        sceneID = sceneContent.sceneID;
        // Without scene data for the scene content's ID, no list is built and the old clones
        // remain. This applies even to the cart tab, which does not use the scene's store range.
        sceneTmp = GameDataDB.SceneDB.GetData(sceneID);
        if (sceneTmp == null) { return; }

        //做物件重排
        switch (shopPart) 
        {
            case ShopPart.Suit:
                StartCoroutine(CreateItemList(ENUM_ClothesGroup.ENUM_ClothesGroup_6));
                break;
            case ShopPart.Upperbody:
                StartCoroutine(CreateItemList(ENUM_ClothesGroup.ENUM_ClothesGroup_0));
                break;
            case ShopPart.Lowerbody:
                StartCoroutine(CreateItemList(ENUM_ClothesGroup.ENUM_ClothesGroup_1));
                break;
            case ShopPart.Shoes:
                StartCoroutine(CreateItemList(ENUM_ClothesGroup.ENUM_ClothesGroup_2));
                break;
            case ShopPart.Fitting:
                StartCoroutine(CreateItemList(ENUM_ClothesGroup.ENUM_ClothesGroup_3));
                break;
            case ShopPart.Accessories:
                StartCoroutine(CreateItemList(ENUM_ClothesGroup.ENUM_ClothesGroup_4));
                break;
            case ShopPart.ShoppingCar:
                StartCoroutine(CreateShoppingList());               
                break;
        }
    }

    IEnumerator CreateShoppingList() 
    {
        // The connecting indicator stays on through the wait and the build, and is switched off
        // only at the end.
        SWDApplication.instance.SwitchConnecttingEnable(true);

        yield return new WaitForSeconds(0.4f);

        // Old clones are destroyed after the wait, so they stay visible during it.
        for (int i = 0; i < itemList.Count; i++)
        {
            DestroyObject(itemList[i]);
        }
        itemList.Clear();

        List<S_StoreItemData> clothesList = new List<S_StoreItemData>();
        List<int> storeList = SWDApplication.instance.wardrobeSystem.GetShoppingCarStoreIDs();

        // Each cart entry needs a store record that names clothes, a clothes record and a clothes
        // type. Clothes the player already owns are dropped, so the grid can hold fewer items than
        // the cart.
        for (int i = 0; i < storeList.Count; i++)
        {
            S_Store_Tmp storeTmp = GameDataDB.StoreDB.GetData(storeList[i]);
            if (storeTmp != null)
            {
                if (storeTmp.BuyClothes <= 0) { continue; }

                S_Clothes_Tmp clothesTmp = GameDataDB.ClothesDB.GetData(storeTmp.BuyClothes);
                if (clothesTmp == null) { continue; }

                S_GirlClothesType_Tmp girlClothesTypeTmp = GameDataDB.GirlClothesTypeDB.GetData(clothesTmp.GetGirlClothesTypeGUID());
                if (girlClothesTypeTmp == null) { continue; }

                //排除已有衣物
                if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sClothesData.ContainsKey(clothesTmp.GetGUID())) { continue; }

                //放到售賣清單中
                S_StoreItemData sData = new S_StoreItemData();
                sData.storeID = storeTmp.GetGUID();
                sData.clothesID = clothesTmp.GetGUID();
                sData.costDiamond = storeTmp.CostDiamond;
                sData.costMoney = storeTmp.CostMoney;
                sData.emGroup = girlClothesTypeTmp.Group;

                clothesList.Add(sData);
            }
        }        
        // Items are placed starting from i = 1. Odd i goes to the first row at column i/2; even i
        // goes to the second row at column i/2 − 1. Items 1 to 4 therefore land at column 0 top,
        // column 0 bottom, column 1 top and column 1 bottom, filling each column top then bottom.
        for (int i = 1; i <= clothesList.Count; i++)
        {
            //計算橫向移動次數
            int xMove = i / 2;
            int yMove = i % 2;

            GameObject itemClone = Instantiate(targetItem) as GameObject;
            itemClone.transform.parent = targetItem.transform.parent;
            if (yMove == 1)
            {
                itemClone.transform.localPosition = new Vector3(targetItem.transform.localPosition.x + xMove * Offset.x,
                                                                targetItem.transform.localPosition.y,
                                                                targetItem.transform.localPosition.z);
            }
            else if (yMove == 0)
            {
                itemClone.transform.localPosition = new Vector3(targetItem.transform.localPosition.x + (xMove - 1) * Offset.x,
                                                                targetItem.transform.localPosition.y + Offset.y,
                                                                targetItem.transform.localPosition.z);
            }
            itemClone.transform.localScale = new Vector3(1f, 1f, 1f);

            Avatar_ClothesInfo clothesInfo = itemClone.GetComponent<Avatar_ClothesInfo>();
            if (clothesInfo != null)
            {
                // Cart clones are flagged as cart items on both components, unlike shop tab
                // clones.
                clothesInfo.IsShoppingCarItem();
                clothesInfo.SetStoreGUID(clothesList[i - 1].storeID);
                clothesInfo.SetClothesItemGUID(clothesList[i - 1].clothesID);
                clothesInfo.isShopItem = true;
            }

            Shop_StoreItemInfo itemInfo = itemClone.GetComponent<Shop_StoreItemInfo>();
            if (itemInfo != null)
            {
                string priceIcon = string.Empty;
                int priceValue = 0;
                // The diamond price takes precedence. With both costs at 0, the price is set with
                // an empty icon name and a value of 0.
                if (clothesList[i - 1].costDiamond > 0)
                {
                    priceIcon = "Title_Gem";
                    priceValue = clothesList[i - 1].costDiamond;
                }
                else if (clothesList[i - 1].costMoney > 0)
                {
                    priceIcon = "Title_Money";
                    priceValue = clothesList[i - 1].costMoney;
                }
                itemInfo.IsShoppingCarItem();
                itemInfo.SetItemPrice(priceIcon, priceValue, clothesList[i - 1].storeID);
            }

            itemClone.SetActive(true);
            itemList.Add(itemClone);
        }
        SWDApplication.instance.SwitchConnecttingEnable(false);
    }

    IEnumerator CreateItemList(ENUM_ClothesGroup groupType)
    {
        SWDApplication.instance.SwitchConnecttingEnable(true);
        
        yield return new WaitForSeconds(0.4f);

        //刪除購買介面重印前資料
        for (int i = 0; i < itemList.Count; i++)
        {
            DestroyObject(itemList[i]);
        }

        itemList.Clear();
        // itemCount is recounted from owned clothes of this group for OnEnable's change check.
        itemCount = 0;

        //計算擁有衣服數量
        foreach (KeyValuePair<int, S_ClothesData> data in SWDApplication.instance.roleSystem.m_PlayerRoleData.sClothesData)
        {
            S_Clothes_Tmp clothesTmp = GameDataDB.ClothesDB.GetData(data.Value.iDBFID);
            if (clothesTmp != null && clothesTmp.ClothesPositionToGroup() == groupType)
            {
                itemCount++;
            }
        }     

        List<S_StoreItemData> clothesList = new List<S_StoreItemData>();

        // Store IDs in the scene's range are scanned with both ends inclusive; IDs with no store
        // record are skipped.
        for (int i = sceneTmp.StoreID_Begin; i <= sceneTmp.StoreID_End; i++)
        {
            S_Store_Tmp storeTmp = GameDataDB.StoreDB.GetData(i);
            if (storeTmp != null)
            {
                if (storeTmp.BuyClothes <= 0) { continue; }

                S_Clothes_Tmp clothesTmp = GameDataDB.ClothesDB.GetData(storeTmp.BuyClothes);
                if (clothesTmp == null) { continue; }

                S_GirlClothesType_Tmp girlClothesTypeTmp = GameDataDB.GirlClothesTypeDB.GetData(clothesTmp.GetGirlClothesTypeGUID());
                if (girlClothesTypeTmp == null) { continue; }

                // Only entries whose clothes type belongs to the requested group are kept.
                if (girlClothesTypeTmp.Group != groupType) { continue; }

                //排除已有衣物
                if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sClothesData.ContainsKey(clothesTmp.GetGUID())) { continue; }

                //放到售賣清單中
                
                S_StoreItemData sData = new S_StoreItemData();
                sData.storeID = storeTmp.GetGUID();
                sData.clothesID = clothesTmp.GetGUID();
                sData.costDiamond = storeTmp.CostDiamond;
                sData.costMoney = storeTmp.CostMoney;
                sData.emGroup = girlClothesTypeTmp.Group;

                clothesList.Add(sData);
            }
        }

        //依照能力值排序
        S_StoreItemData storeTmpData;
        // Exchange sort into ascending ClothesLv: each later entry with a lower level is swapped
        // into slot i, so slot i ends holding the lowest level among the rest. A pair is not
        // compared when either clothes lookup fails, and entries of equal level can change order.
        for (int i = 0; i < clothesList.Count - 1; i++)
        {
            for (int j = i + 1; j < clothesList.Count; j++)
            {
                S_Clothes_Tmp nextClothesTmp = GameDataDB.ClothesDB.GetData(clothesList[j].clothesID);
                S_Clothes_Tmp clothesTmp = GameDataDB.ClothesDB.GetData(clothesList[i].clothesID);

                if (clothesTmp == null || nextClothesTmp == null) { continue; }

                if (nextClothesTmp.ClothesLv < clothesTmp.ClothesLv)
                {
                    storeTmpData = clothesList[j];
                    clothesList[j] = clothesList[i];
                    clothesList[i] = storeTmpData;
                }
            }
        }
        // Same two-row, column-by-column layout as the cart grid.
        for (int i = 1; i <= clothesList.Count; i++)
        {
            //計算橫向移動次數
            int xMove = i / 2;
            int yMove = i % 2;

            GameObject itemClone = Instantiate(targetItem) as GameObject;
            itemClone.transform.parent = targetItem.transform.parent;
            if (yMove == 1)
            {
                itemClone.transform.localPosition = new Vector3(targetItem.transform.localPosition.x + xMove * Offset.x,
                                                                targetItem.transform.localPosition.y,
                                                                targetItem.transform.localPosition.z);
            }
            else if (yMove == 0)
            {
                itemClone.transform.localPosition = new Vector3(targetItem.transform.localPosition.x + (xMove - 1) * Offset.x,
                                                                targetItem.transform.localPosition.y + Offset.y,
                                                                targetItem.transform.localPosition.z);
            }
            itemClone.transform.localScale = new Vector3(1f, 1f, 1f);

            Avatar_ClothesInfo clothesInfo = itemClone.GetComponent<Avatar_ClothesInfo>();
            if (clothesInfo != null)
            {
                clothesInfo.SetStoreGUID(clothesList[i - 1].storeID);
                clothesInfo.SetClothesItemGUID(clothesList[i - 1].clothesID);
                clothesInfo.isShopItem = true;
            }

            Shop_StoreItemInfo itemInfo = itemClone.GetComponent<Shop_StoreItemInfo>();
            if (itemInfo != null)
            {
                string priceIcon = string.Empty;
                int priceValue = 0;
                if (clothesList[i - 1].costDiamond > 0)
                {
                    priceIcon = "Title_Gem";
                    priceValue = clothesList[i - 1].costDiamond;
                }
                else if (clothesList[i - 1].costMoney > 0)
                {
                    priceIcon = "Title_Money";
                    priceValue = clothesList[i - 1].costMoney;
                }

                itemInfo.SetItemPrice(priceIcon, priceValue, clothesList[i - 1].storeID);
            }            

            itemClone.SetActive(true);
            itemList.Add(itemClone);            
        }

        SWDApplication.instance.SwitchConnecttingEnable(false);
    }
    
    /// <summary>
    /// 刷新商店狀態
    /// </summary>
    public void RefreshItemList() 
    {
        // Goes through the same 0.4 s delay as every other rebuild.
        StartCoroutine(DelaySetupItem());
    }
}

/// <summary>
/// 商店物件資料
/// </summary>
public class S_StoreItemData
{
    /// <summary>
    /// One entry per listed item, holding the store and clothes IDs with prices copied from the
    /// store record.
    /// </summary>
    public int storeID;
    public int clothesID;
    public int costDiamond;
    public int costMoney;
    public ENUM_ClothesGroup emGroup;

    public S_StoreItemData() { }

    /// <summary>
    /// Resets every field. The constructor does not call it, so new instances keep the type
    /// defaults.
    /// </summary>
    public void Init()
    {
        storeID = 0;
        clothesID = 0;
        costDiamond = 0;
        costMoney = 0;
        emGroup = ENUM_ClothesGroup.ENUM_ClothesGroup_None;
    }
}
