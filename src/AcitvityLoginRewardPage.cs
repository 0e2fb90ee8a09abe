/*
 * Shows one page of a three-page carousel of login-reward packages. Each page is bound to a slot
 * (0, 1 or 2) of ActivityLoginRewardSys and fills its note label and a grid of reward boxes from
 * that slot's template. ChangePage shifts the page's slot by one and sets a slide target, Move
 * runs the slide, and MoveFinish reloads content only for the page that wrapped from one end of
 * the carousel to the other. Box states come from comparing the page's template with the player's
 * current one. A claim is tracked through the index of the selected box.
 */
using UnityEngine;
using System.Collections.Generic;

public class AcitvityLoginRewardPage : MonoBehaviour
{
    [SerializeField]
    private TweenPosition m_Tween;
    [SerializeField]
    private ActivityLoginRewardUIManage.Page_Type e_PageType;
    [SerializeField]
    private UILabel m_RewardContent;
    [SerializeField]
    private ActivityLoginRewardBox m_Box;
    protected ActivityLoginRewardUIManage uiManager;
    private S_ActivityLoginReward_Tmp m_TmpData;
    private List<ActivityLoginRewardBox> m_AllBoxs;
    /// <summary>
    /// Set by ChangePage for the page that wrapped around; Move hides such a page at zero scale and
    /// MoveFinish reloads its data.
    /// </summary>
    private bool m_iIsChageInfo;
    /// <summary>
    /// Pending completion callback; Move only overwrites it with a non-null value, and MoveFinish
    /// clears it after one call.
    /// </summary>
    private Callback m_Callback;
    [SerializeField]
    private UIPanel m_RewardPanel;
    private Vector3 m_ToPos = Vector3.zero;
    /// <summary>
    /// Horizontal step of one page. A page that wraps is placed at plus or minus this value from
    /// the origin instead of being shifted from where it is.
    /// </summary>
    private float m_MoveDistance = 585;
    /// <summary>
    /// Index of the box whose reward is being claimed; written by OnClickRewardBox and read by
    /// ChageRewardType, so the latter needs the former to have run first.
    /// </summary>
    private int m_CrrSelectBox;

    public ActivityLoginRewardUIManage.Page_Type page
    {
        get
        {
            return e_PageType;
        }
    }

    //初始化
    public void Initial(int iPageIndex, ActivityLoginRewardUIManage uiManager)
    {
        // The manager is stored before loading because CreateBox reads its box spacing.
        this.uiManager = uiManager;
        SetData();
    }
    //切換頁
    public void ChangePage(bool iIsNext, Callback iCallback = null)
    {
        // Without the system singleton there is no window of templates to move through, so the
        // page stays where it is.
        if (ActivityLoginRewardSys.instance == null)
        {
            return;
        }
        //確認方向             
        int iIndex = 0;
        bool iIsChageInfo = false;
        // Going forward, every page moves one slot down and slides left; a page already at slot 0
        // wraps to slot 2 and is placed at +585. Example: slot 0 gives index -1, so slot 2, target
        // (585, 0, 0), reload flagged.
        if (iIsNext)
        {
            m_ToPos = this.gameObject.transform.localPosition - new Vector3(m_MoveDistance, 0, 0);

            iIndex = ((int)e_PageType) - 1;
            if (iIndex < 0)
            {
                iIndex = 2;
                m_ToPos = new Vector3(m_MoveDistance, 0, 0);
                iIsChageInfo = true;
            }
        }
        else
        {
            // Going back mirrors this: slot up, slide right, and slot 2 wraps to slot 0 at -585.
            m_ToPos = this.gameObject.transform.localPosition + new Vector3(m_MoveDistance, 0, 0);
            iIndex = ((int)e_PageType) + 1;
            if (iIndex > 2)
            {
                iIndex = 0;
                m_ToPos = new Vector3(-m_MoveDistance, 0, 0);
                iIsChageInfo = true;
            }
        }
        e_PageType = (ActivityLoginRewardUIManage.Page_Type)iIndex;
        m_Tween.from = this.gameObject.transform.localPosition;
        m_Tween.to = m_ToPos;
        m_iIsChageInfo = iIsChageInfo;
        Move(iCallback);
    }

