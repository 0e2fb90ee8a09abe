/*
 * Dresses a 3D avatar by swapping textures on its named child parts and tinting the hair and mouth
 * materials. Awake caches every Transform under avatarGirl, and every texture and color method
 * then searches that cache by GameObject name, so avatarGirl must be assigned before Awake. A
 * clothing record maps to a clothes type whose change-part list names the children that get a
 * texture. Equipping builds each texture name from the clothes IconPath plus the part name, and
 * removing loads the "0_" texture for each part. Shoes in wear position 14 also swap the foot
 * textures, move the avatar vertically and store an offset in account preferences.
 */
using UnityEngine;
using System;

public class RoomAvatarControl : MonoBehaviour
{
    public GameObject avatarGirl;
    /// <summary>
    /// bodyMaterial and texture are scratch fields reused by each lookup; they hold only the last
    /// part handled.
    /// </summary>
    private Material bodyMaterial;
    private Texture2D texture;
    private Transform[] avatarPart;

    /// <summary>
    /// Used only to build log messages; textures are loaded through ResourceManager by name alone.
    /// </summary>
    private string partFilePath = "Assetbundles/Art/Avatar/";

    private void Awake()
    {
        if (avatarGirl != null)
        {
            // The array includes avatarGirl's own transform. It is fixed at Awake, so children
            // added later are not found by the lookups below.
            avatarPart = avatarGirl.GetComponentsInChildren<Transform>();
        }
    }

    public void SetAvatarPosition(Vector3 position)
    {
        avatarGirl.transform.localPosition = new Vector3(position.x, position.y, position.z);
    }

    /// <summary>
    /// part 0 sets local x and part 1 sets local y; any other value leaves the position unchanged.
    /// For example, SetAvatarPosition(1, -1.2f) moves only y to -1.2.
    /// </summary>
    public void SetAvatarPosition(int part, float position)
    {
        if(0==part)
        {
            avatarGirl.transform.localPosition = new Vector3(position, avatarGirl.transform.localPosition.y, avatarGirl.transform.localPosition.z);
        }
        else if(1==part)
        {
            avatarGirl.transform.localPosition = new Vector3(avatarGirl.transform.localPosition.x, position, avatarGirl.transform.localPosition.z);
        }
    }

    public Vector3 GetAvatarPostion()
    {
        return avatarGirl.transform.localPosition;
    }
    
    public void SetAvatarScale(Vector3 scale)
    {
        avatarGirl.transform.localScale = new Vector3(scale.x, scale.y, scale.z);
    }

    /// <summary>
    /// Returns the local scale, not a rendered size.
    /// </summary>
    public Vector3 GetAvatarSize()
    {
        return avatarGirl.transform.localScale;
    }

