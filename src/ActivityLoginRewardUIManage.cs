/*
 * Drives a paged login-reward screen. OpenUI initialises each page with its index and fades in;
 * when the fade ends, the avatar is placed and input unlocks. Turning a page clears m_IsCanInput,
 * advances ActivityLoginRewardSys, and asks every page to animate; only the last page's finish
 * callback restores input, the avatar and the paging buttons. Claiming a reward also locks input
 * until OnGetRewardSuccess, and both act on the Center page. BackLobby fades out, and
 * FadeOutFinish restores the entrance button, music and message callback, then destroys this
 * object.
 */
using UnityEngine;


public class ActivityLoginRewardUIManage : MonoBehaviour
{
    //頁面類型
    public enum Page_Type
    {
        Pre,
        Center,
        Next,
        Max,
    }

    /// <summary>
    /// Default spacing of 138 across and -190 down between boxes.
    /// </summary>
    public Vector3 m_BoxPosInterval = new Vector3(138f, -190f, 0f); //寶箱之間的距離
    [SerializeField] AcitvityLoginRewardPage[] m_Pages;    //Page的Prefab
    [SerializeField] GameObject[] m_FadeObj;                          //淡出淡入物件
    [SerializeField] GameObject m_NextBtn;                 //下一頁
    [SerializeField] GameObject m_PreBtn;                  //上一頁

    [SerializeField] Vector3 m_AvartaScale;                 //頭像縮放
    [SerializeField] Vector3 m_AvartaPosition;              //頭像位置
    [SerializeField] float m_AvartaDepth;                  //頭像深度

    /// <summary>
    /// Stays false until the fade-in finishes, so paging and claiming are ignored during it.
    /// </summary>
    bool m_IsCanInput = false;

    void OnDestroy()
    {
        // Resets the avatar however the object is destroyed, including through FadeOutFinish.
        ActivityTool.ResetOriginalAvatar(true);
    }

    //開始界面
    public void OpenUI()
    {
        if (m_Pages == null)
        {
            return;
        }

        for (int i = 0; i < m_Pages.Length; i++)
        {
            m_Pages[i].Initial(i, this);
        }

        UIFade.FadeInFadeOut(m_FadeObj, null, FadeInFinish, null, true);      //淡入
    }

    //淡入結束
    void FadeInFinish(object iObj)
    {
         ActivityLoginRewardSys.instance.InitialAvarta(m_AvartaPosition, m_AvartaScale, m_AvartaDepth, true);
         m_IsCanInput = true;
    }

    //下一頁
    public void OnNext()
    {
        ChangePage(true);
    }

    //上一頁
    public void OnPre()
    {
       ChangePage(false);
    }

    //換頁
    void ChangePage(bool iIsNext)
    {
        ActivityTool.EnableAvarta(false);
        if (m_Pages == null)
        {
            return;
        }

        // The system's page limit is checked before the input lock, so a move past either end is
        // refused even while input is open.
        if (!ActivityLoginRewardSys.instance.IsCanChange(iIsNext))   //不能翻頁
        {
            return;
        }

        if (!m_IsCanInput)
        {
            return;
        }

        // Locked here so a second click cannot start another change while pages are still
        // animating.
        m_IsCanInput = false;

       // 更新臨時資料和方向
        if (iIsNext)
        {
            ActivityLoginRewardSys.instance.Next();
        }
        else
        { 
           ActivityLoginRewardSys.instance.previous();
        }

        for (int i = 0; i < m_Pages.Length; i++)
        {
            // Only the last page gets CangePageFinish, so input, avatar and buttons come back
            // once, when that page reports it is done.
            if (i == m_Pages.Length - 1)
            {
                m_Pages[i].ChangePage(iIsNext, CangePageFinish);
            }
            else
            {
                m_Pages[i].ChangePage(iIsNext, null);
            }
        }
    }

    //換頁完畢
    void CangePageFinish()
    {
        ActivityTool.EnableAvarta(true);
        m_IsCanInput = true;
        ActivityLoginRewardSys.instance.EnableChangePageBtn();
    }

    //返回大廳
    public void BackLobby()
    {
        ActivityTool.EnableAvarta(false);
        UIFade.FadeOutFadeIn(m_FadeObj, null, FadeOutFinish, null, 0, true);  //淡出
    }

    //淡出完成
    public void FadeOutFinish(object iObj)
    {
        if (SWDApplication.instance.activitySystem != null)
        {
            UIFade.FadeOutFadeIn(null, SWDApplication.instance.activitySystem.entranceButton.DisableGOs, null, null, 0, true);
        }

        SWDApplication.instance.soundSetting.PlayDefaultBGM();
        
        if (SWDApplication.instance.activitySystem != null && SWDApplication.instance.activitySystem.onMessageFinished != null)
        {
            SWDApplication.instance.activitySystem.onMessageFinished(null);
        }

        // Uses Unity's overloaded null check, which is false once the object has been destroyed.
        if (this != null)
        {
            Destroy(gameObject);        //刪除
        }

        SWDApplication.ReleaseUnusedMemory();

        SWDApplication.instance.userGuideSystem.AdjustMainButtons();
    }

    //是否可以輸入
    public void IsCanInput(bool iIscanInput)
    {
        m_IsCanInput = iIscanInput;
    }

    //顯示UI
    public void EnableUI(bool iEnable)   
    {
        this.gameObject.SetActive(iEnable);
    }

    //顯示換頁按鈕
    public void EnableChangeBtn(bool iIsNext, bool iIsEnable)             
    {
        if (iIsNext)
        {
            m_NextBtn.SetActive(iIsEnable);
        }
        else
        {
             m_PreBtn.SetActive(iIsEnable);
        }
       
    }

    /// <summary>
    /// 傳送要，領取寶箱資料
    /// </summary>
    /// <param name="iBoxIndex">現在的寶箱index</param> 
    public void SendRewardDataToServer(int iBoxIndex)   
    {
        // Input stays locked until OnGetRewardSuccess reopens it.
        m_IsCanInput = false;

        for (int i = 0; i < m_Pages.Length; i++) //改變領取獎勵
        {
            // Stops at the first page marked Center; only that page receives the click.
            if (m_Pages[i].page == Page_Type.Center)
            {
                 m_Pages[i].OnClickRewardBox(iBoxIndex);
                 break;
            }
        }
    }

    public enum GetRewardType   //領取方式
    {
        None,
        TodayReward,            //今日領取
        Got,                    //領取過
        Max,
    }

    //收到領取成功封包
    public void OnGetRewardSuccess()   
    {
        m_IsCanInput = true;

        for (int i = 0; i < m_Pages.Length; i++) //改變領取獎勵
        {
            if (m_Pages[i].page == Page_Type.Center)
            {
                m_Pages[i].ChageRewardType();
                break;
            }
        }
    }
}