    public void SetData()
    {
        // Reads the template at this page's slot; when the slot is outside the system's list it
        // yields null, and the page keeps its previous label and boxes.
        m_TmpData = ActivityLoginRewardSys.instance.GetTmpData(e_PageType);
        if (m_TmpData == null)
        {
            return;
        }
        m_RewardContent.text = m_TmpData.Note;
        CreateBox();

    }

    /// <summary>
    /// Starts a half-second slide to the target set by ChangePage, with MoveFinish registered to
    /// run when the slide ends.
    /// </summary>
    public void Move(Callback iCallback)
    {
        if (iCallback != null)
        {
            m_Callback = iCallback;
        }
        this.gameObject.GetComponent<TweenPosition>().SetOnFinished(MoveFinish);
        if (m_iIsChageInfo)
        {
            // A wrapped page is hidden at zero scale while it crosses behind the others;
            // MoveFinish restores scale one.
            this.gameObject.transform.localScale = Vector3.zero;
        }
        TweenPosition.Begin(this.gameObject, 0.5f, m_Tween.to);
    }

    /// <summary>
    /// Ends a slide: shows the page again, reloads content if it wrapped, and fires the stored
    /// callback once.
    /// </summary>
    public void MoveFinish()
    {
        this.gameObject.transform.localScale = Vector3.one;
        if (m_iIsChageInfo)
        {
            // Reloading after the slide means the wrapped page takes the template of its new slot,
            // so the system's index window must already be shifted by then.
            SetData();
        }

        if (m_Callback != null)
        {
            m_Callback();
            m_Callback = null;
        }
    }

