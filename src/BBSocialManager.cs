/*
 * Two plain data holders for social and visit records. Each constructor allocates fixed-size
 * arrays and then calls Init, which zeroes fields so an instance can be cleared and reused. The
 * arrays are allocated once and only cleared afterwards.
 */
using GameFramework;
using UnityEngine;

public class S_SocialData
{
    public int iID;
    public ENUM_SocialState emSocialState;
    public int iTimestamp;
    public int iTargetRoleID;
    public int iServerDBFID;
    public string strRoleName;
    public int iLevel;
    public int iTitle;
    public int iLastLoginYearDay;
    public int iFriendFull;
    public int iHairColor;
    public int[] sSalonID;

    public S_SocialData()
    {
        // The array must exist before Init runs, because Init loops over its length; the size 7
        // sets how many entries get cleared.
        sSalonID = new int[7];
        Init();
    }
    public void Init()
    {
        iID = 0;
        emSocialState = ENUM_SocialState.ENUM_SocialState_Init;
        iTimestamp = 0;
        iTargetRoleID = 0;
        iServerDBFID = 0;
        strRoleName = string.Empty;
        iLevel = 0;
        iTitle = 0;
        iLastLoginYearDay = 0;
        iFriendFull = 0;
        iHairColor = 0;
        for (int i = 0; i < sSalonID.Length; i ++)
        {
            sSalonID[i] = 0;
        }
    }
}

public class S_VisitData
{
    public ENUM_VisitType visitType;
    public int iTargetRoleID;
    public int[] sWearID;
    public bool bFriendFull;
    public int iHairColor;
    public int[] sSalonID;
    public int iRoomLevel;
    public string strRoleName;
    public int iLevel;
    public int iTitle;
    public int[] sFurnitureData;

    public S_VisitData()
    {
        sWearID = new int[20];
        sSalonID = new int[7];
        sFurnitureData = new int[10];
        Init();
    }

    /// <summary>
    /// Resets the ID, hair colour, room level, flag and all three arrays. It leaves visitType,
    /// strRoleName, iLevel and iTitle untouched, so after construction those keep their type
    /// defaults.
    /// </summary>
    public void Init()
    {
        iTargetRoleID = 0;
        for (int i = 0; i < sWearID.Length; i++)
        {
            sWearID[i] = 0;
        }
        bFriendFull = false;
        iHairColor = 0;
        for (int i = 0; i < sSalonID.Length; i++)
        {
            sSalonID[i] = 0;
        }
        iRoomLevel = 0;
        for (int i = 0; i < sFurnitureData.Length; i++)
        {
            sFurnitureData[i] = 0;
        }
    }
}
