/*
 * One clickable purchase box: its owner fills the vote, cost and cost-icon displays and assigns
 * guid and onClickBox, and a click hands guid back through that delegate.
 */
using UnityEngine;

public class Masters_BriberyBox : MonoBehaviour
{
    public int guid { get; set; }

    [SerializeField]
    UILabel uiLabGetVote;

    [SerializeField]
    UILabel uiLabSpend;

    [SerializeField]
    UISprite uiSprSpendICON;

    public delegate void OnClickBox(int guid);
    public OnClickBox onClickBox;

    public void SetGetVote(int vote)
    {
        if (uiLabGetVote != null)
        {
            // Shown with a leading plus sign, so a vote of 3 reads "+3".
            uiLabGetVote.text = "+" + vote;
        }
    }

    public void SetSpend(int spend)
    {
        if (uiLabSpend != null)
        {
            uiLabSpend.text = spend.ToString();
        }
    }

    public void SetSpendType(string sprName, UIAtlas uiAt = null)
    {
        if (uiSprSpendICON == null)
        {
            return;
        }

        // The atlas is replaced only when one is given; otherwise the sprite name is looked up in
        // the sprite's current atlas.
        if (uiAt != null)
        {
            uiSprSpendICON.atlas = uiAt;
        }
        uiSprSpendICON.spriteName = sprName;
    }

    void OnClick()
    {
        // With no handler assigned, a click does nothing.
        if (onClickBox != null)
        {
            onClickBox(guid);
        }
    }
}
