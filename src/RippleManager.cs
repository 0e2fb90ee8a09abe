/*
 * Spawns a fixed set of ripple copies from one template in Awake, each larger than the one before,
 * and starts them one after another in Update. After an initial delay it plays the next copy every
 * m_Duration/(m_Count-1) seconds. When looping, it restarts the sequence every m_CycleSec seconds;
 * otherwise it disables itself once all copies have started.
 */
using UnityEngine;
using System.Collections.Generic;

public class RippleManager : MonoBehaviour {
    [SerializeField]
    private Ripple m_Prefab;
    [SerializeField]
    private int m_Count = 3;
    [SerializeField]
    private float m_Rate = 1.4f;
    [SerializeField]
    private float m_Duration = 1.5f;
    [SerializeField]
    private float m_CycleSec = 6f;
    [SerializeField]
    private bool m_Loop = true;
    [SerializeField]
    private float m_StartDelay;
    private List<Ripple> m_AllItem;
    private int m_CurrIndex;
    private float m_Interval;
    private float m_CycleTimer;

    private void Awake()
    {
        // Clones share the template's parent and local position, and each grows by m_Rate over the
        // previous clone: a 100x100 template with rate 1.4 gives 100, 140 and 196, truncated to
        // int.
        m_AllItem = new List<Ripple>();
        for (int n = 0; n < m_Count; n++)
        {
            Ripple item = Instantiate(m_Prefab) as Ripple;
            item.transform.parent = m_Prefab.transform.parent;
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = m_Prefab.transform.localPosition;
            if (n > 0)
            {
                item.SetDimensions((int)(m_AllItem[n - 1].width * m_Rate), (int)(m_AllItem[n - 1].height * m_Rate));
            }
            m_AllItem.Add(item);
        }
    }

    private void Start()
    {
        // The cycle is raised to at least m_Duration so every copy starts before the sequence
        // resets.
        m_CycleSec = Mathf.Max(m_CycleSec, m_Duration);
        m_CycleTimer = m_CycleSec;
    }

    private void Update()
    {
        m_StartDelay -= Time.deltaTime;
        if (m_StartDelay > 0f)
        {
            return;
        }
        if (m_Loop)
        {
            m_CycleTimer -= Time.deltaTime;
            if (m_CycleTimer < 0f)
            {
                m_CycleTimer = m_CycleSec;
                m_CurrIndex = 0;
                m_Interval = 0f;
            }
        }
        if (m_CurrIndex > m_Count - 1)
        {
            if (!m_Loop)
            {
                enabled = false;
            }
            return;
        }
        if (m_Interval <= 0f)
        {
            // Spacing spreads the starts over m_Duration: 1.5s with 3 copies gives 0.75s, so
            // copies start at 0, 0.75 and 1.5s. With m_Count 0 the index check above already
            // returns.
            m_Interval = m_Duration / (m_Count - 1);
            m_AllItem[m_CurrIndex].Play(0f);
            m_CurrIndex++;
        }
        m_Interval -= Time.deltaTime;
    }
}
