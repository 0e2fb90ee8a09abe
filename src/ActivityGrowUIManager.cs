/*
 * Runs the grow activity scene as a set of ActivityGrowPage objects keyed by EPage. ChangePage
 * calls BeforeExit and BeforeEnter, gathers the objects to fade from both pages, and starts one
 * fade. OnUIFadeFinished then runs AfterExit and AfterEnter, switches m_CurrPage and sets the
 * title. m_UIPlaying stays true during the fade, so IsCanInput rejects input. Reaching EPage.Null
 * notifies the activity system, frees memory and destroys the scene.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ActivityGrowUIManager : MonoBehaviour
{
	public enum EPage
	{
		Null = 0,
		Content = 1,
		Reward = 2,
		Rank = 3,
	}

	[SerializeField]
	List<ActivityGrowPage> m_AllPages;

	[SerializeField]
	private UILabel m_UILabTitle;

	EPage m_CurrPage;
	public EPage CurrPage{get{return m_CurrPage;}}
	bool m_UIPlaying;	
	public bool UIPlaying{get{return m_UIPlaying;}}

	// sprite
	[SerializeField]
	private UISprite m_BGTitle;

	[SerializeField]
	private Vector3 m_AvartaScale;
	[SerializeField]
	private Vector3 m_AvartaPosition;
	[SerializeField]
	private float m_AvartaDepth;

	/// <summary>
	/// Gives each page a back reference before any page is shown, then swaps atlases by
	/// m_AtlasName.
	/// </summary>
	void Awake()
	{
		if(m_AllPages != null)
		{
			for(int i = 0; i < m_AllPages.Count; i++)
			{
				if(m_AllPages[i] != null)
				{
					m_AllPages[i].SetUIManaget(this);
				}
			}
		}

		S_Tools.AtlasReplaceHandler(transform, m_AtlasName);
	}
	
	void OnDestroy()
	{
		// Restores the player's own avatar when the scene is torn down.
		ActivityTool.ResetOriginalAvatar(true);
	}
	
	void SetTitle(string title)
	{
		if(m_UILabTitle != null)
		{
			m_UILabTitle.text = title;
		}
	}

	// hookto
	public void OpenUI()
	{
		// Requires ActivityGrowSystem.ActivityTmp and instance to be set; CreateActivityScene
		// calls this right after instantiating the prefab.
		m_BGTitle.spriteName = ActivityGrowSystem.ActivityTmp.TitlePic;
		ChangePage(EPage.Content);

		ActivityGrowSystem.instance.InitialAvartaForGrow(m_AvartaPosition, m_AvartaScale, m_AvartaDepth);
	}

	public void EnableUIManagePage(bool iIsEnable)
	{
		this.gameObject.SetActive(iIsEnable);
	}

	/// <summary>
	/// Each page supplies objects for both lists: the exiting page through its exit hooks and the
	/// entering page through its enter hooks. m_CurrPage still names the old page until the fade
	/// completes.
	/// </summary>
	public void ChangePage(EPage newPage)
	{	
		List<GameObject> oldFadeOut = new List<GameObject>();
		List<GameObject> newFadeIn = new List<GameObject>();
		
		ActivityGrowPage oldPageInstance = GetPageInstance(m_CurrPage);
		if(oldPageInstance != null)
		{
			oldPageInstance.BeforeExit();
			List<GameObject> gos;
			gos = oldPageInstance.GetGOsOnExitPageFadeOut();
			if(gos != null)
			{
				oldFadeOut.AddRange(gos);
			}
			gos = oldPageInstance.GetGOsOnExitPageFadeIn();
			if(gos != null)
			{
				newFadeIn.AddRange(gos);
			}
		}
		else
		{
			// On the first call m_CurrPage is Null, so this warning is logged unless a page is
			// registered for Null.
			SWDApplication.UniWarningDebug("Warning:找不到退出的介面實例:"+m_CurrPage);
		}
		ActivityGrowPage newPageInstance = GetPageInstance(newPage);
		if(newPageInstance != null)
		{
			newPageInstance.BeforeEnter();
			List<GameObject> gos;
			gos = newPageInstance.GetGOsOnEnterPageFadeOut();
			if(gos != null)
			{
				oldFadeOut.AddRange(gos);
			}
			gos = newPageInstance.GetGOsOnEnterPageFadeIn();
			if(gos != null)
			{
				newFadeIn.AddRange(gos);
			}
		}
		else
		{
			SWDApplication.UniWarningDebug("Warning:找不到進入的介面實例:"+newPage);
		}
		
		m_UIPlaying = true;
		UIFade.FadeOutFadeIn(oldFadeOut.ToArray(), newFadeIn.ToArray(), OnUIFadeFinished, newPage);
	}

	// BTN 返回
	public void OnClickReturnSystem()
	{
		// Back passes iIsBackPage so the page-match test is skipped, but it is still blocked
		// during a fade or a visit.
		if(!IsCanInput(m_CurrPage, true))
		{
			return;
		}
		
		// With no current page instance, the target stays Null, which closes the scene.
		EPage newPage = EPage.Null;
		ActivityGrowPage currInstance = GetPageInstance(m_CurrPage);
		if(currInstance != null)
		{
			newPage = currInstance.GetPrevPage();
		}

		ChangePage(newPage);
	}

	[SerializeField]
	private string m_AtlasName = "ActivityGrow";

	public void SetCorrespondAtlas()
	{

	}
	
	ActivityGrowPage GetPageInstance(EPage page)
	{
		if(m_AllPages == null)
		{
			return null;
		}
		
		// Returns the first page whose page field matches, or null.
		return m_AllPages.Find(c => c.page == page);
	}
	
	void OnUIFadeFinished(object obj)
	{			
		ActivityGrowPage currInstance = GetPageInstance(m_CurrPage);
		
		if(currInstance != null)
		{
			currInstance.AfterExit();
		}
		
		// obj is the newPage value that ChangePage passed through UIFade.
		m_CurrPage = (EPage)obj;
		
		currInstance = GetPageInstance(m_CurrPage);
		if(currInstance != null)
		{
			currInstance.AfterEnter();
			string tmpName = currInstance.GetTitleString();
			if(!String.IsNullOrEmpty(tmpName))
			{
				SetTitle(tmpName);
			}
		}
		
		m_UIPlaying = false;
		
		
		// Null is the exit page, reached by going back from the top page.
		if(m_CurrPage == EPage.Null)
		{
			if(SWDApplication.instance.activitySystem != null)
			{
				if(SWDApplication.instance.activitySystem.onMessageFinished != null)
				{
					SWDApplication.instance.activitySystem.onMessageFinished(null);
				}
			}
			SWDApplication.ReleaseUnusedMemory();
			Destroy(this.gameObject);
		}
	}
	#region 管理排名
	public void OnGetRankDataSuccess()
	{
		ActivityGrowPage page = GetPageInstance(EPage.Rank);
		if(page == null)
		{
			SWDApplication.UniWarningDebug("ERROR:未設置排名頁面實例參照!");
			return;
		}
		
		ActivityGrowPage_Rank rankPage = page as ActivityGrowPage_Rank;
		rankPage.OnGetRankDataSuccess();
	}

	public void RankBoxOnClick(int iIndex)
	{
		ActivityGrowPage page = GetPageInstance(EPage.Rank);
		if(page == null)
		{
			return;
		}
		// These server-reply helpers set m_CurrPage directly without a fade, so later IsCanInput
		// checks treat that page as current.
		m_CurrPage = EPage.Rank;
		ActivityGrowPage_Rank rankPage = page as ActivityGrowPage_Rank;
		rankPage.OnBoxSelect(iIndex);
	}


	public void RankGetAvatarSuccess()
	{
		ActivityGrowPage page = GetPageInstance(EPage.Rank);
		if(page == null)
		{
			return;
		}
		m_CurrPage = EPage.Rank;
		ActivityGrowPage_Rank rankPage = page as ActivityGrowPage_Rank;
		rankPage.OnBoxFocuce();

	}
	
	#endregion

	public void RefrashContentBtn()
	{
		ActivityGrowPage page = GetPageInstance(EPage.Content);
		if(page == null)
		{
			return;
		}
		m_CurrPage = EPage.Content;
		ActivityGrowPage_Content rankPage = page as ActivityGrowPage_Content;
		rankPage.SetSingInAndRewardBtn();
	}

	// hookToServer
	public void OpenContenPageGetReward(S_Item_Tmp iItemTmp)
	{
		ActivityGrowPage page = GetPageInstance(EPage.Content);
		if(page == null)
		{
			return;
		}
		m_CurrPage = EPage.Content;
		ActivityGrowPage_Content rankPage = page as ActivityGrowPage_Content;
		rankPage.OpenRewardSuccessPgae(iItemTmp);
	}

	/// <summary>
	/// Input is refused during a fade, on a page other than the current one (unless going back),
	/// without a system instance, or while a room visit is in progress.
	/// </summary>
	public bool IsCanInput(EPage iType, bool iIsBackPage = false)
	{
		if(UIPlaying)
		{
			return false;
		}
		
		if(!iIsBackPage)
		{
			if(m_CurrPage != iType)
			{
				return false;
			}
		}

		if(ActivityGrowSystem.instance == null)
		{
			return false;
		}

		if(ActivityGrowSystem.instance.m_IsVist)
		{
			return false;
		}

		return true;
	}
}
