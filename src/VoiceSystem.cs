/*
 * Wraps the YunVa IM SDK for voice chat: a one-time init, a login tied to the role, recording with
 * upload, speech-to-text and playback of recordings by URL. Callers run InitializeYunVaSDK, set
 * worldId, roleName and uid, and then call YunVaLogin. IsAvailable turns true only when the login
 * callback reports success. SDK results come back through private handlers, which forward
 * successes to the public Action fields and upload or recognition failures to the HandleFailedFunc
 * fields. Background music is muted when recording or playback starts, and unmuted after a stop
 * request or when playback finishes.
 */
using UnityEngine;
using YunvaIM;

public class VoiceSystem
{
    enum LoginState
    {
        NotLogin,
        WaitLogin,
        LoginDone,
    };

    /// <summary>
    /// Set only after YunVa_Init returns 0. Login and logout are ignored while it is false.
    /// </summary>
    bool m_bInitialize;
    uint m_iYunVaAppID = 0;        ///< YunVa application ID
    /// <summary>
    /// Output language for speech recognition. It reaches the SDK only on a successful login, so a
    /// change made after login takes effect at the next login.
    /// </summary>
    yvimspeech_outlanguage m_language = yvimspeech_outlanguage.im_speechout_traditional;
    /// <summary>
    /// Moves NotLogin to WaitLogin on a request, then to LoginDone or back to NotLogin in the login
    /// callback. Logout returns it to NotLogin.
    /// </summary>
    LoginState m_loginState;
    string m_strDataPath;
    /// <summary>
    /// Invoked only on successful login, upload or recognition.
    /// </summary>
    public System.Action<ImThirdLoginResp> loginCallback;
    public System.Action<ImUploadFileResp> recordCallback;
    public System.Action<ImSpeechStopResp> recognizeCallback;

    // 语音录制失败
    public delegate void HandleFailedFunc();
    /// <summary>
    /// Invoked when uploading a finished recording fails.
    /// </summary>
    public HandleFailedFunc handleRecordFailed;
    public HandleFailedFunc handleRecognizeFailed;

    /// <summary>
    /// These must be set before YunVaLogin. roleName and uid go into the login JSON, and worldId is
    /// sent as a string.
    /// </summary>
    public int worldId { get; set; }
    public string roleName { get; set; }
    public string uid { get; set; }

    public VoiceSystem()
    {
        m_strDataPath = Application.persistentDataPath + "/YunVa";
    }

    public void SetLanguage(yvimspeech_outlanguage lang)
    {
        m_language = lang;
    }
    public void SetLanguageTC()
    {
        m_language = yvimspeech_outlanguage.im_speechout_traditional;
    }
    public void SetLanguageSC()
    {
        m_language = yvimspeech_outlanguage.im_speechout_simplified;
    }

    public bool IsAvailable()
    {
        if (m_loginState == LoginState.LoginDone)
            return true;

        return false;
    }

    /// <summary>
    /// A second call only logs once init has succeeded. After a failure the flag stays false, so a
    /// later call tries again.
    /// </summary>
    public void InitializeYunVaSDK()
    {
        if (m_bInitialize){
            Debug.Log("==========YVIM Already initialized");
            return;
        }
            

        int ret = YunVaImSDK.instance.YunVa_Init(0, m_iYunVaAppID, m_strDataPath, false);
        if (ret == 0){
            Debug.Log("YunVa Init success.");
            m_bInitialize = true;
        }else{
            Debug.LogError("YunVa Init failed.");
        }

    }

    /// <summary>
    /// Returns silently unless the SDK is initialized and no login is pending or done, so repeat
    /// calls while waiting are ignored.
    /// </summary>
    public void YunVaLogin()
    {
        if(!m_bInitialize)
            return;
        if (m_loginState != LoginState.NotLogin)
            return;

        // Doubled braces escape the literal braces. roleName "R1" with uid "42" gives
        // {"nickname":"R1","uid":"42"}.
        string strTest = string.Format("{{\"nickname\":\"{0}\",\"uid\":\"{1}\"}}", roleName, uid);
        string[] listeners = new string[2] { "0x001", "0x002" };

        YunVaImSDK.instance.YunVaOnLogin(strTest, worldId.ToString(), listeners, 0, this.HandleYunVaLogin);

        m_loginState = LoginState.WaitLogin;
    }

    private void HandleYunVaLogin(ImThirdLoginResp response)
    {
        // On success the recognition language is applied before the state becomes LoginDone and
        // the callback runs. On failure the state goes back to NotLogin so YunVaLogin can be
        // called again.
        if (response.result == 0){
            Debug.Log(string.Format("==========YVIM Login success [{0}][{1}]", response.nickName, response.userId));
            YunVaImSDK.instance.SpeechSetLanguage(Yvimspeech_language.im_speech_zn, m_language);
            m_loginState = LoginState.LoginDone;

            if (loginCallback != null)
                loginCallback(response);
        }else{
            m_loginState = LoginState.NotLogin;
            Debug.LogError(string.Format("==========YVIM Login failed [{0}]", response.msg));
        }
    }

    /// <summary>
    /// Only logs the channel login result.
    /// </summary>
    private void HandleYunVaChannelLogin(ImChannelLoginResp response)
    {
        if (response.result == 0)
        {
            Debug.Log("==========YVIM Channel Login success");
        }
        else
        {
            Debug.LogError("==========YVIM Channel Login failed");
        }
    }

