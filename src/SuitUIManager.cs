/*
 * Runs the suit collection screen: group tabs, card groups, an expanded card detail and a total
 * overview, each switched with UIFade. Most button handlers forward to the suit system, which
 * calls back into public methods such as ChangeGroup, Expand_Infor and CloseUI. Ready creates an
 * orthographic camera that renders the avatar into a RenderTexture, moves the avatar in front of
 * it, and after a delay opens the Festival group. GetPicture instantiates a card from a prefab and
 * dresses it from the suit template's clothing IDs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic ;
using LitJson ;


public class SuitUIManager : MonoBehaviour 
{

	[SerializeField]
	GameObject	m_BGGO ;

	[SerializeField]
	GameObject	m_ReturnGO ;

	[SerializeField]
	GameObject	m_ButtonGO ;

	[SerializeField]
	GameObject	m_TitleGO ;

	[SerializeField]
	GameObject	m_PictureMagerGO ;

	[SerializeField]
	GameObject	m_SuitNameBoxGO ;

	[SerializeField]
	Suit_Information	m_Information ;

	[SerializeField]
	Suit_TotalInfor		m_totalInfor ;

	/// <summary>
	/// Created at runtime by GetAvatarCamera and parented to this object, not assigned in the
	/// inspector.
	/// </summary>
	Camera m_AvatarCam ;

	[SerializeField]
	Suit_SuitManager	m_UITexPrefab ;

	[SerializeField]
	Suit_GroupButton[]	m_AllGroupButtons ;

	[SerializeField]
	Suit_GroupManager[]	m_AllGroups ;

	[SerializeField]
	SuitAvatarInformation[] m_AvatarInformations ;

	[SerializeField]
	GameObject	m_CloseGO ;

	/// <summary>
	/// Group currently on show. It is null until the first ChangeGroup, which compares against it
	/// to skip reselecting the same group.
	/// </summary>
	Suit_GroupManager m_CurrGroup ;

	[SerializeField]
	GameObject	m_UpperMask ;

	[SerializeField]
	GameObject	m_TotalButtonGO ;

	[SerializeField]
	GameObject	m_CloseTotalButtonGO ;

	[SerializeField]
	Suit_Loading	m_Loading ;

	void Start()
	{
		//按鈕群組
		if( m_AllGroupButtons != null )
		{
			for (int i = 0; i < m_AllGroupButtons.Length; i++) 
			{
				if( m_AllGroupButtons[i] == null )
					continue;

				// Assigned with =, not +=, so this replaces any earlier handler on the button.
				m_AllGroupButtons[i].onClick = OnClickGroupButton ;

				m_AllGroupButtons[i].SetButtonText ( S_Suit_Tmp.GetGroupName ( m_AllGroupButtons[i].group ) );
			}
		}

		//臉的隨機
		if( m_UITexPrefab != null )
		{
			// SetFace is called on the prefab reference itself, before any card is instantiated
			// from it.
			m_UITexPrefab.SetFace () ;
		}
	}

	///-----按鈕按下，關閉系統
	public void OnClickReturn()
	{
		SWDApplication.instance.suitSystem.ExitSystem ();
	}

	public void OnClickCloseExpand()
	{
		SWDApplication.instance.suitSystem.OnCloseExpansion_Infor();
	}

	//關閉畫面
	public void CloseUI( UIFade.OnFadeEndHandler onFadeFinished = null )
	{
		// Unfreezes the avatar before fading out the seven screen objects; onFadeFinished, if
		// given, is passed on to UIFade.
		SWDApplication.instance.avatarSystem.FreezeSwitch ( false );

		UIFade.FadeOutFadeIn ( new GameObject[7]{ m_BGGO ,m_ReturnGO ,m_ButtonGO ,m_TitleGO, m_PictureMagerGO ,m_SuitNameBoxGO ,m_TotalButtonGO }, null, onFadeFinished );
	}

	//進入準備
	public void Ready()
	{
		GetAvatarCamera ();

		// Puts the avatar at z 1 in front of the camera that GetAvatarCamera places at (-10,
		// -10.1, 0), which looks along +z with its default rotation.
		SWDApplication.instance.avatarSystem.SetAvatarPosition ( new Vector3 ( -10f, -10.97f,1f ) );

		SWDApplication.instance.avatarSystem.SetAvatarScale ( new Vector3 ( 1f, 1f,1f ) );

		// The coroutine runs on the application object rather than this component, so it is tied
		// to that object's lifetime.
		SWDApplication.instance.StartCoroutine ( Ready1 () );
	}

	IEnumerator Ready1()
	{
		// Waits 1.375 seconds (1.5 - 0.125) before showing the name box and starting the load.
		yield return new WaitForSeconds ( 1.5f - 0.125f );

		UIFade.FadeInFadeOut ( m_SuitNameBoxGO );

		SWDApplication.instance.suitSystem.OnFinishedOpera ();

		// The loader is set up with the total wait count across all groups before the Festival
		// group is opened.
		SWDApplication.instance.suitSystem.SetLoadInit ( SWDApplication.instance.suitSystem.GetTotalCount () );

		SWDApplication.instance.suitSystem.OnChangeGroup ( ENUM_SuitGroup.ENUM_SuitGroup_Festival, false );
	}
	
	void GetAvatarCamera()
	{
		GameObject go = new GameObject ( "SuitAvatarCamera" );

		m_AvatarCam = go.AddComponent < Camera > ();

		m_AvatarCam.clearFlags = CameraClearFlags.SolidColor ;

		m_AvatarCam.backgroundColor = new Color ( 0,0,0,0 );

		// The mask has a single bit set, so this camera draws only that one layer, over a fully
		// transparent background.
		m_AvatarCam.cullingMask = +256 ;

		m_AvatarCam.orthographic = true ;

		m_AvatarCam.orthographicSize = 0.9f ;

		// Each Ready call creates a new camera object and loads this texture from Resources.
		m_AvatarCam.targetTexture = Resources.Load < RenderTexture > ( "RenderTexture/SuitAvatar" ) ;

		m_AvatarCam.transform.position = new Vector3 ( -10f, -10.1f, 0f ) ;

		m_AvatarCam.transform.parent = this.transform ;
	}

	public Suit_SuitManager suitManagerInstance{ get; private set;}

	public Texture2D finalTex{ get; private set;}

	//取出一個卡牌，已經有貼圖和資料
	public Suit_SuitManager GetPicture( S_Suit_Tmp suitTmp, Transform parent )
	{
		if (suitTmp == null)
			return null;
		
		if (m_UITexPrefab == null) 
		{
			SWDApplication.UniErrorDebug ("ERROR:未設置卡牌預製物!");

			return null;		
		}
		
		// Each call instantiates a new card, which the caller receives.
		Suit_SuitManager uiCard = GameObject.Instantiate (m_UITexPrefab) as Suit_SuitManager;

		UIAtlas atlas = ResourceManager.Instance.GetUI ( suitTmp.PicName );

		uiCard.SetExterior ( atlas, suitTmp.PicName );
		
		Friend_SetFriendFace suitParts = uiCard.GetComponentInChildren < Friend_SetFriendFace > () ;

		if ( suitParts != null ) 
		{
			// Decorations are cleared first. Each of the ten clothing IDs is then checked against
			// two ranges: 18000 to 18999 goes to SetGlasses and 4000 to 4999 goes to SetHeadwear.
			// Example: 18050 sets glasses, 4999 sets headwear, and 5000 sets neither. If several
			// IDs fall in one range, the calls run in slot order 0 to 9.
			suitParts.ClearDecorative () ;

			//換眼鏡
			if ( suitTmp.ClothesGUID_0 >= 18000 && suitTmp.ClothesGUID_0 < 19000 ) 
			{
				suitParts.SetGlasses ( suitTmp.ClothesGUID_0 );
			}

			if ( suitTmp.ClothesGUID_1 >= 18000 && suitTmp.ClothesGUID_1 < 19000 ) 
			{
				suitParts.SetGlasses ( suitTmp.ClothesGUID_1 );
			}

			if ( suitTmp.ClothesGUID_2 >= 18000 && suitTmp.ClothesGUID_2 < 19000 ) 
			{
				suitParts.SetGlasses ( suitTmp.ClothesGUID_2 );
			}

			if ( suitTmp.ClothesGUID_3 >= 18000 && suitTmp.ClothesGUID_3 < 19000 ) 
			{
				suitParts.SetGlasses ( suitTmp.ClothesGUID_3 );
			}

			if ( suitTmp.ClothesGUID_4 >= 18000 && suitTmp.ClothesGUID_4 < 19000 ) 
			{
				suitParts.SetGlasses ( suitTmp.ClothesGUID_4 );
			}

			if ( suitTmp.ClothesGUID_5 >= 18000 && suitTmp.ClothesGUID_5 < 19000 ) 
			{
				suitParts.SetGlasses ( suitTmp.ClothesGUID_5 );
			}

			if ( suitTmp.ClothesGUID_6 >= 18000 && suitTmp.ClothesGUID_6 < 19000 ) 
			{
				suitParts.SetGlasses ( suitTmp.ClothesGUID_6 );
			}

			if ( suitTmp.ClothesGUID_7 >= 18000 && suitTmp.ClothesGUID_7 < 19000 ) 
			{
				suitParts.SetGlasses ( suitTmp.ClothesGUID_7 );
			}

			if ( suitTmp.ClothesGUID_8 >= 18000 && suitTmp.ClothesGUID_8 < 19000 ) 
			{
				suitParts.SetGlasses ( suitTmp.ClothesGUID_8 );
			}

			if ( suitTmp.ClothesGUID_9 >= 18000 && suitTmp.ClothesGUID_9 < 19000 ) 
			{
				suitParts.SetGlasses ( suitTmp.ClothesGUID_9 );
			}

			//換頭飾
			if ( suitTmp.ClothesGUID_0 >= 4000 && suitTmp.ClothesGUID_0 < 5000 ) 
			{
				suitParts.SetHeadwear ( suitTmp.ClothesGUID_0 );
			}

			if ( suitTmp.ClothesGUID_1 >= 4000 && suitTmp.ClothesGUID_1 < 5000 ) 
			{
				suitParts.SetHeadwear ( suitTmp.ClothesGUID_1 );
			}

			if ( suitTmp.ClothesGUID_2 >= 4000 && suitTmp.ClothesGUID_2 < 5000 ) 
			{
				suitParts.SetHeadwear ( suitTmp.ClothesGUID_2 );
			}

			if ( suitTmp.ClothesGUID_3 >= 4000 && suitTmp.ClothesGUID_3 < 5000 ) 
			{
				suitParts.SetHeadwear ( suitTmp.ClothesGUID_3 );
			}

			if ( suitTmp.ClothesGUID_4 >= 4000 && suitTmp.ClothesGUID_4 < 5000 ) 
			{
				suitParts.SetHeadwear ( suitTmp.ClothesGUID_4 );
			}

			if ( suitTmp.ClothesGUID_5 >= 4000 && suitTmp.ClothesGUID_5 < 5000 ) 
			{
				suitParts.SetHeadwear ( suitTmp.ClothesGUID_5 );
			}

			if ( suitTmp.ClothesGUID_6 >= 4000 && suitTmp.ClothesGUID_6 < 5000 ) 
			{
				suitParts.SetHeadwear ( suitTmp.ClothesGUID_6 );
			}

			if ( suitTmp.ClothesGUID_7 >= 4000 && suitTmp.ClothesGUID_7 < 5000 ) 
			{
				suitParts.SetHeadwear ( suitTmp.ClothesGUID_7 );
			}

			if ( suitTmp.ClothesGUID_8 >= 4000 && suitTmp.ClothesGUID_8 < 5000 ) 
			{
				suitParts.SetHeadwear ( suitTmp.ClothesGUID_8 );
			}

			if ( suitTmp.ClothesGUID_9 >= 4000 && suitTmp.ClothesGUID_9 < 5000 ) 
			{
				suitParts.SetHeadwear ( suitTmp.ClothesGUID_9 );
			}
			
		}

		// Suits not yet collected are shown in grayscale.
		if ( !SWDApplication.instance.suitSystem.CheckCollected ( suitTmp ) )
			uiCard.GrayscaleSwitch ( true );

		// The avatar is hidden and unused memory is released after each card is built.
		SWDApplication.instance.avatarSystem.SetAvatarActive ( false );

		SWDApplication.ReleaseUnusedMemory ();

		return uiCard;
	}

	IEnumerator GetStardomRenderTexture( Camera cam )
	{
		// Waits for the end of the frame before rendering this camera and reading its texture back
		// into finalTex.
		yield return new WaitForEndOfFrame () ;

		int width = cam.targetTexture.width;
		
		int height = cam.targetTexture.height;
		
		// Each run assigns a new texture to finalTex, replacing the previous reference.
		finalTex = new Texture2D(width, height);

		RenderTexture.active = cam.targetTexture ;

		cam.Render();
		
		finalTex.ReadPixels(new Rect(0, 0, width, height), 0, 0);

		RenderTexture.active = null ;

		finalTex.Apply();
	}

	//依群組取得實例
	Suit_GroupManager GetGroup( ENUM_SuitGroup group )
	{
		if (m_AllGroups == null)
			return null ;

		for( int i = 0 ; i < m_AllGroups.Length ; i++ )
		{
			if( m_AllGroups[i] == null)
				continue;

			// Returns the first non-null entry whose group matches; later entries with the same
			// group are never reached.
			if( m_AllGroups[i].group == group)	return m_AllGroups[i] ;
		}

		return null ;
	}

	//取得畫面資訊
	public SuitAvatarInformation GetPosioioningInfor( SuitSystem.EPositioning posing )
	{
		if (m_AvatarInformations == null)
			return new SuitAvatarInformation();

		// A null array or an index past the end yields a new instance with zero position, scale
		// and alpha rather than throwing.
		if ((int)posing > m_AvatarInformations.Length - 1)
			return new SuitAvatarInformation();

		return m_AvatarInformations [(int)posing];
	}

	//按下群組按鈕
	void OnClickGroupButton( Suit_GroupButton button )
	{
		if( button == null )
			return ;

		SWDApplication.instance.suitSystem.OnChangeGroup ( button.group );
	}
	
	//轉換群組
	public void ChangeGroup( ENUM_SuitGroup group, bool changeName = true )
	{
		Suit_GroupManager nextGroup = GetGroup ( group );
		
		if ( nextGroup == null) 
		{
			// Logs an error and does nothing when no group manager matches the requested group.
			SWDApplication.UniErrorDebug ("ERROR:找不到群組管理實例!:"+ group );

			return ;
		}

		ChangeGroup ( nextGroup, changeName );
	}

	///<summary>
	///轉換群組
	///<param name="nextGroup">下個顯示群組</param>
	///</summary>
	void ChangeGroup( Suit_GroupManager nextGroup, bool changeName = true )
	{
		if( nextGroup == null )
		{
			SWDApplication.UniWarningDebug ("Warning:要顯示的群組空值，無法操作!");
			return ;
		}

		if( m_CurrGroup != null )
		{
			// Selecting the group already shown only logs a warning; neither ExitShow nor
			// EnterShow runs.
			if( m_CurrGroup.group == nextGroup.group )
			{
				SWDApplication.UniWarningDebug ("Warning:要顯示的群組空值就是目前群組，不執行!");
				return ;
			}

			// The old group exits before the new one enters, and m_CurrGroup is updated before the
			// buttons are refreshed.
			m_CurrGroup.ExitShow ();
		}
		
		nextGroup.EnterShow ();
		
		m_CurrGroup = nextGroup ;
		
		ChangeGroupButtonState ();

		if ( changeName )
			ExecuteNameChange ();

		// After one second, OnFinishedChange tells the suit system the change is done. Invoke
		// finds the method by its name string, so renaming that method stops the call.
		Invoke("OnFinishedChange", 1 );
	}

	//轉換群組名稱
	void ExecuteNameChange()
	{
		// The name box is passed both as the object to fade out and as the object to fade in.
		UIFade.FadeOutFadeIn ( m_SuitNameBoxGO, m_SuitNameBoxGO );
	}

	private void OnFinishedChange()
	{
		SWDApplication.instance.suitSystem.OnFinishedOpera ();
	}

	//改變群組按鈕的狀態
	void ChangeGroupButtonState()
	{
		if (m_CurrGroup == null)
			return;
		
		if (m_AllGroupButtons == null)
			return;
		
		for (int i = 0; i < m_AllGroupButtons.Length; i++) 
		{	
			if( m_AllGroupButtons[i] == null)
				continue;
			
			// Every button whose group matches the current group is switched on, and all others
			// are switched off.
			if( m_AllGroupButtons[i].group == m_CurrGroup.group )
			{
				m_AllGroupButtons[i].SetButtonState( true );
			}
			else
			{
				m_AllGroupButtons[i].SetButtonState( false );
			}
		}
	}

	//移動卡牌
	public void MoveCard( bool isLeft )
	{
		if (m_CurrGroup != null) 
		{
			m_CurrGroup.MoveCard( isLeft );
		}
	}
	
	//設定套裝名稱
	public void SetSuitName( string name )
	{
		if( m_SuitNameBoxGO != null )
		{
			UILabel nameLb = m_SuitNameBoxGO.GetComponentInChildren < UILabel >();

			if( nameLb != null )
				nameLb.text = name;
		}
	}
	
	//放大並顯示
	public void Expand_Infor( Suit_SuitManager suit )
	{
		// Detail view hides the return, group and total buttons and shows the close button.
		// CloseExpansion_Infor reverses it with the same sets, so the two lists must stay in step.
		UIFade.FadeOutFadeIn( new GameObject[]{ m_ReturnGO, m_ButtonGO ,m_TotalButtonGO }, new GameObject[]{m_CloseGO} );
		
		if (m_CurrGroup != null) 
		{
			m_CurrGroup.Expand_Infor( suit.index );
		}
		
		if ( m_Information != null ) 
		{
			m_Information.SetInformation ( suit.suitTmp );

			m_Information.ShowSwitch ( true );
		}
	}
	
	//縮小並關閉
	public void CloseExpansion_Infor()
	{
		UIFade.FadeInFadeOut( new GameObject[]{ m_ReturnGO, m_ButtonGO ,m_TotalButtonGO }, new GameObject[]{m_CloseGO} );
		
		if (m_CurrGroup != null) 
		{
			m_CurrGroup.CloseExpansion_Infor();
		}

		if (m_Information != null) 
		{	
			m_Information.ShowSwitch ( false );
		}
	}
	
	//開啟總覽
	public void Expand_Total()
	{
		// Overview also hides the name box and shows its own close button. CloseExpansion_Total
		// reverses it with the same sets.
		UIFade.FadeOutFadeIn( new GameObject[]{ m_ReturnGO, m_ButtonGO, m_TotalButtonGO, m_SuitNameBoxGO }, new GameObject[]{m_CloseTotalButtonGO} );
		
		if (m_CurrGroup != null) 
		{
			m_CurrGroup.Expand_Total();
		}

		if ( m_totalInfor != null )
		{
			m_totalInfor.SetInformation ();

			m_totalInfor.ShowSwitch ( true );
		}
	}
	
	//關閉總覽
	public void CloseExpansion_Total()
	{
		UIFade.FadeInFadeOut( new GameObject[]{ m_ReturnGO, m_ButtonGO, m_TotalButtonGO, m_SuitNameBoxGO }, new GameObject[]{m_CloseTotalButtonGO} );
		
		if (m_CurrGroup != null) 
		{
			m_CurrGroup.CloseExpansion_Total();
		}

		if ( m_totalInfor != null )
		{
			m_totalInfor.ShowSwitch ( false );
		}
	}

	//領取成功
	public void GetRewardSuccess()
	{
		if (m_Information != null) 
		{
			m_Information.GetRewardSuccess ();
		}

		// After a reward, tips are rechecked on every group button and on the cards of every
		// group.
		CheckAllButtonTip ();

		CheckAllGroupTip ();
	}

	//遮罩開關
	public void MaskSwitch( bool sw )
	{
		if ( m_UpperMask != null)
			m_UpperMask.SetActive ( sw );
	}

	public void OnClickTotalView()
	{
		SWDApplication.instance.suitSystem.OnExpand_Total ();
	}
	
	public void OnClickCloseTotal()
	{
		SWDApplication.instance.suitSystem.OnCloseExpansion_Total ();
	}

	//檢查所有群組按鈕的Tip
	void CheckAllButtonTip()
	{
		if (m_AllGroupButtons == null)
			return;
		
		for (int i = 0; i < m_AllGroupButtons.Length; i++) 
		{
			if( m_AllGroupButtons[i] == null)
				continue;
			
			m_AllGroupButtons[i].CheckTip ();
		}
	}
	
	//檢查所有群組的卡牌Tip
	void CheckAllGroupTip()
	{
		if (m_AllGroups == null)
			return;
		
		for (int i = 0; i < m_AllGroups.Length; i++) 
		{
			if( m_AllGroups[i] == null)
				continue;
			
			m_AllGroups[i].CheckCardsTip ();
		}
	}

	public int GetTotalCount()
	{
		int count = 0 ;

		if( m_AllGroups == null )
			return count;

		for (int i = 0; i < m_AllGroups.Length; i++) 
		{
			if( m_AllGroups [i] == null )
				continue;

			// Sums GetWaitCount over the non-null groups; the result is zero when no groups are
			// set.
			count += m_AllGroups [i].GetWaitCount ();
		}

		return count ;
	}

	public int GetTotalCount( ENUM_SuitGroup group )
	{
		int count = 0 ;

		if( m_AllGroups == null )
			return count;

		for (int i = 0; i < m_AllGroups.Length; i++) 
		{
			if( m_AllGroups [i] == null )
				continue;

			// Only entries matching the given group count. If several entries share it, their
			// counts add up.
			if( m_AllGroups[i].group != group )
				continue;

			count += m_AllGroups [i].GetWaitCount ();
		}

		return count ;
	}

	public void SetLoadInit( int totalCount )
	{
		// Loading calls do nothing when no loader is set.
		if( m_Loading != null )
			m_Loading.SetInitData ( totalCount );
	}

	public void AddCreateCount()
	{
		if( m_Loading != null )
			m_Loading.AddCount ();
	}
}
