/*
 * An action button that passes itself to a registered callback when clicked. It tints its
 * background sprite to show a right or wrong answer, and can show a fresh copy of a tip object.
 */
using UnityEngine;

public class Charm_ExecuteStage_PlayerPlaying_ActionButton : MonoBehaviour {
    [SerializeField]
    private int m_ActionNumber;
    public int actionNumber
    {
        get
        {
            return m_ActionNumber;
        }
    }

    [SerializeField]
    private Color m_ColorCorrect;
    [SerializeField]
    private Color m_ColorError;
    private UISprite m_UISprBG;

    private Callback<Charm_ExecuteStage_PlayerPlaying_ActionButton> m_OnClick;

    [SerializeField]
    private GameObject m_TipGO;
    private GameObject m_TipCloneGO;

    public void SetCallback(Callback<Charm_ExecuteStage_PlayerPlaying_ActionButton> onClick)
    {
        m_OnClick = onClick;
    }

    void Awake()
    {
        // Uses the first UISprite found on this object or its children as the tinted background.
        // Every tint method skips silently if there is none.
        m_UISprBG = GetComponentInChildren<UISprite>();
    }

    void OnClick()
    {
        if (m_OnClick != null)
            m_OnClick(this);
    }

    public void SetStatus(bool isCorrect)
    {
        if (m_UISprBG != null)
            m_UISprBG.color = (isCorrect == true ? m_ColorCorrect : m_ColorError);
    }

    public void ResetStatus()
    {
        if (m_UISprBG != null)
            m_UISprBG.color = Color.white;
    }

    public void TipSwitch(bool sw)
    {
        // Any earlier copy is destroyed first, so at most one tip copy exists, and passing false
        // just removes it. The template object itself is only copied, never activated here.
        if (m_TipCloneGO != null)
            Destroy(m_TipCloneGO);

        if (sw == true)
        {
            m_TipCloneGO = Instantiate(m_TipGO) as GameObject;
            m_TipCloneGO.transform.parent = m_TipGO.transform.parent;
            m_TipCloneGO.transform.localScale = Vector3.one;
            m_TipCloneGO.transform.localPosition = m_TipGO.transform.localPosition;
            m_TipCloneGO.SetActive(true);
        }
    }
}
