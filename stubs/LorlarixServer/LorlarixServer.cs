// Stands in for the Lorlarix platform's server: checks the caller and its sign, keeps orders, trades
// and refunds in memory, and answers signed JSON. It is written from the client's side and shares no
// code with src/.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Script.Serialization;

namespace Lorlarix.Stub
{
    public class LorlarixServer : IDisposable
    {
        private const String MISSING = "1";
        private const String INVALID = "2";
        private const String SIGNATURE = "3";

        private static readonly Dictionary<String, String[]> REQUIRED = new Dictionary<String, String[]>
        {
            { "/user/profile", new String[0] },
            { "/order/push", new[] { "userId", "orderId", "orderService", "orderTitle", "orderShortInfo", "orderStatus", "orderUrl" } },
            { "/order/query", new[] { "userId", "orderId", "orderService" } },
            { "/pay/create", new[] { "userId", "notifyUrl", "tradeNo", "tradeService", "tradeName", "tradeDesc", "totalFee", "tradeStr" } },
            { "/refund/apply", new[] { "userId", "notifyUrl", "transactionId", "refundNo", "totalFee", "cashFee", "refundFee" } }
        };

        private readonly String appkey;
        private readonly String appsecret;
        private readonly String sellerId;
        private readonly Dictionary<String, Dictionary<String, Object>> users = new Dictionary<String, Dictionary<String, Object>>();
        private readonly String sellerPublicKey;
        private readonly String platformPrivateKey;

        private readonly Dictionary<String, Dictionary<String, String>> orders = new Dictionary<String, Dictionary<String, String>>();
        private readonly Dictionary<String, Dictionary<String, String>> trades = new Dictionary<String, Dictionary<String, String>>();
        private readonly Dictionary<String, Dictionary<String, String>> refunds = new Dictionary<String, Dictionary<String, String>>();
        private int lastId;

        private HttpListener listener;

        /// <summary>
        /// Reads platform.json and keys/ from the given folder.
        /// </summary>
        public LorlarixServer(String folder)
        {
            var settings = (Dictionary<String, Object>)new JavaScriptSerializer().DeserializeObject(File.ReadAllText(Path.Combine(folder, "platform.json")));
            appkey = (String)settings["appkey"];
            appsecret = (String)settings["appsecret"];
            sellerId = (String)settings["sellerId"];
            foreach(Dictionary<String, Object> user in (Object[])settings["users"])
            {
                users[(String)user["accessToken"]] = user;
            }
            sellerPublicKey = File.ReadAllText(Path.Combine(folder, "keys", "seller_public.xml"));
            platformPrivateKey = File.ReadAllText(Path.Combine(folder, "keys", "platform_private.xml"));
        }

