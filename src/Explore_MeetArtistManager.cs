/*
 * Runs one meeting with an NPC during exploration. SetNPCPortrait fills the portrait, background,
 * favorability and subtitle texts and fades them in. A background click (OnClickBG) fades the
 * subtitle out and reveals up to four topic options filled from topicTmpList, which SetTopicTmp or
 * SetOptionContent populate. Picking an option locks all options and sends the answer after two
 * seconds. ShowRewardPoint then shows the gained points and the pressure change stored earlier
 * through SetSubPressure, and the object destroys itself about two and a half seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Explore_MeetArtistManager : MonoBehaviour
{
	public UILabel  meetContent;

	public GameObject[]  optionButtons;

	public UISprite  sceneBackground;

	public UISprite  npcPortrait;

	public UISprite  sceneMask;

	public UILabel   favorabilityLabel;

	public GameObject  meetLabels;

	public UILabel  addPointLabel;
	public UILabel  subPressureLabel;

	/// <summary>
	/// Stored by SetSubPressure and read only by ShowRewardPoint.
	/// </summary>
	private int  changePressure = 0;
    /// <summary>
    /// Set only when SetNPCPortrait finds the NPC, then reused for the answer request and the
    /// favorability refresh.
    /// </summary>
    private int  meetNPCID;
	#region SerializeField
	[SerializeField] private UI_FavorabilityBar m_FavorabilityBar;
	[SerializeField] private GameObject m_BlackSubtitleGO;
	[SerializeField] private GameObject m_Options;
	[SerializeField] private GameObject m_DialogBoxGO;
	#endregion

	// 4選項與問題類型
	private List<S_Topic_Tmp>  topicTmpList = new List<S_Topic_Tmp>();

	void Awake() {
		// Five placeholder entries (0 to 4), so the indexed assignments in SetTopicTmp and
		// SetOptionContent replace items instead of adding them.
		for (int i=0; i<=4; i++) {
			topicTmpList.Add(new S_Topic_Tmp());
		}
	}
	
	public void SetNPCPortrait(int npcID) {
		S_NpcData_Tmp  tData = GameDataDB.NpcDataDB.GetData(npcID);
		
		if (tData != null) {
            meetNPCID = npcID;
			// For npcID 12, both the atlas lookup key and the sprite name are "Npc_Normal_12".
			npcPortrait.atlas = ResourceManager.Instance.GetArtistPortrait("Npc_Normal_"+npcID);
			npcPortrait.spriteName = "Npc_Normal_"+npcID;
			
			SetFavorabilityValue(npcID);
			SetMeetBackground();
			
			S_Scene_Tmp tTmp = GameDataDB.SceneDB.GetData(SWDApplication.instance.exploreSystem.exploreSceneID);
			string sceneName = string.Empty;
			string dateDay = string.Empty;
			string time = string.Empty;
			if (tTmp != null) {
				// A different sentence template is chosen when the scene record is missing,
				// because no scene name can be supplied.
				sceneName = string.Format(SentenceManager.GetSystemSentence(9058), tTmp.Name, dateDay, time, tData.ArtsName);
			}else {
				sceneName = string.Format(SentenceManager.GetSystemSentence(9059), dateDay, time, tData.ArtsName);
			}
			SetMeetDialogueContent(sceneName);
			
			if (m_BlackSubtitleGO != null) {
				UILabel  tLabel = m_BlackSubtitleGO.GetComponentInChildren<UILabel>();
				if (tLabel != null) {
					if (tTmp != null) {
						tLabel.text = string.Format(SentenceManager.GetSystemSentence(9064),
						                            tTmp.Name,
						                            dateDay,
						                            time,
						                            tData.ArtsName);
					}else {
						tLabel.text = string.Format(SentenceManager.GetSystemSentence(9065),
						                            dateDay,
						                            time,
						                            tData.ArtsName);
					}
				}
			}
		}else {
			SWDApplication.UniWarningDebug("NPC Null : "+npcID);
		}
		
		// These fades run even when the NPC lookup failed.
		UIFade.FadeOutFadeIn(null, npcPortrait.gameObject, null, null, 0.5f);
		UIFade.FadeOutFadeIn(null, m_BlackSubtitleGO, null, null, 1f);
	}
	
	public void SetMeetDialogueContent(string content) {
		// Every dialogue line gets the same markup prefix used on the option labels.
		meetContent.text = "[464646]" + content;
	}

	/// <summary>
	/// Only stores the topic; OnSubtitleFadeOut writes the button label later.
	/// </summary>
	public void SetTopicTmp(int iValue, int topicID){
		S_Topic_Tmp  tmp = GameDataDB.TopicDB.GetData(topicID);

		if (tmp != null) {
			topicTmpList[iValue] = tmp;
		}
	}
	
	public void SetOptionContent(int iValue, int topicID) {
		// Indexes past the available buttons are dropped, so no topic is stored for them either.
		if(iValue >= optionButtons.Length) {
			return;
		}

		S_Topic_Tmp  tmp = GameDataDB.TopicDB.GetData(topicID);
		
		if (tmp != null) {
			if (optionButtons[iValue] != null) {
				UILabel  tLabel = optionButtons[iValue].GetComponentInChildren<UILabel>();
				if (tLabel != null) {
					tLabel.text = "[464646]"+tmp.Subject;
					SWDApplication.UniWarningDebug("topicTmp "+tmp.GUID+" "+tmp.Subject);
				}else {
					SWDApplication.UniWarningDebug("Label Null : "+iValue);
				}
			}
			
			// Stored even when the button or its label is missing.
			topicTmpList[iValue] = tmp;
		}
	}
	
	private void SetMeetBackground() {
		S_Scene_Tmp  tTmp = GameDataDB.SceneDB.GetData(SWDApplication.instance.exploreSystem.exploreSceneID);
		if (tTmp != null) {
			sceneBackground.atlas = ResourceManager.Instance.GetSceneMap(tTmp.ImagePath);
			sceneBackground.spriteName = tTmp.ImagePath;
		}
	}
	
	private void SetFavorabilityValue(int npcID) {

		int  maxValue = Notice_Gifting.GetNPCMaxFavorability(npcID);
		int  curValue = SWDApplication.instance.roleSystem.GetFavorabilityValue(npcID);
		
		if (m_FavorabilityBar != null) {
			m_FavorabilityBar.SetValue(npcID);
		}
		
		// Shown as current over maximum, for example 35/100.
		favorabilityLabel.text = curValue.ToString()+"/"+maxValue;
	}

	public void ClickOptionOne() {
		SelectedOption(0);
	}
	
	public void ClickOptionTwo() {
		SelectedOption(1);
	}
	
	public void ClickOptionThree() {
		SelectedOption(2);
	}
	
	public void ClickOptionFour() {
		SelectedOption(3);
	}

	private void SelectedOption(int index){
		if (index >= topicTmpList.Count) {
			return;
		}
		
		SetMeetDialogueContent(topicTmpList[index].Content);
		
		for (int i=0; i<optionButtons.Length; i++) {
			// Disabling every collider, including the chosen one, blocks a second answer; the
			// other options are greyed to mark the choice.
			optionButtons[i].GetComponentInChildren<BoxCollider>().enabled = false;
			
			if (i != index) {
				optionButtons[i].GetComponentInChildren<UISprite>().color = new Color(0.5f, 0.5f, 0.5f);
			}
		}

		StartCoroutine(SendAnser(index));
	}

	private IEnumerator SendAnser(int index) {
		yield return new WaitForSeconds(2f);
        // The second argument is always 0 here.
        JsonSlot_Explore.TopicAnswer(meetNPCID, 0, topicTmpList[index].QuestionsType);
	}
	
	public void SetSubPressure(int iChangePressure){
		changePressure = iChangePressure;
	}
	
	public void ShowRewardPoint(int iPoint) {
		addPointLabel.text = "+"+iPoint;
		// Example: a stored change of -5 and a total pressure of 30 reads "-5 = 30".
		subPressureLabel.text = changePressure+" = "+SWDApplication.instance.roleSystem.GetTotalAbility(ENUM_AbilityType.ENUM_AbilityType_Pressure);
		// The whole parent row is hidden when the pressure did not change.
		if (changePressure == 0) {
			subPressureLabel.gameObject.transform.parent.gameObject.SetActive(false);
		}else {
			subPressureLabel.gameObject.transform.parent.gameObject.SetActive(true);
		}
		meetLabels.SetActive(true);
		
		StartCoroutine(CloseMeetArtistUI());
		
		// Refreshes the bar and label because answering may have changed favorability.
		SetFavorabilityValue(this.meetNPCID);
		Debug.LogWarning("Show Reward Point : "+iPoint);
	}
	
	private IEnumerator CloseMeetArtistUI() {
		yield return new WaitForSeconds(2f);

		if (m_Options != null) {
			m_Options.SetActive(false);
		}

		if (m_DialogBoxGO != null) {
			m_DialogBoxGO.SetActive(false);
		}

		if (meetLabels != null) {
			meetLabels.SetActive(false);
		}

		if (m_FavorabilityBar != null) {
			m_FavorabilityBar.SetActive(false);
		}

		// The portrait fades out while the coroutine waits half a second, then the object destroys
		// itself, which ends the meeting.
		UIFade.FadeOutFadeIn(npcPortrait.gameObject, null, null, null, 0f);

		yield return new WaitForSeconds(0.5f);
		Destroy(this.gameObject);
	}

	public void OnClickBG() {
		// The options appear only after the subtitle finishes fading out.
		UIFade.FadeOutFadeIn(m_BlackSubtitleGO, null, OnSubtitleFadeOut, null, 0f);
	}

	private void OnSubtitleFadeOut(object obj) {
		if (m_Options != null) {
			m_Options.SetActive(true);
		}
		
		if (m_DialogBoxGO != null) {
			m_DialogBoxGO.SetActive(true);
		}

		if (m_FavorabilityBar != null) {
			m_FavorabilityBar.SetActive(true);
		}

		// At most four labels are filled, matching the four click handlers; with six buttons, only
		// the first four change.
		int tMaxIndex = Mathf.Min(optionButtons.Length, 4); ;
		for (int i=0; i<tMaxIndex; i++) {
			UILabel  tLabel = optionButtons[i].GetComponentInChildren<UILabel>();
			if (tLabel != null) {
				tLabel.text = "[464646]" + topicTmpList[i].Subject;
			}
		}
	}
}
