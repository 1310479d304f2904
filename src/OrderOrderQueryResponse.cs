/*
 * Exposes the fields of an /order/query reply from the dictionary ParseFrom fills. String getters
 * return an empty string when Parameters is null or lacks the key; otherwise they call ToString on
 * the value. The two time getters return DateTime.MinValue in the same cases, and also when
 * Convert.ToDateTime cannot convert the value. A bad time therefore never throws from these
 * getters.
 */
using System;
using Lorlarix.Api;

namespace Lorlarix.Api
{
    public class OrderOrderQueryResponse : LorlarixResponse
    {
	    // 订单ID
        public string OrderId
        {
            get
            {
                // The null check comes first, so a response with an empty body reads as blank
                // instead of throwing.
                if(this.Parameters == null || !this.Parameters.ContainsKey("orderId"))
                {
                    return string.Empty;
                }
                return this.Parameters["orderId"].ToString();
            }
        }
	    // 订单所属服务
        public string OrderService
        {
            get
            {
                if(this.Parameters == null || !this.Parameters.ContainsKey("orderService"))
                {
                    return string.Empty;
                }
                return this.Parameters["orderService"].ToString();
            }
        }
	    // 订单的标题
        public string OrderTitle
        {
            get
            {
                if(this.Parameters == null || !this.Parameters.ContainsKey("orderTitle"))
                {
                    return string.Empty;
                }
                return this.Parameters["orderTitle"].ToString();
            }
        }
	    // 订单内容的简要描述
        public string OrderShortInfo
        {
            get
            {
                if(this.Parameters == null || !this.Parameters.ContainsKey("orderShortInfo"))
                {
                    return string.Empty;
                }
                return this.Parameters["orderShortInfo"].ToString();
            }
        }
	    // 关联业务系统的订单状态
        public string OrderStatus
        {
            get
            {
                if(this.Parameters == null || !this.Parameters.ContainsKey("orderStatus"))
                {
                    return string.Empty;
                }
                return this.Parameters["orderStatus"].ToString();
            }
        }
	    // 订单详情页面地址
        public string OrderUrl
        {
            get
            {
                if(this.Parameters == null || !this.Parameters.ContainsKey("orderUrl"))
                {
                    return string.Empty;
                }
                return this.Parameters["orderUrl"].ToString();
            }
        }
	    // 订单支付状态
        public string TradeStatus
        {
            get
            {
                if(this.Parameters == null || !this.Parameters.ContainsKey("tradeStatus"))
                {
                    return string.Empty;
                }
                // Read as plain text; unlike TradePayCreateResponse.TradeStatus, no enum
                // conversion is applied here.
                return this.Parameters["tradeStatus"].ToString();
            }
        }
	    // 订单创建时间
        public DateTime OrderCreateTime
        {
            get
            {
                if(this.Parameters == null || !this.Parameters.ContainsKey("orderCreateTime"))
                {
                    // DateTime.MinValue is returned both for a missing key and for an
                    // unconvertible value, so callers cannot tell the two apart.
                    return DateTime.MinValue;
                }
                try 
                {
                    // Convert.ToDateTime parses a string with the current culture's formats. The
                    // same reply text can succeed on one machine and fall back to MinValue on
                    // another.
                    return Convert.ToDateTime(this.Parameters["orderCreateTime"]);
                }
                catch
                {
                    // The bare catch swallows any conversion error. That includes
                    // InvalidCastException for a value such as a JSON number.
                    return DateTime.MinValue;
                }
            }
        }
	    // 订单完成时间
        public DateTime OrderFinishTime
        {
            get
            {
                if(this.Parameters == null || !this.Parameters.ContainsKey("orderFinishTime"))
                {
                    return DateTime.MinValue;
                }
                try 
                {
                    // Parsed the same way as OrderCreateTime, with the same culture dependence and
                    // fallback.
                    return Convert.ToDateTime(this.Parameters["orderFinishTime"]);
                }
                catch
                {
                    return DateTime.MinValue;
                }
            }
        }
	}
}
