/*
 * Shows or hides the love-date button based on role level, favorability and the current date
 * state, checking once on enable and then periodically in Update. The button is hidden when the
 * level is below the defined threshold or no love-date NPC has positive favorability. It is also
 * hidden when the date is finished, missed, or under way with no time remaining.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoveDate_DateDetect : MonoBehaviour 
{
    public GameObject loveDateButton;
    ENUM_DateStateType stateTmp;
    int levelTmp;

    float detectCount = 0;

    void OnEnable()
    {
        DetectState();
    }

	// Update is called once per frame
	void Update () 
    {
        // Adds 1/60 per frame instead of elapsed time, so a recheck happens every 30 frames, which
        // is half a second only at 60 frames per second.
        detectCount += 1.0f / 60.0f;
        if (detectCount >= 0.5f)
        {
            DetectState();
            detectCount  = 0;
        }
	}

    void DetectState()
    {
        levelTmp = SWDApplication.instance.roleSystem.GetRole_Level();
        if ( levelTmp < SentenceManager.GetDefineValueInt(1401))
        {
            loveDateButton.SetActive(false);
            return;
        }

		{
			// Counts NPCs whose favorability record exists and is above zero; a single such NPC is
			// enough to keep the button eligible.
			int num = 0;
			SortedDictionary<string, S_NpcLoveDate_Tmp> Npcdatatemp = GameDataDB.NpcLoveDateDB.GetDataDictionary();

			foreach ( KeyValuePair<string, S_NpcLoveDate_Tmp> it in Npcdatatemp )
			{
				S_FavorabilityData data = SWDApplication.instance.roleSystem.GetFavorabilityData(it.Value.GUID);
                if(data != null)
                {
                    if(data.iValue > 0)
                        num++;
                }            
            }

			if (num <= 0)
			{
				loveDateButton.SetActive(false);
				return;
			}
		}

        stateTmp = SWDApplication.instance.loveDateSystem.m_DateData.emState;
        if (stateTmp == ENUM_DateStateType.ENUM_DateStateType_Finish || stateTmp == ENUM_DateStateType.ENUM_DateStateType_Miss 
            || (stateTmp == ENUM_DateStateType.ENUM_DateStateType_Go && SWDApplication.instance.loveDateSystem.GetDateRemainTime() <= 0))
        {
            loveDateButton.SetActive(false);            
        }
        else
        {
            loveDateButton.SetActive(true);
        }
    }
}
