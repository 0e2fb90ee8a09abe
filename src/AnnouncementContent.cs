/*
 * Holds one announcement's title, body and link, filled by SetAnnouncementContent; a click opens
 * the link in the browser only if it is non-empty and contains "http".
 */
using UnityEngine;

public class AnnouncementContent : MonoBehaviour
{
    public UILabel title;

    public UILabel content;

    private string websiteUrl;

    public void SetAnnouncementContent(string sTitle, string sContent, string url)
    {
        title.text = sTitle;

        content.text = sContent;

        websiteUrl = url;
    }

    private void OnClick()
    {
        if (!string.IsNullOrEmpty(websiteUrl) && websiteUrl.Contains("http"))
        {
            Application.OpenURL(websiteUrl);
        }
    }
}
