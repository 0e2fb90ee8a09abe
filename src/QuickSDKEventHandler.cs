/*
 * Bridges the QuickSDK native plugin and the game: SetQuickSDKListener initialises the SDK and
 * registers this object for callbacks, and UpdateRoleInfo reports the current server and role.
 * Login success passes the uid and token on only from a login scene; elsewhere it is treated as an
 * account change and the game goes to the close-system scene, as it does after logout. All three
 * payment outcomes clear InAppPurchase_PayButton.instance, and exit success quits the application.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using quicksdk;		// quicksdk native

public class QuickSDKEventHandler : QuickSDKListener
{
	public void SetQuickSDKListener()
	{
		QuickSDK.getInstance().init();
		QuickSDK.getInstance().setListener(this);
	}
	
	/// <summary>
	/// Every field is sent as a string, the party name is always empty, and isCreateRole is passed
	/// straight through.
	/// </summary>
	public void UpdateRoleInfo(bool isCreateRole)
	{
		quicksdk.GameRoleInfo role = new quicksdk.GameRoleInfo();
		
		role.serverName = GameDataDB.WorldListDB.GetData(SWDApplication.instance.gsScript.GetWorldGUID()).Name;
		role.serverID = SWDApplication.instance.gsScript.GetWorldGUID().ToString();
		role.gameRoleName = SWDApplication.instance.roleSystem.GetRoleName();
		role.gameRoleID = SWDApplication.instance.roleSystem.GetRoleID().ToString();
		role.gameRoleBalance = SWDApplication.instance.roleSystem.GetRole_Diamond().ToString();
		role.vipLevel = SWDApplication.instance.roleSystem.GetVIPLevel().ToString();
		role.gameRoleLevel = SWDApplication.instance.roleSystem.GetRole_Level().ToString();
		role.partyName = string.Empty;
		
		QuickSDK.getInstance().updateRoleInfoWith(role, isCreateRole);
	}
	
	// callback events ---
	
	public override void onInitSuccess()
	{
	}
	
	public override void onInitFailed(ErrorMsg errMsg)
	{
		SWDApplication.UniWarningDebug(errMsg.errMsg);
	}
	
	public override void onLoginSuccess(UserInfo userInfo)
	{
		// if already login, and own account changed (which means not in login scene and not in close system scene), close game
		// and login again
		if(!Application.loadedLevelName.Equals("Star_Login") && !Application.loadedLevelName.Equals("Star_LoginCN"))
		{
			// Shows system sentence 1020, waits two seconds, then loads Star_CloseSystem.
			StartCoroutine(ChangeAccountWithDelay());
			return;
		}
		
		SWDApplication.instance.QuickSDKReceiveUserInfo(userInfo.uid, userInfo.token);
	}
	
	IEnumerator ChangeAccountWithDelay()
	{
		SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(1020));
		yield return new WaitForSeconds(2.0f);
		Application.LoadLevel("Star_CloseSystem");
	}
	
	
	public override void onLoginFailed(ErrorMsg errMsg)
	{
		SWDApplication.instance.QuickSDKLoginError(errMsg.errMsg);
		SWDApplication.UniWarningDebug(errMsg.errMsg);
	}
	
	public override void onLogoutSuccess()
	{
		// switch account, close game
		Application.LoadLevel("Star_CloseSystem");
	}
	
	public override void onLogoutFailed()
	{
	}
	
	public override void onPaySuccess(PayResult payResult)
	{
		// Only success reports a result message to SWDApplication.
		SWDApplication.instance.QuickSDKPaymentResult("支付成功");
		InAppPurchase_PayButton.instance = null;
	}
	
	public override void onPayCancel(PayResult payResult)
	{
		InAppPurchase_PayButton.instance = null;
	}
	
	public override void onPayFailed(PayResult payResult)
	{
		InAppPurchase_PayButton.instance = null;
	}
	
	public override void onExitSuccess()
	{
		// close game
		Application.Quit();
	}
	
	public override void onExitFailed()
	{
	}
}
