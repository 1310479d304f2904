/*
 * Runs five calls in order against one server and prints a line for each. It reads appkey,
 * appsecret, sellerId and the first user's accessToken from a JSON settings file, and loads the
 * seller's private key and the platform's public key as XML text. It then fetches the profile,
 * pushes an order, queries it back, creates a payment and applies a partial refund. The profile's
 * UserId feeds every later request, the query reuses the pushed order's id and service, and the
 * refund reuses the payment's TransactionId, so the calls cannot be reordered. An ApiException
 * from any call prints its message and inner error code and returns 1; other exceptions are not
 * caught here.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web.Script.Serialization;
using Lorlarix.Api;

namespace Lorlarix.Api.Example
{
    /// <summary>
    /// Runs each job once against a server: Example.exe [serverUrl] [platform.json] [keys folder].
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Each missing argument falls back to a default, so a run with no arguments targets a
            // local server and reads settings and keys from the stubs folder, relative to the
            // current directory.
            String serverUrl = args.Length > 0 ? args[0] : "http://127.0.0.1:8089";
            String settingsFile = args.Length > 1 ? args[1] : "stubs/platform.json";
            String keys = args.Length > 2 ? args[2] : "stubs/keys";
            var settings = (Dictionary<String, Object>)new JavaScriptSerializer().DeserializeObject(File.ReadAllText(settingsFile));
            // Only the first entry of users is used; an empty users array throws here, before any
            // call is made.
            var user = (Dictionary<String, Object>)((Object[])settings["users"])[0];
            String token = (String)user["accessToken"];
            ILorlarixClient client = new DefaultLorlarixClient(serverUrl.TrimEnd('/'), (String)settings["appkey"], (String)settings["appsecret"], (String)settings["sellerId"],
                File.ReadAllText(Path.Combine(keys, "seller_private.xml")), File.ReadAllText(Path.Combine(keys, "platform_public.xml")));
            try
            {
                AccountUserProfileResponse profile = client.Execute(new AccountUserProfileRequest(token));
                Console.WriteLine("profile: userId=" + profile.UserId + " phone=" + profile.Phone);

                // One timestamp becomes the suffix of the order id, trade number and refund
                // number, so each run uses new ids unless two runs start within the same second.
                String stamp = DateTime.Now.ToString("yyyyMMddHHmmss");
                OrderOrderPushRequest push = new OrderOrderPushRequest(token);
                push.UserId = profile.UserId;
                push.OrderId = "O" + stamp;
                push.OrderService = "demo";
                push.OrderTitle = "Example order";
                push.OrderShortInfo = "one example item";
                push.OrderStatus = "CREATED";
                push.OrderUrl = "http://seller.example/orders/O" + stamp;
                push.OrderCreateTime = DateTime.Now;
                // Nothing from the push reply is read; reaching the next line only means the call
                // did not throw.
                client.Execute(push);
                Console.WriteLine("order push: orderId=" + push.OrderId + " pushed");

                OrderOrderQueryRequest query = new OrderOrderQueryRequest(token);
                query.UserId = profile.UserId;
                query.OrderId = push.OrderId;
                query.OrderService = push.OrderService;
                OrderOrderQueryResponse order = client.Execute(query);
                Console.WriteLine("order query: orderId=" + order.OrderId + " title=" + order.OrderTitle + " status=" + order.OrderStatus
                    + " created=" + order.OrderCreateTime.ToString("yyyy-MM-dd HH:mm:ss"));

                TradePayCreateRequest pay = new TradePayCreateRequest(token);
                pay.UserId = profile.UserId;
                pay.NotifyUrl = "http://seller.example/notify/pay";
                pay.TradeNo = "N" + stamp;
                pay.TradeService = "demo";
                pay.TradeName = "Example item";
                pay.TradeDesc = "one example item";
                // The refund below repeats 1200 as TotalFee and CashFee and asks for 500 of it
                // back.
                pay.TotalFee = 1200;
                pay.TradeStr = "tradeNo=N" + stamp;
                TradePayCreateResponse trade = client.Execute(pay);
                Console.WriteLine("pay create: transactionId=" + trade.TransactionId + " tradeStatus=" + trade.TradeStatus + " payStr=" + trade.PayStr);

                TradeRefundApplyRequest refund = new TradeRefundApplyRequest(token);
                refund.UserId = profile.UserId;
                refund.NotifyUrl = "http://seller.example/notify/refund";
                // The TransactionId comes from the payment reply, which is why the refund has to
                // follow the payment.
                refund.TransactionId = trade.TransactionId;
                refund.RefundNo = "R" + stamp;
                refund.TotalFee = 1200;
                refund.CashFee = 1200;
                refund.RefundFee = 500;
                TradeRefundApplyResponse refunded = client.Execute(refund);
                Console.WriteLine("refund apply: refundId=" + refunded.RefundId + " refundStatus=" + refunded.RefundStatus);
                return 0;
            }
            catch(ApiException e)
            {
                // The error code is read from the inner exception; when there is none, or it is
                // not an ApiException, the word none is printed instead.
                ApiException inner = e.InnerException as ApiException;
                Console.WriteLine("failed: " + e.Message + " (error code " + (inner == null ? "none" : inner.ErrorCode) + ")");
                return 1;
            }
        }
    }
}
