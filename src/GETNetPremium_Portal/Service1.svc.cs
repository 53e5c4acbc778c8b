using System;
using System.Collections;
using System.ServiceModel;



namespace GETNetPremium_Portal
{
    public class Service1 : IService1
    {       
        public string Nbgetpremium(Request request)
        {
            string ILGAPIRes1 = string.Empty;
            string ILGAPIReq1 = string.Empty;
            string httpreq2 = string.Empty;
            string ILGUAT_X_IBM_Client_Id = System.Configuration.ConfigurationManager.AppSettings.Get("QuoteEngineAPI");

            //Call the Service API Request/Response
            GethospitalDetails.APIRequest ch1 = new GethospitalDetails.APIRequest();
            Hashtable hs1 = new Hashtable();
            GethospitalDetails.DAL fc = new GethospitalDetails.DAL();
            string Premiumjson = string.Empty;
            string Premiumjsonreq = string.Empty;
           
            Newquotereq NCRequest = new Newquotereq();
            NewquoteRes NCResponse = new NewquoteRes();

            try
            {
                //Serialize Request
                httpreq2 = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(request).ToString();

                //Build the quote engine request
                Premiumjsonreq = NCRequest.quotereq(httpreq2);

                //Post the request to the quote engine and get the JSON response
                ch1.callApi(ILGUAT_X_IBM_Client_Id, Premiumjsonreq, ref ILGAPIRes1);
                ILGAPIRes1 = ILGAPIRes1.Replace("200_", "");

                //Build the portal response
                Premiumjson = NCResponse.newquoteres(ILGAPIRes1);
                Premiumjson = Premiumjson.Replace("200_", "");

                return Premiumjson;
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                throw;
            }
        }
       
    }
}
