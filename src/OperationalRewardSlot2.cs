/*
 * Shows one tier of a day-by-day reward sequence, labelled by day number. The tier is actionable
 * only if its Flag equals iNowRewardGetCount and nothing has been claimed today (iToDayGet 0).
 * Four progress types are handled: deposit types offer Go Pay when short of Cost, and consume
 * types show a disabled Claim button instead. A separate progress label appears on at most one
 * tier: today's open tier, or the tier just below it after today's claim.
 */
using UnityEngine;

public class OperationalRewardSlot2 : MonoBehaviour {

    public OperationalRewardUIManage uiManager;
    private S_OperationalReward_Tmp m_RewardData;
    [SerializeField]private UIButton m_GetReward;

    [SerializeField]private UIButton m_AlreadyGetReward;
    [SerializeField]private UIButton m_GoPay;
    [SerializeField]private UILabel m_TodayCount;
    [SerializeField]private UILabel m_ItemName;

    private int m_Index;

    [SerializeField]private UISprite m_ButtonIcon;
    [SerializeField]private UISprite[] m_Icon = new UISprite[4];
    [SerializeField]private UILabel[] m_RewardName = new UILabel[4];
    [SerializeField]private UILabel[] m_Count = new UILabel[4];
    [SerializeField]private int CLOTHS_WIDTH = 135;
    [SerializeField]private int CLOTHS_HEIGHT = 120;
    [SerializeField]private int ITEM_SIZE = 80;

