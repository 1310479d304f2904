/*
 * Reads the user id and phone number from the reply dictionary that LorlarixResponse.ParseFrom
 * fills. Each getter returns an empty string when the dictionary is null or lacks the key.
 */
using Lorlarix.Api;

namespace Lorlarix.Api
{
    public class AccountUserProfileResponse : LorlarixResponse
    {
	    // 统一用户Id
        public string UserId
        {
            get
            {
                if(this.Parameters == null || !this.Parameters.ContainsKey("userId"))
                {
                    return string.Empty;
                }
                // A non-string JSON value, such as a number, is turned into text by ToString.
                return this.Parameters["userId"].ToString();
            }
        }
	    // 统一用户Id关联的手机号
        public string Phone
        {
            get
            {
                if(this.Parameters == null || !this.Parameters.ContainsKey("phone"))
                {
                    return string.Empty;
                }
                return this.Parameters["phone"].ToString();
            }
        }
	}
}
