/*
 * Holds one pending action and its parameters, set by a SetVarValue overload, and runs it when
 * OnClick fires. The action becomes a store, notice, star agency, date or clothes request, a
 * change to the application's systems, an app quit or a scene load. The setup must come before the
 * click, and it stays after the run, so the same setup can fire again on every later click. The
 * string parameter is only logged. Every run ends with a debug log of the action type.
 */
using UnityEngine;

public class UltraTool : MonoBehaviour {

    /// <summary>
    /// Stays at the enum's default value until a SetVarValue overload assigns it.
    /// </summary>
    UltraType ultratype;
    int varInt;
    /// <summary>
    /// Written and logged by SetVarValue; none of the actions read it.
    /// </summary>
    string varString;
	
    void OnClick()
    {
        ExcuteUltraFunction();
    }

    /// <summary>
    /// The meaning of varInt depends on the type: an item or notice ID for most actions, the cost
    /// checked against the player's balance for the storage unlocks, and the slot for the outfit
    /// save.
    /// </summary>
    private void ExcuteUltraFunction()
    {
        switch (ultratype)
        {
            // None, AcceptPhoto and ShareToFB do nothing, but they still reach the log at the end
            // of the method.
            case UltraType.None:
                break;
            case UltraType.ShopBuy:
                JsonSlot_Store.StoreBuy(varInt);
                break;
            case UltraType.TerminateBreach:
                JsonSlot_Notice.SetNotice(varInt, ENUM_SetNoticeStage.ENUM_SetNoticeStage_Termination);
                break;
            case UltraType.LiftBreach:
                JsonSlot_Notice.SetNotice(varInt, ENUM_SetNoticeStage.ENUM_SetNoticeStage_LiftBreach);
                break;
            case UltraType.ActiveCloseUp:
                SWDApplication.instance.closeUpSystem.AddCloseUpUI();
                break;
            // Recapturing takes the same call as activating, so both add a new close-up UI.
            case UltraType.ReCaptureCloseUp:
                SWDApplication.instance.closeUpSystem.AddCloseUpUI();
                break;
            case UltraType.AcceptPhoto:
                break;
            case UltraType.ShareToFB:
                break;
            // The reconnect action only disconnects every server.
            case UltraType.ReconnectGameServer:
                SWDApplication.instance.DisconnectAllServer();
                break;
            case UltraType.CheckNetwork:
                SWDApplication.instance.ReinitializeGameDB();
                break;
            case UltraType.CheckQuitGame:
                // How the app quits depends on the SDK. QuickSDK uses its own exit call. The 360
                // build reports role info with "exitServer" before Application.Quit, so the report
                // is sent first. Every other SDK quits directly.
                switch (SWDApplication.instance.sdkType)
                {
                    case ENUM_SDKType.ENUM_SDKType_quicksdk:
                        quicksdk.QuickSDK.getInstance().exit();
                        break;
                    case ENUM_SDKType.ENUM_SDKType_360:
	                    SWDApplication.instance.tempDataSystem.callSubmitRoleInfo("exitServer");
						Application.Quit();
                        break;
                    default:
                        Application.Quit();
                        break;

                }
                break;
            case UltraType.UnLockCGStory:
                JsonSlot_ClientLogin.CGMemoriesUnlock(varInt);
                break;
            // Extending with an item passes a diamond cost of 0. The diamond variant looks up the
            // notice template by the same ID to get its extension cost.
            case UltraType.ExtendNotice_Item:
                JsonSlot_Notice.NoticeExtendTimeLimit(varInt, 0);
                break;
            case UltraType.ExtendNotice_Diamond:
                S_Notice_Tmp noticetmp = GameDataDB.NoticeDB.GetData(varInt);
                JsonSlot_Notice.NoticeExtendTimeLimit(varInt, noticetmp.GetExtendCostDiamond());
                break;
            case UltraType.ResetArenaCoolDown:
                JsonSlot_Battle.ResetTimes();
	            break;
            // Both take-notice variants and the list refresh read the company from
            // tempDataSystem.selectedCompany, so a company must be selected before the click.
            case UltraType.TakeNotice_Item:
                JsonSlot_Notice.TakeNotice(SWDApplication.instance.tempDataSystem.selectedCompany, varInt, ENUM_TakeNoticeType.ENUM_TakeNoticeType_CostItem, 0);
                break;
            case UltraType.TakeNotice_Diamond:
                JsonSlot_Notice.TakeNotice(SWDApplication.instance.tempDataSystem.selectedCompany, varInt, ENUM_TakeNoticeType.ENUM_TakeNoticeType_CostDiamond, 0);
                break;
            case UltraType.RefreshNoticeList:
                JsonSlot_Notice.RefreshNoticeList(SWDApplication.instance.tempDataSystem.selectedCompany, SWDApplication.instance.tempDataSystem.refreshNoticeListCostDiamond);
                break;
	        case UltraType.JoinStarAgency:
				JsonSlot_StarAgency.JoinStarAgency(varInt);
		        break;
            case UltraType.LiftJoinStarAgency:
                JsonSlot_StarAgency.JoinLiftStarAgency(varInt);
		        break;
            case UltraType.InvestStarAgency:
				JsonSlot_StarAgency.StarAgencyInvest(varInt);
		        break;
            case UltraType.DateRejected:
                JsonSlot_Date.Enter(varInt);
                break;
            case UltraType.ReloadBundlePath:
                SWDApplication.instance.ReloadAllAssetBundlePath();
                break;
            case UltraType.UpdateApp:
                // The sentence table is keyed by the platform enum's integer value, so each
                // platform has its own update URL entry.
                string link =GameDataDB.SentenceDB.GetData((int)SWDApplication.instance.appPlatForm).Sentence;
                Application.OpenURL(link);
                SWDApplication.UniWarningDebug("開啟更新App網頁 : " + link);
				break;

	        case UltraType.UnlockOutfitStorage:
                // The client checks diamonds before sending. With varInt 50 and a balance of 30,
                // the diamond shortage window opens and no request goes out. With a balance of 50
                // or more, StorageUnlock is sent with 50.
                if (varInt > SWDApplication.instance.roleSystem.GetRole_Diamond())
	        	{
                    SWDApplication.instance.ShowShortageWindow(ShortageWindowType.DiamondStore, 0);
	        	}
	        	else
	        	{
                    JsonSlot_Clothes.StorageUnlock(ENUM_ClothesImage.ENUM_ClothesImage_Outfit, varInt);
	        	}
				break;
	        case UltraType.UnlockWearStorage:
                if (varInt > SWDApplication.instance.roleSystem.GetRole_Diamond())
	        	{
	        		SWDApplication.instance.ShowShortageWindow(ShortageWindowType.DiamondStore, 0);
                }
	        	else
	        	{
                    JsonSlot_Clothes.StorageUnlock(ENUM_ClothesImage.ENUM_ClothesImage_Wear, varInt);
	        	}
		        break;
	        case UltraType.SaveOutfitStorage:
                // Saving an outfit costs money, not diamonds, so the save price the window shows
                // (DefineValueInt 2301) is checked against money; varInt is the slot.
                if (GameDataDB.DefineValueIntDB.GetData(2301).ValueInt > SWDApplication.instance.roleSystem.GetRole_Money())
	        	{
	        		     SWDApplication.instance.ShowShortageWindow(ShortageWindowType.MoneyStore, 0);
	        	}
                else
                {
                    // Copies the first 20 worn-item entries into the outfit data before the Wear
                    // request, so the local outfit matches what is saved. Both arrays must hold at
                    // least 20 entries, or indexing throws.
                    for (int i = 0; i < 20; i++)
                    {
                        int item = SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[i];
                        SWDApplication.instance.roleSystem.m_PlayerRoleData.sOutfitData[i] = item;
                    }
                    JsonSlot_Clothes.Wear(ENUM_ClothesImage.ENUM_ClothesImage_Outfit, ENUM_RequestWearType.ENUM_RequestWearType_Home, varInt);
                }
		        break;
			// FullPatch and RestartApp do the same thing: both load the "Star_CloseSystem" scene.
			case UltraType.FullPatch:
					Application.LoadLevel("Star_CloseSystem");
				break;
			case UltraType.RestartApp:
					Application.LoadLevel("Star_CloseSystem");
				break;
        }
        SWDApplication.UniWarningDebug("ExcuteUltraFunction : " + ultratype);
    }

    /// <summary>
    /// Sets only the type. varInt and varString keep the values from any earlier call, so an action
    /// that reads varInt would use them.
    /// </summary>
    public void SetVarValue(UltraType type)
    {
        ultratype = type;

        SWDApplication.UniWarningDebug("SetType : " + ultratype);
    }

    /// <summary>
    /// var2 defaults to an empty string, and only the log shows it.
    /// </summary>
    public void SetVarValue(UltraType type, int var1, string var2 = "")
    {
        ultratype = type;
        varInt = var1;
        varString = var2;

        SWDApplication.UniWarningDebug("SetType : " + ultratype + " ;IntVar : " + varInt+ " ;StringVar : " + varString);
    }
}
