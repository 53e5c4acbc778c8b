/*
 * Sends a JSON body by HTTP POST and hands back the status code and body text together through a
 * ref string, so a 200 answer with body ok yields "200_ok".
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace GethospitalDetails
{
    public class APIRequest
    {
        // Posts the JSON to the url; response is the HTTP status code, "_", then the body
        public void callApi(string url, string json, ref string response)
        {
            HttpWebRequest wr = (HttpWebRequest)WebRequest.Create(url);
            wr.Method = "POST";
            wr.ContentType = "application/json";
            Byte[] byteArray = Encoding.UTF8.GetBytes(json);
            using (Stream dataStream = wr.GetRequestStream())
                dataStream.Write(byteArray, 0, byteArray.Length);

            HttpWebResponse dataresponse;
            // Only a WebException that carries a server response is caught; timeouts or refused
            // connections have none and escape to the caller.
            try
            {
                dataresponse = (HttpWebResponse)wr.GetResponse();
            }
            catch (WebException ex) when (ex.Response != null)
            {
                // A 4xx or 5xx answer arrives as a WebException, and its attached response is read
                // like a success, so error bodies still reach the caller with their code.
                dataresponse = (HttpWebResponse)ex.Response;
            }
            using (dataresponse)
            using (StreamReader reader = new StreamReader(dataresponse.GetResponseStream()))
                response = (int)dataresponse.StatusCode + "_" + reader.ReadToEnd();
        }
    }
}
