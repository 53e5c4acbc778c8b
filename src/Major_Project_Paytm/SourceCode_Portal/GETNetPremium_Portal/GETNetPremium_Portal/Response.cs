using System.Web;

namespace GETNetPremium_Portal
{
    public class Response
    {
        public PolCreationRespons PolCreationRespons { get; set; }
        public ReceiptCreationResponse ReceiptCreationResponse { get; set; }
    }

    public class Res
    {
        public Response Response { get; set; }
    }
}
