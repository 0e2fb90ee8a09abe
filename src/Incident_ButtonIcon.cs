/*
 * Shows or hides this button by running every incident check on enable and whenever SetICON is
 * called, keeping the object active only while some check finds content. Opening the incident UI
 * triggers the fade control, and a delayed recheck can run on the application object.
 */
using UnityEngine;
using System.Collections;

public class Incident_ButtonIcon : MonoBehaviour {

    [SerializeField]
    private GameObject[] iconGOs;

    [SerializeField]
    private UIFade uiFadeCont;

    private IIncidentTypeCheck[] m_Checks;

    #region Mono

    private void Awake()
    {
        // The order here sets which check is tried first; the result is the same whichever one
        // matches.
        m_Checks = new IIncidentTypeCheck[]
        {
            new IncidentTypeCheck_Clearance(),
            new IncidentTypeCheck_Support(),
            new IncidentTypeCheck_Other(),
            new IncidentTypeCheck_CloseUp(),
            new IncidentTypeCheck_Message(),
            new IncidentTypeCheck_LoveDateFailMessage(),
            new IncidentTypeCheck_Lovedatemessage(),
        };
    }

    /// <summary>
    /// 打開的時候查有沒有AlertSign
    /// </summary>
    private void OnEnable()
    {
        SetICON(true);
    }

    #endregion

    #region Local

    private bool CheckMassage()
    {
        // Unity does not run Awake on an object that has never been active, so an outside SetICON
        // call could arrive first and needs the array built here.
        if (m_Checks == null)
            Awake();

        for (int i = 0; i < m_Checks.Length; i++)
        {
            if (m_Checks[i].CheckMessage())
                return true;
        }

        return false;
    }

    #endregion

    #region Public

    /// <summary>
    /// 設置圖示要不要顯示
    /// </summary>
    /// <param name="isNewNotice">true:有新資訊 false:沒有新資訊</param>
    public void SetICON(bool isNewNotice)
    {
        // The argument is not read; visibility comes from the checks alone.
        this.gameObject.SetActive(CheckMassage());
    }

    /// <summary>
    /// 當這個ui被打開了
    /// </summary>
    public void OnOpenIncidentUI()
    {
        if (uiFadeCont != null)
            uiFadeCont.OnClick();
    }

    #endregion

    #region 非主線

    private void OnClick()
    {
        // Hosted on the application object so the coroutine keeps running after SetICON
        // deactivates this object.
        SWDApplication.instance.StartCoroutine(YieldReset());
    }

    /// <summary>
    /// 等待0.2秒後重新檢查圖示
    /// </summary>
    private IEnumerator YieldReset()
    {
        yield return new WaitForSeconds(0.2f);

        SetICON(false);
    }

    #endregion

    #region 元件開關

    public void SetICONSwitch(bool sw)
    {
        this.gameObject.SetActive(sw);
    }

    #endregion
}
