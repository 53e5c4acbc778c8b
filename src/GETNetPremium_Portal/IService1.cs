/*
 * Declares a WCF service contract with one POST operation that takes a JSON-bound Request and
 * returns a string.
 */
using System.ServiceModel;
using System.ServiceModel.Web;

namespace GETNetPremium_Portal
{
    [ServiceContract]
    public interface IService1
    {
        [OperationContract]
        [WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        string Nbgetpremium(Request request);
    }
}
