/*
 * Checks that Execute rejects invalid requests and puts the validation ApiException inside the one
 * it throws. Each case starts from a valid refund or a minimal order push, breaks one field, and
 * asserts the inner error code and that the message names the field.
 */
using System;
using Lorlarix.Api;
using Xunit;

namespace Lorlarix.Api.Tests
{
    public class ClientChecksTests
    {
        // Validate runs before anything is sent, so no server listens at this address.
        private readonly DefaultLorlarixClient client = new DefaultLorlarixClient("http://localhost:9", "appkey", "secret", "seller", null, null);

        private static TradeRefundApplyRequest Refund()
        {
            TradeRefundApplyRequest request = new TradeRefundApplyRequest("token");
            request.UserId = "u1";
            request.NotifyUrl = "http://seller/notify";
            request.TransactionId = "T1";
            request.RefundNo = "R1";
            request.TotalFee = 100;
            request.CashFee = 100;
            request.RefundFee = 50;
            return request;
        }

        private ApiException Inner<T>(ILorlarixRequest<T> request) where T : LorlarixResponse
        {
            // Assert.IsType requires the inner exception to be exactly ApiException, not a
            // subclass, and fails when it is null.
            ApiException e = Assert.Throws<ApiException>(() => client.Execute(request));
            return Assert.IsType<ApiException>(e.InnerException);
        }

        [Fact]
        public void ExecuteRefusesABadRequestBeforeSending()
        {
            TradeRefundApplyRequest missing = Refund();
            // The test expects an empty RefundNo to be reported as missing rather than invalid.
            missing.RefundNo = "";
            ApiException inner = Inner(missing);
            Assert.Equal(Constants.ERROR_CODE_ARGUMENTS_MISSING, inner.ErrorCode);
            Assert.Contains("refundNo", inner.Message);

            OrderOrderPushRequest tooLong = new OrderOrderPushRequest("token");
            tooLong.UserId = "u1";
            // The push leaves OrderService and the other fields unset, yet the orderId length
            // error is expected, so the test relies on Validate checking orderId's length before
            // those fields.
            tooLong.OrderId = new string('9', 65);
            inner = Inner(tooLong);
            Assert.Equal(Constants.ERROR_CODE_ARGUMENTS_INVALID, inner.ErrorCode);
            Assert.Contains("orderId", inner.Message);

            TradeRefundApplyRequest overMax = Refund();
            // This is one over 100000000, the bound the test expects for refundFee.
            overMax.RefundFee = 100000001;
            inner = Inner(overMax);
            Assert.Equal(Constants.ERROR_CODE_ARGUMENTS_INVALID, inner.ErrorCode);
            Assert.Contains("refundFee", inner.Message);

            TradeRefundApplyRequest unset = Refund();
            // A zero CashFee is expected to be rejected as invalid, not as missing.
            unset.CashFee = 0;
            inner = Inner(unset);
            Assert.Equal(Constants.ERROR_CODE_ARGUMENTS_INVALID, inner.ErrorCode);
            Assert.Contains("cashFee", inner.Message);
        }
    }
}
