/*
 * Shows the player's rank from the type-0 achievement, where iValue is the total score and iDBFID
 * is the current rank ID from 1 to 5, mapped to the sprites D to S. It runs on enable and after
 * claims. Each rank whose template Condition is reached lights its rank sprite, and the current
 * rank sprite and the four reward slots are set for the current rank's reward. The accept button's
 * collider is enabled only when the rank reward can be claimed, and the score marker slides along
 * the progress bar.
 */
using UnityEngine;

public class Achieve_RateResult : MonoBehaviour
{
    
    private int ACHIEVE_RATE_MAX = 5;
    
    private string[] rateSpriteName = { "Level_D", "Level_C", "Level_B", "Level_A", "Level_S" };
    
    public UISprite[] rateSprites;
    public UISprite currentRate;

    public GameObject acceptButton;
    
    public UISprite[] rateRewardIcons;
    public UILabel[] rateRewardNames;
    
    public UIProgressBar totalAchieve;
    public GameObject totalAchieveScore;
    
    void OnEnable()
    {
        SetRateView();
    }

    public void SetRateView()
    {
        // set integration progress
        S_AchievementData sData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sAchievementData[ENUM_AchievementType.ENUM_AchievementType_0];

        int achievementValue = sData.iValue;

        // set character rate
        for (int i = 1; i <= ACHIEVE_RATE_MAX; i++)
        {
            S_Achievement_Tmp DBData = GameDataDB.AchievementDB.GetData(i);

            if (DBData == null)
            {
                continue;
            }

            if (achievementValue >= DBData.Condition)
            {

                if (rateSprites.Length >= i)
                {
                    rateSprites[i - 1].spriteName = rateSpriteName[i - 1];
                }
            }

        }


        // iDBFID is used directly as a 1-based index, so for example 3 selects "Level_B".
        currentRate.spriteName = rateSpriteName[sData.iDBFID - 1];


        // set achieve reward    
        UISprite[] sprites = new UISprite[4] { rateRewardIcons[0], rateRewardIcons[1], rateRewardIcons[2], rateRewardIcons[3] };
        UILabel[] labels = new UILabel[4] { rateRewardNames[0], rateRewardNames[1], rateRewardNames[2], rateRewardNames[3] };

        SWDApplication.instance.achieveSystem.GetRewardTexture(GameDataDB.AchievementDB.GetData(sData.iDBFID).RewardGUID,
                                                               sprites, labels);


        if (sData.emState == ENUM_AchievementState.ENUM_AchievementState_Accomplish)
        {
            acceptButton.GetComponent<BoxCollider>().enabled = true;      
        }
        else
        {
            acceptButton.GetComponent<BoxCollider>().enabled = false;
        }


        float finalRatePercent = 0.0f;
        finalRatePercent = GetRankBarPercent(sData.iValue);
        totalAchieve.value = finalRatePercent;
        UILabel achieveScore = totalAchieveScore.GetComponentInChildren<UILabel>();
        if (achieveScore != null)
        {
            achieveScore.text = achievementValue.ToString();
        }


        float x_position = totalAchieve.gameObject.transform.localPosition.x;
        // The marker's x is the bar's x plus the filled width, for example bar x -400, width 600
        // and 0.5 fill give -100; any result below -310 is held at -310.
        float target_position = x_position + totalAchieve.backgroundWidget.width * finalRatePercent;
        if (target_position < -310)
        {
            target_position = -310;
        }
        totalAchieveScore.transform.localPosition = new Vector3(target_position, totalAchieveScore.transform.localPosition.y);

        SWDApplication.UniDebug("Set Rate ID : " + sData.iDBFID + " : Value : " + sData.iValue);
    }

    /// <summary>
    /// Finds the first rank whose Condition is not reached and places the value between stored
    /// fractions; percent[tempChoseRank] can reach index 5, so the table has six entries.
    /// </summary>
    private float GetRankBarPercent(int iValue)
    {
        float[] percent = new float[6] { 0.125f, 0.315f, 0.505f, 0.705f, 0.895f, 1.0f };
        float barPercent = 0.0f;
        int tempChoseRank = 0;
        // D
        for (int i = 1; i <= ACHIEVE_RATE_MAX; i++)
        {
            S_Achievement_Tmp DBData = GameDataDB.AchievementDB.GetData(i);

            if (DBData != null)
            {
                // Each reached rank i raises the base fraction to percent[i - 1], and the first
                // unreached rank stops the loop.
                if (iValue >= DBData.Condition)
                {
                    barPercent = percent[i - 1];
                }
                else
                {
                    tempChoseRank = i;
                    break;
                }
            }
        }

        if (barPercent >= 1.0f)
        {
            return 1.0f;
        }

        S_Achievement_Tmp sUpData = GameDataDB.AchievementDB.GetData(tempChoseRank);

        if (sUpData != null)
        {
            // Below rank 1 the fill scales linearly up to 0.125, for example a value of 40 with a
            // condition of 100 gives 0.05.
            if (tempChoseRank - 1 <= 0)
            {
                float temp_percent = (float)iValue / (float)sUpData.Condition;
                float temp_value = percent[tempChoseRank - 1] * temp_percent;
                return temp_value;
            }
            else
            {
                S_Achievement_Tmp sDownData = GameDataDB.AchievementDB.GetData(tempChoseRank - 1);
                if (sDownData != null && tempChoseRank > 0)
                {
                    // Example for rank 3 not yet reached, with conditions 200 and 400 and a value
                    // of 300: the rank fraction is 0.5, so the base 0.315 gains (0.705 − 0.505) ×
                    // 0.5, giving 0.415.
                    float rankPercent = ((float)iValue - (float)sDownData.Condition) / ((float)sUpData.Condition - (float)sDownData.Condition);

                    float tempPercent = (percent[tempChoseRank] - percent[tempChoseRank - 1]) * rankPercent;

                    barPercent += tempPercent;

                    return barPercent;
                }
            }

        }

        return barPercent;
    }

}
