/*
 * Entry point of the premium service. Nbgetpremium serialises the incoming Request to JSON and has
 * Newquotereq turn it into the quote engine's request. It posts that request to the URL in the
 * QuoteEngineAPI app setting and has NewquoteRes turn the reply into the portal's response string.
 * Exceptions from any step are rethrown with their original stack.
 */
using System;
using System.ServiceModel;



namespace GETNetPremium_Portal
{
    public class Service1 : IService1
    {       
        public string Nbgetpremium(Request request)
        {
            string quoteEngineResponse = string.Empty;
            string requestJson = string.Empty;
            string quoteEngineUrl = System.Configuration.ConfigurationManager.AppSettings.Get("QuoteEngineAPI");

            //Call the Service API Request/Response
            GethospitalDetails.APIRequest apiRequest = new GethospitalDetails.APIRequest();
            GethospitalDetails.DAL fc = new GethospitalDetails.DAL();
            string Premiumjson = string.Empty;
            string Premiumjsonreq = string.Empty;
           
            Newquotereq NCRequest = new Newquotereq();
            NewquoteRes NCResponse = new NewquoteRes();

            try
            {
                //Serialize Request
                requestJson = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(request);

                //Build the quote engine request
                Premiumjsonreq = NCRequest.quotereq(requestJson);

                //Post the request to the quote engine and get the JSON response
                apiRequest.callApi(quoteEngineUrl, Premiumjsonreq, ref quoteEngineResponse);
                // Every "200_" substring is removed from the engine text before it is parsed, and
                // again from the finished portal JSON.
                quoteEngineResponse = quoteEngineResponse.Replace("200_", "");

                //Build the portal response
                Premiumjson = NCResponse.newquoteres(quoteEngineResponse);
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
