/*
 * Static helpers shared by activity screens. The avatar helpers drive
 * SWDApplication.instance.avatarSystem: they position and show the preview model, dress it from an
 * explicit ID list or visit data, or restore the player's own wear, salon parts and hair colour.
 * GetRewardTexture looks up a reward row and fills caller-provided sprite and label slots in a
 * fixed order, then shows the plus signs between the filled slots. GetIconData turns a goods ID
 * and type into a RewardDataInfo holding the atlas, sprite and name, or returns null.
 */
using System.Collections.Generic;
using UnityEngine;
//
// 重新改寫活動功能，但保留原有的功能，不影響原本的有問題的功能，
// 統一數字意義， 減少除錯時間。

public class ActivityTool
{
	/// <summary>
	/// Pixel edge lengths used for both width and height of reward sprites: clothes 90, items and
	/// experience 80, diamonds, money and AP 56.
	/// </summary>
	const int m_ClothesSize			= 90;
	const int m_ItemSize			= 80;
	const int m_ConsumSize			= 56;

	S_VisitData m_InitWearData;

	/// <summary>
	/// Result record returned by GetIconData.
	/// </summary>
	public class RewardDataInfo
	{
		public int GUID;
		public string m_IconSpritName;
		public string m_AtlasName;
		public string m_Name;
		public ENUM_GoodsType e_Type;

		public RewardDataInfo()
		{
		}
		~RewardDataInfo()
		{
			m_IconSpritName	= null;
			m_AtlasName		= null;
			m_Name			= null;
		}
	}

	private	static	Vector3			m_AvartaScale;
	private	static	Vector3			m_AvartaPosition;
	private	static	float			m_AvartaDepth;

	// 初始化照片中的人物。
	public	static	void	InitialAvarta(Vector3 iPosition, Vector3 iScale, float iDepth, bool iIsEnable = false)
	{
		// Sets camera depth, position and scale, then the active flag; the model stays hidden
		// unless iIsEnable is true.
		SWDApplication.instance.avatarSystem.SetAvatarCameraDepth(iDepth);
		SWDApplication.instance.avatarSystem.SetAvatarPosition(iPosition);
		SWDApplication.instance.avatarSystem.SetAvatarScale(iScale);
		SWDApplication.instance.avatarSystem.SetAvatarActive(iIsEnable);
	}

	// 啟用或是關閉人物模組。
	public	static	void	EnableAvarta(bool iIsEnable)
	{
		SWDApplication.instance.avatarSystem.SetAvatarActive(iIsEnable);
	}

	// 還原人物模組
	public	static	void	ResetOriginalAvatar(bool iIsAvatarEnable)
	{
		// Does nothing when the application instance does not exist yet.
		if(SWDApplication.instance == null)
			return;

		SWDApplication.instance.avatarSystem.ResetAvatarCameraDepth();
		SWDApplication.instance.avatarSystem.ResetDefaultPosition();
		SWDApplication.instance.avatarSystem.ResetDefaultSalonData();
		// Clears preview wear before the player's own parts are reapplied, so no previewed piece
		// remains.
		SWDApplication.instance.avatarSystem.PartSelector.RemoveAllWear();
		SWDApplication.instance.avatarSystem.ResetDefaultWearData(ENUM_ClothesImage.ENUM_CLothesImage_None);

		// tmpRes stays null for any clothes image mode other than Wear or Outfit, and the loop
		// below then throws.
		List<int> tmpRes = null;

		if(SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.emClothesImage == ENUM_ClothesImage.ENUM_ClothesImage_Wear) {
			// Iterates a copy of the player's wear list.
			tmpRes = new List<int>(SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData);
		}
		else if(SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.emClothesImage == ENUM_ClothesImage.ENUM_ClothesImage_Outfit) {
			tmpRes = new List<int>(SWDApplication.instance.roleSystem.m_PlayerRoleData.sOutfitData);
		}

		for(int i=0; i<tmpRes.Count; i++) {
			SWDApplication.instance.avatarSystem.SetAvatarPartTexture(tmpRes[i], false);
		}

		// Used directly without a copy; sSalonData must be non-null.
		List<int> tmpSalonRes = SWDApplication.instance.roleSystem.m_PlayerRoleData.sSalonData;

		for(int i=0; i<tmpSalonRes.Count; i++) {
			SWDApplication.instance.avatarSystem.SetAvatarPartTexture(tmpSalonRes[i], false);
		}

		SWDApplication.instance.avatarSystem.PartSelector.SetHairColor(SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iHairColor);

		// Resets zoom to Normal, then applies the requested visibility last.
		SWDApplication.instance.avatarSystem.ChangeAvatarZoom(WearMode.Normal);
		SWDApplication.instance.avatarSystem.SetAvatarActive(iIsAvatarEnable);
	}

