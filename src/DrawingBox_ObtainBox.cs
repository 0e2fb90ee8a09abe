/*
 * One reward slot of the draw result screen. It is filled either from an item template with a
 * count, or from a drawing-box award entry that may be an item or a clothing piece. A coroutine
 * then reveals it by growing the background through three sprites and switching on the icon,
 * labels and markers. The filling calls set flags (m_IsNull, m_Hide, m_Alternate, m_IsMost) that
 * the reveal reads later, so data must be set before Play. Clicks and the end of the reveal report
 * the slot's index through the handler delegates.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 抽卡_獲取介面_抽卡盒(結果箱)
/// </summary>
public class DrawingBox_ObtainBox : MonoBehaviour
{
    /// <summary>
    /// 點擊處理
    /// </summary>
    /// <param name="index"></param>
    public delegate void OnClickHandler(int index);

    /// <summary>
    /// 點擊
    /// </summary>
    public OnClickHandler m_OnClick;

    /// <summary>
    /// 上升動畫時間
    /// </summary>
    [SerializeField]
    private float m_BGChangeTime = 0.35f;  

    /// <summary>
    /// 背景圖
    /// </summary>
    [SerializeField]
    private UISprite m_UISprBG;

    /// <summary>
    /// ICON
    /// </summary>
    [SerializeField]
    private UISprite m_UISprICON;

    /// <summary>
    /// 物品數量
    /// </summary>
    [SerializeField]
    private UILabel m_UILabCount;

    /// <summary>
    /// 名稱
    /// </summary>
    [SerializeField]
    private UILabel m_UILabName;

    /// <summary>
    /// 已獲得
    /// </summary>
    [SerializeField]
    private GameObject m_AlreadyGO;

    /// <summary>
    /// 最終用遊戲物件
    /// </summary>
    [SerializeField]
    private GameObject[] m_FinalGOs;

    /// <summary>
    /// 從下往上的三張sprite，請依序準備好
    /// </summary>
    [SerializeField]
    private string[] m_SpriteNames;

    /// <summary>
    /// DrawingBoxDataDB.GUID
    /// </summary>
    private int DrawingBoxDataGUID_1;

    /// <summary>
    /// 分配物品
    /// </summary>
    private bool m_Alternate;

    /// <summary>
    /// 是否隱藏名稱
    /// </summary>
    private bool m_Hide = false;

    /// <summary>
    /// 是否為空格子
    /// </summary>
    private bool m_IsNull = false;

    /// <summary>
    /// 當動畫播完觸發用
    /// </summary>
    private OnClickHandler m_OnPlayFinished;

    /// <summary>
    /// 客戶端再播動畫結束觸發用
    /// </summary>
    private OnClickHandler m_OnRePlayFinished;

    /// <summary>
    /// 是否為最罕見物品
    /// </summary>
    private bool m_IsMost = false;

    /// <summary>
    /// 閃光
    /// </summary>
    [SerializeField]
    private GameObject m_LightGO;

    /// <summary>
    /// 索引
    /// </summary>
    public int index { get; private set; }

    private void OnClick()
    {
        // Reports this slot's index to the handler stored by the drawing-box SetData; with no
        // handler the click does nothing.
        if (m_OnClick != null)
            m_OnClick(this.index);
    }

    /// <summary>
    /// 設置BG
    /// </summary>
    /// <param name="sprName"></param>
    private void SetBG(string sprName)
    {
        if (m_UISprBG != null)
        {
            m_UISprBG.spriteName = sprName;
        }
    }

    /// <summary>
    /// 設置Icon
    /// </summary>
    /// <param name="atlas"></param>
    /// <param name="sprName"></param>
    private void SetICON(UIAtlas atlas, string sprName)
    {
        if (m_UISprICON == null)
            return;
        m_UISprICON.atlas = atlas;
        m_UISprICON.spriteName = sprName;
    }

    /// <summary>
    /// 設置數量
    /// </summary>
    /// <param name="count"></param>
    private void SetCount(int count)
    {
        if (m_UILabCount == null)
            return;
        // Zero or negative counts blank the label, so clothes rewards (passed 0) show no number,
        // while a count of 3 shows "3".
        if (count > 0)
            m_UILabCount.text = count.ToString();
        else
            m_UILabCount.text = string.Empty;
    }

    /// <summary>
    /// 設置文字
    /// </summary>
    /// <param name="name"></param>
    private void SetItemName(string name)
    {
        if (m_UILabName)
            m_UILabName.text = name;
    }

    /// <summary>
    /// 開啓最終動畫
    /// </summary>
    /// <param name="sw"></param>
    private void FinalGOSwitch(bool sw)
    {
        if (m_FinalGOs == null)
            return;
        // Null entries are skipped, so a partly filled array still toggles the rest.
        for (int i = 0; i < m_FinalGOs.Length; i++)
        {
            if (m_FinalGOs[i] != null)
            {
                m_FinalGOs[i].SetActive(sw);
            }
        }
    }

    /// <summary>
    /// 顯示物件設置
    /// </summary>
    /// <param name="sw"></param>
    private void InforSwitch(bool sw, bool hide, bool rePlay = false)
    {
        // Icon and count always follow sw.
        if (m_UISprICON != null)
            m_UISprICON.gameObject.SetActive(sw);
        if (m_UILabCount != null)
            m_UILabCount.gameObject.SetActive(sw);
        // The name follows sw only when hide is false, so a hidden slot's name label keeps
        // whatever state it had.
        if (hide == false)
        {
            if (m_UILabName != null)
                m_UILabName.gameObject.SetActive(sw);
        }
        // The already-obtained marker follows sw only for slots flagged as alternate awards.
        if (m_Alternate)
        {
            if (m_AlreadyGO != null)
                m_AlreadyGO.SetActive(sw);
        }

        // rePlay forces the marker off after the step above, even for an alternate slot.
        if (rePlay)
        {
            if (m_AlreadyGO != null)
                m_AlreadyGO.SetActive(false);
        }

        // The light follows sw only for an entry whose FirstAward is 1.
        if (m_IsMost)
        {
            if (m_LightGO != null)
                m_LightGO.SetActive(sw);
        }
    }

    /// <summary>
    /// 設置索引
    /// </summary>
    /// <param name="index"></param>
    public void SetIndex(int index)
    {
        this.index = index;
    }

    /// <summary>
    /// 設置數據（柙籠抽卡箱,預告型的使用這裡）
    /// </summary>
    /// <param name="GUID">道具樣版編號</param>
    /// <param name="count">數量</param>
    public void SetData(int GUID, int count)
    {
        // Clears m_Hide so the name is shown in Play; the alternate flag and click handler are
        // left as they were.
        m_Hide = false;
        SetUI(GUID, count);
    }

    /// <summary>
    /// 設置畫面（柙籠抽卡箱,預告型的使用這裡）
    /// </summary>
    /// <param name="GUID"></param>
    /// <param name="count"></param>
    private void SetUI(int GUID, int count)
    {
        // Here GUID is an item template number, not a drawing-box entry.
        S_Item_Tmp itemTmp = GameDataDB.ItemDB.GetData( GUID);
        if (itemTmp == null)
        {
            SWDApplication.UniWarningDebug("Warning:設置圖標失敗，找不到道具樣版! 樣版編號:" +  GUID);
            // Marks the slot empty, so Play still grows the background but skips the final objects
            // and info; the old icon and labels are not cleared.
            m_IsNull = true;
            return;
        }

        // Reset so a box refilled with a valid item after a failed lookup reveals normally.
        m_IsNull = false;

        SetICON(ResourceManager.Instance.GetUI(itemTmp.IconAtlas), itemTmp.IconSprite);
        SetCount(count);
        SetItemName(itemTmp.Name);
    }

    /// <summary>
    /// 會抽的獎勵
    /// </summary>
    /// <param name="GUID_1"></param>
    /// <param name="isAlternate"></param>
    /// <param name="hide"></param>
    /// <param name="onClick"></param>
    public void SetData(int GUID_1, bool isAlternate, bool hide, OnClickHandler onClick)
    {
        // Handler and flags are stored before the lookup, so they apply even when the entry is
        // missing; in that case the icon and labels keep their earlier content.
        m_OnClick = onClick;
        DrawingBoxDataGUID_1 = GUID_1;
        m_Alternate = isAlternate;
        m_Hide = hide;
        SetUI(GameDataDB.DrawingBoxDataDB.GetData(DrawingBoxDataGUID_1));
    }

    /// <summary>
    /// 會抽的獎勵
    /// </summary>
    /// <param name="drawingBoxDataTmp"></param>
    private void SetUI(S_DrawingBoxData_Tmp drawingBoxDataTmp)
    {
        if (drawingBoxDataTmp == null)
            return;

        // Read by InforSwitch to decide whether the light effect is shown.
        m_IsMost = drawingBoxDataTmp.FirstAward == 1;

        // Award types other than item and clothes fall through the switch and change nothing.
        switch (drawingBoxDataTmp.AwardType)
        {
            case ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Item:
                S_Item_Tmp itemTmp = GameDataDB.ItemDB.GetData(drawingBoxDataTmp.AwardGUID);
                if (itemTmp == null)
                {
                    SWDApplication.UniWarningDebug("Warning:設置圖標失敗，找不到道具樣版! 樣版編號:" + drawingBoxDataTmp.AwardGUID);
                    return;
                }

                SetICON(ResourceManager.Instance.GetUI(itemTmp.IconAtlas), itemTmp.IconSprite);
                SetCount(drawingBoxDataTmp.AwardCount);
                SetItemName(itemTmp.Name);
                break;
            case ENUM_DrawingBoxDataAwardType.ENUM_DrawingBoxDataAwardType_Clothes:
                S_Clothes_Tmp clothesTmp = GameDataDB.ClothesDB.GetData(drawingBoxDataTmp.AwardGUID);
                if (clothesTmp == null)
                {
                    SWDApplication.UniWarningDebug("Warning:設置圖標失敗，找不到服飾樣版! 樣版編號:" + drawingBoxDataTmp.AwardGUID);
                    return;
                }

                S_GirlClothesType_Tmp girlClothesTypeTmp =  GameDataDB.GirlClothesTypeDB.GetData(clothesTmp.GetGirlClothesTypeGUID() );
                if (girlClothesTypeTmp == null)
                {
                    SWDApplication.UniWarningDebug("Warning:設置圖標失敗，找不到服飾部位樣版! 樣版編號:" + clothesTmp.GetGirlClothesTypeGUID());
                    return;
                }

                // A clothes icon name is the template's icon path with the body-part icon name
                // appended; the count of 0 blanks the number.
                SetICON(ResourceManager.Instance.GetUI(clothesTmp.IconAtlas), clothesTmp.IconPath + girlClothesTypeTmp.PositionIconName);
                SetCount(0);
                SetItemName(clothesTmp.Name);
                break;
        }
    }

    /// <summary>
    /// 運行動畫
    /// </summary>
    public void Play(OnClickHandler onFinished)
    {
        m_OnPlayFinished = onFinished;
        // The coroutine runs on SWDApplication.instance rather than on this box, so its lifetime
        // follows that object and not this slot.
        SWDApplication.instance.StartCoroutine(Play());
    }

    /// <summary>
    /// 運行動畫
    /// </summary>
    /// <returns></returns>
    private IEnumerator Play()
    {
        // Without a background sprite the reveal ends at once and m_OnPlayFinished is never
        // called.
        if (m_UISprBG == null)
            yield break;

        // The background grows from 120 to 168 pixels in each of the two phases.
        int init = 120;
        int dest = 168;

        // 背景變大效果
        SetBG(m_SpriteNames[0]);
        m_UISprBG.width = init;
        m_UISprBG.height = init;
        SetBG(m_SpriteNames[1]);

        float t = 0f;

        while (t < 1f)
        {
            // t reaches 1 after m_BGChangeTime seconds. With 0.35 s at 60 fps, each frame adds
            // about 0.048, so a phase takes about 21 frames. Mathf.Lerp clamps t, so the last
            // frame lands exactly on 168.
            t += Time.deltaTime / m_BGChangeTime;
            m_UISprBG.width = (int)Mathf.Lerp(init, dest, t);
            m_UISprBG.height = (int)Mathf.Lerp(init, dest, t);
            yield return 0;
        }

        // The third sprite swaps in and the size restarts from 120, so the box snaps back and
        // grows a second time.
        SetBG(m_SpriteNames[2]);

        t = 0;
        while (t < 1f)
        {
            t += Time.deltaTime / m_BGChangeTime;
            m_UISprBG.width = (int)Mathf.Lerp(init, dest, t);
            m_UISprBG.height = (int)Mathf.Lerp(init, dest, t);
            yield return 0;
        }

        // 是空格子,不用設資料
        if (m_IsNull == false)
        {
            // Final objects and info are shown only for slots whose template was found.
            FinalGOSwitch(true);
        }

        if (m_IsNull == false)
        {
            // 顯示物件
            bool rePlay = false;
            // With rePlay false, the already-obtained marker stays on for alternate slots.
            InforSwitch(true, m_Hide, rePlay);
        }


        // Holds the revealed slot for 1.75 times the phase time (0.6125 s at the default) before
        // telling the owner, which paces the next step.
        yield return new WaitForSeconds(m_BGChangeTime * 1.75f);

        // 通知可以運行下一個動畫
        if (m_OnPlayFinished != null)
            m_OnPlayFinished(this.index);
    }
}
