/*
 * Holds one offline message between two roles, with their names, a type and a time. Init sets the
 * IDs to 0 and the names to empty strings, and stamps sEndTime with the current server time rather
 * than DateTime's default.
 */
using System;

public class S_OfflineMessage
{
    public int iID;
    public int iSenderRoleID;
    public string strSenderRoleName;     //发送者的名称
    public int iReceiverRoleID;
    public string strReceiverRoleName;   //接收者的名称
    public ENUM_OfflineMessageType emType;
    public DateTime sEndTime;         //最后发送的时间
    public int iDBFID;

    public S_OfflineMessage()
    {
        Init();
    }

    public void Init()
    {
        iID = 0;
        iSenderRoleID = 0;
        strSenderRoleName = string.Empty;
        iReceiverRoleID = 0;
        strReceiverRoleName = string.Empty;
        emType = ENUM_OfflineMessageType.ENUM_OfflineMessageType_None;
        sEndTime = S_Tools.GetServerDateTime();
        iDBFID = 0;
    }
}
