// Stands in for the YunVa voice chat SDK's answer classes and language enums.
namespace YunvaIM
{
    public enum Yvimspeech_language { im_speech_zn }

    public enum yvimspeech_outlanguage { im_speechout_simplified, im_speechout_traditional }

    public class ImThirdLoginResp
    {
        public int result;
        public string msg;
        public string nickName;
        public int userId;
    }

    public class ImChannelLoginResp
    {
        public int result;
    }

    public class ImRecordStopResp
    {
        public string strfilepath;
        public uint time;
    }

    public class ImUploadFileResp
    {
        public int result;
        public string msg;
        public string fileurl;
    }

    public class ImSpeechStopResp
    {
        public int result;
        public string msg;
        public string text;
    }

    public class ImRecordFinishPlayResp
    {
        public int result;
    }
}
