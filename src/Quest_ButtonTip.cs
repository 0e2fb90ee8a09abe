/*
 * On enable, shows the tip object if at least one daily quest is finished but not yet dirty, the
 * same test Quest_DailyContent uses to offer its reward button.
 */
using UnityEngine;

public class Quest_ButtonTip : MonoBehaviour
{
    [SerializeField]
    GameObject m_TipGO = default;

    private void OnEnable()
    {
        TipSwitch(CheckTip());
    }

    bool CheckTip()
    {
        var dic = GameDataDB.QuestDailyDB.GetDataDictionary();
        foreach( S_QuestDaily_Tmp tmp in dic.Values )
        {
            // Stops at the first qualifying daily quest; an empty table leaves the tip hidden.
            if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sQuestDaily.CheckFinish(tmp.GUID) && SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sQuestDaily.CheckDirty(tmp.GUID) == false)
            {
                return true;
            }
        }

        return false;
    }

    void TipSwitch(bool sw)
    {
        if (m_TipGO != null)
        {
            m_TipGO.SetActive(sw);
        }
    }
}
