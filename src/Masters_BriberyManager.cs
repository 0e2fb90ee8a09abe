/*
 * Page where the player buys votes with money or diamonds. MastersStart fills each box from
 * MastersCanvassingDB in table order and wires its click to OnClickBox. A click checks the
 * time-out and the cost, then shows a confirm box whose OK button posts the purchase by guid.
 * ReceiveBuyVote then refreshes the vote, money and diamond labels from role data. Entering the
 * page raises the particle camera depth, freezes the avatar and dresses it from the history stored
 * by ReceiveGetEntriesMolding; QuitFinished undoes the camera depth and the freeze.
 */
using UnityEngine;

public class Masters_BriberyManager : MastersPage
{
    [SerializeField]
    GameObject managerBGO;

    [SerializeField]
    GameObject managerFGO;

    [SerializeField]
    GameObject checkBoxGO;

    [SerializeField]
    Masters_BriberyBox[] boxs;

    [SerializeField]
    UILabel uiLabVote;

    [SerializeField]
    UILabel uiLabMoney;

    [SerializeField]
    UILabel uiLabDiamond;

    /// <summary>
    /// Set on every click that passes the time-out check, even when the cost check then fails;
    /// OnClickCheckBoxOK posts whatever it holds.
    /// </summary>
    int currGuid;

    Camera particalCamera;

    /// <summary>
    /// Last history reply; null until ReceiveGetEntriesMolding runs, and passed as it stands to
    /// SetAvatarClothes on entry.
    /// </summary>
    S_MastersHistory userData;

    public override void MastersAwake()
    {
        base.MastersAwake();
        // Looked up once by name and cached; later code checks it for null before changing its
        // depth.
        if (particalCamera == null)
        {
            particalCamera = GameObject.Find("ParticleCamera").camera;
        }
    }

    public override void MastersStart()
    {
        base.MastersStart();
        SetBoxData();
    }

    public override void OnEnterPage(object obj)
    {
        base.OnEnterPage(obj);
        MapSystem.instance.mapTableSystem.StatusUISwitch(true);
        SWDApplication.instance.mastersSystem.newsManager.OpenNewsPage(true);
        SWDApplication.instance.mastersSystem.SetAvatarClothes(userData, true);
        SetVote(SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iCanvassingCount);
        SetMoney(SWDApplication.instance.roleSystem.GetRole_Money());
        SetDiamond(SWDApplication.instance.roleSystem.GetRole_Diamond());
        // Depth 5 while this page is shown; QuitFinished sets it to 10.
        if (particalCamera != null)
        {
            particalCamera.depth = 5;
        }
        // The freeze stays on until QuitFinished turns it off, so these two calls pair up.
        SWDApplication.instance.avatarSystem.FreezeSwitch(true);
    }

    public override void QuitFinished()
    {
        base.QuitFinished();
        SWDApplication.instance.avatarSystem.SetAvatarActive(true);
        if (particalCamera != null)
        {
            particalCamera.depth = 10;
        }
        SWDApplication.instance.avatarSystem.FreezeSwitch(false);
    }

    public override GameObject[] GetFadeInGOs()
    {
        return new GameObject[2] { managerBGO, managerFGO };
    }

    public override GameObject[] GetFadeOutGOs()
    {
        // The confirm box fades out with the page but is not in the fade-in list, because it only
        // appears after a box is clicked.
        return new GameObject[3] { managerBGO, managerFGO, checkBoxGO };
    }

    public void OnClickReturn()
    {
        // Order: the wear is reset, then the previous page opens, then the news page closes in
        // example mode, the same mode OnEnterPage opened it in.
        SWDApplication.instance.mastersSystem.ResetRoleWear(false);
        SWDApplication.instance.mastersSystem.PrevPage();
        SWDApplication.instance.mastersSystem.newsManager.CloseNewsPage(true);
    }

