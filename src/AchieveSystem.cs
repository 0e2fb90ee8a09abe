/*
 * Runs the achievement screen and fills its reward slots. AddAchieveUI instantiates the screen
 * prefab once and records it in m_UI. InitialManager then accepts the screen's Achieve_Manager,
 * which StartDetectUpdateRateView calls into. RemoveAchieveUI destroys both and turns the main
 * buttons back on. GetRewardTexture reads a reward record from GameDataDB and writes icons and
 * text into NGUI sprites and labels supplied by the caller, one slot per reward part.
 */
using System;
using UnityEngine;

public class AchieveSystem
{
    /// <summary>
    /// Both keys are computed once, when the class's static fields are initialized, so
    /// SWDApplication.instance and its gsScript must already exist before AchieveSystem is first
    /// used.
    /// </summary>
    public static string achievePrefKey = SWDApplication.instance.gsScript.GetRoleIDCombinationKey(ENUM_RolePrefsInt.AchieveTotalCount.ToString());
    public static string friendPrefKey = SWDApplication.instance.gsScript.GetRoleIDCombinationKey(ENUM_RolePrefsInt.FriendTotalCount.ToString());

    public GameObject m_UI;
    public Achieve_Manager m_Achievement;

    /// <summary>
    /// The manager is only taken while the screen exists: AddAchieveUI sets m_UI before the
    /// screen's Start hands its manager here.
    /// </summary>
    public void InitialManager(Achieve_Manager manager)
    {
        if (m_UI != null)
        {
            m_Achievement = manager;
        }
    }

    /// <summary>
    /// Does nothing until InitialManager has stored a manager, and that in turn needs the screen to
    /// exist.
    /// </summary>
    public void StartDetectUpdateRateView()
    {
        if (m_Achievement != null)
        {
            m_Achievement.ActiveUpeateRateView();
        }
    }

    public void AddAchieveUI()
    {
        // The lookup by name keeps a second screen from being created while one is open. It only
        // works because the clone is renamed below.
        if (GameObject.Find("AchieveUI") != null)
        {
            return;
        }
        GameObject asset = ResourceManager.Instance.GetGameObjectPrefab("AchieveUI");

        if (asset == null)
        {
            return;
        }

        GameObject instance = UnityEngine.Object.Instantiate(asset) as GameObject;
        // Instantiate gives the copy a "(Clone)" suffix. Renaming it to "AchieveUI" lets the Find
        // check above detect it.
        instance.name = "AchieveUI";
        m_UI = instance;

        // Opening the screen also closes the system settings panel of the main buttons.
        SWDApplication.instance.userGuideSystem.m_mainButtons.CloseSystemSetUI();
        SWDApplication.UniWarningDebug("Add AchieveUI success");
    }

    /// <summary>
    /// Tears down the screen and its manager component, then re-enables the main buttons with
    /// Switch_1(true) even when nothing was open.
    /// </summary>
    public void RemoveAchieveUI()
    {
        if (m_UI != null)
        {
            UnityEngine.Object.DestroyObject(m_UI);
            m_UI = null;
        }
        if (m_Achievement != null)
        {
            // The field keeps its reference, but Unity's overloaded == makes a destroyed component
            // compare equal to null. StartDetectUpdateRateView therefore skips it afterwards.
            UnityEngine.Object.DestroyObject(m_Achievement);
        }
        UI_MainButtonControl.instance.Switch_1(true);
    }

