/*
 * Sets up the stage where the avatar shows the level's outfit before the player's turn. When the
 * stage loads, OnFirstMethod calls ReadyForTeach. That method dresses the avatar from the level's
 * ten clothes IDs, then places and scales it. The default scale differs from the player opening
 * stage only in the sign of x, and the default y position differs slightly. Execute does nothing
 * but fade: it passes both curtain objects to UIFade as the first group, where the player stage
 * passes them as the second. The onExecuted callback comes back through OnFinished. AllowPause
 * always returns false, so this stage cannot be paused.
 */
using UnityEngine;

public class Charm_ExecuteStage_OpenToTeacter : ICharm_ExecuteStage{
	
	// ============================================== Values ============================================== //

	//面簾
	[SerializeField]
	GameObject m_CurtainGO;
	[SerializeField]
	GameObject m_CurtainTopGO;

	//設定化身座標
	[SerializeField]
	Vector3 m_AvatarPosition = new Vector3(0f, -0.9f, 1f);
	//設定化身大小
	[SerializeField]
	Vector3 m_AvatarScale = new Vector3(-1.1f, 1.1f, 1.0f);

	// ============================================== Functions ============================================== //

	//建構式
	public Charm_ExecuteStage_OpenToTeacter(){
		// Sets the stage type field inherited from the base; the player opening stage sets
		// Open_ToPlayer in the same way.
		stageTtype = CharmUIManager.EStage_Playing.Open_ToTeacter;
	}

	//執行
	public override void Execute(Callback onExecuted){

		//淡入淡出
		UIFade.FadeInFadeOut(new GameObject[]{m_CurtainGO, m_CurtainTopGO}, null, OnFinished, onExecuted, true);
	}

	//結束時
	void OnFinished(object obj){
		// The object is the onExecuted callback that Execute handed to UIFade, so completion is
		// reported only after the fade ends.
		Callback callback = (Callback)obj;
		if(callback != null){ callback(); }
	}

	//載入時
	public override void OnFirstMethod(){
		// The base load step runs before the avatar is dressed and placed, so dressing happens
		// when the stage loads, not when Execute starts.
		base.OnFirstMethod();
		//設定教師準備資訊
		ReadyForTeach();
	}

	/// <summary>
	/// 設定教師準備資訊
	/// </summary>
	public void ReadyForTeach(){
		//設定衣服
		SetClothes();
		//設定化身座標
		SWDApplication.instance.avatarSystem.SetAvatarPosition(m_AvatarPosition);
		//設定化身大小
		SWDApplication.instance.avatarSystem.SetAvatarScale(m_AvatarScale);
	}

