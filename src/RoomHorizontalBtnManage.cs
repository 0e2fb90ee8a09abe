/*
 * Builds and lays out the room's activity entrance buttons and throttles their clicks. Start picks
 * one of two button sets by a function switch. When the switch reads 0, the first set shows and
 * the component disables itself, which stops Update. Otherwise InitialBtn clones m_ButtonSource
 * for each bulletin template that has an icon. Update then re-places every shown button each frame
 * and counts down the click lock that OnClickEntranceButton sets.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoomHorizontalBtnManage : MonoBehaviour {
    [SerializeField]
    GameObject[]                        m_OldAndNewBtns;

    [SerializeField]
    GameObject                          m_ButtonSource;
    [SerializeField]
    int                                 m_LineLimit;
    [SerializeField]
    GameObject[]                        m_ButtonGOs;
    [SerializeField]
    int                                 m_Width;

    List<RoomHorizontalBtn>             m_ActivityButtons = new List<RoomHorizontalBtn>();

    /// <summary>
    /// Seconds left before a locked entrance takes clicks again; Update resets it to 0.5 once it
    /// drops below zero.
    /// </summary>
    float                               m_LockTime = 0.5f;
    bool                                m_IsLock;

    void Start() {
        if (m_OldAndNewBtns == null || m_OldAndNewBtns.Length < 2) {
            return;
        }
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_43) == 0) {
            m_OldAndNewBtns[1].SetActive(false);
            m_OldAndNewBtns[0].SetActive(true);
            this.enabled = false;
        }
        else {
            m_OldAndNewBtns[0].SetActive(false);
            m_OldAndNewBtns[1].SetActive(true);
            InitialBtn();
        }

        m_LockTime = 0.5f;
        m_IsLock = false;
    }

    void InitialBtn() {
        m_ButtonSource.SetActive(false);
        SortedDictionary<string, S_ActBulletin_Tmp> ldic = GameDataDB.ActBulletinDB.GetDataDictionary();
        List<int> lSortList = new List<int>();
        foreach (var item in ldic) {
            lSortList.Add(item.Value.GUID);
        }
        // Templates are walked in ascending GUID order rather than the dictionary's key order, so
        // button creation and layout follow GUIDs.
        lSortList.Sort(delegate(int x,int y) { return x.CompareTo(y); });

        for (int i = 0; i < lSortList.Count; i++) {
            S_ActBulletin_Tmp ldata = GameDataDB.ActBulletinDB.GetData(lSortList[i]);
            //判斷是否為空
            if (ldata == null) {
                continue;
            }
            if (string.IsNullOrEmpty(ldata.ActBulletin_IconPic) || string.IsNullOrEmpty(ldata.ActBulletin_IconAtlas)) {
                continue;
            }
            GameObject lgo = Instantiate(m_ButtonSource) as GameObject;
            if (lgo == null) {
                continue;
            }
            // Clones share the hidden template's parent and start at its spot until Array moves
            // them.
            lgo.transform.parent = m_ButtonSource.transform.parent;
            lgo.transform.localPosition = m_ButtonSource.transform.localPosition;
            lgo.transform.localScale = Vector3.one;
            RoomHorizontalBtn lRoomHorizontalBtn = lgo.GetComponent<RoomHorizontalBtn>();
            lRoomHorizontalBtn.Initial(ldata);
            lRoomHorizontalBtn.SetDelget(OnClickEntranceButton);
            lgo.SetActive(true);
            m_ActivityButtons.Add(lRoomHorizontalBtn);
        }
    }

    /// <summary>
    /// Places shown buttons in rows of m_LineLimit, m_Width apart, with each new row m_Width lower.
    /// The activity buttons continue the row and column counts left by m_ButtonGOs. Example with
    /// m_Width 100 and m_LineLimit 3: the fourth shown button wraps to (50, -100, 0). Null or
    /// hidden entries take no slot.
    /// </summary>
    void Array() {
        int li_Row = 0;
        int li_Col = 0;
        if(m_ButtonGOs != null) {
            for(int i = 0; i < m_ButtonGOs.Length; i++) {
                if (li_Row >= m_LineLimit) {
                    li_Row = 0;
                    li_Col++;
                }
                if(m_ButtonGOs[i] == null) {
                    continue;
                }
                //判斷是否啟用動態開啟
                if (m_ButtonGOs[i].activeSelf == false) {
                    continue;
                }
                Vector3 lPos = Vector3.zero;
                lPos = new Vector3(m_Width * 0.5f + m_Width * li_Row, -(m_Width * li_Col), 0);
                m_ButtonGOs[i].transform.localPosition = lPos;
                li_Row++;
            }
        }

        if(m_ActivityButtons != null){
            for (int i = 0; i < m_ActivityButtons.Count; i++) {
                if (li_Row >= m_LineLimit) {
                    li_Row = 0;
                    li_Col++;
                }
                if (m_ActivityButtons[i] == null) {
                    continue;
                }
                if (m_ActivityButtons[i].IsActiveSelf() == false) {
                    continue;
                }
                Vector3 lPos = Vector3.zero;
                lPos = new Vector3(m_Width * 0.5f + m_Width * li_Row, -(m_Width * li_Col), 0);
                m_ActivityButtons[i].transform.localPosition = lPos;
                li_Row++;
            }
        }
	}
	
	/// <summary>
	/// Layout is redone every frame, so icons that get hidden or shown free or take a slot right
	/// away.
	/// </summary>
	void Update () {
        Array();
        if (m_IsLock) {
            m_LockTime -= Time.deltaTime;
            if (m_LockTime < 0) {
                m_LockTime = 0.5f;
                m_IsLock = false;
            }
        }
	}

    void Clear() {
        if(m_ActivityButtons != null) {
            for (int i = 0; i < m_ActivityButtons.Count; i++) {
                Destroy(m_ActivityButtons[i].gameObject);
            }
            m_ActivityButtons.Clear();
        }
    }

    /// <summary>
    /// While locked, clicks are dropped. Otherwise the type, GUID and CloseMainButton go to
    /// RoomBtnEntrance, and the entrance stays locked for about half a second.
    /// </summary>
    public void OnClickEntranceButton(ENUM_ActivityType iType,int iGUID) {
        //有按鈕在處理則鎖住入口不過入
        if (m_IsLock == true) {
            return;
        }
        SWDApplication.instance.activitySystem.RoomBtnEntrance(iType, iGUID, CloseMainButton);
        m_IsLock = true;
    }

    public void ResetMainButton() {
        UI_MainButtonControl.instance.Switch_1(true);
    }

    public void CloseMainButton() {
        UI_MainButtonControl.instance.Switch_1(false);
    }
}
