/*
 * Fills one achievement row and handles claiming its reward. SetAchieveDetail keeps a copy of the
 * data, looks up the template by iDBFID, and fills the title, description, progress and icons, and
 * it returns 1 when the row can be claimed. A click claims only from the Accomplish state, marks
 * the row as waiting, and sends the request. Update waits for the static
 * JsonSlot_Achievement.ReceiveRewardSuccess flag, re-reads the player's data for this type,
 * redraws the row and the rate view, and clears the flag. That flag is shared with
 * Achieve_Manager, so the first waiting listener to run in a frame consumes it.
 */
using System;
using UnityEngine;

public class Achieve_ItemDetail : MonoBehaviour
{
    public UIProgressBar conditionProgress;
    public UILabel conditionCurrent;
    public UILabel conditionMax;
    
    public UILabel achieveTitle;
    public UILabel achieveScore;
    public UILabel achieveDescription;
    public UILabel specialCondition;
    
    public UILabel rewardDescription;
    public UISprite rewardIcon;
    
    public UISprite successIcon;
    public UISprite receiveReward;
    
    public Achieve_RateResult rateView;
    
    private S_AchievementData m_achieveData;
    
    /// <summary>
    /// Lets only the row that sent the claim react to the shared success flag.
    /// </summary>
    private bool activeReceiveReward = false;
    
    // Update is called once per frame
    void Update ()
    {
        if (JsonSlot_Achievement.ReceiveRewardSuccess && activeReceiveReward)
        {
            // Looks the type up again in the player's dictionary, so the row shows the state after
            // the claim rather than its stored copy.
            S_AchievementData achieveData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sAchievementData[m_achieveData.emType];
            SWDApplication.UniWarningDebug(m_achieveData.emType);
            SWDApplication.UniWarningDebug(achieveData.emType + " : " + achieveData.emState + " : " + 
                                           achieveData.iDBFID + " : " + achieveData.iValue);
            SetAchieveDetail(achieveData);
            SWDApplication.UniWarningDebug("獎勵領取成功");
            
            JsonSlot_Achievement.ReceiveRewardSuccess = false;
            
            activeReceiveReward = false;
            rateView.SetRateView();
        }
    }
    
    private void OnClick()
    {
        ReceiveAchieveReward();
    }
    
    public int SetAchieveDetail(S_AchievementData achieveData)
    {
        // Keeps this row's own copy of the four fields, which ReceiveAchieveReward later reads for
        // the state and type.
        m_achieveData = new S_AchievementData();
        m_achieveData.emType = achieveData.emType;
        m_achieveData.emState = achieveData.emState;
        m_achieveData.iDBFID = achieveData.iDBFID;
        m_achieveData.iValue = achieveData.iValue;
        
        S_Achievement_Tmp DBData = GameDataDB.AchievementDB.GetData(m_achieveData.iDBFID);
        
        if (DBData != null)
        {
            int receivedAchieveReward = 0;
            
            achieveTitle.text = DBData.Name;
            achieveDescription.text = DBData.Note;

            if (m_achieveData.emType == ENUM_AchievementType.ENUM_AchievementType_300)
            {
                // For type 300 the progress bar's parent is hidden and the value is shown in the
                // special-condition sentence instead.
                conditionProgress.gameObject.transform.parent.gameObject.SetActive(false);
                specialCondition.text = string.Format(SentenceManager.GetSystemSentence(13005), m_achieveData.iValue.ToString());
            }
            else
            {
                conditionMax.text = DBData.Condition.ToString();
                conditionCurrent.text = m_achieveData.iValue.ToString();
                
                // Progress is value over condition as a float, for example 3 of 10 gives a 0.3 bar
                // fill.
                float c = (float)(m_achieveData.iValue) / (float)(DBData.Condition);
                
                conditionProgress.value = c;    
            }
            

            // Received shows the "Icon_Top" sprite, Accomplish shows the claim sprite, and every
            // other state hides both.
            if (m_achieveData.emState == ENUM_AchievementState.ENUM_AchievementState_Received)
            {      
                successIcon.spriteName = "Icon_Top";
                successIcon.enabled = true;
                receiveReward.enabled = false;
            }
            else if (m_achieveData.emState == ENUM_AchievementState.ENUM_AchievementState_Accomplish)
            {
                successIcon.enabled = false;
                receiveReward.enabled = true;
            }
            else
            {
                successIcon.enabled = false;
                receiveReward.enabled = false;
            }
            
            if (m_achieveData.emState == ENUM_AchievementState.ENUM_AchievementState_Accomplish)
            {
                receivedAchieveReward = 1;
            }
            
            achieveScore.text = DBData.RewardScore.ToString();
            
            S_Reward_Tmp sReward = GameDataDB.RewardDB.GetData(DBData.RewardGUID);
            
            if (sReward != null)
            {
                // GetRewardTexture takes arrays, so the single icon and label are wrapped in
                // one-element arrays; the fetched sReward only decides whether the call is made.
                UISprite[] sprites = new UISprite[1] { rewardIcon };
                UILabel[] descriptions = new UILabel[1] { rewardDescription };
                
                SWDApplication.instance.achieveSystem.GetRewardTexture(DBData.RewardGUID, sprites, descriptions);
            }
            
            SWDApplication.UniWarningDebug("設定成就內容:" + m_achieveData.iDBFID);
            
            return receivedAchieveReward;
        }
        
        // A missing template leaves every label and icon untouched and reports 0, as for a row
        // that cannot be claimed.
        return 0;
    }
    
    public void ReceiveAchieveReward()
    {
        // Any state other than Accomplish is logged and ignored, so clicks on in-progress or
        // already-received rows send nothing.
        if (m_achieveData.emState != ENUM_AchievementState.ENUM_AchievementState_Accomplish)
        {
            SWDApplication.UniWarningDebug(m_achieveData.emState);
            return;
        }
        
        SWDApplication.UniWarningDebug("Achieve Reward Type : " + m_achieveData.emType + " : ID : " + m_achieveData.iDBFID);
        activeReceiveReward = true;
        JsonSlot_Achievement.AchievementReward(m_achieveData.emType);
    }
}
