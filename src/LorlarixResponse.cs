/*
 * Base for all reply types. Execute sets Body to the raw reply text and then calls ParseFrom.
 * ParseFrom turns the JSON object into the Parameters dictionary that subclass getters read, and
 * throws when the result field is not SUCCESS.
 */
using System;
using System.Collections.Generic;
using System.Web.Script.Serialization;

namespace Lorlarix.Api
{
    [Serializable]
    public abstract class LorlarixResponse
    {
        private String body;

        private IDictionary<String, Object> parameters;

        public String Body
        {
            get { return body; }
            set { this.body = value; }
        }

        public IDictionary<String, Object> Parameters
        {
            get { return parameters; }
            set { this.parameters = value; }
        }

        private const String RESULT = "result";
        private const String ERROR_CODE = "errorCode";
        private const String ERROR_MESSAGE = "errorMessage";

        public void ParseFrom()
        {
            // An empty or null body returns without setting Parameters. Parameters stays null, and
            // subclass getters fall back to their defaults.
            if(string.IsNullOrEmpty(this.Body))
            {
                return;
            }

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            // JavaScriptSerializer yields a Dictionary for a JSON object. An array or scalar reply
            // fails this cast with InvalidCastException.
            Parameters = (Dictionary<String, Object>)serializer.DeserializeObject(this.Body);

            Object result;
            Parameters.TryGetValue(RESULT, out result);

            if(!Constants.RESULT_SUCCESS.Equals(result.ToString()))
            {
                Object errorCode;
                Parameters.TryGetValue(ERROR_CODE, out errorCode);

                Object errorMsg;
                Parameters.TryGetValue(ERROR_MESSAGE, out errorMsg);

    	        // Parameters is already set when this throws, so the parsed error reply stays on
    	        // the object.
    	        throw new ApiException(errorCode.ToString(), errorMsg.ToString());
            }
        }
    }
}
