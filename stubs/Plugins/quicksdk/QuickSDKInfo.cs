// Stands in for the QuickSDK data classes the game fills in or is answered with.
namespace quicksdk
{
    public class UserInfo
    {
        public string uid;
        public string token;
    }

    public class ErrorMsg
    {
        public string errMsg;
    }

    public class PayResult
    {
    }

    public class GameRoleInfo
    {
        public string serverName, serverID, gameRoleName, gameRoleID, gameRoleBalance, vipLevel, gameRoleLevel, partyName;
    }

    public class OrderInfo
    {
        public string goodsID, goodsName, goodsDesc, quantifier, cpOrderID, callbackUrl, extrasParams;
        public double price, amount;
        public int count;
    }
}
