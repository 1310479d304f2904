using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Lorlarix.Api.Util
{
    /// <summary>
    /// Signs a request and checks a reply by one rule: every parameter but sign whose value is not
    /// empty, sorted by key and joined as key=value with '&amp;'. MD5 appends the appsecret and gives
    /// lowercase hex; RSA is Constants.SIGN_ALGORITHMS over the UTF-8 text, Base64, with .NET XML
    /// keys.
    /// </summary>
    public static class SecurityUtils
    {
        public static String GenerateSign(IDictionary<String, Object> parameters, String appsecret, String prvKey)
        {
            String content = GetSignContent(parameters);
            if(Constants.SIGN_TYPE_RSA.Equals(GetValue(parameters, DefaultLorlarixClient.SIGN_TYPE)))
            {
                using(RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
                {
                    rsa.FromXmlString(prvKey);
                    return Convert.ToBase64String(rsa.SignData(Encoding.UTF8.GetBytes(content), "SHA1"));
                }
            }
            return Md5Hex(content + appsecret);
        }

        /// <summary>
        /// Checks the reply by its own signType: MD5 with the appsecret, RSA with the platform's
        /// public key. A missing or wrong sign, or no parameters at all, throws.
        /// </summary>
        public static void VerifySign(IDictionary<String, Object> parameters, String appsecret, String pubKey)
        {
            String signType = GetValue(parameters, DefaultLorlarixClient.SIGN_TYPE);
            String sign = GetValue(parameters, DefaultLorlarixClient.SIGN);
            bool valid = false;
            if(!string.IsNullOrEmpty(sign) && Constants.SIGN_TYPE_MD5.Equals(signType))
            {
                valid = Md5Hex(GetSignContent(parameters) + appsecret).Equals(sign, StringComparison.OrdinalIgnoreCase);
            }
            else if(!string.IsNullOrEmpty(sign) && Constants.SIGN_TYPE_RSA.Equals(signType))
            {
                using(RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
                {
                    rsa.FromXmlString(pubKey);
                    try
                    {
                        valid = rsa.VerifyData(Encoding.UTF8.GetBytes(GetSignContent(parameters)), "SHA1", Convert.FromBase64String(sign));
                    }
                    catch(FormatException)
                    {
                        valid = false;
                    }
                }
            }
            if(!valid)
            {
                throw new ApiException(Constants.ERROR_CODE_SIGNATURE_INVALID, "the reply's signature is invalid");
            }
        }

        private static String GetSignContent(IDictionary<String, Object> parameters)
        {
            return string.Join("&", parameters
                .Where(p => p.Key != DefaultLorlarixClient.SIGN && !string.IsNullOrEmpty(Convert.ToString(p.Value)))
                .OrderBy(p => p.Key, StringComparer.Ordinal)
                .Select(p => p.Key + "=" + p.Value.ToString()));
        }

        private static String GetValue(IDictionary<String, Object> parameters, String key)
        {
            Object value;
            if(parameters == null || !parameters.TryGetValue(key, out value) || value == null)
            {
                return null;
            }
            return value.ToString();
        }

        private static String Md5Hex(String text)
        {
            using(MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
                StringBuilder hex = new StringBuilder();
                foreach(byte b in hash)
                {
                    hex.Append(b.ToString("x2"));
                }
                return hex.ToString();
            }
        }
    }
}
