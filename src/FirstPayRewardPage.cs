/*
 * Builds the first-pay reward page from the currently active login-reward template. The page shows
 * the note text, a grid of FirstPayRewardBox clones, and either a claim button or a go-to-pay
 * button depending on whether the role has paid. Initial must run first, because it supplies the
 * manager whose box spacing positions the clones. A claim is sent to the store only when the role
 * has paid and has not already claimed. Going to pay returns to the main UI and destroys the
 * manager's object.
 */
using UnityEngine;
using System.Collections.Generic;

public class FirstPayRewardPage : MonoBehaviour
{
    [SerializeField]
    private TweenPosition m_Tween;
    [SerializeField]
    private UILabel m_RewardContent;
    [SerializeField]
    private UIButton m_GetReward;
    [SerializeField]
    private UIButton m_GoPay;
    [SerializeField]
    public UILabel m_GetRewardContent;
    [SerializeField]
    public UILabel m_BeRewardContent;
    [SerializeField]
    private FirstPayRewardBox m_Box;
    private List<FirstPayRewardBox> m_AllBoxs;

    protected FirstPayRewardUIManage uiManager;
    private S_ActivityLoginReward_Tmp m_TmpData;
    private Vector3 m_ToPos = Vector3.zero;
    private float m_MoveDistance = 585;
    private bool m_iIsChageInfo = false;
    private Callback m_Callback;

    public void Initial(FirstPayRewardUIManage uiManager)
    {
        this.uiManager = uiManager;
        m_TmpData = FirstPayRewardSys.instance.GetNowActivityTmp();
        SetData();
        // Paid roles see the claim button and others see the pay button; the two are never shown
        // together.
        if (SWDApplication.instance.roleSystem.GetRoleProgressFlag(ENUM_RoleProgressFlag.ENUM_RoleProgressFlag_bPay))
        {
            m_GetReward.gameObject.SetActive(true);
            m_GoPay.gameObject.SetActive(false);
        }
        else
        {
            m_GetReward.gameObject.SetActive(false);
            m_GoPay.gameObject.SetActive(true);
        }
    }

    public void SetData()
    {
        m_RewardContent.text = m_TmpData.Note;
        CreateBox();
    }

    private void CreateBox()
    {
        // Destroys the clones from a previous build, so repeated SetData calls do not stack boxes.
        Clear();

        m_AllBoxs = new List<FirstPayRewardBox>();

        int row = 0;
        int column = 0;
        if (m_TmpData == null)
        {   return ;
        }

        int rewardCount = m_TmpData.m_AllReward.Count;
        for (int index = 0; index < rewardCount; index++)
        {
            ActivityTool.RewardDataInfo iconData = ActivityTool.GetIconData(m_TmpData.m_AllReward[index].RewardGUID, m_TmpData.m_AllReward[index].RewardType);
            if (iconData == null)
            {
                // The first reward without icon data ends the loop, so later rewards are not shown
                // even if their own data is fine.
                break;
            }
            // Two cells per group: indexes 0 and 1 fill group 0, indexes 2 and 3 fill group 1, and
            // so on.
            if (column > 1 )
            {
                column = 0;
                row += 1;
            }
            FirstPayRewardBox box = Instantiate(m_Box) as FirstPayRewardBox;
            if (box != null)
            {
                box.transform.parent = m_Box.transform.parent;
                box.transform.localScale = Vector3.one;
                // row steps along x by m_BoxPosInterval.x and column steps along y by
                // m_BoxPosInterval.y. Index 3 therefore sits at (interval.x, interval.y) from the
                // template.
                box.transform.localPosition = m_Box.transform.localPosition + new Vector3(uiManager.m_BoxPosInterval.x * row, uiManager.m_BoxPosInterval.y * column, 0);
                
                box.Initial(m_TmpData.m_AllReward[index], iconData, index);
                box.gameObject.SetActive(true);
                m_AllBoxs.Add(box);
            }
            column++;
        }
        // The template stays hidden, and only the clones are displayed.
        m_Box.gameObject.SetActive(false);
    }

    private void Clear()
    {
        if (m_AllBoxs != null)
        {
            for (int i = 0; i < m_AllBoxs.Count; i++)
            {
                Destroy(m_AllBoxs[i].gameObject);
            }

            m_AllBoxs.Clear();

            m_AllBoxs = null;
        }
    }

    private int m_CrrSelectBox = 0;
    public void OnClickReward()
    {
        // Nothing is sent unless the role has paid and the first-pay reward flag is still unset.
        if (!SWDApplication.instance.roleSystem.GetRoleProgressFlag(ENUM_RoleProgressFlag.ENUM_RoleProgressFlag_bPay)
            || SWDApplication.instance.roleSystem.GetRoleProgressFlag(ENUM_RoleProgressFlag.ENUM_RoleProgressFlag_bFirstPayReward))
        {   return;
        }
        JsonSlot_Store.GetFirstPayReward();
    }

    public void OnClickGoPay()
    {
        SWDApplication.UniWarningDebug("OnClickGoPay");
        ActivityTool.EnableAvarta(false);
        UI_MainButtonControl.instance.Switch_1(true, 0.55f);
        SWDApplication.instance.userGuideSystem.OpenMainUI();
        // Destroying the manager's GameObject closes the first-pay UI after the switch back to the
        // main UI.
        Object.Destroy(uiManager.gameObject);
    }
}
