/*
 * Res.Response holds a Response1, which pairs a policy creation result with a receipt result.
 */
using System.Web;

namespace GETNetPremium_Portal
{
    public class Response1
    {
        public PolCreationRespons PolCreationRespons { get; set; }
        public ReceiptCreationResponse ReceiptCreationResponse { get; set; }
    }

    public class Res
    {
        public Response1 Response { get; set; }
    }
}
