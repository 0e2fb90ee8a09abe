/*
 * Fills one bar per quality tier: tiers below the current one are full, tiers above are empty, and
 * the current tier shows the given percent with its number visible.
 */
using UnityEngine;

public class StrengthenUI_BarManager : MonoBehaviour 
{
    [SerializeField]
    private StrengthenUI_StageBar[] stageBars;

    public void ClearBar()
    {
        if (stageBars == null)
        {
            return;
        }

        for (int i = 0; i < stageBars.Length; i++)
        {
            stageBars[i].SetPercent(0);
        }
    }

    public void SetCurrPercent(ENUM_QualityType quality, int percent)
    {
        if(stageBars == null)
        {
            return;
        }

        for (int i = 0; i < stageBars.Length; i++)
        {
            // Bars are matched to tiers by array index. Example: quality index 2 with 40 sets bars
            // 0 and 1 to 100, bar 2 to 40 with its number shown, and the rest to 0.
            if(i > (int)quality)
            {
                stageBars[i].SetPercent(0);
            }
            else if (i < (int)quality)
            {
                stageBars[i].SetPercent(100);
            }
            else if (i == (int)quality)
            {
                stageBars[i].SetPercent(percent, true);
            }
        }
    }
}
