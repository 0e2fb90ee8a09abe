/*
 * Displays one entry of a ranking list: its rank, name and vote count, plus a face built from a
 * set of salon part IDs. A pair of check buttons shows one of two states. A click forwards the
 * row's userID to whoever set onClick. ShowSwitch hides or shows every child widget but keeps the
 * background enabled, changing only its alpha.
 */
using UnityEngine;

public class Masters_RankNumberBox : MonoBehaviour
{
    public delegate void OnClickCheckHandler(int userID);
    /// <summary>
    /// Set by the owner of the row. OnClickCheck passes it this row's userID and does nothing while
    /// it is null.
    /// </summary>
    public OnClickCheckHandler onClick;
    [SerializeField]
    private UILabel uiLabRank;
    [SerializeField]
    private Incident_Face face;
    [SerializeField]
    private UILabel uiLabName;
    [SerializeField]
    private UILabel uiLabVote;
    [SerializeField]
    private GameObject[] checkButtons;
    [SerializeField]
    private UISprite m_UISprBG;

    public int userID { get; set; }
    public bool isUnload { get; set; }

    public void SetRank(int rank)
    {
        if(uiLabRank != null)
            uiLabRank.text = rank.ToString();
    }

    /// <summary>
    /// sSalonID must hold at least five entries, read by position: 0 hair (tinted by iHairColor), 1
    /// eyes, 2 mouth, 3 blush, 4 head.
    /// </summary>
    public void SetFace(int[] sSalonID, int iHairColor)
    {
        if (face == null)
        {
            return;
        }
        face.SetHairPartTexture(sSalonID[0], iHairColor);
        face.SetHeadPartTexture(sSalonID[4]);
        face.SetEyesPartTexture(sSalonID[1]);
        face.SetBlushPartTexture(sSalonID[3]);
        face.SetMouthPartTexture(sSalonID[2]);
    }

    public void SetUserName(string uName)
    {
        if(uiLabName != null)
            uiLabName.text = uName;
    }

    public void SetVote(int vote)
    {
        if(uiLabVote != null)
            uiLabVote.text = vote.ToString();
    }

    /// <summary>
    /// Needs at least two buttons, or nothing changes. True shows the second button and hides the
    /// first, false does the reverse, so only one of the pair is active.
    /// </summary>
    public void SetButtonStatus(bool enable)
    {
        if (checkButtons == null)
        {
            return;
        }
        if (checkButtons.Length < 2)
        {
            return;
        }
        checkButtons[0].SetActive(!enable);
        checkButtons[1].SetActive(enable);
    }

    public void OnClickCheck()
    {
        if (onClick != null)
        {
            onClick(userID);
        }
    }
	UIWidget[] m_AllWid;

    /// <summary>
    /// Collects every UIWidget under this object once, so ShowSwitch can only be used after Awake
    /// has run.
    /// </summary>
    private void Awake()
    {
		m_AllWid = GetComponentsInChildren<UIWidget> ();
    }
    
	public void ShowSwitch(bool sw)
	{
		for (int i=0;i<m_AllWid.Length;i++) {
			m_AllWid[i].enabled = sw;
		}	
        // The background is re-enabled even if the loop just turned it off, and is hidden by alpha
        // instead: 0 when sw is false, 1 when true.
        m_UISprBG.enabled = true;
        m_UISprBG.alpha = (sw == true) ? 1.0f : 0.0f;
	}
}
