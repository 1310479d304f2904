/*
 * Each Execute call validates the request, copies its parameters, adds the common parameters and a
 * signature, and posts them to serverUrl plus the request's path. The JSON reply is then parsed
 * into a new response object, and the reply's signature is verified. The credentials given to the
 * constructor are read on every call and never reassigned. Every failure leaves Execute as an
 * ApiException wrapping the original exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Web.Script.Serialization;
using Lorlarix.Api.Util;


namespace Lorlarix.Api
{
    public class DefaultLorlarixClient : ILorlarixClient
    {

        /// <summary>
        /// These are the wire names of the common parameters. Execute adds them with
        /// Dictionary.Add, so a request dictionary that already holds one of them throws
        /// ArgumentException, surfacing as ApiException.
        /// </summary>
        public const String API_VERSION = "apiVersion";
        public const String APPKEY = "appkey";
        public const String SELLER_ID = "sellerId";
        public const String TIMESTAMP = "timestamp";
        public const String CHARSET = "charset";
        public const String SIGN_TYPE = "signType";
        public const String SIGN = "sign";

        private String serverUrl;
        private String appkey;
        private String appsecret;
        private String sellerId;
        private String prvKey;
        private String pubKey;

         //构造函数
        public DefaultLorlarixClient(String serverUrl, String appkey, String appsecret, String sellerId, String prvKey , String pubKey)
        {
            this.serverUrl = serverUrl;
            this.appkey = appkey;
            this.appsecret = appsecret;
            this.sellerId = sellerId;
            this.prvKey = prvKey;
            this.pubKey = pubKey;
        }

        public T Execute<T>(ILorlarixRequest<T> request) where T : LorlarixResponse
        {
            WebUtils webUtils = new WebUtils();

            try
            {
                //请求合法性检查
                request.Validate();

                // This is plain concatenation with no separator handling. A serverUrl ending in a
                // slash gives a doubled slash before paths like /order/push.
                String reqUrl = serverUrl + request.GetApiPath();
                // A copy of the request's own dictionary, so the common parameters are not added
                // to the request and the same request can be executed again.
                IDictionary<String, Object> parameters = new Dictionary<String, Object>(request.GetParameters());

                //增加公共参数
                parameters.Add(API_VERSION, Constants.API_VERSION);
                parameters.Add(APPKEY, this.appkey);
                parameters.Add(TIMESTAMP, GetCurrentTimeSeconds());
                parameters.Add(CHARSET, Constants.CHARSET_UTF8);
                parameters.Add(SIGN_TYPE, request.GetSignType());
                // Only requests whose NeedSellerId is true, such as TradePayCreateRequest and
                // TradeRefundApplyRequest, get the seller id. It is added before GenerateSign
                // runs, so it is in the dictionary being signed.
                if (request.NeedSellerId)
                {
                    parameters.Add(SELLER_ID, this.sellerId);
                }

                //增加签名参数
                parameters.Add(SIGN, SecurityUtils.GenerateSign(parameters, this.appsecret, this.prvKey));

                string rsp = webUtils.DoPost(reqUrl, parameters);

                // Activator.CreateInstance needs a public parameterless constructor on T. The
                // generic constraint does not demand one, so a response type without it fails here
                // at run time.
                T resp = Activator.CreateInstance<T>();
                resp.Body = rsp;
                resp.ParseFrom();

                // Reached only after ParseFrom has accepted a SUCCESS result, since ParseFrom
                // throws otherwise. For an empty body, Parameters is still null when passed here.
                SecurityUtils.VerifySign(resp.Parameters, this.appsecret, this.pubKey);
                return resp;
            }
            catch (Exception e)
            {
                // The original becomes InnerException. An ApiException from ParseFrom therefore
                // has its ErrorCode on InnerException, not on this outer exception.
                throw new ApiException(e.Message, e);
            }
        }

        public static long GetCurrentTimeSeconds()
        {
            // Whole seconds since the Unix epoch in UTC. The cast truncates, so 1.9 seconds gives
            // 1.
            TimeSpan ts = DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1));
            return (long)ts.TotalSeconds;
        }
    }
}
