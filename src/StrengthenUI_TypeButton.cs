/*
 * A clothes-group tab: a click raises onClickType with its group, and FocusSwitch swaps both the
 * button's normal sprite and the shown sprite between the focus name and the normal name.
 */
using UnityEngine;

public class StrengthenUI_TypeButton : MonoBehaviour 
{
	public ENUM_ClothesGroup group;
	
	[SerializeField]
	private string m_NormalSprite;
	[SerializeField]
	private string m_FocusSprite;
	
	public delegate void OnClickTypeButton( ENUM_ClothesGroup group );
    public event OnClickTypeButton onClickType;
	
	void OnClick()
	{
		if( onClickType != null )
		{
			onClickType( group );
		}
	}

	public void FocusSwitch( bool sw )
	{
		UIButton uiButton = this.GetComponent< UIButton >();
		UISprite uiSprite = this.GetComponent< UISprite >();
		if( uiButton == null )
		{
			SWDApplication.UniWarningDebug("ERROR:找不到UIButton!");
			return;
		}
		
		
		if( uiSprite == null )
		{
			SWDApplication.UniWarningDebug("ERROR:找不到UISprite!");
			return;
		}
		
		// Both are set because NGUI's UIButton returns the sprite to normalSprite after hover or
		// press, so setting only the UISprite would not last.
		uiButton.normalSprite 	= sw ? m_FocusSprite : m_NormalSprite;
		uiSprite.spriteName 	= sw ? m_FocusSprite : m_NormalSprite;
	}
}
