/*
 * Shows the ten rewards of a ten-spin wheel draw in ten GetBox slots and controls the Again and
 * Return buttons. OpenUI checks that both the box array and the reward array hold at least
 * REWARD_COUNT entries and destroys the object if not. It then resets every box and fills each one
 * from the reward table through SetReward. On a new start it also fades in the title and shows the
 * cost. Each box then reveals its icon at a staggered delay, with a sound scheduled at the same
 * moment. The box callbacks return to OnShowFinished, which acts only for the last index.
 * OnClickAgain checks the currency and asks the wheel system for another round; OnClickReturn
 * hands control back and destroys the UI.
 */
using UnityEngine;

public class ActivityWheel_GetRewardManager : MonoBehaviour
{
    #region - Const Value -

    /// <summary>
    /// This is both the number of entries OpenUI requires and the source of the last index,
    /// REWARD_COUNT - 1, that OnShowFinished waits for.
    /// </summary>
    private const int REWARD_COUNT = 10;

    #endregion


    #region - Serielize Value -
    /// <summary>
    /// This field is not serialized despite its region. Awake loads it and PlayEffectClip plays it
    /// once per reward reveal.
    /// </summary>
    private AudioClip m_Clip;
    [SerializeField]
    private GameObject m_TitleGO;

    [SerializeField]
    private ActivityWheel_GetBox[] m_GetBoxs;

    [SerializeField]
    private GameObject m_AgainGO;

    [SerializeField]
    private GameObject m_ReturnGO;

    [SerializeField]
    private GameObject[] m_SpendICONGO;

    [SerializeField]
    private UILabel m_UILabSpend;
    #endregion

    private void Awake()
    {
        m_Clip = ResourceManager.Instance.GetSound("Game_BubbleSelect");
    }

    /// <summary>
    /// Again is hidden every time the object is enabled; only the last box's completion can turn it
    /// back on.
    /// </summary>
    private void OnEnable()
    {
        ButtonAgainSwitch(false);
    }

    public void OpenUI(int[] rewardGUIDs, bool newStart)
    {
        // Arrays with more than ten entries are accepted and the extra entries are ignored.
        if (m_GetBoxs == null || m_GetBoxs.Length < REWARD_COUNT)
        {
            SWDApplication.UniWarningDebug("Warning:未設置獎勵顯示介面參照!");
            Destroy(this.gameObject);
            return;
        }

        if (rewardGUIDs == null || rewardGUIDs.Length < REWARD_COUNT)
        {
            SWDApplication.UniWarningDebug("Warning:獎勵樣版編號有誤!");
            Destroy(this.gameObject);
            return;
        }

        // Every box is reset before any is filled, so text left from an earlier round, such as
        // after Again, cannot decide which labels appear.
        for (int i = 0; i < REWARD_COUNT; ++i)
        {
            m_GetBoxs[i].ResetStats();
        }

        for (int i = 0; i < REWARD_COUNT; ++i)
        {
            SetReward(rewardGUIDs[i], m_GetBoxs[i]);
        }

        // When newStart is false, as on the Again path, the title fade and the spend text are left
        // as they were.
        if (newStart)
        {
            UIFade.FadeInFadeOut(m_TitleGO);
            SetSpend();
        }

        // Box i starts after 0.45 + 0.25 × i seconds: box 0 at 0.45 s and box 9 at 2.7 s. The
        // sound Invoke uses the same delay, so each clip lines up with its icon fade.
        float firstDelay = 0.45f;
        float factors = 0.25f;

        for (int i=0; i < REWARD_COUNT; i++)
        {
            Invoke("PlayEffectClip", firstDelay + factors * i);
            // The index i is boxed as the callback object and cast back to int in OnShowFinished.
            m_GetBoxs[i].ShowICON(firstDelay + factors * i, OnShowFinished, i);
        }

        if (ActivityWheel_NewUIManage.Instance != null)
        {
            ActivityWheel_NewUIManage.Instance.SetResultTitle(ActivityWheel_NewUIManage.TitleType.Ten, m_TitleGO);
        }
    }
    private void PlayEffectClip()
    {
        SWDApplication.instance.soundSetting.PlayEffectSound(m_Clip, 1f);
    }
    /// <summary>
    /// Boxes before index 9 return at once. Box 9's completion shows Return, runs the wheel
    /// system's broadcast and value refresh, and then shows Again only if another ten-spin can be
    /// taken.
    /// </summary>
    private void OnShowFinished(System.Object obj)
    {
        int index = (int)obj;

        if (index < (REWARD_COUNT - 1))
        {
            return;
        }
        if (m_ReturnGO != null)
        {
            m_ReturnGO.SetActive(true);
        }
        ActivityWheelSystem.instance.Broadcasting();
        ActivityWheelSystem.instance.ShowValueChange();
        if (!ActivityWheelSystem.instance.IsTimesCanTurn(ENUM_WheelMode.TenTimes, false))
        {
            ButtonAgainSwitch(false);
        }
        else
        {
            ButtonAgainSwitch(true);
        }
    }

