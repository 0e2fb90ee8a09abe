/*
 * Connects incident events (clearance and support requests to friends) to an IncidentManager UI
 * object that may or may not be attached. Most methods forward to incidentMager and do nothing
 * while it is null. SetSupportTmp stores a support template and raises a news flag, which
 * TriggerIncident later consumes once. CheckNewMessage scans the player's role data and offline
 * messages to decide whether to light the news button. It uses the list of read message IDs kept
 * in role prefs by GetReadMsgs and SaveReadMsgs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class IncidentSystem
{

    public IncidentSystem()
    {
    }

    private S_Support_Tmp m_Support = null;

    private bool m_HasNews = false;

    public IncidentManager incidentMager { get; set; }

    /// <summary>
    /// True from a SetSupportTmp with a non-null template until TriggerIncident clears the flag.
    /// </summary>
    public bool isNewIncident { get { return m_HasNews && (m_Support != null); } }

    public void OnClickFriendsHelp(int[] choosed)
    {
        if (incidentMager == null)
        {
            return;
        }
        // Only Clearance and Support send a request, each with the manager's supportTmp GUID and
        // the chosen IDs; other types do nothing.
        switch (incidentMager.currType)
        {
            case EIncidentType.Clearance:
                {
                    JsonSlot_OfflineMessage.RequestClearance(incidentMager.supportTmp.GetGUID(), choosed);
                }
                break;
            case EIncidentType.Support:
                {
                    JsonSlot_OfflineMessage.RequestSupport(incidentMager.supportTmp.GetGUID(), choosed);
                }
                break;
        }
    }

    public void OnSolveTableBrowsed()
    {
        if (incidentMager == null)
        {
            return;
        }
        // Fades from the content table to the incident list table.
        UIFade.FadeOutFadeIn(incidentMager.contentTable.gameObject, incidentMager.incidentListTable.gameObject, null, null, 0, true);
    }

    public void ButtonNews()
    {
        if (incidentMager != null)
        {
            incidentMager.UpdateButtonICON();
        }
    }

    /// <summary>
    /// Only Clearance locks the objects; the Support branch expects obj to hold a boxed int.
    /// </summary>
    public void SolveSupport(EIncidentType type, object obj = null)
    {
        switch (type)
        {
            case EIncidentType.Clearance:
                {
                    if (incidentMager != null)
                    {
                        incidentMager.solveTable.OpenUI(type);
                        incidentMager.LockGOsSwitch(true);
                    }
                }
                break;
            case EIncidentType.Support:
                {
                    if (incidentMager != null)
                    {
                        incidentMager.solveTable.OpenUI(EIncidentType.Support, (int)obj);
                    }
                }
                break;
        }
    }

    public void SetSupportTmp(S_Support_Tmp support)
    {
        // Replaces any earlier template; the flag is raised even for null, but isNewIncident stays
        // false then.
        m_Support = support;
        m_HasNews = true;
    }

    public void SetContentUI()
    {
        if (incidentMager != null)
        {
            incidentMager.SetContentUI();
        }
    }

    public void CheckReply()
    {
        if (incidentMager != null)
        {
            incidentMager.CheckReply();
        }
    }

    public bool CheckClearanceEvent()
    {
        // A pending clearance event is one that exists and has a nonzero iDBFID.
        return SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sClearanceEvent != null && SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sClearanceEvent.iDBFID != 0;
    }
    public void CheckNewMessage()
    {
        // Either event counts when it exists with a nonzero iDBFID; ButtonNews may run again from
        // the checks below.
        if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sClearanceEvent != null || SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sSupportEvent != null)
        {
            if ((SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sClearanceEvent != null && SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sClearanceEvent.iDBFID != 0) || (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sSupportEvent != null && SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sSupportEvent.iDBFID != 0))
            {
                this.ButtonNews();
            }
        }

        Dictionary<int, S_OfflineMessage> offMsgGroup = SWDApplication.instance.roleSystem.m_PlayerRoleData.sOfflineMessage;
        // Expired messages are skipped. The first live return message lights the button and ends
        // the method, and a request message lights it only if its iID is not in the read list.
        foreach (S_OfflineMessage o in offMsgGroup.Values)
        {
            if (o.sEndTime < S_Tools.GetServerDateTime())
            {
                continue;
            }
            if (o.emType == ENUM_OfflineMessageType.ENUM_OfflineMessageType_ReturnClearance || o.emType == ENUM_OfflineMessageType.ENUM_OfflineMessageType_ReturnSupport)
            {
                this.ButtonNews();
                return;
            }
            else if (o.emType == ENUM_OfflineMessageType.ENUM_OfflineMessageType_RequestClearance || o.emType == ENUM_OfflineMessageType.ENUM_OfflineMessageType_RequestSupport)
            {
                // The read list is loaded from prefs again for each request message.
                List<int> reads = new List<int>(this.GetReadMsgs());
                if (!reads.Contains(o.iID))
                {
                    this.ButtonNews();
                    return;
                }
            }
        }

        // Reached only when the loop returned early for no message; any short message lights the
        // button.
        if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sShortMessage.Count > 0)
        {
            this.ButtonNews();
        }
    }

    public int[] GetReadMsgs()
    {
        // Read IDs are stored per role under ReadOfflineMessage.
        return SWDApplication.instance.gsScript.RoleGetIntArray(ENUM_RolePrefsInt.ReadOfflineMessage);
    }

    public void SaveReadMsgs(int[] reads)
    {
        SWDApplication.instance.gsScript.RoleSetIntArray(ENUM_RolePrefsInt.ReadOfflineMessage, reads);
    }

    public bool TriggerIncident()
    {
        // Held back on the first login of the day; the flag is cleared first, so each
        // SetSupportTmp triggers at most once. Also held back while no incidentMager is set.
        if (m_HasNews && m_Support != null && incidentMager != null && !SWDApplication.instance.dailyLodSystem.isFirstLogin)
        {
            m_HasNews = false;
            this.incidentMager.OnReceiveIncidentTrigger(m_Support);
            this.incidentMager.buttonICON.SetICON(true);
            return true;
        }
        return false;
    }
}
