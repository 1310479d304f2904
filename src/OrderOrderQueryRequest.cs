/*
 * Builds a call to the /order/query path, identified by user id, order id and order service. It
 * follows the pattern of OrderOrderPushRequest: setters mirror each value into Parameters, which
 * Execute copies, and Validate reads the getters. Replies parse into OrderOrderQueryResponse.
 */
using System;
using System.Collections.Generic;
using Lorlarix.Api;

namespace Lorlarix.Api
{
    public class OrderOrderQueryRequest : ILorlarixRequest<OrderOrderQueryResponse>
	{
        // required; 
        public string AccessToken { 
            get { return accessToken; } 
            set { 
                accessToken = value; 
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

        private IDictionary<string, Object> parameters;

		/// <summary>
		/// A dictionary assigned here replaces every value written so far, while the backing fields
		/// keep theirs.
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

		public OrderOrderQueryRequest()
		{
			// Created before AccessToken is assigned, since that setter writes into this
			// dictionary.
			this.Parameters = new Dictionary<string, Object>();
			this.AccessToken = string.Empty;
		}

		public OrderOrderQueryRequest(string accessToken)
		{
			this.Parameters = new Dictionary<string, Object>();
			this.AccessToken = accessToken;
		}


		public bool NeedSellerId
		{
			get
			{
				return false;
			}
		}

		public string GetApiPath()
		{
			return "/order/query";
		}

		public string GetSignType()
		{
			// MD5 is sent as the signType parameter along with the other common fields Execute
			// adds.
			return Constants.SIGN_TYPE_MD5;
		}

		public IDictionary<string, Object> GetParameters()
		{
			return this.Parameters;
		}

		public Type GetResponseType()
		{
			return typeof(OrderOrderQueryResponse);
		}

		/// <summary>
		/// Length limits are 64 for orderId and orderService. userId only gets the emptiness check,
		/// and the access token is not passed to CheckUtils.
		/// </summary>
		public void Validate()
		{
	        CheckUtils.CheckNotEmpty(this.UserId, "userId");
            CheckUtils.CheckNotEmpty(this.OrderId, "orderId");
            CheckUtils.CheckMaxLength(this.OrderId, 64, "orderId");
            CheckUtils.CheckNotEmpty(this.OrderService, "orderService");
            CheckUtils.CheckMaxLength(this.OrderService, 64, "orderService");
		}
	}
}
