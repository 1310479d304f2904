/*
 * Reads a refund result reply. Transaction id, refund number and refund id come back as text,
 * defaulting to empty, and the three amounts as long values, defaulting to 0. The refund status
 * comes through getRefundStatus, a method rather than a property. The file declares the
 * RefundStatus enum that TradeRefundApplyResponse also converts into; its numbering differs from
 * TradePayResultResponse.TradeStatus, where unknown is 5 rather than 3.
 */
using System;
using Lorlarix.Api;

namespace Lorlarix.Api
{
    public class TradeRefundResultResponse : LorlarixResponse
    {
	    // 退款交易的交易号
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

	    // 退款申请的编号
        public string RefundNo
        {
            get
            {
                if(this.Parameters == null || !this.Parameters.ContainsKey("refundNo"))
                {
                    return string.Empty;
                }
                return this.Parameters["refundNo"].ToString();
            }
        }

	    // 交易退款的标识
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

	    // 订单总金额
        public long TotalFee
        {
            get
            {
                if(this.Parameters == null || !this.Parameters.ContainsKey("totalFee"))
                {
                    return 0;
                }
                // Convert.ToInt64 rounds a decimal JSON value to the nearest integer with ties to
                // even, and throws FormatException for non-numeric text. Neither case is caught
                // here.
                return Convert.ToInt64(this.Parameters["totalFee"]);
            }
        }

        // 用户在交易中支付的金额
        public long CashFee
        {
            get
            {
                if(this.Parameters == null || !this.Parameters.ContainsKey("cashFee"))
                {
                    return 0;
                }
                return Convert.ToInt64(this.Parameters["cashFee"]);
            }
        }

        // 退款的总金额
        public long RefundFee
        {
            get
            {
                if(this.Parameters == null || !this.Parameters.ContainsKey("refundFee"))
                {
                    return 0;
                }
                return Convert.ToInt64(this.Parameters["refundFee"]);
            }
        }

        // 退款状态 0: 退款中, 1: 退款成功, 2: 退款失败, 3: 未知
        public RefundStatus getRefundStatus()
        {
            // Throws ApiException when the status is missing. Callers that may see an empty body
            // must expect an exception here rather than REFUND_UNKNOWN.
            if(this.Parameters == null || !this.Parameters.ContainsKey("refundStatus"))
            {
                throw new ApiException("parameters null");
            }
            try 
            {
                // Enum.Parse accepts a member name or a number, so both 0 and REFUND_PROCESSING
                // give REFUND_PROCESSING.
                RefundStatus value = (RefundStatus)Enum.Parse(typeof(RefundStatus), this.Parameters["refundStatus"].ToString());
                return Enum.IsDefined(typeof(RefundStatus), value) ? value : RefundStatus.REFUND_UNKNOWN;
            }
            catch
            {
                // Any parse failure, such as lower-case or unrecognised text, becomes
                // REFUND_UNKNOWN.
                return RefundStatus.REFUND_UNKNOWN;
            }
        }

	    // 退款状态 0: 退款中, 1: 退款成功, 2: 退款失败, 3: 未知
        public enum RefundStatus
        {
            // 退款中
            REFUND_PROCESSING = 0,
            // 退款成功
		    REFUND_SUCCESS = 1,
            // 退款失败
		    REFUND_FAIL = 2,
            // 未知
		    REFUND_UNKNOWN = 3
        }
	}
}
