using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Sums worn-clothing bonuses and owns the wardrobe, shopping car, backpack and dress-up screens.
/// </summary>
public class WardrobeSystem
{
    public GameObject m_WardrobeUI;
    public WardrobeStatusInfo m_StatusInfo;

    //for shopping
    public Shop_SetShopItemList m_ShoppingCarUI;
    public Shop_ShoppingCarManager m_ShoppingCarManager;

    //for dress up
    public WardrobeDressUpManager m_DressUpManager;

    public S_Ability wearAbilityTemp; //記錄所有服飾所提昇的能力，就是把所有服飾的技能參數加總起來
    public List<int> clothesIDsInShoppingCar; //記錄哪些服飾是在購物車中的物品
    public bool OpenWardrobeByShop = false;
    public int currentSelectStoreItem;
    
    //Backpack
    public GameObject m_BackpackUI;
    public Backpack_Manager m_BackpackManager;
    public GameObject viewToolBackground;

    public int DressUpSaveOrLoad; 

    public WardrobeSystem()
    {
        wearAbilityTemp = new S_Ability();
        clothesIDsInShoppingCar = new List<int>();
        currentSelectStoreItem = 0;
    }

    public void UpdateWearStatus()
    {
        if (m_StatusInfo != null)
        {
            m_StatusInfo.SetNewWearStatus();
        }
    }

    //用來計算wardrobe狀態。
    public void CalculateWardrobeStatus()
    {
        wearAbilityTemp.Init();
        clothesIDsInShoppingCar.Clear();

        //加總所有已穿上的衣服的屬性
        S_ClothesData clothesData = null;
        int clothesDBFID = 0;
        for (int i = 0; i < (int)ENUM_WearPosition.ENUM_WearPosition_Max; ++i)
        {
            clothesDBFID = SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[i];
            
            // TryGetValue sets clothesData to null when the item is not owned, so the default-wear
            // branch runs. This keeps a previous slot's data from being reused.
            SWDApplication.instance.roleSystem.m_PlayerRoleData.sClothesData.TryGetValue(clothesDBFID, out clothesData);

            if (clothesData == null) //default wear
            {
                clothesData = new S_ClothesData();
                clothesData.iDBFID = clothesDBFID;
            }

            S_Clothes_Tmp clothesTmp = GameDataDB.ClothesDB.GetData(clothesData.iDBFID);

            if (clothesTmp == null)
                continue;

            // Each piece adds table value plus owned upgrade to its ability. For example, a base
            // of 5 with an added 2 raises that ability by 7.
            wearAbilityTemp.Set(wearAbilityTemp.Get(clothesTmp.AbilityType1) + clothesTmp.AbilityValue1 + clothesData.iAddValue1 , clothesTmp.AbilityType1);

            wearAbilityTemp.Set(wearAbilityTemp.Get(clothesTmp.AbilityType2) + clothesTmp.AbilityValue2 + clothesData.iAddValue2, clothesTmp.AbilityType2);

            wearAbilityTemp.Set(wearAbilityTemp.Get(clothesTmp.AbilityType3) + clothesTmp.AbilityValue3 + clothesData.iAddValue3, clothesTmp.AbilityType3);

            wearAbilityTemp.Set(wearAbilityTemp.Get(clothesTmp.AbilityType4) + clothesTmp.AbilityValue4 + clothesData.iAddValue4, clothesTmp.AbilityType4);

            // Collects each distinct worn item ID; GetShoppingCarStoreIDs later filters out the
            // ones already owned.
            if (!clothesIDsInShoppingCar.Contains(clothesData.iDBFID))
            {
                clothesIDsInShoppingCar.Add(clothesData.iDBFID);
            }
        }
    }

