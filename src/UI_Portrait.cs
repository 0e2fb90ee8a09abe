/*
 * Shows the player's portrait icon. When the role system's portrait ID changes, it looks the ID up
 * in the portrait table and sets the head sprite from it.
 */
using UnityEngine;

public class UI_Portrait : MonoBehaviour
{
	[SerializeField]
	private UISprite m_UISprHead;

	private int m_CurrGUID = int.MaxValue;

	private int GetGUID()
	{
		return SWDApplication.instance.roleSystem.GetPortrait();
	}

	private void Update()
	{
		if (this.m_CurrGUID == this.GetGUID())
		{
			return;
		}
		this.m_CurrGUID = this.GetGUID();
		this.SetHead(this.m_CurrGUID);
	}

	private void SetHead(int GUID)
	{
		S_Portrait_Tmp data = GameDataDB.PortraitDB.GetData(GUID);
		if (this.m_UISprHead != null)
		{
			this.m_UISprHead.spriteName = data.IconSprite;
		}
	}
}