    /// <summary>
    /// Money passes -2 and Diamond passes -1 to CheckCostItem, together with the ten-spin spend. A
    /// failed check returns before any state changes, and other cost types skip the check entirely.
    /// </summary>
    public void OnClickAgain()
    {
        switch (ActivityWheelSystem.instance.executeType)
        {
            case ENUM_ActivityWheelCostType.ENUM_ActivityWheelCostType_Money:
                if (!SWDApplication.instance.shoppingMallSystem.CheckCostItem(-2, ActivityWheelSystem.instance.GetSpend(true)))
                {
                    return;
                }
                break;
            case ENUM_ActivityWheelCostType.ENUM_ActivityWheelCostType_Diamond:
                if (!SWDApplication.instance.shoppingMallSystem.CheckCostItem(-1, ActivityWheelSystem.instance.GetSpend(true)))
                {
                    return;
                }
                break;
            default:
                break;
        }
        // The wheel system first remembers the current value, then resets the bar and posts the
        // new round. Again and Return then stay hidden until the new round's last box finishes.
        if (ActivityWheelSystem.instance != null)
        {
            ActivityWheelSystem.instance.RemanberCurrenValue();
        }
        ActivityWheelSystem.instance.ResetBar();
        ActivityWheelSystem.instance.PostAgain();
        ButtonAgainSwitch(false);
        if (m_ReturnGO != null)
        {
            m_ReturnGO.SetActive(false);
        }
    }

    /// <summary>
    /// The wheel system is told first; only then is this object destroyed and unused memory
    /// released.
    /// </summary>
    public void OnClickReturn()
    {
        ActivityWheelSystem.instance.OnRewardFinished();
        Destroy(this.gameObject);
        SWDApplication.ReleaseUnusedMemory();
    }

    private void SetSpend()
    {
        if (m_UILabSpend != null)
        {
            m_UILabSpend.text = ActivityWheelSystem.instance.GetSpend(true).ToString();
        }

        // The spend label is set even when the icons are missing. Icon 0 shows for Money and icon
        // 1 for Diamond, and both are hidden for any other cost type.
        if (m_SpendICONGO == null || m_SpendICONGO.Length < 2)
        {
            return;
        }

        m_SpendICONGO[0].SetActive(ActivityWheelSystem.instance.executeType == ENUM_ActivityWheelCostType.ENUM_ActivityWheelCostType_Money);
        m_SpendICONGO[1].SetActive(ActivityWheelSystem.instance.executeType == ENUM_ActivityWheelCostType.ENUM_ActivityWheelCostType_Diamond);
    }