    /// <summary>
    /// iNowRewardGetCount is matched against each tier's Flag to find the tier that is open today.
    /// </summary>
    public void Initial(S_OperationalReward_Tmp sRewardData ,int iIndex, S_OperationalReward sOperationalReward,int iNowRewardGetCount) {
    m_Index = iIndex;
    m_RewardData = sRewardData;
        var iRewardList = sRewardData.m_AllReward;
        int iRewardCount = iRewardList.Count;
    for(int i = 0;i < 4;i++){
        m_Icon[i].gameObject.SetActive(false);
        m_Count[i].gameObject.SetActive(false);
    }
    for(int i = 0;i < iRewardCount && i < 4;i++){
    ActivityTool.RewardDataInfo iData = 
        ActivityTool.GetIconData(sRewardData.m_AllReward[i].RewardGUID,sRewardData.m_AllReward[i].RewardType);
    // A reward whose icon data is missing is skipped, and its slot stays hidden from the reset
    // above.
    if(iData == null) continue;
    ItemExplainButton go = m_Icon[i].gameObject.GetComponent<ItemExplainButton>();
    if(go == null) go = m_Icon[i].gameObject.AddComponent<ItemExplainButton>();
    go.SetData(iData.GUID, iData.e_Type == ENUM_GoodsType.ENUM_GoodsType_Clothes ? ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Clothes : ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item);
        m_Icon[i].atlas = ResourceManager.Instance.GetUI(iData.m_AtlasName);
        m_Icon[i].spriteName = iData.m_IconSpritName;
    
        m_RewardName[i].text = iData.m_Name;
        m_Count[i].text = sRewardData.m_AllReward[i].RewardCount.ToString();
    
        switch(iData.e_Type)
    {
        case ENUM_GoodsType.ENUM_GoodsType_Item :
            m_Icon[i].width = ITEM_SIZE;
            m_Icon[i].height = ITEM_SIZE;
            m_Count[i].gameObject.SetActive(true);
        break;
        case ENUM_GoodsType.ENUM_GoodsType_Clothes :
            m_Icon[i].width = CLOTHS_WIDTH;
            m_Icon[i].height = CLOTHS_HEIGHT;
            m_Count[i].gameObject.SetActive(false);
        break;
        case ENUM_GoodsType.ENUM_GoodsType_Furniture :
            m_Icon[i].width = ITEM_SIZE;
            m_Icon[i].height = ITEM_SIZE;
            m_Count[i].gameObject.SetActive(false);
        break;
    }
        m_Icon[i].gameObject.SetActive(true);
        m_Count[i].gameObject.SetActive(true);
    }

        // The day label is 1-based, so the tier at index 0 reads as day 1.
        m_ItemName.text = string.Format(SentenceManager.GetSystemSentence(32022), iIndex + 1);

        m_AlreadyGetReward.gameObject.SetActive(false);
        m_GetReward.gameObject.SetActive(false);
        m_GoPay.gameObject.SetActive(false);

        // A set claimed bit wins over every other state and shows only the claimed button.
        if(sOperationalReward.sFlag.GetFlag(m_RewardData.Flag)){
            m_AlreadyGetReward.gameObject.SetActive(true);
        }else
        if(sOperationalReward.emType == ENUM_OperationalRewardType.ENUM_OperationalRewardType_CreateRoleDeposit ||
             sOperationalReward.emType == ENUM_OperationalRewardType.ENUM_OperationalRewardType_CreateRoleConsume ||
             sOperationalReward.emType == ENUM_OperationalRewardType.ENUM_OperationalRewardType_ActiveDeposit||
             sOperationalReward.emType == ENUM_OperationalRewardType.ENUM_OperationalRewardType_ActiveConsume){
        // Only today's tier can act. For example, with count 3 and iToDayGet 0, the tier whose
        // Flag is 3 gets a button and the others get none.
        if(sOperationalReward.iToDayGet == 0 && m_RewardData.Flag == iNowRewardGetCount){
            // Reaching Cost enables Claim whatever the type.
            if(sOperationalReward.iValue >= m_RewardData.Cost){
                m_GetReward.gameObject.SetActive(true);
                UIEventListener.Get(m_GetReward.gameObject).onClick = OnGetReward;
            }else if (sOperationalReward.emType == ENUM_OperationalRewardType.ENUM_OperationalRewardType_CreateRoleDeposit || 
                      sOperationalReward.emType == ENUM_OperationalRewardType.ENUM_OperationalRewardType_ActiveDeposit)
            {
                m_GoPay.gameObject.SetActive(true);
                UIEventListener.Get(m_GoPay.gameObject).onClick = OnGoPay;
            }
            else if (sOperationalReward.emType == ENUM_OperationalRewardType.ENUM_OperationalRewardType_CreateRoleConsume ||
                     sOperationalReward.emType == ENUM_OperationalRewardType.ENUM_OperationalRewardType_ActiveConsume)
            {
                m_GetReward.gameObject.SetActive(true);
                m_GetReward.enabled = false;
                m_ButtonIcon.color = Color.black;
            }

            
        }
    }

    // After today's claim (iToDayGet 1), progress moves to the tier one below the count. For
    // example, with count 4 the tier whose Flag is 3 shows "iValue/Cost".
    m_TodayCount.gameObject.SetActive(false);
    if(sOperationalReward.iToDayGet == 0 && m_RewardData.Flag == iNowRewardGetCount){
        m_TodayCount.text = "" + sOperationalReward.iValue + "/" + m_RewardData.Cost;
        m_TodayCount.gameObject.SetActive(true);
    }
    else if(sOperationalReward.iToDayGet == 1 && m_RewardData.Flag == iNowRewardGetCount-1)
    {
        m_TodayCount.text = "" + sOperationalReward.iValue + "/" + m_RewardData.Cost;
        m_TodayCount.gameObject.SetActive(true);
    }
}

    public void OnGetReward(GameObject go) {
        // Only sends the claim request by the tier's GUID, with no local refresh.
        JsonSlot_Reward.GetOperationalReward(m_RewardData.GetGUID());
    }
    /// <summary>
    /// Destroys the whole reward panel through uiManager, which must be assigned, after opening the
    /// main UI.
    /// </summary>
    public void OnGoPay(GameObject go) {
        UI_MainButtonControl.instance.Switch_1(true,0.55f);
        SWDApplication.instance.userGuideSystem.OpenMainUI();
        Destroy(uiManager.gameObject);
    }
}
