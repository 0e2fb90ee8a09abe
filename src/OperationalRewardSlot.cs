/*
 * Shows one reward tier: its title, up to four reward icons and one action button. The state is
 * chosen in priority order. An already-claimed bit wins first. Otherwise a deposit progress check,
 * a store-pay bitmask check or a generic progress check applies, depending on the record's type.
 * Claiming sends a request by the tier's GUID, and going to pay closes the whole reward panel.
 */
using UnityEngine;

public class OperationalRewardSlot : MonoBehaviour {

    public OperationalRewardUIManage uiManager;
    [SerializeField] private UILabel m_RewardTitle;
    private S_OperationalReward_Tmp m_RewardData;
    [SerializeField]private UIButton m_GetReward;
    [SerializeField]private UISprite m_GetRewardIcon;

    [SerializeField]private UIButton m_AlreadyGetReward;
    [SerializeField]private UIButton m_GoPay;
    private int m_Index;

    /// <summary>
    /// Initial indexes all four slots in each array, so each one needs four elements.
    /// </summary>
    [SerializeField]private UISprite[] m_Icon = new UISprite[4];
    [SerializeField]private UILabel[] m_RewardName = new UILabel[4];
    [SerializeField]private UILabel[] m_Count = new UILabel[4];
    [SerializeField]private int CLOTHS_WIDTH = 135;
    [SerializeField]private int CLOTHS_HEIGHT = 120;
    [SerializeField]private int ITEM_SIZE = 80;

    public void Initial(S_OperationalReward_Tmp sRewardData ,int iIndex, S_OperationalReward sOperationalReward) {
    m_Index = iIndex;
    m_RewardData = sRewardData;
    m_RewardTitle.text = sRewardData.Nevin;
        var iRewardList = sRewardData.m_AllReward;
        int iRewardCount = iRewardList.Count;
    // Hides every slot first, so slots beyond this tier's reward count stay hidden when the slot
    // is reused.
    for(int i = 0;i < 4;i++){
        m_Icon[i].gameObject.SetActive(false);
        m_Count[i].gameObject.SetActive(false);
    }
    // Rewards beyond the fourth are not displayed.
    for(int i = 0;i < iRewardCount && i < 4;i++){
    ActivityTool.RewardDataInfo iData = 
        ActivityTool.GetIconData(sRewardData.m_AllReward[i].RewardGUID,sRewardData.m_AllReward[i].RewardType);
    if(iData == null) return;
    // Reuses or attaches an ItemExplainButton. Clothes map to the clothes award kind, and every
    // other goods type maps to the item kind.
    ItemExplainButton go = m_Icon[i].gameObject.GetComponent<ItemExplainButton>();
    if(go == null) go = m_Icon[i].gameObject.AddComponent<ItemExplainButton>();
    go.SetData(iData.GUID, iData.e_Type == ENUM_GoodsType.ENUM_GoodsType_Clothes ? ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Clothes : ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item);
        m_Icon[i].atlas = ResourceManager.Instance.GetUI(iData.m_AtlasName);
        m_Icon[i].spriteName = iData.m_IconSpritName;
    
        m_RewardName[i].text = iData.m_Name;
        m_Count[i].text = sRewardData.m_AllReward[i].RewardCount.ToString();
    
        // Clothes get the wider CLOTHS size, while items and furniture get the square ITEM_SIZE.
        // Any other type keeps whatever size the sprite already had.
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

        // All three buttons are reset so that at most one of them is shown after the checks below.
        m_AlreadyGetReward.gameObject.SetActive(false);
        m_GetReward.gameObject.SetActive(false);
        m_GoPay.gameObject.SetActive(false);

        // The tier's Flag bit in sFlag marks it as claimed, which overrides every progress check.
        if(sOperationalReward.sFlag.GetFlag(m_RewardData.Flag)){
            m_AlreadyGetReward.gameObject.SetActive(true);
        }else
        if(sOperationalReward.emType == ENUM_OperationalRewardType.ENUM_OperationalRewardType_CreateRoleDeposit){
        if(sOperationalReward.iValue >= m_RewardData.Cost){
            m_GetReward.gameObject.SetActive(true);
            UIEventListener.Get(m_GetReward.gameObject).onClick = OnGetReward;
        }else{
            m_GoPay.gameObject.SetActive(true);
            UIEventListener.Get(m_GoPay.gameObject).onClick = OnGoPay;
        }
    }else
        if(sOperationalReward.emType == ENUM_OperationalRewardType.ENUM_OperationalRewardType_StorePay){
        S_Flag_32 mFlag32 = new S_Flag_32();
        mFlag32.Init();
        mFlag32.flagData = System.Convert.ToUInt32(sOperationalReward.iValue);
        if(mFlag32.GetFlag(m_RewardData.Flag)){
            m_GetReward.gameObject.SetActive(true);
            UIEventListener.Get(m_GetReward.gameObject).onClick = OnGetReward;
        }else{
            m_GoPay.gameObject.SetActive(true);
            UIEventListener.Get(m_GoPay.gameObject).onClick = OnGoPay;
        }
    }
        else {
        if(sOperationalReward.iValue >= m_RewardData.Cost){
            m_GetReward.gameObject.SetActive(true);
            UIEventListener.Get(m_GetReward.gameObject).onClick = OnGetReward;
        }else{
            m_GetReward.gameObject.SetActive(true);
            m_GetReward.enabled = false;
            m_GetRewardIcon.color = Color.black;
        }
    }

    }

    public void OnGetReward(GameObject go) {
        // Only sends the claim request by the tier's GUID; the slot's own display is not changed
        // here.
        JsonSlot_Reward.GetOperationalReward(m_RewardData.GetGUID());
    }
    /// <summary>
    /// Closes the entire reward panel through uiManager, which must be assigned, after switching
    /// the main buttons and opening the main UI.
    /// </summary>
    public void OnGoPay(GameObject go) {
        UI_MainButtonControl.instance.Switch_1(true,0.55f);
        SWDApplication.instance.userGuideSystem.OpenMainUI();
        Destroy(uiManager.gameObject);
    }
}
