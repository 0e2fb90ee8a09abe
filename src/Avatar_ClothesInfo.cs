/*
 * Drives one cell of the wardrobe, shop or salon list. It resolves the cell's clothes record,
 * draws its icon, tick, now-using overlay and level lock, and on click previews, wears or takes
 * off the item. Wearing and taking off write straight into the player's sWearData, and into
 * sSalonData for salon parts, indexed by the item's slot. It then updates the avatar texture
 * through avatarSystem and asks wardrobeSystem to refresh. Slot 13 excludes slots 10–12, and slots
 * 11 and 12 exclude each other. SetClothesItemGUID or one of the colour setters must run first,
 * because OnClick, Update and OnEnable read clothesTmp and the flags it sets.
 */
using System;
using UnityEngine;

public class Avatar_ClothesInfo : MonoBehaviour
{
	/// <summary>
	/// Clothes record id. For salon cells it is derived from the salon id in SetClothesItemGUID,
	/// and the blush setters set it to 0 when the record is missing.
	/// </summary>
	public int clothesGUID;

	/// <summary>
	/// When non-zero, OnClick takes only the colour path and never wears or takes off clothes.
	/// </summary>
	public int colorGUID;

	public UISprite itemIcon;

	public UISprite tickIcon;

	public GameObject levelNotEnough;

	public UILabel needLevel;

	public Avatar_ClothesAbilityInfo clothesAbilityInfo;

	/// <summary>
	/// Shop cells take the shop branch of OnClick and are skipped by Update's tick polling.
	/// </summary>
	public bool isShopItem;

	/// <summary>
	/// Salon cells treat the GUID passed to SetClothesItemGUID as a salon id, not a clothes id.
	/// </summary>
	public bool isSalonItem;

	/// <summary>
	/// Set only once SetClothesItemGUID finds a record and an itemIcon is wired; until then Update
	/// and OnEnable leave the tick alone.
	/// </summary>
	private bool activeDetectTick;

	private S_Clothes_Tmp clothesTmp;

	private ENUM_SalonPosition colorPart = ENUM_SalonPosition.ENUM_SalonPosition_None;

	private int storeID;

	private int salonID;

	/// <summary>
	/// Whether this salon cell is the pending pick for its position; avatarSystem keeps the same
	/// pick per position, and SetSalonNotSelected clears this flag.
	/// </summary>
	private bool selected;

	/// <summary>
	/// True when this salon part is the one the player already owns in sSalonData; OnClick ignores
	/// clicks while it is set.
	/// </summary>
	private bool nowUsing;

	/// <summary>
	/// Set through IsShoppingCarItem; such shop cells stop after refreshing the ability panel.
	/// </summary>
	private bool shoppingCarItem;

	/// <summary>
	/// Grey clone of the button's tween target, created only for salon cells and dereferenced
	/// whenever isSalonItem is set.
	/// </summary>
	private GameObject nowUsingIcon;

	private void Start()
	{
	}

