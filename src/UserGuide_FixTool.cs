/*
 * Adjusts tutorial helper objects from Update, using one of three modes chosen by fixType.
 * finishFix is reset on each enable and stops further work once WearClothes or ExploreScene has
 * been applied. ItemAndStrength never sets it, so it reruns every frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserGuide_FixTool : MonoBehaviour
{

    public enum FixType
    {
        None,
        FixType_WearClothes,
        FixType_ItemAndStrength,
        FixType_ExploreScene,
    }

    public FixType fixType;
    public GameObject fixObject;
    public GameObject referenceObject;

    private bool finishFix = false;

    void Start()
    {

    }

    void OnEnable()
    {
        finishFix = false;
    }

    void Update()
    {
        if (finishFix)
        {
            return;
        }

        if (fixType == FixType.FixType_WearClothes)
        {
            // Local offset for fixObject inside the item it is attached to.
            Vector3 v = new Vector3(60, 45, 0);
            UI_SetPersonalItemList comp_Reference = referenceObject.GetComponent<UI_SetPersonalItemList>();
            if (comp_Reference == null)
            {
                return;
            }
            GameObject goAim = comp_Reference.GetItemWithGUID(13001);
            // Until the item with GUID 13001 exists, this returns and retries on the next frame.
            if (goAim == null)
            {
                return;
            }

            fixObject.transform.parent = goAim.transform;
            fixObject.transform.localPosition = v;
            finishFix = true;
        }

        if (fixType == FixType.FixType_ItemAndStrength)
        {

            // While quest 130 is in progress, fixObject is visible only when referenceObject is
            // hidden.
            if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(130) && SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[130].emState == ENUM_QuestState.ENUM_QuestState_InProgress)
            {
  
                if (!referenceObject.activeSelf)
                {

                    fixObject.SetActive(true);
                }
                else
                {

                    fixObject.SetActive(false);
                }
            }

            // The quest 117 check runs after the quest 130 check, so it decides the result when
            // both quests are in progress.
            if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.ContainsKey(117) && SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData[117].emState == ENUM_QuestState.ENUM_QuestState_InProgress)
            {
                if (!referenceObject.activeSelf)
                {
                    fixObject.SetActive(true);
                }
                else
                {
                    fixObject.SetActive(false);
                }
            }

        }

        if (fixType == FixType.FixType_ExploreScene)
        {
            bool IfNoFightQuest = true;

            // Any main quest in the player's data with a GUID above 116 counts; quests missing
            // from QuestDB are skipped.
            foreach (KeyValuePair<int, S_QuestData> q in SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData)
            {
                S_Quest_Tmp UserGuide = GameDataDB.QuestDB.GetData(q.Value.iDBFID);
                if (UserGuide != null && UserGuide.Type == ENUM_QuestType.ENUM_QuestType_Main)
                {
                    if (UserGuide.GetGUID() > 116)
                    {
                        IfNoFightQuest = false;
                    }
                }
            }

            // A hidden fixObject goes with a sprite 140 wide, and a shown one with a sprite 240
            // wide.
            if (IfNoFightQuest)
            {
                fixObject.SetActive(false);
                referenceObject.GetComponent<UISprite>().width = 140;

            }
            else
            {
                fixObject.SetActive(true);
                referenceObject.GetComponent<UISprite>().width = 240;
            }

            finishFix = true;
        }
    }
}
