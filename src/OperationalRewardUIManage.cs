/*
 * Shows and refreshes a reward panel for one operational reward record of the player. OpenUI looks
 * up the template rows for the record's type and group and removes any earlier rows. It then
 * clones one of two slot templates once per row, stacked by a fixed offset. The reward type
 * decides which slot kind is used, how the counter label is filled and how the time note is built.
 * OnGetRewardSuccess later re-reads the record for the remembered type and re-initialises the
 * existing slots in place, so OpenUI must run first. BackLobby fades the panel out, shows the
 * activity entrance objects again and destroys the panel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class OperationalRewardUIManage : MonoBehaviour
{
    /// <summary>
    /// Set by Awake, so it refers to the most recently awakened panel.
    /// </summary>
    public static OperationalRewardUIManage instance { get;private set; }
	
    [SerializeField]
    private GameObject m_FadeObj;
	
    [SerializeField]
    private OperationalRewardSlot m_Slot;

    [SerializeField]
    private OperationalRewardSlot2 m_Slot2;

    /// <summary>
    /// Slots for the StoredTotal, Diamond, LoginDay and StorePay layout; null until OpenUI builds
    /// them and after Clear.
    /// </summary>
    private List<OperationalRewardSlot> m_AllSlots1 = null;

    /// <summary>
    /// Slots for the CreateRoleDeposit, CreateRoleConsume, ActiveDeposit and ActiveConsume layout;
    /// null until OpenUI builds them and after Clear.
    /// </summary>
    private List<OperationalRewardSlot2> m_AllSlots2 = null;

    [SerializeField]
    private Vector3 m_BoxPosInterval = new Vector3(0f, -150f, 0f);

    [SerializeField]
    private UILabel LabelTitle;

    [SerializeField]
    private UILabel LabelContext;

    [SerializeField]
    private UILabel LabelTimeNote;

    [SerializeField]
    private UILabel LabelNowCount;

    /// <summary>
    /// Parent of LabelNowCount; it is hidden for StorePay, which shows no counter.
    /// </summary>
    [SerializeField]
    private GameObject NowCount;

    /// <summary>
    /// Filled only in the deposit/consume layout, from the atlas and sprite of row 0.
    /// </summary>
    [SerializeField]
    private UISprite m_Avatar;

    /// <summary>
    /// Remembered so that OnGetRewardSuccess reads the same slot of sORData that OpenUI showed.
    /// </summary>
    ENUM_OperationalRewardType nowType;

    private void Awake()
    {
        instance = this;
    }

    private void OnDestroy()
    {
    }

    public void OpenUI(S_OperationalReward sOperationalReward)
    {
        nowType = sOperationalReward.emType;

        // Row 0 supplies the shared title, note, time note and avatar for the whole panel.
        List<S_OperationalReward_Tmp> OperatoinalRewardList = S_OperationalReward_Tmp.GetOperationalRewardTmp(sOperationalReward.emType, sOperationalReward.iGroup);
        if ( OperatoinalRewardList.Count >= 0 )
        {
            LabelTitle.text = OperatoinalRewardList[0].Name;
            LabelContext.text = OperatoinalRewardList[0].Note;
        }
        // Old clones are destroyed before new ones are built, so reopening never stacks two sets
        // of rows.
        Clear();
        if ( sOperationalReward.emType == ENUM_OperationalRewardType.ENUM_OperationalRewardType_StoredTotal ||
             sOperationalReward.emType == ENUM_OperationalRewardType.ENUM_OperationalRewardType_Diamond ||
             sOperationalReward.emType == ENUM_OperationalRewardType.ENUM_OperationalRewardType_LoginDay ||
             sOperationalReward.emType == ENUM_OperationalRewardType.ENUM_OperationalRewardType_StorePay )
        {
            m_AllSlots1 = new List<OperationalRewardSlot>();
            for (int i = 0; i < OperatoinalRewardList.Count; ++i)
            {
                // Without a template no rows can be built, so the loop stops and the list stays
                // empty.
                if (null == m_Slot) break;

                OperationalRewardSlot operationalRewardSlot = Instantiate(m_Slot) as OperationalRewardSlot;
                if (null != operationalRewardSlot)
                {
                    S_OperationalReward_Tmp pTmp = OperatoinalRewardList[i];
                    // A null row ends the loop, so rows after it are not shown and the slot count
                    // ends up smaller than the row count.
                    if (null == pTmp) break;

                    operationalRewardSlot.transform.parent = m_Slot.transform.parent;
                    operationalRewardSlot.transform.localScale = Vector3.one;
                    // Example: with the default interval, row 0 sits on the template, row 1 is 150
                    // units lower and row 2 is 300 units lower.
                    operationalRewardSlot.transform.localPosition = m_Slot.transform.localPosition + new Vector3(m_BoxPosInterval.x, m_BoxPosInterval.y * i, 0);
                    operationalRewardSlot.Initial(pTmp, i, sOperationalReward);
                    operationalRewardSlot.uiManager = this;
                    operationalRewardSlot.gameObject.SetActive(true);
                    m_AllSlots1.Add(operationalRewardSlot);
                }
            }
            if( sOperationalReward.emType == ENUM_OperationalRewardType.ENUM_OperationalRewardType_StorePay )
            {
                NowCount.SetActive(false);
            }
            else
            {
                // The sentence id is 32001 plus the enum value of the type, so a type with value 3
                // uses sentence 32004. Its {0} is replaced by the record's iValue.
                LabelNowCount.text = string.Format(SentenceManager.GetSystemSentence(32001 + (int)sOperationalReward.emType), sOperationalReward.iValue);
                NowCount.SetActive(true);
            }
        }
        else if ( sOperationalReward.emType == ENUM_OperationalRewardType.ENUM_OperationalRewardType_CreateRoleDeposit ||
             sOperationalReward.emType == ENUM_OperationalRewardType.ENUM_OperationalRewardType_CreateRoleConsume || 
             sOperationalReward.emType == ENUM_OperationalRewardType.ENUM_OperationalRewardType_ActiveDeposit ||
             sOperationalReward.emType == ENUM_OperationalRewardType.ENUM_OperationalRewardType_ActiveConsume )
        {
            // Counts the set bits among flags 0 to 31. For example, flags 0, 1 and 4 set give 3.
            int OKCount = 0;
            for (int i = 0; i < 32; ++i )
            {
                if( sOperationalReward.sFlag.GetFlag( i ))
                {
                    OKCount++;
                }
            }
            this.m_AllSlots2 = new List<OperationalRewardSlot2>();
            for (int i = 0; i < OperatoinalRewardList.Count; ++i)
            {
                if (null == m_Slot2) break;

                OperationalRewardSlot2 operationalRewardSlot = Instantiate(m_Slot2) as OperationalRewardSlot2;
                if (null != operationalRewardSlot)
                {
                    S_OperationalReward_Tmp pTmp = OperatoinalRewardList[i];
                    if (null == pTmp) break;

                    operationalRewardSlot.transform.parent = m_Slot2.transform.parent;
                    operationalRewardSlot.transform.localScale = Vector3.one;
                    operationalRewardSlot.transform.localPosition = m_Slot2.transform.localPosition + new Vector3(m_BoxPosInterval.x, m_BoxPosInterval.y * i, 0);
                    // Each slot also receives the count of set flags, so every row can compare its
                    // own index against the number already reached.
                    operationalRewardSlot.Initial(pTmp, i, sOperationalReward, OKCount);
                    operationalRewardSlot.uiManager = this;
                    operationalRewardSlot.gameObject.SetActive(true);
                    m_AllSlots2.Add(operationalRewardSlot);
                }
            }
            m_Avatar.atlas = ResourceManager.Instance.GetUI(OperatoinalRewardList[0].ADAtlas);
            m_Avatar.spriteName = OperatoinalRewardList[0].ADSprite;
            // Here the sentence takes two values: {0} is the number of set flags and {1} is the
            // number of slots actually built.
            LabelNowCount.text = string.Format(SentenceManager.GetSystemSentence(32001 + (int)sOperationalReward.emType), (OKCount), (m_AllSlots2.Count));
        }

        // Most types show the template's own time text. The two create-role types instead build a
        // date range from the role's creation time.
        if (sOperationalReward.emType == ENUM_OperationalRewardType.ENUM_OperationalRewardType_StoredTotal ||
             sOperationalReward.emType == ENUM_OperationalRewardType.ENUM_OperationalRewardType_Diamond  ||
             sOperationalReward.emType == ENUM_OperationalRewardType.ENUM_OperationalRewardType_LoginDay ||
             sOperationalReward.emType == ENUM_OperationalRewardType.ENUM_OperationalRewardType_ActiveDeposit ||
             sOperationalReward.emType == ENUM_OperationalRewardType.ENUM_OperationalRewardType_ActiveConsume 
            || sOperationalReward.emType == ENUM_OperationalRewardType.ENUM_OperationalRewardType_StorePay  )
        {
            LabelTimeNote.text = OperatoinalRewardList[0].TimeNote;
        }
        else if (sOperationalReward.emType == ENUM_OperationalRewardType.ENUM_OperationalRewardType_CreateRoleDeposit ||
             sOperationalReward.emType == ENUM_OperationalRewardType.ENUM_OperationalRewardType_CreateRoleConsume  )
        {
            var endDateTime = new DateTime(1970, 1, 1);
            // CreateTime is taken as seconds after 1970-01-01. No conversion to local time is
            // made, so month and day follow that base.
            endDateTime = endDateTime.AddSeconds(Convert.ToDouble(SWDApplication.instance.activitySystem.CreateTime));

            string timeStr1 = endDateTime.Month + "/" + endDateTime.Day;
            // Adds the configured end day minus one, in days, because the creation day counts as
            // day 1. With end day 7 and creation on 3/10, the end shows as 3/16.
            endDateTime = endDateTime.AddSeconds((ulong)(( GameDataDB.DefineValueIntDB.GetData((int)ENUM_DefineInt.ENUM_SystemRoleCreateDepositPollEndDay).ValueInt-1) * 24 * 60 * 60 ));

            string timeStr2 = endDateTime.Month + "/" + endDateTime.Day;

            LabelTimeNote.text = string.Format(SentenceManager.GetSystemSentence(32021), timeStr1, timeStr2);
        }

        // The templates were only sources for the clones; hiding them leaves just the activated
        // copies visible.
        if( null != m_Slot )
        {
            m_Slot.gameObject.SetActive(false);
        }
        if( null != m_Slot2 )
        {
            m_Slot2.gameObject.SetActive(false);
        }

        // Starts the fade-in; FadeInFinish does no further work.
        UIFade.FadeInFadeOut(m_FadeObj, null, FadeInFinish, null);

    }


    /// <summary>
    /// Destroys the objects of both slot lists and sets the lists to null. Afterwards
    /// OnGetRewardSuccess has no slots to refresh until OpenUI builds new ones.
    /// </summary>
    private void Clear()
    {
        if(null != m_AllSlots1)
        {
            for (int i = 0; i < m_AllSlots1.Count; ++i)
            {
                Destroy(m_AllSlots1[i].gameObject);
            }
            m_AllSlots1.Clear();
            m_AllSlots1 = null;
        }

        if (null != m_AllSlots2)
        {
            for (int i = 0; i < m_AllSlots2.Count; ++i)
            {
                Destroy(m_AllSlots2[i].gameObject);
            }
            m_AllSlots2.Clear();
            m_AllSlots2 = null;
        }
    }

    private void FadeInFinish(System.Object iObj)
    {
    }

    public void BackLobby()
    {
        // Fades out with no delay; FadeOutFinish then does the teardown.
        UIFade.FadeOutFadeIn(m_FadeObj, null, FadeOutFinish, null, 0f);
    }
    /// <summary>
    /// Makes the entrance objects hidden by StorePaySys.CreateActivityScene visible again, then
    /// destroys this panel.
    /// </summary>
    public void FadeOutFinish(System.Object iObj)
    {
        if (SWDApplication.instance.activitySystem != null)
        {
            UIFade.FadeOutFadeIn(null, SWDApplication.instance.activitySystem.entranceButton.DisableGOs, null, null, 0f);
        }
        Destroy(gameObject);

    }

    /// <summary>
    /// Only sends the first-pay reward request; the reply is handled elsewhere and reaches
    /// OnGetRewardSuccess through StorePaySys.
    /// </summary>
    public void SendRewardDataToServer()
    {
        JsonSlot_Store.GetFirstPayReward();
    }

    /// <summary>
    /// Refreshes the rows and the counter from the updated record without creating or destroying
    /// objects.
    /// </summary>
    public void OnGetRewardSuccess()
    {
        S_OperationalReward sOperationalReward = SWDApplication.instance.roleSystem.m_PlayerRoleData.sORData[(int)nowType];
        List<S_OperationalReward_Tmp> OperatoinalRewardList = S_OperationalReward_Tmp.GetOperationalRewardTmp(sOperationalReward.emType, sOperationalReward.iGroup);

        if (sOperationalReward.emType == ENUM_OperationalRewardType.ENUM_OperationalRewardType_StoredTotal ||
            sOperationalReward.emType == ENUM_OperationalRewardType.ENUM_OperationalRewardType_Diamond ||
            sOperationalReward.emType == ENUM_OperationalRewardType.ENUM_OperationalRewardType_LoginDay ||
            sOperationalReward.emType == ENUM_OperationalRewardType.ENUM_OperationalRewardType_StorePay)
        {
            // Needs the list that OpenUI built for this layout. If the number of slots no longer
            // matches the number of rows, nothing is refreshed.
            if (m_AllSlots1.Count != OperatoinalRewardList.Count)
                return;

            for (int i = 0; i < m_AllSlots1.Count; ++i)
            {
                OperationalRewardSlot OR_Slot = m_AllSlots1[i];
                if (null != OR_Slot)
                {
                    S_OperationalReward_Tmp pTmp = OperatoinalRewardList[i];
                    if (null == pTmp) break;

                    OR_Slot.Initial(pTmp, i, sOperationalReward);
                }
            }
            if( sOperationalReward.emType == ENUM_OperationalRewardType.ENUM_OperationalRewardType_StorePay )
            {
                NowCount.SetActive(false);
            }
            else
            {
                NowCount.SetActive(true);
                if (OperatoinalRewardList.Count >= 0)
                {
                    LabelNowCount.text = string.Format(SentenceManager.GetSystemSentence(32001 + (int)sOperationalReward.emType), sOperationalReward.iValue);
                }
            }
        }
        else if (sOperationalReward.emType == ENUM_OperationalRewardType.ENUM_OperationalRewardType_CreateRoleDeposit ||
             sOperationalReward.emType == ENUM_OperationalRewardType.ENUM_OperationalRewardType_CreateRoleConsume ||
             sOperationalReward.emType == ENUM_OperationalRewardType.ENUM_OperationalRewardType_ActiveDeposit ||
             sOperationalReward.emType == ENUM_OperationalRewardType.ENUM_OperationalRewardType_ActiveConsume)
        {
            if (m_AllSlots2.Count != OperatoinalRewardList.Count)
                return;
            // Same bit count over flags 0 to 31 as in OpenUI, now taken from the updated flags.
            int OKCount = 0;
            for (int i = 0; i < 32; ++i)
            {
                if (sOperationalReward.sFlag.GetFlag(i))
                {
                    OKCount++;
                }
            }
            for (int i = 0; i < m_AllSlots2.Count; ++i)
            {
                OperationalRewardSlot2 OR_Slot = m_AllSlots2[i];
                if (null != OR_Slot)
                {
                    S_OperationalReward_Tmp pTmp = OperatoinalRewardList[i];
                    if (null == pTmp) break;
                    OR_Slot.Initial(pTmp, i, sOperationalReward, OKCount);
                }
            }

            // Same two-value counter as in OpenUI: flags set out of slots shown.
            LabelNowCount.text = string.Format(SentenceManager.GetSystemSentence(32001 + (int)sOperationalReward.emType), ( OKCount ), ( m_AllSlots2.Count ));

        }
    }
}
