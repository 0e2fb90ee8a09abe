/*
 * Turns groups of main-scene objects on or off for the dialogue system, and Start registers the
 * instance with it. OpenUI is static and only records a request. The next Update of an instance
 * activates the uiObjects entry at that UIType's value and clears the request. For this to work,
 * uiObjects must follow the enum order from UI_ArtsState = 0.
 */
using UnityEngine;

public class Dialogue_SwitchEnableObject : MonoBehaviour 
{
    
    public enum UIType {
        UI_None = -1,
        UI_ArtsState,
        UI_Wardrobe,
        UI_Work,
        UI_Strengthen,
        UI_Option,
        UI_Salon,
        UI_Quest,
        UI_DailyLog,
        UI_Incident,
        UI_NewsForIncident,
        UI_Reward,
        UI_Room,
        UI_Fans,

    }

    public GameObject[] switchObjects;
    public GameObject[] uiObjects;

    /// <summary>
    /// Static so OpenUI works without an instance; UI_None with openUI false means nothing is
    /// pending.
    /// </summary>
    static UIType uiOpenType = UIType.UI_None;
    static bool openUI = false;

	private void Start () 
    {
        SWDApplication.instance.dialogueSystem.InitialDialogueSwitchObject(this);
	}
	
	// Update is called once per frame
	private void Update () 
    {
        if (openUI)
        {
            // A null slot skips activation, but the request is still cleared.
            if (uiObjects[((int)uiOpenType)] != null)
            {   
                uiObjects[((int)uiOpenType)].SetActive(true);
            }
            uiOpenType = UIType.UI_None;
            openUI = false;
        }
	}

    public static void OpenUI(UIType openType)
    {
        uiOpenType = openType;
        openUI = true;
    }

    public void OpenOrCloseMainSceneFunctionUI(UIType uiType, bool openOrClose)
    {
        if (uiObjects[((int)uiType)] != null)
        {
            uiObjects[((int)uiType)].SetActive(openOrClose);
        }
    }

    public void OpenOrCloseMainSceneMainButtons(bool openOrClose)
    {
        // While a guide or CG memories is active, the main buttons keep their current state.
        if (SWDApplication.instance.dialogueSystem.isInGuide)
            return;


        if (SWDApplication.instance.dialogueSystem.isInCGMemories)
            return;
        
		for (int i = 0; i < switchObjects.Length; i++) 
		{
			switchObjects[i].SetActive(openOrClose);
		}
    }
}
