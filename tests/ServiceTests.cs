/*
 * End-to-end tests of the premium quote service and of the ESB logger's renewal and health-return
 * calls. A quote request is built from JSON as the host would bind it, sent to
 * Service1.Nbgetpremium, and the JSON string it returns is parsed back into Response1. The logger
 * calls hit the APIs named in configuration, and their ServiceLog rows are read back through
 * Db.Rows.
 */
using System;
using System.Configuration;
using System.Web.Script.Serialization;
using GETNetPremium_Portal;
using Xunit;

namespace GETNetPremium_Portal.Tests
{
    public class ServiceTests
    {
        // As the host calls it: the posted JSON becomes a Request, handed to Service1.Nbgetpremium
        static Request Portal(string members)
        {
            // Fixed client and policy: income 250000, product 5221, individual cover, one year,
            // source PAYTM, quote date 15/12/2026. The member objects are spliced into the array
            // as raw JSON, so "" gives an empty member list.
            string json = "{\"ClientCreation\":{\"annualIncome\":\"250000\",\"occupation\":\"SAL\",\"pinCode\":\"400001\"}," +
                "\"PolicyCreationRequest\":{\"Product_Code\":\"5221\",\"Plan_Code\":\"5221101\",\"SumInsured_Type\":\"Individual\"," +
                "\"Policy_Tanure\":\"1\",\"Member_Type_Code\":\"1A\",\"Source_Name\":\"PAYTM\",\"QuoteDate\":\"15/12/2026\",\"EnumIsMandate\":\"0\"}," +
                "\"MemObj\":{\"Member\":[" + members + "]},\"ReceiptCreation\":{}}";
            return new JavaScriptSerializer().Deserialize<Request>(json);
        }

        static Response1 Quote(Request request)
        {
            // The service answers with a JSON string, not an object, so it is deserialized again
            // for checking.
            string answer = new Service1().Nbgetpremium(request);
            return new JavaScriptSerializer().Deserialize<Response1>(answer);
        }

        [Fact]
        public void NetPremiumQuoteMapsTheEngineAnswer()
        {
            // A birth date exactly 30 years back makes the age 30, the age used in the rate of the
            // worked premium below.
            string dob = DateTime.Now.AddYears(-30).ToString("yyyy-MM-dd");
            var res = Quote(Portal("{\"First_Name\":\"Ravi\",\"Last_Name\":\"Kumar\",\"Gender\":\"M\",\"DateOfBirth\":\"" + dob + "\",\"Relation_Code\":\"R001\"," +
                "\"optionalCovers\":[{\"optionalCoverName\":\"OPD\",\"optionalCoverValue\":\"10000\"}]," +
                "\"productComponents\":[{\"productComponentName\":\"Conditions\",\"productComponentValue\":\"CHRONIC\"}]}"));

            var pc = res.PolCreationRespons;
            Assert.StartsWith("Q5221", pc.quoteNumber);
            // The source PAYTM comes back mapped to its code SRC001, and the dd/MM quote date is
            // reordered to MM/dd.
            Assert.Equal("SRC001", pc.Source_Name);
            Assert.Equal("12/15/2026", pc.quoteValidFromDate);
            Assert.Equal("1", pc.tenure);
            Assert.Equal("5221", pc.productCode);
            // 250000 / 1000 x 2.0 (age 30) + 2 % of the 10000 OPD cover = 700; chronic loading 20 % = 140; tax 18 % of 840 = 151.2
            var p = pc.premiumDetails.Premium;
            // Amounts come back as whole-number strings: 151.2 becomes 151, so 700 + 140 + 151 =
            // 991 for both gross and final premium.
            Assert.Equal(new[] { "700", "0", "700", "140", "151", "991", "991" },
                new[] { p.BasePremium, p.Discount_Amount, p.NetPremium, p.Loading_Amount, p.ServiceTax, p.GrossPremium, p.FinalPremium });
            Assert.Equal("0", pc.errorList.ErrorObject.errorCode);
            Assert.Equal("0", res.ReceiptCreationResponse.errorNumber);

            // newquoteres maps a raw engine answer, carrying productName into PolCreationRespons.
            string engineAnswer = "{\"productName\":\"Activ Health\",\"quotePremiumDetails\":{},\"response\":{\"responseCode\":\"200\"}}";
            Assert.Equal("Activ Health", new JavaScriptSerializer().Deserialize<Response1>(new NewquoteRes().newquoteres(engineAnswer)).PolCreationRespons.productName);
        }

        /// <summary>
        /// Member with a dd/MM/yyyy birth date and no optional covers.
        /// </summary>
        const string Member = "{\"First_Name\":\"Ravi\",\"Gender\":\"M\",\"DateOfBirth\":\"01/01/1990\",\"optionalCovers\":[]}";

        [Fact]
        public void QuoteWithoutIncomeOrPlanCodeStillReachesTheEngine()
        {
            var request = Portal(Member);
            // A null plan code still gets a rated quote with error code 0.
            request.PolicyCreationRequest.Plan_Code = null;
            Assert.Equal("0", Quote(request).PolCreationRespons.errorList.ErrorObject.errorCode);

            request = Portal(Member);
            // Without income the sum insured is not numeric, and the engine's message naming
            // member 1 is passed back as the error.
            request.ClientCreation.annualIncome = null;
            Assert.Equal("Member 1 has no numeric Applicable Sum Insured or Age", Quote(request).PolCreationRespons.errorList.ErrorObject.errormessage);
        }

