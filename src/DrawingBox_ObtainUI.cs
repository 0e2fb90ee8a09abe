/*
 * Drives the result screen in two modes. In single mode, box 0 shows the extra reward and the
 * others are face-down slots. A click records the chosen index and calls the drawing-box system;
 * playContinue then fills every box with random entries around the won one and reveals the chosen
 * box first and the rest one by one. In ten-draw mode, boxes 1 and up take the results in order
 * and all boxes reveal in sequence. The end comes when a specific box reports finishing, which
 * opens the alternate-award list if it has entries and otherwise the return button.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// 抽卡_獲取介面(介面呈現)
/// </summary>
public class DrawingBox_ObtainUI : MonoBehaviour
{
    /// <summary>
    /// 轉動模式
    /// </summary>
    private ENUM_WheelMode m_Mode;

    /// <summary>
    /// 附加的位置，INDEX SET ZERO
    /// </summary>
    private const int APPEND_INDEX = 0;

    /// <summary>
    /// 所有框
    /// </summary>
    [SerializeField]
    private DrawingBox_ObtainBox[] m_Allbox;

    /// <summary>
    /// 中間管理用遊戲物件
    /// </summary>
    [SerializeField]
    private GameObject m_Manager_Center;

    /// <summary>
    /// 一個一個播的延遲
    /// </summary>
    [SerializeField]
    private float m_PlayInterval = 0.25f;

    /// <summary>
    /// 選取的
    /// </summary>
    private int m_ChoosedIndex;

    /// <summary>
    /// 播放已結束
    /// </summary>
    private bool m_Over;

    /// <summary>
    /// 返回按鈕
    /// </summary>
    [SerializeField]
    private GameObject m_ReturnButtonGO;

    /// <summary>
    /// 配發的獎勵
    /// </summary>
    private List<int> m_ReplaceDrawingBoxDataGUIDs;

    [SerializeField]
    private DrawingBox_ObtainReplaceList m_ReplaceList;

    /// <summary>
    /// 播放第一次
    /// </summary>
    /// <param name="appendGUID"></param>
    public void play(int appendGUID, int count)
    {
        // The mode is read later by OnFirstFinished and OnClickBox.
        m_Mode = ENUM_WheelMode.Once;

        // 設置格子
        if (m_Allbox != null)
        {
            for (int i = 0; i < m_Allbox.Length; ++i)
            {
                if (m_Allbox[i] == null)
                    continue;

                // Each box learns its position so its clicks and finish callbacks can report it.
                m_Allbox[i].SetIndex(i);

                if (i == APPEND_INDEX)
                {
                    m_Allbox[i].SetData(appendGUID, count );
                }
                else
                {
                    // The other boxes get entry 0 with names hidden and OnClickBox wired, which
                    // makes them the click targets for the choice.
                    m_Allbox[i].SetData(0, false, true, OnClickBox);
                }
            }
        }

        PlayFirst();
    }

    /// <summary>
    /// 繼續播(格子會打亂)-第一次
    /// </summary>
    /// <param name="GUID_1"></param>
    /// <param name="alternate"></param>
    public void playContinue( int GUID_1 , bool alternate )
    {
        // isMost decides what the single special slot t receives: a plain random award when the
        // won entry is a most-rare one, otherwise a most-rare award.
        bool isMost = SWDApplication.instance.drawingBoxSystem.CheckMost(GUID_1);

        List<int> guids = new List<int>();
        // Integer Random.Range excludes its upper bound, so t is 1 to 10 and never the
        // extra-reward box 0. If t equals m_ChoosedIndex, the chosen branch wins and no special
        // slot is placed.
        int t = UnityEngine.Random.Range(1, 11);
        // The list is indexed by box number and has eleven entries. Entry 0 is filled but skipped
        // by PlayOneByOne.
        for (int i = 0; i < 11; ++i)
        {
            if (i == m_ChoosedIndex)
            {
                guids.Add(GUID_1);
            }
            else if ( i == t)
            {
                // make sure only one
                if (isMost)
                {
                    guids.Add(SWDApplication.instance.drawingBoxSystem.GetRandomAwardsGUID());
                }
                else
                {
                    guids.Add(SWDApplication.instance.drawingBoxSystem.GetRandomAwardsGUIDMost());
                }
            }
            else
            {
                guids.Add(SWDApplication.instance.drawingBoxSystem.GetRandomAwardsGUID());
            }
        }

        // 一個一個開
        SWDApplication.instance.StartCoroutine(PlayOneByOne(guids, alternate));

        // Created after the coroutine starts, but it is read only in OnPlayFinished after the
        // reveal animations, so it exists by then.
        m_ReplaceDrawingBoxDataGUIDs = new List<int>();

        // 第一個一定分配
        if (alternate)
        {
            m_ReplaceDrawingBoxDataGUIDs.Add(GUID_1);
        }
    }

    /// <summary>
    /// 一個一個播
    /// </summary>
    /// <param name="GUIDs"></param>
    /// <param name="alternate"></param>
    /// <returns></returns>
    private IEnumerator PlayOneByOne(List<int> GUIDs,bool alternate)
    {
        // 設置格子
        for (int i = 0; i < m_Allbox.Length; ++i)
        {
            // Box 0 keeps the extra reward from play and is neither refilled nor replayed.
            if (i == APPEND_INDEX)
                continue;
            if (i == m_ChoosedIndex)
            {
                // Only the chosen box shows its name and carries the alternate flag.
                m_Allbox[i].SetData(GUIDs[i], alternate, false, OnClickBox);
            }
            else
            {
                m_Allbox[i].SetData(GUIDs[i], false, true, OnClickBox); 
            }
        }

        // The chosen box reveals immediately. Each other box waits m_PlayInterval more, so at 0.25
        // s the last of nine others starts 2.25 s later.
        m_Allbox[m_ChoosedIndex].Play(OnPlayFinished);

        for (int i = 0; i < m_Allbox.Length; ++i)
        {
            if (i == APPEND_INDEX)
                continue;

            if (i == m_ChoosedIndex)
                continue;

            yield return new WaitForSeconds(m_PlayInterval);

            m_Allbox[i].Play(OnPlayFinished);
        }
    }

    /// <summary>
    /// 選取框播放完畢
    /// </summary>
    /// <param name="index"></param>
    private void OnPlayFinished(int index)
    {
        // Box 10 starts last unless it was the chosen box, which played first, in which case box 9
        // is last. This hard-coded end relies on there being eleven boxes.
        int idx = 10;
        if (idx == m_ChoosedIndex)
        {
            idx = 9;
        }

        if (index == idx)
        {
            // When there are alternate entries, the replace list is shown instead of the return
            // button; the button then appears through OnClickReplaceReturn.
            if (m_ReplaceDrawingBoxDataGUIDs != null
                && m_ReplaceDrawingBoxDataGUIDs.Count > 0
                && m_ReplaceList != null)
            {
                m_ReplaceList.SetAwards(m_ReplaceDrawingBoxDataGUIDs.ToArray());
            }
            else
            {
                if (m_ReturnButtonGO != null)
                    m_ReturnButtonGO.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 播放十連抽
    /// </summary>
    /// <param name="GUIDs_1"></param>
    /// <param name="alternates"></param>
    public void play(int[] GUIDs_1, bool[] alternates, int appendGUID, int count)
    {
        m_Mode = ENUM_WheelMode.TenTimes;

        for (int i = 0; i < m_Allbox.Length; ++i )
        {
            if (i == APPEND_INDEX)
                continue;
            m_Allbox[i].SetIndex(i);
            // Results are offset by one against box indices, so GUIDs_1 and alternates each need
            // at least m_Allbox.Length - 1 entries. The null handler makes these boxes ignore
            // clicks.
            m_Allbox[i].SetData(GUIDs_1[i - 1], alternates[i - 1], false, null);
        }

        // Box 0 is filled last, from an item template.
        m_Allbox[APPEND_INDEX].SetData(appendGUID,count);

        PlayFirst();

        // Only entries flagged as alternate are collected for the replace list shown at the end.
        m_ReplaceDrawingBoxDataGUIDs = new List<int>();
        for (int i = 0; i < alternates.Length; ++i )
        {
            if (alternates[i])
            {
                m_ReplaceDrawingBoxDataGUIDs.Add(GUIDs_1[i]);
            }
        }
    }

    /// <summary>
    /// 播放第一次
    /// </summary>
    private void PlayFirst()
    {
        SWDApplication.instance.drawingBoxSystem.MoveAvatarPositionToObtainUI(true, 0);

        // OnFirstFinished is handed to UIFade.FadeInFadeOut and starts the reveal for the current
        // mode.
        UIFade.FadeInFadeOut(m_Manager_Center, null, OnFirstFinished, null, true);
    }

    /// <summary>
    /// 第一次播放完畢
    /// </summary>
    /// <param name="obj"></param>
    private void OnFirstFinished(System.Object obj)
    {
        switch (m_Mode)
        {
            case ENUM_WheelMode.Once:
                // 設置格子
                m_Allbox[APPEND_INDEX].Play(null);
                break;
            case ENUM_WheelMode.TenTimes:
                // 一個一個開
                SWDApplication.instance.StartCoroutine(PlayOneByOne());
                break;
        }
    }

    /// <summary>
    /// 十連抽一個一個播
    /// </summary>
    /// <returns></returns>
    private IEnumerator PlayOneByOne()
    {
        // 一個一個開
        for (int i = 0; i < m_Allbox.Length; ++i)
        {
            // Here every box, including box 0, reveals in index order and reports to
            // OnPlayFinished.
            m_Allbox[i].Play(OnPlayFinished);
            yield return new WaitForSeconds(m_PlayInterval);
        }
    }

    /// <summary>
    /// 點選框
    /// </summary>
    /// <param name="index"></param>
    private void OnClickBox( int index )
    {
        // 十連抽不出選項
        if (m_Mode == ENUM_WheelMode.TenTimes)
            return;

        // 選取附加就沒效果
        if (index == APPEND_INDEX)
            return;

        // 已選取過不得再點取
        if (m_Over)
            return;

        m_ChoosedIndex = index;
        // m_Over blocks later clicks, so only the first choice reaches the drawing-box system.
        m_Over = true;

        // 伺服器請求
        SWDApplication.instance.drawingBoxSystem.OnUserChoosed();
    }

    /// <summary>
    /// 點擊返回
    /// </summary>
    public void OnClickReturn()
    {
        if (m_ReturnButtonGO != null)
            m_ReturnButtonGO.SetActive(false);

        SWDApplication.instance.drawingBoxSystem.CloseObtainUI();
    }

    /// <summary>
    /// 計時器用
    /// </summary>
    public void OnTimeOver()
    {
        if (m_ReturnButtonGO != null)
            m_ReturnButtonGO.SetActive(true);
    }

    /// <summary>
    /// 點擊替代品的返回
    /// </summary>
    public void OnClickReplaceReturn()
    {
        if (m_ReplaceList != null)
            UIFade.FadeOutFadeIn(m_ReplaceList.gameObject, null, OnReplaceListFadeOut, null, 0f, true);
    }

    /// <summary>
    /// 替代品淡出完畢
    /// </summary>
    /// <param name="obj"></param>
    private void OnReplaceListFadeOut(System.Object obj)
    {
        if (m_ReturnButtonGO != null)
            m_ReturnButtonGO.SetActive(true);
    }
}
