/*
 * Runs the festival activity screen. On Awake it starts the activity music, puts the activity
 * clothes on the avatar, slides the avatar into place and fills in the main-menu labels. Every
 * click handler returns early while ActivityFestivalSystem.instance.uiPlaying is set, and most
 * also stop when the activity has timed out. Playing a stage goes through the rule helper,
 * OnRuleClose, a server check, GameStageSystem, and then the score and star effects. Redeeming
 * lazily creates a lottery prefab, receives the lottery result, and shows the reward panel with
 * effects chosen by awardLevel. Closing restores the player's own clothes, moves the avatar back
 * and destroys this object.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Most UI references are serialized fields set in the Inspector. duijiangGO, m_ActivityDuijiang,
/// effects and the star counters are filled at run time.
/// </summary>
public class ActivityFestivalUIManager : MonoBehaviour
{
    #region 變數、物件實體

    /// <summary>
    /// 標題Go
    /// </summary>
    [SerializeField]
    private GameObject titleGO;

    /// <summary>
    /// 返回Go
    /// </summary>
    [SerializeField]
    private GameObject returnGO;

    /// <summary>
    /// 活動BGGo
    /// </summary>
    [SerializeField]
    private GameObject activityBgGO;

    /// <summary>
    /// 主選單Go
    /// </summary>
    [SerializeField]
    private GameObject mainButtonGO;

    /// <summary>
    /// 主選單說明確認Go
    /// </summary>
    [SerializeField]
    private GameObject checkBoxGO;

    /// <summary>
    /// 主選單說明確認遮罩Go
    /// </summary>
    [SerializeField]
    private GameObject checkBoxMaskGO;

    /// <summary>
    /// 關卡說明Go
    /// </summary>
    [SerializeField]
    private GameObject stageRemarkGO;

    /// <summary>
    /// 關卡分數Go
    /// </summary>
    [SerializeField]
    private GameObject stageScoreGO;

    /// <summary>
    /// 懸賞獎勵Go
    /// </summary>
    [SerializeField]
    private GameObject mostRewardGO;

    /// <summary>
    /// 兌獎介面Go
    /// </summary>
    private GameObject duijiangGO = null;

    /// <summary>
    /// 活動UI
    /// </summary>
    [SerializeField]
    private UISprite[] uiSprActivityUI;
    
    /// <summary>
    /// 主選單拿幾顆星UI
    /// </summary>
    [SerializeField]
    private UILabel uiLabMainButtonStarCount;
    
    /// <summary>
    /// 主選單遊戲進行次數UI
    /// </summary>
    [SerializeField]
    private UILabel uiLabMainButtonStageTimes;
    
    /// <summary>
    /// 主選單重制次數花費星星UI
    /// </summary>
    [SerializeField]
    private UILabel uiLabMainButtonPriceStar;
    
    /// <summary>
    /// 確認頁面文字UI
    /// </summary>
    [SerializeField]
    private UILabel uiLabCheckBoxText;

    /// <summary>
    /// 大獎檢驗條件
    /// </summary>
    [SerializeField]
    private UISprite uiSprMostRewardEffectWord;

    /// <summary>
    /// 大獎物品UI
    /// </summary>
    [SerializeField]
    private UISprite uiSprMostRewardItem;
    
    /// <summary>
    /// 物品框框UI
    /// </summary>
    [SerializeField]
    private UISprite m_UISprRewardFrame;
    
    /// <summary>
    /// 大獎物品名稱UI
    /// </summary>
    [SerializeField]
    private UILabel uiLabMostRewardItemName;
    
    /// <summary>
    /// 關卡遊戲評分UI
    /// </summary>
    [SerializeField]
    private UILabel uiLabTotalScore;

    /// <summary>
    /// 關卡遊戲評分GO
    /// </summary>
    [SerializeField]
    private GameObject totalScoreBttonGO;
    
    /// <summary>
    /// 關卡遊戲特效GOs
    /// </summary>
    [SerializeField]
    private GameObject[] starGOs;
    
    /// <summary>
    /// 關卡遊戲評分獲得星星UI
    /// </summary>
    [SerializeField]
    private UILabel uiLabGetStar;
    
    /// <summary>
    /// 關卡遊戲父UI
    /// </summary>
    [SerializeField]
    private Transform stageParent;
    
    /// <summary>
    /// 兌獎介面腳本
    /// </summary>
    private ActivityDuijiang m_ActivityDuijiang = null;

    /// <summary>
    /// 獎勵列表物件實體
    /// </summary>
    private GameObject rewardListGO
    {
        // Derived from rewardListPage, so it is null until a page is assigned. The fades and
        // Destroy calls that use it then receive null.
        get
        {
            if (rewardListPage != null)
            {
                return rewardListPage.gameObject;
            }
            return null;
        }
    }
    
    /// <summary>
    /// 大獎中獎特效GOs
    /// </summary>
    [SerializeField]
    private GameObject[] mostRewardEffectGOs;
    
    /// <summary>
    /// 大獎中獎特效確認Go
    /// </summary>
    [SerializeField]
    private GameObject mostRewardOKGO;
    
    /// <summary>
    /// 活動規則圖片UI
    /// </summary>
    [SerializeField]
    private UISprite uiSprRule;

    /// <summary>
    /// 中大獎特效音效
    /// </summary>
    [SerializeField]
    private AudioClip m_MostRewardClip;
    
    /// <summary>
    /// 一般獎勵音效
    /// </summary>
    [SerializeField]
    private AudioClip m_NormalRewardClip;

    /// <summary>
    /// 卡池父節點
    /// </summary>
    [SerializeField]
    private Transform m_TransParentCard;

    /// <summary>
    /// 卡池父節點
    /// </summary>
    public Transform transParentCard
    {
        // Read-only access to the serialized card pool parent, for use by other scripts.
        get { return m_TransParentCard; }
    }

    /// <summary>
    /// 頭像照相機
    /// </summary>
    Camera avatarCamera;

    /// <summary>
    /// 獎勵列表
    /// </summary>
    private List<Activity_RewardListBox> rewardListBoxs = null;

    /// <summary>
    /// 獎勵列表頁
    /// </summary>
    public ActivityRewardList rewardListPage { get; set; }

    /// <summary>
    /// 是否有五倍券
    /// </summary>
    private bool m_iFivefold = false;

    /// <summary>
    /// 頭像初始位置
    /// </summary>
    private Vector3 initPosition;

    /// <summary>
    /// 頭像初始縮放
    /// </summary>
    private Vector3 initScale;

    /// <summary>
    /// 獎勵等級
    /// </summary>
    private ENUM_LotteryRewardType awardLevel;

    /// <summary>
    /// 播放中的特效
    /// </summary>
    private List<GameObject> effects;

    #endregion

    #region 介面點擊事件
    /// <summary>
    /// [點擊]管理Ui返回
    /// </summary>
    public void OnClickReturnUIManager()
    {
        // Ignores the click while a transition is running. This class sets the flag in
        // CloseSceneUI and clears it in OnSceneUIClose and OnShowRewardFinished.
        if (ActivityFestivalSystem.instance.uiPlaying)
        {
            return;
        }
        // Starts the close sequence, which ends with this GameObject destroyed.
        CloseSceneUI();
    }
    /// <summary>
    /// [點擊]獎勵列表返回
    /// </summary>
    public void OnClickReturnRewardList()
    {
        if (ActivityFestivalSystem.instance.uiPlaying)
        {
            return;
        }
        //開關Go設定
        UIFade.FadeOutFadeIn(rewardListGO, duijiangGO, OnRewardListFadeOut);
    }
    /// <summary>
    /// Fade callback that destroys the list page's GameObject. Opening the list again needs a new
    /// page assigned through rewardListPage.
    /// </summary>
    private void OnRewardListFadeOut(object obj)
    {
        Destroy(rewardListGO);
    }

    /// <summary>
    /// [點擊]關卡說明返回
    /// </summary>
    public void OnClickReturnStageRemark()
    {
        // Fades out the stage explanation and brings back the main menu and the return button.
        if (ActivityFestivalSystem.instance.uiPlaying)
        {
            return;
        }
        //開關Go設定
        UIFade.FadeOutFadeIn(new GameObject[] { stageRemarkGO},
            new GameObject[] { mainButtonGO ,returnGO});
    }

    /// <summary>
    /// [點擊]活動兌獎返回
    /// </summary>
    public void OnClickReturnActivityDuijiang()
    {
        // Fades the redeem UI out and the main menu and return button back in. The redeem object
        // is kept, so the next open reuses it.
        if (ActivityFestivalSystem.instance.uiPlaying)
        {
            return;
        }
        //開關Go設定
        UIFade.FadeOutFadeIn(new GameObject[] { duijiangGO },
            new GameObject[] { mainButtonGO, returnGO });
    }
    
    /// <summary>
    /// [點擊]主選單關卡遊戲按鈕進入關卡遊戲
    /// </summary>
    public void OnClickMainButtonStage()
    {
        // With tries left, this fades out the menu and return button and then opens the rule
        // helper through ReadyOpenRuleUI. With iTimes at zero or below, it shows the reset
        // confirmation box instead.
        if (ActivityFestivalSystem.instance.uiPlaying)
        {
            return;
        }
        //如果活動時間到，那就跳出訊息並關閉畫面
        if (ActivityFestivalSystem.instance.CheckTimeOut())
        {
            // The timeout message appears and nothing else changes.
            SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.Activity_TimeOut);
            return;
        }

        //次數檢查
        if (ActivityFestivalSystem.instance.iTimes <= 0)
        {
            //設定重置活動次數花費
            int iResetPrice = 0;
            // The reset price comes from the reset rule for the current reset count. If the rule
            // template is missing, the price stays 0.
            S_ResetRule_Tmp tmp = GameDataDB.ResetRuleDB.GetData(ActivityFestivalSystem.ActivityTmp.ResetRuleGUID);
            if (tmp != null)
            {
                //目前花費/目前次數
                iResetPrice = tmp.GetResetPrice(ActivityFestivalSystem.instance.iActivityResetCount);
            }
            //如果超過上限，那就跳出訊息
            if (iResetPrice >= SentenceManager.GetDefineValueInt(4))
            {
                // A price at or above the defined value 4 blocks resetting, and the method stops
                // before the box is shown.
                SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(15098));
                return;
            }
            // Both sentences take the same arguments: the price, sentence 5 and the reset count.
            // Only the sentence differs, depending on whether the diamonds cover the price.
            if (SWDApplication.instance.roleSystem.GetRole_Diamond() < iResetPrice)
            {
                SetCheckBoxText(string.Format(SentenceManager.GetSystemSentence(15013), iResetPrice, SentenceManager.GetSystemSentence(5)
                    , ActivityFestivalSystem.instance.iActivityResetCount)); 
            }
            else
            {
                SetCheckBoxText(string.Format(SentenceManager.GetSystemSentence(15012), iResetPrice, SentenceManager.GetSystemSentence(5)
                    , ActivityFestivalSystem.instance.iActivityResetCount));
            }
            // A null first argument hides nothing. The box and its mask appear over the menu, and
            // OnClickCheckBoxOK or OnClickCheckBoxClose hide them again.
            UIFade.FadeOutFadeIn(null, new GameObject[] { checkBoxGO, checkBoxMaskGO });    
        }
        else
        {
            //開關Go設定
            UIFade.FadeOutFadeIn(new GameObject[] { mainButtonGO, returnGO }, null, ReadyOpenRuleUI);  
        }

    }

    /// <summary>
    /// Fade callback; obj is not used. If the stage template is missing, it logs a warning and
    /// returns without opening the helper, while the menu stays faded out.
    /// </summary>
    private void ReadyOpenRuleUI(object obj)
    {
        S_Stage_Tmp stageTemplate = GameDataDB.StageDB.GetData(ActivityFestivalSystem.ActivityTmp.StageID);
        if (stageTemplate == null)
        {
            SWDApplication.UniWarningDebug("ERROR:找不到小遊戲樣版:" + ActivityFestivalSystem.ActivityTmp.StageID);
            return;
        }

        //取得遊戲說明的guid
        int helpGUID = 0;
        // Maps each listed stage name to 3000 plus its number, for example "Game007" to 3007 and
        // "Game112" to 3112.
        switch (stageTemplate.Name)
        {
            case "Game001":
                helpGUID = 3001;
                break;
            case "Game002":
                helpGUID = 3002;
                break;
            case "Game003":
                helpGUID = 3003;
                break;
            case "Game004":
                helpGUID = 3004;
                break;
            case "Game005":
                helpGUID = 3005;
                break;
            case "Game006":
                helpGUID = 3006;
                break;
            case "Game007":
                helpGUID = 3007;
                break;
            case "Game008":
                helpGUID = 3008;
                break;
            case "Game009":
                helpGUID = 3009;
                break;
            case "Game010":
                helpGUID = 3010;
                break;
            case "Game011":
                helpGUID = 3011;
                break;
            case "Game012":
                helpGUID = 3012;
                break;
            case "Game013":
                helpGUID = 3013;
                break;
            case "Game014":
                helpGUID = 3014;
                break;
            case "Game015":
                helpGUID = 3015;
                break;
            case "Game016":
                helpGUID = 3016;
                break;
            case "Game017":
                helpGUID = 3017;
                break;
            case "Game018":
                helpGUID = 3018;
                break;
            case "Game019":
                helpGUID = 3019;
                break;
            case "Game020":
                helpGUID = 3020;
                break;
            case "Game021":
                helpGUID = 3021;
                break;
            case "Game022":
                helpGUID = 3022;
                break;
            case "Game023":
                helpGUID = 3023;
                break;
            case "Game024":
                helpGUID = 3024;
                break;
            case "Game025":
                helpGUID = 3025;
                break;
            case "Game026":
                helpGUID = 3026;
                break;
            case "Game027":
                helpGUID = 3027;
                break;
            case "Game028":
                helpGUID = 3028;
                break;
            case "Game029":
                helpGUID = 3029;
                break;
            case "Game030":
                helpGUID = 3030;
                break;
            case "Game101":
                helpGUID = 3101;
                break;
            case "Game102":
                helpGUID = 3102;
                break;
            case "Game103":
                helpGUID = 3103;
                break;
            case "Game104":
                helpGUID = 3104;
                break;
            case "Game105":
                helpGUID = 3105;
                break;
            case "Game106":
                helpGUID = 3106;
                break;
            case "Game107":
                helpGUID = 3107;
                break;
            case "Game108":
                helpGUID = 3108;
                break;
            case "Game109":
                helpGUID = 3109;
                break;
            case "Game110":
                helpGUID = 3110;
                break;
            case "Game111":
                helpGUID = 3111;
                break;
            case "Game112":
                helpGUID = 3112;
                break;
            case "Game113":
                helpGUID = 3113;
                break;
            case "Game114":
                helpGUID = 3114;
                break;
            case "Game115":
                helpGUID = 3115;
                break;
            case "Game116":
                helpGUID = 3116;
                break;
            case "Game117":
                helpGUID = 3117;
                break;
            case "Game118":
                helpGUID = 3118;
                break;
            case "Game119":
                helpGUID = 3119;
                break;
            case "Game120":
                helpGUID = 3120;
                break;
            case "Game121":
                helpGUID = 3121;
                break;
            case "Game122":
                helpGUID = 3122;
                break;
            case "Game123":
                helpGUID = 3123;
                break;
            case "Game124":
                helpGUID = 3124;
                break;
            case "Game125":
                helpGUID = 3125;
                break;
            case "Game126":
                helpGUID = 3126;
                break;
            case "Game127":
                helpGUID = 3127;
                break;
            case "Game128":
                helpGUID = 3128;
                break;
            case "Game129":
                helpGUID = 3129;
                break;
            case "Game130":
                helpGUID = 3130;
                break;
            default:
                // Names outside the list get 3000 plus whatever S_Tools.StringToInt returns for
                // the full name.
                helpGUID = 3000;
                helpGUID += S_Tools.StringToInt(stageTemplate.Name);
                break;
        }

        // The five-fold price uses its own rule and iFivefoldTimes, separate from the reset price.
        // If the rule template is missing, it is 0.
        S_ResetRule_Tmp resettmp = GameDataDB.ResetRuleDB.GetData(ActivityFestivalSystem.ActivityTmp.FivefoldRuleGUID);
        int iFivefoldPrice = 0;
        if (resettmp != null)
        {
            iFivefoldPrice = resettmp.GetResetPrice(ActivityFestivalSystem.instance.iFivefoldTimes);
        }
        // The helper shows this price with sentence 15022 and the five-fold count. When it closes,
        // it calls OnRuleClose with whether to play and whether to pay.
        HelperManager.OpenHelper(helpGUID, OnRuleClose, iFivefoldPrice, 15022, ActivityFestivalSystem.instance.iFivefoldTimes);
    }

    /// <summary>
    /// [點擊]確認按鈕
    /// </summary>
    public void OnClickMainButtonDuijiang()
    {
        // Opens the redeem UI. It builds the UI on first use and reuses it afterwards.
        if (ActivityFestivalSystem.instance.uiPlaying)
        {
            return;
        }
        //如果活動時間到，那就跳出訊息並關閉畫面
        if (ActivityFestivalSystem.instance.CheckTimeOut())
        {
            SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.Activity_TimeOut);
            return;
        }

        // Reuse path: the star count is refreshed every time because iCoupons may have changed
        // since the last visit.
        if (m_ActivityDuijiang != null && duijiangGO != null)
        {
            m_ActivityDuijiang.SetCurrStar(ActivityFestivalSystem.instance.iCoupons);
            UIFade.FadeOutFadeIn(new GameObject[] { mainButtonGO, returnGO }, new GameObject[] { duijiangGO });
        }
        else
        {
            // First use: the prefab depends on the activity's lottery and show types. If it is
            // null, the method warns and returns while the menu stays visible.
            duijiangGO = CreateDuijiangUI();
            if (duijiangGO == null)
            {
                SWDApplication.UniWarningDebug("找不到兌獎介面預製物！");
                return;
            }

            // The root object must carry ActivityDuijiang, or the method warns and returns before
            // fading.
            m_ActivityDuijiang = duijiangGO.GetComponent<ActivityDuijiang>();
            if (m_ActivityDuijiang == null)
            {
                SWDApplication.UniWarningDebug("找不到兌獎介面控制實例！");
                return;
            }

            // Order matters: set the star count, hand this manager to the script, then call Ready,
            // so Ready runs with both already in place.
            m_ActivityDuijiang.SetCurrStar(ActivityFestivalSystem.instance.iCoupons);
            m_ActivityDuijiang.SetUIManaget(this);//設定此物件
            m_ActivityDuijiang.Ready();
            UIFade.FadeOutFadeIn(new GameObject[] { mainButtonGO, returnGO }, new GameObject[] { duijiangGO });
        }
    }

    /// <summary>
    /// [點擊]主選單說明確認按鈕即執行
    /// </summary>
    public void OnClickCheckBoxOK()
    {
        // Confirms the paid reset. The price is recomputed from the current reset count, not taken
        // from the text already in the box.
        if (ActivityFestivalSystem.instance.uiPlaying)
        {
            return;
        }
        if (ActivityFestivalSystem.instance.CheckTimeOut())
        {
            SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.Activity_TimeOut);
            return;
        }

        //判斷是否要走到商城買
        int iResetPrice = 0;
        // This is the same price lookup and the same limit check as OnClickMainButtonStage, so a
        // limit reached meanwhile still blocks the reset.
        S_ResetRule_Tmp tmp = GameDataDB.ResetRuleDB.GetData(ActivityFestivalSystem.ActivityTmp.ResetRuleGUID);
        if (tmp != null)
        {
            iResetPrice = tmp.GetResetPrice(ActivityFestivalSystem.instance.iActivityResetCount);
        }
        //如果超過上限，那就跳出訊息
        if (iResetPrice >= SentenceManager.GetDefineValueInt(4))
        {
            SWDApplication.instance.ShowConfirmWindow(SentenceManager.GetSystemSentence(15098));
            return;
        }
        // If the diamonds do not cover the price, this triggers the Store_OpenItemMallUI found
        // under the check box. Otherwise it sends the reset request with the price.
        if (SWDApplication.instance.roleSystem.GetRole_Diamond() < iResetPrice)
        {
            //取得商城Block
            Store_OpenItemMallUI itemMallUI = checkBoxGO.GetComponentInChildren<Store_OpenItemMallUI>();
            if (itemMallUI != null)
            {
                itemMallUI.OnClick();
            }
        }
        else
        {
            JsonSlot_Activity.ResetActivityPoint(ActivityFestivalSystem.ActivityTmp.GUID, iResetPrice);
        }

        // Every path that gets past the checks above closes the box and its mask.
        UIFade.FadeOutFadeIn(new GameObject[] { checkBoxGO, checkBoxMaskGO });
    }

    /// <summary>
    /// [點擊]主選單說明確認Go，關閉即返回
    /// </summary>
    public void OnClickCheckBoxClose()
    {
        // Closes the confirmation box without resetting anything.
        if (ActivityFestivalSystem.instance.uiPlaying)
        {
            return;
        }
        //開關Go設定
        UIFade.FadeOutFadeIn(new GameObject[] { checkBoxGO, checkBoxMaskGO });
    }

    /// <summary>
    /// 執行遊戲
    /// </summary>
    /// <param name="isExecute"></param>
    /// <param name="isCost"></param>
    private void OnRuleClose(bool isExecute, bool isCost)
    {
        // Stores the pay choice in m_iFivefold. The price below depends on it.
        m_iFivefold = isCost;//繳費與否
        bool bExe = isExecute; //遊戲與否
        // If the player declines, the menu and return button that were faded out before the helper
        // opened fade back in.
        if (bExe == false)
        {
            UIFade.FadeOutFadeIn(null, new GameObject[] { mainButtonGO, returnGO });
        }
        else if (bExe == true)
        {
            //如果活動時間到，那就跳出訊息並關閉畫面
            if (ActivityFestivalSystem.instance.CheckTimeOut())
            {
                SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.Activity_TimeOut);
                return;
            }
            //費用
            int iResetPrice = 0;
            // The five-fold price is charged only when the player chose to pay. Otherwise the
            // check is sent with price 0.
            if (m_iFivefold)
            {
                S_ResetRule_Tmp tmp = GameDataDB.ResetRuleDB.GetData(ActivityFestivalSystem.ActivityTmp.FivefoldRuleGUID);
                if (tmp != null)
                {
                    iResetPrice = tmp.GetResetPrice(ActivityFestivalSystem.instance.iFivefoldTimes);
                }
            }
            // Requests permission to play. OnActivityGameCheckResult either restores the menu or
            // enters the stage.
            JsonSlot_Activity.ActivityGameCheck(ActivityFestivalSystem.ActivityTmp.GUID, iResetPrice);
        } 
    }

    /// <summary>
    /// [點擊]開始遊戲按鈕即執行
    /// </summary>
    public void OnClickStageRemarkExecute()
    {
        // Starts the game from the stage explanation with no five-fold charge, so the check is
        // always sent with price 0.
        if (ActivityFestivalSystem.instance.uiPlaying)
        {
            return;
        }

        //如果活動時間到，那就跳出訊息並關閉畫面
        if (ActivityFestivalSystem.instance.CheckTimeOut())
        {
            SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.Activity_TimeOut);
            return;
        }
        JsonSlot_Activity.ActivityGameCheck(ActivityFestivalSystem.ActivityTmp.GUID, 0);

    }

    /// <summary>
    /// [點擊]確認按鈕即執行
    /// </summary>
    public void OnClickStageScoreOK()
    {
        // Dismisses the score panel and restarts the looping activity music.
        if (ActivityFestivalSystem.instance.uiPlaying)
        {
            return;
        }


        //播放音效
        if (ActivityFestivalSystem.ActivityTmp != null)
        {
            //再播放活動bgm
            SWDApplication.instance.soundSetting.SetSoundAndPlay(ActivityFestivalSystem.ActivityTmp.ActivityMusic, true);
        }

        // With an Animation on stageScoreGO, the panel plays an exit clip and then fades. Without
        // one, the panel swaps straight to the main menu.
        Animation mostRewardAnimation = stageScoreGO.GetComponent<Animation>();
        if (mostRewardAnimation != null)
        {
            // State names are collected in enumeration order so the second one can be played.
            // StageScoreUIFadeOut is scheduled for that clip's length, so the fade waits for the
            // animation to finish.
            List<string> animationList = new List<string>();
            foreach (AnimationState _state in mostRewardAnimation)
            {
                animationList.Add(_state.name);
            }

            //播放動畫
            mostRewardAnimation.Play(animationList[1]);

            //動畫播完再Fade
            Invoke("StageScoreUIFadeOut", mostRewardAnimation[animationList[1]].length);
        }
        else
        {

            //開關Go設定
            UIFade.FadeOutFadeIn(stageScoreGO,
                mainButtonGO);
        }
    }

    /// <summary>
    /// [點擊]確認大獎按鈕
    /// </summary>
    public void OnClickMostRewardOK()
    {
        // Hides the reward panel and returns to the redeem UI. OnMostRewardFadeOut then hides the
        // OK button and destroys the effect clones.
        if (ActivityFestivalSystem.instance.uiPlaying)
        {
            return;
        }

        //開關Go設定
        UIFade.FadeOutFadeIn(mostRewardGO, duijiangGO, OnMostRewardFadeOut);
    }
    /// <summary>
    /// [點擊]兌換活動獎勵列表
    /// </summary>
    public void OnClickActivityDuijiangReward()
    {
        // Switches from the redeem UI to the reward list page. rewardListGO is null when no page
        // is assigned.
        if (ActivityFestivalSystem.instance.uiPlaying)
        {
            return;
        }

        //如果活動時間到，那就跳出訊息並關閉畫面
        if (ActivityFestivalSystem.instance.CheckTimeOut())
        {
            SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.Activity_TimeOut);
            return;
        }


        //開關Go設定
        UIFade.FadeOutFadeIn(duijiangGO, rewardListGO);
    }

    #endregion

    #region 成員方法

    /// <summary>
    /// Awake
    /// </summary>
    void Awake()
    {
        //播放主選單活動bgm
        if (ActivityFestivalSystem.ActivityTmp != null)
        {
            // The activity music starts looping as soon as the screen is created.
            SWDApplication.instance.soundSetting.SetSoundAndPlay(ActivityFestivalSystem.ActivityTmp.ActivityMusic,true);
        }

        //調活動時候頭像設定
        avatarCamera = SWDApplication.instance.avatarSystem.PartSelector.avaterMainCamera;
        // Sets the avatar camera depth to 2 while the screen is open. The exit animation sets it
        // to 4.
        if (avatarCamera != null)
        {
            avatarCamera.depth = 2f;
        }

        //記錄頭像初始位置與縮放
        initPosition = SWDApplication.instance.avatarSystem.GetAvatarPostion();
        // The ordering here is important: the saved values must be read before SetActivityClothes
        // and MoveAvatarPosition change the avatar.
        initScale = SWDApplication.instance.avatarSystem.GetAvatarSize();

        //設定UI
        SetUIData();

        //設定活動服裝
        SetActivityClothes();

        //頭像移動
        SWDApplication.instance.StartCoroutine(MoveAvatarPosition(true));
        
    }

    /// <summary>
    /// 設定UI資料
    /// </summary>
    private void SetUIData()
    {
        //設定主選單星星顆數
        SetStarCount(ActivityFestivalSystem.instance.iCoupons);

        //設定主選單關卡進行次數
        SetStageTimes(ActivityFestivalSystem.instance.iTimes, ActivityFestivalSystem.ActivityTmp.ActivityPoint);

        //設定主選單重制關卡所需花費星星
        SetPriceStar(ActivityFestivalSystem.ActivityTmp.CostCoupons);

        //取得活動遊戲的樣板
        S_Stage_Tmp stageTemplate = GameDataDB.StageDB.GetData(ActivityFestivalSystem.ActivityTmp.StageID);
        // The labels are already set. A missing stage template only skips the rule picture.
        if (stageTemplate == null)
        {
            return;
        }
        //單純數字部分
        int iNumber = int.Parse(stageTemplate.Name.Replace("Game", string.Empty));
        //根據遊戲ID，帶出Atlas
        string sAtlasName = "PicInfo_Game" + iNumber.ToString("000");

        // The stage name must be "Game" followed by digits. For example, "Game12" parses to 12 and
        // becomes "PicInfo_Game012", which serves as both the atlas name and the sprite name.
        UIAtlas ui = ResourceManager.Instance.GetUI(sAtlasName);
        SetRulePicture(sAtlasName, ui);
    }

    /// <summary>
    /// 設定說明圖片之icon
    /// </summary>
    /// <param name="sprName"></param>
    /// <param name="uiAt"></param>
    private void SetRulePicture(string sprName, UIAtlas uiAt)
    {
        // The sprite takes the atlas first and then the sprite name inside it. Without uiSprRule,
        // nothing happens.
        if (uiSprRule != null)
        {
            uiSprRule.atlas = uiAt;
            uiSprRule.spriteName = sprName;
        }
    }

    /// <summary>
    /// 設定主選單星星顆數
    /// </summary>
    /// <param name="count">星星顆數</param>
    public void SetStarCount(int count)
    {
        // Shows the coupon total as plain text. OnGetLotteryInformation and
        // OnActivityGameEvaluationSuccess also call it.
        if (uiLabMainButtonStarCount != null)
        {
            uiLabMainButtonStarCount.text = count.ToString();
        }
    }

    /// <summary>
    /// 設定主選單關卡進行次數
    /// </summary>
    /// <param name="curr">目前數量</param>
    /// <param name="max">最大數量</param>
    public void SetStageTimes(int curr,int max)
    {
        if (uiLabMainButtonStageTimes != null)
        {
            // Shows remaining tries over the activity maximum, for example 3 and 5 as "3/5".
            uiLabMainButtonStageTimes.text = curr + "/" + max;
        }
    }

    /// <summary>
    /// 設定主選單重制關卡所需花費星星
    /// </summary>
    /// <param name="price">消耗星星數量</param>
    private void SetPriceStar(int price)
    {
        if (uiLabMainButtonPriceStar != null)
        {
            // Shows the coupon cost from the activity template.
            uiLabMainButtonPriceStar.text = price.ToString();
        }
    }

    /// <summary>
    /// 設定確認檢查Box訊息
    /// </summary>
    /// <param name="text"></param>
    private void SetCheckBoxText(string text)
    {
        if (uiLabCheckBoxText != null)
        {
            // Sets the confirmation text. It has no effect if the label is not assigned.
            uiLabCheckBoxText.text = text;
        }
    }
    
    /// <summary>
    /// 設定目前活動的服裝
    /// </summary>
    private void SetActivityClothes()
    {
        // Without an activity template, the avatar keeps its current clothes.
        if (ActivityFestivalSystem.ActivityTmp == null) return;

        // Removes every worn part and empties positions 8, 9 and 14 before the activity clothes go
        // on, so nothing from the player's own outfit is left in those positions.
        SWDApplication.instance.avatarSystem.PartSelector.RemoveAllWear();
        SWDApplication.instance.avatarSystem.SetTmpPart(ENUM_WearPosition.ENUM_WearPosition_8, 0);
        SWDApplication.instance.avatarSystem.SetTmpPart(ENUM_WearPosition.ENUM_WearPosition_9, 0);
        SWDApplication.instance.avatarSystem.SetTmpPart(ENUM_WearPosition.ENUM_WearPosition_14, 0);

        //穿上相對應服裝
        S_Clothes_Tmp tmp = GameDataDB.ClothesDB.GetData(ActivityFestivalSystem.ActivityTmp.ClothesID_1);
        // Each of the ten clothes IDs is used only if its template exists and its position is 8, 9
        // or 14. Other positions are ignored, and a later ID replaces an earlier one in the same
        // position.
        if (tmp != null)
        {
            if (tmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_8)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(tmp.WearPosition, tmp.GUID);
            }

            if (tmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_9)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(tmp.WearPosition, tmp.GUID);
            }

            if (tmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_14)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(tmp.WearPosition, tmp.GUID);
            }
        }
        tmp = GameDataDB.ClothesDB.GetData(ActivityFestivalSystem.ActivityTmp.ClothesID_2);
        if (tmp != null)
        {
            if (tmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_8)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(tmp.WearPosition, tmp.GUID);
            }
            if (tmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_9)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(tmp.WearPosition, tmp.GUID);
            }

            if (tmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_14)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(tmp.WearPosition, tmp.GUID);
            }
        }
        tmp = GameDataDB.ClothesDB.GetData(ActivityFestivalSystem.ActivityTmp.ClothesID_3);
        if (tmp != null)
        {
            if (tmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_8)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(tmp.WearPosition, tmp.GUID);
            }
            if (tmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_9)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(tmp.WearPosition, tmp.GUID);
            }

            if (tmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_14)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(tmp.WearPosition, tmp.GUID);
            }
        }
        tmp = GameDataDB.ClothesDB.GetData(ActivityFestivalSystem.ActivityTmp.ClothesID_4);
        if (tmp != null)
        {
            if (tmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_8)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(tmp.WearPosition, tmp.GUID);
            }
            if (tmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_9)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(tmp.WearPosition, tmp.GUID);
            }

            if (tmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_14)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(tmp.WearPosition, tmp.GUID);
            }
        }
        tmp = GameDataDB.ClothesDB.GetData(ActivityFestivalSystem.ActivityTmp.ClothesID_5);
        if (tmp != null)
        {
            if (tmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_8)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(tmp.WearPosition, tmp.GUID);
            }
            if (tmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_9)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(tmp.WearPosition, tmp.GUID);
            }

            if (tmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_14)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(tmp.WearPosition, tmp.GUID);
            }
        }
        tmp = GameDataDB.ClothesDB.GetData(ActivityFestivalSystem.ActivityTmp.ClothesID_6);
        if (tmp != null)
        {
            if (tmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_8)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(tmp.WearPosition, tmp.GUID);
            }
            if (tmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_9)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(tmp.WearPosition, tmp.GUID);
            }

            if (tmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_14)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(tmp.WearPosition, tmp.GUID);
            }
        }
        tmp = GameDataDB.ClothesDB.GetData(ActivityFestivalSystem.ActivityTmp.ClothesID_7);
        if (tmp != null)
        {
            if (tmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_8)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(tmp.WearPosition, tmp.GUID);
            }
            if (tmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_9)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(tmp.WearPosition, tmp.GUID);
            }

            if (tmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_14)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(tmp.WearPosition, tmp.GUID);
            }
        }
        tmp = GameDataDB.ClothesDB.GetData(ActivityFestivalSystem.ActivityTmp.ClothesID_8);
        if (tmp != null)
        {
            if (tmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_8)
            {

                SWDApplication.instance.avatarSystem.SetTmpPart(tmp.WearPosition, tmp.GUID);
            }
            if (tmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_9)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(tmp.WearPosition, tmp.GUID);
            }

            if (tmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_14)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(tmp.WearPosition, tmp.GUID);
            }
        }
        tmp = GameDataDB.ClothesDB.GetData(ActivityFestivalSystem.ActivityTmp.ClothesID_9);
        if (tmp != null)
        {
            if (tmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_8)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(tmp.WearPosition, tmp.GUID);
            }
            if (tmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_9)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(tmp.WearPosition, tmp.GUID);
            }

            if (tmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_14)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(tmp.WearPosition, tmp.GUID);
            }
        }
        tmp = GameDataDB.ClothesDB.GetData(ActivityFestivalSystem.ActivityTmp.ClothesID_10);
        if (tmp != null)
        {
            if (tmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_8)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(tmp.WearPosition, tmp.GUID);
            }
            if (tmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_9)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(tmp.WearPosition, tmp.GUID);
            }

            if (tmp.WearPosition == ENUM_WearPosition.ENUM_WearPosition_14)
            {
                SWDApplication.instance.avatarSystem.SetTmpPart(tmp.WearPosition, tmp.GUID);
            }
        }

        //頭像變更
        SWDApplication.instance.avatarSystem.SetAvatarPartTexture(ActivityFestivalSystem.ActivityTmp.ClothesID_1, false);
        // Together with the ClothesID_1 call just before, all ten IDs are passed to
        // SetAvatarPartTexture with false. This happens whatever their wear position is, and even
        // if their template is missing.
        SWDApplication.instance.avatarSystem.SetAvatarPartTexture(ActivityFestivalSystem.ActivityTmp.ClothesID_2, false);
        SWDApplication.instance.avatarSystem.SetAvatarPartTexture(ActivityFestivalSystem.ActivityTmp.ClothesID_3, false);
        SWDApplication.instance.avatarSystem.SetAvatarPartTexture(ActivityFestivalSystem.ActivityTmp.ClothesID_4, false);
        SWDApplication.instance.avatarSystem.SetAvatarPartTexture(ActivityFestivalSystem.ActivityTmp.ClothesID_5, false);
        SWDApplication.instance.avatarSystem.SetAvatarPartTexture(ActivityFestivalSystem.ActivityTmp.ClothesID_6, false);
        SWDApplication.instance.avatarSystem.SetAvatarPartTexture(ActivityFestivalSystem.ActivityTmp.ClothesID_7, false);
        SWDApplication.instance.avatarSystem.SetAvatarPartTexture(ActivityFestivalSystem.ActivityTmp.ClothesID_8, false);
        SWDApplication.instance.avatarSystem.SetAvatarPartTexture(ActivityFestivalSystem.ActivityTmp.ClothesID_9, false);
        SWDApplication.instance.avatarSystem.SetAvatarPartTexture(ActivityFestivalSystem.ActivityTmp.ClothesID_10, false);
    }

    /// <summary>
    /// 移動頭像動畫
    /// </summary>
    /// <param name="enter">進入或離開</param>
    private IEnumerator MoveAvatarPosition(bool enter)
    {
        // The start scale is the other end's scale with x negated, so the avatar flips
        // horizontally as it moves. Entering, x goes from -initScale.x to -1.08. Leaving, it goes
        // from 1.08 to initScale.x.
        Vector3 realInitScale = Vector3.zero;
        //進入或離開方向
        if (enter == false)
        {
            realInitScale = new Vector3(-targetScale.x, targetScale.y, targetScale.z);
        }
        else if (enter == true)
        {
            realInitScale = new Vector3(-initScale.x, initScale.y, initScale.z);
        }

        float t = 0.0f;
        while (t < 1.0f)
        {
            // At a rate of 2.88 per second the move takes about 0.35 seconds. Vector3.Lerp clamps
            // t to 1, so the last frame lands exactly on the end values even when t overshoots.
            t += Time.deltaTime * 2.88f;
            if (enter == false)
            {
                SWDApplication.instance.avatarSystem.SetAvatarPosition(Vector3.Lerp(targetPosition, initPosition, t));
                SWDApplication.instance.avatarSystem.SetAvatarScale(Vector3.Lerp(realInitScale, initScale, t));
            }
            else if (enter == true)
            {
                SWDApplication.instance.avatarSystem.SetAvatarPosition(Vector3.Lerp(initPosition, targetPosition, t));
                SWDApplication.instance.avatarSystem.SetAvatarScale(Vector3.Lerp(realInitScale, targetScale, t));
            }
            // Advances one step each frame.
            yield return null;
        }

        // Only the exit animation sets the camera depth back, and only after the avatar has
        // reached its start position.
        if (enter == false)
        {
            if (avatarCamera != null)
            {
                avatarCamera.depth = 4f;
            }
        }

    }

    /// <summary>
    /// 關閉場景UI
    /// </summary>
    private void CloseSceneUI()
    {
        // Blocks every click handler until OnSceneUIClose clears the flag.
        ActivityFestivalSystem.instance.uiPlaying = true;
        // Puts the player's own clothes back, with the particle flag left at its default of false.
        ResetRoleWear();
        SWDApplication.instance.StartCoroutine(MoveAvatarPosition(false));
        // Without an activity system, only the flag is cleared. The panels stay and this object is
        // not destroyed.
        if (SWDApplication.instance.activitySystem != null)
        {
            // Fades out the activity panels and fades in the entrance button's objects, then runs
            // OnSceneUIClose.
            UIFade.FadeOutFadeIn(
                new GameObject[] { 
                    titleGO,
                    activityBgGO,
                    mainButtonGO,
                    rewardListGO,
                    stageScoreGO,
                    stageRemarkGO},
                SWDApplication.instance.activitySystem.entranceButton.DisableGOs, OnSceneUIClose);
        }
        else
        {
            ActivityFestivalSystem.instance.uiPlaying = false;
        }
    }

    /// <summary>
    /// 場景UI即將關閉回呼函式
    /// </summary>
    /// <param name="obj"></param>
    private void OnSceneUIClose(object obj)
    {
        // Switches back to the default music before handing control back to the activity system.
        SWDApplication.instance.soundSetting.PlayDefaultBGM();
        if (SWDApplication.instance.activitySystem != null)
        {
            // The activity system's onMessageFinished is called with null, and its entrance object
            // is then hidden.
            if (SWDApplication.instance.activitySystem.onMessageFinished != null)
            {
                SWDApplication.instance.activitySystem.onMessageFinished(null);
            }
            //讓入口位置Go消失
            SWDApplication.instance.activitySystem.entranceButton.penterGO.SetActive(false);
        }
        // Unity's overloaded comparison is true once the component has been destroyed, so Destroy
        // runs only while this object still exists.
        if (this != null)
        {
            Destroy(this.gameObject);
        }
        // Clears the lock taken in CloseSceneUI, then asks the application to release unused
        // memory.
        ActivityFestivalSystem.instance.uiPlaying = false;

        SWDApplication.ReleaseUnusedMemory();
    }

    /// <summary>
    /// 開始小關卡
    /// </summary>
    /// <param name="obj"></param>
    private void OnReadyEnterStage(object obj)
    {
        // Instantiates the stage runner prefab under the root of this hierarchy at unit scale.
        GameObject gameObject = ResourceManager.Instance.GetGameObjectPrefab("GameStageSystem");
        GameObject stageStartGo = (GameObject)Instantiate(gameObject);
        stageStartGo.transform.parent = this.transform.root;
        stageStartGo.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        GameStageSystem gameStageSystem = stageStartGo.GetComponent<GameStageSystem>();
        if (gameStageSystem != null)
        {
            // Starts the stage with the activity's stage ID and the two job values.
            // OnStageFinished is called when it ends.
            gameStageSystem.StartExecute(OnStageFinished, ActivityFestivalSystem.ActivityTmp.StageID, ActivityFestivalSystem.ActivityTmp.JobsBase, ActivityFestivalSystem.ActivityTmp.JobsAct);
        }

    }

    /// <summary>
    /// 關卡結束
    /// </summary>
    /// <param name="evaluation"></param>
    /// <param name="score"></param>
    /// <param name="isPass"></param>
    /// <param name="obj"></param>
    private void OnStageFinished(ENUM_GameEvaluation evaluation, int score, bool isPass, object obj)
    {
        //在資料庫標記活動遊戲評價
        JsonSlot_Activity.ActivityGameEvaluation(ActivityFestivalSystem.ActivityTmp.GUID, evaluation, score);
        //設定計分版分數
        SetTotalScore(score);
        //星星數量
        stageStarCount = (int)evaluation;
        // The evaluation is reported first. The number of stars to light is the enum's integer
        // value, and the coupon label reads 0 until OnActivityGameEvaluationSuccess sets the
        // amount awarded.
        SetGetStar(0);

        // Shows the score panel.
        UIFade.FadeInFadeOut(
            stageScoreGO
            );

        //取得評分動畫時間
        float fTime = 0.5f;
        // The first star waits for the panel's animation clip, or 0.5 seconds if there is no
        // Animation.
        Animation stageScoreAnim = stageScoreGO.GetComponentInChildren<Animation>();
        if (stageScoreAnim != null)
        {
            fTime = stageScoreAnim.clip.length;
        }

        Invoke("StarEffect", fTime);

    }
    /// <summary>
    /// 設定總分
    /// </summary>
    /// <param name="score"></param>
    private void SetTotalScore(int score)
    {
        if (uiLabTotalScore != null)
        {
            uiLabTotalScore.text =  score.ToString();
        }
    }

    /// <summary>
    /// 設定本次掌握星星數量
    /// </summary>
    /// <param name="star"></param>
    private void SetGetStar(int star)
    {

        if (uiLabGetStar != null)
        {
            // Sentence 15011 is formatted with the star count.
            uiLabGetStar.text =  string.Format(SentenceManager.GetSystemSentence(15011), star);
        }
    }
    #region 星星FADE特效

    /// <summary>
    /// 現在星星的編號
    /// </summary>
    private int currStarNumber = 0;

    /// <summary>
    /// 走幾顆星星
    /// </summary>
    private int stageStarCount = 0;

    /// <summary>
    /// 星星動畫結束回呼函式
    /// </summary>
    private void StarEffect()
    {

        // Lights one star per call, 0.5 seconds apart, and then shows the OK button. For example,
        // with stageStarCount 3, stars 0, 1 and 2 light at fTime, +0.5 and +1.0, and the button
        // appears at +1.5. starGOs must hold at least stageStarCount entries.
        if (currStarNumber <= stageStarCount - 1)
        {
            //開啟音效音量
            AudioSource sound = starGOs[currStarNumber].GetComponent<AudioSource>();
            if (sound != null)
            {
                // The star's sound volume is set before activation, so it plays at the player's
                // sound-effect volume.
                sound.volume = SWDApplication.instance.soundSetting.GetSEVolume();
            }

            starGOs[currStarNumber].SetActive(true);
            currStarNumber++;
            Invoke("StarEffect", 0.5f);
        }
        else
        {
            //下一個評分
            totalScoreBttonGO.SetActive(true);

        }


    }

    /// <summary>
    /// 分數UI淡出
    /// </summary>
    private void StageScoreUIFadeOut()
    {
        // Brings the menu and return button back and hides the score panel, then clears the stars.
        UIFade.FadeInFadeOut(
            new GameObject[] { mainButtonGO,returnGO }, new GameObject[] {
            stageScoreGO},
            OnStageScoreUIFadeOut
            );
    }
    /// <summary>
    /// Hides the OK button and every star and sets currStarNumber back to 0, so the next stage's
    /// score starts from the first star.
    /// </summary>
    private void OnStageScoreUIFadeOut(object obj)
    {
        if (totalScoreBttonGO != null)
        {
            totalScoreBttonGO.SetActive(false);
        }

        if (starGOs != null)
        {
            for (int i = 0; i < starGOs.Length; i++)
            {
                if (starGOs[i] != null)
                {
                    starGOs[i].SetActive(false);
                }
            }
        }

        currStarNumber = 0;
    }
    #endregion


    #region 兌獎頁面事件

    /// <summary>
    /// 頭像目標位置
    /// </summary>
    private Vector3 targetPosition = new Vector3(-0.99f, -0.96f, 1);

    /// <summary>
    /// 頭像目標縮放
    /// </summary>
    private Vector3 targetScale = new Vector3(-1.08f, 1.08f, 1);

    /// <summary>
    /// 生成兌獎介面
    /// </summary>
    /// <returns></returns>
    private GameObject CreateDuijiangUI()
    {
        GameObject prefab = null;

        // Only lottery type 1 gets a prefab: show type 1 loads the "Poke" prefab and show type 2
        // the "Draw" prefab. Any other combination returns null.
        switch (ActivityFestivalSystem.ActivityTmp.LotteryType)
        {
            case ENUM_ActivityLotteryType.ENUM_ActivityLotteryType_1:
                switch (ActivityFestivalSystem.ActivityTmp.LotteryShowType)
                {
                    case ENUM_ActivityLotteryShowType.ENUM_ActivityLotteryType_1://翻牌
                        prefab = ResourceManager.Instance.GetGameObjectPrefab("ActivityDuijiang_Poke");
                        break;

                    case ENUM_ActivityLotteryShowType.ENUM_ActivityLotteryType_2://轉盤
                        prefab = ResourceManager.Instance.GetGameObjectPrefab("ActivityDuijiang_Draw");
                        break;
                }
                break;
        }


        if (prefab != null)
        {
            GameObject duijiang = (GameObject)Instantiate(prefab);
            // The new UI is placed under stageParent at unit scale and local x of 1500, and
            // activated so the caller's fade can show it.
            duijiang.transform.parent = stageParent;
            duijiang.transform.localScale = Vector3.one;
            duijiang.transform.localPosition = new Vector3(1500f, 0f, 0f);
            duijiang.SetActive(true);

            return duijiang;
        }

        return null;
    }

    /// <summary>
    /// 兌獎成功
    /// </summary>
    public void OnDuijiangSuccess()
    {
        //延遲顯示獎勵
        Invoke("ShowReward", 0.5f); 
    }

    /// <summary>
    /// 顯示獎勵
    /// </summary>
    private void ShowReward()
    {
        // Swaps the redeem UI for the reward panel, then runs the sound and effects.
        UIFade.FadeOutFadeIn(duijiangGO, mostRewardGO, OnShowRewardFinished);

    }

    private void OnShowRewardFinished(object obj)
    {
        // Sound and effects follow awardLevel. Type 1 gets the normal clip and effect 2 at 0.2
        // seconds. Type 2 adds effect 1 at 0.01 seconds. Type 3 uses the grand-prize clip and
        // effects 1, 2 and 3 at 0.01, 0.2 and 0.4 seconds. Other values play nothing.
        switch (awardLevel)
        {
            case ENUM_LotteryRewardType.ENUM_LotteryRewardType_1:
                SWDApplication.instance.soundSetting.PlayEffectSound(m_NormalRewardClip, 1f);
                Invoke("PlayEffect_2", 0.2f);
                break;
            case ENUM_LotteryRewardType.ENUM_LotteryRewardType_2:
                SWDApplication.instance.soundSetting.PlayEffectSound(m_NormalRewardClip, 1f);
                Invoke("PlayEffect_1", 0.01f);
                Invoke("PlayEffect_2", 0.2f);
                break;
            case ENUM_LotteryRewardType.ENUM_LotteryRewardType_3:
                SWDApplication.instance.soundSetting.PlayEffectSound(m_MostRewardClip, 1f);
                Invoke("PlayEffect_1", 0.01f);
                Invoke("PlayEffect_2", 0.2f);
                Invoke("PlayEffect_3", 0.4f);
                break;
        }

        // The lock is cleared once the panel is visible, even while the effects are still
        // scheduled.
        ActivityFestivalSystem.instance.uiPlaying = false;
    }

    /// <summary>
    /// 播放大獎1特效
    /// </summary>
    private void PlayEffect_1()
    {
        // Clones the template under the same parent with the same local position and scale,
        // leaving the template untouched for the next reward.
        GameObject go = (GameObject)Instantiate(mostRewardEffectGOs[0]);
        go.transform.parent = mostRewardEffectGOs[0].transform.parent;
        go.transform.localPosition = mostRewardEffectGOs[0].transform.localPosition;
        go.transform.localScale = mostRewardEffectGOs[0].transform.localScale;

        // Tag 1 is passed on to OnEffectFinished to identify this effect.
        UIFade.FadeInFadeOut(go, null, OnEffectFinished, 1);


        // The list is created on first use. OnMostRewardFadeOut destroys its clones and sets it
        // back to null.
        if (effects == null)
        {
            effects = new List<GameObject>();
        }
        effects.Add(go);
    }

    /// <summary>
    /// 播放大獎2特效
    /// </summary>
    private void PlayEffect_2()
    {
        GameObject go = (GameObject)Instantiate(mostRewardEffectGOs[1]);
        go.transform.parent = mostRewardEffectGOs[1].transform.parent;
        go.transform.localPosition = mostRewardEffectGOs[1].transform.localPosition;
        go.transform.localScale = mostRewardEffectGOs[1].transform.localScale;
        // Activates the clone and picks the same headline sprite that SetReward chose for this
        // award level.
        go.SetActive(true);
        UISprite sprMostEffect = go.GetComponentInChildren<UISprite>();
        if (sprMostEffect != null)
        {
            switch (awardLevel)
            {
                case ENUM_LotteryRewardType.ENUM_LotteryRewardType_1:
                    sprMostEffect.spriteName = "Effect_2_3";
                    break;
                case ENUM_LotteryRewardType.ENUM_LotteryRewardType_2:
                    sprMostEffect.spriteName = "Effect_2_2";
                    break;
                case ENUM_LotteryRewardType.ENUM_LotteryRewardType_3:
                    sprMostEffect.spriteName = "Effect_2";
                    break;
            }

        }

        // Tag 2 marks the last effect for award types 1 and 2.
        UIFade.FadeInFadeOut(go, null, OnEffectFinished, 2);

        if (effects == null)
        {
            effects = new List<GameObject>();
        }
        effects.Add(go);
    }

    /// <summary>
    /// 播放大獎3特效
    /// </summary>
    private void PlayEffect_3()
    {
        GameObject go = (GameObject)Instantiate(mostRewardEffectGOs[2]);
        go.transform.parent = mostRewardEffectGOs[2].transform.parent;
        go.transform.localPosition = mostRewardEffectGOs[2].transform.localPosition;
        go.transform.localScale = mostRewardEffectGOs[2].transform.localScale;

        // Tag 3 marks the last effect for award type 3.
        UIFade.FadeInFadeOut(go, null, OnEffectFinished, 3);

        if (effects == null)
        {
            effects = new List<GameObject>();
        }
        effects.Add(go);
    }

    /// <summary>
    /// 單一動畫結束
    /// </summary>
    /// <param name="obj"></param>
    public void OnEffectFinished(object obj)
    {

        // The OK button fades in only after the level's last effect ends: tag 2 for types 1 and 2,
        // tag 3 for type 3. obj must be a boxed int.
        switch (awardLevel)
        {
            case ENUM_LotteryRewardType.ENUM_LotteryRewardType_1:



                if ((int)obj == 2)
                {
                    //顯示確認按鈕
                    UIFade.FadeInFadeOut(mostRewardOKGO);
                }
                break;
            case ENUM_LotteryRewardType.ENUM_LotteryRewardType_2:

                if ((int)obj == 2)
                {
                    //顯示確認按鈕
                    UIFade.FadeInFadeOut(mostRewardOKGO);
                }
                break;
            case ENUM_LotteryRewardType.ENUM_LotteryRewardType_3:

                if ((int)obj == 3)
                {
                    //顯示確認按鈕
                    UIFade.FadeInFadeOut(mostRewardOKGO);
                }
                break;
        }
    }

    /// <summary>
    /// 中大獎結束回呼函式
    /// </summary>
    /// <param name="obj"></param>
    private void OnMostRewardFadeOut(object obj)
    {
        //隱藏確認按鈕
        UIFade.FadeOutFadeIn(mostRewardOKGO);

        //消滅特效
        if (effects == null)
        {
            // If no effect was played, there is nothing to destroy.
            return;
        }

        // Destroys every clone made for this reward, then clears the list so the next reward
        // starts empty.
        for (int i = 0; i < effects.Count; i++)
        {
            Destroy(effects[i]);
        }

        effects = null;
    }
    #endregion
    /// <summary>
    /// 重置角色服裝
    /// </summary>
    public void ResetRoleWear(bool wearPartical = false)
    {
        //服裝
        SWDApplication.instance.avatarSystem.PartSelector.RemoveAllWear();
        // Restores the player's own look: the outfit list when the image mode is outfit, the wear
        // list when it is wear, and nothing for other modes.
        SWDApplication.instance.avatarSystem.ResetDefaultWearData(ENUM_ClothesImage.ENUM_CLothesImage_None);
        
        // The outfit or wear list is copied according to the role's clothes image mode, and any
        // other mode leaves it empty. The salon parts and hair colour are applied after it.
        List<int> imageList = new List<int>();
        List<int> salonList = SWDApplication.instance.roleSystem.m_PlayerRoleData.sSalonData;

        if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.emClothesImage == ENUM_ClothesImage.ENUM_ClothesImage_Outfit)
        {
            for (int i = 0; i < SWDApplication.instance.roleSystem.m_PlayerRoleData.sOutfitData.Count; ++i)
            {
                int outfitGuid = SWDApplication.instance.roleSystem.m_PlayerRoleData.sOutfitData[i];
                imageList.Add(outfitGuid);
            }
        }
        else if (SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.emClothesImage == ENUM_ClothesImage.ENUM_ClothesImage_Wear)
        {
            for (int i = 0; i < SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData.Count; ++i)
            {
                int wearGuid = SWDApplication.instance.roleSystem.m_PlayerRoleData.sWearData[i];
                imageList.Add(wearGuid);
            }
        }



        for (int i = 0; i < imageList.Count; ++i)
        {
            // wearPartical is passed to each part unchanged.
            SWDApplication.instance.avatarSystem.SetAvatarPartTexture(imageList[i], wearPartical);
        }

        //美容院
        for (int i = 0; i < salonList.Count; ++i)
        {
            SWDApplication.instance.avatarSystem.SetAvatarPartTexture(salonList[i], wearPartical);
        }
        SWDApplication.instance.avatarSystem.PartSelector.SetHairColor(SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iHairColor);

    }

    /// <summary>
    /// 抽取資訊回呼函式
    /// </summary>
    /// <param name="obj"></param>
    public void OnGetLotteryInformation(object obj)
    {
        //更新星星數量
        SetStarCount(ActivityFestivalSystem.instance.iCoupons);
        //設定獎品
        JSONPG_MtoC_Lottery01Result lotteryResult = obj as JSONPG_MtoC_Lottery01Result;
        // The reward panel is filled, and awardLevel set, before the redeem script receives the
        // result. The star label is refreshed first.
        SetItem(lotteryResult.iReward);

        //通知兌獎介面
        if (m_ActivityDuijiang != null)
        {
            m_ActivityDuijiang.OnGetLotteryInformation(obj);
        }
    }

    /// <summary>
    /// 活動遊戲確認伺服器回呼
    /// </summary>
    public void OnActivityGameCheckResult(bool isSuccess)
    {
        // On failure the menu comes back. On success the return button and explanation fade out
        // and the stage starts through OnReadyEnterStage.
        if (isSuccess == false)
        {
            UIFade.FadeOutFadeIn(null, new GameObject[] { mainButtonGO, returnGO });
        }
        else if (isSuccess == true)
        {
            UIFade.FadeOutFadeIn(
                new GameObject[] { returnGO, stageRemarkGO},
                null, OnReadyEnterStage);
        }
    }

    /// <summary>
    /// 活動遊戲評分成功資料庫回傳回呼
    /// </summary>
    /// <param name="iAddCoupons"></param>
    public void OnActivityGameEvaluationSuccess(int iAddCoupons)
    {
        // Shows the coupons just awarded on the score panel, then refreshes the coupon total and
        // the tries label.
        SetGetStar(iAddCoupons);//本次STAGE拿到的星星
        SetStarCount(ActivityFestivalSystem.instance.iCoupons);//更新總星星數
        SetStageTimes(ActivityFestivalSystem.instance.iTimes, ActivityFestivalSystem.ActivityTmp.ActivityPoint);//重設次數
    }

    /// <summary>
    /// 重置活動點數成功
    /// </summary>
    public void OnResetActivityPointSuccess()
    {
        // Refreshes only the tries label after a reset.
        SetStageTimes(ActivityFestivalSystem.instance.iTimes, ActivityFestivalSystem.ActivityTmp.ActivityPoint);//重設次數
    }


    /// <summary>
    /// 設置獎品品項
    /// </summary>
    /// <param name="rewardGuid"></param>
    public void SetItem(int rewardGuid)
    {
        // If the reward template is missing, the panel and awardLevel are left as they were.
        S_Reward_Tmp rewardTmp = GameDataDB.RewardDB.GetData(rewardGuid);

        if (rewardTmp == null)
        {
            return;
        }

        //判斷獎品是否為大獎
        this.awardLevel = GetRewardType(rewardGuid);
        // The headline sprite is set before the item, using the level the redeem script returns.
        SetReward(awardLevel);
    
        // Clothes take priority. If the clothes template is found, the method returns here and
        // skips the currency checks. If it is missing, the checks below run.
        if (rewardTmp.ClothesGUID > 0)
        {
            S_Clothes_Tmp clothes = GameDataDB.ClothesDB.GetData(rewardTmp.ClothesGUID);

            if (clothes != null)
            {
                //開啟底圖
                if (m_UISprRewardFrame != null)
                {
                    // The frame is shown only for clothes, and nothing in this class turns it off
                    // again.
                    m_UISprRewardFrame.enabled = true;
                }

                //取得獎品Icon
                UIAtlas rewardIcon = ResourceManager.Instance.GetUI(clothes.IconAtlas);


                if (rewardIcon != null)
                {
                    // Takes the first sprite in the atlas whose name contains IconPath. If none
                    // matches, the name stays empty.
                    string spriteName = string.Empty;
                    BetterList<string> list = null;
                    if (rewardIcon != null)
                    {
                        list = rewardIcon.GetListOfSprites();
                    }

                    if (list != null)
                    {
                        for (int i = 0; i < list.size; i++)
                        {
                            if (list[i].Contains(clothes.IconPath))
                            {
                                spriteName = list[i];
                                break;
                            }
                        }
                    }
                    // Clothes icons are drawn at 119 pixels square, other rewards at the default
                    // 112.
                    SetItemICON(spriteName, rewardIcon, 119);
                }
                SetItemName(clothes.Name);
                return;
            }

        }
        // The first positive amount wins, in the order diamonds, AP, experience, item, money. For
        // example, Diamond 50 shows sentence 5 followed by " + 50".
        if (rewardTmp.Diamond > 0)
        {
            UIAtlas rewardIcon = ResourceManager.Instance.GetUI("CurrencyPic");
            SetItemName(SentenceManager.GetSystemSentence(5) + " + " + rewardTmp.Diamond);
            SetItemICON("Icon_Gem", rewardIcon);
        }
        else if (rewardTmp.AP > 0)
        {
            UIAtlas rewardIcon = ResourceManager.Instance.GetUI("CurrencyPic");
            SetItemName(SentenceManager.GetSystemSentence(6) + " + " + rewardTmp.AP);
            SetItemICON("Icon_Energy", rewardIcon);
        }
        else if (rewardTmp.Exp > 0)
        {
            UIAtlas rewardIcon = ResourceManager.Instance.GetUI("CurrencyPic");
            SetItemICON("Icon_Exp", rewardIcon);
            string savvyName = S_Savvy.GetSavvyWord(rewardTmp.ExpType);
            SetItemName(savvyName + SentenceManager.GetSystemSentence(7) + " + " + rewardTmp.Exp);
        }
        else if (rewardTmp.ItemGUID > 0)
        {
            // The item's own atlas and sprite are used, with no name search.
            S_Item_Tmp item = GameDataDB.ItemDB.GetData(rewardTmp.ItemGUID);
            UIAtlas rewardIcon = ResourceManager.Instance.GetUI(item.IconAtlas);
            SetItemICON(item.IconSprite, rewardIcon);
            SetItemName(item.Name);
        }
        else if (rewardTmp.Money > 0)
        {
            UIAtlas rewardIcon = ResourceManager.Instance.GetUI("CurrencyPic");
            SetItemName(SentenceManager.GetSystemSentence(4) + " + " + rewardTmp.Money);
            SetItemICON("Icon_Money", rewardIcon);
        }

    }

    /// <summary>
    /// 設定獎品icon名稱
    /// </summary>
    /// <param name="sprName"></param>
    /// <param name="uiAt"></param>
    /// <param name="size"></param>
    private void SetItemICON(string sprName, UIAtlas uiAt = null, int size = 112)
    {
        // A null atlas keeps the sprite's current atlas. Width and height are both set to size.
        if (uiSprMostRewardItem != null)
        {
            if (uiAt != null)
            {
                uiSprMostRewardItem.atlas = uiAt;
            }
            uiSprMostRewardItem.spriteName = sprName;
            uiSprMostRewardItem.width = size;
            uiSprMostRewardItem.height = size;
        }
    }

    /// <summary>
    /// 設定獎品名稱
    /// </summary>
    /// <param name="name"></param>
    private void SetItemName(string name)
    {
        if (uiLabMostRewardItemName != null)
        {
            uiLabMostRewardItemName.text = name;
        }
    }


    /// <summary>
    /// 設定大獎獎品
    /// </summary>
    /// <param name="type"></param>
    private void SetReward(ENUM_LotteryRewardType type)
    {
        if (uiSprMostRewardEffectWord != null)
        {
            // Picks the headline sprite for the award level. Other values leave it unchanged.
            switch (type)
            {
                case ENUM_LotteryRewardType.ENUM_LotteryRewardType_1:
                    uiSprMostRewardEffectWord.spriteName = "Effect_2_3";
                    break;
                case ENUM_LotteryRewardType.ENUM_LotteryRewardType_2:
                    uiSprMostRewardEffectWord.spriteName = "Effect_2_2";
                    break;
                case ENUM_LotteryRewardType.ENUM_LotteryRewardType_3:
                    uiSprMostRewardEffectWord.spriteName = "Effect_2";
                    break;
            }

        }
    }

    /// <summary>
    /// 取得特殊獎勵類型
    /// </summary>
    /// <param name="rewardGuid"></param>
    private ENUM_LotteryRewardType GetRewardType(int rewardGuid)
    {
        // The redeem script decides the level. Before it exists, every reward counts as type 1.
        if (m_ActivityDuijiang != null)
        {
            return m_ActivityDuijiang.GetRewardType(rewardGuid);

        }

        return ENUM_LotteryRewardType.ENUM_LotteryRewardType_1;

    }
    #endregion

    #region 活動相關

    /// <summary>
    /// 使用中的Atlas
    /// </summary>
    public UIAtlas m_UIAtActivity { get; private set; }

    /// <summary>
    /// 設定所對應的Atlas名稱
    /// </summary>
    public void SetCorrespondAtlas()
    {
        // Loads the atlas named by the activity template and stores it in m_UIAtActivity, then
        // applies it to the activity sprites.
        if (ActivityFestivalSystem.ActivityTmp == null) return;

        string iconAtlas = ActivityFestivalSystem.ActivityTmp.IconAtlas;

        m_UIAtActivity = ResourceManager.Instance.GetUI(iconAtlas);
        SetCorrespondAtlasUI(m_UIAtActivity);
    }

    /// <summary>
    /// 設定UI相對應之Atlas
    /// </summary>
    /// <param name="uiat"></param>
    private void SetCorrespondAtlasUI(UIAtlas uiat)
    {
        // If the atlas is missing, the method warns and leaves every sprite on its current atlas.
        if (uiat == null)
        {
            Debug.LogWarning("Warning:找不到對應活動的Atlas!");
            return;
        }

        if (uiSprActivityUI != null)
        {
            // Assigns the atlas to each entry in uiSprActivityUI, skipping null entries.
            for (int i = 0; i < uiSprActivityUI.Length; i++)
            {
                if (uiSprActivityUI[i] != null)
                {
                    uiSprActivityUI[i].atlas = uiat;
                }
            }
        }
    }

    #endregion
}
