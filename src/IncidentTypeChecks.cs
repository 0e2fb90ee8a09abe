using UnityEngine;

/// <summary>
/// One check per kind of notice; any true result shows the board button's alert.
/// </summary>
public abstract class IIncidentTypeCheck
{
    public abstract bool CheckMessage();
}

public class IncidentTypeCheck_Clearance : IIncidentTypeCheck
{
    public override bool CheckMessage()
    {
        if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sClearanceEvent == null)
            return false;

        S_Support_Tmp tmp = GameDataDB.SupportDB.GetData(SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sClearanceEvent.iDBFID);

        // A clearance notice counts only if its template exists in SupportDB.
        return (tmp == null) ? false : true;
    }
}

public class IncidentTypeCheck_Support : IIncidentTypeCheck
{
    public override bool CheckMessage()
    {
        if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sSupportEvent == null)
            return false;

        S_Support_Tmp tmp = GameDataDB.SupportDB.GetData(SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sSupportEvent.iDBFID);

        return (tmp == null) ? false : true;
    }
}

public class IncidentTypeCheck_Other : IIncidentTypeCheck
{
    public override bool CheckMessage()
    {
        if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sOfflineMessage == null)
            return false;

        // Any stored offline message, expired or not, counts as new.
        return (SWDApplication.instance.roleSystem.m_PlayerRoleData.sOfflineMessage.Count > 0);
    }
}

public class IncidentTypeCheck_CloseUp : IIncidentTypeCheck
{
    public override bool CheckMessage()
    {
        if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sShortMessage == null)
            return false;

        foreach (S_ShortMessage tmp in SWDApplication.instance.roleSystem.m_PlayerRoleData.sShortMessage.Values)
        {
            if (tmp.emType == ENUM_ShortMessageType.ENUM_ShortMessageType_CloseUp)
            {
                return true;
            }
        }

        return false;
    }
}

public class IncidentTypeCheck_Message : IIncidentTypeCheck
{
    public override bool CheckMessage()
    {
        if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sShortMessage == null)
            return false;

        foreach (S_ShortMessage tmp in SWDApplication.instance.roleSystem.m_PlayerRoleData.sShortMessage.Values)
        {
            if (tmp.emType == ENUM_ShortMessageType.ENUM_ShortMessageType_Hospital)
            {
                return true;
            }
        }

        return false;
    }
}

public class IncidentTypeCheck_LoveDateFailMessage : IIncidentTypeCheck
{
    public override bool CheckMessage()
    {
        // A missed date counts as a notice.
        return SWDApplication.instance.loveDateSystem.m_DateData.emState == ENUM_DateStateType.ENUM_DateStateType_Miss;
    }
}

public class IncidentTypeCheck_Lovedatemessage : IIncidentTypeCheck
{
    public override bool CheckMessage()
    {
        // NPC invites count only while no date is in progress.
        if (SWDApplication.instance.loveDateSystem.m_DateData.emState == ENUM_DateStateType.ENUM_DateStateType_NONE &&
            SWDApplication.instance.loveDateSystem.GetNpcInviteCount() > 0)
        {
            return true;
        }
        return false;
    }
}
