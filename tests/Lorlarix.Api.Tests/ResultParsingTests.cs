/*
 * Checks how replies parse their JSON Body on ParseFrom: a pay reply fills its ids and fees, a
 * refund reply reads its status by name or by number, and a FAIL reply throws an ApiException.
 */
using System;
using Lorlarix.Api;
using Xunit;

namespace Lorlarix.Api.Tests
{
    public class ResultParsingTests
    {
        [Fact]
        public void PayResultGivesItsFeesAndIds()
        {
            // Fee forms are mixed: totalFee and settleFee are JSON numbers while cashFee is a
            // quoted string, yet all three come back as integers.
            TradePayResultResponse response = new TradePayResultResponse
            {
                Body = "{\"result\":\"SUCCESS\",\"tradeNo\":\"N-1\",\"transactionId\":\"T-9\",\"totalFee\":1200,\"cashFee\":\"1000\",\"settleFee\":990}"
            };
            response.ParseFrom();
            Assert.Equal("N-1", response.TradeNo);
            Assert.Equal("T-9", response.TransactionId);
            Assert.Equal(1200, response.TotalFee);
            Assert.Equal(1000, response.CashFee);
            Assert.Equal(990, response.SettleFee);
        }

        /// <summary>
        /// The status goes into the JSON as written, so a quoted value is a name and a bare one a
        /// number: 2 maps to REFUND_FAIL, and an unrecognised name such as REFUNDED gives
        /// REFUND_UNKNOWN, not an error.
        /// </summary>
        [Theory]
        [InlineData("\"REFUND_SUCCESS\"", TradeRefundResultResponse.RefundStatus.REFUND_SUCCESS)]
        [InlineData("2", TradeRefundResultResponse.RefundStatus.REFUND_FAIL)]
        [InlineData("\"REFUNDED\"", TradeRefundResultResponse.RefundStatus.REFUND_UNKNOWN)]
        public void RefundResultReadsTheStatusByNameOrNumber(string status, TradeRefundResultResponse.RefundStatus expected)
        {
            TradeRefundResultResponse response = new TradeRefundResultResponse
            {
                Body = "{\"result\":\"SUCCESS\",\"refundId\":\"F-3\",\"refundFee\":300,\"refundStatus\":" + status + "}"
            };
            response.ParseFrom();
            Assert.Equal("F-3", response.RefundId);
            Assert.Equal(300, response.RefundFee);
            Assert.Equal(expected, response.getRefundStatus());
        }

        [Fact]
        public void FailReplyThrowsItsCodeAndMessage()
        {
            TradePayResultResponse response = new TradePayResultResponse
            {
                Body = "{\"result\":\"FAIL\",\"errorCode\":\"2\",\"errorMessage\":\"no such trade\"}"
            };
            ApiException e = Assert.Throws<ApiException>(() => response.ParseFrom());
            Assert.Equal("2", e.ErrorCode);
            Assert.Equal("no such trade", e.ErrorMsg);
            // Message joins code and text with a colon, so 2 and no such trade give 2:no such
            // trade.
            Assert.Equal("2:no such trade", e.Message);
        }
    }
}
