/*
 * Fills a cloned list with one row per entry of a leaderboard type. For each entry in the role
 * system's list it clones rankItem under rankGrid. It then passes the role ID, rank, name, value
 * text and level text to the row's Leaderboard_ItemDetail. Leaderboard_Manager calls SetupRankList
 * once on each new clone; a missing list is logged and leaves the grid untouched.
 */
using UnityEngine;

public class Leaderboard_SetupRankList : MonoBehaviour {

    public GameObject rankItem;
    public GameObject rankGrid;

	// Use this for initialization
	void Start () 
    {	
	}
	
    public void SetupRankList(ENUM_LeaderboardType type)
    {
        S_LeaderboardList leaderboardList = SWDApplication.instance.roleSystem.GetLeaderboardList(type);

        if (leaderboardList == null)
        {
            SWDApplication.UniDebug("LeaderboardList Null");
            return;
        }

        // Rows are added in the list's order, and the grid is turned on only after all of them are
        // added.
        for (int i = 0; i < leaderboardList.sLeaderboardData.Count; i++)
        {
            S_LeaderboardData data = leaderboardList.sLeaderboardData[i];
            GameObject newItem = Instantiate(rankItem) as GameObject;
            newItem.transform.parent = rankGrid.transform;
            // Parenting can change the local scale, so it is set back to 1 afterwards to keep
            // every row at template size.
            newItem.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);          
            
            Leaderboard_ItemDetail detail = newItem.GetComponent<Leaderboard_ItemDetail>();
            if (detail != null)
            {
                string description = string.Empty;

                switch (type)
                {
                     case ENUM_LeaderboardType.ENUM_LeaderboardType_0:
                        description = SentenceManager.GetSystemSentence(17001) + data.iValue.ToString();
                        break;

                    case ENUM_LeaderboardType.ENUM_LeaderboardType_1:
                        description = SentenceManager.GetSystemSentence(17002) + data.iValue.ToString();
                        break;

                    case ENUM_LeaderboardType.ENUM_LeaderboardType_2:
                        description = SentenceManager.GetSystemSentence(17003) + data.iValue.ToString();
                        break;

                    case ENUM_LeaderboardType.ENUM_LeaderboardType_3:
                        description = SentenceManager.GetSystemSentence(17004) + data.iValue.ToString();
                        break;

                    case ENUM_LeaderboardType.ENUM_LeaderboardType_4:
                        description = SentenceManager.GetSystemSentence(17005) + data.iValue.ToString();
                        break;

                    case ENUM_LeaderboardType.ENUM_LeaderboardType_5:
                        description = SentenceManager.GetSystemSentence(17006) + data.iValue.ToString();
                        break;

                    case ENUM_LeaderboardType.ENUM_LeaderboardType_6:
                        description = SentenceManager.GetSystemSentence(17007) + data.iValue.ToString();
                        break;

                    case ENUM_LeaderboardType.ENUM_LeaderboardType_7:
                        description = SentenceManager.GetSystemSentence(17008) + data.iValue.ToString();
                        break;

                    case ENUM_LeaderboardType.ENUM_LeaderboardType_8:
                        // A battle value packs two numbers: iValue / 1000 is the BattleDB ID and
                        // iValue % 1000 the rank, e.g. 12034 gives battle 12 and rank 34.
                        description = string.Format(SentenceManager.GetSystemSentence(17009), GameDataDB.BattleDB.GetData(data.iValue / 1000).Name, (data.iValue % 1000).ToString());
                        break;
                    case ENUM_LeaderboardType.ENUM_LeaderboardType_9:
                        // Masters puts the value into a format sentence rather than appending it.
                        description = string.Format(SentenceManager.GetSystemSentence(17071), data.iValue);
                        break;
                    case ENUM_LeaderboardType.ENUM_LeaderboardType_10:
                        description = SentenceManager.GetSystemSentence(17014) + data.iValue.ToString();
                        break;
                }

                // Unlike the player's own row, the name and level come from the entry itself.
                string[] details = {data.strRoleName, 
                                    description, 
                                    SentenceManager.GetSystemSentence(152) + data.iLevel.ToString() };

                detail.SetRankItemDetail(data.iRoleID, data.iRank, details);
            }         
                                  
            newItem.SetActive(true);
        }

        rankGrid.SetActive(true);
    }
}
