/*
 * Wraps a single error code and message, used as the errorList of PolCreationRespons.
 */
using System.Web;

namespace GETNetPremium_Portal
{
    public class ErrorList
    {
        public ErrorObject ErrorObject { get; set; }
    }

    public class ErrorObject
    {
        public string errorCode { get; set; }
        public string errormessage { get; set; }
    }
}
