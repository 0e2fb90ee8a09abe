using System;
using System.Text;
using System.Security.Cryptography;
using RSA.Class;
using System.Security.Cryptography.X509Certificates;

namespace AppAmigo
{
    /// <summary>
    /// Builds the RSA signature for an order sent to this payment service.
    /// </summary>
    public class InitOrder
    {
        public InitOrder()
        {

        }

        private static string api_key = "YOUR_API_KEY";//游戏客户端公钥，请替换为自己的公钥

        private static string deliver_type = "1";//固定参数

        /// <summary>
        /// 生成RSA签名
        /// </summary>
        /// <param name="PrivateKey"></param>
        /// <param name="deal_price"></param>
        /// <param name="notify_url"></param>
        /// <param name="out_order_no"></param>
        /// <param name="subject"></param>
        /// <param name="submit_time"></param>
        /// <returns></returns>
        public static string RsaSign(string PrivateKey, string deal_price, string notify_url, string out_order_no, string subject, string submit_time)
        {
            // The signed text is a plain concatenation in this exact order, with no separators and
            // deal_price appearing both second and last. The verifying side has to rebuild the
            // identical string, so reordering or trimming any part changes the signature.
            string str = api_key + deal_price + deliver_type//固定参数
                        + notify_url        //您自己配置的后台回调地址
                        + out_order_no      //生成的订单
                        + subject           //商品名称
                        + submit_time       //时间戳
                        + deal_price;       //实付价格
            return RsaWithPrivateKeySign(str, PrivateKey);
        }

        /// <summary>
        /// private key sign
        /// </summary>
        /// <param name="content"></param>
        /// <param name="privateKey"></param>
        /// <returns></returns>
        public static string RsaWithPrivateKeySign(string content, string privateKey)
        {
            // The key text must be a PEM PKCS#8 private key. The UTF-8 bytes of the content are
            // signed with RSA over SHA-1, and the result is returned as Base64.
            var rsa = RSAFromPkcs8.DecodePemPrivateKey(privateKey);
            var signByte = rsa.SignData(Encoding.UTF8.GetBytes(content), new SHA1CryptoServiceProvider());
            return System.Convert.ToBase64String(signByte);
        }
    }
}
