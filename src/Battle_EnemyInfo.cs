/*
 * Fills one opponent entry for challenge battles: name, rank and CP labels, plus a face built from
 * sprite parts through AvatarSystem. Its battle action asks to fight that opponent unless a
 * countdown is still running. SetEnemyInfo must run first, because ExecuteBattle sends the ID it
 * stores.
 */
using UnityEngine;

public class Battle_EnemyInfo : MonoBehaviour {

    #region UI References

    public UISprite[] hairParts;
    public UISprite headPart;
    public UISprite eyesPart;
    public UISprite blushPart;
    public UISprite mouthPart;
    public UILabel enemyName;
    public UILabel enemyRank;
    public UILabel enemyCP;
    #endregion

    #region Private properties

    private int enemyID;
    #endregion

    #region Monobehaviour messages

    // Use this for initialization
    void Start()
    {
    }

    #endregion

    #region Public functions

    public void SetEnemyInfo(int id, string eName, int rank, int cpValue)
    {
        enemyID = id;
        enemyName.text = eName;
        // Rank and CP each follow a localized prefix sentence.
        enemyRank.text = SentenceManager.GetSystemSentence(16001) + rank.ToString();
        enemyCP.text = SentenceManager.GetSystemSentence(16002) + cpValue.ToString();
    }

    public void SetHairPartTexture(int hairGUID, int colorID)
    {
        // Colour is applied only when both the front and back hair sprites were set. ColorDB
        // channels run from 0 to 255 and are scaled to 0–1, so 255, 128, 0 becomes (1, 0.50, 0).
        if (AvatarSystem.SetFaceSprite(ENUM_FacePart.ENUM_FacePart_HairFront, hairParts[0], hairGUID)
            && AvatarSystem.SetFaceSprite(ENUM_FacePart.ENUM_FacePart_HairBack, hairParts[1], hairGUID))
        {
            var tmpColor = GameDataDB.ColorDB.GetData(colorID);
            if (tmpColor != null)
            {
                hairParts[0].color = new Color(tmpColor.Red / 255f, tmpColor.Green / 255f, tmpColor.Blue / 255f);
                hairParts[1].color = new Color(tmpColor.Red / 255f, tmpColor.Green / 255f, tmpColor.Blue / 255f);
            }
            else
            {
                // A missing colour ID is only logged, and both sprites keep their current colour.
                SWDApplication.UniWarningDebug("Hair Color : " + colorID + " Null");
            }
        }
    }

    public void SetHeadPartTexture(int headGUID)
    {
        AvatarSystem.SetFaceSprite(ENUM_FacePart.ENUM_FacePart_Head, headPart, headGUID);
    }

    public void SetEyesPartTexture(int eyesGUID)
    {
        AvatarSystem.SetFaceSprite(ENUM_FacePart.ENUM_FacePart_Eyes, eyesPart, eyesGUID);
    }

    public void SetBlushPartTexture(int blushGUID)
    {
        AvatarSystem.SetFaceSprite(ENUM_FacePart.ENUM_FacePart_Blush, blushPart, blushGUID);
    }

    public void SetMouthPartTexture(int mouthGUID)
    {
        AvatarSystem.SetFaceSprite(ENUM_FacePart.ENUM_FacePart_Mouth, mouthPart, mouthGUID);
    }

    public void ExecuteBattle()
    {
        // Any countdown above zero shows a notice and sends nothing.
        if (SWDApplication.instance.battleSystem.GetCountdown() > 0)
        {
            SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(16012));
            return;
        }

        JsonSlot_Battle.BattleSelectTarget(ENUM_BattleType.ENUM_BattleType_Challenge, enemyID);
    }
    #endregion

}
