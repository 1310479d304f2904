/*
 * Builds a call to the /pay/create path. Its setters mirror each value into Parameters like the
 * other request types. TotalFee is stored as a boxed long and ExpireTime as a string from
 * StringUtils.Datetime2Str. Unlike the order requests, it asks Execute to add the seller id and
 * declares RSA as its sign type, so GenerateSign receives a dictionary whose signType is RSA.
 * Validate checks text fields for emptiness and length, bounds TotalFee, and checks Attach only
 * when it is set.
 */
using System;
using System.Collections.Generic;
using Lorlarix.Api;

namespace Lorlarix.Api
{
    public class TradePayCreateRequest : ILorlarixRequest<TradePayCreateResponse>
	{
        // required; 
        public string AccessToken { 
            get { return accessToken; } 
            set { 
                accessToken = value; 
                Parameters["accessToken"] = value; 
            } 
        }
        private string accessToken;

	    // required; 统一用户ID，调用商家登录接口获取
        public string UserId { 
            get { return userId; } 
            set { 
                userId = value; 
                Parameters["userId"] = value; 
            } 
        }
        private string userId;

	    // required; 交易完成后的供平台后台异步调用的URL
        public string NotifyUrl { 
            get { return notifyUrl; } 
            set { 
                notifyUrl = value; 
                Parameters["notifyUrl"] = value; 
            } 
        }
        private string notifyUrl;

	    // required; 商家交易编号；不超过64
        public string TradeNo { 
            get { return tradeNo; } 
            set { 
                tradeNo = value; 
                Parameters["tradeNo"] = value; 
            } 
        }
        private string tradeNo;

	    // required; 发起支付的服务名；不超过64
        public string TradeService { 
            get { return tradeService; } 
            set { 
                tradeService = value; 
                Parameters["tradeService"] = value; 
            } 
        }
        private string tradeService;

	    // required; 标题；不超过128
        public string TradeName { 
            get { return tradeName; } 
            set { 
                tradeName = value; 
                Parameters["tradeName"] = value; 
            } 
        }
        private string tradeName;

	    // required; 交易内容；不超过128
        public string TradeDesc { 
            get { return tradeDesc; } 
            set { 
                tradeDesc = value; 
                Parameters["tradeDesc"] = value; 
            } 
        }
        private string tradeDesc;

	    // required; 收款金额，单位为分
        public long TotalFee { 
            get { return totalFee; } 
            set { 
                totalFee = value; 
                // Stored as a boxed long, not as text.
                Parameters["totalFee"] = value; 
            } 
        }
        private long totalFee;

	    // 交易超时时间
        public DateTime ExpireTime { 
            get { return expireTime; } 
            set { 
                expireTime = value; 
                // An unset ExpireTime leaves no expireTime key. Once set, the dictionary holds the
                // formatted string and the field keeps the DateTime.
                Parameters["expireTime"] = StringUtils.Datetime2Str(value); 
            } 
        }
        private DateTime expireTime;

	    // optional; 附加数据，最大不超过1024B
        public string Attach { 
            get { return attach; } 
            set { 
                attach = value; 
                Parameters["attach"] = value; 
            } 
        }
        private string attach;

	    // required; 商户预付金额和订单号等关键信息
        public string TradeStr { 
            get { return tradeStr; } 
            set { 
                tradeStr = value; 
                Parameters["tradeStr"] = value; 
            } 
        }
        private string tradeStr;

        private IDictionary<string, Object> parameters;

		public IDictionary<string, Object> Parameters
		{
			set
			{
				this.parameters = value;
			}
            get
            {
                return parameters;
            }
		}

		public TradePayCreateRequest()
		{
			this.Parameters = new Dictionary<string, Object>();
			// The dictionary is created first because the AccessToken setter writes into it.
			this.AccessToken = string.Empty;
		}

		public TradePayCreateRequest(string accessToken)
		{
			this.Parameters = new Dictionary<string, Object>();
			this.AccessToken = accessToken;
		}


		public bool NeedSellerId
		{
			get
			{
				// True, so Execute adds the client's sellerId to the parameters before signing.
				return true;
			}
		}

		public string GetApiPath()
		{
			return "/pay/create";
		}

		public string GetSignType()
		{
			// RSA here, against MD5 for the order and profile requests. Execute puts this value
			// into signType before calling GenerateSign, which also receives the client's private
			// key.
			return Constants.SIGN_TYPE_RSA;
		}

		public IDictionary<string, Object> GetParameters()
		{
			return this.Parameters;
		}

		public Type GetResponseType()
		{
			return typeof(TradePayCreateResponse);
		}

		/// <summary>
		/// The names passed here are Pascal case, unlike the camel-case dictionary keys; they are
		/// labels and need not match the wire keys. Length limits are 1024 for NotifyUrl, 64 for
		/// TradeNo and TradeService, and 128 for TradeName and TradeDesc.
		/// </summary>
		public void Validate()
		{
	        CheckUtils.CheckNotEmpty(this.UserId, "UserId");
            CheckUtils.CheckNotEmpty(this.NotifyUrl, "NotifyUrl");
            CheckUtils.CheckMaxLength(this.NotifyUrl, 1024, "NotifyUrl");
            CheckUtils.CheckNotEmpty(this.TradeNo, "TradeNo");
            CheckUtils.CheckMaxLength(this.TradeNo, 64, "TradeNo");
            CheckUtils.CheckNotEmpty(this.TradeService, "TradeService");
            CheckUtils.CheckMaxLength(this.TradeService, 64, "TradeService");
            CheckUtils.CheckNotEmpty(this.TradeName, "TradeName");
            CheckUtils.CheckMaxLength(this.TradeName, 128, "TradeName");
            CheckUtils.CheckNotEmpty(this.TradeDesc, "TradeDesc");
            CheckUtils.CheckMaxLength(this.TradeDesc, 128, "TradeDesc");
            // TotalFee gets 1 and 100000000 as the limits passed to CheckMinValue and
            // CheckMaxValue. An unset TotalFee of 0 is below that minimum.
            CheckUtils.CheckNotEmpty(this.TotalFee, "TotalFee");
            CheckUtils.CheckMaxValue(this.TotalFee, 100000000, "TotalFee");
            CheckUtils.CheckMinValue(this.TotalFee, 1, "TotalFee");
	        // Attach is optional, so its limit of 1024 is checked only when it is non-empty. A
	        // null or empty Attach skips the check.
	        if(!string.IsNullOrEmpty(this.Attach))
	        {
                CheckUtils.CheckMaxLength(this.Attach, 1024, "Attach");
	        }
            CheckUtils.CheckNotEmpty(this.TradeStr, "TradeStr");
		}
	}
}
