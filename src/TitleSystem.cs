/*
 * Decides whether the player earns the next artist title in a savvy track and passes it to
 * JsonSlot_Title.ChangeTitle. CheckChangeTitle walks the savvy types in enum order, asks
 * CalSavvyTitle about the title one level above the stored level, and stops at the first one
 * granted. CalSavvyTitle reaches the title through the savvy type's title group and checks sex,
 * notice counts, awards and abilities against the role system. GetTitleLevel and GetTitleGroup
 * reverse the mapping by scanning every group for a GUID.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TitleSystem
{
    private S_ArtistTitleData_Tmp artistTitleDataTmp ;
    /// <summary>
    /// Public copy of the flag given to CheckChangeTitle, written before its early return, so it
    /// holds the latest value even when no title changes.
    /// </summary>
    public bool immediateEffect;

    public TitleSystem()
    {
    }

    /// <summary>
    /// The level is an index into the savvy type's group, so nextTitleLevel 3 reads group[3], and a
    /// three-entry group yields 0. Every failed lookup or unmet requirement returns 0, which
    /// callers read as nothing granted.
    /// </summary>
    public int CalSavvyTitle(ENUM_SavvyType savvyType, int nextTitleLevel)
    {
        // The savvy type must also index the player's stored savvy-title array, whose length
        // bounds it here.
        if ((int)savvyType >= 0 &&
            (int)savvyType < SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iSavvyTitle.Length)
        {
            RoleSystem rsys = SWDApplication.instance.roleSystem;

            S_ArtistTitleGroup_Tmp titleGroupTmp = GameDataDB.ArtistTitleGroupDB.GetData((int)savvyType);

            if (titleGroupTmp != null)
            {
                int[] group = titleGroupTmp.GetTitleGUIDs();

                if (nextTitleLevel >= 0 && nextTitleLevel < group.Length)
                {
                    int titleID = group[nextTitleLevel];
                    S_ArtistTitleData_Tmp artistTitleDataTmp = GameDataDB.ArtistTitleDataDB.GetData(titleID);

                    if (artistTitleDataTmp != null)
                    {
                        // A Woman title is refused to a Man role and a Man title is refused to a
                        // Woman role; every other pairing passes this check.
                        if (artistTitleDataTmp.Sex == ENUM_SexType.ENUM_SexType_Woman)
                        {
                            if (rsys.GetRoleSexType() == ENUM_SexType.ENUM_SexType_Man)
                                return 0;
                        }
                        else if (artistTitleDataTmp.Sex == ENUM_SexType.ENUM_SexType_Man)
                        {
                            if (rsys.GetRoleSexType() == ENUM_SexType.ENUM_SexType_Woman)
                                return 0;
                        }

                        // A notice group that casts to -1 or below marks an unused slot; otherwise
                        // the player needs at least NoticeValue1 finished notices in that group.
                        if ( (int)artistTitleDataTmp.NoticeGroup1 > -1 )
                        {
                            if ( rsys.m_PlayerRoleData.GetNoticeFinishGroupCount( artistTitleDataTmp.NoticeGroup1 ) < artistTitleDataTmp.NoticeValue1)
                                return 0;
                        }

                        if ( (int)artistTitleDataTmp.NoticeGroup2 > -1 )
                        {
                            if ( rsys.m_PlayerRoleData.GetNoticeFinishGroupCount( artistTitleDataTmp.NoticeGroup2 ) < artistTitleDataTmp.NoticeValue2)
                                return 0;
                        }

                        if ( (int)artistTitleDataTmp.NoticeGroup3 > -1 )
                        {
                            if ( rsys.m_PlayerRoleData.GetNoticeFinishGroupCount( artistTitleDataTmp.NoticeGroup3 ) < artistTitleDataTmp.NoticeValue3)
                                return 0;
                        }

                        // Awards are checked only when the template asks for a positive amount.
                        if (artistTitleDataTmp.AwardsValue > 0)
                        {
                            if (!SWDApplication.instance.roleSystem.TotalAwardsDataByCondition(artistTitleDataTmp))
                            {
                                return 0;
                            }
                        }

                        S_Ability ability = artistTitleDataTmp.GetAbility();

                        // Each ability type below ENUM_AbilityType_Max is compared, so a single
                        // total under its requirement refuses the title.
                        for (int i = 0; i < (int)ENUM_AbilityType.ENUM_AbilityType_Max; ++i)
                        {
                            if (rsys.GetTotalAbility((ENUM_AbilityType)i) < ability.Get((ENUM_AbilityType) i))
                                return 0;
                        }

                        return artistTitleDataTmp.GUID;
                    }
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Returns the GUID's index in the first group that holds it, searching savvy types in enum
    /// order; an unknown GUID also gives 0, the same as a level-0 title.
    /// </summary>
    public int GetTitleLevel(int title)
    {
        for (int t = (int) ENUM_SavvyType.ENUM_SavvyType_Acting; t < (int) ENUM_SavvyType.ENUM_SavvyType_Max; ++t)
        {
            S_ArtistTitleGroup_Tmp titleGroupTmp = GameDataDB.ArtistTitleGroupDB.GetData(t);

            if (titleGroupTmp != null)
            {
                int[] group = titleGroupTmp.GetTitleGUIDs();
                for (int i = 0; i < group.Length; ++i)
                {
                    if (group[i] == title)
                    {
                        return i;
                    }
                }
            }
        }

        return 0;
    }

    public ENUM_SavvyType GetTitleGroup(int title)
    {
        for (int t = (int)ENUM_SavvyType.ENUM_SavvyType_Acting; t < (int)ENUM_SavvyType.ENUM_SavvyType_Max; ++t)
        {
            S_ArtistTitleGroup_Tmp titleGroupTmp = GameDataDB.ArtistTitleGroupDB.GetData(t);

            if (titleGroupTmp != null)
            {
                int[] group = titleGroupTmp.GetTitleGUIDs();
                for (int i = 0; i < group.Length; ++i)
                {
                    if (group[i] == title)
                    {
                        return (ENUM_SavvyType)t;
                    }
                }
            }
        }

        return ENUM_SavvyType.ENUM_SavvyType_Acting;
    }

    public void CheckChangeTitle(bool immediateShowEffect)
    {
        //immediateShowEffect 決定是否顯示授與新稱號的演出
        immediateEffect = immediateShowEffect;

        int[] savvyTitles = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iSavvyTitle;

        // Each savvy type indexes this array below, so a shorter array ends the check with no
        // title granted.
        if (savvyTitles.Length < (int)ENUM_SavvyType.ENUM_SavvyType_Max)
            return;

        for (int savvyType = (int)ENUM_SavvyType.ENUM_SavvyType_Acting; savvyType < (int)ENUM_SavvyType.ENUM_SavvyType_Max; ++savvyType)
        {
            // Asks for the level one above the stored one, e.g. a stored 2 tests group entry 3.
            int title = CalSavvyTitle((ENUM_SavvyType)savvyType, savvyTitles[savvyType] + 1);

            if (title != 0)
            {
                int oldTitleLevel = GetTitleLevel(SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iTitle);
                int newTitleLevel = GetTitleLevel(title);

                // The held title comes from iTitle and may belong to another group; e.g. old level
                // 2 with new level 2 gives true, with new level 1 false.
                bool hideHoldTitle = false;

                if (newTitleLevel >= oldTitleLevel) //如果是同等或更進步的稱號
                {
                    hideHoldTitle = true;
                }

                JsonSlot_Title.ChangeTitle(title, (ENUM_SavvyType)savvyType, newTitleLevel, hideHoldTitle);

                // Only the first qualifying savvy type changes title per call.
                break;
            }
        }
    }

    /// <summary>
    /// TitleSystem is not a component, so the coroutine runs on the application instance and checks
    /// one second later.
    /// </summary>
    public void CheckChangeTitleWithDelay(bool immediateShowEffect)
    {
        SWDApplication.instance.StartCoroutine(DelayCheck(immediateShowEffect));
    }

    private IEnumerator DelayCheck(bool checkbool)
    {
        yield return new WaitForSeconds(1);
        CheckChangeTitle(checkbool);
    }

}
