/*
 * Builds the 28-cell reward grid and the check marks, seven per row at 96-unit spacing, by cloning
 * two template objects under their own parent. It also plays the stamp animation on the newest
 * mark. SetItemsUI and SetMarksUI each start a coroutine on SWDApplication.instance that waits 0.1
 * seconds, destroys the previous clones and builds new ones. In auto mode the last mark is created
 * hidden, and Stamp later scales and fades it in before calling back. OnClickSwitch toggles the
 * colliders gathered while the items were built.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DailyLog_DailyUI : MonoBehaviour
{
    /// <summary>
    /// Callback for Stamp; it receives the obj argument that was given to Stamp.
    /// </summary>
    public delegate void OnStampEndHandler(object obj);

    const int ROW_MAX_COUNT = 7;
    const int DAILYLOG_MAX_COUNT = 28;

    [SerializeField]
    private UILabel uiLabMonth;

    [SerializeField]
    private GameObject prefabItem;

    [SerializeField]
    private GameObject prefabMark;

    [SerializeField]
    private GameObject returnButtonGO;

    /// <summary>
    /// Clones from the last build, destroyed and replaced on every rebuild; lastMark is the final
    /// mark clone and the one Stamp animates.
    /// </summary>
    private List<GameObject> itemGOs;
    private List<GameObject> markGOs;
    private GameObject lastMark;

    /// <summary>
    /// Colliders of the item clones, one per item and null where a clone has none; rebuilt together
    /// with the items.
    /// </summary>
    private List<Collider> m_AllCoders;

    public void SetMonthUI(int round)
    {
        if (uiLabMonth != null)
        {
            uiLabMonth.text = string.Format(SentenceManager.GetSystemSentence(6005), round);
        }
    }

    public void SetItemsUI(DailyLodUIManager.ItemData[] datas)
    {
        // The coroutine runs on SWDApplication.instance, so it keeps going even while this panel's
        // GameObject is inactive.
        SWDApplication.instance.StartCoroutine(Test(datas));
    }

    private IEnumerator Test(DailyLodUIManager.ItemData[] datas)
    {
        yield return new WaitForSeconds(0.1f);//現象解決，問題不解決
        ClearItemGOs();
        m_AllCoders = new List<Collider>();
        itemGOs = new List<GameObject>();

        for (int i = 0; i < datas.Length; i++)
        {
            // Index to grid cell: i = 9 gives column 2 and row 1, so the clone sits 192 units
            // right of and 96 units below the template.
            int column = i % ROW_MAX_COUNT;
            int row = i / ROW_MAX_COUNT;

            GameObject go = Instantiate(prefabItem) as GameObject;
            // Clones share the template's parent and are offset from its local position, so the
            // template's placement sets the grid origin.
            go.transform.parent = prefabItem.transform.parent;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = prefabItem.transform.localPosition + new Vector3(96 * column, -96 * row, 0);
            go.SetActive(true);

            UISprite uiSpr = go.GetComponent<UISprite>();
            if (uiSpr != null)
            {
                uiSpr.spriteName = datas[i].sprName;
            }

            ItemExplainButton button = go.AddComponent<ItemExplainButton>();

            m_AllCoders.Add(go.GetComponent<Collider>());

            button.SetData(datas[i].GUID, datas[i].type);
            itemGOs.Add(go);
        }
    }

    /// <summary>
    /// Destroys each clone and drops the list; calling it before any build does nothing.
    /// </summary>
    private void ClearItemGOs()
    {
        if (itemGOs == null)
            return;
        for (int i = 0; i < itemGOs.Count; i++)
        {
            if (itemGOs[i] != null)
                UnityEngine.Object.Destroy(itemGOs[i]);
            itemGOs[i] = null;
        }
        itemGOs = null;
    }

    public void SetMarksUI(int count)
    {
        SWDApplication.instance.StartCoroutine(Test(count));
    }

    private IEnumerator Test(int count)
    {
        yield return new WaitForSeconds(0.1f);//現象解決，問題不解決
        // Marks show the day within the current 28-day block: 30 gives 2, while 28 or 56 leave
        // remainder 0 and are shown as a full 28.
        count = count % DAILYLOG_MAX_COUNT;
        if (count == 0)//余數為零，表示打到28天為止了
        {
            count = DAILYLOG_MAX_COUNT;
        }

        ClearMarkGOs();
        markGOs = new List<GameObject>();

        // A negative count leaves a negative remainder, which the clamp turns into zero marks.
        count = Mathf.Clamp(count, 0, DAILYLOG_MAX_COUNT);
        for (int i = 0; i < count; i++)
        {
            int column = i % ROW_MAX_COUNT;
            int row = i / ROW_MAX_COUNT;

            GameObject go = Instantiate(prefabMark) as GameObject;
            go.transform.parent = prefabMark.transform.parent;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = prefabMark.transform.localPosition + new Vector3(96 * column, -96 * row, 0);
            if (i == (count - 1))
            {
                lastMark = go;
            }
            go.SetActive(true);

            // In auto mode the last mark starts hidden, transparent and at three times its size,
            // which is the state ExecuteStamp animates from.
            if (SWDApplication.instance.dailyLodSystem.isAuto && lastMark != null)
            {
                UISprite uiSpr = lastMark.GetComponent<UISprite>();
                if (uiSpr != null)
                    uiSpr.color = new Color(1, 1, 1, 0);
                lastMark.transform.localScale = Vector3.one * 3;
                lastMark.SetActive(false);
            }

            markGOs.Add(go);
        }
    }

    private void ClearMarkGOs()
    {
        if (markGOs == null)
            return;
        for (int i = 0; i < markGOs.Count; i++)
        {
            if (markGOs[i] != null)
                UnityEngine.Object.Destroy(markGOs[i]);
            markGOs[i] = null;
        }
        markGOs = null;
    }

    public void Stamp(OnStampEndHandler onStampEnd = null, object obj = null)
    {
        SWDApplication.instance.StartCoroutine(ExecuteStamp(onStampEnd, obj));
    }

    /// <summary>
    /// t grows by twice the frame time, so the scale change from 3 to 1 and the alpha change from 0
    /// to 1 take about half a second. The 1.25-second wait follows, and onStampEnd runs even when
    /// there is no mark.
    /// </summary>
    private IEnumerator ExecuteStamp(OnStampEndHandler onStampEnd, object obj)
    {
        float t = 0;
        Transform tr = null;
        UISprite uiSpr = null;

        if (lastMark != null)
        {
            lastMark.SetActive(true);
            tr = lastMark.transform;
            uiSpr = lastMark.GetComponent<UISprite>();
        }

        while (t < 1)
        {
            t += Time.deltaTime * 2f;
            if (tr != null)
                tr.localScale = Vector3.Lerp(Vector3.one * 3, Vector3.one, t);
            if (uiSpr != null)
                uiSpr.color = Color.Lerp(new Color(1, 1, 1, 0), new Color(1, 1, 1, 1), t);
            yield return 0;
        }

        yield return new WaitForSeconds(1.25f);//秒數不要改
        if (onStampEnd != null)
            onStampEnd(obj);
    }

    public void OnClickReturn()
    {
        // Makes the same exit call with false that the today panel's return button makes, but
        // without clearing the login flag first.
        SWDApplication.instance.dailyLodSystem.OnClickExitSystem(false);
    }

    public void ReturnButtonSwitch(bool sw)
    {
        if (returnButtonGO != null)
            returnButtonGO.SetActive(sw);
    }

    /// <summary>
    /// Enables or disables each gathered item collider and skips null entries.
    /// </summary>
    public void OnClickSwitch(bool sw)
    {
        if (m_AllCoders == null)//動態生成，有可能沒有任何一個物件
            return;
        for (int i = 0; i < m_AllCoders.Count; i++)
        {
            if (m_AllCoders[i] != null)
                m_AllCoders[i].enabled = sw;
        }
    }
}
