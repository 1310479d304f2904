/*
 * Declares one generic call that sends a request and returns its typed response.
 */
namespace Lorlarix.Api
{
    public interface ILorlarixClient
    {
        T Execute<T>(ILorlarixRequest<T> request) where T : LorlarixResponse;
    }
}
