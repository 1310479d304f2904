/*
 * Reply to /order/push with no fields of its own; read Parameters directly.
 */
using Lorlarix.Api;

namespace Lorlarix.Api
{
    public class OrderOrderPushResponse : LorlarixResponse
    {
	}
}
