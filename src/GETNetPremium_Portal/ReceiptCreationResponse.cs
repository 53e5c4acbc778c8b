/*
 * Receipt result fields, all strings, carried beside PolCreationRespons in Response1 with their
 * own error number and message.
 */
using System.Web;

namespace GETNetPremium_Portal
{
    public class ReceiptCreationResponse
    {
        public string errorMessage { get; set; }
        public string errorNumber { get; set; }
        public string ReceiptNumber { get; set; }
        public string ReceiptAmount { get; set; }
        public string ExcessAmount { get; set; }
    }
}