    public void YunVaLogout()
    {
        if (!m_bInitialize)
            return;

        // A login still pending in WaitLogin is not logged out.
        if (m_loginState == LoginState.LoginDone)
        {
            YunVaImSDK.instance.YunVaLogOut();
            m_loginState = LoginState.NotLogin;
        }
    }

    public void YunVaRecordStart()
    {
        SWDApplication.instance.soundSetting.MuteBGM(true);

        // The file is named from the server time's file-time value, e.g.
        // <persistentDataPath>/<ticks>.amr. The same call in YunVaRecognizeStart builds the same
        // pattern.
        string recordPath =string.Format("{0}/{1}.amr",Application.persistentDataPath,S_Tools.GetServerDateTime().ToFileTime());
        YunVaImSDK.instance.RecordStartRequest(recordPath, string.Empty);
        Debug.Log("++++++++++++++++++++YunVaRecordStart");
    }

    public void YunVaRecordStop()
    {
        YunVaImSDK.instance.RecordStopRequest(HandleYunVaRecordStop);

        // BGM is unmuted right after the stop request, without waiting for the stop or upload
        // result.
        SWDApplication.instance.soundSetting.MuteBGM(false);
        Debug.Log("++++++++++++++++++++YunVaRecordStop");
    }

    #region Record

    private void HandleYunVaRecordStop(ImRecordStopResp response)
    {
        Debug.Log(string.Format("==== Record Time:{0}, Record Path:{1}", response.time, response.strfilepath));
        // The recorded file's path is passed as both arguments of the upload request.
        YunVaImSDK.instance.UploadFileRequest(response.strfilepath, response.strfilepath, HandleYunVaUploadFileResult);
    }

    private void HandleYunVaUploadFileResult(ImUploadFileResp response)
    {
        // result 0 means success. The response, carrying the file URL, goes to recordCallback, and
        // any other result goes to handleRecordFailed.
        if (response.result == 0){
            Debug.Log("=============HandleYunVaUploadFileResult SUCCESS, URL: " + response.fileurl);
            if (recordCallback != null)
                recordCallback(response);
        }else{
            Debug.LogError("=============HandleYunVaUploadFileResult FAILED " + response.msg);
            if(handleRecordFailed != null)
                handleRecordFailed();
        }
    }

    #endregion

    #region Recognize

    /// <summary>
    /// Records the same way as YunVaRecordStart. Only the stop handler differs: it sends the file
    /// to recognition instead of upload.
    /// </summary>
    public void YunVaRecognizeStart()
    {
        SWDApplication.instance.soundSetting.MuteBGM(true);

        string recordPath =string.Format("{0}/{1}.amr",Application.persistentDataPath,S_Tools.GetServerDateTime().ToFileTime());
        YunVaImSDK.instance.RecordStartRequest(recordPath, string.Empty);
        Debug.Log("++++++++++++++++++++YunVaRecognizeStart");
    }

    public void YunVaRecognizeStop()
    {
        YunVaImSDK.instance.RecordStopRequest(HandleYunVaRecognizeStop);

        SWDApplication.instance.soundSetting.MuteBGM(false);
        Debug.Log("++++++++++++++++++++YunVaRecognizeStop");
    }

    private void HandleYunVaRecognizeStop(ImRecordStopResp response)
    {
        // The recorded file path is passed as both path arguments of the speech request.
        YunVaImSDK.instance.SpeechStartRequest(response.strfilepath, response.strfilepath, HandleYunVaRecognizeResult, 0, string.Empty);
    }

    private void HandleYunVaRecognizeResult(ImSpeechStopResp response)
    {
        // result 0 hands the recognized text to recognizeCallback. Any other result goes to
        // handleRecognizeFailed.
        if (response.result == 0){
            Debug.Log("=============HandleYunVaRecognizeResult SUCCESS, TEXT: " + response.text);
            if (recognizeCallback != null)
                recognizeCallback(response);
        }else{
            Debug.LogError("=============HandleYunVaRecognizeResult FAILED " + response.msg);
            if(handleRecognizeFailed != null)
                handleRecognizeFailed();
        }
    }

    #endregion

    #region PlayBack

    public void YunVaRecordPlayStart(string strUrl)
    {
        SWDApplication.instance.soundSetting.MuteBGM(true);

        // The URL is passed as both the URL and the path argument.
        YunVaImSDK.instance.RecordStartPlayRequest(string.Empty, strUrl, strUrl, HandleYunVaPlayFinishResult);
    }

    private void HandleYunVaPlayFinishResult(ImRecordFinishPlayResp response)
    {
        if (response.result == 0){
            Debug.Log("=============HandleYunVaPlayFinishResult SUCCESS");
        }else{
            Debug.LogError("=============HandleYunVaPlayFinishResult FAILED");
        }

        // BGM is unmuted whatever the result.
        SWDApplication.instance.soundSetting.MuteBGM(false);
    }

    public void YunVaRecordPlayStop()
    {
        // BGM is not unmuted here. Only HandleYunVaPlayFinishResult unmutes after playback.
        YunVaImSDK.instance.RecordStopPlayRequest();
        Debug.Log("=============YunVaRecordPlayStop");
    }
    #endregion
}