	//設定衣服
	void SetClothes(){
		// Without the manager or its level data there is no outfit to read, so the avatar is left
		// exactly as it was, with nothing removed.
		if(uiManager == null){
			return;
		}
		if(uiManager.noticeGame3LevelDataTmp == null){
			return;
		}

		// Everything worn is removed, then positions 8, 9 and 14 are each set to 0, so these three
		// slots start from the same value whichever IDs the level lists.
		SWDApplication.instance.avatarSystem.PartSelector.RemoveAllWear();
		SWDApplication.instance.avatarSystem.SetTmpPart(ENUM_WearPosition.ENUM_WearPosition_8, 0);
		SWDApplication.instance.avatarSystem.SetTmpPart(ENUM_WearPosition.ENUM_WearPosition_9, 0);
		SWDApplication.instance.avatarSystem.SetTmpPart(ENUM_WearPosition.ENUM_WearPosition_14, 0);

		//上
		S_Clothes_Tmp clothesData = GameDataDB.ClothesDB.GetData(uiManager.noticeGame3LevelDataTmp.ClothesID_1);
		// Each ID is looked up in ClothesDB. A missing record skips this block. A record is
		// applied only when its WearPosition is 8, 9 or 14, with its GUID as the part; items for
		// any other position are not set here. The same check repeats for all ten IDs, from top to
		// accessories.
		if(clothesData != null){
			if(clothesData.WearPosition == ENUM_WearPosition.ENUM_WearPosition_8){ SWDApplication.instance.avatarSystem.SetTmpPart(clothesData.WearPosition, clothesData.GUID); }
			if(clothesData.WearPosition == ENUM_WearPosition.ENUM_WearPosition_9){ SWDApplication.instance.avatarSystem.SetTmpPart(clothesData.WearPosition, clothesData.GUID); }
			if(clothesData.WearPosition == ENUM_WearPosition.ENUM_WearPosition_14){ SWDApplication.instance.avatarSystem.SetTmpPart(clothesData.WearPosition, clothesData.GUID); }
		}
		//下
		clothesData = GameDataDB.ClothesDB.GetData(uiManager.noticeGame3LevelDataTmp.ClothesID_2);
		if(clothesData != null){
			if(clothesData.WearPosition == ENUM_WearPosition.ENUM_WearPosition_8){ SWDApplication.instance.avatarSystem.SetTmpPart(clothesData.WearPosition, clothesData.GUID); }
			if(clothesData.WearPosition == ENUM_WearPosition.ENUM_WearPosition_9){ SWDApplication.instance.avatarSystem.SetTmpPart(clothesData.WearPosition, clothesData.GUID); }
			if(clothesData.WearPosition == ENUM_WearPosition.ENUM_WearPosition_14){ SWDApplication.instance.avatarSystem.SetTmpPart(clothesData.WearPosition, clothesData.GUID); }
		}
		//襪
		clothesData = GameDataDB.ClothesDB.GetData(uiManager.noticeGame3LevelDataTmp.ClothesID_3);
		if(clothesData != null){
			if(clothesData.WearPosition == ENUM_WearPosition.ENUM_WearPosition_8){ SWDApplication.instance.avatarSystem.SetTmpPart(clothesData.WearPosition, clothesData.GUID); }
			if(clothesData.WearPosition == ENUM_WearPosition.ENUM_WearPosition_9){ SWDApplication.instance.avatarSystem.SetTmpPart(clothesData.WearPosition, clothesData.GUID); }
			if(clothesData.WearPosition == ENUM_WearPosition.ENUM_WearPosition_14){ SWDApplication.instance.avatarSystem.SetTmpPart(clothesData.WearPosition, clothesData.GUID); }
		}
		//鞋
		clothesData = GameDataDB.ClothesDB.GetData(uiManager.noticeGame3LevelDataTmp.ClothesID_4);
		if(clothesData != null){
			if(clothesData.WearPosition == ENUM_WearPosition.ENUM_WearPosition_8){ SWDApplication.instance.avatarSystem.SetTmpPart(clothesData.WearPosition, clothesData.GUID); }
			if(clothesData.WearPosition == ENUM_WearPosition.ENUM_WearPosition_9){ SWDApplication.instance.avatarSystem.SetTmpPart(clothesData.WearPosition, clothesData.GUID); }
			if(clothesData.WearPosition == ENUM_WearPosition.ENUM_WearPosition_14){ SWDApplication.instance.avatarSystem.SetTmpPart(clothesData.WearPosition, clothesData.GUID); }
		}
		//帽
		clothesData = GameDataDB.ClothesDB.GetData(uiManager.noticeGame3LevelDataTmp.ClothesID_5);
		if(clothesData != null){
			if(clothesData.WearPosition == ENUM_WearPosition.ENUM_WearPosition_8){ SWDApplication.instance.avatarSystem.SetTmpPart(clothesData.WearPosition, clothesData.GUID); }
			if(clothesData.WearPosition == ENUM_WearPosition.ENUM_WearPosition_9){ SWDApplication.instance.avatarSystem.SetTmpPart(clothesData.WearPosition, clothesData.GUID); }
			if(clothesData.WearPosition == ENUM_WearPosition.ENUM_WearPosition_14){ SWDApplication.instance.avatarSystem.SetTmpPart(clothesData.WearPosition, clothesData.GUID); }
		}
		//首飾0
		clothesData = GameDataDB.ClothesDB.GetData(uiManager.noticeGame3LevelDataTmp.ClothesID_6);
		if(clothesData != null){
			if(clothesData.WearPosition == ENUM_WearPosition.ENUM_WearPosition_8){ SWDApplication.instance.avatarSystem.SetTmpPart(clothesData.WearPosition, clothesData.GUID); }
			if(clothesData.WearPosition == ENUM_WearPosition.ENUM_WearPosition_9){ SWDApplication.instance.avatarSystem.SetTmpPart(clothesData.WearPosition, clothesData.GUID); }
			if(clothesData.WearPosition == ENUM_WearPosition.ENUM_WearPosition_14){ SWDApplication.instance.avatarSystem.SetTmpPart(clothesData.WearPosition, clothesData.GUID); }
		}
		//首飾一
		clothesData = GameDataDB.ClothesDB.GetData(uiManager.noticeGame3LevelDataTmp.ClothesID_7);
		if(clothesData != null){
			if(clothesData.WearPosition == ENUM_WearPosition.ENUM_WearPosition_8){ SWDApplication.instance.avatarSystem.SetTmpPart(clothesData.WearPosition, clothesData.GUID); }
			if(clothesData.WearPosition == ENUM_WearPosition.ENUM_WearPosition_9){ SWDApplication.instance.avatarSystem.SetTmpPart(clothesData.WearPosition, clothesData.GUID); }
			if(clothesData.WearPosition == ENUM_WearPosition.ENUM_WearPosition_14){ SWDApplication.instance.avatarSystem.SetTmpPart(clothesData.WearPosition, clothesData.GUID); }
		}
		//首飾二
		clothesData = GameDataDB.ClothesDB.GetData(uiManager.noticeGame3LevelDataTmp.ClothesID_8);
		if(clothesData != null){
			if(clothesData.WearPosition == ENUM_WearPosition.ENUM_WearPosition_8){ SWDApplication.instance.avatarSystem.SetTmpPart(clothesData.WearPosition, clothesData.GUID); }
			if(clothesData.WearPosition == ENUM_WearPosition.ENUM_WearPosition_9){ SWDApplication.instance.avatarSystem.SetTmpPart(clothesData.WearPosition, clothesData.GUID); }
			if(clothesData.WearPosition == ENUM_WearPosition.ENUM_WearPosition_14){ SWDApplication.instance.avatarSystem.SetTmpPart(clothesData.WearPosition, clothesData.GUID); }
		}
		//首飾三
		clothesData = GameDataDB.ClothesDB.GetData(uiManager.noticeGame3LevelDataTmp.ClothesID_9);
		if(clothesData != null){
			if(clothesData.WearPosition == ENUM_WearPosition.ENUM_WearPosition_8){ SWDApplication.instance.avatarSystem.SetTmpPart(clothesData.WearPosition, clothesData.GUID); }
			if(clothesData.WearPosition == ENUM_WearPosition.ENUM_WearPosition_9){ SWDApplication.instance.avatarSystem.SetTmpPart(clothesData.WearPosition, clothesData.GUID); }
			if(clothesData.WearPosition == ENUM_WearPosition.ENUM_WearPosition_14){ SWDApplication.instance.avatarSystem.SetTmpPart(clothesData.WearPosition, clothesData.GUID); }
		}
		//腳上裝飾品
		clothesData = GameDataDB.ClothesDB.GetData(uiManager.noticeGame3LevelDataTmp.ClothesID_10);
		// ClothesID_10 is looked up last, so if several IDs share one of the three positions, its
		// SetTmpPart call for that slot comes after all the others.
		if(clothesData != null){
			if(clothesData.WearPosition == ENUM_WearPosition.ENUM_WearPosition_8){ SWDApplication.instance.avatarSystem.SetTmpPart(clothesData.WearPosition, clothesData.GUID); }
			if(clothesData.WearPosition == ENUM_WearPosition.ENUM_WearPosition_9){ SWDApplication.instance.avatarSystem.SetTmpPart(clothesData.WearPosition, clothesData.GUID); }
			if(clothesData.WearPosition == ENUM_WearPosition.ENUM_WearPosition_14){ SWDApplication.instance.avatarSystem.SetTmpPart(clothesData.WearPosition, clothesData.GUID); }
		}

		// Textures are requested for all ten IDs in order, whatever their wear position and
		// whether or not ClothesDB had a record. So an ID skipped above still reaches
		// SetAvatarPartTexture.
		SWDApplication.instance.avatarSystem.SetAvatarPartTexture(uiManager.noticeGame3LevelDataTmp.ClothesID_1, false);
		SWDApplication.instance.avatarSystem.SetAvatarPartTexture(uiManager.noticeGame3LevelDataTmp.ClothesID_2, false);
		SWDApplication.instance.avatarSystem.SetAvatarPartTexture(uiManager.noticeGame3LevelDataTmp.ClothesID_3, false);
		SWDApplication.instance.avatarSystem.SetAvatarPartTexture(uiManager.noticeGame3LevelDataTmp.ClothesID_4, false);
		SWDApplication.instance.avatarSystem.SetAvatarPartTexture(uiManager.noticeGame3LevelDataTmp.ClothesID_5, false);
		SWDApplication.instance.avatarSystem.SetAvatarPartTexture(uiManager.noticeGame3LevelDataTmp.ClothesID_6, false);
		SWDApplication.instance.avatarSystem.SetAvatarPartTexture(uiManager.noticeGame3LevelDataTmp.ClothesID_7, false);
		SWDApplication.instance.avatarSystem.SetAvatarPartTexture(uiManager.noticeGame3LevelDataTmp.ClothesID_8, false);
		SWDApplication.instance.avatarSystem.SetAvatarPartTexture(uiManager.noticeGame3LevelDataTmp.ClothesID_9, false);
		SWDApplication.instance.avatarSystem.SetAvatarPartTexture(uiManager.noticeGame3LevelDataTmp.ClothesID_10, false);
    }

	//取得是否允許暫停
	public override bool AllowPause(){ return false; }
}