	// 將制定的 Data 內容設定給玩家。這個參數不會有大小限制。
	public static void SetAvatar(S_VisitData userData, int iHairColor, bool wearPartical = false)
	{
		// A null userData only logs a warning and leaves the current avatar untouched; null wear
		// or salon arrays log an error while the other parts and the hair colour are still
		// applied.
		if(userData == null) {
			SWDApplication.UniWarningDebug("Warning:角色資料空值！");
			return;
		}

		SWDApplication.instance.avatarSystem.PartSelector.RemoveAllWear();

		if(userData.sWearID != null) {

			// 如果上半身是洋裝則下半身便不穿
			SWDApplication.instance.avatarSystem.SetTmpPart(ENUM_WearPosition.ENUM_WearPosition_8, 0);
			SWDApplication.instance.avatarSystem.SetTmpPart(ENUM_WearPosition.ENUM_WearPosition_9, 0);
			SWDApplication.instance.avatarSystem.SetTmpPart(ENUM_WearPosition.ENUM_WearPosition_14, 0);

			// Every SetParWar call finishes before the first texture call; IDs missing from
			// ClothesDB are skipped here.
			for(int i=0; i<userData.sWearID.Length; i++) {
				S_Clothes_Tmp tmpClothes = GameDataDB.ClothesDB.GetData(userData.sWearID[i]);
				if(tmpClothes == null)
					continue;
				SWDApplication.instance.avatarSystem.SetParWar(tmpClothes);
			}
			// Textures are applied for every ID, including ones not found in ClothesDB.
			for(int i=0; i<userData.sWearID.Length; i++) {
				SWDApplication.instance.avatarSystem.SetAvatarPartTexture(userData.sWearID[i], wearPartical);
			}
		}
		else {
			SWDApplication.UniErrorDebug("ERROR:角色衣著空值！");
		}

		if(userData.sSalonID != null) {
			for(int i=0; i<userData.sSalonID.Length; i++) {
				SWDApplication.instance.avatarSystem.SetAvatarPartTexture(userData.sSalonID[i], wearPartical);
			}	
		}
		else {
			SWDApplication.UniErrorDebug("ERROR:角色沙龍空值！");
		}		
		SWDApplication.instance.avatarSystem.PartSelector.SetHairColor(iHairColor);
	}

