/*
 * Reads the /pay/create reply. The transaction id and pay string come back as text, empty when
 * absent. The trade status is converted to the TradePayResultResponse.TradeStatus enum.
 */
using System;
using Lorlarix.Api;

namespace Lorlarix.Api
{
    public class TradePayCreateResponse : LorlarixResponse
    {
	    // 支付订单关联的SDK订单编号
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

	    // 支付订单状态，无法解析时为TRADE_UNKNOWN
        public TradePayResultResponse.TradeStatus TradeStatus
        {
            get
            {
                if(this.Parameters == null || !this.Parameters.ContainsKey("tradeStatus"))
                {
                    // A missing status, or a null Parameters after an empty body, throws instead
                    // of returning a default, unlike the text getters. Read after Execute has
                    // returned, this ApiException is not wrapped.
                    throw new ApiException("parameters null");
                }
                try 
                {
                    // Enum.Parse accepts a member name or a number, so both "TRADE_SUCCESS" and
                    // "2" give TRADE_SUCCESS; a number with no member parses too, so it is checked.
                    TradePayResultResponse.TradeStatus value = (TradePayResultResponse.TradeStatus)Enum.Parse(typeof(TradePayResultResponse.TradeStatus), this.Parameters["tradeStatus"].ToString());
                    // For example, 9 parses to the value 9, which IsDefined rejects, so the result
                    // is TRADE_UNKNOWN.
                    return Enum.IsDefined(typeof(TradePayResultResponse.TradeStatus), value) ? value : TradePayResultResponse.TradeStatus.TRADE_UNKNOWN;
                }
                catch
                {
                    // Enum.Parse is case-sensitive by default. A lower-case name such as
                    // trade_success lands here as TRADE_UNKNOWN, as does any non-numeric text that
                    // names no member.
                    return TradePayResultResponse.TradeStatus.TRADE_UNKNOWN;
                }
            }
        }

	    // 调用支付宝, 提交此数据.
        public string PayStr
        {
            get
            {
                if(this.Parameters == null || !this.Parameters.ContainsKey("payStr"))
                {
                    return string.Empty;
                }
                return this.Parameters["payStr"].ToString();
            }
        }
	}
}