    /// <summary>
    /// Unknown clothes GUIDs are logged and ignored. For wear position 14 the foot parts are
    /// handled first, then the general change-part pass below runs for every clothes record.
    /// </summary>
    public void SetPartTexture(int clothesGUID)
    {
        S_Clothes_Tmp tmp = GameDataDB.ClothesDB.GetData(clothesGUID);

        if (tmp == null)
        {
            SWDApplication.UniWarningDebug("Clothes Null : " + clothesGUID);
            return;
        }

        // ENUM_WearPosition_14 selects the shoe handling, whose foot textures and avatar height
        // depend on IconPath.
        if (ENUM_WearPosition.ENUM_WearPosition_14 == tmp.WearPosition)
        {
            // Reads the third character of IconPath; for example, "AB1xyz" gives "1". An IconPath
            // shorter than three characters makes Substring throw. "1" picks the "1_" foot
            // textures, and any other character picks the "0_" ones.
            string specialDefine = tmp.IconPath.Substring(2, 1);
            SWDApplication.UniErrorDebug("specialDefine : " + specialDefine);
            if (specialDefine.Equals("1"))
            {
                // Scans all cached parts. Each foot is matched by its exact name, and parts with
                // neither name are skipped.
                for (int i = 0; i < avatarPart.Length; i++)
                {
                    if (avatarPart[i].gameObject.name.Equals("girl-L Foot"))
                    {
                        texture = ResourceManager.Instance.GetAvatarTexture("1_girl-L Foot");

                        // Renderer.material returns a per-object material instance, so the texture
                        // change affects this part only.
                        bodyMaterial = avatarPart[i].gameObject.renderer.material;

                        if (bodyMaterial != null && texture != null)
                        {
                            bodyMaterial.SetTexture("_MainTex", texture);
                        }
                        else
                        {
                            if (bodyMaterial == null) {
                                SWDApplication.UniErrorDebug("Material Null");
                            }

                            if (texture == null) {
                                SWDApplication.UniErrorDebug(partFilePath + "1_girl-L Foot Null");
                            }
                        }
                    }
                    else if (avatarPart[i].gameObject.name.Equals("girl-R Foot"))
                    {
                        texture = ResourceManager.Instance.GetAvatarTexture("1_girl-R Foot");

                        bodyMaterial = avatarPart[i].gameObject.renderer.material;

                        if (bodyMaterial != null && texture != null)
                        {
                            bodyMaterial.SetTexture("_MainTex", texture);
                        }
                        else
                        {
                            if (bodyMaterial == null) {
                                SWDApplication.UniErrorDebug("Material Null");
                            }
                        
                            if (texture == null) {
                                SWDApplication.UniErrorDebug(partFilePath + "1_girl-R Foot Null");
                            }
                        }
                    }
                }

                // On the first wear setup, or when the avatar system asks for default wear, y is
                // set to -1.66 and the initial-done flag is stored, so later calls take the else
                // branch. The -0.07 offset is stored in both branches.
                if (SWDApplication.instance.gsScript.GlobalGetInt(ENUM_GlobalPrefsInt.SystemWearInitialDone) == 0 || SWDApplication.instance.avatarSystem.isResetDefaultWear)
                {
                    SWDApplication.instance.gsScript.AccountSetFloat(ENUM_GlobalPrefsFloat.SystemShoesAvatarPositionYSub, -0.07f);
                    avatarGirl.transform.localPosition = new Vector3(avatarGirl.transform.localPosition.x, -1.66f, avatarGirl.transform.localPosition.z);
                    SWDApplication.instance.gsScript.GlobalSetInt(ENUM_GlobalPrefsInt.SystemWearInitialDone, 1);
                }
                else
                {
                    SWDApplication.instance.gsScript.AccountSetFloat(ENUM_GlobalPrefsFloat.SystemShoesAvatarPositionYSub, -0.07f);
                    // Later calls put y at -1.0600001 for this shoe type, against -0.99 for the
                    // other type.
                    avatarGirl.transform.localPosition = new Vector3(avatarGirl.transform.localPosition.x, -1.0600001f, avatarGirl.transform.localPosition.z);
                }
                SWDApplication.UniWarningDebug("平底鞋");
            }
            else
            {
                for (int i = 0; i < avatarPart.Length; i++)
                {
                    if (avatarPart[i].gameObject.name.Equals("girl-L Foot"))
                    {
                        texture = ResourceManager.Instance.GetAvatarTexture("0_girl-L Foot");

                        bodyMaterial = avatarPart[i].gameObject.renderer.material;

                        if (bodyMaterial != null && texture != null)
                        {
                            bodyMaterial.SetTexture("_MainTex", texture);
                        }
                        else
                        {
                            if (bodyMaterial == null) {
                                SWDApplication.UniErrorDebug("Material Null");
                            }

                            if (texture == null) {
                                SWDApplication.UniErrorDebug(partFilePath + "0_girl-L Foot Null");
                            }
                        }
                    }
                    else if (avatarPart[i].gameObject.name.Equals("girl-R Foot"))
                    {
                        texture = ResourceManager.Instance.GetAvatarTexture("0_girl-R Foot");

                        bodyMaterial = avatarPart[i].gameObject.renderer.material;

                        if (bodyMaterial != null && texture != null)
                        {
                            bodyMaterial.SetTexture("_MainTex", texture);
                        }
                        else
                        {
                            if (bodyMaterial == null) {
                                SWDApplication.UniErrorDebug("Material Null");
                            }

                            if (texture == null) {
                                SWDApplication.UniErrorDebug(partFilePath + "0_girl-R Foot Null");
                            }
                        }
                    }
                }

                if (SWDApplication.instance.gsScript.GlobalGetInt(ENUM_GlobalPrefsInt.SystemWearInitialDone) == 0 || SWDApplication.instance.avatarSystem.isResetDefaultWear)
                {
                    // The other shoe type stores a zero offset instead of -0.07.
                    SWDApplication.instance.gsScript.AccountSetFloat(ENUM_GlobalPrefsFloat.SystemShoesAvatarPositionYSub, 0f);
                    avatarGirl.transform.localPosition = new Vector3(avatarGirl.transform.localPosition.x, -1.66f, avatarGirl.transform.localPosition.z);
                    SWDApplication.instance.gsScript.GlobalSetInt(ENUM_GlobalPrefsInt.SystemWearInitialDone, 1);
                }
                else
                {
                    SWDApplication.instance.gsScript.AccountSetFloat(ENUM_GlobalPrefsFloat.SystemShoesAvatarPositionYSub, 0f);
                    avatarGirl.transform.localPosition = new Vector3(avatarGirl.transform.localPosition.x, -0.99f, avatarGirl.transform.localPosition.z);
                }
                SWDApplication.UniWarningDebug("高跟鞋");
            }
        }

        // Runs for every wear position, including shoes, after the foot handling above.
        S_GirlClothesType_Tmp clothesTypetmp = GameDataDB.GirlClothesTypeDB.GetData(tmp.GetGirlClothesTypeGUID());

        if (clothesTypetmp == null)
        {
            SWDApplication.UniWarningDebug("GirlClothesTypeTmp Null : " + tmp.GetPosition());
            return;
        }

        string[] changeParts = clothesTypetmp.GetChangeParts();
        for (int i = 0; i < changeParts.Length; i++)
        {
            for (int j = 0; j < avatarPart.Length; j++)
            {
                if (avatarPart[j].gameObject.name.Equals(changeParts[i]))
                {
                    // The texture name is IconPath followed by the part name. If that texture is
                    // missing, the part falls back to its "0_" texture and the miss is logged.
                    texture = ResourceManager.Instance.GetAvatarTexture(tmp.IconPath + changeParts[i]);

                    if (texture == null)
                    {
                        texture = ResourceManager.Instance.GetAvatarTexture("0_" + changeParts[i]);
                        SWDApplication.UniErrorDebug(partFilePath + tmp.IconPath + changeParts[i] + " Null");
                    }

                    // If both the material and the texture are found, the main texture is
                    // replaced. Otherwise each missing one is logged and the part keeps its
                    // current texture.
                    bodyMaterial = avatarPart[j].gameObject.renderer.material;

                    if (bodyMaterial != null && texture != null)
                    {
                        bodyMaterial.SetTexture("_MainTex", texture);
                    }
                    else
                    {
                        if (bodyMaterial == null) {
                            SWDApplication.UniErrorDebug("Material Null");
                        }

                        if (texture == null) {
                            SWDApplication.UniErrorDebug(partFilePath + "0_" + changeParts[i] + " Null");
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reverts each part of the clothes type to its "0_" texture. Unlike SetPartTexture, it does
    /// not touch the foot textures, the avatar position or the stored offset.
    /// </summary>
    public void RemovePartTexture(int clothesGUID)
    {
        S_Clothes_Tmp tmp = GameDataDB.ClothesDB.GetData(clothesGUID);

        if (tmp == null)
        {
            SWDApplication.UniWarningDebug("Clothes Null : " + clothesGUID);
            return;
        }

        S_GirlClothesType_Tmp clothesTypetmp = GameDataDB.GirlClothesTypeDB.GetData(tmp.GetGirlClothesTypeGUID());

        if (clothesTypetmp == null)
        {
            SWDApplication.UniWarningDebug("GirlClothesTypeTmp Null : " + tmp.GetPosition());
            return;
        }

        string[] changeParts = clothesTypetmp.GetChangeParts();
        for (int i = 0; i < changeParts.Length; i++)
        {
            for (int j = 0; j < avatarPart.Length; j++)
            {
                if (avatarPart[j].gameObject.name.Equals(changeParts[i]))
                {
                    texture = ResourceManager.Instance.GetAvatarTexture("0_" + changeParts[i]);

                    bodyMaterial = avatarPart[j].gameObject.renderer.material;

                    if (bodyMaterial != null && texture != null)
                    {
                        bodyMaterial.SetTexture("_MainTex", texture);
                    }
                    else
                    {
                        if (bodyMaterial == null) {
                            SWDApplication.UniErrorDebug("Material Null");
                        }

                        if (texture == null) {
                            SWDApplication.UniErrorDebug(partFilePath + "0_" + changeParts[i] + " Null");
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Same revert as RemovePartTexture, but keyed directly by clothes type GUID for callers that
    /// have no clothes record.
    /// </summary>
    public void RemovePartTextureWithClothesType(int clothesType)
    {
        S_GirlClothesType_Tmp clothesTypetmp = GameDataDB.GirlClothesTypeDB.GetData(clothesType);

        if (clothesTypetmp == null)
        {
            SWDApplication.UniWarningDebug("GirlClothesTypeTmp Null : " + clothesType);
            return;
        }

        string[] changeParts = clothesTypetmp.GetChangeParts();
        for (int i = 0; i < changeParts.Length; i++)
        {
            for (int j = 0; j < avatarPart.Length; j++)
            {
                if (avatarPart[j].gameObject.name.Equals(changeParts[i]))
                {
                    texture = ResourceManager.Instance.GetAvatarTexture("0_" + changeParts[i]);

                    bodyMaterial = avatarPart[j].gameObject.renderer.material;

                    if (bodyMaterial != null && texture != null)
                    {
                        bodyMaterial.SetTexture("_MainTex", texture);
                    }
                    else
                    {
                        if (bodyMaterial == null) {
                            SWDApplication.UniErrorDebug("Material Null");
                        }

                        if (texture == null) {
                            SWDApplication.UniErrorDebug(partFilePath + "0_" + changeParts[i] + " Null");
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Both hair parts get the same tint. Channels are 0 to 255 in the color table, so Red 255,
    /// Green 128, Blue 0 gives (1, 0.502, 0). An unknown colorID leaves the hair unchanged.
    /// </summary>
    public void SetHairColor(int colorID)
    {
        S_Color_Tmp tmp = GameDataDB.ColorDB.GetData(colorID);
        for (int i = 0; i < avatarPart.Length; i++)
        {
            if (avatarPart[i].gameObject.name.Equals("back-girl-Hair") || avatarPart[i].gameObject.name.Equals("front-girl-Hair"))
            {
                if (tmp != null)
                {
                    avatarPart[i].gameObject.renderer.material.color = new Color((float)tmp.Red / 255.0f, (float)tmp.Green / 255.0f, (float)tmp.Blue / 255.0f);
                }
            }
        }
    }

    /// <summary>
    /// Uses the same 0 to 255 scaling as SetHairColor, applied to the mouth part only.
    /// </summary>
    public void SetMouthColor(int colorID)
    {
        S_Color_Tmp tmp = GameDataDB.ColorDB.GetData(colorID);
        for (int i = 0; i < avatarPart.Length; i++)
        {
            if (avatarPart[i].gameObject.name.Equals("girl-Mouth"))
            {
                if (tmp != null)
                {
                    avatarPart[i].gameObject.renderer.material.color = new Color((float)tmp.Red / 255.0f, (float)tmp.Green / 255.0f, (float)tmp.Blue / 255.0f);
                }
            }
        }
    }

    /// <summary>
    /// Returns the cached array itself, not a copy; it is null when avatarGirl was unset at Awake.
    /// </summary>
    public Transform[] GetBodyParts()
    {
        return avatarPart;
    }
}
