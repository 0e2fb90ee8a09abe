/*
 * Fills a customisation panel with clones of one template object, choosing the source by the
 * inspector-set personalPart: owned clothes for outfit slots, fixed creation-table ranges for
 * hair, eye, lip and head types, a colour row for hair colour, and salon entries unlocked by salon
 * level. Each builder destroys the clones held in itemList and lays out new ones around the
 * template, handing each its ID through Avatar_ClothesInfo. Start builds once. Each later enable
 * marks a rebuild that Update runs once JsonSlot_Clothes reports no clothes sync in progress.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UI_SetPersonalItemList : MonoBehaviour
{
	public enum PersonalPart
	{
		HairType,
		HairColor,
		EyeType,
		EyeColor,
		LipType,
        LipColor,
		Upperbody,
		Lowerbody,
		Shoes,
		Fitting,
		Accessories,
		HeadType,
        SkinColor,
		SalonHair,
		SalonEye,
		SalonEyeColor,
		SalonLip,
		SalonFace,
        Suit,
	}
	
	public PersonalPart personalPart;
	/// <summary>
	/// Template that every entry is cloned from. Clones share its parent and are placed relative to
	/// its localPosition; in the two-row layouts the first clone sits exactly on it.
	/// </summary>
	public GameObject targetItem;
	/// <summary>
	/// Offset.x is the spacing between columns and Offset.y the shift to the second row. Single-row
	/// lists (colours, eye colours) put every entry on the shifted row.
	/// </summary>
	public Vector2 Offset;
	
	public UIScrollBar scrollBar;
	/// <summary>
	/// When true, enabling the panel marks no rebuild, so the list built earlier stays as it is.
	/// </summary>
	public bool closeUpdate = false;
	
	int clothesCount = 0;
	/// <summary>
	/// Number of entries CreateItemList built last. It compares the new matching count against this
	/// value, and the other builders leave it unchanged.
	/// </summary>
	int itemCount = 0;
	bool enableUpdate = false;
	
	/// <summary>
	/// Clones currently shown. Builders destroy and clear them before making new ones, and
	/// GetItemWithGUID searches them.
	/// </summary>
	List<GameObject> itemList = new List<GameObject>();

    /// <summary>
    /// Scans every clone and keeps the last one whose Avatar_ClothesInfo has the given clothesGUID,
    /// so with duplicates the later clone wins. Returns null when nothing matches or the list is
    /// empty.
    /// </summary>
    public GameObject GetItemWithGUID(int clothesGUID)
    {
        GameObject comp = null;
        for (int i = 0; i < itemList.Count; i++)
        {
            Avatar_ClothesInfo info = itemList[i].GetComponent<Avatar_ClothesInfo>();
            if (info != null && info.clothesGUID == clothesGUID)
            {
                comp = itemList[i];
            }
        }
        return comp;
    }
	
	// Use this for initialization
	void Start ()
	{
		// Unity calls OnEnable before Start, so the first Update can build a second time unless a
		// sync is running. CreateItemList returns early on that second call because the count is
		// unchanged.
		SetupItem();
	}
	
	void OnEnable()
	{
		if(scrollBar != null)
		{
			scrollBar.value = 0.0f;
		}
		if(!closeUpdate)
			enableUpdate = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
        // The rebuild stays pending while the shared sync flag is set, and the check repeats every
        // frame until it clears.
        if (!JsonSlot_Clothes.syncingClothesData && enableUpdate)
        {
            SetupItem();
            enableUpdate = false;
        }
	}
	
	void SetupItem()
	{
        // Type parts read 1000-entry blocks of the creation table starting at 1000, 3000, 4000,
        // 5000 and 7000. Clothing slots map to clothes groups and salon slots to salon positions;
        // SalonLip uses position 2 and SalonEyeColor position 3.
        switch (personalPart)
        {
            case PersonalPart.HairType:
                StartCoroutine(CreateDefaultItem(1000, 1000));
                break;
            case PersonalPart.HairColor:
                CreateColorList(2000, 1000);
                break;
            case PersonalPart.EyeType:
                StartCoroutine(CreateDefaultItem(3000, 1000));
                break;
            case PersonalPart.EyeColor:
                StartCoroutine(CreateDefaultItem(4000, 1000));
                break;
            case PersonalPart.LipType:
                StartCoroutine(CreateDefaultItem(5000, 1000));
                break;
            case PersonalPart.Suit:
                CreateItemList(ENUM_ClothesGroup.ENUM_ClothesGroup_6);//服飾-Suit
                break;
            case PersonalPart.Upperbody:
                CreateItemList(ENUM_ClothesGroup.ENUM_ClothesGroup_0);
                break;
            case PersonalPart.Lowerbody:
                CreateItemList(ENUM_ClothesGroup.ENUM_ClothesGroup_1);
                break;
            case PersonalPart.Shoes:
                CreateItemList(ENUM_ClothesGroup.ENUM_ClothesGroup_2);
                break;
            case PersonalPart.Fitting:
                CreateItemList(ENUM_ClothesGroup.ENUM_ClothesGroup_3);
                break;
            case PersonalPart.Accessories:
                CreateItemList(ENUM_ClothesGroup.ENUM_ClothesGroup_4);
                break;
            case PersonalPart.HeadType:
                StartCoroutine(CreateDefaultItem(7000, 1000));
                break;
            case PersonalPart.SalonHair:
                CreateSalonshopItem(ENUM_SalonPosition.ENUM_SalonPosition_0);
                break;
            case PersonalPart.SalonEye:
                CreateSalonshopItem(ENUM_SalonPosition.ENUM_SalonPosition_1);
                break;
            case PersonalPart.SalonEyeColor:
                CreateSalonshopItem(ENUM_SalonPosition.ENUM_SalonPosition_3);
                break;
            case PersonalPart.SalonLip:
                CreateSalonshopItem(ENUM_SalonPosition.ENUM_SalonPosition_2);
                break;
            case PersonalPart.SalonFace:
                CreateSalonshopItem(ENUM_SalonPosition.ENUM_SalonPosition_4);
                break;
        }
	}
	
    /// <summary>
    /// Collects the owned clothes whose ClothesDB entry maps to groupType, dropping IDs missing
    /// from ClothesDB, in the owned dictionary's enumeration order.
    /// </summary>
    void CreateItemList(ENUM_ClothesGroup groupType)
    {
        List<S_ClothesData> avaliableList = new List<S_ClothesData>();
        clothesCount = SWDApplication.instance.roleSystem.m_PlayerRoleData.sClothesData.Count;
        SWDApplication.UniDebug("Clothes Count : " + clothesCount);
        foreach (KeyValuePair<int, S_ClothesData> type in SWDApplication.instance.roleSystem.m_PlayerRoleData.sClothesData)
        {
            S_Clothes_Tmp tmp = GameDataDB.ClothesDB.GetData(type.Value.iDBFID);
            if (tmp != null && tmp.ClothesPositionToGroup() == groupType)
            {
                avaliableList.Add(type.Value);
                Debug.Log("服飾:" + type.Value.iDBFID);
            }
        }
        // An unchanged count returns early with the existing clones untouched, so only a change in
        // the number of matching items rebuilds the list.
        if (avaliableList.Count != itemCount)
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                DestroyObject(itemList[i]);
            }
            itemList.Clear();
            itemCount = avaliableList.Count;
        }
        else
        {
            return;
        }
        // Two-row layout with j counted from 1, where xMove = j/2 and yMove = j%2. j=1 gives
        // column 0 on the base row, j=2 column 0 on the Offset.y row, j=3 column 1 on the base row
        // and j=4 column 1 on the Offset.y row.
        for (int j = 1; j <= avaliableList.Count; j++)
        {
            int xMove = j / 2;
            int yMove = j % 2;
            GameObject itemClone = Instantiate(targetItem) as GameObject;
            itemClone.transform.parent = targetItem.transform.parent;
            if (yMove == 1)
            {
                itemClone.transform.localPosition = new Vector3(targetItem.transform.localPosition.x + xMove * Offset.x, targetItem.transform.localPosition.y, targetItem.transform.localPosition.z);
            }
            else if (yMove == 0)
            {
                itemClone.transform.localPosition = new Vector3(targetItem.transform.localPosition.x + (xMove - 1) * Offset.x, targetItem.transform.localPosition.y + Offset.y, targetItem.transform.localPosition.z);
            }
            itemClone.transform.localScale = new Vector3(1, 1, 1);
            Avatar_ClothesInfo clothesInfo = itemClone.GetComponent<Avatar_ClothesInfo>();
            if (clothesInfo != null)
            {
                clothesInfo.SetClothesItemGUID(avaliableList[j - 1].iDBFID);
            }
            itemClone.SetActive(true);
            itemList.Add(itemClone);
        }
    }

    /// <summary>
    /// Waits 0.2 seconds, so the old clones stay visible until then. It then tries every GUID from
    /// guidHead to guidHead+max-1 and skips ones missing from CreateRoleDB. Positions come from j
    /// rather than a count of created clones, so a missing GUID leaves its cell empty.
    /// </summary>
    IEnumerator CreateDefaultItem(int guidHead, int max)
    {
        yield return new WaitForSeconds(0.2f);
        for (int i = 0; i < itemList.Count; i++)
        {
            DestroyObject(itemList[i]);
        }
        itemList.Clear();
        for (int j = 1; j <= max; j++)
        {
            int createRoleGUID = guidHead + (j - 1);
            S_CreateRole_Tmp createRoleTmp = GameDataDB.CreateRoleDB.GetData(createRoleGUID);
            if (createRoleTmp != null)
            {
                int xMove = j / 2;
                int yMove = j % 2;
                GameObject itemClone = Instantiate(targetItem) as GameObject;
                itemClone.transform.parent = targetItem.transform.parent;
                itemClone.SetActive(true);
                // Eye colours form one row on the Offset.y row. GUID 4002 (j=3) lands two column
                // spacings to the right of the template.
                if (personalPart == PersonalPart.EyeColor)
                {
                    int colori = j - 1;
                    itemClone.transform.localPosition = new Vector3(targetItem.transform.localPosition.x + colori * Offset.x, targetItem.transform.localPosition.y + Offset.y, targetItem.transform.localPosition.z);
                    S_Color_Tmp colorTmp = GameDataDB.ColorDB.GetData(createRoleTmp.ColorDBFID);//眼睛顏色
                    if (colorTmp != null)
                    {
                        // The clone was activated first because GetComponentsInChildren skips
                        // inactive objects by default. The search also includes the clone's own
                        // transform.
                        Transform[] transforms = itemClone.GetComponentsInChildren<Transform>();
                        foreach (Transform item in transforms)
                        {
                            if (item.gameObject.name.Equals("Background"))
                            {
                                UISprite sprite = item.GetComponent<UISprite>();
                                if (sprite != null)
                                {
                                    // Table channels run 0-255 while Color takes 0-1, so each
                                    // channel is divided by 255. A channel of 51 becomes 0.2.
                                    sprite.color = new Color((float)colorTmp.Red / 255.0f, (float)colorTmp.Green / 255.0f, (float)colorTmp.Blue / 255.0f, (float)colorTmp.Alpha / 255.0f);
                                }
                            }
                        }
                    }
                }
                else if (yMove == 1)
                {
                    itemClone.transform.localPosition = new Vector3(targetItem.transform.localPosition.x + xMove * Offset.x, targetItem.transform.localPosition.y, targetItem.transform.localPosition.z);
                }
                else if (yMove == 0)
                {
                    itemClone.transform.localPosition = new Vector3(targetItem.transform.localPosition.x + (xMove - 1) * Offset.x, targetItem.transform.localPosition.y + Offset.y, targetItem.transform.localPosition.z);
                }
                itemClone.transform.localScale = new Vector3(1, 1, 1);
                Avatar_ClothesInfo clothesInfo = itemClone.GetComponent<Avatar_ClothesInfo>();
                if (clothesInfo != null)
                {
                    if (personalPart == PersonalPart.EyeColor)
                    {
                        // While the login state is waiting for role creation the first argument is
                        // 0; otherwise it is the entry's 1-based index j.
                        if (SWDApplication.instance.tempDataSystem.loginState == ENUM_LoginState.ENUM_LoginState_WaitCreateRole)
                        {
                            clothesInfo.SetBlushCreateRoleColorGUID(0, ENUM_SalonPosition.ENUM_SalonPosition_3, createRoleTmp.ClothesDBFID);
                        }
                        else
                        {
                            clothesInfo.SetBlushCreateRoleColorGUID(j, ENUM_SalonPosition.ENUM_SalonPosition_3, createRoleTmp.ClothesDBFID);
                        }
                    }
                    else
                    {
                        clothesInfo.SetClothesItemGUID(createRoleTmp.ClothesDBFID);
                    }
                }
                itemList.Add(itemClone);
            }
        }
    }

    /// <summary>
    /// Runs at once rather than in a coroutine. It builds one row of swatches from consecutive
    /// creation entries starting at guidHead. It stops at the first GUID missing from CreateRoleDB,
    /// or whose colour is missing from ColorDB, and keeps the clones made so far.
    /// </summary>
    void CreateColorList(int guidHead, int max)
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            DestroyObject(itemList[i]);
        }
        itemList.Clear();
        // xm counts created swatches and sets each one's column. Because the loop stops instead of
        // skipping, xm always equals j-1.
        int xm = 0;
        for (int j = 1; j <= max; j++)
        {
            int createRoleGUID = guidHead + (j - 1);
            S_CreateRole_Tmp createRoleTmp = GameDataDB.CreateRoleDB.GetData(createRoleGUID);
            if (createRoleTmp == null)
            {
                return;
            }
            S_Color_Tmp colorTmp = GameDataDB.ColorDB.GetData(createRoleTmp.ColorDBFID);
            if (colorTmp == null)
            {
                return;
            }
            GameObject itemClone = Instantiate(targetItem) as GameObject;
            itemClone.transform.parent = targetItem.transform.parent;
            itemClone.transform.localPosition = new Vector3(targetItem.transform.localPosition.x + xm * Offset.x, targetItem.transform.localPosition.y + Offset.y, targetItem.transform.localPosition.z);
            itemClone.transform.localScale = new Vector3(1, 1, 1);
            Avatar_ClothesInfo clothesInfo = itemClone.GetComponent<Avatar_ClothesInfo>();
            // The position comes from the GUID's thousand block: 2000-2999 gives position 0,
            // 6000-6999 gives position 2, and anything else stays None. With guidHead 2000, GUID
            // 2005 maps to position 0.
            ENUM_SalonPosition salonPos = ENUM_SalonPosition.ENUM_SalonPosition_None;
            if (createRoleGUID >= 2000 && createRoleGUID <= 2999)
            {
                salonPos = ENUM_SalonPosition.ENUM_SalonPosition_0;
            }
            else if (createRoleGUID >= 6000 && createRoleGUID <= 6999)
            {
                salonPos = ENUM_SalonPosition.ENUM_SalonPosition_2;
            }
            if (clothesInfo != null)
            {
                // Passes the colour table's own GUID, not the creation GUID.
                clothesInfo.SetColorGUID(colorTmp.GetGUID(), salonPos);
            }
            itemClone.SetActive(true);
            Transform[] transforms = itemClone.GetComponentsInChildren<Transform>();
            foreach (Transform item in transforms)
            {
                if (item.gameObject.name.Equals("Background"))
                {
                    UISprite sprite = item.GetComponent<UISprite>();
                    if (sprite != null)
                    {
                        sprite.color = new Color((float)colorTmp.Red / 255.0f, (float)colorTmp.Green / 255.0f, (float)colorTmp.Blue / 255.0f, (float)colorTmp.Alpha / 255.0f);
                    }
                }
            }
            itemList.Add(itemClone);
            xm++;
        }
    }
	
	/// <summary>
	/// Offers salon entries for this slot whose Level is at or below the player's salon level. It
	/// clears itemList first, so each call replaces the existing clones.
	/// </summary>
	void CreateSalonshopItem(ENUM_SalonPosition pos)
	{
        for (int i = 0; i < itemList.Count; i++)
        {
            DestroyObject(itemList[i]);
        }
        itemList.Clear();
        // Keys are strings, so entries are visited in text order rather than numeric order. Salon
        // entries whose ClothesGUID is missing from ClothesDB are dropped.
        SortedDictionary<string, S_Salon_Tmp> allSalonData = GameDataDB.SalonDB.GetDataDictionary();
        List<S_Salon_Tmp> avaliableSalonData = new List<S_Salon_Tmp>();
        foreach(var clothes in allSalonData)
        {
            S_Clothes_Tmp tmp = GameDataDB.ClothesDB.GetData(clothes.Value.ClothesGUID);
            if(tmp != null)
            {
                if (tmp.SalonPosition == pos && SWDApplication.instance.roleSystem.GetSalonLevel() >= clothes.Value.Level)
                {
                    avaliableSalonData.Add(clothes.Value);
                }
            }
        }
        // Eye-colour swatches sit in one row, and the j-th unlocked salon entry takes its tint
        // from creation entry 4000+j.
        if(personalPart == PersonalPart.SalonEyeColor)
        {
            for (int j = 0; j < avaliableSalonData.Count; j++)
            {
                GameObject itemClone = Instantiate(targetItem) as GameObject;
                itemClone.transform.parent = targetItem.transform.parent;
                itemClone.SetActive(true);
                int colori = j;
                int colorGUID = GameDataDB.CreateRoleDB.GetData(4000 + j).ColorDBFID;
                itemClone.transform.localPosition = new Vector3(targetItem.transform.localPosition.x + colori * Offset.x, targetItem.transform.localPosition.y + Offset.y, targetItem.transform.localPosition.z);
                S_Color_Tmp colorTmp = GameDataDB.ColorDB.GetData(colorGUID);
                if (colorTmp != null)
                {
                    Transform[] transforms = itemClone.GetComponentsInChildren<Transform>();
                    foreach (Transform item in transforms)
                    {
                        if (item.gameObject.name.Equals("Background"))
                        {
                            UISprite sprite = item.GetComponent<UISprite>();
                            if (sprite != null)
                            {
                                sprite.color = new Color((float)colorTmp.Red / 255.0f, (float)colorTmp.Green / 255.0f, (float)colorTmp.Blue / 255.0f, (float)colorTmp.Alpha / 255.0f);
                            }
                        }
                    }
                }
                itemClone.transform.localScale = new Vector3(1, 1, 1);
                Avatar_ClothesInfo clothesInfo = itemClone.GetComponent<Avatar_ClothesInfo>();
                if (clothesInfo != null)
                {
                    clothesInfo.SetBlushSalonShopColorGUID(colorGUID, ENUM_SalonPosition.ENUM_SalonPosition_3, avaliableSalonData[j].GetGUID());
                }
                itemClone.SetActive(true);

                itemList.Add(itemClone);
            }
        }
        else
        {
            int xm = 0;
            for (int j = 0; j < avaliableSalonData.Count; j++)
            {
                S_Salon_Tmp test = GameDataDB.SalonDB.GetData(avaliableSalonData[j].GetGUID());
                if (test == null)
                {
                    continue;
                }
                // Skips the entry matching the player's current value for this salon slot, indexed
                // by the position's integer value, so the option already in use is not offered.
                if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sSalonData[(int)pos] == test.ClothesGUID)
                    continue;
                // xm counts placed clones only, so skipped entries leave no gap. Using xm+1 gives
                // the same 1-based layout as CreateItemList.
                int xMove = (xm+1) / 2;
                int yMove = (xm+1) % 2;
                GameObject itemClone = Instantiate(targetItem) as GameObject;
                itemClone.transform.parent = targetItem.transform.parent;
                if (yMove == 1)
                {
                    itemClone.transform.localPosition = new Vector3(targetItem.transform.localPosition.x + xMove * Offset.x, targetItem.transform.localPosition.y, targetItem.transform.localPosition.z);
                }
                else if (yMove == 0)
                {
                    itemClone.transform.localPosition = new Vector3(targetItem.transform.localPosition.x + (xMove - 1) * Offset.x, targetItem.transform.localPosition.y + Offset.y, targetItem.transform.localPosition.z);
                }
                itemClone.transform.localScale = new Vector3(1, 1, 1);
                Avatar_ClothesInfo clothesInfo = itemClone.GetComponent<Avatar_ClothesInfo>();
                if (clothesInfo != null)
                {
                    clothesInfo.SetClothesItemGUID(avaliableSalonData[j].GetGUID());
                }
                itemClone.SetActive(true);

                itemList.Add(itemClone);
                xm++;
            }
        }
    }
}
