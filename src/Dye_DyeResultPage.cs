/*
 * Shows a dye result panel with one or two reward slots. A caller fills it with InitialMakeUI (an
 * item reward plus a secondary item) or InitialHouseUI (one clothes reward). Each sets e_GroupType
 * so SetRewardItem reads the matching database. The caller then calls OpenResultUI to fade the
 * panel in, and the stored callback runs when that fade-in finishes. CloseUI fades the panel out
 * and deactivates it, and every entry point does nothing while the inherited m_IsLock is set by a
 * running fade.
 */
using UnityEngine;
using static DyeSystem;

public class Dye_DyeResultPage : IDye_Page {
	#region SerializeField
	[SerializeField] private GameObject                    m_FadeObject;
	[SerializeField] private Dye_DyeItem[]                 m_RewardItem;
	/// <summary>
	/// Slot positions: index 0 is used for the first slot when it is shown alone, and index 1 when
	/// the second slot is also shown.
	/// </summary>
	[SerializeField] private Vector3[]                     m_Pos;
	#endregion

	#region PrivateVariable
	#endregion
	
	public void InitialMakeUI(int iRewardGUID, int iRewardCount, int iSubGUID, int iSubCount, System.Action iCallback){
		if (m_IsLock) { return; }

		this.gameObject.SetActive(true);

		// The group type must be set before SetRewardItem runs, because it picks ItemDB or
		// ClothesDB from this value.
		e_GroupType = DyeGroup.DyeMake;
		// Hiding every slot first means a slot whose GUID lookup fails stays hidden instead of
		// showing data from the previous result.
		ResetItemObject();
		SetRewardItem(iRewardGUID, iRewardCount, 0);
		SetRewardItem(iSubGUID, iSubCount, 1);
		Reposetion();

		// A null callback keeps whatever callback was stored earlier.
		if(iCallback != null) {
			m_FadeInCallbakc = iCallback;
		}
	}

	public void OpenResultUI() {
		this.FadeIn(m_FadeObject);
	}

	private void Reposetion() {
		if (m_RewardItem.Length < 2) {
			return;
		}
		// Example: if the secondary item's lookup failed, slot 1 stays hidden and slot 0 moves to
		// m_Pos[0].
		if (m_RewardItem[1].gameObject.activeSelf) {
			m_RewardItem[0].transform.localPosition = m_Pos[1];
		}else {
			m_RewardItem[0].transform.localPosition = m_Pos[0];
		}
	}

	/// <summary>
	/// 將板面物件歸為原始
	/// </summary>
	private void ResetItemObject() {
		if(m_RewardItem == null) return;

		for(int i=0; i<m_RewardItem.Length; i++) {
			m_RewardItem[i].gameObject.SetActive(false);
		}
	}
	
	private void SetRewardItem(int iGUID, int iCount, int iIndex) {
		if(m_RewardItem == null || m_RewardItem.Length == 0) return;
		
		string tmpAtlas      = string.Empty;
		string tmpSpriitName = string.Empty;
		string tmpName       = string.Empty;

		if(e_GroupType == DyeGroup.DyeHouse) {
			S_Clothes_Tmp tmpClothesTmp = GameDataDB.ClothesDB.GetData(iGUID);
			if(tmpClothesTmp == null) {
				SWDApplication.UniWarningDebug("ERROR:設置介面顯示失敗，找不到道具樣版! 編號:" + iGUID);
				return;
			}

			S_GirlClothesType_Tmp tmpClothesTypeTmp  = GameDataDB.GirlClothesTypeDB.GetData(tmpClothesTmp.GetGirlClothesTypeGUID());
			if(tmpClothesTypeTmp == null) {
				SWDApplication.UniWarningDebug("ERROR:設置介面顯示失敗，找不到S_GirlClothesType_Tmp樣版! 編號:" + tmpClothesTmp.GetGirlClothesTypeGUID());
				return;
			}

			tmpAtlas      = tmpClothesTmp.IconAtlas;
			tmpSpriitName = tmpClothesTmp.IconPath + tmpClothesTypeTmp.PositionIconName;
			tmpName       = tmpClothesTmp.Name;
		}else if(e_GroupType == DyeGroup.DyeMake) {
			S_Item_Tmp tmpMaterialData = GameDataDB.ItemDB.GetData(iGUID);
			// A missing item record returns silently, leaving the slot hidden.
			if(tmpMaterialData == null) return;

			tmpAtlas      = tmpMaterialData.IconAtlas;
			tmpSpriitName = tmpMaterialData.IconSprite;
			tmpName       = tmpMaterialData.Name;
		}

		m_RewardItem[iIndex].gameObject.SetActive(true);
		m_RewardItem[iIndex].SetNameLabel(tmpName);
		m_RewardItem[iIndex].SetSprite(tmpAtlas, tmpSpriitName);
		// Zero or negative counts display as "0", so a count of -3 shows 0.
		m_RewardItem[iIndex].SetCount(iCount <= 0 ? "0" : iCount.ToString());
	}

	public void InitialHouseUI(int iRewardGUID, System.Action iCallback) {
		if (m_IsLock) {
			return;
		}

		// Unlike InitialMakeUI, this does not activate the object; the FadeIn started by
		// OpenResultUI does that.
		e_GroupType = DyeGroup.DyeHouse;
		ResetItemObject();
		SetRewardItem(iRewardGUID, 1, 0);
		Reposetion();
		
		if(iCallback != null) {
			m_FadeInCallbakc = iCallback;
		}
	}

	public override void CloseUI(System.Action iCallback) {
		// base.CloseUI in IDye_Page is empty. FadeOut ignores the call while locked, and otherwise
		// stores iCallback for FadeOutFinish.
		base.CloseUI(iCallback);
		base.FadeOut(m_FadeObject, iCallback);
	}

	protected override void FadeOutFinish(object iObj) {
		// Deactivates the page before the base handler runs the close callback and clears the
		// lock.
		this.gameObject.SetActive(false);

		base.FadeOutFinish(iObj);
	}
}
