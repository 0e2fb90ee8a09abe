/*
 * Fills one friend or application row: face part sprites, optional headwear and glasses textures,
 * the name, level and login labels, marker objects, and the role id pushed into the row's
 * Friend_ButtonEvent buttons. Friend_SetupFriendList calls these setters after instantiating a
 * row, and reads iRoleID back when refreshing visit reward markers. SetFriendInfo also decides
 * whether the chat button appears, and OnClickAdd forwards a click to whatever callback was
 * assigned.
 */
using UnityEngine;

public class Friend_SetFriendFace : MonoBehaviour
{
    /// <summary>
    /// Set only for friend rows; the reward refresh passes it to the visit record lookup.
    /// </summary>
    public int iRoleID { get; set; }
    
    // Use this for initialization
    void Start ()
    {
		
	}

    /// <summary>
    /// Index 0 is the front hair and index 1 the back hair.
    /// </summary>
    public UISprite[] hairParts;
    public UISprite headPart;
    public UISprite eyesPart;
    public UISprite blushPart;
    public UISprite mouthPart;

    public Friend_ButtonEvent acceptFriendBtn;
    public Friend_ButtonEvent rejectFriendBtn;
    public Friend_ButtonEvent removeFriendBtn;
    public Friend_ButtonEvent visitFriendBtn;
    public Friend_ButtonEvent chatFriendBtn;

    public UILabel friendName;
    public UILabel friendLevel;
    public UILabel friendLogin;
    public UILabel friendTitle;
    public GameObject tipGO;

    [SerializeField]
    private GameObject[] m_Schematic;
    [SerializeField]
    UITexture m_UIHeadwear;
    [SerializeField]
    UITexture m_UIGlasses;
    [SerializeField]
    GameObject FriendChatBtn;

    public Callback<Friend_SetFriendFace> onClickAdd;
    //---------------------------------------------------------------------------
    public void SetHairPartTexture(int hairGUID, int colorID)
    {
        // If either hair sprite cannot be set, the method returns before coloring, so a failed
        // back part leaves the front sprite set but uncolored.
        if (AvatarSystem.SetFaceSprite(ENUM_FacePart.ENUM_FacePart_HairFront, hairParts[0], hairGUID) == false) return;
        if (AvatarSystem.SetFaceSprite(ENUM_FacePart.ENUM_FacePart_HairBack, hairParts[1], hairGUID) == false) return;
        //------------------------------------------
        S_Color_Tmp colorData = GameDataDB.ColorDB.GetData(colorID);
        if (colorData != null)
        {
            // Color DB channels are 0–255 values scaled to Unity's 0–1 range, e.g. Red 204 becomes
            // 0.8; both hair halves get the same tint.
            hairParts[0].color = new Color(colorData.Red / 255f, colorData.Green / 255f, colorData.Blue / 255f);
            hairParts[1].color = new Color(colorData.Red / 255f, colorData.Green / 255f, colorData.Blue / 255f);
        }
        else
        {
            SWDApplication.UniWarningDebug("Hair Color : " + colorID + " Null");
        }
    }
    //---------------------------------------------------------------------------
    public void SetHeadPartTexture(int headGUID)
    {
        AvatarSystem.SetFaceSprite(ENUM_FacePart.ENUM_FacePart_Head, headPart, headGUID);
    }
    //---------------------------------------------------------------------------
    public void SetEyesPartTexture(int eyesGUID)
    {
        AvatarSystem.SetFaceSprite(ENUM_FacePart.ENUM_FacePart_Eyes, eyesPart, eyesGUID);
    }
    //---------------------------------------------------------------------------
    public void SetBlushPartTexture(int blushGUID)
    {
        AvatarSystem.SetFaceSprite(ENUM_FacePart.ENUM_FacePart_Blush, blushPart, blushGUID);
    }
    //---------------------------------------------------------------------------
    public void SetMouthPartTexture(int mouthGUID)
    {
        AvatarSystem.SetFaceSprite(ENUM_FacePart.ENUM_FacePart_Mouth, mouthPart, mouthGUID);
    }
    //---------------------------------------------------------------------------
    public void SetFriendButtons(int friendID)
    {
        // Every assigned button receives the same id, so all of the row's actions target one role;
        // unassigned buttons are skipped.
        if (acceptFriendBtn != null)
        {
            acceptFriendBtn.friendID = friendID;
        }
        //------------------------------
        if (rejectFriendBtn != null)
        {
            rejectFriendBtn.friendID = friendID;
        }
        //------------------------------
        if (removeFriendBtn != null)
        {
            removeFriendBtn.friendID = friendID;
        }
        //------------------------------
        if (visitFriendBtn != null)
        {
            visitFriendBtn.friendID = friendID;
        }
        //------------------------------
        if (chatFriendBtn != null)
        {
            chatFriendBtn.friendID = friendID;
        }
    }
    //---------------------------------------------------------------------------
    public void SetFriendInfo(string name, int level, string loginMsg = "")
    {
        if (friendName != null)
        {
            friendName.text = name;
        }
        //--------------
        if (friendLevel != null)
        {
            // The level text is system sentence 152 with the level number appended directly after
            // it.
            friendLevel.text = SentenceManager.GetSystemSentence(152) + level.ToString();
        }
        //--------------
        if (friendLogin != null)
        {
            friendLogin.text = loginMsg;
        }
        // Runs on every info update, so the chat button is checked again against the current
        // level.
        CheckChatBtn(level);
    }
    //---------------------------------------------------------------------------
    public void SetFriendTitle(string title)
    {
        if (friendTitle != null)
        {
            friendTitle.text = title;
        }
    }
    //---------------------------------------------------------------------------
    public void SetVisitButtonSwitch(bool sw)
    {
        if (visitFriendBtn != null)
        {
            visitFriendBtn.gameObject.SetActive(sw);
        }
    }

