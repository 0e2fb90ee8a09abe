/*
 * Shows two notification badges, one for the achievement notify count and one for pending friend
 * applications. On enable, each badge is shown when its count is above zero, and its scale tween
 * runs only when the count differs from the value saved in user prefs. While both badges are
 * shown, Update alternates them. Update also keeps the achievement label in step with the live
 * count and hides it when the count reaches zero.
 */
using UnityEngine;

public class Achieve_DetectCount : MonoBehaviour
{

    public UILabel achieveCount;
    
    public UILabel friendCount;
    
    private bool achieveOn;
    
    private bool friendOn;
    
    private float timer;
    private float showHideTime = 1.0f;
    
    private bool switchOn;
    
    private int currentAchieveCount;
    
    private GameObject achieveCountObj;
    private GameObject friendCountObj;
    
    /// <summary>
    /// Caches the badge GameObjects from the label references; a label left unassigned leaves its
    /// object null.
    /// </summary>
    void Awake()
    {
        if (achieveCount != null)
        {
            achieveCountObj = achieveCount.gameObject;
        }
        
        if (friendCount != null)
        {
            friendCountObj = friendCount.gameObject;
        }
    }
    
    void OnEnable()
    {
        DetectAchieveCount();
    }
    
    // Update is called once per frame
    void Update()
    {
        if (achieveOn && friendOn)
        {
            // Adds a fixed 1/60 per frame instead of deltaTime, so the one-second interval is 60
            // frames, which takes two seconds at 30 fps.
            timer += 0.01666667f;
            if (timer >= showHideTime)
            {
                SwitchAlertEnable();
                timer = 0;
            }
        }
        
        // Only refreshes while the achievement badge is active, so during the alternation phase
        // when it is hidden, a changed count is picked up on a later frame.
        if (achieveCountObj.activeSelf && 
            SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iAchievementNotifyCount != currentAchieveCount)
        {
            currentAchieveCount = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iAchievementNotifyCount;
            achieveCount.text = currentAchieveCount.ToString();
            
            if (currentAchieveCount == 0)
            {
                achieveCountObj.SetActive(false);   
            }
        }
    }
    
    /// <summary>
    /// switchOn starts false, so the first switch hides the achievement badge and shows the friend
    /// badge, and then each call swaps them back.
    /// </summary>
    private void SwitchAlertEnable()
    {
        if (switchOn)
        {
            achieveCountObj.SetActive(true);
            friendCountObj.SetActive(false);
            switchOn = false;
        }
        else
        {
            achieveCountObj.SetActive(false);
            friendCountObj.SetActive(true);
            switchOn = true;
        }
    }
    
    private void DetectAchieveCount()
    {
        if (achieveCountObj != null)
        {
            if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iAchievementNotifyCount > 0)
            {
                currentAchieveCount = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iAchievementNotifyCount;
                achieveCount.text = currentAchieveCount.ToString();
                // Scale is set back to 1 before the badge is shown, so it starts at normal size
                // whatever an earlier tween left behind.
                achieveCountObj.transform.localScale = new Vector3(1, 1, 1);
                achieveCountObj.SetActive(true);    
            
                TweenScale ts = achieveCountObj.GetComponentInChildren<TweenScale>();
                if (ts != null)
                {
                    // The tween runs only when the live count differs from the count saved on
                    // closing the achievement UI.
                    if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iAchievementNotifyCount !=
                      SWDApplication.instance.gsScript.LoadUserPrefInt(AchieveSystem.achievePrefKey))
                    {
                        ts.enabled = true;
                    }
                    else
                    {
                        ts.enabled = false;
                    }
                }
                achieveOn = true;
            }
            else
            {
                achieveCountObj.SetActive(false);
                achieveOn = false;
            }
        }
        
        if (friendCount != null && friendCountObj != null)
        {
            int friendNum = SWDApplication.instance.roleSystem.m_PlayerRoleData.sApplyData.Count;
            // The displayed friend number is capped at GetRole_ApplyCount, for example 12
            // applications with a cap of 10 shows 10.
            if (friendNum > SWDApplication.instance.roleSystem.GetRole_ApplyCount())
            {
                friendNum = SWDApplication.instance.roleSystem.GetRole_ApplyCount();
            }
            
            if (friendNum > 0) 
            {
                friendCount.text = friendNum.ToString();
                friendCountObj.transform.localScale = new Vector3(1, 1, 1);
                friendCountObj.SetActive(true);
                
                TweenScale ts = friendCountObj.GetComponentInChildren<TweenScale>();
                if (ts != null)
                {
                    if (friendNum !=
                        SWDApplication.instance.gsScript.LoadUserPrefInt(AchieveSystem.friendPrefKey))
                    {
                        ts.enabled = true;
                    }
                    else
                    {
                        ts.enabled = false;
                    }
                }
                
                friendOn = true;
            }
            else
            {
                friendCountObj.SetActive(false);
                friendOn = false;
            }
        }   
    }
    
}
