/*
 * A click handler that, depending on awardEvent, asks the awards system to add the award cup page
 * or to remove it.
 */
using UnityEngine;

public class CompetitionOpenAwardPage : MonoBehaviour {
    public enum AwardPageEvent
    {
        OpenAwardPage,
        CloseAwardPage,
    }
    /// <summary>
    /// Chosen in the inspector, so each button instance performs one of the two actions.
    /// </summary>
    public AwardPageEvent awardEvent;
	// Use this for initialization
	void Start () {
        
    }
    
	void OnClick()
    {
        switch (awardEvent)
        {
            case AwardPageEvent.OpenAwardPage:
                SWDApplication.instance.awardsSystem.AddAwardCupPage(true);
                break;
            case AwardPageEvent.CloseAwardPage:
                SWDApplication.instance.awardsSystem.RemoveAwardCupPage();
                break;
            default:
                break;
        }
    }
}
