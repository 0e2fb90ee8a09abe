/*
 * Fills two reward slots in a VIP panel from fixed reward template IDs set in Start. Each slot
 * method looks up its reward record and shows the first nonzero reward kind, in the fixed priority
 * clothes, diamonds, item, money, AP, then experience, setting the sprite atlas, sprite name and
 * count label. The two methods differ only in which ID and which pair of widgets they use.
 * DeletePrefab hides the panel rather than destroying it.
 */
using UnityEngine;

public class VIP_IqiyiManager : MonoBehaviour {

    #region 獎勵

    [SerializeField]
    private UISprite rewardOnePic;

    [SerializeField]
    private UISprite rewardTwoPic;

    [SerializeField]
    private UILabel rewardOneValue;

    [SerializeField]
    private UILabel rewardTwoValue;

    /// <summary>
    /// Reward template IDs; both must be set before the slot methods read them.
    /// </summary>
    private int rewardGuid_01;

    private int rewardGuid_02;



    #endregion

    void Start () {

        // Assigned here, before VipReward_01 and VipReward_02 run, because both read these fields.
        rewardGuid_01 = 3296;
        rewardGuid_02 = 3297;

        VipReward_01();

        VipReward_02();
    }

    #region 獎勵設定
    private void VipReward_01()
    {
        S_Reward_Tmp rewardDB = GameDataDB.RewardDB.GetData(rewardGuid_01);

        // A missing record leaves the slot as the prefab set it.
        if (rewardDB != null)
        {
            // Only the first nonzero field is shown; a record with both clothes and diamonds, for
            // example, displays just the clothes.
            if (rewardDB.ClothesGUID != 0)
            {
                S_Clothes_Tmp clothesDB = GameDataDB.ClothesDB.GetData(rewardDB.ClothesGUID);

                // The clothes sprite name is the clothes icon path plus the position icon suffix
                // of its clothes type, and the count label is cleared.
                S_GirlClothesType_Tmp clothesType = GameDataDB.GirlClothesTypeDB.GetData(clothesDB.GetGirlClothesTypeGUID());

                rewardOnePic.atlas = ResourceManager.Instance.GetUI(clothesDB.IconAtlas);

                rewardOnePic.spriteName = clothesDB.IconPath + clothesType.PositionIconName;

                rewardOneValue.text = string.Empty;
            }
            else if (rewardDB.Diamond != 0)
            {
                // Diamonds, money and AP share the ItemMall atlas and show their amount as the
                // count.
                rewardOnePic.atlas = ResourceManager.Instance.GetUI("ItemMall");

                rewardOnePic.spriteName = "Icon_Gem";

                rewardOneValue.text = rewardDB.Diamond.ToString();
            }
            else if (rewardDB.ItemGUID != 0)
            {
                // Items use their own template's atlas and sprite and show ItemCount.
                S_Item_Tmp itemDB = GameDataDB.ItemDB.GetData(rewardDB.ItemGUID);

                rewardOnePic.atlas = ResourceManager.Instance.GetUI(itemDB.IconAtlas);

                rewardOnePic.spriteName = itemDB.IconSprite;

                rewardOneValue.text = rewardDB.ItemCount.ToString();
            }
            else if (rewardDB.Money != 0)
            {
                rewardOnePic.atlas = ResourceManager.Instance.GetUI("ItemMall");

                rewardOnePic.spriteName = "Icon_Money";

                rewardOneValue.text = rewardDB.Money.ToString();
            }
            else if (rewardDB.AP != 0)
            {
                rewardOnePic.atlas = ResourceManager.Instance.GetUI("ItemMall");

                rewardOnePic.spriteName = "Icon_AP";

                rewardOneValue.text = rewardDB.AP.ToString();
            }
            else if (rewardDB.ExpType != 0)
            {
                rewardOnePic.atlas = ResourceManager.Instance.GetUI("GiftBox");

                // The experience sprite name is built from the ExpType enum value, so a type with
                // value 2 gives Title_Exp_2, and the label shows Exp.
                rewardOnePic.spriteName = "Title_Exp_" + ((int)rewardDB.ExpType).ToString();

                rewardOneValue.text = rewardDB.Exp.ToString();
            }
            else
            {
                // With no reward field set the icon is cleared, but the count label keeps its
                // previous text.
                rewardOnePic.atlas = null;

                rewardOnePic.spriteName = string.Empty;
            }
        }
    }

    private void VipReward_02()
    {
        // Same selection as VipReward_01, applied to the second ID and to the second icon and
        // label.
        S_Reward_Tmp rewardDB = GameDataDB.RewardDB.GetData(rewardGuid_02);

        if (rewardDB != null)
        {
            if (rewardDB.ClothesGUID != 0)
            {
                S_Clothes_Tmp clothesDB = GameDataDB.ClothesDB.GetData(rewardDB.ClothesGUID);

                S_GirlClothesType_Tmp clothesType = GameDataDB.GirlClothesTypeDB.GetData(clothesDB.GetGirlClothesTypeGUID());

                rewardTwoPic.atlas = ResourceManager.Instance.GetUI(clothesDB.IconAtlas);

                rewardTwoPic.spriteName = clothesDB.IconPath + clothesType.PositionIconName;

                rewardTwoValue.text = string.Empty;
            }
            else if (rewardDB.Diamond != 0)
            {
                rewardTwoPic.atlas = ResourceManager.Instance.GetUI("ItemMall");

                rewardTwoPic.spriteName = "Icon_Gem";

                rewardTwoValue.text = rewardDB.Diamond.ToString();
            }
            else if (rewardDB.ItemGUID != 0)
            {
                S_Item_Tmp itemDB = GameDataDB.ItemDB.GetData(rewardDB.ItemGUID);

                rewardTwoPic.atlas = ResourceManager.Instance.GetUI(itemDB.IconAtlas);

                rewardTwoPic.spriteName = itemDB.IconSprite;

                rewardTwoValue.text = rewardDB.ItemCount.ToString();
            }
            else if (rewardDB.Money != 0)
            {
                rewardTwoPic.atlas = ResourceManager.Instance.GetUI("ItemMall");

                rewardTwoPic.spriteName = "Icon_Money";

                rewardTwoValue.text = rewardDB.Money.ToString();
            }
            else if (rewardDB.AP != 0)
            {
                rewardTwoPic.atlas = ResourceManager.Instance.GetUI("ItemMall");

                rewardTwoPic.spriteName = "Icon_AP";

                rewardTwoValue.text = rewardDB.AP.ToString();
            }
            else if (rewardDB.ExpType != 0)
            {
                rewardTwoPic.atlas = ResourceManager.Instance.GetUI("GiftBox");

                rewardTwoPic.spriteName = "Title_Exp_" + ((int)rewardDB.ExpType).ToString();

                rewardTwoValue.text = rewardDB.Exp.ToString();
            }
            else
            {
                rewardTwoPic.atlas = null;

                rewardTwoPic.spriteName = string.Empty;
            }
        }
    }
    #endregion

    /// <summary>
    /// Only deactivates the panel; the object and its filled slots remain, and Start does not run
    /// again on the next activation.
    /// </summary>
    public void DeletePrefab()
    {
        this.gameObject.SetActive(false);
    }
}
