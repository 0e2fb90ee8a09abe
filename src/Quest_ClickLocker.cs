/*
 * On enable, unlocks this button if the player holds a main-type quest whose template ID is
 * greater than questID. Unlocked, it enables the BoxCollider, sets the UIButton to Normal and
 * shows hideObject; locked, it does the reverse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Quest_ClickLocker : MonoBehaviour
{
    public int questID = 0;

    public GameObject hideObject;

    void OnEnable()
    {
        bool isPass = false;

        ICollection<S_QuestData> c = SWDApplication.instance.roleSystem.m_PlayerRoleData.sQuestData.Values;
        foreach (S_QuestData item in c)
        {
            // Example: with questID 100, a held main quest 101 unlocks the button, but holding
            // only quest 100 leaves it locked. With questID 0, any held main quest unlocks it.
            if (item.iDBFID > questID)
            {
                S_Quest_Tmp tmp = GameDataDB.QuestDB.GetData(item.iDBFID);
                if (tmp != null && tmp.Type == ENUM_QuestType.ENUM_QuestType_Main)
                {
                    isPass = true;
                }
            }
        }

        if (isPass)
        {
            // A BoxCollider and a UIButton must both be on this object, since the GetComponent
            // results are used without a null check.
            GetComponent<BoxCollider>().enabled = true;

            GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);

            if (hideObject != null)
            {
                hideObject.SetActive(true);
            }
        }
        else
        {
            GetComponent<BoxCollider>().enabled = false;

            GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);

            if (hideObject != null)
            {
                hideObject.SetActive(false);
            }
        }

        SWDApplication.UniWarningDebug("QuestPass : " + isPass);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