    public List<int> GetShoppingCarStoreIDs()
    {
        List<int> storeIDs = new List<int>();
        SortedDictionary<string, S_Store_Tmp> storeTmpDictionary = GameDataDB.StoreDB.GetDataDictionary();
        List<int> clothesIDs = clothesIDsInShoppingCar;
        // The result keeps worn-slot order, with one store GUID per unowned item and no entry when
        // no store sells it.
        for (int i = 0; i < clothesIDs.Count; ++i)
        {
            // 0 = 內定 ; >0服裝DB的ID號碼
            if (clothesIDs[i] == 0)
            {
                continue;
            }

            if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sClothesData.ContainsKey(clothesIDs[i]))
            {
                //如果已經擁有此物品，就不必再顯示在購物車內
                continue;
            }

            // Takes the first store entry in key order that sells the item.
            foreach (KeyValuePair<string, S_Store_Tmp> pair in storeTmpDictionary)
            {
                if (pair.Value.BuyClothes == clothesIDs[i])
                {
                    storeIDs.Add(pair.Value.GetGUID());
                    break;
                }
            }
        }

        return storeIDs;
    }

    public void RefreshShoppingCar()
    {
        if (m_ShoppingCarManager != null)
        {
            m_ShoppingCarManager.CalculateTotalCost();
        }

        if (m_ShoppingCarUI != null)
        {
            m_ShoppingCarUI.RefreshItemList();
        }
    }

    public void AddWardrobeUI(GameObject parentTarget,GameObject tweenTarget)
    {
        GameObject newObj = ResourceManager.Instance.GetGameObjectPrefab("MainWardrobe");
        if (newObj != null)
        {
            newObj = GameObject.Instantiate(newObj) as GameObject;
            newObj.transform.parent = parentTarget.transform;
            newObj.transform.localPosition = new Vector3(0,0,0);
            newObj.transform.localScale = Vector3.one;
            m_WardrobeUI = newObj;
            WardrobeSetTweenTarget wardrobeSetTweenTarget = m_WardrobeUI.GetComponent<WardrobeSetTweenTarget>();
            if (wardrobeSetTweenTarget != null)
            {
                wardrobeSetTweenTarget.AssignTargetToTweens(tweenTarget);
            }
        }
    }

    /// <summary>
    /// Requires AddWardrobeUI to have run; m_WardrobeUI is used without a null check.
    /// </summary>
    public GameObject GetMainWardrobeUI()
    {
        WardrobeSetTweenTarget wardrobeSetTweenTarget = m_WardrobeUI.GetComponent<WardrobeSetTweenTarget>();
        if (wardrobeSetTweenTarget != null)
        {
            return wardrobeSetTweenTarget.mainWardrobe;
        }

        return null;
    }

    public void RemoveWardrobeUI(float delay = 0.4f)
    {
       SWDApplication.instance.StartCoroutine(DelayRemoveWardrobeUI(delay));
    }

    /// <summary>
    /// The delay gives the close animation time before the window is destroyed. The main UI only
    /// reopens when no notice is being contacted.
    /// </summary>
    IEnumerator DelayRemoveWardrobeUI(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (m_WardrobeUI != null)
        {
            GameObject.DestroyObject(m_WardrobeUI);
            m_WardrobeUI = null;
            viewToolBackground = null;
            SWDApplication.UniWarningDebug("RemoveWardrobeUI");
        }

        if (SWDApplication.instance.noticeSystem.ConatctingNotice == 0)
            SWDApplication.instance.userGuideSystem.OpenMainUI();
    }

    public void SwitchViewToolBackground(bool openOrClose)
    {
        if (viewToolBackground != null)
            viewToolBackground.SetActive(openOrClose);
    }

    public void AddBackpackUI(GameObject parentTarget)
    {
        GameObject newObj = ResourceManager.Instance.GetGameObjectPrefab("UIBackpack");
        if (newObj != null)
        {
            newObj = GameObject.Instantiate(newObj) as GameObject;
            newObj.transform.parent = parentTarget.transform;
            newObj.transform.localScale = new Vector3(1, 1, 1);
            m_BackpackUI = newObj;
            m_BackpackManager = m_BackpackUI.GetComponent<Backpack_Manager>();
        }
    }

    public void RemoveBackpackUI()
    {
        NGUITools.Destroy(m_BackpackUI);
        m_BackpackUI = null;
        m_BackpackManager = null;
    }

    /// <summary>
    /// Function switch 16 at 0 disables dress-up. Any older DressUpUI is destroyed first so that
    /// only one copy exists.
    /// </summary>
    public void AddDresUpUI(GameObject parentTarget,DressUpType dressType)
    {
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_16) == 0)
            return;

        if (m_DressUpManager != null)
        {
            m_DressUpManager = null;
        }

        GameObject oldObj = GameObject.Find("DressUpUI");
        if (oldObj != null)
        {
            m_DressUpManager = null;
            GameObject.DestroyObject(oldObj);
        }

        GameObject newObj = ResourceManager.Instance.GetGameObjectPrefab("DressUpUI");

        if (newObj != null)
        {
            newObj = GameObject.Instantiate(newObj) as GameObject;
            newObj.name = "DressUpUI";
            newObj.transform.parent = parentTarget.transform;
            // Offsets by the parent's local y so the window sits at the parent's vertical origin.
            newObj.transform.localPosition = new Vector3(0, 0 - parentTarget.transform.localPosition.y, 0);
            newObj.transform.localScale = Vector3.one;

            WardrobeDressUpManager dressUpManager = newObj.GetComponent<WardrobeDressUpManager>();

            if (dressUpManager != null)
            {
                m_DressUpManager = dressUpManager;
                m_DressUpManager.InitialButtons(dressType);

                // Overwrites the live wear data: with the defaults for a wear dress-up, or with
                // the saved outfit for an outfit dress-up.
                if (dressType == DressUpType.DressUpWear)//for dress up wear
                {
                    for (int i = 0; i < (int)ENUM_WearPosition.ENUM_WearPosition_Max; ++i)
                    {
                        int defaultID = SWDApplication.instance.avatarSystem.defaultWearData[i];
                        SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[i] = defaultID;
                    }
                }
                else if (dressType == DressUpType.DressUpOutfit)//for outfit
                {
                    for (int i = 0; i < (int)ENUM_WearPosition.ENUM_WearPosition_Max; ++i)
                    {
                        int IDByOutfit = SWDApplication.instance.roleSystem.m_PlayerRoleData.sOutfitData[i];
                        SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[i] = IDByOutfit;
                    }
                }
            }
        }
    }

    public bool DressUpWearButNotStorage()
    {
        if (m_DressUpManager == null)
            return false;
        return m_DressUpManager.WearButNotStorage();
    }

    public void DressUpRotateUI(bool clockwise)
    {
        if (m_DressUpManager == null)
            return;

        if (m_DressUpManager.saveOrLoadOpen)
            return;

        m_DressUpManager.RotateDressUpUI(clockwise);
    }

    /// <summary>
    /// Hides the avatar and shows the changing display while the wears are rebuilt 1.2 seconds
    /// later.
    /// </summary>
    public void DelayChangeWears(WearMode mode,ENUM_ClothesImage emClothesImage)
    {
        ConnectingDisplay connect = SWDApplication.instance.connectDisplay.GetComponent<ConnectingDisplay>();
        if (connect != null)
        {
            connect.ChangingWear();
        }

        SWDApplication.instance.avatarSystem.SetAvatarActive(false);
        SWDApplication.instance.StartCoroutine(ChangeWearsWithDelay(mode, emClothesImage));
    }

    IEnumerator ChangeWearsWithDelay(WearMode mode,ENUM_ClothesImage emClothesImage)
    {
        yield return new WaitForSeconds(1.2f);

        if (emClothesImage == ENUM_ClothesImage.ENUM_ClothesImage_Wear)
        {
            SWDApplication.instance.avatarSystem.ResetDefaultWearData(ENUM_ClothesImage.ENUM_ClothesImage_Wear);
        }
        else if (emClothesImage == ENUM_ClothesImage.ENUM_ClothesImage_Outfit)
        {
            SWDApplication.instance.avatarSystem.ResetDefaultWearData(ENUM_ClothesImage.ENUM_ClothesImage_Outfit);
        }

        SWDApplication.instance.avatarSystem.ChangeAvatarZoom(mode);

        SWDApplication.instance.avatarSystem.SetAvatarActive(true);

        ConnectingDisplay connect = SWDApplication.instance.connectDisplay.GetComponent<ConnectingDisplay>();
        if (connect != null)
        {
            connect.ChangeWearSuccess();
        }
    }

    public void OpenLotteryResult()
    {
        if (m_BackpackManager == null)
            return;

    }
}
