/*
 * Drives the exploration flow. It first buckets topic template GUIDs from TopicDB by question type
 * and by answer type. It then reacts to exploration results. Money, diamond and item rewards are
 * shown as messages on the scene content and on the entrance. An artist reward spawns either a
 * meet-user or a meet-artist UI from a prefab and fills up to four topic slots with random
 * questions. The spawned UI is kept in meetArtistUI, and the later answer and visit callbacks look
 * up their controller component on it, so they do nothing until one of those UIs exists.
 */
using System.Collections.Generic;

public class ExploreSystem  {
	public int exploreSceneID; // 创建活动的场景
	public UnityEngine.GameObject meetArtistUI;


    public Explore_Entrance entrance
    {
        get;
        set;
    }

	/// <summary>
	/// Guards InitialTopicList so the topic buckets are filled once; a second fill would add every
	/// GUID again.
	/// </summary>
	private bool InitialTopicListDone = false;
	/// <summary>
	/// Question GUIDs bucketed by ENUM_TopicQuestionsType, sized to the enum's Max value so that
	/// every type index has a bucket.
	/// </summary>
	private S_TopicTypeList topicQuestionsList = new S_TopicTypeList((int)ENUM_TopicQuestionsType.ENUM_TopicQuestionsType_Max);
	private S_TopicTypeList topicAnswerList = new S_TopicTypeList((int)ENUM_TopicAnswerType.ENUM_TopicAnswerType_Max);

	/// <summary>
	/// Must run before RandQuestions or RandAnswer for them to draw from filled buckets. Type 0
	/// topics go to the question list keyed by QuestionsType, and type 1 topics go to the answer
	/// list keyed by AnswerType. Other types and null entries are skipped.
	/// </summary>
	public void InitialTopicList()
	{
		if(InitialTopicListDone)
			return;

		SortedDictionary<string, S_Topic_Tmp> topicDictionary = GameDataDB.TopicDB.GetDataDictionary();
		foreach(KeyValuePair<string, S_Topic_Tmp> kvp in topicDictionary)
		{
			if(kvp.Value == null)
				continue;

			switch(kvp.Value.Type) {
			case ENUM_TopicType.ENUM_TopicType_0:
				topicQuestionsList.AddData((int)kvp.Value.QuestionsType, kvp.Value.GUID);
				break;
			case ENUM_TopicType.ENUM_TopicType_1:
				topicAnswerList.AddData((int)kvp.Value.AnswerType, kvp.Value.GUID);
				break;
			}
		}

		InitialTopicListDone = true;
	}

	/// <summary>
	/// Picks a random question GUID from the bucket of the given type; the enum value is used
	/// directly as the bucket index.
	/// </summary>
	public int RandQuestions(ENUM_TopicQuestionsType questionsType)
	{
		return topicQuestionsList.RandomData((int)questionsType);
	}

	public int RandAnswer(ENUM_TopicAnswerType answerType)
	{
		return topicAnswerList.RandomData((int)answerType);
	}

	public void CloseUI()
	{
		if(entrance != null)
			entrance.CloseUI();
	}

    public Leisure_SceneContent sceneContent
    {
        get;
        set;
    }
	/// <summary>
	/// For money, diamond and item rewards, rewardValue is an amount. For the artist reward, 0
	/// selects the meet-user UI and any other value is passed on as the NPC portrait ID.
	/// </summary>
	public void OnExploreSuccess(ENUM_ExploreRewardType type, int rewardValue, int[] sTopicQuestionsType, S_AppearPlayer appearPlayer, int iChangePressure)
	{
		switch(type) {
		case ENUM_ExploreRewardType.ENUM_ExploreRewardType_Money:
		case ENUM_ExploreRewardType.ENUM_ExploreRewardType_Diamond:
		case ENUM_ExploreRewardType.ENUM_ExploreRewardType_Item:
			{
				// The scene content only gets the message while its explore view is active,
				// whereas the entrance gets it whenever one is set.
				if(sceneContent != null && sceneContent.exploreView.activeSelf == true)
					sceneContent.SetGetMessage(type, rewardValue, iChangePressure);

				if(entrance != null)
					entrance.SetGetMessage(type, rewardValue, iChangePressure);
			}
			break;
		case ENUM_ExploreRewardType.ENUM_ExploreRewardType_Artis:
			{
				if(rewardValue == 0)
				{
					// The new object replaces the stored reference, so OnUserTopicAnswerSuccess
					// and OnVisitSuccess reach this controller.
					meetArtistUI = AddMeetUserUI();
					if(meetArtistUI == null)
						return;

					Explore_MeetUserManager meetUserCtrl = meetArtistUI.GetComponent<Explore_MeetUserManager>();
					if(meetUserCtrl == null)
						return;

					// At most four topic slots are filled. Six types fill slots 0 to 3, and two
					// types fill slots 0 and 1. Each slot gets a random question of the type at
					// the same index.
					int answerLength = UnityEngine.Mathf.Min(sTopicQuestionsType.Length, 4);
					int iTopicTmpGUID = 0;
					for(int iIndex = 0; iIndex < answerLength; iIndex++) 
					{
						iTopicTmpGUID = RandQuestions((ENUM_TopicQuestionsType)sTopicQuestionsType[iIndex]);
						meetUserCtrl.SetTopicTmp(iIndex, iTopicTmpGUID);
					}

					meetUserCtrl.SetUserAvatar(appearPlayer);
					meetUserCtrl.SetSubPressure(iChangePressure);

				}
				else
				{
					meetArtistUI = AddMeetArtistUI();

					if(meetArtistUI == null)
						return;

					Explore_MeetArtistManager meetArtistCtrl = meetArtistUI.GetComponent<Explore_MeetArtistManager>();
					if(meetArtistCtrl == null)
						return;

					meetArtistCtrl.SetNPCPortrait(rewardValue);

					// Same four-slot cap as the meet-user branch, written as a clamp.
					int answerLength = sTopicQuestionsType.Length;
					if(answerLength > 4)
						answerLength = 4;

					int iTopicTmpGUID = 0;
					for(int iIndex = 0; iIndex < answerLength; iIndex++) 
					{
						iTopicTmpGUID = RandQuestions((ENUM_TopicQuestionsType)sTopicQuestionsType[iIndex]);
						meetArtistCtrl.SetTopicTmp(iIndex, iTopicTmpGUID);
					}
					meetArtistCtrl.SetSubPressure(iChangePressure);
				}
			}
			break;
		}
	}