	private void OnEnable()
	{
		// Re-checks on every enable, so the overlay and tick match salon data changed while the
		// cell was hidden; the tick is cleared only if avatarSystem holds no pick for this
		// position.
		if (this.activeDetectTick && this.isSalonItem)
		{
			if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sSalonData[this.clothesTmp.GetPosition()] == this.clothesGUID)
			{
				this.tickIcon.enabled = false;
				this.nowUsingIcon.SetActive(true);
				this.nowUsing = true;
			}
			else
			{
				if (SWDApplication.instance.avatarSystem.GetCurrentSelectSalonItem(this.clothesTmp.GetPosition()) == null)
				{
					this.tickIcon.enabled = false;
					this.selected = false;
				}
				this.nowUsingIcon.SetActive(false);
				this.nowUsing = false;
			}
		}
		// Shows the level lock when ClothesLv exceeds the role level. For example, a level 12 item
		// at role level 10 shows sentence 152 followed by 12.
		if (this.clothesTmp != null)
		{
			if (this.clothesTmp.ClothesLv > SWDApplication.instance.roleSystem.GetRole_Level())
			{
				if (this.levelNotEnough != null)
				{
					this.levelNotEnough.SetActive(true);
				}
				if (this.needLevel != null)
				{
					this.needLevel.text = SentenceManager.GetSystemSentence(152) + this.clothesTmp.ClothesLv.ToString();
				}
			}
			else if (this.levelNotEnough != null)
			{
				this.levelNotEnough.SetActive(false);
			}
		}
	}

	private void Update()
	{
		// Polled each frame for plain wardrobe cells only; the tick mirrors whether sWearData at
		// the item's slot holds this GUID.
		if (this.activeDetectTick && !this.isShopItem && !this.isSalonItem)
		{
			if (this.clothesTmp.GetPosition() > 7)
			{
				if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[this.clothesTmp.GetPosition()] == this.clothesGUID)
				{
					this.tickIcon.enabled = true;
				}
				else
				{
					this.tickIcon.enabled = false;
				}
			}
			else
			{
				if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[this.clothesTmp.GetPosition()] == this.clothesGUID)
				{
					this.tickIcon.enabled = true;
				}
				else
				{
					this.tickIcon.enabled = false;
				}
				// For slots 0–7 with a salon id set, the sSalonData comparison overrides the wear
				// result, so the tick follows the owned salon part.
				if (this.salonID != 0)
				{
					if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sSalonData[this.clothesTmp.GetPosition()] == this.clothesGUID)
					{
						this.tickIcon.enabled = true;
					}
					else
					{
						this.tickIcon.enabled = false;
					}
				}
			}
		}
	}

	private void OnClick()
	{
		// Clicking the part already owned does nothing.
		if (this.nowUsing)
		{
			return;
		}
		// Colour cells: position 0 stores and applies the hair colour, and position 3 saves the
		// salon price and previews the linked clothes record. Any other position does nothing.
		if (this.colorGUID != 0)
		{
			if (this.colorPart == ENUM_SalonPosition.ENUM_SalonPosition_0)
			{
				SWDApplication.instance.avatarSystem.iHairColor = this.colorGUID;
				SWDApplication.instance.avatarSystem.SetAvatarHairColor(this.colorGUID);
			}
			else if (this.colorPart == ENUM_SalonPosition.ENUM_SalonPosition_3)
			{
				SWDApplication.instance.avatarSystem.SaveSalonPurchasePrice(this.salonID);
				SWDApplication.instance.avatarSystem.SetAvatarPartTexture(this.clothesGUID, false);
			}
			return;
		}
		// Shop cells preview on the avatar without a noticeSystem update; cart cells only refresh
		// the ability panel.
		if (this.isShopItem)
		{
			if (this.clothesAbilityInfo != null)
			{
				this.clothesAbilityInfo.ResetClothesAbilityInfo();
				this.clothesAbilityInfo.SetAbilityInformationShopMode(this.clothesGUID);
			}
			if (this.shoppingCarItem)
			{
				return;
			}
			this.clothesTmp = GameDataDB.ClothesDB.GetData(this.clothesGUID);
			if (this.clothesTmp != null)
			{
				// Here a level that is too high is only logged, whereas the wardrobe path below
				// also opens the ClothesLevelLimit window.
				if (this.clothesTmp.ClothesLv > SWDApplication.instance.roleSystem.GetRole_Level())
				{
					SWDApplication.UniDebug(string.Concat(new object[]
					{
						this.clothesTmp.ClothesLv,
						":",
						SWDApplication.instance.roleSystem.GetRole_Level()
					}));
					return;
				}
				// If slot 13 holds a valid record and the new item goes to slot 10, 11 or 12, the
				// slot 13 item is removed and slots 10–13 are zeroed before wearing. For example,
				// with slot 13 worn, picking a slot 11 item leaves only sWearData[11] set among
				// 10–13.
				int wornSuitGUID = SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[13];
				S_Clothes_Tmp wornSuitTmp = GameDataDB.ClothesDB.GetData(wornSuitGUID);
				if (wornSuitTmp != null)
				{
					if (this.clothesTmp.GetPosition() == 10 || this.clothesTmp.GetPosition() == 11 || this.clothesTmp.GetPosition() == 12)
					{
						SWDApplication.instance.avatarSystem.RemoveAvatarPartTexture(wornSuitGUID);
						SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[10] = 0;
						SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[11] = 0;
						SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[12] = 0;
						SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[13] = 0;
						SWDApplication.instance.avatarSystem.SetAvatarPartTexture(this.clothesGUID, false);
						SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[this.clothesTmp.GetPosition()] = this.clothesGUID;
						SWDApplication.instance.wardrobeSystem.UpdateWearStatus();
						SWDApplication.UniDebug("Change ShopItem : " + this.clothesGUID);
						return;
					}
					else
					{
						SWDApplication.instance.avatarSystem.SetAvatarPartTexture(this.clothesGUID, false);
						SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[this.clothesTmp.GetPosition()] = this.clothesGUID;
						SWDApplication.instance.wardrobeSystem.UpdateWearStatus();
						SWDApplication.UniDebug("Wear ShopItem : " + this.clothesGUID);
					}
				}
				else
				{
					SWDApplication.instance.avatarSystem.SetAvatarPartTexture(this.clothesGUID, false);
					SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[this.clothesTmp.GetPosition()] = this.clothesGUID;
					// With slot 13 empty, wearing a slot 13 item zeroes slots 10–12, and wearing
					// slot 11 or 12 zeroes the other one.
					if (this.clothesTmp.GetPosition() == 13)
					{
						SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[10] = 0;
						SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[11] = 0;
						SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[12] = 0;
					}
					if (this.clothesTmp.GetPosition() == 11)
					{
						SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[12] = 0;
					}
					if (this.clothesTmp.GetPosition() == 12)
					{
						SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[11] = 0;
					}
					SWDApplication.instance.wardrobeSystem.UpdateWearStatus();
					SWDApplication.UniDebug("Wear ShopItem : " + this.clothesGUID);
				}
			}
			// Runs after every shop click that gets past the cart check, including when the record
			// lookup returns null.
			SWDApplication.ReleaseUnusedMemory();
			return;
		}
		if (this.clothesGUID != 0)
		{
			if (this.clothesAbilityInfo != null)
			{
				this.clothesAbilityInfo.SetAbilityInformation(this.clothesGUID);
			}
			this.clothesTmp = GameDataDB.ClothesDB.GetData(this.clothesGUID);
			if (this.clothesTmp != null)
			{
				// Clicking an item already worn takes it off. Salon parts are the exception, and
				// so are items in slots 10–12 while slot 13 is occupied. Those fall through to the
				// wear logic below, which removes the slot 13 item first.
				if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[this.clothesTmp.GetPosition()] == this.clothesTmp.GetGUID() && !this.clothesTmp.IsSalon() && (SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[13] == 0 || (SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[13] != 0 && this.clothesTmp.GetPosition() != 10 && this.clothesTmp.GetPosition() != 11 && this.clothesTmp.GetPosition() != 12)))
				{
					SWDApplication.instance.avatarSystem.RemoveAvatarPartTexture(this.clothesGUID);
					SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[this.clothesTmp.GetPosition()] = 0;
					SWDApplication.UniDebug("Take off Clothes : " + this.clothesGUID);
					SWDApplication.instance.wardrobeSystem.UpdateWearStatus();
					SWDApplication.instance.noticeSystem.UpdateCompareValue();
					SWDApplication.ReleaseUnusedMemory();
					return;
				}
				else
				{
					if (this.clothesTmp.ClothesLv > SWDApplication.instance.roleSystem.GetRole_Level())
					{
						SWDApplication.UniDebug(string.Concat(new object[]
						{
							this.clothesTmp.ClothesLv,
							":",
							SWDApplication.instance.roleSystem.GetRole_Level()
						}));
						SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.ClothesLevelLimit);
						return;
					}
					else if (this.clothesTmp.IsSalon())
					{
						// Salon list cells toggle a pending pick. Selecting deselects the previous
						// pick for the same position, adds this salon id to the purchase price and
						// previews it. Clicking again removes the price and restores the owned
						// part from sSalonData.
						if (this.isSalonItem)
						{
							if (!this.selected)
							{
								Avatar_ClothesInfo currentSelectSalonItem = SWDApplication.instance.avatarSystem.GetCurrentSelectSalonItem(this.clothesTmp.GetPosition());
								if (currentSelectSalonItem != null)
								{
									currentSelectSalonItem.SetSalonNotSelected();
								}
								SWDApplication.instance.avatarSystem.SaveSalonPurchasePrice(this.salonID);
								SWDApplication.instance.avatarSystem.SetAvatarPartTexture(this.clothesGUID, false);
								this.tickIcon.enabled = true;
								this.selected = true;
								// Registers this cell, so the next pick at the same position can
								// clear its tick through SetSalonNotSelected.
								SWDApplication.instance.avatarSystem.SaveCurrentSelectSalonItem(this.clothesTmp.GetPosition(), this);
							}
							else
							{
								SWDApplication.instance.avatarSystem.RejectSalonPurchasePrice(this.salonID);
								SWDApplication.instance.avatarSystem.SetAvatarPartTexture(SWDApplication.instance.roleSystem.m_PlayerRoleData.sSalonData[this.clothesTmp.GetPosition()], false);
								this.SetSalonNotSelected();
							}
							SWDApplication.ReleaseUnusedMemory();
							return;
						}
						else
						{
							// Salon parts outside the salon list are applied and written to
							// sSalonData at once, with no price handling.
							SWDApplication.instance.avatarSystem.SetAvatarPartTexture(this.clothesGUID, false);
							if (!this.isSalonItem)
							{
								SWDApplication.instance.roleSystem.m_PlayerRoleData.sSalonData[this.clothesTmp.GetPosition()] = this.clothesGUID;
							}
							SWDApplication.ReleaseUnusedMemory();
							return;
						}
					}
					else
					{
						// Follows the same slot 13 and slot 10–12 rules as the shop path, plus a
						// noticeSystem compare refresh after each change.
						int wornSuitGUID = SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[13];
						S_Clothes_Tmp wornSuitTmp = GameDataDB.ClothesDB.GetData(wornSuitGUID);
						if (wornSuitTmp != null)
						{
							if (this.clothesTmp.GetPosition() == 10 || this.clothesTmp.GetPosition() == 11 || this.clothesTmp.GetPosition() == 12)
							{
								SWDApplication.instance.avatarSystem.RemoveAvatarPartTexture(wornSuitGUID);
								SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[10] = 0;
								SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[11] = 0;
								SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[12] = 0;
								SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[13] = 0;
								SWDApplication.instance.avatarSystem.SetAvatarPartTexture(this.clothesGUID, false);
								SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[this.clothesTmp.GetPosition()] = this.clothesGUID;
								SWDApplication.UniDebug("Change Clothes : " + this.clothesGUID);
								SWDApplication.instance.wardrobeSystem.UpdateWearStatus();
								SWDApplication.instance.noticeSystem.UpdateCompareValue();
								SWDApplication.ReleaseUnusedMemory();
								return;
							}
							else
							{
								SWDApplication.instance.avatarSystem.SetAvatarPartTexture(this.clothesGUID, false);
								SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[this.clothesTmp.GetPosition()] = this.clothesGUID;
								SWDApplication.UniDebug("Wear Clothes : " + this.clothesGUID);
								SWDApplication.instance.wardrobeSystem.UpdateWearStatus();
								SWDApplication.instance.noticeSystem.UpdateCompareValue();
							}
						}
						else
						{
							SWDApplication.instance.avatarSystem.SetAvatarPartTexture(this.clothesGUID, false);
							SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[this.clothesTmp.GetPosition()] = this.clothesGUID;
							if (this.clothesTmp.GetPosition() == 13)
							{
								SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[10] = 0;
								SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[11] = 0;
								SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[12] = 0;
							}
							if (this.clothesTmp.GetPosition() == 11)
							{
								SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[12] = 0;
							}
							if (this.clothesTmp.GetPosition() == 12)
							{
								SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[11] = 0;
							}
							SWDApplication.UniDebug("Wear Clothes : " + this.clothesGUID);
							SWDApplication.instance.wardrobeSystem.UpdateWearStatus();
							SWDApplication.instance.noticeSystem.UpdateCompareValue();
						}
					}
				}
			}
		}
		// Reached when clothesGUID is 0 or the record is missing, and after the wear branches that
		// do not return.
		SWDApplication.ReleaseUnusedMemory();
	}

	public void SetClothesItemGUID(int guid)
	{
		// For salon cells the argument is a salon id, and its record supplies the clothes GUID.
		if (this.isSalonItem)
		{
			this.salonID = guid;
			S_Salon_Tmp salonTmp = GameDataDB.SalonDB.GetData(guid);
			this.clothesGUID = salonTmp.ClothesGUID;
			// Clones the button's tween target as a grey overlay, one depth above it at the same
			// position, to serve as the now-using mark.
			this.nowUsingIcon = (UnityEngine.Object.Instantiate(base.GetComponent<UIButton>().tweenTarget) as GameObject);
			if (this.nowUsingIcon != null)
			{
				this.nowUsingIcon.transform.parent = base.GetComponent<UIButton>().tweenTarget.transform.parent;
				this.nowUsingIcon.transform.localScale = new Vector3(1f, 1f, 1f);
				this.nowUsingIcon.transform.localPosition = base.GetComponent<UIButton>().tweenTarget.transform.localPosition;
				this.nowUsingIcon.GetComponent<UISprite>().depth = base.GetComponent<UIButton>().tweenTarget.GetComponent<UISprite>().depth + 1;
				this.nowUsingIcon.GetComponent<UISprite>().color = new UnityEngine.Color(0.5f, 0.5f, 0.5f);
			}
		}
		else
		{
			this.clothesGUID = guid;
		}
		this.clothesTmp = GameDataDB.ClothesDB.GetData(this.clothesGUID);
		if (this.clothesTmp != null)
		{
			if (this.itemIcon != null)
			{
				// The sprite name is the record's IconPath plus the type's PositionIconName. If
				// the type record is missing, the icon keeps its old sprite but tick tracking is
				// still enabled.
				S_GirlClothesType_Tmp clothesTypeTmp = GameDataDB.GirlClothesTypeDB.GetData(this.clothesTmp.GetGirlClothesTypeGUID());
				if (clothesTypeTmp != null)
				{
					this.itemIcon.atlas = ResourceManager.Instance.GetUI(this.clothesTmp.IconAtlas);
					this.itemIcon.spriteName = this.clothesTmp.IconPath + clothesTypeTmp.PositionIconName;
				}
				this.tickIcon.enabled = false;
				this.activeDetectTick = true;
			}
			if (this.isSalonItem)
			{
				if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sSalonData[this.clothesTmp.GetPosition()] == this.clothesGUID)
				{
					this.nowUsingIcon.SetActive(true);
					this.nowUsing = true;
				}
				else
				{
					this.nowUsingIcon.SetActive(false);
					this.nowUsing = false;
				}
			}
			if (this.clothesTmp.ClothesLv > SWDApplication.instance.roleSystem.GetRole_Level())
			{
				if (this.levelNotEnough != null)
				{
					this.levelNotEnough.SetActive(true);
				}
				if (this.needLevel != null)
				{
					this.needLevel.text = SentenceManager.GetSystemSentence(152) + this.clothesTmp.ClothesLv.ToString();
				}
			}
			else if (this.levelNotEnough != null)
			{
				this.levelNotEnough.SetActive(false);
			}
			// Fills the ability panel only when this item is the one currently worn in its slot.
			if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[this.clothesTmp.GetPosition()] == this.clothesGUID)
			{
				if (this.clothesAbilityInfo != null)
				{
					this.clothesAbilityInfo.SetAbilityInformation(this.clothesGUID);
				}
			}
		}
		else
		{
			SWDApplication.UniWarningDebug("clothesTmp[" + this.clothesGUID + "] Null");
		}
	}

	public int GetClothesItemGUID()
	{
		return this.clothesGUID;
	}

	public void SetColorGUID(int guid, ENUM_SalonPosition position)
	{
		this.colorGUID = guid;
		this.colorPart = position;
	}

	/// <summary>
	/// Blush colours at role creation store the colour together with its clothes record; a missing
	/// record resets clothesGUID to 0 and logs an error.
	/// </summary>
	public void SetBlushCreateRoleColorGUID(int guid, ENUM_SalonPosition position, int clothesID)
	{
		this.colorGUID = guid;
		this.colorPart = position;
		this.clothesGUID = clothesID;
		this.clothesTmp = GameDataDB.ClothesDB.GetData(this.clothesGUID);
		if (this.clothesTmp == null)
		{
			this.clothesGUID = 0;
			Debug.LogError("Blush Data Error");
		}
	}

	/// <summary>
	/// Salon-shop variant: the clothes GUID comes from the salon record. If the salon record is
	/// missing, clothesGUID and clothesTmp keep their earlier values.
	/// </summary>
	public void SetBlushSalonShopColorGUID(int guid, ENUM_SalonPosition position, int iSalon)
	{
		this.colorGUID = guid;
		this.colorPart = position;
		this.salonID = iSalon;
		S_Salon_Tmp salonTmp = GameDataDB.SalonDB.GetData(this.salonID);
		if (salonTmp != null)
		{
			this.clothesGUID = salonTmp.ClothesGUID;
			this.clothesTmp = GameDataDB.ClothesDB.GetData(this.clothesGUID);
			if (this.clothesTmp == null)
			{
				this.clothesGUID = 0;
				Debug.LogError("Blush Data Error");
			}
		}
	}

	public int GetColorGUID()
	{
		return this.colorGUID;
	}

	public void SetStoreGUID(int guid)
	{
		this.storeID = guid;
	}

	public int GetStoreGUID(int guid)
	{
		return this.storeID;
	}

	/// <summary>
	/// Called from OnClick both on the cell being replaced by a new pick and on a cell deselecting
	/// itself.
	/// </summary>
	public void SetSalonNotSelected()
	{
		this.tickIcon.enabled = false;
		this.selected = false;
	}

	public void IsShoppingCarItem()
	{
		this.shoppingCarItem = true;
	}

	/// <summary>
	/// Undoes a cart preview by removing the texture, zeroing the item's slot and refreshing wear
	/// status and the cart. clothesTmp must already be set by SetClothesItemGUID or OnClick.
	/// </summary>
	public void RemoveClothesFromShoppingCar()
	{
		SWDApplication.instance.avatarSystem.RemoveAvatarPartTexture(this.clothesGUID);
		SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[this.clothesTmp.GetPosition()] = 0;
		SWDApplication.UniDebug("Take off Clothes : " + this.clothesGUID);
		SWDApplication.instance.wardrobeSystem.UpdateWearStatus();
		SWDApplication.instance.wardrobeSystem.RefreshShoppingCar();
	}
}
