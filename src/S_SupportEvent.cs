/*
 * Tracks one support event with the same slot layout as a clearance event: sender and receiver
 * role ID arrays where 0 marks a free slot, a record ID whose 0 means empty, and an end time, plus
 * an iLessenViews amount. Receivers fill the first free slot, and the event counts as finished
 * once three or more receiver slots hold positive IDs.
 */
using System;

public class S_SupportEvent
{
    public int iDBFID;
    public int[] sSendRoleID;
    public int[] sReceiveRoleID;
    public DateTime sEndTime;
    public int iLessenViews;
    
    public S_SupportEvent()
    {
        sSendRoleID = new int[(int)ENUM_SUPPORT_EVENT_DATA.ENUM_SUPPORT_EVENT_DATA_Max];
        sReceiveRoleID = new int[(int)ENUM_SUPPORT_EVENT_DATA.ENUM_SUPPORT_EVENT_DATA_Max];
        Init();
    }

    public void Init()
    {
        iDBFID = 0;
        for (int i = 0; i < (int)ENUM_SUPPORT_EVENT_DATA.ENUM_SUPPORT_EVENT_DATA_Max; i++)
        {
            sSendRoleID[i] = 0;
        }
        for (int i = 0; i < (int)ENUM_SUPPORT_EVENT_DATA.ENUM_SUPPORT_EVENT_DATA_Max; i++)
        {
            sReceiveRoleID[i] = 0;
        }
        sEndTime = S_Tools.GetServerDateTime();
        // Init stamps sEndTime with the current server time and sets iLessenViews to 0.
        iLessenViews = 0;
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
        for (int i = 0; i < (int)ENUM_SUPPORT_EVENT_DATA.ENUM_SUPPORT_EVENT_DATA_Max; i++)
        {
            if (iRoleID == sSendRoleID[i])
                return true;
        }

        return false;
    }

    public bool IsReceiver(int iRoleID)
    {
        for (int i = 0; i < (int)ENUM_SUPPORT_EVENT_DATA.ENUM_SUPPORT_EVENT_DATA_Max; i++)
        {
            // A role ID of 0 matches any free slot.
            if (iRoleID == sReceiveRoleID[i])
                return true;
        }

        return false;
    }

    public bool AddReceiver(int iRoleID)
    {
        for (int i = 0; i < (int)ENUM_SUPPORT_EVENT_DATA.ENUM_SUPPORT_EVENT_DATA_Max; i++)
        {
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
        int iCount = 0;
        for (int i = 0; i < (int)ENUM_SUPPORT_EVENT_DATA.ENUM_SUPPORT_EVENT_DATA_Max; i++)
        {
            // Only positive IDs count, so a negative ID added through AddReceiver takes a slot
            // without counting toward three.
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

    /// <summary>
    /// True only when no sender slot holds a positive ID; for example, all senders 0 give true, and
    /// a single sender 7 gives false.
    /// </summary>
    public bool CanSend()
    {
        for (int i = 0; i < (int)ENUM_SUPPORT_EVENT_DATA.ENUM_SUPPORT_EVENT_DATA_Max; i++)
        {
            if (sSendRoleID[i] > 0)
            {
                return false;
            }
        }

        return true;
    }
}
