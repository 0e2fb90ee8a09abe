/*
 * Tracks one clearance event: a record ID, fixed-size sender and receiver role ID arrays, a count
 * and an end time. A role slot holding 0 counts as free. AddReceiver fills the first free slot,
 * and CheckFinish reports finished once three or more receiver slots hold positive IDs. IsEmpty
 * judges the whole event only by whether iDBFID is 0.
 */
using System;

public class S_ClearanceEvent
{
    public int iDBFID;
    public int[] sSendRoleID;
    public int[] sReceiveRoleID;
    public int iCount;
    public DateTime sEndTime;
    
    public S_ClearanceEvent()
    {
        sSendRoleID = new int[(int)ENUM_CLEARANCE_EVENT_DATA.ENUM_CLEARANCE_EVENT_DATA_Max];
        sReceiveRoleID = new int[(int)ENUM_CLEARANCE_EVENT_DATA.ENUM_CLEARANCE_EVENT_DATA_Max];
        Init();
    }

    public void Init()
    {
        iDBFID = 0;
        for (int i = 0; i < (int)ENUM_CLEARANCE_EVENT_DATA.ENUM_CLEARANCE_EVENT_DATA_Max; i++)
        {
            sSendRoleID[i] = 0;
        }
        for (int i = 0; i < (int)ENUM_CLEARANCE_EVENT_DATA.ENUM_CLEARANCE_EVENT_DATA_Max; i++)
        {
            sReceiveRoleID[i] = 0;
        }
        iCount = 0;
        // Init stores the current server time here rather than leaving DateTime's default value.
        sEndTime = S_Tools.GetServerDateTime();
    }

    public bool IsEmpty()
    {
        if (iDBFID == 0)
        {
            return true;
        }

        return false;
    }

    public bool IsSender(int iRoleID)
    {
        for (int i = 0; i < (int)ENUM_CLEARANCE_EVENT_DATA.ENUM_CLEARANCE_EVENT_DATA_Max; i++)
        {
            // Passing 0 matches any free slot, so IsSender(0) is true whenever a sender slot is
            // unused.
            if (iRoleID == sSendRoleID[i])
                return true;
        }

        return false;
    }

    public bool IsReceiver(int iRoleID)
    {
        for (int i = 0; i < (int)ENUM_CLEARANCE_EVENT_DATA.ENUM_CLEARANCE_EVENT_DATA_Max; i++)
        {
            if (iRoleID == sReceiveRoleID[i])
                return true;
        }

        return false;
    }

    public bool AddReceiver(int iRoleID)
    {
        for (int i = 0; i < (int)ENUM_CLEARANCE_EVENT_DATA.ENUM_CLEARANCE_EVENT_DATA_Max; i++)
        {
            // There is no duplicate check, so adding the same role twice takes two slots and
            // counts twice toward CheckFinish.
            if (sReceiveRoleID[i] == 0)
            {
                sReceiveRoleID[i] = iRoleID;
                return true;
            }
        }

        return false;
    }

    public bool CheckFinish()
    {
        // This local shadows the iCount field, which CheckFinish neither reads nor changes.
        int iCount = 0;
        for (int i = 0; i < (int)ENUM_CLEARANCE_EVENT_DATA.ENUM_CLEARANCE_EVENT_DATA_Max; i++)
        {
            if (sReceiveRoleID[i] > 0)
            {
                iCount++;
            }
        }

        if (iCount >= 3)
        {
            return true;
        }

        return false;
    }
}
