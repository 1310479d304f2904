/*
 * Reads a pay result reply. Ids, names and descriptions come back as text, defaulting to empty.
 * The three amounts come back as long values, defaulting to 0 when Parameters is null or the key
 * is missing. The file also declares the TradeStatus enum that TradePayCreateResponse converts its
 * tradeStatus value into.
 */
using System;
using Lorlarix.Api;

namespace Lorlarix.Api
{
    public class TradePayResultResponse : LorlarixResponse
    {
	    // 支付类型
        public string PaymentType
        {
            get
            {
                if(this.Parameters == null || !this.Parameters.ContainsKey("paymentType"))
                {
                    return string.Empty;
                }
                // ToString covers JSON numbers too, so a numeric paymentType still reads as text.
                return this.Parameters["paymentType"].ToString();
            }
        }

	    // 商家订单编号
        public string TradeNo
        {
            get
            {
                if(this.Parameters == null || !this.Parameters.ContainsKey("tradeNo"))
                {
                    return string.Empty;
                }
                return this.Parameters["tradeNo"].ToString();
            }
        }

	    // 服务名称
        public string TradeService
        {
            get
            {
                if(this.Parameters == null || !this.Parameters.ContainsKey("tradeService"))
                {
                    return string.Empty;
                }
                return this.Parameters["tradeService"].ToString();
            }
        }

	    // 商品名称
        public string TradeName
        {
            get
            {
                if(this.Parameters == null || !this.Parameters.ContainsKey("tradeName"))
                {
                    return string.Empty;
                }
                return this.Parameters["tradeName"].ToString();
            }
        }

	    // 商品详情
        public string TradeDesc
        {
            get
            {
                if(this.Parameters == null || !this.Parameters.ContainsKey("tradeDesc"))
                {
                    return string.Empty;
                }
                return this.Parameters["tradeDesc"].ToString();
            }
        }

	    // 商家预付总金额，单位为分
        public long TotalFee
        {
            get
            {
                if(this.Parameters == null || !this.Parameters.ContainsKey("totalFee"))
                {
                    // 0 is returned for a missing key, which reads the same as a real amount of
                    // zero.
                    return 0;
                }
                // Convert.ToInt64 accepts the int, long or decimal that JavaScriptSerializer
                // produces, as well as numeric strings. A decimal is rounded to the nearest
                // integer with ties to even. Text that is not a whole number throws
                // FormatException out of this getter.
                return Convert.ToInt64(this.Parameters["totalFee"]);
            }
        }

	    // 商家请求支付金额，单位为分
        public long CashFee
        {
            get
            {
                if(this.Parameters == null || !this.Parameters.ContainsKey("cashFee"))
                {
                    return 0;
                }
                // Same conversion as TotalFee, so 12.5 arriving as a JSON number becomes 12.
                return Convert.ToInt64(this.Parameters["cashFee"]);
            }
        }

        public long SettleFee
        {
            get
            {
                if(this.Parameters == null || !this.Parameters.ContainsKey("settleFee"))
                {
                    return 0;
                }
                // This amount has no unit comment; it converts and defaults like TotalFee and
                // CashFee.
                return Convert.ToInt64(this.Parameters["settleFee"]);
            }
        }

	    // 交易号
        public string TransactionId
        {
            get
            {
                if(this.Parameters == null || !this.Parameters.ContainsKey("transactionId"))
                {
                    return string.Empty;
                }
                return this.Parameters["transactionId"].ToString();
            }
        }

	    // 支付订单状态
        public enum TradeStatus
        {
            // 待支付
            TRADE_CREATE = 0,
            // 交易处理中
		    TRADE_DEALING = 1,
            // 交易成功
		    TRADE_SUCCESS = 2,
            // 交易结束
		    TRADE_FINISH = 3,
            // 交易关闭
		    TRADE_CLOSED = 4,
            // 未知
		    TRADE_UNKNOWN = 5
        };
	}
}
