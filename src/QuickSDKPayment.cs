/*
 * On click, passes newly created OrderInfo and GameRoleInfo objects to the pay call of the
 * QuickSDK instance.
 */
using UnityEngine;
using quicksdk;
public class QuickSDKPayment : MonoBehaviour 
{
	public int orderItemID = 0;
	public UISprite m_Icon;
	public UILabel m_Price;
	public UILabel m_Description;

	void OnClick()
	{
		OrderInfo info = new OrderInfo ();
		GameRoleInfo roleInfo = new GameRoleInfo ();
		QuickSDK.getInstance ().pay (info, roleInfo);

	}
}
