/*
 * Builds a call to the /order/push path carrying an order's ids, texts, times, detail URL and
 * trade status. Each setter stores its value in a backing field and writes it into Parameters
 * under a camel-case key. The two times are written as strings from StringUtils.Datetime2Str.
 * GetParameters hands that dictionary to DefaultLorlarixClient.Execute, while Validate reads the
 * values back through the getters. No seller id is added for this call.
 */
using System;
using System.Collections.Generic;
using Lorlarix.Api;

namespace Lorlarix.Api
{
    public class OrderOrderPushRequest : ILorlarixRequest<OrderOrderPushResponse>
	{
        // required; 
        public string AccessToken { 
            get { return accessToken; } 
            set { 
                accessToken = value; 
                // Assigning through the indexer overwrites an earlier value for the key. Setting a
                // property twice keeps only the last value.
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

	    // required; 订单ID，同一LorlaRix平台的同一个服务下，订单ID不可重复
        public string OrderId { 
            get { return orderId; } 
            set { 
                orderId = value; 
                Parameters["orderId"] = value; 
            } 
        }
        private string orderId;

	    // required; 订单所属服务，由LorlaRix分配，合作之间确定
        public string OrderService { 
            get { return orderService; } 
            set { 
                orderService = value; 
                Parameters["orderService"] = value; 
            } 
        }
        private string orderService;

	    // required; 订单的标题；不超过128
        public string OrderTitle { 
            get { return orderTitle; } 
            set { 
                orderTitle = value; 
                Parameters["orderTitle"] = value; 
            } 
        }
        private string orderTitle;

	    // required; 订单内容的简要描述；不超过512
        public string OrderShortInfo { 
            get { return orderShortInfo; } 
            set { 
                orderShortInfo = value; 
                Parameters["orderShortInfo"] = value; 
            } 
        }
        private string orderShortInfo;

	    // required; 关联业务系统的订单状态；不超过64
        public string OrderStatus { 
            get { return orderStatus; } 
            set { 
                orderStatus = value; 
                Parameters["orderStatus"] = value; 
            } 
        }
        private string orderStatus;

	    // 订单创建时间
        public DateTime OrderCreateTime { 
            get { return orderCreateTime; } 
            set { 
                orderCreateTime = value; 
                // The dictionary gets the formatted string, not the DateTime. The key appears only
                // once this setter runs, so an order whose create time was never set has no
                // orderCreateTime key.
                Parameters["orderCreateTime"] = StringUtils.Datetime2Str(value); 
            } 
        }
        private DateTime orderCreateTime;

	    // optional; 订单完成时间
        public DateTime OrderFinishTime { 
            get { return orderFinishTime; } 
            set { 
                orderFinishTime = value; 
                // Like OrderCreateTime: if never set, the optional finish time is absent from the
                // dictionary rather than sent as DateTime.MinValue.
                Parameters["orderFinishTime"] = StringUtils.Datetime2Str(value); 
            } 
        }
        private DateTime orderFinishTime;

	    // required; 订单详情页面地址
        public string OrderUrl { 
            get { return orderUrl; } 
            set { 
                orderUrl = value; 
                Parameters["orderUrl"] = value; 
            } 
        }
        private string orderUrl;

	    // 订单支付状态
        public string TradeStatus { 
            get { return tradeStatus; } 
            set { 
                tradeStatus = value; 
                Parameters["tradeStatus"] = value; 
            } 
        }
        private string tradeStatus;

        private IDictionary<string, Object> parameters;

		/// <summary>
		/// Replacing the dictionary here drops every value written so far, while the backing fields
		/// keep them. After that, fields and dictionary can disagree.
		/// </summary>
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

		public OrderOrderPushRequest()
		{
			// The dictionary must exist before AccessToken is set because its setter writes into
			// it. Reversing these two lines throws NullReferenceException.
			this.Parameters = new Dictionary<string, Object>();
			this.AccessToken = string.Empty;
		}

		public OrderOrderPushRequest(string accessToken)
		{
			this.Parameters = new Dictionary<string, Object>();
			this.AccessToken = accessToken;
		}


		/// <summary>
		/// False, so Execute adds no sellerId for this call.
		/// </summary>
		public bool NeedSellerId
		{
			get
			{
				return false;
			}
		}

		public string GetApiPath()
		{
			return "/order/push";
		}

		public string GetSignType()
		{
			// This value is sent as the signType parameter, inside the dictionary passed to
			// GenerateSign.
			return Constants.SIGN_TYPE_MD5;
		}

		public IDictionary<string, Object> GetParameters()
		{
			return this.Parameters;
		}

		public Type GetResponseType()
		{
			return typeof(OrderOrderPushResponse);
		}

		/// <summary>
		/// Checks run in the order written, and the names passed match the dictionary keys. Length
		/// limits are 64 for orderId, orderService and orderStatus, 128 for orderTitle, 512 for
		/// orderShortInfo and 1024 for orderUrl. AccessToken, the two times and tradeStatus are not
		/// passed to CheckUtils.
		/// </summary>
		public void Validate()
		{
	        CheckUtils.CheckNotEmpty(this.UserId, "userId");
            CheckUtils.CheckNotEmpty(this.OrderId, "orderId");
            CheckUtils.CheckMaxLength(this.OrderId, 64, "orderId");
            CheckUtils.CheckNotEmpty(this.OrderService, "orderService");
            CheckUtils.CheckMaxLength(this.OrderService, 64, "orderService");
            CheckUtils.CheckNotEmpty(this.OrderTitle, "orderTitle");
            CheckUtils.CheckMaxLength(this.OrderTitle, 128, "orderTitle");
            CheckUtils.CheckNotEmpty(this.OrderShortInfo, "orderShortInfo");
            CheckUtils.CheckMaxLength(this.OrderShortInfo, 512, "orderShortInfo");
            CheckUtils.CheckNotEmpty(this.OrderStatus, "orderStatus");
            CheckUtils.CheckMaxLength(this.OrderStatus, 64, "orderStatus");
            CheckUtils.CheckNotEmpty(this.OrderUrl, "orderUrl");
            CheckUtils.CheckMaxLength(this.OrderUrl, 1024, "orderUrl");
		}
	}
}
