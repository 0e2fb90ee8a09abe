/*
 * Acts as the single entry point for the dressing avatar: it holds the part selector, the
 * work-model controller and the orthographic avatar camera, and forwards transform, texture,
 * visibility and animation calls to them. It also keeps wear and salon state. A 20-slot wear
 * snapshot is taken by SetDefaultWearData and replayed by ResetDefaultWearData, and a salon
 * snapshot is saved by SaveDefaultSalonData and replayed by ResetDefaultSalonData. Three parallel
 * salon purchase lists must be sized by ClearSalonPurchasePrice before they are indexed.
 * Initialize must run before any camera or part call, because those methods dereference the stored
 * references without checks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AvatarSystem
{
    private Avatar_PartSelector partSelector;
    private Avatar_WorkModelController workModel;
    private Camera avatarCamera;
    public int avatarScrollMode;
   	/// <summary>
   	/// Public flag that is true only while the body of ResetDefaultWearData runs, and is set back
   	/// to false near its end.
   	/// </summary>
   	public bool isResetDefaultWear = false;
   	/// <summary>
   	/// The constructor fills this with 20 zeros, and SetDefaultWearData replaces it with a copy of
   	/// the player's wear list. ResetDefaultWearData reads indices 0 to 19, so it must hold at least
   	/// 20 entries.
   	/// </summary>
   	public List<int> defaultWearData = new List<int>();
   	/// <summary>
   	/// Salon snapshot filled by SaveDefaultSalonData and replayed by ResetDefaultSalonData. Several
   	/// methods declare a local with the same name, so they reach this field through "this.".
   	/// </summary>
   	private List<int> defaultSalonData = new List <int>();
	/// <summary>
	/// The next three lists run in parallel and are indexed by a clothes item's SalonPosition. They
	/// stay empty until ClearSalonPurchasePrice gives each 7 zero slots; a 0 here means nothing is
	/// pending at that slot.
	/// </summary>
	private List<int> purchaseSalonData = new List<int>();
    private List<int> salonPurchasePrice = new List<int>();
	private List<int> salonPurchaseDiamond = new List<int>();
	/// <summary>
	/// Per-slot selected salon item, set to 7 nulls by ClearSalonPurchasePrice.
	/// </summary>
	private List<Avatar_ClothesInfo> salonSelectItem = new List<Avatar_ClothesInfo> ();
   	public int iHairColor = 0;
    /// <summary>
    /// Captured from the camera in Initialize so ResetAvatarCameraDepth can restore it.
    /// </summary>
    private float defaultCameraDepth;
    public AvatarSystem()
    {
		// Pre-filling 20 zero slots lets ResetDefaultWearData index this list before
		// SetDefaultWearData has ever run.
		for(int i = 0;i < 20;++i)
		{
			defaultWearData.Add(0);
		}
    }
    
    #region Avatar模型操作
    public Avatar_PartSelector PartSelector
    {
    	get { return partSelector; }
    }
   	public ENUM_WorkModelType currentWorkModelType {get;set;}
    /// <summary>
    /// Reads the camera depth at once, so the camera must not be null. Also sets the starting work
    /// model type.
    /// </summary>
    public void Initialize(Avatar_PartSelector avatar, Camera camera)
    {
        partSelector = avatar;
        avatarCamera = camera;
        defaultCameraDepth = avatarCamera.depth;
        currentWorkModelType = ENUM_WorkModelType.ENUM_WorkModelType_GreatDress;
    }
    /// <summary>
    /// Kept apart from Initialize; ChangeWorkModel dereferences workModel, so this must be called
    /// first.
    /// </summary>
    public void InitialWorkModel(Avatar_WorkModelController workCtrl)
    {
        workModel = workCtrl;
    }
    public void ChangeWorkModel(ENUM_WorkModelType modelID, string animationName)
    {
    	workModel.ChangeWorkAnimation(modelID, animationName);
    }
    /// <summary>
    /// Changes the camera's orthographic size, which acts as zoom, and moves the avatar in one
    /// call.
    /// </summary>
    public void SetAvatarSize(Vector3 position, float size)
    {
    	avatarCamera.orthographicSize = size;
        partSelector.SetAvatarPosition(position);
    }
    public void SetAvatarPosition(Vector3 position)
    {
        partSelector.SetAvatarPosition(position);
    }
    public void SetAvatarPosition(int part,float position)
    {
        partSelector.SetAvatarPosition(part,position);
    }
    public void SetAvatarRotation(Quaternion rotation)
    {
        partSelector.SetAvatarRotation(rotation);
    }
    public Quaternion GetAvatarRotation()
    {
        return partSelector.GetAvatarRotation();
    }
    public Vector3 GetAvatarPostion()
    {
        return partSelector.GetAvatarPostion();
    }
    public void SetAvatarScale(Vector3 scale)
    {
        partSelector.SetAvatarScale(scale);
    }
    public Vector3 GetAvatarSize()
    {
        return partSelector.GetAvatarSize();
    }
    public void SetAvatarCameraSize(float size)
    {
        avatarCamera.orthographicSize = size;
    }
    public float GetAvatarCameraSize()
    {
        return avatarCamera.orthographicSize;
    }
    
    public void SetAvatarCameraActive(bool isActive)
    {
    	avatarCamera.gameObject.SetActive(isActive);
    }
    public float GetAvatarCameraDepth()
    {
    	return avatarCamera.depth;
    }
    public void SetAvatarCameraDepth(float depthValue)
    {
    	avatarCamera.depth = depthValue;
    }
    /// <summary>
    /// Restores the depth recorded in Initialize, undoing any SetAvatarCameraDepth.
    /// </summary>
    public void ResetAvatarCameraDepth()
    {
    	avatarCamera.depth = defaultCameraDepth;
    }
    /// <summary>
    /// Does nothing if avatarGirl has no Avatar_Controller. The DEBUG-region methods below use the
    /// same lookup with the same rule.
    /// </summary>
    public void ChangeAvatarZoom(WearMode mode)
    {
        Avatar_Controller animator = PartSelector.avatarGirl.GetComponent<Avatar_Controller>();
        if (animator != null)
        {
        	animator.ChangeWearZoom(mode);
        }
    }

    #endregion Avatar模型操作

    #region Avatar穿着操作
    public void SetAvatarPartTexture(int clothesGUID, bool wearPartical = false)
    {
       	partSelector.SetPartTexture(clothesGUID, wearPartical);
    }

    public void SetTmpPart(ENUM_WearPosition wearPosition, int clothesGUID)
    {
        partSelector.SetTmpPart(wearPosition, clothesGUID);
    }
    
	public void RemoveAvatarPartTexture(int clothesGUID)
    {
    	partSelector.RemovePartTexture(clothesGUID);
    }
    
    public void RemoveAvatarPartTextureWithClothesType(int clothesType)
    {
    	partSelector.RemovePartTextureWithClothesType(clothesType);
    }

    public void SetAvatarHairColor(int colorID)
    {
        partSelector.SetHairColor(colorID);
    }
    #endregion Avatar穿着操作
    
    #region Avatar狀態
    
    public bool GetAvatarActive()
    {
    	return partSelector.content.activeSelf;
    }
    
    public void SetAvatarActive(bool isActive)
    {
    	partSelector.content.SetActive(isActive);
    }
    #endregion Avatar狀態操作
    
    #region Avatar穿着
    /// 設定預設穿着
    public void SetDefaultCustom()
    {
        // Picks the outfit list or the wear list according to the role's clothes image. For any
        // other image value, defaultData stays empty and the first loop applies nothing.
        SWDApplication.UniWarningDebug("SetDefaultCustom");
        List<int> defaultData = new List<int>();
        if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.emClothesImage == ENUM_ClothesImage.ENUM_ClothesImage_Outfit)
        {
            defaultData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sOutfitData;
        }
        else if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.emClothesImage == ENUM_ClothesImage.ENUM_ClothesImage_Wear)
        {
            defaultData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData;
        }

        // A non-zero entry is a clothes GUID to apply; a zero removes whatever is worn on that
        // index. Two zeros are skipped. Position 13 is skipped when slot 10 or 11 is filled, and
        // position 12 when slot 11 is filled. For example, with [11]=5000 and [12]=0, part 12 is
        // left untouched.
        for(int i = 0;i < defaultData.Count;++i)
        {
            if(defaultData[i] == 0)
            {
                if (i == (int)ENUM_WearPosition.ENUM_WearPosition_13 && (defaultData[10] != 0 || defaultData[11] != 0))
                {
                    continue;
                }
                else if (i == (int)ENUM_WearPosition.ENUM_WearPosition_12 && defaultData[11] != 0)
                {
                    continue;
                }

                partSelector.RemovePartTextureWithClothesType(i);
            }
            else
            {
                SetAvatarPartTexture(defaultData[i]);
            }
        }

        
        // This local shadows the field of the same name and reads the live player salon list. Its
        // zeros remove parts with no exceptions, and the role's hair color is applied last.
        List<int> defaultSalonData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sSalonData;
        for(int i = 0;i < defaultSalonData.Count;++i)
        {
            if(defaultSalonData[i] == 0)
            {
                partSelector.RemovePartTextureWithClothesType(i);
            }
            else
            {
                SetAvatarPartTexture(defaultSalonData[i]);
            }
        }
        
        SetAvatarHairColor(SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iHairColor);
    }
    
    // 設定建立角色時預設Salon沙龍穿戴
    public void SetDefaultSalon()
    {
        SetAvatarPartTexture(100); // 紅色頭髮
        SetAvatarPartTexture(1000);// 吊嘎襯衫
        SetAvatarPartTexture(3000);// 低腰牛仔短褲
        SetAvatarPartTexture(23000);// 優雅皮鞋

        // Reads the hair color that SaveDefaultSalonData stores in tempDataSystem.
        SetAvatarHairColor(SWDApplication.instance.tempDataSystem.createRole_HairColor);
    }
    
    public Transform[] GetBodyParts()
    {
    	return partSelector.GetBodyParts();
    }
    
    /// <summary>
    /// Builds a new list and copies each int, so later edits to the player's sWearData do not
    /// change the snapshot.
    /// </summary>
    public void SetDefaultWearData()
    {
    	defaultWearData = new List<int>();
    	for(int i = 0;i < SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData.Count;++i)
    	{
    		int clothes = SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[i];
    		defaultWearData.Add(clothes);
    	}
    }
    
    /// <summary>
    /// The source is chosen by imageType, or by the role's current clothes image when imageType is
    /// None. Wear restores from the defaultWearData snapshot, and Outfit from the player's
    /// sOutfitData. Both read exactly 20 entries, so the source must hold at least 20.
    /// </summary>
    public void ResetDefaultWearData(ENUM_ClothesImage imageType = ENUM_ClothesImage.ENUM_CLothesImage_None)
    {
    	SWDApplication.UniWarningDebug("ResetDefaultWearData");
    	// 判斷當前是否為穿戴模式
    	// 屬於穿戴模式時的穿戴狀態為幾號 就把數值寫回幾號
    	SWDApplication.instance.avatarSystem.PartSelector.RemoveAllRecordWear();
    	// Raised after the part selector's recorded wear is cleared, and held until the textures
    	// are reapplied.
    	isResetDefaultWear = true;
    	
    	// If no branch matches, this stays empty. sWearData then becomes an empty list, and
    	// neither the apply loop nor the write-back loops change anything.
    	List<int> tempClothesData = new List<int>();
    	if (imageType != ENUM_ClothesImage.ENUM_CLothesImage_None)
    	{
    		if (imageType == ENUM_ClothesImage.ENUM_ClothesImage_Wear)
    		{
    			for(int i = 0;i < 20;++i)
		    	{
		    		int clothes = defaultWearData[i];
		    		tempClothesData.Add(clothes);
		    	}
    		}
    		else if (imageType == ENUM_ClothesImage.ENUM_ClothesImage_Outfit)
    		{
    			for(int i = 0;i < 20;++i)
		    	{
		    		int clothes = SWDApplication.instance.roleSystem.m_PlayerRoleData.sOutfitData[i];
		    		tempClothesData.Add(clothes);
		    	}
    		}
    	}
    	else
    	{
    		if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.emClothesImage == ENUM_ClothesImage.ENUM_ClothesImage_Wear)
	    	{
	    		for(int i = 0;i < 20;++i)
		    	{
		    		int clothes = defaultWearData[i];
		    		tempClothesData.Add(clothes);
		    	}
	    	}
	    	else if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.emClothesImage == ENUM_ClothesImage.ENUM_ClothesImage_Outfit)
	    	{
	    		for(int i = 0;i < 20;++i)
		    	{
		    		int clothes = SWDApplication.instance.roleSystem.m_PlayerRoleData.sOutfitData[i];
		    		tempClothesData.Add(clothes);
		    	}
	    	}
    	}
    	
    	// 把暫存資料交給playerData
    	SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData = tempClothesData;
    		
	    // Applies the rebuilt list with the same rules as SetDefaultCustom: zeros remove parts,
	    // except position 13 when slot 10 or 11 is set and position 12 when slot 11 is set.
	    for(int i = 0;i < tempClothesData.Count;++i)
	    {
			if (tempClothesData[i] == 0)
	    	{
				if (i == (int)ENUM_WearPosition.ENUM_WearPosition_13 && (tempClothesData[10] != 0 || tempClothesData[11] != 0))
				{
					continue;
				}
				else if (i == (int)ENUM_WearPosition.ENUM_WearPosition_12 && tempClothesData[11] != 0)
				{
					continue;
				}
					
				partSelector.RemovePartTextureWithClothesType(i);
	    	}
	    	else
	    	{
	    		SetAvatarPartTexture(tempClothesData[i]);
	    	}
		}
		
		 // Copies the 20 applied values into the list of the kind chosen above, outfit or wear,
		 // using the same imageType-or-role selection.
		 if (imageType != ENUM_ClothesImage.ENUM_CLothesImage_None)
    	{
    		if (imageType == ENUM_ClothesImage.ENUM_ClothesImage_Outfit)
    		{
    			for(int i = 0;i < 20;++i)
		    	{
		    		SWDApplication.instance.roleSystem.m_PlayerRoleData.sOutfitData[i] = tempClothesData[i];
		    	}
    		}
    		else if (imageType == ENUM_ClothesImage.ENUM_ClothesImage_Wear)
    		{
    			for(int i = 0;i < 20;++i)
		    	{
		    		SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[i] = tempClothesData[i];
		    	}
    		}
    	}
    	else
    	{
    		if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.emClothesImage == ENUM_ClothesImage.ENUM_ClothesImage_Outfit)
	    	{
	    		for(int i = 0;i < 20;++i)
		    	{
		    		SWDApplication.instance.roleSystem.m_PlayerRoleData.sOutfitData[i] = tempClothesData[i];
		    	}
	    	}
	    	else if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.emClothesImage == ENUM_ClothesImage.ENUM_ClothesImage_Wear)
	    	{
	    		for(int i = 0;i < 20;++i)
		    	{
		    		SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[i] = tempClothesData[i];
		    	}
	    	}
    	}
	    
		isResetDefaultWear = false;
		// Runs after every texture swap, so parts replaced during the reset can be released.
		SWDApplication.ReleaseUnusedMemory();
    }
    
    /// <summary>
    /// Fixed presentation transform: the avatar is turned 180 degrees about Y and scaled 1.5 in X
    /// and Y.
    /// </summary>
    public void ResetDefaultPosition()
    {
    	SetAvatarPosition(new Vector3(0.6f, -1.66f, 1.0f));
		SetAvatarRotation(Quaternion.Euler(new Vector3(0, 180f, 0)));
		SetAvatarScale(new Vector3(1.5f, 1.5f, 1f));
    }
    
    public GameObject CreateFriendAvatar()
    {
    	return partSelector.CreateFriendAvatar();
    }
    public GameObject CloneAvatar()
    {
    	return partSelector.CloneAvatar();
    }
    #endregion
    
    #region Salon
    /// <summary>
    /// Applies every salon entry, zeros included; unlike SetDefaultCustom it has no removal branch.
    /// Each GUID is logged, then the role's hair color is applied.
    /// </summary>
    public void ResetSalonTexture()
    {
    	List<int> defaultSalonData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sSalonData;
        for(int i = 0;i < defaultSalonData.Count;++i)
        {
            SetAvatarPartTexture(defaultSalonData[i]);
            SWDApplication.UniWarningDebug("SetAvatarPartTexture : " + defaultSalonData[i]);
        }
        
        SetAvatarHairColor(SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iHairColor);
        SWDApplication.UniWarningDebug("End ResetSalonTexture");
    }
    /// <summary>
    /// Resets all purchase lists to exactly 7 slots (zeros, or nulls for the selected items).
    /// SaveSalonPurchasePrice and RejectSalonPurchasePrice index these slots, so this must run
    /// first.
    /// </summary>
    public void ClearSalonPurchasePrice()
    {
    	salonPurchasePrice.Clear();
        salonPurchaseDiamond.Clear();
		purchaseSalonData.Clear();
		salonSelectItem.Clear();
    	for(int i = 0;i < 7;i++)
    	{
    		salonPurchasePrice.Add(0);
            salonPurchaseDiamond.Add(0);
    		purchaseSalonData.Add(0);
			salonSelectItem.Add(null);
    	}

		iHairColor = 0;
    }
    /// <summary>
    /// Finds the salon record, then its clothes item; the item's SalonPosition picks the slot. If
    /// the item differs from the player's current salon entry at that slot, its money cost, diamond
    /// cost and GUID are recorded. Otherwise the slot is zeroed. Example: slot 2 holds 3000 and a
    /// record with ClothesGUID 3001 costing 500 gives price[2]=500; choosing 3000 again sets it
    /// back to 0.
    /// </summary>
    public void SaveSalonPurchasePrice(int salonGUID)
    {
        S_Salon_Tmp salonTmp = GameDataDB.SalonDB.GetData(salonGUID);
        if (salonTmp == null)
        {
            Debug.LogError("Salon GUID : " + salonGUID + " NULL");
            return;
        }
    	List<int> defaultSalonData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sSalonData;
        S_Clothes_Tmp clothesTmp = GameDataDB.ClothesDB.GetData(salonTmp.ClothesGUID);
        if (clothesTmp != null)
        {
            if (salonTmp.ClothesGUID != defaultSalonData[(int)clothesTmp.SalonPosition])
			{
                salonPurchasePrice[(int)clothesTmp.SalonPosition] = salonTmp.CostMoney;
				salonPurchaseDiamond[(int)clothesTmp.SalonPosition] = salonTmp.CostDiamond;
				purchaseSalonData[(int)clothesTmp.SalonPosition] = salonTmp.ClothesGUID;
            }
            else
            {
                salonPurchasePrice[(int)clothesTmp.SalonPosition] = 0;
                salonPurchaseDiamond[(int)clothesTmp.SalonPosition] = 0;
                purchaseSalonData[(int)clothesTmp.SalonPosition] = 0;
            }
        }
        else
        {
            Debug.LogError("Salon ClothesGUID : " + salonTmp.ClothesGUID + " NULL");
        }
    }
    /// <summary>
    /// Zeroes the slot for this record's clothes item; a missing salon or clothes record returns
    /// silently.
    /// </summary>
    public void RejectSalonPurchasePrice(int salonGUID)
    {
        S_Salon_Tmp salonTmp = GameDataDB.SalonDB.GetData(salonGUID);
        if (salonTmp == null)
        {
            return;
        }
        S_Clothes_Tmp clothesTmp = GameDataDB.ClothesDB.GetData(salonTmp.ClothesGUID);
        if(clothesTmp != null)
        {
            salonPurchasePrice[(int)clothesTmp.SalonPosition] = 0;
            salonPurchaseDiamond[(int)clothesTmp.SalonPosition] = 0;
            purchaseSalonData[(int)clothesTmp.SalonPosition] = 0;
        }
    }
	public void SaveCurrentSelectSalonItem(int pos, Avatar_ClothesInfo salonInfo) 
	{
		salonSelectItem [pos] = salonInfo;
	}
	/// <summary>
	/// Returns null instead of throwing when pos is past the list, for example before
	/// ClearSalonPurchasePrice has run.
	/// </summary>
	public Avatar_ClothesInfo GetCurrentSelectSalonItem(int pos)
	{
		if(pos >= salonSelectItem.Count)
		{
			return	null;
		}
		return salonSelectItem [pos];
	}
    /// <summary>
    /// Sums at most the first 7 slots and skips slots that do not exist, so it returns 0 before
    /// ClearSalonPurchasePrice. GetSalonPurchaseTotalDiamond works the same way on diamond costs.
    /// </summary>
    public int GetSalonPurchaseTotalPrice()
    {
        int totalPrice = 0;
        for (int i = 0; i < 7; ++i)
		{
            if (i < salonPurchasePrice.Count)
            {
                totalPrice += salonPurchasePrice[i];
            }
        }
        return totalPrice;
    }
	public int GetSalonPurchaseTotalDiamond()
    {
        int totalDiamond = 0;
        for (int i = 0; i < 7; ++i)
		{
            if (i < salonPurchaseDiamond.Count)
            {
                totalDiamond += salonPurchaseDiamond[i];
            }
        }
        return totalDiamond;
    }
	
	/// <summary>
	/// GUID pending purchase at this slot, or 0 if none.
	/// </summary>
	public int GetSalonPurchaseData(int dataIndex)
	{
		return ( purchaseSalonData[dataIndex]);
	}

    /// <summary>
    /// Copies the player's salon list into the field snapshot. It also stores the current hair
    /// color in tempDataSystem, where SetDefaultSalon reads it.
    /// </summary>
    public void SaveDefaultSalonData()
    {
        List<int> defaultSalonData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sSalonData;
        this.defaultSalonData.Clear();
        for (int i = 0; i < defaultSalonData.Count; ++i)
        {
            this.defaultSalonData.Add(defaultSalonData[i]);
        }
        SWDApplication.instance.tempDataSystem.createRole_HairColor = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iHairColor;
    }
    /// <summary>
    /// Reapplies each snapshot GUID and writes it back into the player's salon list in place. The
    /// loop runs over the snapshot's length, so the player's list must be at least that long. Hair
    /// color comes from the role base data, not from the value SaveDefaultSalonData stored.
    /// </summary>
    public void ResetDefaultSalonData()
    {
        SWDApplication.UniWarningDebug("ResetDefaultSalonData");
        List<int> defaultSalonData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sSalonData;
        for (int i = 0; i < this.defaultSalonData.Count; ++i)
        {
            SetAvatarPartTexture(this.defaultSalonData[i]);
            // Save it.
            defaultSalonData[i] = this.defaultSalonData[i];
        }

        SetAvatarHairColor(SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iHairColor);
    }

    #endregion
    
    #region DEBUG
    
    public void ChangeAnimationTime(int t)
    {
        Avatar_Controller animator = partSelector.avatarGirl.GetComponent<Avatar_Controller>();
        if (animator != null)
        {
        	animator.changeAnimationTime = t;
        }
    }
    public void ChangeAnimation(int pose)
    {
        Avatar_Controller animator = partSelector.avatarGirl.GetComponent<Avatar_Controller>();
        if (animator != null)
        {
        	animator.SetPose(pose);
        }
    }
    
    public void AnimationSwitch(bool sw)
    {
    	Avatar_Controller animator = partSelector.avatarGirl.GetComponent<Avatar_Controller>();
        if (animator != null)
        {
        	animator.enabled = sw;
        }
    }
    
    public void ResetAvatarPose()
	{
		Avatar_Controller animator = partSelector.avatarGirl.GetComponent<Avatar_Controller>();
        if (animator != null)
        {
        	animator.SetInitPose();
        }
	}
	
    public void SetWorkAvatarEnable(bool enable)
    {
		partSelector.SwitchWorkModel(enable);
    }
    public bool IsWorkAvatarEnable()
    {
    	return partSelector.isWorkAvatarEnable();
    }
    
    /// <summary>
    /// Counts a disabled Animator on avatarGirl as frozen, and returns false when no part selector
    /// is set.
    /// </summary>
    public bool GetAvatarFreeze()
    {
    	if (partSelector != null)
    	{
    		Animator anim = partSelector.avatarGirl.GetComponent<Animator>();
    		return !anim.enabled;
    	}
    	return false;
    }
    // 凍結時的動作
    public void FreezeSwitch(bool sw)
    {    	
    	if (partSelector == null)
    	{
    		return;
    	}
    	Avatar_TimingWink coWink = partSelector.avatarGirl.GetComponentInChildren<Avatar_TimingWink>();
    	if (coWink!= null)
    	{
    		coWink.Freeze(sw);
    	}
    	else
    	{
    		SWDApplication.UniWarningDebug("Warning:找不到眨眼控制腳本!");
    	}
    	
    	if (sw)
        {
        	Avatar_Controller animator = partSelector.avatarGirl.GetComponent<Avatar_Controller>();
	        if (animator != null)
	        {
	        	animator.SetInitPose();
	        }
        }

        SWDApplication.instance.StartCoroutine(ExecuteFreeze(sw));
    }
    
    /// <summary>
    /// After 0.25 s, sets every Behaviour on avatarGirl itself, not its children, to !sw. The
    /// Animator is a Behaviour, so GetAvatarFreeze then reports the new state.
    /// </summary>
    private IEnumerator ExecuteFreeze(bool sw)
    {
        yield return new WaitForSeconds(0.25f);
        
        Behaviour[] coms = partSelector.avatarGirl.GetComponents<Behaviour>();
    	for(int i = 0;i < coms.Length;++i)
    	{
    		coms[i].enabled = !sw;
    	}
    }
    
    #endregion

    /// <summary>
    /// Points sprite at a face icon: the sprite name is the clothes IconPath plus the suffix chosen
    /// by facePart. The atlas is Friend_Face_1, or Friend_Face_2 for hair parts whose GUID is above
    /// 125. Returns false if the sprite, the clothes record or the atlas is missing.
    /// </summary>
    public static bool SetFaceSprite(ENUM_FacePart facePart, UISprite sprite, int clothesID)
    {
        if (sprite == null)
        {
            return false;
        }
        S_Clothes_Tmp clothes = GameDataDB.ClothesDB.GetData(clothesID);
        if (clothes == null)
        {
            SWDApplication.UniDebug(facePart + "[" + clothesID + "] Null");
            return false;
        }
        // The entry is picked by position, using (int)facePart as the index.
        string[] facePartPath = new string[]
        {
            "back-girl-Hair",
            "front-girl-Hair",
            "girl-Face",
            "girl-Eyes",
            "girl-Blush",
            "girl-Mouth",
        };
        string iconAtlasName = "Friend_Face_1";
        {
            if (clothes.GetGUID() > 125)
            {
                if(facePart == ENUM_FacePart.ENUM_FacePart_HairFront
                    || facePart == ENUM_FacePart.ENUM_FacePart_HairBack)
                {
                    iconAtlasName = "Friend_Face_2";
                }
            }
        }
        var atlas = ResourceManager.Instance.GetUI(iconAtlasName);
        if (atlas == null)
        {
            return false;
        }
        sprite.atlas = atlas;
        sprite.spriteName = clothes.IconPath + facePartPath[(int)facePart];

        SWDApplication.UniDebug(facePart + "[" + clothes.GUID + "]");
        return true;
    }

    /// <summary>
    /// Only wear positions 8, 9 and 14 are forwarded as temporary parts; items for any other
    /// position are ignored.
    /// </summary>
    public void SetParWar(S_Clothes_Tmp iClothesTmp) 
    {
        if (iClothesTmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_8)
        {
            partSelector.SetTmpPart(iClothesTmp.WearPosition, iClothesTmp.GUID);
        }
        if (iClothesTmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_9)
        {
            partSelector.SetTmpPart(iClothesTmp.WearPosition, iClothesTmp.GUID);
        }
        if (iClothesTmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_14)
        {
            partSelector.SetTmpPart(iClothesTmp.WearPosition, iClothesTmp.GUID);
        }
    }

}
