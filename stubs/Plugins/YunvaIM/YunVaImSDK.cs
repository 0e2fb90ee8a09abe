// Stands in for the YunVa voice chat SDK. It records each call in calls and answers at once through the
// callback given: initialisation succeeds, sign-in fails (there is no voice service here), a recording
// holds nothing, so upload, speech recognition and playback fail.
using System;
using System.Collections.Generic;

namespace YunvaIM
{
    public class YunVaImSDK
    {
        private const string NOTHING = "YunVa stand-in: no voice service";

        private static YunVaImSDK sInstance;
        private string mRecordPath;

        public readonly List<string> calls = new List<string>();

        public static YunVaImSDK instance
        {
            get
            {
                if (sInstance == null)
                    sInstance = new YunVaImSDK();
                return sInstance;
            }
        }

        public int YunVa_Init(uint context, uint appId, string path, bool isTest)
        {
            calls.Add("YunVa_Init");
            return 0;
        }

        public void YunVaOnLogin(string userInfo, string serverId, string[] wildCard, int readStatus, Action<ImThirdLoginResp> response)
        {
            calls.Add("YunVaOnLogin");
            ImThirdLoginResp resp = new ImThirdLoginResp();
            resp.result = -1;
            resp.msg = NOTHING;
            response(resp);
        }

        public void YunVaLogOut()
        {
            calls.Add("YunVaLogOut");
        }

        public void SpeechSetLanguage(Yvimspeech_language inLanguage, yvimspeech_outlanguage outLanguage)
        {
            calls.Add("SpeechSetLanguage");
        }

        public void RecordStartRequest(string filePath, string ext)
        {
            calls.Add("RecordStartRequest");
            mRecordPath = filePath;
        }

        // Nothing was recorded: the answer names the file asked for, 0 seconds long, and none is written.
        public void RecordStopRequest(Action<ImRecordStopResp> stopResponse, Action<ImUploadFileResp> uploadResponse = null, Action<ImSpeechStopResp> speechResponse = null)
        {
            calls.Add("RecordStopRequest");
            ImRecordStopResp resp = new ImRecordStopResp();
            resp.strfilepath = mRecordPath;
            resp.time = 0;
            stopResponse(resp);
        }

        public void UploadFileRequest(string filePath, string fileId, Action<ImUploadFileResp> response)
        {
            calls.Add("UploadFileRequest");
            ImUploadFileResp resp = new ImUploadFileResp();
            resp.result = -1;
            resp.msg = NOTHING;
            response(resp);
        }

        public void SpeechStartRequest(string filePath, string ext, Action<ImSpeechStopResp> response, int type, string url)
        {
            calls.Add("SpeechStartRequest");
            ImSpeechStopResp resp = new ImSpeechStopResp();
            resp.result = -1;
            resp.msg = NOTHING;
            response(resp);
        }

        public void RecordStartPlayRequest(string filePath, string url, string ext, Action<ImRecordFinishPlayResp> response)
        {
            calls.Add("RecordStartPlayRequest");
            ImRecordFinishPlayResp resp = new ImRecordFinishPlayResp();
            resp.result = -1;
            response(resp);
        }

        public void RecordStopPlayRequest()
        {
            calls.Add("RecordStopPlayRequest");
        }
    }
}
