/*
 * Controls the date interface panels: it swaps between the settings view and the scene view, opens
 * the result window, and switches to gift selection. OpenGiftSelectUI only raises a flag. Update
 * waits until the target, map and gift lists report InitialDone, then shows the date info and the
 * gift list once. CloseLoveDateUI removes the UI, and when the date is in the present state with
 * no gift chosen, it sends Present(-1).
 */
using UnityEngine;

public class LoveDate_Manager : MonoBehaviour
{
    //約會設定母體
    public GameObject DateSetting = null;
    //場景設定母體
    public GameObject DateScene = null;

    //目標選擇母體
    public LoveDate_ListSetup targetItemList = null;
    //地圖選擇母體
    public LoveDate_ListSetup mapList = null;
    //禮物選擇母體
    public LoveDate_ListSetup giftList = null;

    //目標資訊
    public LoveDate_TargetInfo targetInfo = null;

    //防切面
    public GameObject foreCollider = null;
    //圖書小遊戲
    public LoveDate_LoveGameSetting loveGame = null;

    //回覆視窗
    public LoveDate_ConfirmWindow confirmWindow = null;

    //選擇地點提示
    public GameObject selectMapString = null;
    //選擇禮物提示
    public GameObject selectGiftString = null;

    void Start()
    {
        // hide all portraits and chat view
        SWDApplication.instance.dialogueSystem.m_dialogueManager.HideAllPortraitAndChatView();
    }

    /// <summary>
    /// Set by OpenGiftSelectUI and cleared once the gift view is shown. The switch is deferred
    /// because the three lists may still be initialising when the request arrives.
    /// </summary>
    bool openGiftUpdate;
    void Update()
    {
        // All three lists must have finished initialising, or hiding them and showing the gift
        // list could happen before their contents exist.
        if (openGiftUpdate && targetItemList.InitialDone && mapList.InitialDone && giftList.InitialDone)
        {
            targetInfo.ShowDateInfo();
            targetInfo.SetTargetInfo(SWDApplication.instance.loveDateSystem.m_DateData.iHeroID);

            targetItemList.gameObject.SetActive(false);
            mapList.gameObject.SetActive(false);
            foreCollider.SetActive(false);
            selectMapString.SetActive(false);
            giftList.gameObject.SetActive(true);
            selectGiftString.SetActive(true);

            // The flag is cleared so the panel switch runs only once for each OpenGiftSelectUI
            // call.
            openGiftUpdate = false;
        }
    }

    /// <summary>
    /// 開啟約會設定視窗
    /// </summary>
    public void OpenDateSettingWindows()
    {
        DateSetting.SetActive(true);
        DateScene.SetActive(false);
    }

    /// <summary>
    /// 開啟約會場景視窗
    /// </summary>
    public void OpenDateGameWindows()
    {
        DateSetting.SetActive(false);
        DateScene.SetActive(true);

        // The background music loops only while in the date scene view, and it is started here
        // when that view opens.
        SWDApplication.instance.soundSetting.SetSoundAndPlay("24_DoubleHeartBGM",true);
    }

    /// <summary>
    /// 開啟約會結果訊息
    /// </summary>
    public void OpenResultStringWindows()
    {
        DateSetting.SetActive(false);
        DateScene.SetActive(false);

        confirmWindow.ShowLoveDateResult();
    }

    public void OpenGiftSelectUI()
    {
        openGiftUpdate = true;
    }

    /// <summary>
    /// 關閉約會介面
    /// </summary>
    public void CloseLoveDateUI()
    {
        SWDApplication.instance.loveDateSystem.RemoveLoveDateUI();

        // The state check uses loveDateSystem data that is read after RemoveLoveDateUI, so that
        // call must leave selectGiftGUID and m_DateData in place.
        if (SWDApplication.instance.loveDateSystem.selectGiftGUID == 0 &&
            SWDApplication.instance.loveDateSystem.m_DateData.emState == ENUM_DateStateType.ENUM_DateStateType_Present)
        {
            JsonSlot_Date.Present(-1);
        }
    }
}
