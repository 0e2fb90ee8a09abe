/*
 * Drives the popup spawned by GotTitleEffectManager. Start asks the manager to animate the avatar,
 * and SetTitle fills the word list that matches the title's length. A click is accepted once the
 * manager reports that playback is finished. It then fades out, destroys the popup, restores the
 * scene, and runs any pending notice or incident.
 */
using UnityEngine;
using System;

public class GotTitleEffectHandler : MonoBehaviour {
	private const string WORD_SPRITE = "Effect_ArtistTitleUp_Word";

	[SerializeField]private GameObject[] fadeOutGOs;
	[SerializeField]private GameObject rootGO;
	[SerializeField]private GotTitleEffectWordList[] m_WordLists;
	

	// Use this for initialization
	void Start () {
		GotTitleEffectManager.MoveRole();
	}
	
	private void OnClick()
	{
		if (GotTitleEffectManager.OnExit())
			UIFade.FadeOutFadeIn(fadeOutGOs, null, OnFinished);
	}

	private void OnFinished(object obj)
	{
		if (rootGO != null)
			GameObject.Destroy(rootGO);
		GotTitleEffectManager.Exit();
		// A pending notice takes precedence, and the incident runs only when no notice is due.
		if (JsonSlot_Notice.MustActNoticeEvent > 0)
			SWDApplication.instance.noticeSystem.ExecuteNoticeEventImmediate();
		else if(SWDApplication.instance.incidentSystem.isNewIncident)
		{
			GameObject workGO = GameObject.Find("3_Work");
			if (workGO != null)
				workGO.SetActive(false);
			SWDApplication.instance.incidentSystem.TriggerIncident();
		}
	}

	public void SetTitle(int titleGUID)
	{
		if (m_WordLists == null)
			return;
		
		string titleName = null;
		
		S_ArtistTitleData_Tmp titleData = GameDataDB.ArtistTitleDataDB.GetData(titleGUID);
		if (titleData != null)
			titleName = titleData.TitleName;
		
		if (String.IsNullOrEmpty(titleName))
			return;
		
		GameDataDB.ArtistTitleDataDB.ResetByOrder();
		int dataCnt = GameDataDB.ArtistTitleDataDB.GetDataSize();
		string[] sprStr = new string[titleName.Length];
		for (int i=0;i<sprStr.Length;i++)
		{
			// Names combine the prefix, GUID and character index, so GUID 7 with a three-character
			// title yields Effect_ArtistTitleUp_Word7_0 through Effect_ArtistTitleUp_Word7_2.
			sprStr[i] = WORD_SPRITE + titleGUID+"_"+ i;
		}
		
		// Lists are indexed by length minus one, so a three-character title uses the third list.
		m_WordLists[titleName.Length-1].SetWords(sprStr);
		m_WordLists[titleName.Length-1].gameObject.SetActive(true);
	}
}
