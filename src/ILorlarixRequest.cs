using System;
using System.Collections.Generic;

namespace Lorlarix.Api
{
    /// <summary>
    /// One call of the open API; T is the response that DefaultLorlarixClient.Execute creates for it.
    /// </summary>
    public interface ILorlarixRequest<T> where T : LorlarixResponse
    {
        bool NeedSellerId { get; }

        string GetApiPath();

        string GetSignType();

        IDictionary<String, Object> GetParameters();

        Type GetResponseType();

        void Validate();
    }
}
