using System;

namespace Lorlarix.Api
{
    /// <summary>
    /// Shared constant values; the error codes are strings and are compared as text, not numbers.
    /// </summary>
    public class Constants
    {
	    //系统参数
	    public const String DATE_TIME_FORMAT = "yyyyMMddHHmmss";
	    public const String DATE_TIMEZONE = "GMT+8";

	    //公共请求参数
	    public const String API_VERSION = "1.0";
	    public const String CHARSET_UTF8 = "UTF-8";

	    //签名类型
	    public const String SIGN_TYPE_MD5 = "MD5";
	    public const String SIGN_TYPE_RSA = "RSA";

	    //签名算法
	    public const String SIGN_ALGORITHMS = "SHA1WithRSA";

	    //SDK版本
	    public const String SDK_VERSION = "20150704";

	    /// <summary>
	    /// Compared with the reply's "result" field, case-sensitively; any other value makes
	    /// LorlarixResponse.ParseFrom throw.
	    /// </summary>
	    public const String RESULT_SUCCESS = "SUCCESS";
	    public const String RESULT_FAIL = "FAIL";

		public const String CONTENT_ENCODING_GZIP = "gzip";

		// 客户端参数错误
		public const String ERROR_CODE_ARGUMENTS_MISSING = "1";
		public const String ERROR_CODE_ARGUMENTS_INVALID = "2";
		// 签名错误
        public const String ERROR_CODE_SIGNATURE_INVALID = "3";
    }
}
