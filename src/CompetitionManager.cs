/*
 * Controls the competition news screens. The two Setup methods show either the finalist newspaper
 * or the award panel, and pass the list GUIDs and per-award results to the matching view.
 * RotateNewsPanel then grows and spins the chosen panel in Update until it reaches full scale, and
 * reveals otherPanel. StartDialogueAfterNews uses the stored results: with no player win it sets
 * the recent event's flag if not yet set; otherwise it starts the dialogue after the event's own
 * and hides the registered objects. A Setup method must run first so that awardGets is assigned.
 */
using UnityEngine;
using JsonSlot_Package;

public class CompetitionManager : MonoBehaviour {
    public float rotatePeriod = 2.0f;
    public float rotateRange = 30.0f;
    public Vector3 startScale = new Vector3(0.1f,0.1f,0.1f);
    Vector3 endScale = new Vector3(1f,1f,1f);
    bool startRotate = false;
    float additive;
    GameObject rotateObject;
    public GameObject newsPanel;
    public GameObject getAwardPanel;
    public GameObject otherPanel;
    public CompetitionSetFinalistView finalistSetting;
    public CompetitionSetFinalistView awardSetting;
    int[] awardGets;
    GameObject[] shouldHideObjects;
    Transform rotateTransform;
    // Use this for initialization

    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (startRotate)
        {
            // Scale grows by additive each frame, so the duration depends on frame rate. At 60
            // fps, 0.016666668/2 = 0.00833 per frame takes about 108 frames, or 1.8 s, from 0.1 to
            // 1.
            Vector3 scaleVector = rotateTransform.localScale;
            rotateTransform.localScale = new Vector3(scaleVector.x + additive, scaleVector.y + additive, scaleVector.z + additive);
            // Each frame rotates around the z axis by rotateRange degrees plus the quaternion's
            // current z component.
            rotateTransform.Rotate(0.0f, 0.0f, rotateTransform.localRotation.z + rotateRange);
            // Only x is checked. Once it reaches 1, scale and rotation snap to their final values
            // and the animation stops.
            if (rotateTransform.localScale.x >= 1f)
            {
                rotateTransform.localScale = endScale;
                rotateTransform.localRotation = new Quaternion();
                otherPanel.SetActive(true);
                startRotate = false;
            }
        }
    }
    public void RotateNewsPanel(int type)
    {
        // Type 0 selects the news panel and 1 the award panel; any other value keeps the previous
        // rotateObject.
        if (type == 0)
        {
            rotateObject = newsPanel;
        }
        else if (type == 1)
        {
            rotateObject = getAwardPanel;
        }
        rotateTransform = rotateObject.transform;
        rotateTransform.localScale = startScale;
        // 0.016666668 is one 60 fps frame in seconds, so at that rate the scale rises by 1 unit
        // per rotatePeriod seconds.
        additive = 0.016666668f/rotatePeriod;
        startRotate = true;
    }

    public void SetShouldHideObjects(GameObject[] hideObjects)
    {
        shouldHideObjects = hideObjects;
    }

    public void SetupCompition_Finalist(int[] DBFIDs, int[] AwardGet)
    {
        awardGets = AwardGet;
        newsPanel.SetActive(true);
        getAwardPanel.SetActive(false);
        finalistSetting.SetFinalistView(DBFIDs,awardGets);
    }

    public void SetupCompition_Award(int[] DBFIDs, int[] AwardGet)
    {
        awardGets = AwardGet;
        newsPanel.SetActive(false);
        getAwardPanel.SetActive(true);
        awardSetting.SetAwardView(DBFIDs,awardGets);
    }

    public void StartDialogueAfterNews()
    {
        bool isGetAward = false;
        // Any entry equal to 1 counts as a player win.
        for (int i = 0; i < awardGets.Length; i++)
        {
            if (awardGets[i] == 1)
            {
                isGetAward = true;
            }
        }
        if (!isGetAward)
        {
            int eventID = SWDApplication.instance.eventSystem.GetRecentEventID();
            S_Event_Tmp tmpEvent = GameDataDB.EventDB.GetData(eventID);
            if (tmpEvent != null)
            {
                // The flag is triggered only while the event's EventFlag_Set flag is still false,
                // so repeated calls do not trigger it again.
                if (SWDApplication.instance.roleSystem.GetRole_EventFlag(tmpEvent.EventFlag_Set) == false)
                {
                    JsonSlot_Event.TriggerEventFlag(eventID, 0);
                }
            }
            return;
        }
        S_Event_Tmp tmp = GameDataDB.EventDB.GetData(SWDApplication.instance.eventSystem.GetRecentEventID());
        if (tmp == null)
        {
            return;
        }
        // The record one past the event's DialogueGUID must exist; the dialogue then starts at
        // that record's GUID minus one.
        S_Dialogue_Tmp dial = SWDApplication.instance.dialogueSystem.GetDialogueTmp(tmp.DialogueGUID + 1);
        if (dial == null)
        {
            return;
        }
        SWDApplication.instance.dialogueSystem.triggerType = DialogueSystem.TriggerType.TriggerType_Event;
        SWDApplication.instance.dialogueSystem.StartDialogue(dial.GetGUID() - 1);
        // shouldHideObjects must be set through SetShouldHideObjects before this point.
        if (shouldHideObjects.Length > 0)
        {
            for (int i = 0; i < shouldHideObjects.Length; i++)
            {
                shouldHideObjects[i].SetActive(false);
            }
        }
    }
}
