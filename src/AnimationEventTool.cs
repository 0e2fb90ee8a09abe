/*
 * Passes an animation event on to the current stage setting's OpenAnnounceUI, and does nothing
 * when no stage setting is set.
 */
using UnityEngine;

public class AnimationEventTool : MonoBehaviour {

	public void OpenAnnounceUI()
	{
		if(SWDApplication.instance.tempDataSystem.currentStageStting!= null)
		{
			SWDApplication.instance.tempDataSystem.currentStageStting.OpenAnnounceUI();
		}
	}
}
