/*
 * Fills the last-week reward panel from a LastWeekRewardData record. Initial first destroys boxes
 * left from an earlier call. It then clones the company box template once per reward entry whose
 * rank band contains the agency rank. Next it calls CompanyLayout, which compares last week's
 * score with a threshold to decide whether the reward can be claimed. Personal reward boxes are
 * cloned the same way only when the reward is claimable and the personal rank lies within 1 to
 * m_RankLimit. m_LockBtn is reset by Initial and set by GetReward, and while it is set, further
 * claim requests and the return to the lobby are blocked.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StarAgencyLastWeekReward : MonoBehaviour
{
    [SerializeField]
    private GameObject m_PersonalBoxSource;
    [SerializeField]
    private GameObject m_CompanyBoxSource;
    [SerializeField]
    private GameObject m_CloseButton;
    [SerializeField]
    private UISprite m_GetRewardButton;

    [SerializeField]
    private GameObject m_NoInRankObj;
    [SerializeField]
    private GameObject m_TitleCrown;
    [SerializeField]
    private UILabel m_NoRewardText;

    [SerializeField]
    private UILabel m_PresonalString;
    [SerializeField]
    private UILabel m_CompanyString;
    [SerializeField]
    private UILabel m_PersonalString;

    [SerializeField]
    private UISprite m_TopThreeSprite;
    [SerializeField]
    private GameObject m_Crown;
    [SerializeField]
    private string m_NumString;
    [SerializeField]
    private UILabel m_RewardNo;

    [SerializeField]
    private StarAgencyManager m_UIManage;

    [SerializeField]
    private Vector2 m_IconInterVal;

    [SerializeField]
    private BGSize[] m_BGSize;

    [SerializeField]
    private GameObject m_PersonalNotInRankTxt;
    [SerializeField]
    private Vector3[] m_PersonalTextPos;
    [SerializeField]
    private GameObject m_ComapanyInfoObj;
    [SerializeField]
    private GameObject m_PersonalInfoObj;

    [SerializeField]
    private UISprite m_Backgound;
    /// <summary>
    /// Set by GetReward and cleared only by Initial, so after one claim request both GetReward and
    /// CloseUIBackLobby do nothing until the panel is initialised again.
    /// </summary>
    private bool m_LockBtn = false;

    /// <summary>
    /// Number of blanks m_SpaceString builds for the company sentence.
    /// </summary>
    [SerializeField]
    private int m_SpaceCount = 8;
    /// <summary>
    /// A personal rank above this, or a rank of 0, counts as outside the ranking, so no personal
    /// rewards are built.
    /// </summary>
    [SerializeField]
    private int m_RankLimit = 200;
    /// <summary>
    /// Holds the clones made by Initial; Clear destroys them so that repeated Initial calls do not
    /// stack boxes on top of each other.
    /// </summary>
    List<StarAgencyLastWeekRewardBox> m_PersonalBoxs = new List<StarAgencyLastWeekRewardBox>();
    List<StarAgencyLastWeekRewardBox> m_CompanyBoxs = new List<StarAgencyLastWeekRewardBox>();

    /// <summary>
    /// Builds the string anew on each read by appending one blank per count, so 8 gives eight
    /// spaces and zero or a negative count gives an empty string.
    /// </summary>
    string m_SpaceString
    {
        get
        {
            string tem = string.Empty;
            for (int i = 0; i < m_SpaceCount; i++)
            {
                tem += " ";
            }

            return tem;
        }
    }

    /// <summary>
    /// Width (X) and height (Y) copied onto m_Backgound by SetBackgound.
    /// </summary>
    [Serializable]
    public struct BGSize
    {
        public int X;
        public int Y;
    }

    /// <summary>
    /// Returns false without building anything when the data is null, when define value 1705 is
    /// missing, or when the company reward list is null. Clear runs only after the null-data check.
    /// The method returns true even if no reward band matched.
    /// </summary>
    public bool Initial(StarAgencyManager.LastWeekRewardData iLastWeekData)
    {
        m_LockBtn = false;

        if (iLastWeekData == null)
        {
            return false;
        }

        // Old clones must go before new ones are added, since the lists are appended to below.
        Clear();
        m_NoRewardText.cachedGameObject.SetActive(false);
        // Only the presence of this entry is checked here; CompanyLayout reads the same entry
        // again and uses its value as the score threshold.
        S_DefineValueInt_Tmp getRankLastRank = GameDataDB.DefineValueIntDB.GetData(1705);
        if (getRankLastRank == null)
        {
            return false;
        }

        List<S_StarAgencyReward_Tmp> tCompanyRewardDB = null;
        List<S_StarAgencyReward_Tmp> tPersonalRewardDB = null;

        string tNo = string.Empty;

        tCompanyRewardDB = SWDApplication.instance.starAgencySystem.GetCompetitionReward(true);

        if (tCompanyRewardDB == null)
        {
            return false;
        }

        if (tCompanyRewardDB != null)
        {
            for (int i = 0; i < tCompanyRewardDB.Count; i++)
            {
                // The band test is inclusive at both ends: Rank_Lowest 4 and Rank_Highest 10 match
                // ranks 4 through 10, because the rank must be below 11. Every matching band adds
                // its boxes, so overlapping bands add more boxes.
                if ((iLastWeekData.sSARank >= tCompanyRewardDB[i].Rank_Lowest) && (iLastWeekData.sSARank < (tCompanyRewardDB[i].Rank_Highest + 1)))
                {
                    for (int j = 0; j < tCompanyRewardDB[i].m_RewardDatas.Count; j++)
                    {
                        ActivityTool.RewardDataInfo tRewardData = ActivityTool.GetIconData(tCompanyRewardDB[i].m_RewardDatas[j].AwardGUID, tCompanyRewardDB[i].m_RewardDatas[j].AwardType);

                        if (tRewardData == null)
                        {
                            // Reward entries with no icon data are skipped, so no box is created
                            // for them.
                            continue;
                        }

                        // Each clone is parented beside the template and copies its local position
                        // and scale, so all clones start stacked at the template's spot.
                        GameObject go = Instantiate(m_CompanyBoxSource) as GameObject;
                        if (go != null)
                        {
                            go.transform.parent = m_CompanyBoxSource.transform.parent;
                            go.transform.localPosition = m_CompanyBoxSource.transform.localPosition;
                            go.transform.localScale = m_CompanyBoxSource.transform.localScale;
                            StarAgencyLastWeekRewardBox tMode = go.GetComponent<StarAgencyLastWeekRewardBox>();

                            if (tMode != null)
                            {
                                tMode.Initial(tRewardData, tCompanyRewardDB[i].m_RewardDatas[j].AwardCount);

                                m_CompanyBoxs.Add(tMode);
                            }
                        }
                    }
                }
            }

            // The template is hidden after cloning so that only the clones show.
            m_CompanyBoxSource.SetActive(false);
        }

        bool tIsCanGetReward = CompanyLayout(tCompanyRewardDB, iLastWeekData);

        if (tIsCanGetReward)
        {
            // Background 1 is used when the reward is claimable but there is no personal rank; it
            // is replaced by 0 when a personal rank is shown, and 2 is used when the reward is not
            // claimable.
            SetBackgound(1);
            m_PersonalNotInRankTxt.transform.localPosition = m_PersonalTextPos[0];
            // A rank of 0 or one above m_RankLimit (200 by default) leaves tPersonalRewardDB null,
            // so no personal boxes are built.
            if (iLastWeekData.iRoleRank == 0 || iLastWeekData.iRoleRank > m_RankLimit)
            {
                m_PersonalInfoObj.SetActive(false);
                m_PersonalNotInRankTxt.SetActive(true);
            }
            else
            {
                m_PersonalInfoObj.SetActive(true);
                m_PersonalNotInRankTxt.SetActive(false);
                m_PersonalString.text = string.Format(SentenceManager.GetSystemSentence(25129), iLastWeekData.iRoleRank);
                tPersonalRewardDB = SWDApplication.instance.starAgencySystem.GetCompetitionReward(false);

                SetBackgound(0);
            }
        }
        else
        {
            // When the reward is not claimable, both the personal info and the not-in-rank text
            // are hidden and no personal rewards are looked up.
            m_PersonalNotInRankTxt.transform.localPosition = m_PersonalTextPos[1];
            SetBackgound(2);
            m_PersonalInfoObj.SetActive(false);
            m_PersonalNotInRankTxt.SetActive(false);
        }

        // Uses the same inclusive band test as the company rewards, here against iRoleRank.
        if (tPersonalRewardDB != null)
        {
            for (int i = 0; i < tPersonalRewardDB.Count; i++)
            {
                if ((iLastWeekData.iRoleRank >= tPersonalRewardDB[i].Rank_Lowest) && (iLastWeekData.iRoleRank < (tPersonalRewardDB[i].Rank_Highest + 1)))
                {
                    for (int j = 0; j < tPersonalRewardDB[i].m_RewardDatas.Count; j++)
                    {
                        ActivityTool.RewardDataInfo tRewardData = ActivityTool.GetIconData(tPersonalRewardDB[i].m_RewardDatas[j].AwardGUID, tPersonalRewardDB[i].m_RewardDatas[j].AwardType);

                        if (tRewardData == null)
                        {
                            continue;
                        }

                        GameObject go = Instantiate(m_PersonalBoxSource) as GameObject;
                        if (go != null)
                        {
                            go.transform.parent = m_PersonalBoxSource.transform.parent;
                            go.transform.localPosition = m_PersonalBoxSource.transform.localPosition;
                            go.transform.localScale = m_PersonalBoxSource.transform.localScale;
                            StarAgencyLastWeekRewardBox tMode = go.GetComponent<StarAgencyLastWeekRewardBox>();

                            if (tMode != null)
                            {
                                tMode.Initial(tRewardData, tPersonalRewardDB[i].m_RewardDatas[j].AwardCount);

                                m_PersonalBoxs.Add(tMode);
                            }
                        }
                    }
                }

            }
            m_PersonalBoxSource.SetActive(false);
        }

        return true;
    }

    /// <summary>
    /// Hides the claim button while it works and shows it again at the end; if define 1705 is
    /// missing it returns false with the button still hidden. The reward is claimable when last
    /// week's score is at least the define value.
    /// </summary>
    bool CompanyLayout(List<S_StarAgencyReward_Tmp> iCompanyTmp, StarAgencyManager.LastWeekRewardData iLastWeekData)
    {

        m_GetRewardButton.cachedGameObject.SetActive(false);

        S_DefineValueInt_Tmp getRankScoreDataitem = GameDataDB.DefineValueIntDB.GetData(1705);
        if (getRankScoreDataitem == null)
        {
            return false;
        }

        if (iCompanyTmp == null)
        {
            m_CompanyBoxSource.SetActive(false);
            return false;
        }

        // Shows the agency rank as a top-three sprite, with a crown for rank 1, or as a plain
        // number.
        StarAgencyRankRewardBox.SetRankNum(iLastWeekData.sSARank, m_TopThreeSprite, m_Crown, m_RewardNo, m_NumString);

        bool tIsCanGetReward = false;

        m_CompanyString.text = string.Format(SentenceManager.GetSystemSentence(25117), m_SpaceString);

        if (iLastWeekData.iScore >= getRankScoreDataitem.ValueInt)
        {
            m_NoRewardText.gameObject.SetActive(false);
            SetGetButton(true);
            tIsCanGetReward = true;
        }
        else
        {
            tIsCanGetReward = false;
            SetGetButton(false);
            // The shortfall shown to the player: a threshold of 1000 and a score of 750 gives 250.
            int tGapOfScore = getRankScoreDataitem.ValueInt - iLastWeekData.iScore;
            m_NoRewardText.gameObject.SetActive(true);
            m_NoRewardText.text = string.Format(SentenceManager.GetSystemSentence(25119), tGapOfScore);
        }

        // The button is shown in both branches; SetGetButton alone decides whether it reacts to
        // presses.
        m_GetRewardButton.cachedGameObject.SetActive(true);

        return tIsCanGetReward;
    }

    /// <summary>
    /// When the reward is claimable, the claim button's collider is enabled and the close button is
    /// hidden, so claiming is the way out; otherwise the collider is off and close is shown.
    /// OnClickMaskGetRewart reads the same collider to choose its action.
    /// </summary>
    void SetGetButton(bool iIsCanGetReward)
    {
        m_GetRewardButton.GetComponent<BoxCollider>().enabled = iIsCanGetReward;
        m_CloseButton.SetActive(!iIsCanGetReward);
    }

    /// <summary>
    /// Adds x offsets to boxes that start at one shared position, so it relies on fresh clones. For
    /// an odd count with interval 100, box 0 stays put and the rest go +100, -100, +200, -200. For
    /// an even count, boxes alternate right then left, starting half an interval from the centre.
    /// </summary>
    void RewardLayout(List<StarAgencyLastWeekRewardBox> iBoxs)
    {
        if ((iBoxs == null) || (iBoxs.Count == 0))
        {
            return;
        }

        // Sign table indexed by tNuWhichDir: right first, then left; the index wraps back to 0
        // after each pair.
        int[] tIntervalPusNeg = new int[] { 1, -1 };

        int tOddNum = (iBoxs.Count) % 2;

        if (tOddNum == 0)
        {
            int tNuWhichDir = 0;
            int tPosOrNeg = 1;
            int tTime = 1;

            float tHalfInterval = m_IconInterVal.x * 0.5f;

            for (int i = 0; i < iBoxs.Count; i++)
            {
                if (tNuWhichDir > 1)
                {
                    tNuWhichDir = 0;
                    tPosOrNeg++;
                    tTime++;
                }

                iBoxs[i].gameObject.transform.localPosition += new Vector3((tHalfInterval * tPosOrNeg) * tIntervalPusNeg[tNuWhichDir], 0, 0);

                tNuWhichDir++;
            }
        }
        else
        {
            int tNuWhichDir = 0;
            int tPosOrNeg = 1;
            for (int i = 0; i < iBoxs.Count; i++)
            {


                if (tNuWhichDir > 1)
                {
                    tNuWhichDir = 0;
                    tPosOrNeg++;
                }

                // With an odd count the first box stays at the centre and does not advance the
                // direction index.
                if (i == 0)
                {

                }
                else
                {
                    iBoxs[i].gameObject.transform.localPosition += new Vector3((tPosOrNeg * m_IconInterVal.x) * tIntervalPusNeg[tNuWhichDir], 0, 0);
                    tNuWhichDir++;
                }
            }
        }
    }

    /// <summary>
    /// Ignores the call when no background is set or the index is past the end of m_BGSize.
    /// </summary>
    private void SetBackgound(int iIndex)
    {
        if (m_Backgound == null)
        {
            return;
        }

        if (iIndex > (m_BGSize.Length - 1))
        {
            return;
        }


        m_Backgound.width = m_BGSize[iIndex].X;
        m_Backgound.height = m_BGSize[iIndex].Y;
    }

    #region PressBtn
    /// <summary>
    /// Sends the claim request once; m_LockBtn blocks repeats until the next Initial.
    /// </summary>
    public void GetReward()
    {
        if (m_LockBtn)
        {
            return;
        }

        m_LockBtn = true;

        JsonSlot_StarAgency.StarAgencyGetCompeteReward();
    }

    #endregion

    #region Clear
    /// <summary>
    /// Destroys the GameObjects of all cloned boxes and empties both lists; the templates are not
    /// in the lists, so they survive.
    /// </summary>
    void Clear()
    {
        if (m_PersonalBoxs != null)
        {
            for (int i = 0; i < m_PersonalBoxs.Count; i++)
            {
                Destroy(m_PersonalBoxs[i].gameObject);
            }

            m_PersonalBoxs.Clear();
        }

        if (m_CompanyBoxs != null)
        {
            for (int i = 0; i < m_CompanyBoxs.Count; i++)
            {
                Destroy(m_CompanyBoxs[i].gameObject);
            }

            m_CompanyBoxs.Clear();
        }
    }

    #endregion

    #region BtnClickEvent

    /// <summary>
    /// Returns to the lobby through m_UIManage unless a claim request is pending.
    /// </summary>
    public void CloseUIBackLobby()
    {
        if (m_LockBtn)
        {
            return;
        }

        if (m_UIManage != null)
        {
            m_UIManage.OpenLobby();
        }
    }
    #endregion

    /// <summary>
    /// A tap on the mask claims when the claim button's collider is enabled and otherwise goes back
    /// to the lobby, following the state set by SetGetButton.
    /// </summary>
    public void OnClickMaskGetRewart()
    {
        if (m_GetRewardButton.GetComponent<BoxCollider>().enabled)
        {
            GetReward();
        }
        else
        {
            CloseUIBackLobby();
        }
    }
}
