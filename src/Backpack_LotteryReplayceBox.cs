/*
 * Writes the original award name and the replacement name, with an optional count suffix, into two
 * labels.
 */
using UnityEngine;

public class Backpack_LotteryReplayceBox : MonoBehaviour 
{
    [SerializeField]
    UILabel m_UILabMost;
    [SerializeField]
    UILabel m_UILabReplace;

    public void SetItemName(string most, string replace, int count)
    {
        if (m_UILabMost != null)
        {
            m_UILabMost.text = most;
        }

        if (m_UILabReplace != null)
        {
            // For example, replace "Potion" with count 3 becomes "Potionx3". A count of 1 or less
            // shows the name alone.
            if (count > 1)
            {
                m_UILabReplace.text = replace + "x" + count;
            }
            else
            {
                m_UILabReplace.text = replace;
            }
        }
    }
}