    public void SetBoxData()
    {
        if (boxs == null)
        {
            return;
        }

        // The cursor is reset and then advanced once per box, including null boxes, so box i
        // always takes row i; if boxs[1] is null, boxs[2] still gets the third row.
        GameDataDB.MastersCanvassingDB.ResetByOrder();

        for (int i = 0; i < boxs.Length; i++)
        {
            S_MastersCanvassing_Tmp mct = GameDataDB.MastersCanvassingDB.GetDataByOrder();

            if (boxs[i] == null)
            {
                continue;
            }
            // Money wins when both costs are positive; when neither is, the icon and price keep
            // whatever they showed before.
            if (mct.CostMoney > 0)
            {
                boxs[i].SetSpendType("Icon_Money");
                boxs[i].SetSpend(mct.CostMoney);
            }
            else if (mct.CostDiamond > 0)
            {
                boxs[i].SetSpendType("Icon_Gem");
                boxs[i].SetSpend(mct.CostDiamond);
            }
            boxs[i].SetGetVote(mct.Quota);
            boxs[i].guid = mct.GUID;
            boxs[i].onClickBox = OnClickBox;
        }
    }

    void SetVote(int vote)
    {
        if (uiLabVote != null)
        {
            uiLabVote.text = vote.ToString();
        }
    }

    public void SetMoney(int money)
    {
        if (uiLabMoney != null)
        {
            uiLabMoney.text = money.ToString();
        }
    }

    public void SetDiamond(int diamond)
    {
        if (uiLabDiamond != null)
        {
            uiLabDiamond.text = diamond.ToString();
        }
    }

    public void OnClickAddMoney()
    {

    }

    public void OnClickAddDiamond()
    {

    }

    void OnClickBox(int guid)
    {
        // A timed-out event shows a confirm window and returns before currGuid changes.
        if (SWDApplication.instance.mastersSystem.CheckTimeOut())
        {
            SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.Masters_TimeOut);
            return;
        }

        currGuid = guid;
        S_MastersCanvassing_Tmp mct = GameDataDB.MastersCanvassingDB.GetData(currGuid);
        // A guid with no table row skips the cost checks and still opens the confirm box.
        if (mct != null)
        {
            // CheckCostItem gets -1 with the diamond cost, then -2 with the money cost only if the
            // first passed; any failure ends the click without the confirm box.
            bool valid = SWDApplication.instance.shoppingMallSystem.CheckCostItem(-1, mct.CostDiamond);
            if (valid)
            {
                valid = SWDApplication.instance.shoppingMallSystem.CheckCostItem(-2, mct.CostMoney);
            }

            if (!valid)
            {
                return;
            }
        }
        UIFade.FadeInFadeOut(checkBoxGO, null, null, null, true);
    }

    public void OnClickCheckBoxOK()
    {
        // The confirm box starts fading out before the request is sent; the labels change only
        // later, in ReceiveBuyVote.
        UIFade.FadeOutFadeIn(checkBoxGO, null, null, null, 0.0f, true);
        PostBuyVote(currGuid);
    }

    public void OnClickCheckBoxReturn()
    {
        UIFade.FadeOutFadeIn(checkBoxGO, null, null, null, 0.0f, true);
    }

    // 送：取得 歷史&詳細（Molding）
    public void PostGetEntriesMolding()
    {
        // Asks for the current-type history of the player's own role in this week's schedule.
        JsonSlot_Masters.GetMastersHistory(SWDApplication.instance.mastersSystem.GetWeeklyScheduleDBFID(), ENUM_GetMastersHistoryType.ENUM_GetMastersHistoryType_Now, SWDApplication.instance.roleSystem.GetRoleID());
    }

    // 收：取得 歷史&詳細（Molding）
    public void ReceiveGetEntriesMolding(S_MastersHistory userData)
    {
        this.userData = userData;
    }

    void PostBuyVote(int guid)
    {
        JsonSlot_Masters.MastersCanvassing(SWDApplication.instance.mastersSystem.GetWeeklyScheduleDBFID(), guid);
    }

    public void ReceiveBuyVote()
    {
        // Re-reads every figure from role data rather than adjusting by the box's cost, then
        // resets the map table values.
        SetVote(SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iCanvassingCount);
        SetMoney(SWDApplication.instance.roleSystem.GetRole_Money());
        SetDiamond(SWDApplication.instance.roleSystem.GetRole_Diamond());
        MapSystem.instance.mapTableSystem.ResetValue();
    }
}