	/// <summary>
	/// Unlike the visit-data overload, this one touches only wear: no salon parts and no hair
	/// colour.
	/// </summary>
	public	static	void SetAvatar(int[] ClothesData, bool wearPartical = false)
	{
		if(ClothesData == null) {
			SWDApplication.UniWarningDebug("Warning:角色資料空值！");
			return;
		}

		SWDApplication.instance.avatarSystem.PartSelector.RemoveAllWear();

		// 如果上半身是洋裝則下半身便不穿
		SWDApplication.instance.avatarSystem.SetTmpPart(ENUM_WearPosition.ENUM_WearPosition_8, 0);
		SWDApplication.instance.avatarSystem.SetTmpPart(ENUM_WearPosition.ENUM_WearPosition_9, 0);
		SWDApplication.instance.avatarSystem.SetTmpPart(ENUM_WearPosition.ENUM_WearPosition_14, 0);
		for(int i = 0; i < ClothesData.Length; i++) {
			S_Clothes_Tmp tmpClothes = GameDataDB.ClothesDB.GetData(ClothesData[i]);

			// Records a temporary part only for positions 8, 9 and 14; all other positions just
			// get a texture.
			if(tmpClothes != null) {
				if(tmpClothes.WearPosition == ENUM_WearPosition.ENUM_WearPosition_8) {
					SWDApplication.instance.avatarSystem.SetTmpPart(tmpClothes.WearPosition, tmpClothes.GUID);
				}
				if(tmpClothes.WearPosition == ENUM_WearPosition.ENUM_WearPosition_9) {
					SWDApplication.instance.avatarSystem.SetTmpPart(tmpClothes.WearPosition, tmpClothes.GUID);
				}
				if(tmpClothes.WearPosition == ENUM_WearPosition.ENUM_WearPosition_14) {
					SWDApplication.instance.avatarSystem.SetTmpPart(tmpClothes.WearPosition, tmpClothes.GUID);
				}
			}
			// Every texture call passes false, whatever wearPartical holds.
			SWDApplication.instance.avatarSystem.SetAvatarPartTexture(ClothesData[i], false);
		}	
	}