    /// <summary>
    /// 產生所有box
    /// </summary>
    private void CreateBox()
    {
        // Scrolls the clipped panel back to its start so a new template's boxes do not show at the
        // old scroll offset.
        if (m_RewardPanel != null)
        {
            m_RewardPanel.transform.localPosition = Vector3.zero;
            m_RewardPanel.clipOffset = Vector2.zero;
        }
        Clear();
        m_AllBoxs = new List<ActivityLoginRewardBox>();
        S_ActivityLoginReward_Tmp tmp = ActivityLoginRewardSys.instance.GetNowActivityTmp();
        if (tmp == null)
        {
            return;
        }
        int CrrIndex = 0;
        bool isNow = false;
        ActivityLoginRewardUIManage.GetRewardType iRewardType = ActivityLoginRewardUIManage.GetRewardType.None;

        // Same package as the player's current one: box states follow the current part index. A
        // package with a higher GUID than the current one is not reached yet (None), and a lower
        // one counts as fully claimed (Got).
        if (m_TmpData.GUID.Equals(tmp.GUID))
        {
            isNow = true;
            CrrIndex = ActivityLoginRewardSys.instance.CurrParIndex;

        }
        else if (tmp.GUID < m_TmpData.GUID)
        {
            iRewardType = ActivityLoginRewardUIManage.GetRewardType.None;
        }
        else
        {
            iRewardType = ActivityLoginRewardUIManage.GetRewardType.Got;
        }



        //產生獎勵UI
        if (m_TmpData.m_AllReward != null)
        {
            int yIndex = 0;
            int xIndex = 0;
            // Boxes fill in pairs: xIndex runs 0, 1, then resets as yIndex steps, and the offset
            // is interval.x times yIndex and interval.y times xIndex. Example: reward 3 gets
            // xIndex 1, yIndex 1, and reward 4 gets xIndex 0, yIndex 2.
            for (int i = 0; i < m_TmpData.m_AllReward.Count; i++)
            {
                ActivityTool.RewardDataInfo iconData = ActivityTool.GetIconData(m_TmpData.m_AllReward[i].RewardGUID, m_TmpData.m_AllReward[i].RewardType);
                if (iconData == null)
                {
                    // A reward without icon data stops the loop, so later rewards get no box
                    // either.
                    break;
                }
                if (xIndex > 1)
                {
                    xIndex = 0;
                    yIndex++;
                }
                // Clones the template box under the same parent. Each clone is activated
                // explicitly because the template is deactivated after the first build.
                ActivityLoginRewardBox _Box = GameObject.Instantiate(m_Box) as ActivityLoginRewardBox;
                if (_Box != null)
                {
                    _Box.transform.parent = m_Box.transform.parent;
                    _Box.transform.localScale = Vector3.one;
                    _Box.transform.localPosition = m_Box.transform.localPosition + new Vector3(uiManager.m_BoxPosInterval.x * yIndex, uiManager.m_BoxPosInterval.y * xIndex, 0);

                    if (isNow)
                    {
                        // On the current part, the box is claimable only when the last claim day
                        // differs from the system year day; otherwise today's reward is already
                        // taken. Earlier parts are Got, later ones None.
                        if (i == CrrIndex)
                        {
                            if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iLastActivityLoginRewardDay != SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iSystemYearDay)
                            {
                                _Box.Initial(m_TmpData.m_AllReward[i], iconData, i, ActivityLoginRewardUIManage.GetRewardType.TodayReward);
                               
                            }
                            else
                            {
                                _Box.Initial(m_TmpData.m_AllReward[i], iconData, i, ActivityLoginRewardUIManage.GetRewardType.Got);
                            }
                        }
                        else if (i < CrrIndex)
                        {
                            _Box.Initial(m_TmpData.m_AllReward[i], iconData, i, ActivityLoginRewardUIManage.GetRewardType.Got);
                        }
                        else
                        {
                            _Box.Initial(m_TmpData.m_AllReward[i], iconData, i, ActivityLoginRewardUIManage.GetRewardType.None);
                        }
                    }
                    else
                    {

                        _Box.Initial(m_TmpData.m_AllReward[i], iconData, i, iRewardType);
                    }
                    _Box.gameObject.SetActive(true);
                    m_AllBoxs.Add(_Box);
                }              
                xIndex++;
            }
        }

        // Eight boxes or fewer fit without scrolling, so dragging is turned off; with more, the
        // scroll view is enabled.
        if (m_AllBoxs.Count <= 8)
        {
           m_RewardPanel.GetComponent<UIScrollView>().enabled = false;
        }
        else 
        { 
        m_RewardPanel.GetComponent<UIScrollView>().enabled = true;
        }
        m_Box.gameObject.SetActive(false);
       
    }

    /// <summary>
    /// 清空box
    /// </summary>
    private void Clear()
    {
        // Destroys every clone made by CreateBox and drops the list. The template box is never in
        // the list, so it survives.
        if (m_AllBoxs != null)
        {
            for (int n = 0; n < m_AllBoxs.Count; n++)
            {


                Destroy(m_AllBoxs[n].gameObject);


            }
            m_AllBoxs.Clear();
            m_AllBoxs = null;
        }
    }

    public void OnClickRewardBox(int iIndex)
    {
        // Rejects indices past the last box. A valid index is kept so ChageRewardType can mark the
        // same box after the claim request.
        if (iIndex > m_AllBoxs.Count - 1)
        {
            Debug.Log("AcitvityLoginRewardPage資料錯誤");
            return;
        }
        m_CrrSelectBox = iIndex;
        JsonSlot_Reward.LoginReward();
    }

    public void ChageRewardType()
    {
        // Marks the box chosen in OnClickRewardBox as claimed, which also attaches its explain
        // button.
        m_AllBoxs[m_CrrSelectBox].ChangeType(ActivityLoginRewardUIManage.GetRewardType.Got);
    }
}