    //標籤-------------------
    public void SetSchematic(bool got)
    {
        // Needs at least two objects: index 0 is shown when got is false and index 1 when it is
        // true, so exactly one of them is visible.
        if (m_Schematic == null || m_Schematic.Length < 2)
        {
            SWDApplication.UniWarningDebug("ERROR:未設置示意圖遊戲物件參照!");
            return;
        }

        m_Schematic[0].SetActive(!got);
        m_Schematic[1].SetActive(got);
    }

    //打勾-------------------
    public void SetTipSwitch(bool sw)
    {
        if (tipGO != null)
        {
            tipGO.SetActive(sw); 
        }
        else
        {
            SWDApplication.UniWarningDebug("Warning:未設置打勾圖遊戲物件參照!");
        }
    }
    //---------------------------------------------------------------------------
    public void ClearDecorative()
    {
        if (m_UIHeadwear != null)
        {
            m_UIHeadwear.mainTexture = null;
        }
        if (m_UIGlasses != null)
        {
            m_UIGlasses.mainTexture = null;
        }
    }

    public void SetHeadwear(int guid)
    {
        // The texture name is the guid plus a fixed suffix, e.g. 305 gives "305_girl-Hair adorn".
        // The texture is fetched even when no target UITexture is assigned.
        Texture2D tx = ResourceManager.Instance.GetAvatarTexture(guid + "_girl-Hair adorn");
        if (m_UIHeadwear != null)
        {
            m_UIHeadwear.mainTexture = tx;
        }
    }

    public void SetGlasses(int guid)
    {
        Texture2D tx = ResourceManager.Instance.GetAvatarTexture(guid + "_girl-Glass");
        if (m_UIGlasses != null)
        {
            m_UIGlasses.mainTexture = tx;
        }
    }

    /// <summary>
    /// Passes the row itself to the assigned callback; with none assigned, the click does nothing.
    /// </summary>
    public void OnClickAdd()
    {
        if(onClickAdd != null)
        {
            onClickAdd(this);
        }
    }
    //---------------------------------------------------------------------------
    void CheckChatBtn(int friendlevel)
    {
        // Rows without a chat button skip the level check.
        if (FriendChatBtn == null)
            return;

        // Define value 1801 is the unlock level. For example, with 10, a level 12 friend viewed by
        // a level 9 player still hides the button.
        int lockLevel = SentenceManager.GetDefineValueInt(1801);
        //-------
        //好友與自己的等級都達到解鎖等級才開放聊天
        if (friendlevel >= lockLevel && SWDApplication.instance.roleSystem.GetRole_Level() >= lockLevel)
        {
            FriendChatBtn.SetActive(true);
        }
        else
        {
            FriendChatBtn.SetActive(false);
        }
    }
}