    /// <summary>
    /// The tier is set first, then one reward kind is chosen. Clothes win when their template
    /// exists; otherwise the first positive field among Diamond, AP, Exp, ItemGUID and Money is
    /// used. For example, Diamond 50 with Money 1000 shows only the diamonds. A missing reward
    /// template leaves the box empty.
    /// </summary>
    private void SetReward(int rewardGUID, ActivityWheel_GetBox box)
    {
        var rewardTmp = GameDataDB.RewardDB.GetData(rewardGUID);

        if (rewardTmp == null)
        {
            SWDApplication.UniWarningDebug("Warning:找不到獎勵樣版! GUID:" + rewardGUID);
            return;
        }

        ENUM_LotteryRewardType type = ActivityWheelSystem.instance.GetRewardType(rewardGUID);
        box.SetRewardType(type);

        // If ClothesGUID is set but its template is missing, control falls through to the currency
        // checks below.
        if (rewardTmp.ClothesGUID > 0)
        {
            // 衣服
            var clothesTmp = GameDataDB.ClothesDB.GetData(rewardTmp.ClothesGUID);
            if (clothesTmp != null)
            {
                // 設置ICON
                var uiAt = ResourceManager.Instance.GetUI(clothesTmp.IconAtlas);
                if (uiAt != null)
                {
                    string sprName = string.Empty;
                    BetterList<string> namelist = null;
                    if (uiAt != null)
                    {
                        namelist = uiAt.GetListOfSprites();
                    }

                    // The chosen sprite is the first atlas name that contains IconPath, not an
                    // exact match. If none matches, an empty name is passed, and the icon size is
                    // 119.
                    if (namelist != null)
                    {
                        for (int j = 0; j < namelist.size; ++j)
                        {
                            if (namelist[j].Contains(clothesTmp.IconPath))
                            {
                                sprName = namelist[j];
                                break;
                            }
                        }
                    }

                    box.SetItemICON(sprName, uiAt, 119);
                }

                // The name is set even when the atlas was not found. The return skips the currency
                // branches.
                box.SetItemName(clothesTmp.Name);
                return;
            }
        }

        if (rewardTmp.Diamond > 0)
        {
            // 鑽石
            var uiAt = ResourceManager.Instance.GetUI("CurrencyPic");
            box.SetItemName(SentenceManager.GetSystemSentence(5));
            box.SetItemICON("Icon_Gem", uiAt);
            box.SetItemCount(rewardTmp.Diamond);
        }
        else if (rewardTmp.AP > 0)
        {
            // 心力
            var uiAt = ResourceManager.Instance.GetUI("CurrencyPic");
            box.SetItemName(SentenceManager.GetSystemSentence(6));
            box.SetItemICON("Icon_Energy", uiAt);
            box.SetItemCount(rewardTmp.AP);
        }
        else if (rewardTmp.Exp > 0)
        {
            // 屬性點數
            var uiAt = ResourceManager.Instance.GetUI("CurrencyPic");
            box.SetItemICON("Icon_Exp", uiAt);
            // The name is the savvy word for ExpType followed by a localized sentence.
            string nameText = S_Savvy.GetSavvyWord(rewardTmp.ExpType);
            box.SetItemName(nameText + SentenceManager.GetSystemSentence(7));
            box.SetItemCount(rewardTmp.Exp);
        }
        else if (rewardTmp.ItemGUID > 0)
        {
            // 道具
            var itemTmp = GameDataDB.ItemDB.GetData(rewardTmp.ItemGUID);
            // A missing item template leaves the icon, name and count empty, but the tier set
            // earlier stays.
            if (itemTmp == null)
            {
                SWDApplication.UniWarningDebug("Warning:找不到道具樣版! GUID:" + rewardTmp.ItemGUID);
                return;
            }
            var uiAt = ResourceManager.Instance.GetUI(itemTmp.IconAtlas);
            // Item icons are 112 in size, while currency icons use the default of 56.
            box.SetItemICON(itemTmp.IconSprite, uiAt, 112);
            box.SetItemName(itemTmp.Name);
            box.SetItemCount(rewardTmp.ItemCount);
        }
        else if (rewardTmp.Money > 0)
        {
            // 金錢
            var uiAt = ResourceManager.Instance.GetUI("CurrencyPic");
            box.SetItemName(SentenceManager.GetSystemSentence(4));
            box.SetItemICON("Icon_Money", uiAt);
            box.SetItemCount(rewardTmp.Money);
        }
    }

    private void ButtonAgainSwitch(bool sw)
    {
        if (m_AgainGO != null)
        {
            m_AgainGO.SetActive(sw);
        }
    }
}
