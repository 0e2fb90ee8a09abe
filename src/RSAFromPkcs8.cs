using System;
using System.Security.Cryptography;

namespace RSA.Class
{
    /// <summary>
    /// 將 PEM 格式 (或只有 Base64 內容) 的 PKCS#8 私鑰轉成 RSACryptoServiceProvider
    /// </summary>
    public class RSAFromPkcs8
    {
        public static RSACryptoServiceProvider DecodePemPrivateKey(string pemstr)
        {
            string base64 = pemstr.Replace("-----BEGIN PRIVATE KEY-----", string.Empty)
                                  .Replace("-----END PRIVATE KEY-----", string.Empty);
            byte[] pkcs8 = Convert.FromBase64String(base64.Trim());

            using (System.Security.Cryptography.RSA key = System.Security.Cryptography.RSA.Create())
            {
                int bytesRead;
                key.ImportPkcs8PrivateKey(pkcs8, out bytesRead);
                RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
                rsa.ImportParameters(key.ExportParameters(true));
                return rsa;
            }
        }
    }
}