	/// <summary>
	/// 取得獎勵被照的貼圖，SpriteName
	/// </summary>
	/// <returns></returns>
	public	static	void GetRewardTexture(int rewardID, UISprite[] sprite, UILabel[] label, GameObject[] iPlusObj)
	{
		// Returns nothing and does nothing if the reward row is missing. Each present reward takes
		// the next free slot in this order: clothes, diamond, item, money, AP, exp. A reward is
		// dropped once the sprite array is full, and its label is skipped if the label array is
		// shorter. Example: clothes, item count 3 and money 100 fill slots 0, 1 and 2.
		S_Reward_Tmp tmpRewardData = GameDataDB.RewardDB.GetData(rewardID);

		if(tmpRewardData != null) {

			// Index of the next free slot, and at the end the number of slots filled.
			int tmpGetNum = 0;

			S_Clothes_Tmp tmpClothesData = GameDataDB.ClothesDB.GetData(tmpRewardData.ClothesGUID);

			if(tmpClothesData != null) {
				S_GirlClothesType_Tmp tmpClothesType = GameDataDB.GirlClothesTypeDB.GetData(tmpClothesData.GetGirlClothesTypeGUID());

				// A clothes reward needs both its clothes row and its type row to take a slot.
				if(tmpClothesType != null && sprite.Length > tmpGetNum) {
					ItemExplainButton tmpItemExplainButton = sprite[tmpGetNum].gameObject.AddComponent<ItemExplainButton>();
					tmpItemExplainButton.SetData(tmpRewardData.ClothesGUID, ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Clothes);

					sprite[tmpGetNum].cachedGameObject.SetActive(true);
					// Subtracting the y component moves the icon to y = 0 and keeps x and z.
					sprite[tmpGetNum].cachedGameObject.transform.localPosition = sprite[tmpGetNum].cachedGameObject.transform.localPosition - new Vector3(0, sprite[tmpGetNum].cachedGameObject.transform.localPosition.y, 0);
					sprite[tmpGetNum].atlas = ResourceManager.Instance.GetUI(tmpClothesData.IconAtlas);
					sprite[tmpGetNum].spriteName = tmpClothesData.IconPath + tmpClothesType.PositionIconName;
					sprite[tmpGetNum].width = m_ClothesSize;
					sprite[tmpGetNum].height = m_ClothesSize;

					if(label.Length > tmpGetNum) {
						// The clothes label gets the name but stays hidden, unlike the count
						// labels below.
						label[tmpGetNum].cachedGameObject.SetActive(false);
						label[tmpGetNum].text = tmpClothesData.Name;
					}

					tmpGetNum += 1;
				}
			}

			if(tmpRewardData.Diamond > 0 && sprite.Length > tmpGetNum) {
				ItemExplainButton tmpItemExplainButton = sprite[tmpGetNum].gameObject.AddComponent<ItemExplainButton>();
				// Diamond, money and AP pass -1, -2 and -3 as the ID, since they have no item row.
				tmpItemExplainButton.SetData(-1, ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item);

				sprite[tmpGetNum].cachedGameObject.SetActive(true);
				sprite[tmpGetNum].atlas = ResourceManager.Instance.GetUI("GiftBox");
				sprite[tmpGetNum].spriteName = "Title_Gem";
				sprite[tmpGetNum].width = m_ConsumSize;
				sprite[tmpGetNum].height = m_ConsumSize;

				if(label.Length > tmpGetNum) {
					label[tmpGetNum].cachedGameObject.SetActive(true);
					label[tmpGetNum].text = tmpRewardData.Diamond.ToString();
				}

				tmpGetNum += 1;
			}

			// An item reward is skipped, and its slot left free, when ItemDB has no row for it.
			if(tmpRewardData.ItemCount > 0 && sprite.Length > tmpGetNum) {
				S_Item_Tmp tmpIemData = GameDataDB.ItemDB.GetData(tmpRewardData.ItemGUID);

				if(tmpIemData != null) {
					ItemExplainButton tmpItemExplainButton = sprite[tmpGetNum].gameObject.AddComponent<ItemExplainButton>();
					tmpItemExplainButton.SetData(tmpRewardData.ItemGUID, ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item);

					sprite[tmpGetNum].cachedGameObject.SetActive(true);
					sprite[tmpGetNum].atlas = ResourceManager.Instance.GetUI(tmpIemData.IconAtlas);
					sprite[tmpGetNum].spriteName = tmpIemData.IconSprite;
					sprite[tmpGetNum].width = m_ItemSize;
					sprite[tmpGetNum].height = m_ItemSize;

					if(label.Length > tmpGetNum) {
						label[tmpGetNum].cachedGameObject.SetActive(true);
						label[tmpGetNum].text = tmpRewardData.ItemCount.ToString();
					}

					tmpGetNum += 1;
				}
			}

			if(tmpRewardData.Money > 0 && sprite.Length > tmpGetNum) {
				ItemExplainButton tmpItemExplainButton = sprite[tmpGetNum].gameObject.AddComponent<ItemExplainButton>();
				tmpItemExplainButton.SetData(-2, ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item);

				sprite[tmpGetNum].cachedGameObject.SetActive(true);
				sprite[tmpGetNum].atlas = ResourceManager.Instance.GetUI("GiftBox");
				sprite[tmpGetNum].spriteName = "Title_Money";
				sprite[tmpGetNum].width = m_ConsumSize;
				sprite[tmpGetNum].height = m_ConsumSize;
				if(label.Length > tmpGetNum) {
					label[tmpGetNum].cachedGameObject.SetActive(true);
					label[tmpGetNum].text = tmpRewardData.Money.ToString();
				}

				tmpGetNum += 1;
			}

			if(tmpRewardData.AP > 0 && sprite.Length > tmpGetNum) {
				ItemExplainButton tmpItemExplainButton = sprite[tmpGetNum].gameObject.AddComponent<ItemExplainButton>();
				tmpItemExplainButton.SetData(-3, ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item);

				sprite[tmpGetNum].cachedGameObject.SetActive(true);
				sprite[tmpGetNum].atlas = ResourceManager.Instance.GetUI("GiftBox");
				sprite[tmpGetNum].spriteName = "Title_Action";
				sprite[tmpGetNum].width = m_ConsumSize;
				sprite[tmpGetNum].height = m_ConsumSize;
				if(label.Length > tmpGetNum) {
					label[tmpGetNum].cachedGameObject.SetActive(true);
					label[tmpGetNum].text = tmpRewardData.AP.ToString();
				}

				tmpGetNum += 1;
			}

			// Experience gets no ItemExplainButton.
			if(tmpRewardData.Exp > 0 && sprite.Length > tmpGetNum) {
				sprite[tmpGetNum].cachedGameObject.SetActive(true);
				sprite[tmpGetNum].atlas = ResourceManager.Instance.GetUI("GiftBox");
				// The sprite suffix is the ExpType value plus one, so value 0 gives "Title_Exp_1".
				sprite[tmpGetNum].spriteName = "Title_Exp_" + ((int)tmpRewardData.ExpType + 1);
				sprite[tmpGetNum].width = m_ItemSize;
				sprite[tmpGetNum].height = m_ItemSize;

				if(label.Length > tmpGetNum) {
					label[tmpGetNum].cachedGameObject.SetActive(true);
					label[tmpGetNum].text = tmpRewardData.Exp.ToString();
				}

				tmpGetNum += 1;
			}
			// With n slots filled, the first n - 1 plus signs are shown, capped at the array
			// length; n = 3 shows plus signs 0 and 1. The rest keep their current state. All are
			// hidden only when nothing was filled.
			if(iPlusObj != null && iPlusObj.Length > 0) {
				if(tmpGetNum > 0) {
					for(int i=0; i<tmpGetNum - 1; i++) {
						if(i <= iPlusObj.Length - 1) {
							iPlusObj[i].SetActive(true);
						}
					}
				}
				else {
					for(int i=0; i<iPlusObj.Length; i++) {
						iPlusObj[i].SetActive(false);
					}
				}
			}
		}
	}


