/*
 * Runs the backpack screen. It slides the item list in and out with its Animation, switches tabs
 * by disabling the chosen tab button, and toggles the item detail panel. The static
 * CurrentSelectItem holds the selected item's key, so that returning from details can refresh that
 * entry's count in every Backpack_SetupItemList and show its note again. Closing the list marks
 * each owned item as seen in per-role preferences. Update then waits for the close animation to
 * finish before the wardrobe system removes the backpack UI. Lottery results are passed on to the
 * Backpack_LotteryItemInfo on the detail panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class Backpack_Manager : MonoBehaviour 
{
		//道具列表
		public GameObject itemList;
		//道具詳細資訊
		public GameObject itemInfo;
		//返回按鈕
		public GameObject returnButton;
	
		//道具背包列表
		public Backpack_SetupItemList[] backpackList;
		//道具頁籤按紐
		public UIButton[] buttonTypes;
		
		//判斷當前選擇的Item的Key值，以便重新回到List時刷新List中已經選中Stack的Count值
		public static int CurrentSelectItem = 0;
		
		//UI移入移出播放動畫
		Animation listAnimation;
	
		//判斷離開的Unity程序
		bool endReturn = false;
	
		// Use this for initialization
		void Start () {
			// itemList must carry an Animation, since OpenItemList, CloseItemList and Update all
			// use it. The All tab is selected at start.
			listAnimation = itemList.GetComponent<Animation>();            
            SelectTypeAll();
		}
		
		// Update is called once per frame
		void Update () {
			//回到上一個UI介面
			if(endReturn == true)
			{
				// Once CloseItemList sets endReturn, this check runs every frame until the
				// slide-out animation stops.
				if(listAnimation.isPlaying == false)
				{	
					SWDApplication.instance.wardrobeSystem.RemoveBackpackUI ();  
                    SWDApplication.instance.userGuideSystem.OpenMainUI();
				}
			}
		}
    
		//顯示道具列表內容
		public void OpenItemList()
		{				
			listAnimation.Play("UIEanble_Left");
            returnButton.SetActive(true);
		}
		//關閉道具列表內容
		public void CloseItemList()
		{
			listAnimation.Play("UIDisable_Left");
            endReturn = true;
            Dictionary<int, S_ItemData> itemData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sItemData;
			//全部變成已經讀取過
			foreach (KeyValuePair<int, S_ItemData> item in itemData)
			{
				// The preference key joins the GetNewItem_ prefix with the template ID, then
				// combines it with the role ID, so each role keeps its own seen flags.
				string NewItemKey = SWDApplication.instance.gsScript.GetRoleIDCombinationKey(ENUM_RolePrefsInt.GetNewItem_.ToString() + item.Value.iDBFID.ToString ());
				// Only stored values of zero or below are overwritten with 1; values that are
				// already positive are kept.
				if(0 >= SWDApplication.instance.gsScript.LoadUserPrefInt(NewItemKey))
				{
					SWDApplication.instance.gsScript.SaveUserPrefInt(NewItemKey,1);
				}
			}
		}
		//關閉道具列表顯示詳細資訊
		public void CloseListAndOpenItemInfo()
		{
			itemInfo.SetActive(true);
		}
		//關閉詳細道具資訊回到道具列表
		public void CloseItemInfoAndOpenList()
		{
			itemInfo.SetActive(false);
			// Every tab's list is asked to refresh the same key, because the selected item may
			// appear in more than one tab.
			for (int i = 0; i < backpackList.Length; i++) 
			{
				backpackList[i].UpdateItemCount (CurrentSelectItem);
			}
			
			UpdateSelectItemNote ();
		}
		//選擇全部類別
		public void SelectTypeAll()
		{
        // Each tab is reset to normal and clickable, then the chosen one is disabled so it looks
        // selected and cannot be clicked again. Here that is index 0; the other methods use 1, 2
        // and 3.
        for (int i = 0; i < buttonTypes.Length; i++)
        {
            buttonTypes[i].SetState(UIButtonColor.State.Normal, true);
            buttonTypes[i].gameObject.GetComponent<BoxCollider>().enabled = true;
        }

        buttonTypes[0].SetState(UIButtonColor.State.Disabled, true);
        buttonTypes[0].gameObject.GetComponent<BoxCollider>().enabled = false;
		}
		//選擇合成類別
		public void SelectTypeMix()
		{
        for (int i = 0; i < buttonTypes.Length; i++)
        {
            buttonTypes[i].SetState(UIButtonColor.State.Normal, true);
            buttonTypes[i].gameObject.GetComponent<BoxCollider>().enabled = true;
        }

        buttonTypes[1].SetState(UIButtonColor.State.Disabled, true);
        buttonTypes[1].gameObject.GetComponent<BoxCollider>().enabled = false;
		}
		//選擇使用道具類別
		public void SelectTypeUse()
		{
        for (int i = 0; i < buttonTypes.Length; i++)
        {
            buttonTypes[i].SetState(UIButtonColor.State.Normal, true);
            buttonTypes[i].gameObject.GetComponent<BoxCollider>().enabled = true;
        }

        buttonTypes[2].SetState(UIButtonColor.State.Disabled, true);
        buttonTypes[2].gameObject.GetComponent<BoxCollider>().enabled = false;
		}
		//選擇其它類別
		public void SelecttypeOther()
		{
        for (int i = 0; i < buttonTypes.Length; i++)
        {
            buttonTypes[i].SetState(UIButtonColor.State.Normal, true);
            buttonTypes[i].gameObject.GetComponent<BoxCollider>().enabled = true;
        }

        buttonTypes[3].SetState(UIButtonColor.State.Disabled, true);
        buttonTypes[3].gameObject.GetComponent<BoxCollider>().enabled = false;
		}
		//更新選擇的道具說明
		public void UpdateSelectItemNote()
		{
			// Only the first list in backpackList is asked to re-select the current item.
			backpackList[0].UpdateItemNote(CurrentSelectItem);
		}
		
		//開啟抽獎盒子的開抽結果視窗
		public void OpenLotteryResult( int[] iRewardIDs , int[] iAlternates , int iRagularGUID , int iRagularCount)
		{
			//傳入的所有資料都是Null代表沒有開出結果，例如開禮包，只能再開啟一次空白的抽獎視窗
			if(null == iRewardIDs || 0 == iRewardIDs.Length)
			{
				return;
			}
			
			Backpack_LotteryItemInfo itemUsageScript = itemInfo.GetComponent<Backpack_LotteryItemInfo>();
			if(null != itemUsageScript)
			{
				// The result window is created only if the info panel has a Backpack_LotteryItemInfo
				// component; otherwise the rewards are not shown.
				itemUsageScript.OpenLotteryResult(iRewardIDs,iAlternates,iRagularGUID,iRagularCount);
			}
		}
	}
