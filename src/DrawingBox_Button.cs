/*
 * Entry button for the lottery. On Awake it finds the StarCamera object and registers itself with
 * the drawing box system; each time it is enabled, it shows its button only if some drawing box is
 * open today. FindAllTmps returns nothing while function switch 7 is 0. Otherwise it keeps
 * DrawingBox records whose date range covers the server date, sorted latest start first. A click
 * hands that list to the drawing box system, moves and zooms the StarCamera, and sends the info
 * request through JsonSlot_Activity.DrawingBoxInfo.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 抽抽樂的入口按鈕
/// </summary>
public class DrawingBox_Button : MonoBehaviour
{
    [SerializeField]
    private GameObject m_Button_GO;
    [SerializeField]
    private GameObject[] m_RoolGOs;
    /// <summary>
    /// GUID of the first active drawing box, taken on each click.
    /// </summary>
    private int ID;
    [SerializeField]
    private GameObject m_StarCamera;

    private void Awake()
    {
        m_StarCamera = GameObject.Find("StarCamera");
        SWDApplication.instance.drawingBoxSystem.SetEntranceButton(this);
    }
    private void OnEnable()
    {
        // The check runs on every enable rather than once, so the button tracks date ranges and
        // the function switch each time the view reopens.
        CheckButtonSwitch();
    }
    /// <summary>
    /// 檢查是否需要秀出按鈕
    /// </summary>
    private void CheckButtonSwitch()
    {
        if (m_Button_GO == null)
        {
            return;
        }
        List<S_DrawingBox_Tmp> tmps = FindAllTmps();
        m_Button_GO.SetActive(tmps.Count != 0);
    }

    /// <summary>
    /// 按下按鈕
    /// </summary>
    public void OnClickButton()
    {
        List<S_DrawingBox_Tmp> tmps = FindAllTmps();
        if (tmps.Count == 0)
        {
            // With nothing active, a confirm window is shown and the camera and request steps are
            // skipped.
            SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.DrawingBox_Zeor);
            return;
        }
        // After sorting, index 0 is the box with the latest start date, or with the higher GUID on
        // a tie.
        ID = tmps[0].GUID;
        SWDApplication.instance.drawingBoxSystem.SetAllTmps(tmps);

        if (m_StarCamera == null)
        {
            // The camera is searched for again in case Awake found none. The lines below assume it
            // exists and has a Camera component.
            m_StarCamera = GameObject.Find("StarCamera");
        }
        Camera maincamera = m_StarCamera.GetComponent<Camera>();
        m_StarCamera.transform.position = new Vector3(0.09f, 0.08f, 0);
        maincamera.orthographicSize = 1.1f;
        PostRequiresScore();
    }
    /// <summary>
    /// 找出所有目前有效期間的 Tmp
    /// </summary>
    private List<S_DrawingBox_Tmp> FindAllTmps()
    {
        if (GameDataDB.GetFunctionSwitchValue(ENUM_FunctionSwitchType.ENUM_FunctionSwitchType_7) == 0)
        {
            return new List<S_DrawingBox_Tmp>();
        }
        DateTime date = S_Tools.GetServerDateTime();
        int dateValue = 0;
        // Year, month and day are concatenated into an eight-digit yyyyMMdd integer, so numeric
        // comparison matches calendar order against Begin_Date and End_Date.
        int.TryParse(date.Year.ToString("0000") + date.Month.ToString("00") + date.Day.ToString("00"), out dateValue);

        int size = GameDataDB.DrawingBoxDB.GetDataSize();
        GameDataDB.DrawingBoxDB.ResetByOrder();

        List<S_DrawingBox_Tmp> datas = new List<S_DrawingBox_Tmp>();

        for (int i = 0; i < size; i++)
        {
            S_DrawingBox_Tmp tmp = GameDataDB.DrawingBoxDB.GetDataByOrder();
            if (tmp == null)
            {
                continue;
            }
            // Both ends are inclusive: a box is active on its start day and on its end day.
            if (tmp.End_Date >= dateValue && tmp.Begin_Date <= dateValue)
            {
                datas.Add(tmp);
            }
        }
        // The comparison is reversed (p2 against p1), giving a descending order by Begin_Date with
        // GUID as the descending tie-breaker.
        datas.Sort((p1, p2) => { return p2.Begin_Date.CompareTo(p1.Begin_Date) != 0 ? p2.Begin_Date.CompareTo(p1.Begin_Date) : p2.GUID.CompareTo(p1.GUID); });
        return datas;
    }

    private void PostRequiresScore()
    {
        JsonSlot_Activity.DrawingBoxInfo();
    }

    /// <summary>
    /// Sets every assigned object in m_RoolGOs to the given state; null entries are skipped.
    /// </summary>
    public void RoomGOSwitch(bool sw)
    {
        if (m_RoolGOs == null)
        {
            return;
        }
        for (int i = 0; i < m_RoolGOs.Length; i++)
        {
            if (m_RoolGOs[i] == null)
            {
                continue;
            }
            m_RoolGOs[i].SetActive(sw);
        }
    }
}
