/*
 * Passes local notification requests through to NotificationManager.Instance, logging a warning on
 * each call.
 */
using UnityEngine;

public class LocalNotificationServices 
{
	public static void AddAPNotification(int minute,string content)
	{
		Debug.LogWarning("AddAPNotification : "+minute+" minute");
	}
	
	public static void AddAPNotification(string appName, string sysTitle, string content, int second, int id, string activityName)
	{
		Debug.LogWarning("AddAPNotification : "+second+" seconds");
		// Stores the notification details first, then sends them.
		NotificationManager.Instance.SetNotificationInfo(appName, sysTitle, content, second, id, activityName);

		NotificationManager.Instance.SendNotification();
	}
	
	public static void RemoveLocalNotification()
	{
		Debug.LogWarning("RemoveLocalNotification");
		NotificationManager.Instance.CancelAll();
	}

	public static void SetNoBackupFlag(string path)
	{
	}
}
