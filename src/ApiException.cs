/*
 * Exception used for validation, transport and server errors. Only the two-string constructor
 * fills ErrorCode and ErrorMsg; every other constructor leaves them null.
 */
using System;
using System.Web.Script.Serialization;

namespace Lorlarix.Api
{
    public class ApiException : Exception
    {
	    private String errorCode;
	    private String errorMsg;
		
		public ApiException()
		{
		}
		
		public ApiException(String message):base(message)
		{
		}
		
		protected ApiException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
		
		public ApiException(String message, Exception innerException):base(message, innerException)
		{
		}

	    /// <summary>
	    /// The message joins both parts with a colon: code 3 and message bad sign give 3:bad sign.
	    /// </summary>
	    public ApiException(String errorCode, String errorMsg):base(errorCode + ":" + errorMsg)
		{
		    this.errorCode = errorCode;
		    this.errorMsg = errorMsg;
	    }

	    public String ErrorCode
	    {
		    get { return errorCode; }
	    }

	    public String ErrorMsg
	    {
		    get { return errorMsg; }
	    }
    }
}
