/*
 * Shows one finalist slot as either an NPC portrait or the player's assembled face. NPC mode looks
 * up the NPC's name and picks a sprite by ID from the competition role atlas. Player mode reads
 * the role name and salon data, lets AvatarSystem set each face-part sprite, and tints the two
 * hair layers with the role's hair color. Each show method activates its own icon and hides the
 * other. HideAllIcon hides both, along with the name label's parent.
 */
using UnityEngine;
using JsonSlot_Package;
using System.Collections.Generic;

public class CompetitionFinalistIcon : MonoBehaviour {

    public UILabel nameLabel;

    public GameObject npcIcon;
    public GameObject playerIcon;

    [Header("NPC")]
    public UISprite npcSprite;

    [Header("Player")]
    public UISprite[] hairParts;
    public UISprite headPart;
    public UISprite eyesPart;
    public UISprite blushPart;
    public UISprite mouthPart;

    public void HideAllIcon()
    {
        nameLabel.gameObject.transform.parent.gameObject.SetActive(false);

        npcIcon.SetActive(false);
        playerIcon.SetActive(false);
    }

    public void ShowNPCIcon(int npcID)
    {
        // npcID is expected to exist in the NPC table, since its name is read directly. Sprite
        // name example: ID 7 gives "NewsNPC_7".
        S_NpcData_Tmp npcData = GameDataDB.NpcDataDB.GetData(npcID);
        nameLabel.text = npcData.ArtsName;
        nameLabel.gameObject.transform.parent.gameObject.SetActive(true);

        npcSprite.atlas = ResourceManager.Instance.GetUI("Competition_Role");
        npcSprite.spriteName = "NewsNPC_" + npcID;

        npcIcon.SetActive(true);
        playerIcon.SetActive(false);
    }

    public void ShowPlayerIcon()
    {
        nameLabel.text = SWDApplication.instance.roleSystem.GetRoleName();
        nameLabel.gameObject.transform.parent.gameObject.SetActive(true);

        // Salon data is read by fixed index: 0 hair, 1 eyes, 2 mouth, 3 blush, 4 head. The list
        // therefore needs at least five entries.
        List<int> tempSalonData = SWDApplication.instance.roleSystem.m_PlayerRoleData.sSalonData;
        SetHairPartTexture(tempSalonData[0], SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iHairColor);
        SetHeadPartTexture(tempSalonData[4]);
        SetEyesPartTexture(tempSalonData[1]);
        SetBlushPartTexture(tempSalonData[3]);
        SetMouthPartTexture(tempSalonData[2]);

        playerIcon.SetActive(true);
        npcIcon.SetActive(false);
    }

    public void SetHairPartTexture(int hairGUID, int colorID)
    {
        // Color is applied only when both hair layers were set. With &&, the back layer is not
        // attempted if the front call returns false.
        if (AvatarSystem.SetFaceSprite(ENUM_FacePart.ENUM_FacePart_HairFront, hairParts[0], hairGUID)
         && AvatarSystem.SetFaceSprite(ENUM_FacePart.ENUM_FacePart_HairBack, hairParts[1], hairGUID))
        {
            S_Color_Tmp colorTemp = GameDataDB.ColorDB.GetData(colorID);
            if (colorTemp != null)
            {
                // Color table channels are divided by 255 to fit Unity's 0-1 range, e.g. 204 gives
                // 0.8.
                hairParts[0].color = new Color(colorTemp.Red / 255.0f, colorTemp.Green / 255.0f, colorTemp.Blue / 255.0f);
                hairParts[1].color = new Color(colorTemp.Red / 255.0f, colorTemp.Green / 255.0f, colorTemp.Blue / 255.0f);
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