        [Fact]
        public void QuoteRequestThatCannotBeBuiltFailsTheCall()
        {
            // An unparseable birth date throws out of Nbgetpremium instead of becoming an error
            // response.
            var request = Portal(Member.Replace("01/01/1990", "1990.01.01"));
            Assert.Throws<ArgumentException>(() => new Service1().Nbgetpremium(request));
        }

        [Fact]
        public void QuoteTheEngineCannotRateCarriesItsMessage()
        {
            // With no members the engine's code 500 and message reach errorList unchanged.
            var error = Quote(Portal("")).PolCreationRespons.errorList.ErrorObject;
            Assert.Equal("500", error.errorCode);
            Assert.Equal("No members to rate in the quote request", error.errormessage);
        }

        static string Logged(string uri)
        {
            // Exactly one ServiceLog row must exist for the URI; its response text is returned.
            return Assert.Single(Db.Rows("SELECT ResponseMessage FROM ServiceLog WHERE RequestUri = @v", uri))[0];
        }

        [Fact]
        public void HealthReturnsOfAPolicyOrOneParty()
        {
            var esb = new ESBLoggerDBUtility();
            // "dummy" asks for the whole policy and a party id narrows it; an unknown party or
            // policy gives "0.0".
            Assert.Equal("1520.75", esb.MakeCallHRAmount("31-24-0001001-00", "dummy"));
            Assert.Equal("910.50", esb.MakeCallHRAmount("31-24-0001001-00", "PT1001"));
            Assert.Equal("0.0", esb.MakeCallHRAmount("31-24-0001001-00", "PT9999"));
            Assert.Equal("0.0", esb.MakeCallHRAmount("31-24-0009999-00", "dummy"));
            // The request message is matched by substring, since the policy number sits inside it.
            var log = Assert.Single(Db.Rows("SELECT ResponseMessage FROM ServiceLog WHERE RequestMessage LIKE '%' + @v + '%'", "31-24-0009999-00"));
            Assert.Contains("1001", log[0]);
        }

        [Fact]
        public void RenewedQuotesInEachBranchAndLogged()
        {
            var esb = new ESBLoggerDBUtility();
            string api = ConfigurationManager.AppSettings.Get("GetRenewalProposalAPI");
            // Unknown policy gives "HB|" text, no renewed quote gives an "01|" message, otherwise
            // the proposal number.
            Assert.Equal("HB|Not available in JARVIS", esb.MakeCallSplit("31-24-0009999-00"));
            Assert.StartsWith("01|There is no Renewed Quotes", esb.MakeCallSplit("31-24-0001002-00"));
            Assert.Equal("PR-5004A", esb.MakeCallSplit("31-24-0001004-00"));
            // A comma-separated list, trailing comma included, gives one result per policy joined
            // by commas, with an "02|" message for an already renewed policy.
            Assert.Equal("PR-5001,02|There is already active renewed Policy no : 31-25-0001003-00 available for the given policy number. Please contact our Customer Care.",
                esb.GetCombiQuotes("31-24-0001001-00,31-24-0001003-00,"));
            // "Group" switches the call to the group renewal API, as the logged URI below shows.
            Assert.Equal("GPR-9001", esb.MakeCallSplit("61-24-0009001-00", "Group"));
            // The log holds the full API response, so it also carries PR-5004B beyond the returned
            // PR-5004A.
            Assert.Contains("PR-5004B", Logged(api + "?policyNumber=31-24-0001004-00"));
            Assert.Contains("GPR-9001", Logged(ConfigurationManager.AppSettings.Get("GetGRPRenewalProposalAPI") + "?policyNumber=61-24-0009001-00"));
            // Every policy called above, the failures included, has its own log row under the API
            // URI with its number.
            foreach (string policy in new[] { "31-24-0009999-00", "31-24-0001002-00", "31-24-0001001-00", "31-24-0001003-00" })
                Assert.Contains(policy, Logged(api + "?policyNumber=" + policy));
        }

        [Fact]
        public void BackToBackLogsOfOneCallerAreAllKept()
        {
            var esb = new ESBLoggerDBUtility();
            // Two saves issued back to back must both be stored, each found by its own URI.
            foreach (string uri in new[] { "urn:log-1", "urn:log-2" })
                esb.SaveWebServiceLogAsync(new ESBLoggerDBUtility.ESBLoggerOBJ { uri = uri, reqMsg = "", reqDT = DateTime.Now, resMsg = uri, respDT = DateTime.Now });
            Assert.Equal("urn:log-1", Logged("urn:log-1"));
            Assert.Equal("urn:log-2", Logged("urn:log-2"));
        }

        [Fact]
        public void RenewalDetailsOfAPolicyLogged()
        {
            var esb = new ESBLoggerDBUtility();
            // Gives the renewal quote number, or "" when the policy has none; the call is logged
            // under GetRenewalDetails.
            Assert.Equal("RQ-31-24-0001001-01", esb.MakeCall("31-24-0001001-00"));
            Assert.Equal("", esb.MakeCall("31-24-0001002-00"));
            Assert.Contains("RQ-31-24-0001001-01", Logged(ConfigurationManager.AppSettings.Get("GetRenewalDetails") + "?policyNumber=31-24-0001001-00"));
        }
    }
}
