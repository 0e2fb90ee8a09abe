/*
 * Shows a paged, illustrated help popup as a single instance and reports back to the caller when
 * it closes. The OpenHelper overloads choose which buttons appear and store the close callback;
 * SetHelperUI then loads the record, builds up to ten pages with indicator points, and fades the
 * panel in. Arrow clicks and drags change m_CurrBoxIndex, recentre the view and move the focus
 * point, while m_DisableOpera blocks input until each transition ends. Return, continue or a
 * confirmed diamond charge fades the panel out, calls the callback with a continue flag and a cost
 * flag, and destroys the object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HelperManager : MonoBehaviour {
    /// <summary>
    /// First argument is true for continue and false for return; second is true only when diamonds
    /// were charged through OnClickCheck_OK.
    /// </summary>
    private Action<bool, bool> m_OnClose = null;

    //單例模式
    private static HelperManager m_Instance;

    /// <summary>
    /// The component is created lazily from the "HelperManager" prefab. If the prefab is missing,
    /// it logs and returns null. Because Unity's == reports destroyed objects as null, a fresh
    /// instance is built after the previous popup destroys itself.
    /// </summary>
    public static HelperManager instance {
        get {
            if (m_Instance == null) {
                GameObject goTemp = ResourceManager.Instance.GetGameObjectPrefab("HelperManager");
                if (goTemp == null) {
					SWDApplication.UniWarningDebug("ERROR:找不到圖說系統介面預製物HelperManager!");
                    return null;
                }

                GameObject go = Instantiate(goTemp) as GameObject;
                m_Instance = go.GetComponent<HelperManager>();
            }
            return m_Instance;
        }
    }

    [SerializeField]
    private Helper_Box m_BoxPrefab;     //Box預製物

    [SerializeField]
    private Helper_Point m_PointPrefab; //Point預製物

    private List<Helper_Box> m_AllBoxs = null;  //所有Box

    /// <summary>
    /// Index of the focused page in m_AllBoxs. It starts at 0 for each new instance, and the arrow
    /// handlers keep it within 0..Count-1.
    /// </summary>
    private int m_CurrBoxIndex = 0;  //當前Box索引值

    /// <summary>
    /// Set when a transition starts and cleared by OnChangeFinished, either after the opening fade
    /// or 0.2 s after a recentre. While it is set, arrow clicks are ignored.
    /// </summary>
    private bool m_DisableOpera = false;     //禁用操作

    [SerializeField]
    private GameObject m_ArrowLGO = null;   //左箭頭GO

    [SerializeField]
    private GameObject m_ArrowRGO = null;   //右箭頭GO

    [SerializeField]
    private UILabel m_UILabTitle = null;    //標題顯示

    [SerializeField]
    private GameObject m_ManagerGO = null;  //圖說管理GO

    [SerializeField]
    private GameObject m_HsiaoGO = null;    //小管家GO

    [SerializeField]
    private UICenterOnChild m_CenterControl = null;  //置中控制器

    [SerializeField]
    private GameObject m_ReturnButtonGO = null; //返回按鈕GO

    [SerializeField]
    private GameObject m_ContinueButtonGO = null;   //右側按鈕GO

    [SerializeField]
    private GameObject m_FivefoldButtonGO = null;   //繼續倍數按鈕GO

    [SerializeField]
    private UILabel m_UILabContinueButtonText = null;   //右側按鈕文字

    [SerializeField]
    private UILabel m_UILabCheckContent = null; //檢查內容

    /// <summary>
    /// Return and continue reset it to false, so only a successful OnClickCheck_OK reports true.
    /// </summary>
    private bool m_IsCost = false;              //是否已扣除花費

    /// <summary>
    /// Only the costed OpenHelper overload sets it; zero makes OnClickAppendButton do nothing.
    /// </summary>
    private int m_CostDiamond = 0;              //花費鑽石數量

    [SerializeField]
    private GameObject m_CheckBox = null;   //檢查視窗

    //開啟圖說
    public static void OpenHelper(int guid) {
        // Shows only the return button and clears any callback left on the instance, so closing
        // notifies no one.
        if (instance == null) {
            return;
        }

        if (instance.m_ReturnButtonGO != null) {
            instance.m_ReturnButtonGO.SetActive(true);
        }

        instance.m_OnClose = null;
        instance.SetHelperUI(guid);
    }

    public static void OpenHelper(int guid, Action<bool, bool> onClose, Callback iCallback = null) {
        // With no instance, onClose(false, false) is still called at once. iCallback runs right
        // after SetHelperUI, even when that call destroyed the popup for a missing record.
        if (instance == null) {
            if (onClose != null) {
                onClose(false, false);
            }
            return;
        }

        if (instance.m_ContinueButtonGO != null) {
            instance.m_ContinueButtonGO.SetActive(true);
        }

        instance.m_OnClose = onClose;
        instance.SetHelperUI(guid);
        if (iCallback != null) {
            iCallback();
        }
    }

    public static void OpenHelper(int guid, Action<bool, bool> onClose, int costDiamond, int sentenceGUID, int times) {
        // A missing instance is reported as (true, false), the same as continuing without a
        // charge.
        if (instance == null) {
            if (onClose != null) {
                onClose(true, false);
            }
            return;
        }

        if (instance.m_ReturnButtonGO != null) {
            instance.m_ReturnButtonGO.SetActive(true);
        }

        if (instance.m_ContinueButtonGO != null) {
            instance.m_ContinueButtonGO.SetActive(true);
        }

        if (instance.m_FivefoldButtonGO != null) {
            instance.m_FivefoldButtonGO.SetActive(true);
        }

        instance.m_OnClose = onClose;
        instance.m_CostDiamond = costDiamond;

        // The sentence template gets {0} = costDiamond and {1} = times; for example, cost 50 and
        // times 5 put 50 and 5 into those slots. A sentenceGUID of 0 leaves the check label as it
        // is in the prefab.
        if (sentenceGUID != 0 && instance.m_UILabCheckContent != null) {
            string content = string.Format(SentenceManager.GetSystemSentence(sentenceGUID), costDiamond, times);
            instance.m_UILabCheckContent.text = content;
        }

        if (instance.m_ReturnButtonGO != null) {
            instance.m_ReturnButtonGO.SetActive(true);
        }

        if (instance.m_ContinueButtonGO != null) {
            instance.m_ContinueButtonGO.SetActive(true);
        }

        instance.SetHelperUI(guid);
    }

    //設置圖說區塊
    private void SetHelperUI(int guid) {
        S_Teletext_Tmp teletextTmp = GameDataDB.TeletextDB.GetData(guid);
        // For a missing record the caller gets (true, false) and the popup is destroyed before any
        // page is built.
        if (teletextTmp == null) {
			SWDApplication.UniWarningDebug("Warning:找不到圖說樣版，編號:" + guid);
            if (m_OnClose != null) {
                m_OnClose(true, false);
            }
            Destroy(this.gameObject);
            return;
        }

        SetButtonText(teletextTmp.ButtonText);
        SetTitle(teletextTmp.Name);
        m_AllBoxs = CreateAllBox(teletextTmp);

        //有多個Box顯示箭頭
        if (m_CurrBoxIndex < m_AllBoxs.Count - 1) {
            UIFade.FadeInFadeOut(m_ArrowRGO);
        }

        // Input stays locked until the panel fade-in calls OnChangeFinished(object).
        m_DisableOpera = true;
        SetFocusPoint();
        UIFade.FadeInFadeOut(
            new GameObject[] { m_ManagerGO, m_HsiaoGO },
            null, OnChangeFinished, null, true);
    }

    // 設置Box焦點
    private void SetFocusPoint() {
        if (m_AllBoxs == null) {
            return;
        }
        // Each box passes focus to its point; with a single page no points exist, so nothing
        // visible changes.
        for (int i = 0; i < m_AllBoxs.Count; ++i) {
            if (i == m_CurrBoxIndex) {
                m_AllBoxs[i].SetFocus(true);
            } else {
                m_AllBoxs[i].SetFocus(false);
            }
        }
    }

    //設置標題
    private void SetTitle(string title) {
        if (m_UILabTitle != null) {
            m_UILabTitle.text = title;
        }
    }

    //建立所有Box
    private List<Helper_Box> CreateAllBox(S_Teletext_Tmp teletextTmp) {
        // The ten sentence/atlas pairs are tried in order. Using listBox.Count as the index packs
        // the kept pages with no gaps: if slot 2 is empty, slots 1 and 3 go to indexes 0 and 1.
        List<Helper_Box> listBox = new List<Helper_Box>();

        Helper_Box box = CreateBox(teletextTmp.SentenceGUID, teletextTmp.Picture_Atlas_1, listBox.Count);
        if (box != null) {
            listBox.Add(box);
        }

        box = CreateBox(teletextTmp.SentenceGUID_2, teletextTmp.Picture_Atlas_2, listBox.Count);
        if (box != null) {
            listBox.Add(box);
        }

        box = CreateBox(teletextTmp.SentenceGUID_3, teletextTmp.Picture_Atlas_3, listBox.Count);
        if (box != null) {
            listBox.Add(box);
        }

        box = CreateBox(teletextTmp.SentenceGUID_4, teletextTmp.Picture_Atlas_4, listBox.Count);
        if (box != null) {
            listBox.Add(box);
        }

        box = CreateBox(teletextTmp.SentenceGUID_5, teletextTmp.Picture_Atlas_5, listBox.Count);
        if (box != null) {
            listBox.Add(box);
        }

        box = CreateBox(teletextTmp.SentenceGUID_6, teletextTmp.Picture_Atlas_6, listBox.Count);
        if (box != null) {
            listBox.Add(box);
        }

        box = CreateBox(teletextTmp.SentenceGUID_7, teletextTmp.Picture_Atlas_7, listBox.Count);
        if (box != null) {
            listBox.Add(box);
        }

        box = CreateBox(teletextTmp.SentenceGUID_8, teletextTmp.Picture_Atlas_8, listBox.Count);
        if (box != null) {
            listBox.Add(box);
        }

        box = CreateBox(teletextTmp.SentenceGUID_9, teletextTmp.Picture_Atlas_9, listBox.Count);
        if (box != null) {
            listBox.Add(box);
        }

        box = CreateBox(teletextTmp.SentenceGUID_10, teletextTmp.Picture_Atlas_10, listBox.Count);
        if (box != null) {
            listBox.Add(box);
        }

        //創建Point
        if (listBox.Count > 1) {
            for (int i = 0; i < listBox.Count; ++i) {
                Helper_Point point = Instantiate(m_PointPrefab) as Helper_Point;
                // Setting transform.parent keeps the world transform, so the local scale is reset
                // to one afterwards; the same is done for the boxes.
                point.transform.parent = m_PointPrefab.transform.parent;
                point.transform.localScale = Vector3.one;
                point.transform.localPosition = m_PointPrefab.transform.localPosition + new Vector3(20 * i, 0, 0);
                point.gameObject.SetActive(true);
                listBox[i].SetPoint(point);
            }
        }

        return listBox;
    }

    private Helper_Box CreateBox(int sentenceGUID, string atlasPath, int index) {
        // Returns null when there is no prefab, or when the sentence is empty and the atlas is not
        // found.
        if (m_BoxPrefab == null)
            return null;

        string content = SentenceManager.GetSystemSentence(sentenceGUID);
        UIAtlas atlas = ResourceManager.Instance.GetUI(atlasPath);

        //沒有文字也沒有圖說,則不顯示.
        if (!string.IsNullOrEmpty(content) || atlas != null) {
            Helper_Box box = Instantiate(m_BoxPrefab) as Helper_Box;
            box.transform.parent = m_BoxPrefab.transform.parent;
            box.transform.localScale = Vector3.one;
            // Pages are laid out 825 units apart; index 2 sits 1650 to the right of the template.
            box.transform.localPosition = m_BoxPrefab.transform.localPosition + new Vector3(825 * index, 0, 0);
            box.gameObject.SetActive(true);

            box.SetContent(atlas, content);
            // Drags over a page go through OnDragBox, which checks bounds before calling the arrow
            // handlers.
            box.onDrag = OnDragBox;
            return box;
        }
        return null;
    }

    /// <summary>
    /// Both overloads clear the input lock. The object form is the UIFade callback, and
    /// SetFocusPage reaches this name through Invoke.
    /// </summary>
    private void OnChangeFinished(object obj) {
        m_DisableOpera = false;
    }

    private void OnChangeFinished() {
        m_DisableOpera = false;
    }

    //按下左箭頭
    public void OnClickArrowL() {
        if (m_DisableOpera) {
            return;
        }
        m_DisableOpera = true;

        // When the index drops to 0 the left arrow fades out, and the right arrow shows on any
        // page but the last. For example, 3 pages, going from 1 to 0: the left fades out, and 0 <
        // 2 shows the right.
        if (m_CurrBoxIndex <= 0) {
            m_CurrBoxIndex = 0;
            return;
        }

        m_CurrBoxIndex--;
        if (m_CurrBoxIndex == 0) {
            UIFade.FadeOutFadeIn(m_ArrowLGO);
        }

        if (m_CurrBoxIndex < m_AllBoxs.Count - 1) {
            UIFade.FadeInFadeOut(m_ArrowRGO);
        }

        SetFocusPage();
        SetFocusPoint();
    }

    //按下右箭頭
    public void OnClickArrowR() {
        if (m_DisableOpera) {
            return;
        }
        m_DisableOpera = true;

        // Mirrors the left handler: with 3 pages, going from 1 to 2 fades the right arrow out and
        // shows the left one.
        if (m_CurrBoxIndex >= m_AllBoxs.Count - 1) {
            m_CurrBoxIndex = m_AllBoxs.Count - 1;
            return;
        }

        m_CurrBoxIndex++;

        if (m_CurrBoxIndex == m_AllBoxs.Count - 1) {
            UIFade.FadeOutFadeIn(m_ArrowRGO);
        }

        if (m_CurrBoxIndex > 0) {
            UIFade.FadeInFadeOut(m_ArrowLGO);
        }

        SetFocusPage();
        SetFocusPoint();
    }

    //設置顯示頁面
    private void SetFocusPage() {
        if (m_AllBoxs == null) {
            return;
        }

        if (m_CenterControl != null) {
            // Without a centre control only the focus point moves, but the delayed unlock below
            // still runs.
            m_CenterControl.CenterOn(m_AllBoxs[m_CurrBoxIndex].transform);
        }

        // Releases m_DisableOpera after the recentre, whether or not any centring happened.
        Invoke("OnChangeFinished", 0.2f);
    }

    //按下返回按鈕
    public void OnClickReturn() {
        m_IsCost = false;
        // The false payload becomes the first callback argument in OnUIFadeOutFinished;
        // OnClickContinue passes true.
        UIFade.FadeOutFadeIn(
            new GameObject[] { m_ManagerGO, m_HsiaoGO },
            null, OnUIFadeOutFinished, false, 0f, true);
    }

    //按下繼續按鈕
    public void OnClickContinue() {
        m_IsCost = false;
        UIFade.FadeOutFadeIn(
            new GameObject[] { m_ManagerGO, m_HsiaoGO },
            null, OnUIFadeOutFinished, true, 0f, true);
    }

    //漸隱結束回調
    private void OnUIFadeOutFinished(object obj) {
        // Unity's == is true for a destroyed object, so a fade callback that arrives after
        // destruction stops here.
        if (this == null) {
            return;
        }

        if (m_OnClose != null) {
            // The cast needs a bool payload: return passes false, while continue and a confirmed
            // charge pass true.
            m_OnClose((bool)obj, m_IsCost);
        }
        
        if (this) {
            // Destroying the GameObject ends this popup, and the next instance access builds a new
            // one from the prefab.
            Destroy(this.gameObject);
        }

        SWDApplication.ReleaseUnusedMemory();
    }

    //拖曳到其他Box回調
    private void OnDragBox(bool isLeft) {
        if (m_AllBoxs == null) {
            return;
        }
        // isLeft is true for a rightward drag and goes to the previous page. Checking bounds here
        // means drags past either end never reach the arrow handlers.
        if (isLeft) {
            if (m_CurrBoxIndex > 0) {
                OnClickArrowL();
            }
        } else {
            if (m_CurrBoxIndex < m_AllBoxs.Count - 1) {
                OnClickArrowR();
            }
        }
    }

    //設置繼續按鈕文字
    private void SetButtonText(string text) {
        if (m_UILabContinueButtonText != null) {
            m_UILabContinueButtonText.text = text;
        }
    }

    //Click追加按鈕
    public void OnClickAppendButton() {
        // Opens the confirmation only when a cost was given, hiding the main panel while the check
        // window is shown.
        if (m_CostDiamond <= 0) {
            return;
        }

        if (m_ManagerGO != null) {
            m_ManagerGO.SetActive(false);
        }

        if (m_CheckBox != null) {
            m_CheckBox.SetActive(true);
        }
    }

    //Click確認扣除(OK)
    public void OnClickCheck_OK() {
        // On success the charge is recorded and only m_ManagerGO fades out, so the caller gets
        // (true, true). On failure the panel comes back without closing.
        if (SWDApplication.instance.shoppingMallSystem.CheckCostItem(-1, m_CostDiamond)) {
            m_IsCost = true;
            UIFade.FadeOutFadeIn(m_ManagerGO, null, OnUIFadeOutFinished, true);
            if (m_CheckBox != null) {
                m_CheckBox.SetActive(false);
            }
        } else {
            if (m_CheckBox != null) {
                m_CheckBox.SetActive(false);
            }
            if (m_ManagerGO != null) {
                m_ManagerGO.SetActive(true);
            }
        }
    }

    //Click取消扣除(NO)
    public void OnClickCheck_NO() {
        // Cancelling restores the main panel without charging or closing.
        if (m_CheckBox != null) {
            m_CheckBox.SetActive(false);
        }
        if (m_ManagerGO != null) {
            m_ManagerGO.SetActive(true);
        }
    }

    public void OnclickMaskReturn() {
        // A mask click acts as return if that button is shown, otherwise as continue if that one
        // is shown, and otherwise does nothing.
        if (m_ReturnButtonGO != null && m_ReturnButtonGO.activeSelf) {
            OnClickReturn();
        } else if (m_ContinueButtonGO != null && m_ContinueButtonGO.activeSelf) {
            OnClickContinue();
        }
    }
}