        public void Start(String prefix)
        {
            listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Serve()
        {
            while(listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch(Exception)
                {
                    return;
                }
                using(HttpListenerResponse response = context.Response)
                {
                    String path = context.Request.Url.AbsolutePath;
                    if(!REQUIRED.ContainsKey(path))
                    {
                        response.StatusCode = 404;
                        continue;
                    }
                    String body;
                    using(StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    {
                        body = reader.ReadToEnd();
                    }
                    byte[] reply = Encoding.UTF8.GetBytes(Answer(path, HttpUtility.ParseQueryString(body, Encoding.UTF8)));
                    response.ContentType = "application/json;charset=utf-8";
                    response.OutputStream.Write(reply, 0, reply.Length);
                }
            }
        }

        /// <summary>
        /// Answers one call: a FAIL reply when a check breaks, else the path's result, signed.
        /// </summary>
        private String Answer(String path, NameValueCollection form)
        {
            var serializer = new JavaScriptSerializer();
            try
            {
                String signType = form["signType"];
                Dictionary<String, String> result = Handle(path, form.AllKeys.Where(k => k != null).ToDictionary(k => k, k => form[k]));
                result["result"] = "SUCCESS";
                result["signType"] = signType;
                result["sign"] = signType == "RSA" ? RsaSign(SignContent(result)) : Md5Hex(SignContent(result) + appsecret);
                return serializer.Serialize(result);
            }
            catch(Refusal refusal)
            {
                return serializer.Serialize(new Dictionary<String, String>
                {
                    { "result", "FAIL" }, { "errorCode", refusal.Code }, { "errorMessage", refusal.Message }
                });
            }
        }

        private Dictionary<String, String> Handle(String path, Dictionary<String, String> form)
        {
            Require(form, "appkey", "sign", "signType", "accessToken");
            Refuse(form["appkey"] != appkey, INVALID, "unknown appkey");
            CheckSign(form);
            bool rsaPath = path == "/pay/create" || path == "/refund/apply";
            if(rsaPath)
            {
                Require(form, "sellerId");
                Refuse(form["sellerId"] != sellerId, INVALID, "unknown sellerId");
            }
            Require(form, REQUIRED[path]);
            Refuse(!users.ContainsKey(form["accessToken"]), INVALID, "unknown accessToken");
            Dictionary<String, Object> user = users[form["accessToken"]];
            String userId = (String)user["userId"];
            Refuse(path != "/user/profile" && form["userId"] != userId, INVALID, "the accessToken does not belong to userId");

            switch(path)
            {
                case "/user/profile":
                    return new Dictionary<String, String> { { "userId", userId }, { "phone", (String)user["phone"] } };
                case "/order/push":
                    return PushOrder(form);
                case "/order/query":
                    return QueryOrder(form);
                case "/pay/create":
                    return CreatePay(form);
                default:
                    return ApplyRefund(form);
            }
        }

        private Dictionary<String, String> PushOrder(Dictionary<String, String> form)
        {
            var order = new Dictionary<String, String>();
            foreach(String key in new[] { "userId", "orderId", "orderService", "orderTitle", "orderShortInfo", "orderStatus", "orderUrl", "tradeStatus" })
            {
                String value;
                if(form.TryGetValue(key, out value))
                {
                    order[key] = value;
                }
            }
            foreach(String key in new[] { "orderCreateTime", "orderFinishTime" })
            {
                String value;
                if(form.TryGetValue(key, out value))
                {
                    DateTime time;
                    Refuse(!DateTime.TryParseExact(value, "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out time), INVALID, key + " is not yyyyMMddHHmmss");
                    order[key] = time.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                }
            }
            orders[form["orderService"] + "\n" + form["orderId"]] = order;
            return new Dictionary<String, String>();
        }

        private Dictionary<String, String> QueryOrder(Dictionary<String, String> form)
        {
            Dictionary<String, String> order;
            Refuse(!orders.TryGetValue(form["orderService"] + "\n" + form["orderId"], out order) || order["userId"] != form["userId"], INVALID, "no such order");
            return order.Where(p => p.Key != "userId").ToDictionary(p => p.Key, p => p.Value);
        }

        private Dictionary<String, String> CreatePay(Dictionary<String, String> form)
        {
            long totalFee = Fee(form, "totalFee");
            String transactionId = "T" + (++lastId).ToString("D8");
            trades[transactionId] = new Dictionary<String, String>
            {
                { "userId", form["userId"] }, { "tradeNo", form["tradeNo"] }, { "tradeName", form["tradeName"] }, { "totalFee", totalFee.ToString() }
            };
            String payStr = "transactionId=" + HttpUtility.UrlEncode(transactionId) + "&tradeNo=" + HttpUtility.UrlEncode(form["tradeNo"])
                + "&totalFee=" + totalFee + "&tradeName=" + HttpUtility.UrlEncode(form["tradeName"]);
            return new Dictionary<String, String> { { "transactionId", transactionId }, { "tradeStatus", "TRADE_CREATE" }, { "payStr", payStr } };
        }

        private Dictionary<String, String> ApplyRefund(Dictionary<String, String> form)
        {
            Dictionary<String, String> trade;
            Refuse(!trades.TryGetValue(form["transactionId"], out trade) || trade["userId"] != form["userId"], INVALID, "no such transaction");
            Refuse(Fee(form, "refundFee") > long.Parse(trade["totalFee"]), INVALID, "refundFee is over the trade's totalFee");
            String refundId = "R" + (++lastId).ToString("D8");
            refunds[refundId] = new Dictionary<String, String>(form);
            return new Dictionary<String, String> { { "refundId", refundId }, { "refundStatus", "REFUND_PROCESSING" } };
        }

        private void CheckSign(Dictionary<String, String> form)
        {
            String content = SignContent(form);
            bool valid = false;
            if(form["signType"] == "MD5")
            {
                valid = Md5Hex(content + appsecret) == form["sign"].ToLowerInvariant();
            }
            else if(form["signType"] == "RSA")
            {
                using(var rsa = new RSACryptoServiceProvider())
                {
                    rsa.FromXmlString(sellerPublicKey);
                    try
                    {
                        valid = rsa.VerifyData(Encoding.UTF8.GetBytes(content), "SHA1", Convert.FromBase64String(form["sign"]));
                    }
                    catch(FormatException)
                    {
                    }
                }
            }
            Refuse(!valid, SIGNATURE, "invalid sign");
        }

        private static long Fee(Dictionary<String, String> form, String key)
        {
            long fee;
            Refuse(!long.TryParse(form[key], NumberStyles.None, CultureInfo.InvariantCulture, out fee) || fee < 1, INVALID, key + " is not a positive number of cents");
            return fee;
        }

        private static void Require(Dictionary<String, String> form, params String[] keys)
        {
            foreach(String key in keys)
            {
                Refuse(!form.ContainsKey(key) || form[key] == "", MISSING, "missing " + key);
            }
        }

        private static void Refuse(bool condition, String code, String message)
        {
            if(condition)
            {
                throw new Refusal(code, message);
            }
        }

        // Every parameter but sign with a value, sorted by key, as key=value joined by '&'.
        private static String SignContent(Dictionary<String, String> parameters)
        {
            return String.Join("&", parameters.Where(p => p.Key != "sign" && !String.IsNullOrEmpty(p.Value))
                .OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => p.Key + "=" + p.Value));
        }

        private String RsaSign(String content)
        {
            using(var rsa = new RSACryptoServiceProvider())
            {
                rsa.FromXmlString(platformPrivateKey);
                return Convert.ToBase64String(rsa.SignData(Encoding.UTF8.GetBytes(content), "SHA1"));
            }
        }

        private static String Md5Hex(String text)
        {
            using(MD5 md5 = MD5.Create())
            {
                return String.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
            }
        }

        private class Refusal : Exception
        {
            public readonly String Code;

            public Refusal(String code, String message) : base(message)
            {
                Code = code;
            }
        }
    }
}
