/*
 * Builds a call to the /refund/apply path for one transaction. The setters mirror each value into
 * Parameters like the other requests, with the three amounts stored as boxed longs. It asks
 * Execute to add the seller id and declares RSA as its sign type. Validate checks the ids and URL
 * for emptiness and length and bounds every amount.
 */
using System;
using System.Collections.Generic;
using Lorlarix.Api;

namespace Lorlarix.Api
{
    public class TradeRefundApplyRequest : ILorlarixRequest<TradeRefundApplyResponse>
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

	    // required; 标识此交易，由退款回调返回
        public string TransactionId { 
            get { return transactionId; } 
            set { 
                transactionId = value; 
                Parameters["transactionId"] = value; 
            } 
        }
        private string transactionId;

	    // 标识此次申请退款，由退款回调返回
        public string RefundNo { 
            get { return refundNo; } 
            set { 
                refundNo = value; 
                // Validate passes RefundNo to CheckNotEmpty and to CheckMaxLength with 64, the
                // same as TransactionId.
                Parameters["refundNo"] = value; 
            } 
        }
        private string refundNo;

	    // required; 交易的总金额
        public long TotalFee { 
            get { return totalFee; } 
            set { 
                totalFee = value; 
                Parameters["totalFee"] = value; 
            } 
        }
        private long totalFee;

	    // required; 交易的实际支付金额
        public long CashFee { 
            get { return cashFee; } 
            set { 
                cashFee = value; 
                Parameters["cashFee"] = value; 
            } 
        }
        private long cashFee;

	    // required; 退款中需要退的金额，可以部分退款，但不可超过原始金额
        public long RefundFee { 
            get { return refundFee; } 
            set { 
                refundFee = value; 
                // No check in Validate relates RefundFee to TotalFee or CashFee; each amount only
                // gets its own bounds passed to CheckUtils.
                Parameters["refundFee"] = value; 
            } 
        }
        private long refundFee;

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

		public TradeRefundApplyRequest()
		{
			// Created before AccessToken is set, because that setter writes into this dictionary.
			this.Parameters = new Dictionary<string, Object>();
			this.AccessToken = string.Empty;
		}

		public TradeRefundApplyRequest(string accessToken)
		{
			this.Parameters = new Dictionary<string, Object>();
			this.AccessToken = accessToken;
		}


		public bool NeedSellerId
		{
			get
			{
				// True, so Execute adds sellerId before computing the signature.
				return true;
			}
		}

		public string GetApiPath()
		{
			return "/refund/apply";
		}

		public string GetSignType()
		{
			// RSA is written as signType into the dictionary that GenerateSign signs.
			return Constants.SIGN_TYPE_RSA;
		}

		public IDictionary<string, Object> GetParameters()
		{
			return this.Parameters;
		}

		public Type GetResponseType()
		{
			return typeof(TradeRefundApplyResponse);
		}

		/// <summary>
		/// Length limits are 1024 for notifyUrl and 64 for transactionId and refundNo. totalFee,
		/// cashFee and refundFee each get 1 and 100000000 as bounds, so an unset amount of 0 falls
		/// below the minimum.
		/// </summary>
		public void Validate()
		{
            CheckUtils.CheckNotEmpty(this.UserId, "userId");
            CheckUtils.CheckNotEmpty(this.NotifyUrl, "notifyUrl");
            CheckUtils.CheckMaxLength(this.NotifyUrl, 1024, "notifyUrl");
            CheckUtils.CheckNotEmpty(this.TransactionId, "transactionId");
            CheckUtils.CheckMaxLength(this.TransactionId, 64, "transactionId");
            CheckUtils.CheckNotEmpty(this.RefundNo, "refundNo");
            CheckUtils.CheckMaxLength(this.RefundNo, 64, "refundNo");
            CheckUtils.CheckNotEmpty(this.TotalFee, "totalFee");
            CheckUtils.CheckMaxValue(this.TotalFee, 100000000, "totalFee");
            CheckUtils.CheckMinValue(this.TotalFee, 1, "totalFee");
            CheckUtils.CheckNotEmpty(this.CashFee, "cashFee");
            CheckUtils.CheckMaxValue(this.CashFee, 100000000, "cashFee");
            CheckUtils.CheckMinValue(this.CashFee, 1, "cashFee");
            CheckUtils.CheckNotEmpty(this.RefundFee, "refundFee");
            CheckUtils.CheckMaxValue(this.RefundFee, 100000000, "refundFee");
            CheckUtils.CheckMinValue(this.RefundFee, 1, "refundFee");
		}
	}
}
