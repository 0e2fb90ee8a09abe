using UnityEngine;

/// <summary>
/// Room background screen: registers itself with the room system, sets furniture backgrounds from
/// the room level, and shows upgrade messages queued in the room system.
/// </summary>
public class RoomBGUI : MonoBehaviour {

    [SerializeField]
    private RoomFurn[] furns;

    //訊息Box
    [SerializeField]
    private GameObject messageGO;
    [SerializeField]
    private GameObject msgMaskeGO;
    [SerializeField]
    private GameObject managerGo;
    [SerializeField]
    private UILabel uiLab;

    [SerializeField]
    private bool m_IsUpdate = true;

    private void Awake()
    {
        // Registered in Awake so the room system can reach this screen before Start runs.
        SWDApplication.instance.roomSystem.roomUI = this;
    }

	// Use this for initialization
	void Start () {
        if (furns != null)
        {
            for (int i = 0; i < furns.Length; i++)
            {
                if (furns[i] != null)
                {
                    furns[i].onClickBG += OnClickBG;
                }
            }
        }

        InitRoomBG();
    }

    private void InitRoomBG()
    {
        for(int i =0;i< furns.Length; i++)
        {
            // Null slots are skipped, as in Start.
            if (furns[i] != null)
            {
                furns[i].ChangeBGUI(SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iRoomLevel);
            }
        }
    }


    /// <summary>
    /// Each time m_IsUpdate is cleared, at most one queued background change is taken per frame.
    /// m_IsUpdate is then set again, so the next item waits until the message box is confirmed, or
    /// for a trophy, which shows none, until the next frame.
    /// </summary>
    private void Update()
    {
        if (!m_IsUpdate)
        {
            if (SWDApplication.instance.roomSystem.updateItem.Count >0)
            {
                m_IsUpdate = true;
                RoomSystem.UpdateBuffer uB = SWDApplication.instance.roomSystem.GetUpdateBG();
                SetRoomBG(uB);
            }
            else
            {
                m_IsUpdate = true;
            }
            
        }
    }

    private void SetRoomBG(RoomSystem.UpdateBuffer uB)
    {
        if (furns == null)
            return;
        for (int i = 0; i < furns.Length; i++)
        {
            // Null slots are skipped, as in Start.
            if (furns[i] == null)
                continue;

            switch (uB.rooBG)
            {
                // A Deep upgrade changes the Deep and Bed pieces and shows message 8001; Closet
                // shows 8002; Trophy changes silently. The message is faded in once per furniture
                // entry in the loop.
                case ERoomBG.Deep:
                    if (furns[i].roomBG == ERoomBG.Deep || furns[i].roomBG == ERoomBG.Bed)
                    {
                        furns[i].ChangeBGUI(uB.bgGuid);
                    }
                    if (uiLab != null)
                    {
                        uiLab.text = SentenceManager.GetSystemSentence(8001);
                    }
                    UIFade.FadeOutFadeIn(null, new GameObject[] { msgMaskeGO, messageGO, managerGo });
                    break;
                case ERoomBG.Closet:
                    if (furns[i].roomBG == uB.rooBG)
                    {
                        furns[i].ChangeBGUI(uB.bgGuid);
                    }
                    if (uiLab != null)
                    {
                        uiLab.text = SentenceManager.GetSystemSentence(8002);
                    }
                    UIFade.FadeOutFadeIn(null, new GameObject[] { msgMaskeGO, messageGO, managerGo });
                    break;
                case ERoomBG.Trophy:
                    if (furns[i].roomBG == uB.rooBG)
                    {
                        furns[i].ChangeBGUI(uB.bgGuid);
                    }
                    // No message box follows, so the next queued upgrade is taken at once.
                    m_IsUpdate = false;
                    break;
            }
        }
       
    }


    private void OnClickBG(ERoomBG bg)
    {
        
    }

    /// <summary>
    /// 確認是否有升級提示
    /// </summary>
    public void OnClickConfirm()
    {
        UIFade.FadeOutFadeIn(messageGO, null, OnMsgBoxFadeOut);
    }

    /// <summary>
    /// Closing the box clears m_IsUpdate, so Update takes the next queued upgrade, if any.
    /// </summary>
    void OnMsgBoxFadeOut(object obj)
    {
        msgMaskeGO.SetActive(false);
        managerGo.SetActive(false);
        m_IsUpdate = false;
    }

    public void CheckShowMessage()
    {
        m_IsUpdate = false;
    }


    public void OnClickVisit()
    {
        
    }

    public void OnReceiveFriendRoomData(S_VisitData visitData)
    {
        GameObject visitRoot = ResourceManager.Instance.GetGameObjectPrefab("VisitRoot");
        if(visitRoot != null)
        {
            GameObject go = Instantiate(visitRoot) as GameObject;
            VisitManager visitM = go.GetComponent<VisitManager>();
            if (visitM != null)
            {
                visitM.OpenVisitRoom(visitData, null, OnVisitFinished);
            }
            else
            {
                SWDApplication.UniWarningDebug("ERROR:拜訪資料NULL!");
            }
        }
        else
        {
            SWDApplication.UniWarningDebug("ERROR:未設置拜訪介面。");
        }
        
    }

    private void OnVisitFinished(object obj)
    {
        // After a visit, the player's own wear is put back on the avatar.
        SWDApplication.instance.mastersSystem.ResetRoleWear(false);
    }

    public void OnClickReturn()
    {
        
    }

    /// <summary>
    /// 朋友列表 - 拜訪按鈕按下
    /// </summary>
    public void OnClickFriend()
    {
        
    }
    
    private void SetRoomBG(int iRoomLevel)
    {
        for (int i = 0; i < furns.Length; i++)
        {
            if (furns[i] != null)
            {
                furns[i].ChangeBGUI(iRoomLevel);
            }
        }
    }
}
