/*
 * Runs each call end to end through a client against the StubPlatform fixture, one instance of
 * which xUnit shares across all tests in the class. Users come from the fixture by index. The
 * Query, Pay and Refund helpers build valid requests for user 0, so a test only changes what it
 * checks. Failures from the server are read as the error code of the inner ApiException.
 */
using System;
using Lorlarix.Api;
using Xunit;

namespace Lorlarix.Api.Tests
{
    public class PlatformJobsTests : IClassFixture<StubPlatform>
    {
        private readonly StubPlatform platform;

        public PlatformJobsTests(StubPlatform platform)
        {
            this.platform = platform;
        }

        [Fact]
        public void ProfileGivesTheTokensUser()
        {
            // User 1 is used here while the other tests use user 0, so a second account is checked
            // too.
            AccountUserProfileRequest request = new AccountUserProfileRequest(platform.User(1, "accessToken"));
            AccountUserProfileResponse profile = platform.Client().Execute(request);
            Assert.Equal(platform.User(1, "userId"), profile.UserId);
            Assert.Equal(platform.User(1, "phone"), profile.Phone);
            // The same request again, as a retry would send it.
            Assert.Equal(platform.User(1, "userId"), platform.Client().Execute(request).UserId);
        }

        [Fact]
        public void PushedOrderIsQueriedBack()
        {
            String token = platform.User(0, "accessToken");
            OrderOrderPushRequest push = new OrderOrderPushRequest(token);
            push.UserId = platform.User(0, "userId");
            push.OrderId = "O-1";
            push.OrderService = "books";
            // A non-ASCII title with an ampersand, and a URL with a query string, check that form
            // encoding and the JSON reply carry these values through unchanged.
            push.OrderTitle = "标题 & more";
            push.OrderShortInfo = "two books";
            push.OrderStatus = "PAID";
            push.OrderUrl = "http://seller/orders/O-1?x=1";
            // The time has no sub-second part, so exact equality is expected after the round trip.
            push.OrderCreateTime = new DateTime(2026, 3, 4, 5, 6, 7);
            platform.Client().Execute(push);

            OrderOrderQueryResponse order = platform.Client().Execute(Query(token, "O-1"));
            Assert.Equal("O-1", order.OrderId);
            Assert.Equal("标题 & more", order.OrderTitle);
            Assert.Equal("http://seller/orders/O-1?x=1", order.OrderUrl);
            Assert.Equal(new DateTime(2026, 3, 4, 5, 6, 7), order.OrderCreateTime);
            // GetResponseType is checked on a fresh request and makes no server call.
            Assert.Equal(typeof(OrderOrderQueryResponse), Query(token, "O-1").GetResponseType());

            // The helper keeps user 0 and the books service, so only the order id differs from the
            // pushed one.
            ApiException e = Assert.Throws<ApiException>(() => platform.Client().Execute(Query(token, "never-pushed")));
            Assert.Equal(Constants.ERROR_CODE_ARGUMENTS_INVALID, ((ApiException)e.InnerException).ErrorCode);
        }

        [Fact]
        public void PaymentIsCreated()
        {
            TradePayCreateResponse trade = platform.Client().Execute(Pay("N-7"));
            // Only the presence of an id is checked, since the value is chosen by the server.
            Assert.NotEqual("", trade.TransactionId);
            // The status is compared as an enum of TradePayResultResponse, so the reply text is
            // expected to be parsed into it.
            Assert.Equal(TradePayResultResponse.TradeStatus.TRADE_CREATE, trade.TradeStatus);
            Assert.Contains("tradeNo=N-7", trade.PayStr);
            Assert.Equal(typeof(TradePayCreateResponse), Pay("N-7").GetResponseType());
        }

        [Fact]
        public void RefundIsAppliedUpToTheTradesTotal()
        {
            String transactionId = platform.Client().Execute(Pay("N-8")).TransactionId;
            // The full 1200 is expected to pass and 1201 below to fail, so the limit includes the
            // trade's total itself.
            TradeRefundApplyResponse refund = platform.Client().Execute(Refund(transactionId, 1200));
            Assert.NotEqual("", refund.RefundId);
            Assert.Equal(TradeRefundResultResponse.RefundStatus.REFUND_PROCESSING, refund.RefundStatus);
            Assert.Equal(typeof(TradeRefundApplyResponse), Refund(transactionId, 1200).GetResponseType());

            ApiException e = Assert.Throws<ApiException>(() => platform.Client().Execute(Refund(transactionId, 1201)));
            Assert.Equal(Constants.ERROR_CODE_ARGUMENTS_INVALID, ((ApiException)e.InnerException).ErrorCode);
        }

        [Fact]
        public void SignaturesAreCheckedBothWays()
        {
            // Client with another secret builds a client whose requests are expected to be refused
            // with the signature code.
            ApiException e = Assert.Throws<ApiException>(() => platform.Client("another-secret").Execute(new AccountUserProfileRequest(platform.User(0, "accessToken"))));
            Assert.Equal(Constants.ERROR_CODE_SIGNATURE_INVALID, ((ApiException)e.InnerException).ErrorCode);

            // A payment made through a client given null and a different key file name is also
            // expected to fail with the signature code.
            e = Assert.Throws<ApiException>(() => platform.Client(null, "seller_public.xml").Execute(Pay("N-9")));
            Assert.Equal(Constants.ERROR_CODE_SIGNATURE_INVALID, ((ApiException)e.InnerException).ErrorCode);
        }

        /// <summary>
        /// The token comes from the caller, but UserId and OrderService are fixed to user 0 and
        /// books, matching the order pushed above.
        /// </summary>
        private OrderOrderQueryRequest Query(String token, String orderId)
        {
            OrderOrderQueryRequest query = new OrderOrderQueryRequest(token);
            query.UserId = platform.User(0, "userId");
            query.OrderId = orderId;
            query.OrderService = "books";
            return query;
        }

        /// <summary>
        /// TotalFee 1200 matches the refund helper's TotalFee and CashFee, so refunds are measured
        /// against this amount.
        /// </summary>
        private TradePayCreateRequest Pay(String tradeNo)
        {
            TradePayCreateRequest pay = new TradePayCreateRequest(platform.User(0, "accessToken"));
            pay.UserId = platform.User(0, "userId");
            pay.NotifyUrl = "http://seller/notify";
            pay.TradeNo = tradeNo;
            pay.TradeService = "books";
            pay.TradeName = "Two books";
            pay.TradeDesc = "two books";
            pay.TotalFee = 1200;
            pay.TradeStr = "tradeNo=" + tradeNo;
            return pay;
        }

        /// <summary>
        /// RefundNo is built from the fee, so the two refunds in one test get different numbers,
        /// F-1200 and F-1201.
        /// </summary>
        private TradeRefundApplyRequest Refund(String transactionId, long refundFee)
        {
            TradeRefundApplyRequest refund = new TradeRefundApplyRequest(platform.User(0, "accessToken"));
            refund.UserId = platform.User(0, "userId");
            refund.NotifyUrl = "http://seller/notify";
            refund.TransactionId = transactionId;
            refund.RefundNo = "F-" + refundFee;
            refund.TotalFee = 1200;
            refund.CashFee = 1200;
            refund.RefundFee = refundFee;
            return refund;
        }
    }
}
