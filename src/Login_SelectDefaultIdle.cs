/*
 * One entry in the list of default looks shown during role creation. SetIdleID binds it to a head
 * template and shows its name. Clicking applies the template's parts and hair colour to the
 * avatar. It also copies the part IDs into both the create-role data that Login_CreateRole reads
 * and the player's salon data. All entries share the static Login_SetDefalutIdleList.SelectIdleID,
 * and each polls it every fifth frame to show its pick marker.
 */
using UnityEngine;

public class Login_SelectDefaultIdle : MonoBehaviour
{
    public int idleID;
    public UILabel idleName;
    public UISprite pickupIcon;

    private S_CreateRoleHead_Tmp createRoleHeadTmp;

	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update () {
        if (Time.frameCount % 5 == 0)
        {
            // Only the entry matching the shared selection shows the marker, so picking one clears
            // the others within five frames.
            if (Login_SetDefalutIdleList.SelectIdleID == idleID)
            {
                pickupIcon.enabled = true;
            }
            else
            {
                pickupIcon.enabled = false;
            }
        }
	}

    public void SetIdleID(int id)
    {
        idleID = id;
        // When no template exists, the name label is left as it was and clicks return without
        // changes.
        createRoleHeadTmp = GameDataDB.CreateRoleHeadDB.GetData(idleID);
       
        if (createRoleHeadTmp != null)
        {
            idleName.text = createRoleHeadTmp.Name;
        }
    }

    void OnClick()
    {
        // ID -999 only records the selection; the avatar and create-role data stay unchanged.
        if(idleID == -999)
        {
            Login_SetDefalutIdleList.SelectIdleID = idleID;
            return;
        }
        
        if (createRoleHeadTmp == null)
            return;

        SWDApplication.UniWarningDebug("Select Idle Style");
        //Set My Idle
        for (int i = 0; i < createRoleHeadTmp.GetClotheList().Length; i++)
        {
            SWDApplication.instance.avatarSystem.SetAvatarPartTexture(createRoleHeadTmp.GetClotheList()[i], false);
        }

        SWDApplication.instance.avatarSystem.SetAvatarHairColor(createRoleHeadTmp.ColorDBFID);
        SWDApplication.instance.tempDataSystem.createRole_HairColor = createRoleHeadTmp.ColorDBFID;

        // Fixed preview scale and position, applied after the parts.
        SWDApplication.instance.avatarSystem.SetAvatarScale(new Vector3(3.0f, 3.0f, 1.0f));
        SWDApplication.instance.avatarSystem.SetAvatarPosition(new Vector3(-0.4f, -4.4f, 1.0f));
        

        
        //Set My Clothes(For Roleplay)
        SWDApplication.instance.tempDataSystem.createRole_HairType = createRoleHeadTmp.HairDBFID;
        // Each part goes to both stores under the same slot index: 0 hair, 1 eyes, 2 mouth, 3
        // blush, 4 face.
        SWDApplication.instance.roleSystem.m_PlayerRoleData.sSalonData[0] = createRoleHeadTmp.HairDBFID;

        SWDApplication.instance.tempDataSystem.createRole_EyeType = createRoleHeadTmp.EyesDBFID;
        SWDApplication.instance.roleSystem.m_PlayerRoleData.sSalonData[1] = createRoleHeadTmp.EyesDBFID;

        SWDApplication.instance.tempDataSystem.createRole_LipType = createRoleHeadTmp.MouthDBFID;
        SWDApplication.instance.roleSystem.m_PlayerRoleData.sSalonData[2] = createRoleHeadTmp.MouthDBFID;

        SWDApplication.instance.tempDataSystem.createRole_BlushType = createRoleHeadTmp.BlushDBFID;
        SWDApplication.instance.roleSystem.m_PlayerRoleData.sSalonData[3] = createRoleHeadTmp.BlushDBFID;

        SWDApplication.instance.tempDataSystem.createRole_HeadType = createRoleHeadTmp.FaceDBFID;
        SWDApplication.instance.roleSystem.m_PlayerRoleData.sSalonData[4] = createRoleHeadTmp.FaceDBFID;

        //Mark Focus Item
        Login_SetDefalutIdleList.SelectIdleID = idleID;
    }

    public void ActiveClick()
    {
        OnClick();
    }
}
