using UnityEngine;

/// <summary>
/// 網頁公告: 開啟時顯示公告網頁 (webview), Hide 關閉公告
/// </summary>
public class UI_WebBulletinBoard : MonoBehaviour
{
    public WebView webview = new WebView();

    void OnEnable()
    {
        webview.Show();
    }

    public void Hide()
    {
        webview.Hide();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 設備上的網頁視窗; 沒有網頁元件, 只記錄是否顯示
    /// </summary>
    [System.Serializable]
    public class WebView
    {
        public bool isShow;

        public void Show()
        {
            isShow = true;
        }

        public void Hide()
        {
            isShow = false;
        }
    }
}
