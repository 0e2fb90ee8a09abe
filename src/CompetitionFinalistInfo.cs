/*
 * Fills a newspaper panel with an award title and three finalist icons. An ID above zero is shown
 * as that NPC, and zero or less as the player. When randPos is true, the order of the three
 * positions is shuffled in npcIDSort.
 */
using UnityEngine;
using JsonSlot_Package;

public class CompetitionFinalistInfo : MonoBehaviour
{
    public CompetitionFinalistIcon finalists_1;
    public CompetitionFinalistIcon finalists_2;
    public CompetitionFinalistIcon finalists_3;
    public UISprite awardTitle;
    public UISprite emptyAd;

    /// <summary>
    /// npcIDSort maps each display slot to an input index. It is shuffled in place and never reset
    /// here, so calls with randPos false reuse the last shuffle.
    /// </summary>
    int[] npcIDSort = {0, 1, 2 };
    int[] randNPCIDTmp = {0,1,2 };
    // Use this for initialization
    void Start ()
    {
        
    }
	
	public void SetFinalistIcon(int[] npcID, int typeID,bool randPos)
    {
        awardTitle.enabled = true;
        string typeString = typeID.ToString();
        // Pads single-digit types, e.g. 5 gives "Title_FinalistAwards_05", while 12 stays
        // "Title_FinalistAwards_12".
        if (typeID < 10)
            typeString = "0" + typeString;
        awardTitle.spriteName = "Title_FinalistAwards_" + typeString;

        int[] tempNPCID = new int[3];
        // Only the first three IDs are copied, so npcID needs at least three entries.
        for (int i = 0; i < 3; i++)
        {
            tempNPCID[i] = npcID[i];
        }

        if (randPos)
        {
            //Pos進行亂數重排
            for (int i = 0; i < 3; i++)
            {
                //亂數交換一次
                int randValue = Random.Range(0, 3);
                int tempValue = npcIDSort[i];
                npcIDSort[i] = npcIDSort[randValue];
                npcIDSort[randValue] = tempValue;
            }

            //依照亂數重新排列圖示
            for (int i = 0; i < 3; i++)
            {
                randNPCIDTmp[i] = tempNPCID[npcIDSort[i]];
            }
        }
        else
        {
            //依照亂數重新排列圖示
            for (int i = 0; i < 3; i++)
            {
                randNPCIDTmp[i] = tempNPCID[npcIDSort[i]];
            }
        }

        //1號位置
        if (randNPCIDTmp[0] > 0)
        {
            finalists_1.ShowNPCIcon(randNPCIDTmp[0]);
        }
        else
        {
            finalists_1.ShowPlayerIcon();
        }

        //2號位置
        if (randNPCIDTmp[1] > 0)
        {
            finalists_2.ShowNPCIcon(randNPCIDTmp[1]);
        }
        else
        {
            finalists_2.ShowPlayerIcon();
        }

        //3號位置
        if (randNPCIDTmp[2] > 0)
        {
            finalists_3.ShowNPCIcon(randNPCIDTmp[2]);
        }
        else
        {
            finalists_3.ShowPlayerIcon();
        }
        emptyAd.enabled = false;
	}

    public void DisableFinalistIcon()
    {
        awardTitle.enabled = false;
        emptyAd.enabled = true;
        finalists_1.HideAllIcon();
        finalists_2.HideAllIcon();
        finalists_3.HideAllIcon();
    }
}
