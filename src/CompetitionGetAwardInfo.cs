/*
 * Fills one winner slot in the award results view. It looks up the award list record, shows its
 * NPC or the player as the awarder, and sets the slot's title sprite by award type.
 */
using UnityEngine;
using JsonSlot_Package;
public class CompetitionGetAwardInfo : MonoBehaviour {
    public CompetitionFinalistIcon[] awarders;
    public UISprite[] awardTitles;
    public UISprite contentSprite;
    // Use this for initialization
    void Start ()
    {
	    
	}
    
    public void SetGetAwardIcon(int index,int sDBFGUID,int isGet)
    {
        S_ArtsAwardsList_Tmp tmp = GameDataDB.ArtsAwardsListDB.GetData(sDBFGUID);
        if (tmp != null)
        {
            // index must be valid for awarders. awardTitles is indexed the same way, so it must be
            // at least as long.
            if (index >= awarders.Length || index < 0)
            {
                SWDApplication.UniErrorDebug("Award Out of Length");return;
            }
            //Active awarder
            awarders[index].gameObject.SetActive(true);
            // isGet 0 shows the record's first NPC and 1 shows the player; other values activate
            // the slot without setting an icon.
            if (isGet == 0)
            {
                awarders[index].ShowNPCIcon(tmp.NPC1);
            }else if (isGet == 1)
            {
                awarders[index].ShowPlayerIcon();
            }

            //Active Title
            string typeString = tmp.AwardsType.ToString();
            if (tmp.AwardsType < 10)
                typeString = "0" + typeString;
            awardTitles[index].spriteName = "Title_FinalistAwards_" + typeString;

            // Filling slot index 3 also hides contentSprite.
            if (index == 3)
                contentSprite.enabled = false;
        }
    }
}
