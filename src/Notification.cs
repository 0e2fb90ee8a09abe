/*
 * Plain data holder for one notification's title texts, content, a seconds count and an active
 * name.
 */
using UnityEngine;

public class Notification
{
	public string m_title;
	public string m_notifiyTitle;
	public string m_content;
	public int m_second;
	public string m_activeName;
	/// <summary>
	/// Strings start empty rather than null, and the seconds count starts at zero.
	/// </summary>
	public Notification()
	{
		m_title = string.Empty;
		m_notifiyTitle = string.Empty;
		m_content = string.Empty;
		m_second = 0;
		m_activeName = string.Empty;
	}
}
