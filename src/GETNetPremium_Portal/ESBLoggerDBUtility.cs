/*
 * Calls three HTTP services for a policy number and turns each JSON reply into a short string: one
 * POST for a health-returns amount and two GETs for renewal quotes. Every call fills an
 * ESBLoggerOBJ with the URI, request, times and either the response or the exception text. A
 * finally block then hands that object to CallAsyncSaveWebServiceLog, so a log row is queued
 * whether the call works or fails. Queued log and cross-reference inserts run on background tasks
 * that take turns on one static AutoResetEvent, so only one stored-procedure insert runs at a
 * time. The nested classes mirror the JSON replies for Json.NET.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace GETNetPremium_Portal
{
    public class ESBLoggerDBUtility
    {
        /// <summary>
        /// Returns the health-returns amount as the string the service sends, or "0.0" when the
        /// call fails, the reply cannot be read or no party matches. Passing "dummy" as the party
        /// code returns the policy-level balance instead of one party's latest month.
        /// </summary>
        public string MakeCallHRAmount(string pNo, string strPartyCode)
        {
            string uri = ConfigurationManager.AppSettings.Get("GetHRAPI");
            string strHRAmount = "0.0";
            // The body carries the current local time in dd/MM/yyyy HH:mm:ss form and a fresh GUID
            // as TODID, so no two calls send the same body; the policy number is spliced into the
            // string as given.
            string ReqMsg = "{\"Metadata\": {\"Sender\": {\"ServiceCode\": \"SRV027\",\"LogicalID\": \"BaNCS\"," +
               " \"TaskID\": \"PolicyWise Retrieval\",\"ReferenceID\": \"10023\"," +
               " \"CreationDateTime\": \"" + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + "\"," +
               "\"TODID\": \"" + Convert.ToString(Guid.NewGuid()) + "\"" +
               " } }, \"HRS_POLICYWISE_RETRIEVAL\":" +
               " { \"policy_number\":\"" + pNo + "\"," +
               "\"partyCode\": \"\"" +
               "  }" +
            "}";

            ESBLoggerOBJ objWBLog = new ESBLoggerOBJ();
            objWBLog.uri = uri;
            objWBLog.reqMsg = ReqMsg;
            objWBLog.reqDT = DateTime.Now;
            try
            {
                HttpWebRequest wr = (HttpWebRequest)WebRequest.Create(uri);
                wr.Method = "POST";
                wr.ContentType = "application/json";
                // The 15000 ms limit covers getting the request stream and the response; a timeout
                // throws WebException, which the catch below turns into the "0.0" result.
                wr.Timeout = 15000;
                Byte[] byteArray = Encoding.UTF8.GetBytes(ReqMsg);
                Stream dataStream = wr.GetRequestStream();
                dataStream.Write(byteArray, 0, byteArray.Length);
                dataStream.Close();

                string responseData;
                using (HttpWebResponse dataresponse = (HttpWebResponse)wr.GetResponse())
                    responseData = new StreamReader(dataresponse.GetResponseStream()).ReadToEnd();
                HRReturnResponse data = JsonConvert.DeserializeObject<HRReturnResponse>(responseData);

                // Response time and body are recorded before the reply is inspected, so a later
                // failure in the party lookup replaces resMsg with the exception text.
                objWBLog.respDT = DateTime.Now;
                objWBLog.resMsg = responseData.ToString();

                if (strPartyCode == "dummy")
                {
                    // A reply without the retrieval block keeps the "0.0" default.
                    if (data.HRS_POLICYWISE_RETRIEVAL != null)
                        strHRAmount = data.HRS_POLICYWISE_RETRIEVAL.hr_balance_policy_level;
                }
                else
                {
                    int numYears = 0, numMonths = 0;

                    // Only the first party whose code matches is read. Example: party P2 with
                    // years Y1, Y2, where Y2 holds months M1, M2, yields M2's
                    // cf_health_returns_prev_month. A matching party with no years or no months
                    // throws on the index of -1 and ends in the catch with "0.0".
                    foreach (partywisehrdetails partywisehrdetails in data.HRS_POLICYWISE_RETRIEVAL.partywise_hr_details)
                    {
                        if (partywisehrdetails.partyCode == strPartyCode)
                        {
                            numYears = partywisehrdetails.yearwise_hr_details.Count();
                            numMonths = partywisehrdetails.yearwise_hr_details[numYears - 1].monthwise_hr_details.Count();
                            strHRAmount = partywisehrdetails.yearwise_hr_details[numYears - 1].monthwise_hr_details[numMonths - 1].cf_health_returns_prev_month;
                            break;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                objWBLog.respDT = DateTime.Now;
                // Single quotes are stripped from the exception text before it is stored.
                objWBLog.resMsg = ex.ToString().Replace("'", "");
                System.Diagnostics.EventLog.WriteEntry("HRCall Exception", String.Format("Exception while calling " + uri + " API polNo : {0} and exceptnDetails : {1}", pNo, ex.Message));

            }
            finally
            {
                // Runs on success and on failure alike; the log write is only queued, and this
                // method does not wait for it.
                CallAsyncSaveWebServiceLog(objWBLog);
            }

            return strHRAmount;
        }

        public class Error
        {
            public string ErrorCode { get; set; }
            public string ErrorMessage { get; set; }
        }
        public class HRSPOLICYWISERETRIEVAL
        {
            public string policy_number { get; set; }
            public string hr_balance_policy_level { get; set; }
            public string cf_health_returns_on_renewal { get; set; }
            public List<partywisehrdetails> partywise_hr_details { get; set; }
        }
        public class partywisehrdetails
        {
            public string partyCode { get; set; }
            public string party_full_name { get; set; }
            public string reltionship_with_proposer { get; set; }
            public string hr_expiry_date { get; set; }
            public List<yearwisehrdetails> yearwise_hr_details { get; set; }
        }
        public class yearwisehrdetails
        {
            public string year { get; set; }
            public List<monthwisehrdetails> monthwise_hr_details { get; set; }
        }
        public class monthwisehrdetails
        {
            public string month { get; set; }
            public string cf_health_returns_prev_month { get; set; }
            public string no_of_times_hr_burnt { get; set; }
            public string healthy_heart_score { get; set; }
            public string fitness_assessment { get; set; }
            public string active_days { get; set; }
            public string hr_percentage { get; set; }
        }

        /// <summary>
        /// Root of the HR reply; MakeCallHRAmount reads HRS_POLICYWISE_RETRIEVAL and does not read
        /// Error.
        /// </summary>
        public class HRReturnResponse
        {
            public List<Error> Error { get; set; }
            public HRSPOLICYWISERETRIEVAL HRS_POLICYWISE_RETRIEVAL { get; set; }
        }

        #region Update Renewed Quote using PolicyNumber

        /// <summary>
        /// Calls MakeCallSplit once per comma-separated policy number and joins the results with
        /// commas. Example: "A,B," is trimmed to "A,B" and gives "rA,rB"; if rB is empty the joined
        /// "rA,," is trimmed to "rA". A null or empty input still splits into one empty number, so
        /// one call is made.
        /// </summary>
        public string GetCombiQuotes(string policyNo)
        {
            policyNo = (!string.IsNullOrEmpty(policyNo)) ? policyNo.TrimEnd(',') : string.Empty;
            List<string> PolicyNumbers = policyNo.Split(',').ToList<string>();
            string ListGetRenewedQuote = string.Empty;
            foreach (var policyNumber in PolicyNumbers)
            {
                ListGetRenewedQuote = ListGetRenewedQuote + MakeCallSplit(policyNumber) + ",";
            }
            return ListGetRenewedQuote.TrimEnd(',');
        }

        #endregion

        /// <summary>
        /// Maps the renewal-proposal reply for one policy to a string: a code-prefixed message
        /// ("HB|", "01|" or "02|") for cases the caller must report, a bare proposal number when
        /// one is found, or empty when no branch matches or the call throws. Domain "Group"
        /// switches to the group renewal endpoint.
        /// </summary>
        public string MakeCallSplit(string pNo, string domain = null)
        {
            string uri = string.Empty;
            if (!string.IsNullOrEmpty(domain) && domain == "Group")
            {
                uri = ConfigurationManager.AppSettings.Get("GetGRPRenewalProposalAPI");
            }
            else
            {
                uri = ConfigurationManager.AppSettings.Get("GetRenewalProposalAPI");

            } 
            string response = string.Empty;
            ESBLoggerOBJ objWBLog = new ESBLoggerOBJ();
            var URL = uri + "?policyNumber=" + pNo;
            System.Diagnostics.EventLog.WriteEntry("Url", URL);
            objWBLog.uri = URL;
            objWBLog.reqMsg = "";
            objWBLog.reqDT = System.DateTime.Now;
            try
            {


                HttpWebRequest wr = (HttpWebRequest)WebRequest.Create(URL);
                wr.Method = "GET";             
                // An empty WebProxy replaces the default system proxy, so the request goes
                // straight to the URL.
                wr.Proxy = new WebProxy();
                string responseData;
                using (HttpWebResponse dataresponse = (HttpWebResponse)wr.GetResponse())
                    responseData = new StreamReader(dataresponse.GetResponseStream()).ReadToEnd();
                GetrenewalPropslResp data = JsonConvert.DeserializeObject<GetrenewalPropslResp>(responseData);

                objWBLog.respDT = DateTime.Now;
                objWBLog.resMsg = responseData.ToString();


                // Response code 1001 is checked first and wins over any quotes present in the
                // reply.
                if (data.response.responseCode == "1001")
                {
                    response = ("HB|Not available in JARVIS");
                    System.Diagnostics.EventLog.WriteEntry("condition1", response);
                }
                else if ((data.renewedQuotes == null || (data.renewedQuotes != null && data.renewedQuotes.Count == 0)))
                {
                    response = ("01|There is no Renewed Quotes available for this policy number. Please contact our Customer Care.");
                    System.Diagnostics.EventLog.WriteEntry("condition2", response);
                }
                else if (data.renewedQuotes.Where(f => f.splitIndicator == "N").Select(a => a.childPolicyNumber).FirstOrDefault() != null)
                {
                    string policyNumber = data.renewedQuotes.Where(f => f.splitIndicator == "N").Select(a => a.childPolicyNumber).FirstOrDefault();
                    response = ("02|There is already active renewed Policy no : " + policyNumber + " available for the given policy number. Please contact our Customer Care.");
                    System.Diagnostics.EventLog.WriteEntry("condition3", response);
                }
                else if (data.renewedQuotes.Where(f => f.splitIndicator == "N").Select(a => a.childProposalNumber).FirstOrDefault() != null)
                {
                    response = data.renewedQuotes.Where(f => f.splitIndicator == "N").Select(a => a.childProposalNumber).FirstOrDefault();
                    System.Diagnostics.EventLog.WriteEntry("condition4", response);
                }
                else if (data.renewedQuotes.Where(f => f.splitIndicator == "Y")?.Select(a => a.childProposalNumber)?.FirstOrDefault() != null)
                {
                    response = data.renewedQuotes.Where(f => f.splitIndicator == "Y")?.Select(a => a.childProposalNumber).FirstOrDefault();
                    System.Diagnostics.EventLog.WriteEntry("condition5", response);
                }

            }
            catch (Exception ex)
            {
                // The failure goes to the event log and is not rethrown, so the caller gets an
                // empty string.
                objWBLog.respDT = DateTime.Now;
                objWBLog.resMsg = ex.ToString().Replace("'", "");
                System.Diagnostics.EventLog.WriteEntry("GetRenewalProposalAPI Exception", String.Format("Exception while calling " + URL + " API polNo : {0} and exceptnDetails : {1}", pNo, ex.Message));

            }
            finally
            {
                CallAsyncSaveWebServiceLog(objWBLog);
            }

            return response;
        }

        /// <summary>
        /// Returns the first entry of renewedQuotes from the renewal-details service, or empty when
        /// the list is empty. Unlike the other calls it rethrows after recording the error; the
        /// finally block queues the log before the exception reaches the caller.
        /// </summary>
        public string MakeCall(string pNo)
        {
            string uri = ConfigurationManager.AppSettings.Get("GetRenewalDetails");
            string response = string.Empty;
            ESBLoggerOBJ objWBLog = new ESBLoggerOBJ();
            var URL = uri + "?policyNumber=" + pNo;
            objWBLog.uri = URL;
            objWBLog.reqMsg = "";
            objWBLog.reqDT = DateTime.Now;
            try
            {


                HttpWebRequest wr = (HttpWebRequest)WebRequest.Create(URL);
                wr.Method = "GET";
                string responseData;
                using (HttpWebResponse dataresponse = (HttpWebResponse)wr.GetResponse())
                    responseData = new StreamReader(dataresponse.GetResponseStream()).ReadToEnd();
                GetRenewalDetailsResp data = JsonConvert.DeserializeObject<GetRenewalDetailsResp>(responseData);

                objWBLog.respDT = DateTime.Now;
                objWBLog.resMsg = responseData.ToString();

                response = data.renewedQuotes.Count > 0 ? data.renewedQuotes[0].ToString() : string.Empty;

            }
            catch (Exception ex)
            {
                objWBLog.respDT = DateTime.Now;
                objWBLog.resMsg = ex.ToString().Replace("'", "");
                throw ex;

            }
            finally
            {
                CallAsyncSaveWebServiceLog(objWBLog);
            }

            return response;
        }

        /// <summary>
        /// One renewal quote; splitIndicator "N" or "Y" decides which branch of MakeCallSplit reads
        /// it.
        /// </summary>
        public class RenewedQuote
        {
            public string childPolicyNumber { get; set; }
            public string childProposalNumber { get; set; }
            public string splitIndicator { get; set; }
        }

        public class Message
        {
            public string messageCode { get; set; }
            public string messageDescription { get; set; }
            public string messageType { get; set; }
        }
        public class Response
        {
            public string responseCode { get; set; }
            public string responseMessage { get; set; }
            public List<Message> messages { get; set; }
        }

        public class GetrenewalPropslResp
        {
            public string parentPolicyNumber { get; set; }
            public List<RenewedQuote> renewedQuotes { get; set; }
            public Response response { get; set; }
        }


        /// <summary>
        /// Same shape as GetrenewalPropslResp except that renewedQuotes holds plain strings, as
        /// MakeCall reads them.
        /// </summary>
        public class GetRenewalDetailsResp
        {
            public string parentPolicyNumber { get; set; }
            public List<string> renewedQuotes { get; set; }
            public Response response { get; set; }
        }

        #region "async method call"
        /// <summary>
        /// Hands the log object to SaveWebServiceLogAsync through a delegate's BeginInvoke with no
        /// callback, so the HTTP method returns without waiting for the insert.
        /// </summary>
        public void CallAsyncSaveWebServiceLog(ESBLoggerOBJ objWebServiceLog)
        {
            SaveWebServiceLogAsyncMethod objAsyncMethodCaller = new SaveWebServiceLogAsyncMethod(SaveWebServiceLogAsync);
            objAsyncMethodCaller.BeginInvoke(objWebServiceLog, null, null);
        }

        public delegate void SaveWebServiceLogAsyncMethod(ESBLoggerOBJ objWebServiceLog);
        /// <summary>
        /// Carries one call's record from the HTTP methods to DBServiceLog; reqMsg stays empty for
        /// the two GET calls.
        /// </summary>
        public class ESBLoggerOBJ
        {

            public string uri { get; set; }
            public string reqMsg { get; set; }
            public DateTime reqDT { get; set; }
            public string resMsg { get; set; }
            public DateTime respDT { get; set; }

        }

        /// <summary>
        /// Inserts one log row through usp_InsertServiceLog_v1 using the LogConnStr app setting.
        /// Errors are rethrown into the background task that runs this method.
        /// </summary>
        public void DBServiceLog(ESBLoggerOBJ obj)
        {
            SqlConnection cn = null;
            try
            {
                cn = new SqlConnection(ConfigurationManager.AppSettings.Get("LogConnStr"));
                SqlCommand cmd = new SqlCommand("usp_InsertServiceLog_v1", cn);
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@RequestUri", obj.uri);
                cmd.Parameters.AddWithValue("@RequestMessage", obj.reqMsg);
                cmd.Parameters.AddWithValue("@RequestDateTime", obj.reqDT);
                cmd.Parameters.AddWithValue("@ResponseMessage", obj.resMsg);
                cmd.Parameters.AddWithValue("@ResponseDateTime", obj.respDT);
                cn.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                cn.Close();
            }
        }

        /// <summary>
        /// Takes the same fire-and-forget path as CallAsyncSaveWebServiceLog but ends in
        /// DBxRefMissing.
        /// </summary>
        public void InsertCallAsyncxRefMissing(xREFMissingOBJ objxRefMissingLog)
        {
            SavexRefMMissingAsyncMethod objAsyncMethodCaller = new SavexRefMMissingAsyncMethod(SavexRefMMissingAsync);
            objAsyncMethodCaller.BeginInvoke(objxRefMissingLog, null, null);
        }

        public delegate void SavexRefMMissingAsyncMethod(xREFMissingOBJ xRefObj);

        public class xREFMissingOBJ
        {
            public string tableName { get; set; }
            public string keyName { get; set; }
            public string desc { get; set; }
            public string category { get; set; }
        }

        /// <summary>
        /// Inserts one missing cross-reference value through usp_Insert_xRef_MissingValues, using
        /// the "Str" connection string entry rather than the LogConnStr app setting that
        /// DBServiceLog uses.
        /// </summary>
        public void DBxRefMissing(xREFMissingOBJ obj)
        {
            SqlConnection cn = null;
            try
            {

                cn = new SqlConnection(ConfigurationManager.ConnectionStrings["Str"].ConnectionString);
                SqlCommand cmd = new SqlCommand("usp_Insert_xRef_MissingValues", cn);
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@tblName", obj.tableName);
                cmd.Parameters.AddWithValue("@keyName", obj.keyName);
                cmd.Parameters.AddWithValue("@desc", obj.desc);
                cmd.Parameters.AddWithValue("@Catgry", obj.category);
                cn.Open();
                cmd.ExecuteNonQuery();

            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                cn.Close();
            }
        }

        /// <summary>
        /// Last task started by this instance; it is kept only so that a finished one can be
        /// disposed before the next one is started.
        /// </summary>
        Task task = null;
        /// <summary>
        /// Guards the task field for this instance only; the order of inserts across instances
        /// comes from autoReset, not from this lock.
        /// </summary>
        readonly object taskLock = new object();

        /// <summary>
        /// Static and created signaled, so the first waiting task runs at once. Each WaitOne lets
        /// one task through, and the continuation's Set releases the next, so log and
        /// cross-reference inserts run one at a time across all instances.
        /// </summary>
        static AutoResetEvent autoReset = new AutoResetEvent(true);
        public void SaveWebServiceLogAsync(ESBLoggerOBJ objWebServiceLog)
        {
            try
            {
                lock (taskLock)
                {
                    if (task != null && task.IsCompleted)
                    {
                        task.Dispose();

                    }
                    // The field stores the continuation, which completes after Set. ContinueWith
                    // runs whether DBServiceLog succeeds or throws, so a failed insert still
                    // releases the event, and the insert's exception stays inside the faulted
                    // inner task.
                    task = Task.Factory.StartNew(() =>
                    {
                        autoReset.WaitOne();
                        DBServiceLog(objWebServiceLog);
                    })

                    .ContinueWith(t => autoReset.Set());
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Mirrors SaveWebServiceLogAsync for cross-reference rows and shares its lock, task field
        /// and event, so the two kinds of insert wait behind each other.
        /// </summary>
        public void SavexRefMMissingAsync(xREFMissingOBJ objxRefMissingLog)
        {
            try
            {
                lock (taskLock)
                {
                    if (task != null && task.IsCompleted)
                    {
                        task.Dispose();

                    }
                    task = Task.Factory.StartNew(() =>
                    {
                        autoReset.WaitOne();
                        DBxRefMissing(objxRefMissingLog);
                    })

                    .ContinueWith(t => autoReset.Set());
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

    }
}
