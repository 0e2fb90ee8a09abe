/*
 * Click handler for achievement buttons, where the inspector-set type picks the action. It can
 * open the achievement UI, or ask the achieve system to watch for a rate-view refresh and then
 * claim the type-0 rank reward. It can also store the current achievement notify count under the
 * achievement pref key before removing the UI. OnClickMashReturn runs the same action.
 */
using UnityEngine;

public class Achieve_ButtonEvent : MonoBehaviour
{
    
    public enum AchieveButtonType
    {
        AchieveButtonType_None,
        AchieveButtonType_OpenUI,
        AchieveButtonType_ReceiveReward,
        AChieveButtonType_CloseUI,
    }
    
    public AchieveButtonType type;
    public GameObject target;
    
    
    // Update is called once per frame
    void Update()
    {
    
    }
    
    private void OnClick()
    {
        switch (type)
        {
        case AchieveButtonType.AchieveButtonType_None:
            break;
        case AchieveButtonType.AchieveButtonType_OpenUI:
            JsonSlot_Achievement.OpenAchievement();
            break;
        case AchieveButtonType.AchieveButtonType_ReceiveReward:
            SWDApplication.instance.achieveSystem.StartDetectUpdateRateView();
            JsonSlot_Achievement.AchievementReward(ENUM_AchievementType.ENUM_AchievementType_0);
            break;
        case AchieveButtonType.AChieveButtonType_CloseUI:
            // Saving the notify count here is what lets Achieve_DetectCount later find the saved
            // value equal to the current count and keep its badge tween off.
            SWDApplication.instance.gsScript.SaveUserPrefInt(AchieveSystem.achievePrefKey, 
                                                             SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iAchievementNotifyCount);
            SWDApplication.instance.achieveSystem.RemoveAchieveUI();
            break;
        }
    }
    
    public void OnClickMashReturn()
    {
        OnClick();
    }
}
