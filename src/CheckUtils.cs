/*
 * Provides argument guards that throw an ApiException coded ERROR_CODE_ARGUMENTS_MISSING when a
 * value is absent, and ERROR_CODE_ARGUMENTS_INVALID when it breaks a length or numeric bound.
 */
using System;

namespace Lorlarix.Api
{
    /// <summary>
    /// The checks that the requests run in Validate; each throws an ApiException whose message
    /// names the field.
    /// </summary>
    public static class CheckUtils
    {
        public static void CheckNotEmpty(string value, string fieldName)
        {
            if(string.IsNullOrEmpty(value))
            {
                throw new ApiException(Constants.ERROR_CODE_ARGUMENTS_MISSING, "missing required argument: " + fieldName);
            }
        }

        /// <summary>
        /// The Object overload only tests for null, so a boxed zero passes; a string argument binds
        /// to the string overload instead, where empty also fails.
        /// </summary>
        public static void CheckNotEmpty(Object value, string fieldName)
        {
            if(value == null)
            {
                throw new ApiException(Constants.ERROR_CODE_ARGUMENTS_MISSING, "missing required argument: " + fieldName);
            }
        }

        /// <summary>
        /// A null value passes this check and is left to CheckNotEmpty. With maxLength 64, a
        /// 65-character value throws; length counts UTF-16 chars.
        /// </summary>
        public static void CheckMaxLength(string value, int maxLength, string fieldName)
        {
            if(value != null && value.Length > maxLength)
            {
                throw new ApiException(Constants.ERROR_CODE_ARGUMENTS_INVALID, "invalid argument: the length of " + fieldName + " is over " + maxLength);
            }
        }

        /// <summary>
        /// Both bounds are inclusive: a value equal to maxValue, or below to minValue, passes.
        /// </summary>
        public static void CheckMaxValue(long value, long maxValue, string fieldName)
        {
            if(value > maxValue)
            {
                throw new ApiException(Constants.ERROR_CODE_ARGUMENTS_INVALID, "invalid argument: " + fieldName + " is over " + maxValue);
            }
        }

        public static void CheckMinValue(long value, long minValue, string fieldName)
        {
            if(value < minValue)
            {
                throw new ApiException(Constants.ERROR_CODE_ARGUMENTS_INVALID, "invalid argument: " + fieldName + " is under " + minValue);
            }
        }
    }
}