	/// <summary>
	/// 取得圖片資源跟名稱
	/// </summary>
	/// <returns></returns>
	public	static	ActivityTool.RewardDataInfo GetIconData(int iGUID, ENUM_GoodsType iType)
	{
		// Returns null when the row is missing or the type has no case. Items and furniture both
		// read ItemDB and differ only in e_Type.
		switch (iType)
		{
		case global::ENUM_GoodsType.ENUM_GoodsType_Clothes:
		{
			S_Clothes_Tmp tmpClothesData = GameDataDB.ClothesDB.GetData(iGUID);

			if(tmpClothesData != null) {
				// The type row is not null-checked; it must exist, or the next statement throws.
				S_GirlClothesType_Tmp tmpClothesType = GameDataDB.GirlClothesTypeDB.GetData(tmpClothesData.GetGirlClothesTypeGUID());

				return new RewardDataInfo(){	m_AtlasName = tmpClothesData.IconAtlas, 
												m_IconSpritName = tmpClothesData.IconPath + tmpClothesType.PositionIconName, 
												m_Name = tmpClothesData.Name,
												GUID = iGUID,
												e_Type = ENUM_GoodsType.ENUM_GoodsType_Clothes};
			}
		}
			break;
		case global::ENUM_GoodsType.ENUM_GoodsType_Item:
		{
			S_Item_Tmp tmpIemData = GameDataDB.ItemDB.GetData(iGUID);

			if(tmpIemData != null) {
				RewardDataInfo tmpRwardData		= new RewardDataInfo();
				tmpRwardData.m_AtlasName		= tmpIemData.IconAtlas;
				tmpRwardData.m_IconSpritName	= tmpIemData.IconSprite;
				tmpRwardData.m_Name				= tmpIemData.Name;
				tmpRwardData.GUID				= iGUID;
				tmpRwardData.e_Type				= ENUM_GoodsType.ENUM_GoodsType_Item;

				return tmpRwardData;
			}
		}
			break;
		case global::ENUM_GoodsType.ENUM_GoodsType_Furniture:
		{
			S_Item_Tmp tmpIemData = GameDataDB.ItemDB.GetData(iGUID);

			if(tmpIemData != null) {
				return new RewardDataInfo() {	m_AtlasName = tmpIemData.IconAtlas, 
												m_IconSpritName = tmpIemData.IconSprite, 
												m_Name = tmpIemData.Name,
												GUID = iGUID,
												e_Type = ENUM_GoodsType.ENUM_GoodsType_Furniture};
			}
		}
			break;
		}

		return null;
	}
}
