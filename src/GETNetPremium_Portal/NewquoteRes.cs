/*
 * Turns the quote engine's JSON reply into the portal's response JSON. newquoteres deserialises
 * the text into response2 and copies the quote and product fields into a PolCreationRespons. It
 * rounds the premium amounts into a Premium, maps the engine status code into an ErrorObject and
 * fills a constant ReceiptCreationResponse. These pieces are then linked into one Response1 and
 * serialised back to a string. DateConverter reorders the quote start date from day-first to
 * month-first, and any exception is rethrown unchanged to the caller.
 */
using System;
using System.Web;
using GETNetPremium_Portal;
namespace GETNetPremium_Portal
{
    public class NewquoteRes
    {
        public string newquoteres(string engineResponse)
        {
            // MaxJsonLength is raised to Int32.MaxValue so a large engine reply does not fail the
            // deserialiser's length check.
            var JSONObj = new System.Web.Script.Serialization.JavaScriptSerializer { MaxJsonLength = Int32.MaxValue }.Deserialize<response2>(engineResponse);
            Response1 Resp = new Response1();
            Resp.PolCreationRespons = new PolCreationRespons();
            PolCreationRespons PC = new PolCreationRespons();
            PC.premiumDetails = new PremiumDetails();
            PremiumDetails PDS = new PremiumDetails();
            PDS.Premium = new Premium();
            Premium premium = new Premium();
            PC.errorList = new ErrorList();
            ErrorList errorList = new ErrorList();
            errorList.ErrorObject = new ErrorObject();
            ErrorObject EOBT = new ErrorObject();
            Resp.ReceiptCreationResponse = new ReceiptCreationResponse();
            ReceiptCreationResponse RCRT = new ReceiptCreationResponse();
            DateConverter DateConvert = new DateConverter();
           
            try
            {               
                    // These identifiers are always empty strings in this response.
                    PC.customerId = "";
                    PC.lineOfBusiness = "";
                    PC.policyNumber = "";
                    PC.proposalNumber = "";
                    // Each pair of ifs covers both cases, so quoteNumber, Source_Name and
                    // productName end as the engine value or an empty string, never null;
                    // productCode has no such fallback and is left unassigned when the engine
                    // omits it.
                    if (JSONObj.quoteNumber != "" && JSONObj.quoteNumber != null)
                    {
                        PC.quoteNumber = JSONObj.quoteNumber.ToString();
                    }
                    if (JSONObj.quoteNumber == "" || JSONObj.quoteNumber == null)
                    {
                        PC.quoteNumber = "";
                    }
                    if (JSONObj.sourceName != null && JSONObj.sourceName != "")
                    {
                        PC.Source_Name = JSONObj.sourceName.ToString();
                    }
                    if (JSONObj.sourceName == "" || JSONObj.sourceName == null)
                    {
                        PC.Source_Name ="" ;
                    }

                    if (JSONObj.productName != null && JSONObj.productName != "")
                    {
                        PC.productName = JSONObj.productName.ToString();
                    }
                    if (JSONObj.productName == null || JSONObj.productName == "")
                    {
                        PC.productName = "";
                    }
                    if (JSONObj.productCode != null && JSONObj.productCode != "")
                    {
                        PC.productCode = JSONObj.productCode.ToString();
                    }
                    // The day-first start date is reordered to month-first, e.g. day 05 month 11
                    // becomes 11/05 with the same year; a string not in dd/MM/yyyy passes through
                    // unchanged, and quoteValidFromDate stays unassigned when the date is missing.
                    if (JSONObj.quoteStartDate != null && JSONObj.quoteStartDate != "")
                    {
                    string quoteStartDate = JSONObj.quoteStartDate.ToString();
                    string dateConv = DateConvert.ConvertDateFormat(quoteStartDate);
                        PC.quoteValidFromDate = dateConv.ToString();
                    }

                PC.policyStatus = "";
                    // Strips every "Y" from the tenure, reversing the suffix Newquotereq appends:
                    // "3Y" becomes "3".
                    if (JSONObj.policyTenure != null && JSONObj.policyTenure != "")
                    {
                        string poltenure = JSONObj.policyTenure.ToString();
                        string putennumber = poltenure.Replace("Y", "");
                        PC.tenure = putennumber.ToString();
                    }

                PC.stpflag = "STP";

                // Each amount is parsed and rounded with Math.Round, which rounds halves to even:
                // 1234.5 gives "1234", 1235.5 gives "1236" and 1234.6 gives "1235". Null, empty or
                // unparsable values leave the matching Premium field unassigned, and
                // quotePremiumDetails itself must be present or this dereference throws.
                if (JSONObj.quotePremiumDetails.basePremium != null && JSONObj.quotePremiumDetails.basePremium != "")
                {
                    string basepremiuim = JSONObj.quotePremiumDetails.basePremium.ToString();
                    if (double.TryParse(basepremiuim, out double basePremiumVal))
                    {
                        var roundedPremium = Math.Round(basePremiumVal);
                        premium.BasePremium = roundedPremium.ToString();
                    }
                }
                // NetPremium is taken from premiumAfterDiscount, not premiumAfterLoading, so it
                // excludes any loading.
                if (JSONObj.quotePremiumDetails.premiumAfterDiscount != "" && JSONObj.quotePremiumDetails.premiumAfterDiscount != null)
                {
                    string netpremiuim = JSONObj.quotePremiumDetails.premiumAfterDiscount.ToString();
                    if (double.TryParse(netpremiuim, out double netPremiumVal))
                    {
                        var roundedPremium = Math.Round(netPremiumVal);
                        premium.NetPremium = roundedPremium.ToString();
                    }
                }
                if (JSONObj.quotePremiumDetails.tax != "" && JSONObj.quotePremiumDetails.tax != null)
                {
                    string stpremiuim = JSONObj.quotePremiumDetails.tax.ToString();
                    if (double.TryParse(stpremiuim, out double taxVal))
                    {
                        var roundedPremium = Math.Round(taxVal);
                        premium.ServiceTax = roundedPremium.ToString();
                    }
                }
                        // SBC and KKC are fixed at "0" and BMI_loading at "0.00", whatever the
                        // engine returns.
                        premium.SBC = "0";
                        premium.KKC = "0";
                        premium.BMI_loading = "0.00";
                // The one rounded after-tax figure fills both GrossPremium and FinalPremium, so
                // the two are equal whenever they are set.
                if (JSONObj.quotePremiumDetails.premiumAfterTax != "" && JSONObj.quotePremiumDetails.premiumAfterTax != null)
                {
                    string grosspremiuim = JSONObj.quotePremiumDetails.premiumAfterTax.ToString();
                    if (double.TryParse(grosspremiuim, out double grossPremiumVal))
                    {
                        var roundedPremium = Math.Round(grossPremiumVal);
                        premium.GrossPremium = roundedPremium.ToString();
                        premium.FinalPremium = roundedPremium.ToString();
                    }
                }
                if (JSONObj.quotePremiumDetails.discount != "" && JSONObj.quotePremiumDetails.discount != null)

                {
                    string discount = JSONObj.quotePremiumDetails.discount.ToString();
                    if (double.TryParse(discount, out double discountVal))
                    {
                        var roundedDiscount = Math.Round(discountVal);
                        premium.Discount_Amount = roundedDiscount.ToString();
                    }
                }
                if (JSONObj.quotePremiumDetails.loading != "" && JSONObj.quotePremiumDetails.loading != null)

                {
                    string loading= JSONObj.quotePremiumDetails.loading.ToString();
                    if (double.TryParse(loading, out double loadingVal))
                    {
                        var roundedLoading = Math.Round(loadingVal);
                        premium.Loading_Amount = roundedLoading.ToString();
                    }
                }
                PC.MedicalTestInfo = "";

                // Status mapping: "200" gives errorCode "0" with an empty message, "500" copies
                // the code and responseMessage, and any other code, including null, gives empty
                // strings; response itself must be present.
                if (JSONObj.response.responseCode == "200")
                {
                    EOBT.errorCode = "0";
                    EOBT.errormessage = "";
                }
                if (JSONObj.response.responseCode == "500")
                {
                    EOBT.errorCode = JSONObj.response.responseCode.ToString();
                    EOBT.errormessage = JSONObj.response.responseMessage.ToString(); 
                }
                if (JSONObj.response.responseCode != "200" && JSONObj.response.responseCode != "500")
                {
                    EOBT.errorCode = "";
                    EOBT.errormessage = "";
                }

                // The receipt part is a constant block; no receipt value comes from the engine
                // reply.
                RCRT.errorMessage = "Sucess";
                RCRT.errorNumber = "0";
                RCRT.ReceiptNumber = "";
                RCRT.ReceiptAmount = "";
                RCRT.ExcessAmount = "";

                // Only here are the filled PDS, premium, errorList and EOBT linked in, replacing
                // the empty placeholder objects assigned at the top of the method.
                PC.premiumDetails = PDS;
                PDS.Premium = premium;
                PC.errorList = errorList;
                errorList.ErrorObject = EOBT;

                Resp.PolCreationRespons = PC;
                Resp.ReceiptCreationResponse = RCRT;

                return new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(Resp);
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                throw;
            }

        }
    }
    public class DateConverter
    {
        /// <summary>
        /// Parses with the invariant culture and exact format dd/MM/yyyy and writes MM/dd/yyyy; any
        /// input that does not match, including null or empty, is returned as it came.
        /// </summary>
        public string ConvertDateFormat(string date)
        {
            // Converting dd/MM/yyyy to MM/dd/yyyy
            if (DateTime.TryParseExact(date, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out DateTime convertedDate))
            {
                string dd = convertedDate.ToString("MM/dd/yyyy");
                return dd;
            }
            else
            {
                return date;
            }
        }
    }
}
