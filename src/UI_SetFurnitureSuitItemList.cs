/*
 * Builds a furniture suit screen with a tile, a set button and a reward button for each suit, a
 * list of the last suit's furniture names, and the summed ability bonuses of suits whose reward
 * flag is set. Start finds the RoomManager, registers this component with the room system and
 * totals the abilities. DelSuit destroys the previous clones and calls SetSuit to rebuild them.
 * Clones are made by writing into serialized template objects and then instantiating them, so a
 * copy starts with whatever its template holds when Instantiate runs. Update cross-fades the
 * panels between the suit list, the suit detail view and the ability summary, driven by
 * SuitClickOffon and SuitValueOffon.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class UI_SetFurnitureSuitItemList : MonoBehaviour
{
    /// <summary>
    /// These three hold the components of the most recent clones only. SetSuit reassigns them on
    /// every pass to hand the suit GUID and slot index to each new clone.
    /// </summary>
    private UI_FurnitureCollect furnitureCollect;
    private UI_FurnitureReward furnitureReward;
    private UI_FurnitureShow furnitureShow;

    /// <summary>
    /// Resolved in Start by scene object name. DelSuit clears its RewardButton list and SetSuit
    /// appends to it, so it mirrors RewardButton here.
    /// </summary>
    private RoomManager roomManager;
    private GameObject roomManagerObj;

    private UISprite furnitureSprite;
    private UIButton furnitureButton;
    private UILabel furnitureLabel;

    /// <summary>
    /// Counts only the suits actually built in the current SetSuit pass, with skipped IDs left out.
    /// It serves as each clone's shared list index and picks its grid cell.
    /// </summary>
    private int ButtonCount;    //判斷按鈕數量
    private int StartButton;
    private int SuitNumber;

    /// <summary>
    /// Holds the suit tile clones. Index k matches SetButton[k] and RewardButton[k] because all
    /// three are appended in the same pass.
    /// </summary>
    private List<GameObject> MainButton = new List<GameObject>();

    /// <summary>
    /// SetSuit paints all its state colours white when every piece of the suit is owned, and black
    /// otherwise.
    /// </summary>
    [SerializeField]
    private UIButton furnitureRewardButton;
    [SerializeField]
    private UISprite ItemPic;
    /// <summary>
    /// Shows owned and total pieces, such as 2/3, or is emptied when the suit is complete.
    /// </summary>
    [SerializeField]
    private UILabel CollectSchedule;
    [SerializeField]
    private UILabel CollectLabel;
    [SerializeField]
    private GameObject targetItem;
    [SerializeField]
    private GameObject targetLabel;
    [SerializeField]
    private GameObject FurnitureSetButton;
    [SerializeField]
    private GameObject FurnitureRewardButton;
    [SerializeField]
    private GameObject FurnitureCollect;
    [SerializeField]
    private GameObject FurnitureCollectLabel;
    /// <summary>
    /// Vertical step between the furniture name rows built at the end of SetSuit.
    /// </summary>
    [SerializeField]
    private float Y_SpaceValue;
    /// <summary>
    /// Holds the set-button clones, indexed like MainButton. CheckReward shows one of them once its
    /// reward has been claimed.
    /// </summary>
    [HideInInspector]
    public List<GameObject> SetButton;
    [HideInInspector]
    public List<GameObject> RewardButton;
    [HideInInspector]
    public List<GameObject> SelectLabel;
    /// <summary>
    /// Update destroys the objects listed here when the view fades back to the suit list.
    /// </summary>
    [HideInInspector]
    public List<GameObject> sampleTransform;
    /// <summary>
    /// When true, Update fades to the detail view. When false and SuitValueOffon is also false, it
    /// fades back to the list.
    /// </summary>
    [HideInInspector]
    public bool SuitClickOffon;
    [HideInInspector]
    public bool SuitValueOffon;
    /// <summary>
    /// Alpha change per second for every fade in Update. With a value of 2, a panel goes from 1 to
    /// 0 in half a second.
    /// </summary>
    [SerializeField]
    private float AlphaSpeed;

    [SerializeField]
    private UIPanel Title;
    [SerializeField]
    private UIPanel Button_BackToSet;
    [SerializeField]
    private UIPanel Button_Align;
    [SerializeField]
    private UIPanel Button_FurnitureShow;
    [SerializeField]
    private UIPanel Button_FurnitureSet;
    [SerializeField]
    private UIPanel Button_FurnitureReward;
    [SerializeField]
    private UIPanel Button_FurnitureCollect;
    [SerializeField]
    private UIPanel Label_SuitValue;
    [SerializeField]
    private UIPanel SampleFurniture;
    [SerializeField]
    private UIPanel SampleAbility;
    #region Value

    /// <summary>
    /// Needs at least nine slots, because SetSuit writes floor through chair into indexes 0 to 8. A
    /// zero entry means the suit has no piece of that kind.
    /// </summary>
    [SerializeField]
    private int[] furnitureGUID;
    /// <summary>
    /// xMove holds two column offsets and yMove two row offsets, which place the first four suit
    /// tiles in a 2x2 grid.
    /// </summary>
    [SerializeField]
    private float[] xMove;
    [SerializeField]
    private float[] yMove;

    /// <summary>
    /// Scratch copy of one suit's four ability types. Each value is used as an index into
    /// AbilityValue, so AbilityValue must cover every type value.
    /// </summary>
    [SerializeField]
    private int[] AbilityType;
    /// <summary>
    /// Running totals per ability type. CountAility only adds to them, so ClearCountAility must
    /// zero them before a recount.
    /// </summary>
    [SerializeField]
    private int[] AbilityValue;
    /// <summary>
    /// ValueName, SuitValue and enumAbilityType are read in step by index, alongside AbilityValue
    /// at the same index.
    /// </summary>
    [SerializeField]
    private UILabel[] ValueName;
    [SerializeField]
    private UILabel[] SuitValue;
    [SerializeField]
    private int[] enumAbilityType;
 		
 	
    /// <summary>
    /// Update activates group a and deactivates group b for the detail view, and does the reverse
    /// on the way back to the list.
    /// </summary>
    [SerializeField]
    private Transform[] buttonGroup_a;
    [SerializeField]
    private Transform[] buttonGroup_b;

    /// <summary>
    /// Inputs to CheckReward: flagNumber is the reward flag to test, and listNumber is the slot in
    /// RewardButton and SetButton to swap.
    /// </summary>
    public int flagNumber;
    public int listNumber;
    #endregion
    private void Start()
    {

        ButtonCount = 0;
        StartButton = 0;
        StartButton = 0;
        SuitNumber = 4;
        SuitClickOffon = false;
        SuitValueOffon = false;
        // MainRoomDesign(Clone) must already exist when Start runs, since its RoomManager is read
        // straight away.
        roomManagerObj = GameObject.Find("MainRoomDesign(Clone)");
        roomManager = roomManagerObj.GetComponent<RoomManager>();
        SWDApplication.instance.roomSystem.m_SetFurnitureSuitItemList = GetComponent<UI_SetFurnitureSuitItemList>();

        // Fills the ability labels once. Later recounts go through ClearCountAility.
        CountAility();
    }

    /// <summary>
    /// Builds one tile, one set button and one reward button for each valid suit ID, skipping IDs
    /// with no data or no name. It then builds the furniture name rows from the last suit
    /// processed.
    /// </summary>
    private void SetSuit(int[] furnitureSuitsID)    //生成清單
    {
        ButtonCount = 0;
        for (int i = 0; i < furnitureSuitsID.Length; i++)
        {
            S_FurnitureSuit_Tmp furnitureSuit = GameDataDB.FurnitureSuitDB.GetData(furnitureSuitsID[i]);
            if (furnitureSuit == null) continue;
            if (furnitureSuit.Name == null) continue;

            // All nine slots are overwritten for each suit, so the array describes the current
            // suit.
            furnitureGUID[0] = furnitureSuit.FloorGUID;
            furnitureGUID[1] = furnitureSuit.WallGUID;
            furnitureGUID[2] = furnitureSuit.MuralGUID;
            furnitureGUID[3] = furnitureSuit.CarpetGUID;
            furnitureGUID[4] = furnitureSuit.BesideTableGUID;
            furnitureGUID[5] = furnitureSuit.WardrobeGUID;
            furnitureGUID[6] = furnitureSuit.BedGUID;
            furnitureGUID[7] = furnitureSuit.DresserGUID;
            furnitureGUID[8] = furnitureSuit.ChairGUID;
            // Fills the reward template's icon and amount before that template is cloned below.
            FurnitureReward(furnitureSuit.RewardGUID);              
            // Counts the non-zero slots. A suit with floor, wall and bed set and the rest zero
            // gives 3.
            int getar = 0;
            for (int j = 0; j < furnitureGUID.Length; j++)
            {
                if (furnitureGUID[j] != 0)
                {
                    getar += 1;
                }
            }
            int gotar = 0;
            // Equal counts mean every piece is owned. For example, 3 of 3 turns the reward button
            // white and clears the progress text, while 2 of 3 turns it black and shows 2/3.
            gotar = SearchFurniture(furnitureGUID);
            if (gotar == getar)
            {
                furnitureRewardButton.defaultColor = Color.white;
                furnitureRewardButton.hover = Color.white;
                furnitureRewardButton.pressed = Color.white;
                furnitureRewardButton.disabledColor = Color.white;
                CollectSchedule.text = string.Empty;
            }
            else
            {
                furnitureRewardButton.defaultColor = Color.black;
                furnitureRewardButton.hover = Color.black;
                furnitureRewardButton.pressed = Color.black;
                furnitureRewardButton.disabledColor = Color.black;
                CollectSchedule.text = string.Format("{0}/{1}", gotar, getar.ToString());
            }
            // The name goes into the targetLabel template rather than into the clone.
            furnitureLabel = targetLabel.GetComponent<UILabel>();
            furnitureLabel.text = furnitureSuit.Name;
            GameObject subItem = Instantiate(targetItem) as GameObject;
            GameObject SetFurnitureButton = Instantiate(FurnitureSetButton) as GameObject;
            GameObject GetFirnitureRewardButton = Instantiate(FurnitureRewardButton) as GameObject;


            #region 設定複製的位置及大小
            // The suffix uses the input index i, which also counts skipped IDs, not ButtonCount.
            SetFurnitureButton.name += string.Format("_{0}", i);

            subItem.transform.parent = targetItem.transform.parent;
            SetFurnitureButton.transform.parent = FurnitureSetButton.transform.parent;
            GetFirnitureRewardButton.transform.parent = FurnitureRewardButton.transform.parent;
            // All four lists receive their entries in the same pass, which keeps their indexes
            // aligned with ButtonCount.
            MainButton.Add(subItem);
            SetButton.Add(SetFurnitureButton);
            RewardButton.Add(GetFirnitureRewardButton);
            roomManager.RewardButton.Add(GetFirnitureRewardButton);

            // ButtonCount 0 maps to (xMove[0], yMove[0]), 1 to (xMove[1], yMove[0]), 2 to
            // (xMove[0], yMove[1]) and 3 to (xMove[1], yMove[1]). Higher counts get no offset from
            // these branches.
            if (ButtonCount == 0)
            {
                subItem.transform.localPosition = new Vector3(targetItem.transform.localPosition.x + xMove[0], targetItem.transform.localPosition.y + yMove[0], targetItem.transform.localPosition.z);
            }
            if (ButtonCount == 1)
            {
                subItem.transform.localPosition = new Vector3(targetItem.transform.localPosition.x + xMove[1], targetItem.transform.localPosition.y + yMove[0], targetItem.transform.localPosition.z);
            }
            if (ButtonCount == 2)
            {
                subItem.transform.localPosition = new Vector3(targetItem.transform.localPosition.x + xMove[0], targetItem.transform.localPosition.y + yMove[1], targetItem.transform.localPosition.z);
            }
            if (ButtonCount == 3)
            {
                subItem.transform.localPosition = new Vector3(targetItem.transform.localPosition.x + xMove[1], targetItem.transform.localPosition.y + yMove[1], targetItem.transform.localPosition.z);
            }
            // Setting transform.parent keeps the world transform, so local position and scale are
            // written after re-parenting.
            subItem.transform.localScale = new Vector3(1f, 1f, 1f);
            subItem.SetActive(true);

            SetFurnitureButton.transform.localPosition = new Vector3(FurnitureSetButton.transform.localPosition.x, FurnitureSetButton.transform.localPosition.y, FurnitureSetButton.transform.localPosition.z);
            SetFurnitureButton.transform.localScale = new Vector3(1f, 1f, 1f);

            GetFirnitureRewardButton.transform.localPosition = new Vector3(FurnitureRewardButton.transform.localPosition.x, FurnitureRewardButton.transform.localPosition.y, FurnitureRewardButton.transform.localPosition.z);
            GetFirnitureRewardButton.transform.localScale = new Vector3(1f, 1f, 1f);
            #endregion 
            // Each set button receives its suit GUID, and each reward button its suit GUID and
            // list slot. Each tile receives its slot plus the same suit GUID, read back from the
            // set button.
            furnitureCollect = SetFurnitureButton.GetComponent<UI_FurnitureCollect>();
            furnitureCollect.SwitchFunction = furnitureSuit.GUID;

            furnitureReward = GetFirnitureRewardButton.GetComponent<UI_FurnitureReward>();
            furnitureReward.getFurnitureRweard = furnitureSuit.GUID;
            furnitureReward.listNumber = ButtonCount;

            furnitureShow = subItem.GetComponent<UI_FurnitureShow>();
            furnitureShow.SwitchFunction = ButtonCount;
            furnitureShow.SuitNumber = furnitureCollect.SwitchFunction;

            furnitureButton = subItem.GetComponent<UIButton>();
            furnitureButton.normalSprite = furnitureSuit.PicSprite;
            furnitureButton.hoverSprite = furnitureSuit.PicSprite;
            furnitureButton.pressedSprite = furnitureSuit.PicSprite;
            furnitureButton.disabledSprite = furnitureSuit.PicSprite;

            furnitureSprite = subItem.GetComponent<UISprite>();
            furnitureSprite.atlas = ResourceManager.Instance.GetUI(furnitureSuit.PicAtlas);
            furnitureSprite.spriteName = furnitureSuit.PicSprite;
            // Incremented only after the slot index has been handed to the clones above.
            ButtonCount += 1;

            // Same ownership count as gotar. A complete suit turns the tile sprite and button
            // colours white; otherwise they keep the template colours.
            int account = 0;
            account = SearchFurniture(furnitureGUID);
            if (account == getar)
            {
                furnitureSprite.color = Color.white;
                furnitureButton.defaultColor = Color.white;
                furnitureButton.hover = Color.white;
                furnitureButton.pressed = Color.white;
                furnitureButton.disabledColor = Color.white;
            }
        }

        // Uses furnitureGUID as left by the last suit built in the loop, or its earlier contents
        // if no suit passed the checks. Rows step down by Y_SpaceValue: with 30, the first piece
        // sits at the template y, the next at y-30, then y-60.
        float SpacePos = 0;
        for (int i = 0; i < furnitureGUID.Length; i++)
        {
            if (furnitureGUID[i] != 0)
            {
                // The item name is written into the template label just before each clone is made
                // from FurnitureCollect.
                CollectLabel = FurnitureCollectLabel.GetComponent<UILabel>();
                CollectLabel.text = GameDataDB.ItemDB.GetData(furnitureGUID[i]).Name;
                GameObject SkillCollect = Instantiate(FurnitureCollect) as GameObject;
                SkillCollect.transform.parent = FurnitureCollect.transform.parent;
                SkillCollect.transform.localPosition = new Vector3(FurnitureCollect.transform.localPosition.x, FurnitureCollect.transform.localPosition.y + SpacePos, FurnitureCollect.transform.localPosition.z);
                SkillCollect.transform.localScale = new Vector3(1f, 1f, 1f);
                SelectLabel.Add(SkillCollect);
                SpacePos -= Y_SpaceValue;
            }
        }
    }//生成清單

    /// <summary>
    /// Counts how many array slots hold a GUID the player owns, by comparing every owned item key
    /// with every slot. A GUID listed twice counts twice, and the quantity owned does not matter.
    /// For slots 101, 102 and 103 with owned keys 101 and 103, the result is 2.
    /// </summary>
    private int SearchFurniture(int[] GUID)
    {
        int account = 0;

        foreach (int itemGUID in SWDApplication.instance.roleSystem.m_PlayerRoleData.sItemData.Keys)
        {
            for (int i = 0; i < GUID.Length; i++)
            {
                if (itemGUID == GUID[i])
                {
                    account++;
                }
            }
        }
        return account;
    }

    /// <summary>
    /// Rebuilds the list: destroys every clone from the last build, empties all four lists
    /// including RoomManager's copy, then calls SetSuit with the IDs. sampleTransform is left for
    /// Update to clear.
    /// </summary>
    public void DelSuit(int[] furnitureSuitsID)     //刪除清單
    {
        for (int i = 0; i < MainButton.Count; i++)
        {
            Destroy(MainButton[i]);
        }
        for (int i = 0; i < SetButton.Count; i++)
        {
            Destroy(SetButton[i]);
        }
        for (int i = 0; i < SelectLabel.Count; i++)
        {
            Destroy(SelectLabel[i]);
        }
        for (int i = 0; i < RewardButton.Count; i++)
        {
            Destroy(RewardButton[i]);
        }
        // The lists are cleared at once even though Unity removes destroyed objects at the end of
        // the frame, so the new build starts again at index 0.
        MainButton.Clear();
        SetButton.Clear();
        SelectLabel.Clear();
        RewardButton.Clear();
        roomManager.RewardButton.Clear();

        SetSuit(furnitureSuitsID);
    }//刪除清單

    /// <summary>
    /// Adds the four ability values of every suit whose reward flag is set into AbilityValue,
    /// indexed by each value's ability type. It then writes the total with a leading plus sign and
    /// the ability name into each label slot.
    /// </summary>
    public void CountAility()   //能力數值總和
    {
        int[] FurnitureSuitArray = GameDataDB.GetFurnitureSuitArray();    
                
        bool FlagExit = false;
        int GUID = 0;
        for (int j = 0; j < FurnitureSuitArray.Length; j++)
        {
            GUID = FurnitureSuitArray[j];
            S_FurnitureSuit_Tmp furnitureSuit = GameDataDB.FurnitureSuitDB.GetData(GUID);
            if (furnitureSuit == null) continue;

            AbilityType[0] = furnitureSuit.AbilityType1;
            AbilityType[1] = furnitureSuit.AbilityType2;
            AbilityType[2] = furnitureSuit.AbilityType3;
            AbilityType[3] = furnitureSuit.AbilityType4;
            FlagExit = SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sFurnitureRewardFlag.GetFlag(furnitureSuit.Flag);

            // For example, two claimed suits each with type 2 worth 5 leave AbilityValue[2] at 10,
            // shown as +10. Any value whose type is 0 is added into slot 0.
            if (FlagExit == true)
            {
                AbilityValue[AbilityType[0]] += furnitureSuit.AbilityValue1;
                AbilityValue[AbilityType[1]] += furnitureSuit.AbilityValue2;
                AbilityValue[AbilityType[2]] += furnitureSuit.AbilityValue3;
                AbilityValue[AbilityType[3]] += furnitureSuit.AbilityValue4;
            }
        }
            
        // The loop length comes from SuitValue, so ValueName, enumAbilityType and AbilityValue
        // need at least as many entries.
        for (int j = 0; j < SuitValue.Length; j++)
        {
            SuitValue[j].text = string.Format("+{0}", AbilityValue[j].ToString());
            ValueName[j].text = GetSystemSentence(enumAbilityType[j]);
        }
    }//能力數值

    /// <summary>
    /// Zeroes the scratch types and the totals before recounting, so calling it after a flag change
    /// gives fresh totals instead of adding to the old ones.
    /// </summary>
    public void ClearCountAility()      //清除能力數值
    {
        for (int j = 0; j < AbilityType.Length; j++)
        {
            AbilityType[j] = 0;
        }
        for (int j = 0; j < AbilityValue.Length; j++)
        {
            AbilityValue[j] = 0;
        }
        CountAility();
    }
    
    /// <summary>
    /// Returns the text of a sentence record, or an empty string when the ID has no record.
    /// </summary>
    private string GetSystemSentence(int sentenceGuid)
    {
        S_Sentence_Tmp sentence = GameDataDB.SentenceDB.GetData(sentenceGuid);
        if (sentence != null)
        {
            return sentence.Sentence;
        }
        return string.Empty;

    }

    /// <summary>
    /// Shows the first non-zero reward kind in the order clothes, diamond, item, money, AP,
    /// experience, then returns. The icon goes to ItemPic and the amount to the template's value
    /// child.
    /// </summary>
    private void FurnitureReward(int guid)      //家具收集獎勵內容
    {
        S_Reward_Tmp reward = GameDataDB.RewardDB.GetData(guid);
        // Children are looked up by name on the reward template, so it must contain objects named
        // pic and value.
        Transform Pic = FurnitureRewardButton.transform.FindChild("pic");
        Transform Value = FurnitureRewardButton.transform.FindChild("value");
        UISprite itemSprite = Pic.GetComponent<UISprite>();
        UILabel itemLabel = Value.GetComponent<UILabel>();
        if (reward != null)
        {
            if (reward.ClothesGUID != 0)
            {
                S_Clothes_Tmp clothes = GameDataDB.ClothesDB.GetData(reward.ClothesGUID);
                S_GirlClothesType_Tmp girlClothes = GameDataDB.GirlClothesTypeDB.GetData(clothes.GetGirlClothesTypeGUID());
                ItemPic.atlas = ResourceManager.Instance.GetUI(clothes.IconAtlas);
                // The clothes icon name is the clothes icon path plus the position suffix from its
                // clothes type, and no amount is shown.
                ItemPic.spriteName = clothes.IconPath + girlClothes.PositionIconName;
                itemLabel.text = string.Empty;
                return;
            }

            if (reward.Diamond != 0)
            {
                ItemPic.atlas = ResourceManager.Instance.GetUI("ItemMall");
                ItemPic.spriteName = "Icon_Gem";
                itemLabel.text = reward.Diamond.ToString();
                return;
            }

            if (reward.ItemGUID != 0)
            {
                S_Item_Tmp itemData = GameDataDB.ItemDB.GetData(reward.ItemGUID);
                ItemPic.atlas = ResourceManager.Instance.GetUI(itemData.IconAtlas);
                ItemPic.spriteName = itemData.IconSprite;
                itemLabel.text = reward.ItemCount.ToString();
                return;
            }


            if (reward.Money != 0)
            {
                ItemPic.atlas = ResourceManager.Instance.GetUI("ItemMall");
                ItemPic.spriteName = "Icon_Money";
                itemLabel.text = reward.Money.ToString();
                return;
            }

            if (reward.AP != 0)
            {
                ItemPic.atlas = ResourceManager.Instance.GetUI("ItemMall");
                ItemPic.spriteName = "Icon_AP";
                itemLabel.text = reward.AP.ToString();
                return;
            }

            if (reward.ExpType != 0)
            {
                ItemPic.atlas = ResourceManager.Instance.GetUI("GiftBox");
                // The sprite name ends in the numeric experience type, so type 2 gives
                // Title_Exp_2.
                ItemPic.spriteName = "Title_Exp_" + ((int)reward.ExpType).ToString();
                itemLabel.text = reward.Exp.ToString();
                return;
            }

            // When no kind is non-zero, the icon is cleared but the amount label keeps its
            // previous text. A null reward leaves both unchanged.
            ItemPic.atlas = null;
            ItemPic.spriteName = string.Empty;
        }
    }//家具收集獎勵內容
    

    /// <summary>
    /// Runs a per-frame cross-fade between three views by moving panel alphas by Time.deltaTime *
    /// AlphaSpeed. Each step waits for the view being hidden to reach zero before the next view
    /// fades in.
    /// </summary>
    private void Update()
    {
        // Detail view: first hide the suit list and Button_Align, then raise the title and detail
        // panels until Title reaches 1. Button_Align fades out and then back in with the detail
        // panels.
        if (SuitClickOffon)     //家具-隱藏按鈕    正中間
        {
            if (Button_FurnitureShow.alpha > 0f)
            {
                for (int i = 0; i < buttonGroup_a.Length; i++)
                {
                    buttonGroup_a[i].gameObject.SetActive(true);
                }
                Button_FurnitureShow.alpha -= Time.deltaTime * AlphaSpeed;
                Button_Align.alpha -= Time.deltaTime * AlphaSpeed;                
            }

            if (Title.alpha < 1f && Button_FurnitureShow.alpha <= 0f)
            {
                for (int i = 0; i < buttonGroup_b.Length; i++)
                {
                    buttonGroup_b[i].gameObject.SetActive(false);
                }

                Title.alpha += Time.deltaTime * AlphaSpeed;
                Button_BackToSet.alpha += Time.deltaTime * AlphaSpeed;
                Button_FurnitureSet.alpha += Time.deltaTime * AlphaSpeed;
                Button_FurnitureReward.alpha += Time.deltaTime * AlphaSpeed;
                Button_FurnitureCollect.alpha += Time.deltaTime * AlphaSpeed;
                SampleFurniture.alpha += Time.deltaTime * AlphaSpeed;
                SampleAbility.alpha += Time.deltaTime * AlphaSpeed;
                Button_Align.alpha += Time.deltaTime * AlphaSpeed;
            }
        }
        else
        {
            // Returns to the list only when neither view is wanted and the ability summary is
            // already hidden, so this branch does not fight the summary fade below.
            if (!SuitClickOffon && !SuitValueOffon && Label_SuitValue.alpha <= 0f)
            {
                if (Title.alpha > 0f)
                {
                    Title.alpha -= Time.deltaTime * AlphaSpeed;
                    Button_BackToSet.alpha -= Time.deltaTime * AlphaSpeed;
                    Button_FurnitureSet.alpha -= Time.deltaTime * AlphaSpeed;
                    Button_FurnitureReward.alpha -= Time.deltaTime * AlphaSpeed;
                    Button_FurnitureCollect.alpha -= Time.deltaTime * AlphaSpeed;
                    SampleFurniture.alpha -= Time.deltaTime * AlphaSpeed;
                    SampleAbility.alpha -= Time.deltaTime * AlphaSpeed;
                    Button_Align.alpha -= Time.deltaTime * AlphaSpeed;
                }
                // Once the detail view is gone, the groups swap, the sample objects are destroyed
                // and the list fades back in. These steps repeat each frame until the list alpha
                // reaches 1; the destroy loop only finds objects on the first of those frames.
                if (Button_FurnitureShow.alpha < 1f && Title.alpha <= 0f)
                {
                    for (int i = 0; i < buttonGroup_a.Length; i++)
                    {
                        buttonGroup_a[i].gameObject.SetActive(false);
                    }
                    for (int i = 0; i < buttonGroup_b.Length; i++)
                    {
                        buttonGroup_b[i].gameObject.SetActive(true);
                    }
                    for (int i = 0; i < sampleTransform.Count; i++)
                    {
                        Destroy(sampleTransform[i]);
                    }
                    sampleTransform.Clear();
                    Button_FurnitureShow.alpha += Time.deltaTime * AlphaSpeed;
                    Button_Align.alpha += Time.deltaTime * AlphaSpeed;
                }
            }
        }

        // Ability summary: hide the list first, then activate BackToSet and fade the summary label
        // in with it.
        if (SuitValueOffon)      //彈出左方數值訊息
        {
            if (Button_FurnitureShow.alpha > 0f)
            {
                Button_FurnitureShow.alpha -= Time.deltaTime * AlphaSpeed;
                Button_Align.alpha -= Time.deltaTime * AlphaSpeed;
            }

            if (Label_SuitValue.alpha < 1f && Button_FurnitureShow.alpha <= 0f)
            {
                Button_BackToSet.gameObject.SetActive(true);

                Label_SuitValue.alpha += Time.deltaTime * AlphaSpeed;
                Button_BackToSet.alpha += Time.deltaTime * AlphaSpeed;
            }
        }
         else
        {
            // Mirrors the branch above for the summary, waiting until the detail title is fully
            // hidden.
            if (!SuitClickOffon && !SuitValueOffon && Title.alpha <= 0f)
            {
                if (Label_SuitValue.alpha > 0f)
                {
                    Label_SuitValue.alpha -= Time.deltaTime * AlphaSpeed;
                    Button_BackToSet.alpha -= Time.deltaTime * AlphaSpeed;
                }
                if (Button_FurnitureShow.alpha < 1f && Label_SuitValue.alpha <= 0f)
                {
                    Button_BackToSet.gameObject.SetActive(false);
                    Button_FurnitureShow.alpha += Time.deltaTime * AlphaSpeed;
                    Button_Align.alpha += Time.deltaTime * AlphaSpeed;
                }
            }
        }
    }


    /// <summary>
    /// flagNumber and listNumber must be set before the call, and listNumber must be below
    /// RewardButton.Count. When the reward flag is set, the reward button in that slot is hidden
    /// and the set button is shown instead.
    /// </summary>
    public void CheckReward()
    {
        bool rewardflg=SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.sFurnitureRewardFlag.GetFlag(this.flagNumber);
        if(rewardflg)
        {
            RewardButton[this.listNumber].SetActive(false);
            SetButton[this.listNumber].SetActive(true);
        }
    }
}
