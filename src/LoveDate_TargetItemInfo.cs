/*
 * Displays one selectable date partner in the target list with their name, note, icon and invite
 * button. Clicking a partner that is not already selected records whether that NPC has sent an
 * invite, refreshes all highlights, and selects the partner without accepting. ReceiveNpcInvite
 * selects the partner again with acceptance, but only when the item is already the selected one.
 */
using UnityEngine;

public class LoveDate_TargetItemInfo : MonoBehaviour
{
    //選取狀態物件
    public UISprite[] selectStatus = null;
    //目標名稱
    public UILabel targetName = null;
    //目標格言
    public UILabel targetSlogan = null;
    //目標圖標
    public UISprite targetIcon = null;
    //目標收到好友邀請
    public GameObject receiveInviteButton = null;

    //目標ID
    public int targetID { get; private set; }

    void Start()
    {
    }

    /// <summary>
    /// 點擊目標
    /// </summary>
    void OnClick()
    {
        //如果已經是選去狀態
        if (SWDApplication.instance.loveDateSystem.selectTargetGUID == targetID)
        {
            return;
        }

        // npcInvite is set before selection so that later steps, such as ShowSpeech in
        // LoveDate_TargetInfo, read the invite state for this NPC.
        SWDApplication.instance.loveDateSystem.npcInvite = SWDApplication.instance.roleSystem.CheckNpcInvite(targetID);

        SWDApplication.instance.loveDateSystem.RefreshTargetSelectStatus(targetID);
        
        // The false argument marks an ordinary selection. ReceiveNpcInvite passes true for the
        // same ID.
        SWDApplication.instance.loveDateSystem.SelectTarget(targetID, false);
    }

    /// <summary>
    /// 設置目標資訊
    /// </summary>
    /// <param name="targetGUID"></param>
    public void SetTargetItemInfo(int targetGUID)
    {
        // targetID is set before the lookup, so clicks still use this ID even if no NpcLoveDate
        // template exists.
        targetID = targetGUID;
        S_NpcLoveDate_Tmp dateNpcTmp = GameDataDB.NpcLoveDateDB.GetData(targetID);
        if (dateNpcTmp == null)
        {
            return;
        }

        ChangeSelectStatus(false);

        S_NpcData_Tmp npcDataTmp = GameDataDB.NpcDataDB.GetData(dateNpcTmp.GUID);
        if (npcDataTmp != null)
        {
            // The name label keeps its previous text when no NpcData template matches.
            targetName.text = npcDataTmp.ArtsName;
        }

        targetSlogan.text = dateNpcTmp.NpcNote;

        targetIcon.spriteName = "Lovedate_Man_" + dateNpcTmp.GUID;

        // The accept-invite button is visible only while CheckNpcInvite reports an invite for this
        // NPC.
        receiveInviteButton.SetActive(SWDApplication.instance.roleSystem.CheckNpcInvite(targetID));
    }

    /// <summary>
    /// 改變選取狀態
    /// </summary>
    /// <param name="isSelect"></param>
    public void ChangeSelectStatus(bool isSelect)
    {
        selectStatus[0].enabled = isSelect;
        selectStatus[1].enabled = !isSelect;
    }

    /// <summary>
    /// 接受NPC邀請
    /// </summary>
    public void ReceiveNpcInvite()
    {
        // An invite can only be accepted for the partner that is currently selected, so the player
        // has to click the item before using its button.
        if(SWDApplication.instance.loveDateSystem.selectTargetGUID != targetID)
        {
            return;
        }

        SWDApplication.instance.loveDateSystem.SelectTarget(targetID, true);
    }
}
