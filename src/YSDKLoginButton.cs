/*
 * Shows a panel of login choices and remembers which of two login types the player picked, stored
 * as 1 or 2 in the ysdk_login_type preference. Each choice records its type on tempDataSystem,
 * saves it and then calls callFBLogin.
 */
using UnityEngine;

public class YSDKLoginButton : MonoBehaviour{

    [SerializeField]
    private GameObject ysdkLoginButtons;

    /// <summary>
    /// Assigned in Start, so it stays null until this component has started.
    /// </summary>
    public static YSDKLoginButton instance = null;

    void Start()
    {
        instance = this;
    }

    public void OpenYSDKLoginButtons()
    {
        ysdkLoginButtons.SetActive(true);

        //登入紀錄
        int loginType = SWDApplication.instance.gsScript.LoadUserPrefInt("ysdk_login_type");
        // A saved choice of 1 or 2 logs in again at once with that type; any other value leaves
        // the panel open for a choice.
        if (loginType == 1)
        {
            YSDKQQLogin();
        }
        else if (loginType == 2)
        {
            YSDKWXLogin();
        }
        
    }

    public void CloseYSDKLoginButtons()
    {
        ysdkLoginButtons.SetActive(false);
    }

    public void YSDKQQLogin()
    {
        //點擊QQ登入
        SWDApplication.instance.tempDataSystem.ysdkLoginType = ENUM_YSDKLoginType.ENUM_YSDKLoginType_QQ;

        //登入選擇紀錄
        SWDApplication.instance.gsScript.SaveUserPrefInt("ysdk_login_type", 1);

        //用戶登入
        SWDApplication.instance.tempDataSystem.callFBLogin();
    }

    public void YSDKWXLogin()
    {
        //點擊WX登入
        SWDApplication.instance.tempDataSystem.ysdkLoginType = ENUM_YSDKLoginType.ENUM_YSDKLoginType_WX;

        //登入選擇紀錄
        SWDApplication.instance.gsScript.SaveUserPrefInt("ysdk_login_type", 2);

        //用戶登入
        SWDApplication.instance.tempDataSystem.callFBLogin();
    }
}
