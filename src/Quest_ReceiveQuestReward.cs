/*
 * Claim button for a finished quest's reward: a click sends a delete-stage request for questGUID,
 * and Update waits for JsonSlot_Quest to flag the reply before closing the panel and starting any
 * finishing dialogue. SetQuestGUID runs first so questTmp is loaded.
 */
using UnityEngine;
using System.Collections;

public class Quest_ReceiveQuestReward : MonoBehaviour
{
	public int questGUID;
	public GameObject returnButton;
	
	private S_Quest_Tmp questTmp;
	
	void Update()
	{
		if(JsonSlot_Quest.IsReceiveQuestResult)
		{
			// The flag is cleared first so each reply is handled once, even when no template is
			// loaded.
			JsonSlot_Quest.IsReceiveQuestResult = false;
			
			if(questTmp == null)
			{
				return;
			}
			
			UI_ReturnButtonEvent btnEvent = returnButton.GetComponent<UI_ReturnButtonEvent>();
			if(btnEvent != null)
			{
				// On the leisure map the dialogue is played from the main map instead: the quest
				// ID is stored, Star_Main is loaded and the panel hidden without the usual
				// return-button action. Custom and server-event quests never start a dialogue
				// here.
				if(questTmp.FinishedDialogueID > 0 && Application.loadedLevelName.Equals("Star_LeisureMap") &&
				   questTmp.QuestComplete != ENUM_QuestCompleteType.ENUM_QuestCompleteType_Custom && questTmp.QuestComplete != ENUM_QuestCompleteType.ENUM_QuestCompleteType_ServerEvent)
				{
					// go to main map and start dialogue
					SWDApplication.instance.dialogueSystem.isQuestDialogue = true;
					SWDApplication.instance.tempDataSystem.questIDTmp = questGUID;
					SWDApplication.instance.LoadLevelWithDelay("Star_Main");
			
					btnEvent.parentObject.SetActive(false);
					return;
				}
				
				btnEvent.ActiveOnClick();
				
				if(questTmp.FinishedDialogueID > 0 &&
				   questTmp.QuestComplete != ENUM_QuestCompleteType.ENUM_QuestCompleteType_Custom && questTmp.QuestComplete != ENUM_QuestCompleteType.ENUM_QuestCompleteType_ServerEvent )
				{
					SWDApplication.instance.dialogueSystem.isQuestDialogue = true;
					SWDApplication.instance.dialogueSystem.StartDialogueWithDelay(GameDataDB.QuestDB.GetData(questGUID).FinishedDialogueID);
				}
			}
		}
	}
	
	IEnumerator DelayWithLoadLevel()
	{
		yield return new WaitForSeconds(1.0f);
	}
	
	void OnClick()
	{
		JsonSlot_Quest.SetQuest(questGUID, ENUM_SetQuestStage.ENUM_SetQuestStage_Delete);	
	}
	
	/// <summary>
	/// Called by Quest_QuestContent while its quest is accomplished; caches the template that
	/// Update checks.
	/// </summary>
	public void SetQuestGUID( int guid )
	{
		questGUID = guid;
		questTmp = GameDataDB.QuestDB.GetData(questGUID);
	}
}
