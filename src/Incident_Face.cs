/*
 * Draws a layered avatar face from sprite parts. Each Set method passes a part ID to
 * AvatarSystem.SetFaceSprite, and SetLockStatus switches between two lock objects.
 */
using UnityEngine;

public class Incident_Face : MonoBehaviour
{
    public UISprite[] hairParts;
    public UISprite headPart;
    public UISprite eyesPart;
    public UISprite blushPart;
    public UISprite mouthPart;
    public GameObject[] changeLocks;

    /// <summary>
    /// changeLocks needs at least two entries: index 0 is shown while locked and index 1 while
    /// unlocked.
    /// </summary>
    public void SetLockStatus(bool isLock)
    {
        if (changeLocks == null)
            return;
        changeLocks[0].SetActive(isLock);
        changeLocks[1].SetActive(!isLock);
    }

    public void SetHairPartTexture(int hairGUID, int colorID)
    {
        // The back hair is only tried if the front succeeds, and the tint is applied only when
        // both succeed.
        if (AvatarSystem.SetFaceSprite(ENUM_FacePart.ENUM_FacePart_HairFront, hairParts[0], hairGUID) &&
            AvatarSystem.SetFaceSprite(ENUM_FacePart.ENUM_FacePart_HairBack, hairParts[1], hairGUID))
        {
            S_Color_Tmp colorData = GameDataDB.ColorDB.GetData(colorID);
            if (colorData != null)
            {
                // Table colors are 0–255 per channel and are scaled to Unity's 0–1 range, e.g. Red
                // 128 becomes about 0.502.
                hairParts[0].color = new Color(colorData.Red / 255f, colorData.Green / 255f, colorData.Blue / 255f);
                hairParts[1].color = new Color(colorData.Red / 255f, colorData.Green / 255f, colorData.Blue / 255f);
            }
            else
            {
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
}
