/*
 * Controls one suit card in a carousel. SetPositioning places the card at a layout slot from
 * suitSystem. SetTargetPositioning followed by MoveCard animates position, scale and panel alpha
 * to another slot over 0.5 s along m_MoveCurve, after which the target becomes the current slot.
 * ExpandSwitch_Infor and ExpandSwitch_Total record the card's sizes and positions, then animate
 * for one second to or from the expanded layout, and call suitSystem.OnFinishedOpera on the last
 * frame. HideSwitch fades the panel out or back to the slot alpha. Update runs the move, both
 * expands and the fade every frame. A missing reference in the move or either expand block returns
 * early and skips the blocks after it for that frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class Suit_SuitManager : MonoBehaviour
{
    #region 欄位
    private float m_BeforeExpandWidthForBG;
    private float m_BeforeExpandHeightForBG;
    private Vector3 m_BeforeExpandPositionForAvatar;
    private Vector3 m_BeforeExpandPositionForCardBG;

    [SerializeField]
    private AnimationCurve m_MoveCurve;
    [SerializeField]
    private UITexture   m_UITexAvatar;
    [SerializeField]
    private UISprite    m_UISprBG;
    [SerializeField]
    private UISprite    m_UISprBG_Tip;
    [SerializeField]
    private UIPanel     m_UIPanel;

    [SerializeField]
    private Transform   m_AvatarTrans;
    [SerializeField]
    private Friend_SetFriendFace    m_Face;

    [SerializeField]
    private UISprite m_UISprAvatar;

    [Range(0f, 1f)]
    [SerializeField]
    private float m_WidthFactor = 0.975f;
    /// <summary>
    /// The screen width scaled to a 640-pixel-high reference and then multiplied by m_WidthFactor.
    /// Example: at 1280×720 with 0.975, 1280 × 0.975 × 640 / 720 ≈ 1109.3. It is read again every
    /// frame, so the value follows resolution changes.
    /// </summary>
    private float m_AfterExpandWidthForBG { 
        get { return (float)Screen.width * m_WidthFactor * (640f / Screen.height); } 
    }
    private float m_AfterExpandHeightForBG = 400f;
    private Vector3 m_AfterExpandPositionForAvatar = new Vector3(183f, 43f, 0f);
    private Vector3 m_AfterExpandPositionForCardBG = new Vector3(0f, -29f, 0f);

    public int index { get; private set; }
    /// <summary>
    /// 精靈套裝姿勢表格
    /// </summary>
    public S_Suit_Tmp suitTmp { get; private set; }

    private SuitAvatarInformation m_CurrSuitInfor;
    private SuitAvatarInformation m_TargetSuitInfor;
    private Transform m_CardTrans;
    //
    private Suit_GroupManager m_Group;

    //Move
    private bool m_Moving;
    private float m_MoveLerp;

    //
    private bool m_IsCollected;

    //Expand
    private bool m_Expanding_Infor;
    private bool m_Expanding_Total;
    /// <summary>
    /// false is the collapsed (before) layout and true is the expanded (after) layout. It sets the
    /// direction of both expand animations.
    /// </summary>
    private bool m_ExpandSwitch; //Before or After

    /// <summary>
    /// Both expand animations share this value, and each ExpandSwitch call resets it to 0.
    /// </summary>
    private float m_ExpandLerp;

    private GameObject m_TipGO {
        get {
            if (m_UISprBG_Tip != null)
                return m_UISprBG_Tip.gameObject;

            return null;
        }
    }

    //
    private float m_HideCurrAlpha;
    private float m_HideTargetAlpha;
    #endregion 欄位

    void Awake()
    {
        m_CardTrans = transform;
    }

    /// <summary>
    /// Falls back to a default SuitAvatarInformation when suitSystem has no data for the slot. This
    /// also makes the move and HideSwitch code run with defaults instead of null.
    /// </summary>
    public void SetPositioning(SuitSystem.EPositioning posing)
    {
        m_CurrSuitInfor = SWDApplication.instance.suitSystem.GetPosioioningInfor(posing);
        if (m_CurrSuitInfor == null)
            m_CurrSuitInfor = new SuitAvatarInformation();

        m_CardTrans.localScale      = m_CurrSuitInfor.scale;
        m_CardTrans.localPosition   = m_CurrSuitInfor.position;

        SetAlpha(m_CurrSuitInfor.alpha);
    }
    /// <summary>
    /// Only records the destination. Nothing moves until MoveCard sets m_Moving.
    /// </summary>
    public void SetTargetPositioning(SuitSystem.EPositioning posing)
    {
        m_TargetSuitInfor = SWDApplication.instance.suitSystem.GetPosioioningInfor(posing);
        if (m_TargetSuitInfor == null)
            m_TargetSuitInfor = new SuitAvatarInformation();
    }

    public void SetTexture(Texture2D tex)
    {
        if (m_UITexAvatar != null)
            m_UITexAvatar.mainTexture = tex;
    }

    private void SetAlpha(float alpha)
    {
        if (m_UIPanel != null)
            m_UIPanel.alpha = alpha;
    }

    /// <summary>
    /// Clicks on cards other than the group's focus card, or on a card with no group set, do
    /// nothing.
    /// </summary>
    private void OnClick()
    {
        //判斷是否為焦點卡片, 是的話則以詳細檢視來展開
        if (m_Group != null && index == m_Group.focusIndex)
            SWDApplication.instance.suitSystem.OnExpand_Infor(this);
    }

    /// <summary>
    /// Uses the per-event drag delta. A step over 20 px to the right calls OnDragCard(false), and a
    /// step over 20 px to the left calls OnDragCard(true). Smaller steps are ignored.
    /// </summary>
    private void OnDrag(Vector2 delta)
    {
        if (delta.x > 20f)
            SWDApplication.instance.suitSystem.OnDragCard(false);

        if (delta.x < -20f)
            SWDApplication.instance.suitSystem.OnDragCard(true);
    }

    #region 移動
    public void MoveCard()
    {
        m_Moving = true;
    }
    #endregion 移動

    private void Update()
    {
        //Move
        if (m_Moving)
        {
            // Returning here skips the expand and hide blocks for this frame, not just the move.
            if (m_CurrSuitInfor == null || m_TargetSuitInfor == null)
            {
                m_Moving = false;
                return;
            }

            // A rate of 2 per second makes the move last 0.5 s.
            m_MoveLerp += Time.deltaTime * 2f;

            if (m_MoveLerp > 1f)
            {
                m_MoveLerp = 1f;
                m_Moving = false;
            }

            m_CardTrans.localPosition = Vector3.Lerp(m_CurrSuitInfor.position, m_TargetSuitInfor.position, m_MoveCurve.Evaluate(m_MoveLerp));
            m_CardTrans.localScale = Vector3.Lerp(m_CurrSuitInfor.scale, m_TargetSuitInfor.scale, m_MoveCurve.Evaluate(m_MoveLerp));
            SetAlpha(Mathf.Lerp(m_CurrSuitInfor.alpha, m_TargetSuitInfor.alpha, m_MoveCurve.Evaluate(m_MoveLerp)));

            // On the final frame the lerp is reset and the target becomes the current slot, so the
            // next MoveCard starts from the spot reached here.
            if (!m_Moving)
            {
                m_MoveLerp = 0f;
                m_CurrSuitInfor = m_TargetSuitInfor;
            }
        }
        //Expand - Infor
        if (m_Expanding_Infor)
        {
            // The card background and the avatar transform are both required. Without them the
            // animation stops at once and OnFinishedOpera is not called.
            if (m_AvatarTrans == null || m_UISprBG == null)
            {
                m_Expanding_Infor = false;
                return;
            }

            // A rate of 1 per second makes the expand last one second.
            m_ExpandLerp += Time.deltaTime;

            if (m_ExpandLerp > 1f)
            {
                m_ExpandLerp = 1f;
                m_Expanding_Infor = false;
            }

            const bool BEFORE = false;
            const bool AFTER = true;

            //From Before To After
            if (m_ExpandSwitch == BEFORE)
            {
                // When collapsing, the width goes from the expanded width back to the recorded
                // one. Example: with a recorded width of 300 and an expanded width of 1109.3, a
                // curve value of 0.5 gives (int)704.7 = 704.
                m_UISprBG.width = (int)Mathf.Lerp(m_AfterExpandWidthForBG, m_BeforeExpandWidthForBG, m_MoveCurve.Evaluate(m_ExpandLerp));
                if (m_UISprBG_Tip != null)
                    m_UISprBG_Tip.width = (int)Mathf.Lerp(m_AfterExpandWidthForBG, m_BeforeExpandWidthForBG, m_MoveCurve.Evaluate(m_ExpandLerp));

                m_AvatarTrans.localPosition = Vector3.Lerp(m_AfterExpandPositionForAvatar, m_BeforeExpandPositionForAvatar, m_MoveCurve.Evaluate(m_ExpandLerp));
            }                
            else if (m_ExpandSwitch == AFTER)
            {
                m_UISprBG.width = (int)Mathf.Lerp(m_BeforeExpandWidthForBG, m_AfterExpandWidthForBG, m_MoveCurve.Evaluate(m_ExpandLerp));
                if (m_UISprBG_Tip != null)
                    m_UISprBG_Tip.width = (int)Mathf.Lerp(m_BeforeExpandWidthForBG, m_AfterExpandWidthForBG, m_MoveCurve.Evaluate(m_ExpandLerp));

                m_AvatarTrans.localPosition = Vector3.Lerp(m_BeforeExpandPositionForAvatar, m_AfterExpandPositionForAvatar, m_MoveCurve.Evaluate(m_ExpandLerp));
            }

            // m_Expanding_Infor turns false only on the frame that reaches 1, so suitSystem is
            // told exactly once per finished animation.
            if (m_Expanding_Infor == false)
                SWDApplication.instance.suitSystem.OnFinishedOpera();
        }
        //Expand - Total
        if (m_Expanding_Total)
        {
            if (m_AvatarTrans == null || m_UISprBG == null)
            {
                m_Expanding_Total = false;
                return;
            }

            m_ExpandLerp += Time.deltaTime;

            if (m_ExpandLerp > 1f)
            {
                m_ExpandLerp = 1f;
                m_Expanding_Total = false;
            }

            const bool BEFORE = false;
            const bool AFTER = true;

            //From Before To After
            if (m_ExpandSwitch == BEFORE)
            {
                m_UISprBG.width = (int)Mathf.Lerp(m_AfterExpandWidthForBG, m_BeforeExpandWidthForBG, m_MoveCurve.Evaluate(m_ExpandLerp));
                m_UISprBG.height = (int)Mathf.Lerp(m_AfterExpandHeightForBG, m_BeforeExpandHeightForBG, m_MoveCurve.Evaluate(m_ExpandLerp));

                // The Total expand moves the whole background and resizes its height. The Infor
                // expand moves only the avatar and changes width.
                m_UISprBG.transform.localPosition = Vector3.Lerp(m_AfterExpandPositionForCardBG, m_BeforeExpandPositionForCardBG, m_MoveCurve.Evaluate(m_ExpandLerp));

                // The avatar fades in when collapsing and out when expanding. It follows
                // m_ExpandLerp linearly rather than the curve.
                SetAvatarAlpha(Mathf.Lerp(0f, 1f, m_ExpandLerp));
            }
            else if (m_ExpandSwitch == AFTER)
            {
                m_UISprBG.width = (int)Mathf.Lerp(m_BeforeExpandWidthForBG, m_AfterExpandWidthForBG, m_MoveCurve.Evaluate(m_ExpandLerp));
                m_UISprBG.height = (int)Mathf.Lerp(m_BeforeExpandHeightForBG, m_AfterExpandHeightForBG, m_MoveCurve.Evaluate(m_ExpandLerp));

                m_UISprBG.transform.localPosition = Vector3.Lerp(m_BeforeExpandPositionForCardBG, m_AfterExpandPositionForCardBG, m_MoveCurve.Evaluate(m_ExpandLerp));

                SetAvatarAlpha(Mathf.Lerp(1f, 0f, m_ExpandLerp));
            }

            if (m_Expanding_Total == false)
                SWDApplication.instance.suitSystem.OnFinishedOpera();
        }

        //Hide
        if (!Mathf.Approximately(m_HideCurrAlpha, m_HideTargetAlpha))
        {
            //Current is smaller than target
            if (m_HideCurrAlpha < m_HideTargetAlpha)
            {
                m_HideCurrAlpha += Time.deltaTime;

                if (m_HideCurrAlpha >= m_HideTargetAlpha)
                    m_HideCurrAlpha = m_HideTargetAlpha;

                SetAlpha(m_HideCurrAlpha);
            }
            //Current is larger than target
            else
            {
                m_HideCurrAlpha -= Time.deltaTime;

                if (m_HideCurrAlpha <= m_HideTargetAlpha)
                    m_HideCurrAlpha = m_HideTargetAlpha;

                SetAlpha(m_HideCurrAlpha);
            }
        }
    }

    /// <summary>
    /// 設定卡片資訊
    /// </summary>
    public void SetData(int index, Suit_GroupManager group, S_Suit_Tmp suitTmp)
    {
        // The card's carousel index, compared with the group's focusIndex in OnClick.
        this.index = index;
        m_Group = group;
        this.suitTmp = suitTmp;

        // Records the collected state when the data is set. CheckChangeColor later recolours the
        // card only on a change from uncollected to collected.
        m_IsCollected = SWDApplication.instance.suitSystem.CheckCollected(suitTmp);

        CheckTip();
    }
    /// <summary>
    /// 檢查TIP錯誤
    /// </summary>
    public void CheckTip()
    {
        // The tip object is active exactly when suitSystem.CheckInactive reports the suit.
        if (m_TipGO != null)
            m_TipGO.SetActive(SWDApplication.instance.suitSystem.CheckInactive(suitTmp));

        CheckChangeColor();
    }

    /// <summary>
    /// Once m_IsCollected is true this returns at once, so a card never goes back to grey through
    /// this path. The first time a check finds the suit collected, the avatar is set to white.
    /// </summary>
    private void CheckChangeColor()
    {
        if (m_IsCollected)
            return;

        bool new_IsCollected = SWDApplication.instance.suitSystem.CheckCollected(suitTmp);

        if (new_IsCollected)
        {
            ChangeColor();
            m_IsCollected = true;
        }
    }
    private void ChangeColor()
    {
        GrayscaleSwitch(false);
    }

    /// <summary>
    /// 展開/縮回 詳細資訊的顯示
    /// </summary>
    /// <param name="sw">true->展開, false->回歸</param>
    public void ExpandSwitch_Infor(bool sw)
    {
        //紀錄初始值
        if (sw)
        {
            // Values are recorded only when expanding. A collapse animates back to those recorded
            // values, so with no earlier expand it targets the default zero width and position.
            m_BeforeExpandWidthForBG = m_UISprBG.width;
            m_BeforeExpandPositionForAvatar = m_AvatarTrans.localPosition;
        }
        //

        m_ExpandLerp = 0f;
        m_ExpandSwitch = sw;
        m_Expanding_Infor = true;
    }

    /// <summary>
    /// 展開/縮回 詳細資訊的顯示
    /// </summary>
    /// <param name="sw">true->展開, false->回歸</param>
    public void ExpandSwitch_Total(bool sw)
    {
        // The tip stays hidden while the card is fully expanded. On collapse it is restored
        // through CheckTip, which also runs the collected-colour check.
        if (m_TipGO != null)
        {
            //展開
            if (sw)
                m_TipGO.SetActive(false);
            //回歸
            else
                CheckTip();
        }

        //紀錄初始值
        if (sw)
        {
            m_BeforeExpandWidthForBG = m_UISprBG.width;
            m_BeforeExpandHeightForBG = m_UISprBG.height;
            m_BeforeExpandPositionForCardBG = m_UISprBG.transform.localPosition;
        }
        //

        m_ExpandLerp = 0f;
        m_ExpandSwitch = sw;
        m_Expanding_Total = true;
    }

    #region 遮蔽
    /// <summary>
    /// 遮蔽開關
    /// </summary>
    public void HideSwitch(bool sw)
    {
        const bool ON = true;
        const bool OFF = false;

        if (sw == OFF)
        {
            // Switching off fades back to the current slot alpha from wherever the fade stands.
            // Switching on starts from the slot alpha and goes to 0. Both need m_CurrSuitInfor,
            // which SetPositioning provides.
            m_HideTargetAlpha = m_CurrSuitInfor.alpha;
        }
        else if (sw == ON)
        {
            m_HideCurrAlpha = m_CurrSuitInfor.alpha;
            m_HideTargetAlpha = 0f;
        }
    }
    #endregion 遮蔽

    /// <summary>
    /// 鎖定設定
    /// </summary>
    public void SetShader()
    {
        // Swaps the avatar texture to the shader named "Unlit/Transparent Colored GreyScale".
        // Shader.Find returns null when no shader with that name is included in the build.
        if (m_UITexAvatar != null)
            m_UITexAvatar.shader = Shader.Find("Unlit/Transparent Colored GreyScale");
    }

    /// <summary>
    /// 色調變更
    /// </summary>
    public void GrayscaleSwitch(bool sw)
    {
        //Sprite 顏色變更
        UISprite[] uiSprs = m_AvatarTrans.GetComponentsInChildren<UISprite>();
        for (int i = 0; i < uiSprs.Length; i++)
            uiSprs[i].color = sw ? Color.black : Color.white;

        //Texture 顏色變更
        UITexture[] uiTexs = m_AvatarTrans.GetComponentsInChildren<UITexture>();
        for (int i = 0; i < uiTexs.Length; i++)
            uiTexs[i].color = sw ? Color.black : Color.white;
    }

    /// <summary>
    /// 透明度變更
    /// </summary>
    private void SetAvatarAlpha(float alpha)
    {
        //Sprite 顏色變更
        UISprite[] uiSprs = m_AvatarTrans.GetComponentsInChildren<UISprite>();
        for (int i = 0; i < uiSprs.Length; i++)
            uiSprs[i].alpha = alpha;

        //Texture 顏色變更
        UITexture[] uiTexs = m_AvatarTrans.GetComponentsInChildren<UITexture>();
        for (int i = 0; i < uiTexs.Length; i++)
            uiTexs[i].alpha = alpha;
    }

    #region 設定外觀
    /// <summary>
    /// 設定頭像
    /// </summary>
    public void SetFace()
    {
        if (m_Face == null)
            return;

        // Salon data is read by fixed index: 0 hair, 4 head, 1 eyes, 3 blush, 2 mouth. The list
        // must hold at least five entries.
        List<int> m_iSalonpart = SWDApplication.instance.roleSystem.m_PlayerRoleData.sSalonData;

        m_Face.SetHairPartTexture(m_iSalonpart[0], SWDApplication.instance.roleSystem.m_PlayerRoleData.sRoleBaseData.iHairColor);
        m_Face.SetHeadPartTexture(m_iSalonpart[4]);
        m_Face.SetEyesPartTexture(m_iSalonpart[1]);
        m_Face.SetBlushPartTexture(m_iSalonpart[3]);
        m_Face.SetMouthPartTexture(m_iSalonpart[2]);
    }
    public void SetExterior(UIAtlas uiAt, string sprName)
    {
        // Replaces the avatar sprite's atlas first and then its sprite name, so the name is looked
        // up in the new atlas.
        if (m_UISprAvatar != null)
        {
            m_UISprAvatar.atlas = uiAt;
            m_UISprAvatar.spriteName = sprName;
        }
    }
    #endregion 
}
