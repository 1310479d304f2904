/*
 * Formats a DateTime with Constants.DATE_TIME_FORMAT under the current culture.
 */
using System;

namespace Lorlarix.Api
{
    public static class StringUtils
    {
        public static String Datetime2Str(DateTime value)
        {
            return value.ToString(Constants.DATE_TIME_FORMAT);
        }
    }
}
