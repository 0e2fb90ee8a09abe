using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// This class allows you to get access to the native OS notification system for sending notifications
/// </summary>
public class NotificationManager
{
    /// <summary>
    /// Keyed by notification id, one entry per id. A later SetNotificationInfo with the same id
    /// overwrites the stored values.
    /// </summary>
    Dictionary<int, Notification> activeNotification = new Dictionary<int, Notification>();

    /// <summary>
    /// Singleton support
    /// </summary>
    static NotificationManager m_instance = null;
    /// <summary>
    /// Created lazily on first access and kept for the rest of the process.
    /// </summary>
    public static NotificationManager Instance
    {
        get
        {
            // if the singleton hasn't been initialized yet
            if (m_instance == null)
            {
                m_instance = new NotificationManager();
            }

            return m_instance;
        }
    }

    /// <summary>
	/// Stores the values needed to send the notification with the given id.
	/// </summary>
	/// <param name="title">Title of notification.</param>
	/// <param name="notifiyTitle">Notifiy title.</param>
	/// <param name="content">Content.</param>
	/// <param name="second">Second.</param>
    public void SetNotificationInfo(string title, string notifiyTitle, string content, int second,int id, string activeName)
    {
        // A repeated id updates the existing entry in place instead of adding a second one.
        if (activeNotification.ContainsKey(id) == false)
        {
            Notification tempNotification = new Notification();
            activeNotification.Add(id, tempNotification);
        }

        if (activeNotification[id] != null)
        {
            activeNotification[id].m_title = title;
            activeNotification[id].m_notifiyTitle = notifiyTitle;
            activeNotification[id].m_content = content;
            activeNotification[id].m_second = second;
            activeNotification[id].m_activeName = activeName;
        }
    }

    /// <summary>
    /// Sends each stored notification with a positive delay to the OS.
    /// </summary>
    public void SendNotification()
    {
        // Relies on the native Android Java notifier class being available.
        AndroidJavaObject jo = new AndroidJavaObject("com.zeljkosassets.notifications.Notifier");

        foreach (KeyValuePair<int, Notification> pair2 in activeNotification)
        {
            // Entries with zero or negative seconds stay stored but are not sent.
            if (pair2.Value.m_second>0)
                jo.CallStatic("sendNotification", pair2.Value.m_title, pair2.Value.m_notifiyTitle, pair2.Value.m_content, pair2.Value.m_second,pair2.Key,pair2.Value.m_activeName);
        }
    }

    /// <summary>
    /// Cancels all notifications
    /// </summary>
    public void CancelAll()
    {
        AndroidJavaObject jo = new AndroidJavaObject("com.zeljkosassets.notifications.Notifier");

        foreach (KeyValuePair<int, Notification> pair2 in activeNotification)
        {
            // Cancels each stored id, then forgets them all. Ids that were never stored here are
            // not cancelled.
            jo.CallStatic("cancelAllNotification", pair2.Key);
        }

        activeNotification.Clear();
    }

    public void CancelNotification(int id)
    {
        // Unknown ids are ignored and make no native call.
        if (activeNotification.ContainsKey(id))
        {
            AndroidJavaObject jo = new AndroidJavaObject("com.zeljkosassets.notifications.Notifier");

            jo.CallStatic("cancelAllNotification", id);

            activeNotification.Remove(id);
        }
    }
}
