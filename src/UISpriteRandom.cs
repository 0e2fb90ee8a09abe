/*
 * Swaps a UISprite to a randomly chosen frame from its atlas at random intervals. Awake collects
 * the candidate sprite names once, Start shows the first pick and arms the timer, and Update
 * counts the timer down and picks again each time it runs out.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISpriteRandom : MonoBehaviour
{
    private UISprite m_UISprTarget;

    [SerializeField]
    private float m_TimeFloor;

    [SerializeField]
    private float m_TimeCell;

    [SerializeField]
    private string m_NamePrefix;

    [SerializeField]
    private bool m_Loop = true;

    private List<string> m_AllSpriteNames;

    private float m_Timer;

    void Awake()
    {
        m_UISprTarget = GetComponent<UISprite>();

        if (!string.IsNullOrEmpty(m_NamePrefix) && m_UISprTarget != null)
        {
            UIAtlas atlas = m_UISprTarget.atlas;

            m_AllSpriteNames = new List<string>();

            if (atlas != null)
            {
                foreach (UISpriteData usd in atlas.spriteList)
                {
                    // Every occurrence of the prefix is removed and the rest must parse as an int.
                    // With prefix "eye_", "eye_3" is kept and "eye_a" is skipped.
                    string suffix = usd.name.Replace(m_NamePrefix, string.Empty);

                    int result = 0;

                    bool parse = int.TryParse(suffix, out result);

                    if (parse == false)
                    {
                        continue;
                    }

                    m_AllSpriteNames.Add(usd.name);
                }
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        SetRandomUISprite();

        // Raises the upper bound to the floor so the random interval is never inverted.
        if (m_TimeCell < m_TimeFloor)
        {
            m_TimeCell = m_TimeFloor;
        }

        ResetTimer();

        // When the first interval is not positive, for example with both bounds at 0, looping is
        // turned off and the first sprite stays.
        if (m_Timer <= 0.0f)
        {
            m_Loop = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (m_Loop == false)
        {
            return;
        }

        m_Timer -= Time.deltaTime;

        if (m_Timer > 0.0f)
        {
            return;
        }

        SetRandomUISprite();
        ResetTimer();
    }

    private void SetRandomUISprite()
    {
        if (m_UISprTarget == null)
        {
            return;
        }

        if (m_AllSpriteNames == null || m_AllSpriteNames.Count == 0) { return; }

        // The int overload excludes the upper bound, so every index from 0 to Count-1 can be
        // picked.
        int randomTemp = Random.Range(0, m_AllSpriteNames.Count);

        m_UISprTarget.spriteName = m_AllSpriteNames[randomTemp];
    }

    private void ResetTimer()
    {
        m_Timer = Random.Range(m_TimeFloor, m_TimeCell);
    }

}
