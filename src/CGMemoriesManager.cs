using UnityEngine;

/// <summary>
/// 聲演關係圖鑑 (舊版 CGMemoriesUI): 章節列表與小節列表兩個頁面
/// </summary>
public class CGMemoriesManager : MonoBehaviour
{
    [SerializeField]
    CGMemoriesSetupList chapterList;

    public CGMemoriesSetupList sessionList;

    /// <summary>
    /// 關閉所有圖鑑頁面 (播放劇情時)
    /// </summary>
    public void CloseAllCGPanel()
    {
        if (chapterList != null)
            chapterList.gameObject.SetActive(false);
        if (sessionList != null)
            sessionList.gameObject.SetActive(false);
    }

    /// <summary>
    /// 開啟預設頁面, 即章節列表
    /// </summary>
    public void OpenDefaultCGPanel()
    {
        if (chapterList != null)
            chapterList.gameObject.SetActive(true);
    }
}