	/// <summary>
	/// Draws a random answer of the given type and shows its TopicDB content and the reward points
	/// on the meet-artist controller. Nothing is shown if no meet UI exists or the UI lacks that
	/// component.
	/// </summary>
	public void OnArtistTopicAnswerSuccess(int npcDBFID, ENUM_TopicAnswerType type, int point)
	{
		int iTopicTmpGUID = RandAnswer(type);

		if(meetArtistUI == null)
			return;

		Explore_MeetArtistManager meetArtistCtrl = meetArtistUI.GetComponent<Explore_MeetArtistManager>();
		if(meetArtistCtrl == null)
			return;

		meetArtistCtrl.SetMeetDialogueContent(GameDataDB.TopicDB.GetData(iTopicTmpGUID).Content);
		meetArtistCtrl.ShowRewardPoint(point);
	}

	/// <summary>
	/// Works like OnArtistTopicAnswerSuccess but targets the meet-user controller, which is also
	/// held in meetArtistUI.
	/// </summary>
	public void OnUserTopicAnswerSuccess(int npcDBFID, ENUM_TopicAnswerType type, int point)
	{
		int iTopicTmpGUID = RandAnswer(type);

		if(meetArtistUI == null)
			return;

		Explore_MeetUserManager meetUserCtrl = meetArtistUI.GetComponent<Explore_MeetUserManager>();
		if(meetUserCtrl == null)
			return;

		meetUserCtrl.SetMeetDialogueContent(GameDataDB.TopicDB.GetData(iTopicTmpGUID).Content);
		meetUserCtrl.ShowRewardPoint(point);
	}

	public UnityEngine.GameObject AddMeetArtistUI()
	{
		// Destroys any existing object named MeetArtistUI, so only one copy is open at a time.
		if(UnityEngine.GameObject.Find("MeetArtistUI") != null)		
        	UnityEngine.Object.DestroyObject(UnityEngine.GameObject.Find("MeetArtistUI"));

        UnityEngine.GameObject m_tmp = ResourceManager.Instance.GetGameObjectPrefab("MeetArtistRoot");
        if (m_tmp == null)
        {
            return null;
        }

		UnityEngine.GameObject UIRoot = UnityEngine.Object.Instantiate(m_tmp) as UnityEngine.GameObject;
		// The instance takes the name searched for above, so the next call finds and removes it.
		UIRoot.name = "MeetArtistUI";
		SWDApplication.UniWarningDebug("Add MeetArtistUI success");
		return UIRoot;
	}

	public UnityEngine.GameObject AddMeetUserUI()
	{
		if(UnityEngine.GameObject.Find("MeetUserUI") != null)		
        	UnityEngine.Object.DestroyObject(UnityEngine.GameObject.Find("MeetUserUI"));

        UnityEngine.GameObject m_tmp = ResourceManager.Instance.GetGameObjectPrefab("MeetUserRoot");
        if (m_tmp == null)
        {
            return null;
        }

		UnityEngine.GameObject UIRoot = UnityEngine.Object.Instantiate(m_tmp) as UnityEngine.GameObject;
		UIRoot.name = "MeetUserUI";
		SWDApplication.UniWarningDebug("Add MeetUserUI success");
		return UIRoot;
	}
	
	/// <summary>
	/// Forwards visit data to the meet-user controller of the current meet UI, if there is one.
	/// </summary>
	public void OnVisitSuccess(S_VisitData visitData)
	{
		if(meetArtistUI == null)
			return;

		Explore_MeetUserManager meetUserCtrl = meetArtistUI.GetComponent<Explore_MeetUserManager>();
		if(meetUserCtrl == null)
			return;

		meetUserCtrl.OnVisitSuccess(visitData);
	}

}
