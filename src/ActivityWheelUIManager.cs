/*
 * Runs a lottery wheel screen with twelve positions, indexed 0 to 11. While idle, a highlight
 * steps from car to car. A switch-box click checks the time limit, the state, free turns and cost,
 * then asks ActivityWheelSystem to post a turn. ExecuteTurn then spins the highlight at least two
 * full laps with a speed curve and stops on the target car, flickers it and reports back.
 * m_WheelStatus picks the per-frame routine in Update and limits most clicks to Idle. Cost-type
 * switching and reward display work through UIFade callbacks and template copies kept in m_Prefab.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 活动樱轮UI管制器
/// </summary>
public class ActivityWheelUIManager : MonoBehaviour
{
    /*--Const--*/
    /// <summary>
    /// 待机状态下 转轮切换速度
    /// </summary>
    private const float SPEED_IDLE_STANDARD_THRESHOLD = 0.5f;
    /// <summary>
    /// 运转状态下 转轮切换速度
    /// </summary>
    private const float SPEED_RUN_STANDARD_THRESHOLD = 0.1f;
    /// <summary>
    /// 亮灭次数
    /// </summary>
    private const int FLICK_COUNT = 2;

    /*--Enum--*/
    /// <summary>
    /// 个体状态阶段
    /// </summary>
    private enum EWheelStatus
    {
        /// <summary>
        /// 待机
        /// </summary>
        Idle,
        /// <summary>
        /// 运转
        /// </summary>
        Run,
        /// <summary>
        /// 停止
        /// </summary>
        Stop,
        /// <summary>
        /// 奖励
        /// </summary>
        Reward,
        /// <summary>
        /// 切换费用类型
        /// </summary>
        Change,
    }

    /*--Memeber--*/
    /// <summary>
    /// 目标索引
    /// </summary>
    private int m_TargetIndex;
    /// <summary>
    /// 索引进位阈值
    /// </summary>
    private float m_RoundThreshold;
    /// <summary>
    /// 当前计时
    /// </summary>
    private float m_RoundCurr;
    /// <summary>
    /// 状态
    /// </summary>
    private EWheelStatus m_WheelStatus = EWheelStatus.Stop;
    /// <summary>
    /// 摩天轮循环索引
    /// </summary>
    private int m_RoundIndex = 11;

    /*--Public Variables--*/
    [SerializeField]
    private ActivityWheel_Car[] m_AllCars;
    [SerializeField]
    private ActivityWheel_SwitchBox[] m_AllSwitchBox;
    /// <summary>
    /// 需要关闭的按钮
    /// </summary>
    [SerializeField]
    private GameObject[] m_CloseGOs;
    /// <summary>
    /// 摩天轮控制时不可操作
    /// </summary>
    [SerializeField]
    private Collider[] disableds;

    /// <summary>
    /// 抽中最大奖励时显示的GO
    /// </summary>
    [SerializeField]
    private GameObject rewardBoxGO_Most;
    /// <summary>
    /// 抽中乐透时显示的GO
    /// </summary>
    [SerializeField]
    private GameObject rewardBoxGO_Lotto;
    /// <summary>
    /// 抽中普通时时显示的GO
    /// </summary>
    [SerializeField]
    private GameObject rewardBoxGO_Normal;
    /// <summary>
    /// 抽中十连时显示的GO
    /// </summary>
    [SerializeField]
    private GameObject m_RewardBoxGO_Ten;
    /// <summary>
    /// 新版结果视窗
    /// </summary>
    [SerializeField]
    private GameObject m_NewResultUI;


    /// <summary>
    /// 转盘背景图(白天)
    /// </summary>
    [SerializeField]
    private UISprite m_UISprActivityUI_Day;
    /// <summary>
    /// 转盘背景图(夜晚)
    /// </summary>
    [SerializeField]
    private UISprite m_UISprActivityUI_Night;
    /// <summary>
    /// 背景音乐
    /// </summary>
    [SerializeField]
    private AudioClip m_BGMClip;
    /// <summary>
    /// 循环时音效
    /// </summary>
    [SerializeField]
    private AudioClip m_TurnClip;
    /// <summary>
    /// 最大奖励音效
    /// </summary>
    [SerializeField]
    private AudioClip m_MostRewardClip;
    /// <summary>
    /// 普通奖励音效
    /// </summary>
    [SerializeField]
    private AudioClip m_NormalRewardClip;
    /// <summary>
    /// 奖励列表页面
    /// </summary>
    [SerializeField]
    private ActivityWheel_RewardList m_RewardListPage;
    /// <summary>
    /// 奖励列表遮蔽
    /// </summary>
    [SerializeField]
    private GameObject m_RewardMask;
    /// <summary>
    /// 费用切换按钮
    /// </summary>
    [SerializeField]
    private GameObject[] m_ChangeButtonGOs;
    /// <summary>
    /// 耗费值界面
    /// </summary>
    [SerializeField]
    private UI_GetValueWithRoleData[] m_SpendValues;

    /// <summary>
    /// 十次抽奖次数
    /// </summary>
    [SerializeField]
    private int m_TenTurn;
    /// <summary>
    /// Read-only view of the serialized ten-turn count.
    /// </summary>
    public int TenTurn { get { return m_TenTurn; } }
    /// <summary>
    /// 一次抽奖次数
    /// </summary>
    [SerializeField]
    private int m_OneTurn;
    /// <summary>
    /// Read-only view of the serialized single-turn count.
    /// </summary>
    public int OneTurn { get { return m_OneTurn; } }

    /*--Private Variables--*/
    /// <summary>
    /// 奖励展示实例
    /// </summary>
    private GameObject m_Prefab;
    /// <summary>
    /// 总共移动次数
    /// </summary>
    private int m_TotalMoveTimes;
    /// <summary>
    /// 当前移动次数
    /// </summary>
    private int m_CurrMoveTimes;
    /// <summary>
    /// 闪烁次数
    /// </summary>
    private int m_CurrFlickerTimes = -1;
    /// <summary>
    /// 十次奖励管理器
    /// </summary>
    private ActivityWheel_GetRewardManager m_TenRewardManager;

    //--Public Methods--
    public void Initial()
    {
        // The new UI manager is optional; every call to it in this class is guarded by this same
        // null check.
        if (ActivityWheel_NewUIManage.Instance!=null)
        {
            // Starts the new UI in the Money cost type and hands it the change-button objects.
            ActivityWheel_NewUIManage.Instance.SetInfomation(ENUM_ActivityWheelCostType.ENUM_ActivityWheelCostType_Money,m_ChangeButtonGOs);
        }

        //设置按钮费用类型
        ChangeButtonType(ENUM_ActivityWheelCostType.ENUM_ActivityWheelCostType_Money);
    }

    /// <summary>
    /// Background that matches the current ActivityWheelSystem.instance.executeType: the day sprite
    /// for Money, the night sprite for Diamond. Returns null for any other type, and in both cases
    /// when m_UISprActivityUI_Day is null.
    /// </summary>
    private GameObject m_CurrBGGO
    {
        get
        {
            switch (ActivityWheelSystem.instance.executeType)
            {
                case ENUM_ActivityWheelCostType.ENUM_ActivityWheelCostType_Money:
                    if (m_UISprActivityUI_Day != null)
                    {
                        return m_UISprActivityUI_Day.gameObject;
                    }
                    break;
                case ENUM_ActivityWheelCostType.ENUM_ActivityWheelCostType_Diamond:
                    if (m_UISprActivityUI_Day != null)
                    {
                        return m_UISprActivityUI_Night.gameObject;
                    }
                    break;
            }

            return null;
        }
    }

    /// <summary>
    /// Background opposite to the current cost type: the day sprite for Diamond, the night sprite
    /// for Money. Its null rules match m_CurrBGGO. Both getters read executeType at the moment they
    /// are called.
    /// </summary>
    private GameObject m_AnotherBGGO
    {
        get
        {
            switch (ActivityWheelSystem.instance.executeType)
            {
                case ENUM_ActivityWheelCostType.ENUM_ActivityWheelCostType_Diamond:
                    if (m_UISprActivityUI_Day != null)
                    {
                        return m_UISprActivityUI_Day.gameObject;
                    }
                    break;
                case ENUM_ActivityWheelCostType.ENUM_ActivityWheelCostType_Money:
                    if (m_UISprActivityUI_Day != null)
                    {
                        return m_UISprActivityUI_Night.gameObject;
                    }
                    break;
            }

            return null;
        }
    }

    /// <summary>
    /// 开始
    /// </summary>
    private void Start()
    {
        // Routes every assigned switch box's click to OnClickSwitchBox and skips null slots.
        if (m_AllSwitchBox != null)
        {
            for (int i = 0; i < m_AllSwitchBox.Length; i++)
            {
                if (m_AllSwitchBox[i] != null)
                {
                    m_AllSwitchBox[i].onClick = OnClickSwitchBox;
                }
            }
        }

        // Entering Idle enables the colliders and arms the step timer before the first Update.
        ChangeStatus(EWheelStatus.Idle);//设置待机
        ResetBar(false);
        if (m_RewardListPage != null)
        {
            // Builds the reward list for whichever cost type the wheel system holds at start.
            m_RewardListPage.CreateRewardList(ActivityWheelSystem.instance.executeType);
        }
    }

    /// <summary>
    /// 切换摩天轮状态
    /// </summary>
    /// <param name="status">摩天轮状态</param>
    /// <param name="target">目标索引</param>
    private void ChangeStatus(EWheelStatus status, int target = 0)
    {
        //切换状态
        m_WheelStatus = status;
        // The target only matters in Run; other callers leave it at the default 0.
        m_TargetIndex = target;

        //依照状态实现准备
        switch (m_WheelStatus)
        {
            case EWheelStatus.Idle:
                // Idle re-enables the controls that a spin or the reward list disabled.
                ComponentOperaSwitch(true);//设置是否可操作
                //设置计时器阈值
                m_RoundThreshold = SPEED_IDLE_STANDARD_THRESHOLD;
                //当前计时归零
                m_RoundCurr = m_RoundThreshold;	
                break;
            case EWheelStatus.Run:
                // Colliders stay off for the whole Run and Stop phases, until ResetIdle brings
                // back Idle.
                ComponentOperaSwitch(false);
                // m_TargetIndex was just set above, so ComputeMoveTimes measures from the current
                // m_RoundIndex to the new target.
                m_CurrMoveTimes = 0;
                //设置总计移动次数
                m_TotalMoveTimes = ComputeMoveTimes();
                //设置计时器阈值
                m_RoundThreshold = SPEED_RUN_STANDARD_THRESHOLD;
                //当前计时归零
                m_RoundCurr = m_RoundThreshold;	
                break;
            case EWheelStatus.Stop:
                // Methods are invoked by name, so renaming SetFlicker or OnStop breaks them
                // without a compile error. The flicker starts 0.75 s after stopping, and the wheel
                // system is told 1.75 s after. Update does nothing in Stop.
                Invoke("SetFlicker", 0.75f);
                Invoke("OnStop", 1.75f);
                break;
        }
    }

    private void OnStop()
    {
        // Tells the wheel system the spin animation has finished.
        ActivityWheelSystem.instance.OnTurnOff();
    }

    /// <summary>
    /// 更新
    /// </summary>
    private void Update()
    {
        // Reward shares the idle chase, so cars keep cycling behind the open reward list. Change
        // matches no case and freezes the wheel.
        switch (m_WheelStatus)
        {
            case EWheelStatus.Idle:
            case EWheelStatus.Reward:
                IdleUpdate();
                break;
            case EWheelStatus.Run:
                RunUpdate();
                break;
            case EWheelStatus.Stop:
                break;
        }
    }

    /// <summary>
    /// 待机更新处理
    /// </summary>
    private void IdleUpdate()
    {
        // Counts down; once the remaining time is at or below zero, it resets the timer and
        // advances one car. With the 0.5 s idle threshold, that is about two cars per second.
        if (m_RoundCurr > 0.0f)
        {
            m_RoundCurr -= Time.deltaTime;
        }
        else
        {
            //重置时间
            m_RoundCurr = m_RoundThreshold;
            //移至下一个
            m_RoundIndex++;
            // Wraps the index to 0..11. It starts at 11, so the first idle step lights car 0.
            if (m_RoundIndex > 11)
            {
                m_RoundIndex = 0;
            }
            SetCarHeart(m_RoundIndex);
        }
    }

    /// <summary>
    /// 运转更新处理
    /// </summary>
    private void RunUpdate()
    {
        // Each step of the spin advances one car and then picks how long to wait before the next.
        // Pauses get longer near the end to simulate slowing down.
        if (m_RoundCurr > 0.0f)
        {
            m_RoundCurr -= Time.deltaTime;
            return;
        }
        //移至下一个
        m_RoundIndex++;
        if (m_RoundIndex > 11)
        {
            m_RoundIndex = 0;
        }

        SetCarHeart(m_RoundIndex);

        //当前移动次数递加
        m_CurrMoveTimes++;
        // Worked example with 30 total moves: step 1 waits 0.1 s, step 2 waits 0.05 s, and steps 3
        // to 23 wait 0.033 s. Steps 24 to 29 wait 0.0667, 0.1, 0.133, 0.167, 0.2 and 0.3 s, and
        // step 30 enters Stop. The total is at least 24, so the countdown branches never collide
        // with steps 1 and 2.
        if (m_CurrMoveTimes == 1)
        {
            //开始为正常速度
            m_RoundThreshold = SPEED_RUN_STANDARD_THRESHOLD;
        }
        else if (m_CurrMoveTimes == 2)
        {
            m_RoundThreshold = 0.05f;
        }
        else if (m_CurrMoveTimes == (m_TotalMoveTimes - 6))
        {
            //倒数 6 速度慢下来
            m_RoundThreshold = 0.0666667f;
        }
        else if (m_CurrMoveTimes == (m_TotalMoveTimes - 5))
        {
            m_RoundThreshold = SPEED_RUN_STANDARD_THRESHOLD;
        }
        else if (m_CurrMoveTimes == (m_TotalMoveTimes - 4))
        {
            m_RoundThreshold = 0.133333f;
        }
        else if (m_CurrMoveTimes == (m_TotalMoveTimes - 3))
        {
            m_RoundThreshold = 0.166667f;
        }
        else if (m_CurrMoveTimes == (m_TotalMoveTimes - 2))
        {
            m_RoundThreshold = 0.2f;
        }
        else if (m_CurrMoveTimes == (m_TotalMoveTimes - 1))
        {
            m_RoundThreshold = 0.3f;
        }
        else if (m_CurrMoveTimes == m_TotalMoveTimes)
        {
            //stop.
            ChangeStatus(EWheelStatus.Stop);
        }
        else
        {
            m_RoundThreshold = 0.033333f;
        }

        //时间赋值
        m_RoundCurr = m_RoundThreshold;

        // The tick sound plays on every step, including the last one that enters Stop.
        SWDApplication.instance.soundSetting.PlayEffectSound(m_TurnClip, 1f);
    }
   
    //闪烁刷新
    private void FlickerUpdate()
    {
        // -1 means no flicker count is loaded; the first call loads FLICK_COUNT.
        if (m_CurrFlickerTimes == -1)
        {
            m_CurrFlickerTimes = FLICK_COUNT;
        }

        // At zero, the count goes back to -1 and the wheel enters Stop, which schedules SetFlicker
        // and OnStop.
        if (m_CurrFlickerTimes == 0)
        {
            m_CurrFlickerTimes = -1;//还原
            ChangeStatus(EWheelStatus.Stop);
            return;
        }
    }

    /// <summary>
    /// 执行转动
    /// </summary>
    /// <param name="carIndex"></param>
    public void ExecuteTurn(int carIndex)
    {
        // carIndex becomes the stop position, so it must lie in 0..11 for the highlight to land on
        // it.
        ChangeStatus(EWheelStatus.Run, carIndex);
    }

    /// <summary>
    /// 重置待机状态
    /// </summary>
    public void ResetIdle()
    {
        ChangeStatus(EWheelStatus.Idle);
    }

    /// <summary>
    /// 计算总共需要移动次数
    /// </summary>
    /// <returns></returns>
    private int ComputeMoveTimes()
    {
        // Forward distance on the twelve-slot ring plus two full laps. Example: at index 11 with
        // target 3, the distance is -8 + 12 = 4, giving 28 moves, and 11 + 28 = 39 lands on 3
        // after wrapping. When the target equals the current index, the result is exactly 24.
        int times = m_TargetIndex - m_RoundIndex;
        if (times < 0)
        {
            times = times + 12;
        }
        return times + 24;
    }

    /// <summary>
    /// 设置摩天轮车厢事件
    /// </summary>
    /// <param name="index"></param>
    private void SetCarHeart(int index)
    {
        // An index past the array leaves every car unchanged. Otherwise the chosen heart fades in
        // over 0.08 s and all others fade out over 0.4 s.
        if (m_AllCars == null)
            return;
        if (index > m_AllCars.Length - 1)
        {
            return;
        }
        for (int i = 0; i < m_AllCars.Length; i++)
        {
            if (m_AllCars[i] == null)
            {
                continue;
            }
            if (i == index)
            {
                m_AllCars[i].HeartSwitch(true, 0.08f);
            }
            else
            {
                m_AllCars[i].HeartSwitch(false, 0.4f);
            }
        }
    }

    /// <summary>
    /// 个体抽奖按钮点击事件
    /// </summary>
    /// <param name="box"></param>
    private void OnClickSwitchBox(ActivityWheel_SwitchBox box)
    {
        //尚不可开始抽奖适应判断
        if (ActivityWheelSystem.instance.CheckTimeOut())
        {
            // The time limit is checked before anything else, so an expired activity shows the
            // timeout window even mid-spin.
            SWDApplication.instance.ShowConfirmWindow(ConfirmWindowType.Activity_TimeOut);
            return;
        }
        //尚不可开始抽奖适应判断
        if (m_WheelStatus != EWheelStatus.Idle)
        {
            // Only Idle accepts a draw, which also blocks clicks while the reward list or a cost
            // switch is open.
            SWDApplication.UniWarningDebug("Warning:無法抽獎狀態!" + m_WheelStatus);
            return;
        }
        //实例空值判定
        if (ActivityWheelSystem.ActivityTmp == null)
        {
            SWDApplication.UniErrorDebug("ERROR:活動樣版實例空值!");
            return;
        }

        if (box == null)
        {
            return;
        }

        if (ActivityWheelSystem.instance != null)
        {
            // Ends here when the wheel system rejects this mode.
            if (!ActivityWheelSystem.instance.IsTimesCanTurn(box.raffleMode, true))
            {
                return;
            }
        }

        // Holds the price in whichever currency applies. It stays 0 when a free single turn
        // remains. A ten-turn costs the single price times the define value with id 1601. The cost
        // check uses id -2 in the Money branch and -1 in the Diamond branch.
        int needDiamond = 0;
        switch (ActivityWheelSystem.instance.executeType)
        {
            case ENUM_ActivityWheelCostType.ENUM_ActivityWheelCostType_Money:
                switch (box.raffleMode)
                {
                    case ENUM_WheelMode.Once:
                        // Money single turns use normalFree and Diamond single turns use
                        // lottoFree; a positive count skips the cost check.
                        if (ActivityWheelSystem.instance.normalFree <= 0)//如果還有免費機會的話不檢查背包
                        {
                            //花費
                            needDiamond = ActivityWheelSystem.ActivityTmp.Money;
                            if (!SWDApplication.instance.shoppingMallSystem.CheckCostItem(-2, needDiamond))
                            {
                                return;
                            }
                        }
                        break;
                    case ENUM_WheelMode.TenTimes:
                        //花費
                        needDiamond = ActivityWheelSystem.ActivityTmp.Money;
                        needDiamond = needDiamond * SentenceManager.GetDefineValueInt(1601);
                        if (!SWDApplication.instance.shoppingMallSystem.CheckCostItem(-2, needDiamond))
                        {
                            return;
                        }
                        break;
                }
                break;
            case ENUM_ActivityWheelCostType.ENUM_ActivityWheelCostType_Diamond:
                switch (box.raffleMode)
                {
                    case ENUM_WheelMode.Once:
                        if (ActivityWheelSystem.instance.lottoFree <= 0)//如果還有免費機會的話不檢查背包
                        {
                            //花費
                            needDiamond = ActivityWheelSystem.ActivityTmp.Diamond;
                            if (!SWDApplication.instance.shoppingMallSystem.CheckCostItem(-1, needDiamond))
                            {
                                return;
                            }
                        }
                        break;
                    case ENUM_WheelMode.TenTimes:
                        //花費
                        needDiamond = ActivityWheelSystem.ActivityTmp.Diamond;
                        needDiamond = needDiamond * SentenceManager.GetDefineValueInt(1601);
                        if (!SWDApplication.instance.shoppingMallSystem.CheckCostItem(-1, needDiamond))
                        {
                            return;
                        }
                        break;
                }
                break;
        }

        // Only posts the request with its mode and cost; the spin itself starts when ExecuteTurn
        // is called.
        ActivityWheelSystem.instance.PostTurn(box.raffleMode,needDiamond);
    }

    /// <summary>
    /// 返回点击事件
    /// </summary>
    public void OnClickReturn()
    {
        //尚不可开始抽奖适应判断
        if (m_WheelStatus != EWheelStatus.Idle)
        {
            // Leaving is refused unless idle, so a running spin can't be abandoned.
            SWDApplication.UniWarningDebug("Warning:無法退出狀態!" + m_WheelStatus);
            return;
        }

        // Copies the serialized array so adding the background doesn't change m_CloseGOs itself.
        List<GameObject> closeGOs = new List<GameObject>(m_CloseGOs);
        closeGOs.Add(m_CurrBGGO);
        //关闭UI事件
        if (SWDApplication.instance.activitySystem != null)
        {
            // Fades out this screen's controls and background and fades in the entrance's objects;
            // OnUIFadeOut runs once the fade completes.
            UIFade.FadeOutFadeIn(closeGOs.ToArray(), SWDApplication.instance.activitySystem.entranceButton.DisableGOs, OnUIFadeOut, null, 0.0f, true);
        }
    }

    /// <summary>
    /// UIFade完成事件处理
    /// </summary>
    /// <param name="obj"></param>
    private void OnUIFadeOut(System.Object obj)
    {
        // Order here: notify listeners, hide the entrance, show avatars, destroy this screen, then
        // let the wheel system clean up and free memory.
        if (SWDApplication.instance.activitySystem.onMessageFinished != null)
        {
            SWDApplication.instance.activitySystem.onMessageFinished(null);
        }
        if (SWDApplication.instance.activitySystem != null)
        {
            SWDApplication.instance.activitySystem.entranceButton.penterGO.SetActive(false);
        }
        SWDApplication.instance.avatarSystem.SetAvatarActive(true);

        // Unity overloads == so a destroyed object compares equal to null. Destroy itself takes
        // effect only after the current frame, so the lines below still run.
        if (this != null)
        {
            GameObject.Destroy(gameObject);
        }
        ActivityWheelSystem.instance.OnUIFadeOutFinished();

        SWDApplication.ReleaseUnusedMemory();
    }

    /// <summary>
    /// 奖励展示完成
    /// </summary>
    /// <param name="box"></param>
    private void OnRewardFinished(Activity_RewardBox box)
    {
        // Forwards the reward box's finish to the wheel system; the box argument isn't used.
        ActivityWheelSystem.instance.OnRewardFinished();
    }

    /// <summary>
    /// 重置能量条
    /// </summary>
    /// <param name="isOverflow">Wheel value excess(超出)</param>
    public void ResetBar(bool isOverflow)
    {
        // A missing array is logged as an error; null entries are skipped.
        if (m_AllSwitchBox == null)
        {
            SWDApplication.UniErrorDebug("ERROR:按鈕實例空值");
            return;
        }
        for (int i = 0; i < m_AllSwitchBox.Length; i++)
        {
            if (m_AllSwitchBox[i] != null)
            {
                m_AllSwitchBox[i].ResetBar(isOverflow);
            }
        }
    }

    /// <summary>
    /// 设置当前活动背板图
    /// </summary>
    public void SetCorrespondAtlas()
    {
        if (ActivityWheelSystem.ActivityTmp == null)
        {
            return;
        }

        // The same BackgroundAtlas string serves as the atlas key and the sprite name. Only the
        // day sprite is updated.
        string atlaHash = ActivityWheelSystem.ActivityTmp.BackgroundAtlas;
        var atlas = ResourceManager.Instance.GetUI(atlaHash);

        if (atlas != null&&m_UISprActivityUI_Day!=null)
        {
            m_UISprActivityUI_Day.atlas = atlas;
            m_UISprActivityUI_Day.spriteName = ActivityWheelSystem.ActivityTmp.BackgroundAtlas;
        }
    }

    /// <summary>
    /// 组件操作开关
    /// </summary>
    /// <param name="sw"></param>
    private void ComponentOperaSwitch(bool sw)
    {
        // Turns every listed collider on or off; this is how Idle, Run and the reward list block
        // input.
        if (disableds == null)
            return;
        for (int i = 0; i < disableds.Length; i++)
        {
            if (disableds[i] != null)
            {
                disableds[i].enabled = sw;
            }
        }
    }

    /// <summary>
    /// 播放背景音乐
    /// </summary>
    public void PlayBGM()
    {
        if (m_BGMClip != null)
        {
            // Passes true along with the clip; what that flag does is decided inside
            // SetSoundAndPlay.
            SWDApplication.instance.soundSetting.SetSoundAndPlay(m_BGMClip, true);
        }
    }

    /// <summary>
    /// 设置当前目标车辆
    /// </summary>
    private void SetFlicker()
    {
        // Runs by Invoke after Stop. By then m_RoundIndex equals the target, because the last Run
        // step advanced onto it.
        if (m_AllCars == null)
            return;
        //防止溢位
        if (m_RoundIndex > (m_AllCars.Length - 1))
        {
            return;
        }
        //设置目标
        ActivityWheel_Car tmp = null;
        // Picks the car at m_RoundIndex, skipping null slots.
        for (int i = 0; i < m_AllCars.Length; i++)
        {
            if (m_AllCars[i] == null)
            {
                continue;
            }
            if (i == m_RoundIndex)
            {
                tmp = m_AllCars[i];
            }
        }

        if (tmp != null)
        {
            // Two flashes of 0.25 s each; the car halves that into 0.125 s fades down and up.
            tmp.Flicker(FLICK_COUNT, 0.25f);
        }
    }


    /// <summary>
    /// 查看奖励点击事件
    /// </summary>
    public void OnClickCheckReward()
    {
        // The reward list opens only from Idle.
        if (m_WheelStatus != EWheelStatus.Idle)
        {
            SWDApplication.UniWarningDebug("Warning:無法開啟獎勵列表，摩天輪不處於待機狀態!" + m_WheelStatus);
            return;
        }
        // Goes through ActivityWheelSystem rather than opening the page directly.
        ActivityWheelSystem.instance.ShowRewardList();
    }

    /// <summary>
    /// 显示奖励列表
    /// </summary>
    public void ShowRewardList()
    {
        if (m_RewardListPage == null)
        {
            return;
        }

        // Reward keeps the idle chase running in Update while disabling colliders and failing
        // every Idle check on clicks.
        ComponentOperaSwitch(false);
        m_WheelStatus = EWheelStatus.Reward;

        UIFade.FadeInFadeOut(new GameObject[] { m_RewardListPage.gameObject, m_RewardMask}, null, null, null, true);
    }

    /// <summary>
    /// 关闭奖励列表
    /// </summary>
    public void CloseRewardList()
    {
        // Closing is valid only while the list is open.
        if (m_WheelStatus != EWheelStatus.Reward)
        {
            SWDApplication.UniWarningDebug("Warning:操作失敗，未開啟獎勵列表!" + m_WheelStatus);
            return;
        }

        if (m_RewardListPage == null)
        {
            return;
        }

        ComponentOperaSwitch(true);
        // Returning to Idle lets draws, leaving and cost switching work again.
        m_WheelStatus = EWheelStatus.Idle;

        UIFade.FadeOutFadeIn(new GameObject[] { m_RewardListPage.gameObject, m_RewardMask }, null, null, null, 0.0f, true);
    }

    /// <summary>
    /// 切换花费类型点击事件
    /// </summary>
    public void OnClickChange()
    {
        // Cost switching is allowed only from Idle.
        if (m_WheelStatus != EWheelStatus.Idle)
        {
            SWDApplication.UniWarningDebug("Warning:無法切換類型，摩天輪不處於待機狀態!" + m_WheelStatus);
            return;
        }
        ActivityWheelSystem.instance.OnChangeCostType();
    }

    /// <summary>
    /// 切换花费类型
    /// </summary>
    public void ChangeCostType(ENUM_ActivityWheelCostType type)
    {
        // Change matches no case in Update, so the wheel freezes and Idle-gated clicks fail until
        // OnChangeUIFadeIn.
        m_WheelStatus = EWheelStatus.Change;

        // Fades out the controls plus the opposite background and passes type through to
        // OnChangeUIFadeOut. At the same time, it fades in the background matching the current
        // executeType.
        List<GameObject> gos = new List<GameObject>(m_CloseGOs);
        gos.Add(m_AnotherBGGO);
        UIFade.FadeOutFadeIn(gos.ToArray(), null, OnChangeUIFadeOut, type, 0.0f, true);

        UIFade.FadeInFadeOut(m_CurrBGGO, null, null, null, true);

        if (ActivityWheel_NewUIManage.Instance!=null)
        {
            // Signals the new UI that a switch has begun; OnChangeUIFadeOut sends false when it
            // ends.
            ActivityWheel_NewUIManage.Instance.ChangeCostType(true);
        }
    }

    /// <summary>
    /// 切换费用类型UI淡出
    /// </summary>
    /// <param name="obj"></param>
    private void OnChangeUIFadeOut(System.Object obj)
    {
        //刷新能量条
        ResetBar(false);
        //修改按钮耗费类型
        ChangeButtonType((ENUM_ActivityWheelCostType)(int)obj);
        //重新创建奖励列表
        if (m_RewardListPage != null)
        {
            // Rebuilds the reward list for the new type while the controls are hidden.
            m_RewardListPage.CreateRewardList((ENUM_ActivityWheelCostType)(int)obj);
        }
        //切换按钮
        ChangeButtonSwitch((ENUM_ActivityWheelCostType)(int)obj);

        List<GameObject> gos = new List<GameObject>(m_CloseGOs);

        // Fades the controls back in; OnChangeUIFadeIn then restores Idle.
        UIFade.FadeInFadeOut(gos.ToArray(), null, OnChangeUIFadeIn, null, true);

        if (ActivityWheel_NewUIManage.Instance != null)
        {
            ActivityWheel_NewUIManage.Instance.ChangeCostType(false);
        }
    }

    /// <summary>
    /// 修改按钮
    /// </summary>
    /// <param name="type"></param>
    private void ChangeButtonType(ENUM_ActivityWheelCostType type)
    {
        // A null entry ends the loop, so boxes after it keep their previous type.
        if (m_AllSwitchBox == null)
        {
            return;
        }
        for (int i = 0; i < m_AllSwitchBox.Length; i++)
        {
            if (m_AllSwitchBox[i] == null)
            {
                return;
            }

            m_AllSwitchBox[i].SetButtonType(type);
        }
    }

    /// <summary>
    /// 显示按钮
    /// </summary>
    /// <param name="type"></param>
    private void ChangeButtonSwitch(ENUM_ActivityWheelCostType type)
    {
        // Needs two entries: index 0 is shown only for Money and index 1 only for Diamond.
        if (m_ChangeButtonGOs == null || m_ChangeButtonGOs.Length < 2)
        {
            SWDApplication.UniWarningDebug("Warning:未設置切換按鈕遊戲物件參照!");
            return;
        }
        m_ChangeButtonGOs[0].SetActive(type == ENUM_ActivityWheelCostType.ENUM_ActivityWheelCostType_Money);
        m_ChangeButtonGOs[1].SetActive(type == ENUM_ActivityWheelCostType.ENUM_ActivityWheelCostType_Diamond);

        if (ActivityWheel_NewUIManage.Instance!=null)
        {
            ActivityWheel_NewUIManage.Instance.SetInfomationUI(type);
        }
    }

    /// <summary>
    /// 切换费用类型UI淡入
    /// </summary>
    /// <param name="obj"></param>
    private void OnChangeUIFadeIn(System.Object obj)
    {
        // Ends the Change state started by ChangeCostType.
        m_WheelStatus = EWheelStatus.Idle;
    }

    /// <summary>
    /// 显示奖励元件
    /// </summary>
    /// <param name="rewardGUID">Item global id </param>
    public void ShowReward(int rewardGUID, ENUM_LotteryRewardType rewardType)
    {
        // Any previous reward display is destroyed first, so only one instance lives in m_Prefab.
        GameObject prefab = null;

        if (m_Prefab != null)
        {
            GameObject.Destroy(m_Prefab);
        }
        m_Prefab = null;

        // Type 1 uses the normal template, type 2 lotto and type 3 most; any other type finds no
        // template and logs an error.
        switch (rewardType)
        {
            case ENUM_LotteryRewardType.ENUM_LotteryRewardType_1:
                prefab = rewardBoxGO_Normal;
                break;
            case ENUM_LotteryRewardType.ENUM_LotteryRewardType_2:
                prefab = rewardBoxGO_Lotto;
                break;
            case ENUM_LotteryRewardType.ENUM_LotteryRewardType_3:
                prefab = rewardBoxGO_Most;
                break;
        }

        if (prefab == null)
        {
            SWDApplication.UniErrorDebug("ERROR:未設置獎勵顯示預製物! :" + rewardType);
            return;
        }

        // The copy goes under the template's parent with the same local position and scale, then
        // is activated; the template is left as it was.
        GameObject go = Instantiate(prefab) as GameObject;
        go.transform.parent = prefab.transform.parent;
        go.transform.localPosition = prefab.transform.localPosition;
        go.transform.localScale = prefab.transform.localScale;
        go.SetActive(true);
        m_Prefab = go;

        Activity_RewardBox box = go.GetComponentInChildren<Activity_RewardBox>();
        if (box != null)
        {
            // The box's finish callback leads to ActivityWheelSystem.OnRewardFinished.
            box.onFinished = OnRewardFinished;
            box.SetReward(rewardGUID);
        }
        else
        {
            SWDApplication.UniErrorDebug("ERROR:獎勵顯示未設置Activity_RewardBox實例!");
        }

        //資產改動事件
        ActivityWheelSystem.instance.ShowValueChange();

        // Only type 3 plays the most-reward clip; types 1 and 2 play the normal clip.
        SWDApplication.instance.soundSetting.PlayEffectSound(rewardType == ENUM_LotteryRewardType.ENUM_LotteryRewardType_3 ? m_MostRewardClip : m_NormalRewardClip, 1.0f);
    }

    /// <summary>
    /// Same copy-and-activate pattern as ShowReward, using the new result template and passing the
    /// draw mode to its ActivityWheel_NewResult.
    /// </summary>
    public void ShowNewResult(ENUM_WheelMode ieType)
    {
        GameObject prefab = null;

        if (m_Prefab != null)
        {
            GameObject.Destroy(m_Prefab);
        }
        m_Prefab = null;

        prefab = m_NewResultUI;

        if (prefab == null)
        {
            SWDApplication.UniErrorDebug("ERROR:未設置獎勵顯示預製物! :" + ieType);
            return;
        }

        GameObject go = Instantiate(prefab) as GameObject;
        go.transform.parent = prefab.transform.parent;
        go.transform.localPosition = prefab.transform.localPosition;
        go.transform.localScale = prefab.transform.localScale;
        go.SetActive(true);
        m_Prefab = go;

        ActivityWheel_NewResult newResult = go.GetComponentInChildren<ActivityWheel_NewResult>();
        if (newResult != null)
        {
            newResult.Initial(ieType);
        }
        else
        {
            SWDApplication.UniErrorDebug("ERROR:獎勵顯示未設置Activity_RewardBox實例!");
        }
    }

    /// <summary>
    /// 显示奖励元件(10连抽专用)
    /// </summary>
    /// <param name="rewardGUID">Item global id </param>
    public void ShowReward(int[] rewardGUIDs,bool isMost)
    {
        // Once created, the ten-draw manager is reused: OpenUI gets false on reuse and true on
        // first creation, and no new copy is made.
        if (m_TenRewardManager != null)
        {
            m_TenRewardManager.OpenUI(rewardGUIDs, false);
            return;
        }

        GameObject prefab = null;

        prefab = m_RewardBoxGO_Ten;

        if (m_Prefab != null)
        {
            GameObject.Destroy(m_Prefab);
        }
        m_Prefab = null;

        if (prefab == null)
        {
            SWDApplication.UniErrorDebug("ERROR:未設置獎勵顯示預製物!" );
            return;
        }

        GameObject go = Instantiate(prefab) as GameObject;
        go.transform.parent = prefab.transform.parent;
        go.transform.localPosition = prefab.transform.localPosition;
        go.transform.localScale = prefab.transform.localScale;
        go.SetActive(true);
        m_Prefab = go;

        m_TenRewardManager = go.GetComponentInChildren<ActivityWheel_GetRewardManager>();
        if (m_TenRewardManager != null)
        {
            m_TenRewardManager.OpenUI(rewardGUIDs, true);
        }
        else
        {
            SWDApplication.UniErrorDebug("ERROR:獎勵顯示未設置ActivityWheel_GetRewardManager實例!");
        }

        // The most-reward clip plays only when isMost is set.
        SWDApplication.instance.soundSetting.PlayEffectSound(isMost ? m_MostRewardClip : m_NormalRewardClip, 1.0f);
    }

    /// <summary>
    /// 设置免费次数
    /// </summary>
    public void SetFreeTimes()
    {
        if (m_AllSwitchBox == null)
        {
            SWDApplication.UniErrorDebug("ERROR:按鈕實例空值");
            return;
        }

        for (int i = 0; i < m_AllSwitchBox.Length; i++)
        {
            if (m_AllSwitchBox[i] == null)
            {
                continue;
            }

            // Only single-turn boxes carry free-turn counts.
            if (m_AllSwitchBox[i].raffleMode == ENUM_WheelMode.Once)
            {
                m_AllSwitchBox[i].SetFreeTimes();
            }
        }
    }

    /// <summary>
    /// 耗费值运转开关
    /// </summary>
    /// <param name="sw"></param>
    public void SpendValueSwitch(bool sw)
    {
        // Passes the on/off flag to every assigned spend-value display.
        if (m_SpendValues == null || m_SpendValues.Length == 0)
        {
            return;
        }

        for (int i = 0; i < m_SpendValues.Length; i++)
        {
            if (m_SpendValues[i] != null)
            {
                m_SpendValues[i].RuningSwitch(sw);
            }
        }
    }

    /// <summary>
    /// 减少值
    /// </summary>
    /// <param name="type"></param>
    /// <param name="value"></param>
    public void MinusValue(ENUM_ActivityWheelCostType type,int value)
    {
        // Index 0 shows Money and index 1 shows Diamond; fewer than two entries does nothing.
        if (m_SpendValues == null || m_SpendValues.Length < 2)
        {
            return;
        }
        switch (type)
        {
            case ENUM_ActivityWheelCostType.ENUM_ActivityWheelCostType_Money:
                m_SpendValues[0].Minus(value);
                break;
            case ENUM_ActivityWheelCostType.ENUM_ActivityWheelCostType_Diamond:
                m_SpendValues[1].Minus(value);
                break;
        }
    }
}
