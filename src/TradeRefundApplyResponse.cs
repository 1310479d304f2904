/*
 * Reads the /refund/apply reply. The refund id comes back as text, empty when absent. The refund
 * status is converted to the TradeRefundResultResponse.RefundStatus enum.
 */
using System;
using Lorlarix.Api;

namespace Lorlarix.Api
{
    public class TradeRefundApplyResponse : LorlarixResponse
    {
	    // 申请退款成功的标识
        public string RefundId
        {
            get
            {
                if(this.Parameters == null || !this.Parameters.ContainsKey("refundId"))
                {
                    return string.Empty;
                }
                return this.Parameters["refundId"].ToString();
            }
        }

	    // 退款状态 0: 退款中, 1: 退款成功, 2: 退款失败, 3: 未知
        public TradeRefundResultResponse.RefundStatus RefundStatus
        {
            get
            {
                if(this.Parameters == null || !this.Parameters.ContainsKey("refundStatus"))
                {
                    // A missing refundStatus, or a null Parameters after an empty body, throws
                    // rather than returning REFUND_UNKNOWN.
                    throw new ApiException("parameters null");
                }
                try 
                {
                    TradeRefundResultResponse.RefundStatus value = (TradeRefundResultResponse.RefundStatus)Enum.Parse(typeof(TradeRefundResultResponse.RefundStatus), this.Parameters["refundStatus"].ToString());
                    // For example, 1 gives REFUND_SUCCESS. 7 parses to the value 7, which
                    // IsDefined rejects, giving REFUND_UNKNOWN. refund_success fails the
                    // case-sensitive parse and is caught below.
                    return Enum.IsDefined(typeof(TradeRefundResultResponse.RefundStatus), value) ? value : TradeRefundResultResponse.RefundStatus.REFUND_UNKNOWN;
                }
                catch
                {
                    return TradeRefundResultResponse.RefundStatus.REFUND_UNKNOWN;
                }
            }
        }

	}
}
