/*
 * Spawns decorative floating bubbles from a fixed-size pool while playing. Initial builds the pool
 * from m_BubblePrefab and releases m_InitialSize batches of bubbles. Update then counts down a
 * random interval, releases another batch each time it runs out, and ticks every active bubble
 * toward m_CloseTarget. Each bubble receives RemoveBubble as its way back into the pool.
 * CangeCreateBubbleTime maps a 0–1 value to an entry in m_LevelData that sets spawn timing and
 * speed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class StopWatch_BubbleManage : MonoBehaviour
{

    /// <summary>
    /// The enum values double as indexes into m_LevelData: lot is 0, Normal 1 and Less 2.
    /// </summary>
    public enum BubbleType
    {
        lot,
        Normal,
        Less,
        Max
    }

    BubbleType e_Type;
    [SerializeField]
    GameObject m_BubblePrefab;

    List<StopWatch_Bubble> m_BubblePool = new List<StopWatch_Bubble>();
    List<StopWatch_Bubble> m_UseList = new List<StopWatch_Bubble>();

    /// <summary>
    /// Seconds until the next batch. Initial sets it to 0, so the first Update releases a batch.
    /// </summary>
    float m_DeriveTimer;

    [SerializeField]
    Transform m_CloseTarget;
    [SerializeField]
    int m_PoolSize;
    [SerializeField]
    int m_InitialSize;
    [SerializeField]
    int m_MaxGetNumber = 3;
    [SerializeField]
    int m_MinGetNumber = 1;

    [SerializeField]
    float m_BubbleMinScale = 0.2f;

    [SerializeField]
    float m_BubbleMaxScale = 1f;

    [SerializeField]
    float m_FloatingMaxSpeed = 1f;
    [SerializeField]
    float m_FloatingMinSpeed = 0.5f;

    [SerializeField]
    float m_CreateBubbleTimeMin = 0.1f;
    [SerializeField]
    float m_CreateBubbleTimeMax = 0.3f;
    [SerializeField]
    Vector2 m_DeriveRange = new Vector2(35, 10);
    /// <summary>
    /// Play and Stop only gate Update; active bubbles keep their state while stopped.
    /// </summary>
    bool m_Playing = false;
    public void Play()
    {
       m_Playing = true;
    }

    public void Stop()
    {
       m_Playing = false;
    }

    public void Initial()
    {
        m_Playing = true;
        m_DeriveTimer = 0;
        // Copies become siblings of the prefab, start inactive, and only join the pool if they
        // carry a StopWatch_Bubble.
        for (int i = 0; i < m_PoolSize; i++)
        {
            GameObject _bomb = GameObject.Instantiate(m_BubblePrefab.gameObject) as GameObject;
            _bomb.transform.parent  = m_BubblePrefab.transform.parent;
            _bomb.transform.localPosition = Vector3.zero;
            _bomb.transform.localScale = Vector3.one;
            _bomb.gameObject.SetActive(false);
            StopWatch_Bubble _bubble = _bomb.GetComponent<StopWatch_Bubble>();
            if (_bubble != null)
                m_BubblePool.Add(_bubble);
        }


        // Each GetRandomBubble call releases a batch, not a single bubble.
        for (int i = 0; i < m_InitialSize; i++)
        {
            GetRandomBubble();
        }

    }



#region Update

    void Update()
    {
        if (!m_Playing)
            return;

        m_DeriveTimer -= Time.deltaTime;
        if (m_DeriveTimer <= 0f)
        {
            // Float Random.Range includes both ends, so the defaults give 0.1–0.3 s between
            // batches.
            m_DeriveTimer = UnityEngine.Random.Range(m_CreateBubbleTimeMin, m_CreateBubbleTimeMax);
            GetRandomBubble();
        }
        if (m_UseList != null && m_UseList.Count != 0)
        {
            for (int i = 0; i < m_UseList.Count; i++)
            {
                m_UseList[i].BubbleUpdate(m_CloseTarget);  
            }
        }
    }

    /// <summary>
    /// 取得泡泡
    /// </summary>
    void GetRandomBubble()
    {
        if (m_BubblePool == null || m_BubblePool.Count == 0)
        {
            return;
        }
        // Integer Random.Range excludes the maximum, so the defaults of 1 and 3 release 1 or 2
        // bubbles. The loop stops early if the pool runs dry.
        int _Num = UnityEngine.Random.Range(m_MinGetNumber, m_MaxGetNumber);
        for (int i = 0; i < _Num; i++)
        {
            if (m_BubblePool.Count > 0)
            {
                // Bubbles are taken from the front and returned ones are appended, so the pool is
                // reused in first-in, first-out order.
                StopWatch_Bubble _bubble = m_BubblePool[0];
                m_BubblePool.Remove(_bubble);
                m_UseList.Add(_bubble);

                float _BubbleSize = UnityEngine.Random.Range(m_BubbleMinScale, m_BubbleMaxScale);
                Vector3 _Vec = new Vector3(_BubbleSize,_BubbleSize,_BubbleSize);
                // x falls within ±m_DeriveRange.x. y runs from -m_DeriveRange.y to 5 below
                // m_CloseTarget's local y; for example, -10 to 45 when the target sits at 50.
                Vector3 _DerivePos = new Vector3(UnityEngine.Random.Range(-m_DeriveRange.x, m_DeriveRange.x), UnityEngine.Random.Range(-m_DeriveRange.y, m_CloseTarget.localPosition.y-5f), 0);
                float _FloatSpeed = UnityEngine.Random.Range(m_FloatingMinSpeed, m_FloatingMaxSpeed);

                _bubble.Initial(_FloatSpeed,_DerivePos,_Vec, RemoveBubble);
                _bubble.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// 將泡泡從運行中取走
    /// </summary>
    /// <param name="iObj"></param>
    void RemoveBubble(StopWatch_Bubble iObj)
    {
        if (iObj == null)
            return;

        // The bubble returns to the end of the pool and leaves the active list; it is not
        // deactivated here.
        m_BubblePool.Add(iObj);
        m_UseList.Remove(iObj);
    }

#endregion


    #region change Effect

    /// <summary>
    /// 改變泡泡出現的時間
    /// </summary>
    /// <param name="iValue"></param>
    public void CangeCreateBubbleTime(float iValue)
    {
        // Without level data, the current timings are kept.
        if (m_LevelData == null || m_LevelData.Count == 0)
            return;

        m_Data = null;
        // Values above 0.7 pick lot (index 0), above 0.5 up to 0.7 pick Normal (1), and 0.5 or
        // less pick Less (2). For example, 0.6 uses m_LevelData[1].
        if (iValue <= 0.7f && iValue > 0.5f)
        {
            e_Type = BubbleType.Normal;
        }
        else if (iValue <= 0.5f)
        {
            e_Type = BubbleType.Less;
        }
        else
        {
            e_Type = BubbleType.lot;
        }
        m_Data = GetLevelData((int)e_Type);
        if (m_Data != null)
        {
            // New spawn times apply from the next timer reset, and new speeds only reach bubbles
            // released afterwards.
            m_CreateBubbleTimeMin = m_Data.m_CreateTimeMin;
            m_CreateBubbleTimeMax = m_Data.m_CreateTimeMax;
            m_FloatingMaxSpeed = m_Data.m_MaxSpeed;
            m_FloatingMinSpeed = m_Data.m_MinSpeed;

        }
    }

    [Serializable]
    public class LevelData
    {
        public float m_MaxSpeed;
        public float m_MinSpeed;
        public float m_CreateTimeMin;
        public float m_CreateTimeMax;
    }

    [SerializeField]
    List<LevelData> m_LevelData;

    LevelData m_Data;
    LevelData GetLevelData(int iIndex)
    {
        // An index past the end of the list gives null, which leaves the settings unchanged.
        if (m_LevelData == null || iIndex > m_LevelData.Count - 1)
            return null;
        return m_LevelData[iIndex];
    }   
    #endregion
}
