/*
 * Entry button for the dye system. A click fades out the activity entrance objects, opens the dye
 * system with this button passed in, and raises event flag 619 if the role does not have it yet.
 * ResetMainButton fades those objects back in; when there is no activity system, nothing is faded.
 */
using UnityEngine;

public class Dye_EntryButtom : MonoBehaviour {

    public void OnClickEntryButton()
    {
        GOSwitch(false);
        SWDApplication.instance.dyeSystem.OpenSystem(this);

        //設定事件完成
        if (!SWDApplication.instance.roleSystem.GetRole_EventFlag(619))
        {
            JsonSlot_Event.TriggerEventFlag(619,0);
        }
    }

    private void GOSwitch(bool active)
    {
        if (SWDApplication.instance.activitySystem != null)
        {
            if (active)
            {
                UIFade.FadeOutFadeIn(null, SWDApplication.instance.activitySystem.entranceButton.DisableGOs);
            }
            else
            {
                UIFade.FadeOutFadeIn(SWDApplication.instance.activitySystem.entranceButton.DisableGOs, null);
            }
        }
    }

    public void ResetMainButton()
    {
        GOSwitch(true);
    }
}
