// Stands in for the QuickSDK sign-in and payment SDK. It records each call in calls and answers
// through the listener the game set: sign-in fails (there is no account service here), payment
// answers unpaid unless a test sets payAnswersPaid, logout and exit succeed.
using System.Collections.Generic;

namespace quicksdk
{
    public class QuickSDK
    {
        // Only a test sets this, to have pay answer paid.
        public static bool payAnswersPaid;

        private static QuickSDK sInstance;
        private QuickSDKListener mListener;

        public readonly List<string> calls = new List<string>();

        public static QuickSDK getInstance()
        {
            if (sInstance == null)
                sInstance = new QuickSDK();
            return sInstance;
        }

        public void setListener(QuickSDKListener listener)
        {
            calls.Add("setListener");
            mListener = listener;
        }

        public void init()
        {
            calls.Add("init");
            if (mListener != null)
                mListener.onInitSuccess();
        }

        public void login()
        {
            calls.Add("login");
            ErrorMsg error = new ErrorMsg();
            error.errMsg = "QuickSDK stand-in: no sign-in service";
            if (mListener != null)
                mListener.onLoginFailed(error);
        }

        public void logout()
        {
            calls.Add("logout");
            if (mListener != null)
                mListener.onLogoutSuccess();
        }

        public void exit()
        {
            calls.Add("exit");
            if (mListener != null)
                mListener.onExitSuccess();
        }

        public void pay(OrderInfo orderInfo, GameRoleInfo gameRoleInfo)
        {
            calls.Add("pay " + orderInfo.goodsID);
            if (mListener == null)
                return;
            if (payAnswersPaid)
                mListener.onPaySuccess(new PayResult());
            else
                mListener.onPayFailed(new PayResult());
        }

        public void updateRoleInfoWith(GameRoleInfo gameRoleInfo, bool isCreate)
        {
            calls.Add("updateRoleInfoWith " + gameRoleInfo.gameRoleID);
        }

        public void enterCustomerCenter()
        {
            calls.Add("enterCustomerCenter");
        }

        // No distribution channel: type 0, no name.
        public int channelType()
        {
            return 0;
        }

        public string channelName()
        {
            return string.Empty;
        }
    }
}