    /// <summary>
    /// Fills slots in a fixed order: clothes, money, diamond, AP, experience, item. spriteID is the
    /// next free slot and only moves past a filled one, so a reward with only money and experience
    /// puts money in slot 0 and experience in slot 1. A part is dropped once the sprite array is
    /// full. A label is set only when the label array is long enough. Slots past the last filled
    /// one are left as they were, and an unknown rewardID changes nothing.
    /// </summary>
    public void GetRewardTexture(int rewardID, UISprite[] sprite, UILabel[] label)
    {
        Vector2 clothesSize = new Vector2(100f, 100f);
        Vector2 möneySize = new Vector2(56f, 56f);
        Vector2 expSize = new Vector2(80f, 80f);

        S_Reward_Tmp rewardData = GameDataDB.RewardDB.GetData(rewardID);

        if (rewardData != null)
        {
            int spriteID = 0;
            S_Clothes_Tmp tmpClothes = GameDataDB.ClothesDB.GetData(rewardData.ClothesGUID);
            // The clothes slot needs both the clothes record and its girl-clothes-type record. If
            // either is missing, the next part takes slot 0.
            if (tmpClothes != null)
            {
                S_GirlClothesType_Tmp girlClothesType = GameDataDB.GirlClothesTypeDB.GetData(tmpClothes.GetGirlClothesTypeGUID());
                if (girlClothesType != null)
                {
                    if (sprite.Length > spriteID)
                    {
                        sprite[spriteID].atlas = ResourceManager.Instance.GetUI(tmpClothes.IconAtlas);
                        // The sprite name is the clothes icon path with the position icon name
                        // appended.
                        sprite[spriteID].spriteName = tmpClothes.IconPath + girlClothesType.PositionIconName;
                        sprite[spriteID].width = (int)clothesSize.x;
                        sprite[spriteID].height = (int)clothesSize.y;

                        if (label.Length > spriteID)
                        {
                            label[spriteID].text = tmpClothes.Name;
                        }
                        ++spriteID;
                    }
                }
            }
            if (rewardData.Money > 0 && sprite.Length > spriteID)
            {
                sprite[spriteID].atlas = ResourceManager.Instance.GetUI("GiftBox");
                sprite[spriteID].spriteName = "Title_Money";
                sprite[spriteID].width = (int)möneySize.x;
                sprite[spriteID].height = (int)möneySize.y;

                if (label.Length > spriteID)
                {
                    // Each amount is inserted into a system sentence format with string.Format.
                    label[spriteID].text = string.Format(SentenceManager.GetSystemSentence(13001), rewardData.Money.ToString());
                }
                ++spriteID;
            }
            if (rewardData.Diamond > 0 && sprite.Length > spriteID)
            {
                sprite[spriteID].atlas = ResourceManager.Instance.GetUI("GiftBox");
                sprite[spriteID].spriteName = "Title_Gem";
                sprite[spriteID].width = (int)möneySize.x;
                sprite[spriteID].height = (int)möneySize.y;

                if (label.Length > spriteID)
                {
                    label[spriteID].text = string.Format(SentenceManager.GetSystemSentence(13002), rewardData.Diamond.ToString());
                }
                ++spriteID;
            }
            if (rewardData.AP > 0 && sprite.Length > spriteID)
            {
                sprite[spriteID].atlas = ResourceManager.Instance.GetUI("GiftBox");
                sprite[spriteID].spriteName = "Title_Action";
                sprite[spriteID].width = (int)möneySize.x;
                sprite[spriteID].height = (int)möneySize.y;

                if (label.Length > spriteID)
                {
                    label[spriteID].text = string.Format(SentenceManager.GetSystemSentence(13003), rewardData.AP.ToString());
                }
                ++spriteID;
            }
            if (rewardData.Exp > 0 && sprite.Length > spriteID)
            {

                sprite[spriteID].atlas = ResourceManager.Instance.GetUI("GiftBox");
                // ExpType is shifted by one, so enum value 0 selects "Title_Exp_1". The label is
                // prefixed with the savvy word for that type.
                sprite[spriteID].spriteName = "Title_Exp_" + ((int)rewardData.ExpType + 1).ToString();
                sprite[spriteID].width = (int)expSize.x;
                sprite[spriteID].height = (int)expSize.y;

                if (label.Length > spriteID)
                {
                    label[spriteID].text = S_Savvy.GetSavvyWord(rewardData.ExpType) + string.Format(SentenceManager.GetSystemSentence(13004), rewardData.Exp.ToString());
                }
                ++spriteID;
            }
            // The item is the last part. An item GUID with no record leaves its slot untouched.
            if (rewardData.ItemCount > 0 && sprite.Length > spriteID)
            {
                S_Item_Tmp tmpItem = GameDataDB.ItemDB.GetData(rewardData.ItemGUID);
                if (tmpItem != null)
                {
                    sprite[spriteID].atlas = ResourceManager.Instance.GetUI(tmpItem.IconAtlas);
                    sprite[spriteID].spriteName = tmpItem.IconSprite;
                    sprite[spriteID].width = (int)möneySize.x;
                    sprite[spriteID].height = (int)möneySize.y;

                    if (label.Length > spriteID)
                    {
                        label[spriteID].text = tmpItem.Name + string.Format(SentenceManager.GetSystemSentence(13007), rewardData.ItemCount.ToString());
                    }
                }
            }
        }
    }
}
