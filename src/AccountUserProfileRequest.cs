/*
 * Describes a call to the /user/profile path whose only parameter is the access token. The token
 * is kept in a field and also in the Parameters dictionary. DefaultLorlarixClient.Execute copies
 * that dictionary, adds the common fields with sign type MD5, and posts it. No seller id is added,
 * and Validate checks nothing.
 */
using System;
using System.Collections.Generic;
using Lorlarix.Api;

namespace Lorlarix.Api
{
    public class AccountUserProfileRequest : ILorlarixRequest<AccountUserProfileResponse>
	{
        // required; 
        public string AccessToken { 
            get { return accessToken; } 
            set { 
                accessToken = value; 
                // Assigning through the indexer replaces an earlier value instead of throwing.
                // Parameters must already exist, so both constructors create the dictionary before
                // setting AccessToken.
                Parameters["accessToken"] = value; 
            } 
        }
        private string accessToken;

		private IDictionary<String, Object> parameters;

		public IDictionary<String, Object> Parameters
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

		public AccountUserProfileRequest()
		{
			this.Parameters = new Dictionary<String, Object>();
			// The default constructor still puts an accessToken key into the dictionary, holding
			// an empty string.
			this.AccessToken = string.Empty;
		}

		public AccountUserProfileRequest(string accessToken)
		{
			this.Parameters = new Dictionary<String, Object>();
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
			return "/user/profile";
		}

		public string GetSignType()
		{
			return Constants.SIGN_TYPE_MD5;
		}

		public IDictionary<String, Object> GetParameters()
		{
			return this.Parameters;
		}

		public Type GetResponseType()
		{
			return typeof(AccountUserProfileResponse);
		}

		public void Validate()
		{
		}
	}
}
