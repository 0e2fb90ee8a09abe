/*
 * Shows the role's talent points as rows of up to five star objects, and the points above the base
 * as "n/20". Awake caches the star objects of each row in allStarGOs. SetRoleTalent reads eight
 * gift values from the role system, toggles the stars and updates the label. OnClickReset checks
 * whether a reset is allowed and opens a confirmation box, and ExecuteTalentReset sends the reset
 * request.
 */
using UnityEngine;

public class UI_SetRoleTalent : MonoBehaviour {
    /// <summary>
    /// Stars per talent row. Gift values above this still count toward the total but light no extra
    /// stars.
    /// </summary>
    const int MAX_STAR_COUNT = 5;
    [SerializeField]
    UnityEngine.Transform[] allTalentStarParents;
    GameObject[][] allStarGOs;

    /// <summary>
    /// Points up to this total are not counted in the label.
    /// </summary>
    const int BASE_STAR_COUNT = 10;
    [SerializeField]
    UILabel uiLabAddpend;

    RoleSystem roleSystem;

    void Awake()
    {
        GetStarGOs();
    }

    void GetStarGOs()
    {
        if (allTalentStarParents == null)
            return;

        allStarGOs = new GameObject[allTalentStarParents.Length][];
        for (int i = 0; i < allTalentStarParents.Length; i++)
        {
            if (allTalentStarParents[i] == null)
                continue;

            // GetComponentsInChildren skips inactive objects and includes the parent if it has a
            // UISprite, so the stars must be active here. The first five sprites found fill the
            // row, and missing ones stay null.
            UISprite[] allStar = allTalentStarParents[i].GetComponentsInChildren<UISprite>();

            allStarGOs[i] = new GameObject[MAX_STAR_COUNT];

            for (int j = 0; j < MAX_STAR_COUNT; j++)
            {
                if (j >= allStar.Length)
                    break;
                if (allStar[j] == null)
                    break;
                allStarGOs[i][j] = allStar[j].gameObject;
            }
        }
    }

    void OnEnable()
    {
        SetRoleTalent();
    }

    /// <summary>
    /// 回傳加點的量
    /// </summary>
    public int SetRoleTalent()
    {
        // Rebuilds the cache if SetRoleTalent runs before Awake has filled it.
        if (allStarGOs == null)
            GetStarGOs();

        //取得角色系統
        if (roleSystem == null)
        {
            roleSystem = SWDApplication.instance.roleSystem;
        }

        if (roleSystem == null)
        {
            return 0;
        }

        // 取得天資加點
        int allAddPointCount = 0;
        for (int i = 0; i < 8; i++)
        {
            int getGiftsValue = roleSystem.GetGifts((ENUM_GiftsType)i);
            allAddPointCount += getGiftsValue;

            // 設定星星的開合
            SetSingleTalentSwitch(allStarGOs[i], getGiftsValue);
        }
        // Gift values summing to 17 give 17 - 10 = 7 and the label "7/20"; a sum of 8 gives 0, and
        // a sum of 35 is capped to 20.
        int addpendValue = Mathf.Clamp(allAddPointCount - BASE_STAR_COUNT, 0, 20);
        // 更新 加點文字
        if (uiLabAddpend != null)
        {
            uiLabAddpend.text = addpendValue + "/20";
        }

        return addpendValue;
    }

    void SetSingleTalentSwitch(GameObject[] gos, int count)
    {
        if (gos == null)
            return;

        // With count 3 the first three stars are on and the other two off; a count above five
        // lights all five.
        count = Mathf.Min(count, MAX_STAR_COUNT);

        for (int i = 0; i < gos.Length; i++)
        {
            if (gos[i] == null)
                continue;
            if (i < count)
            {
                gos[i].SetActive(true);
            }
            else
            {
                gos[i].SetActive(false);
            }
        }
    }

    public void OnClickReset()
    {
        if (SWDApplication.instance == null)
        {
            return;
        }

        if (SWDApplication.instance.roleSystem == null)
        {
            return;
        }

        if (!SWDApplication.instance.questSystem.CheckMainQuestOpenFunction(ENUM_MainQuestOpenFunction.ENUM_MainQuestOpenFunction_7, 0)) {
            return;
        }

        // When quest 114 is in the quest data the diamond check is skipped; otherwise
        // CheckCostItem must accept the define value 501 amount.
        if (!SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(114)
            && !SWDApplication.instance.shoppingMallSystem.CheckCostItem(-1, SentenceManager.GetDefineValueInt(501)))
        {            
            return;
        }

		string ttt =string.Format( SentenceManager.GetSystemSentence(2002),SentenceManager.GetDefineValueInt(501));//"花費{0}鑽石，就可以重置所有天資點數嗎?";

        // If quest 114 is present but not accomplished, a different, color-prefixed sentence
        // replaces the cost prompt.
        if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(114) &&
        SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[114].emState != ENUM_QuestState.ENUM_QuestState_Accomplish)
        {
            ttt = "[663814]" + SentenceManager.GetSystemSentence(2003);//"您是否嘗試重置天資？ \n\n此動作將花費鑽石重置您所有的天資點數，重新養成管道。";
        }

		UI_RoleStatusSwitch.instance.CheckBoxSwitch(true, ttt);
        
    }

    public void ExecuteTalentReset()
    {
        // Sends the reset without repeating the checks in OnClickReset.
        JsonSlot_ClientLogin.ResetGifts();
    }
}
