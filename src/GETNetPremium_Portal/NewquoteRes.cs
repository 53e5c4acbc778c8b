using System;
using System.Web;
using GETNetPremium_Portal;
namespace GETNetPremium_Portal
{
    public class NewquoteRes
    {
        public string newquoteres(string res1)
        {
            var JSONObj = new System.Web.Script.Serialization.JavaScriptSerializer { MaxJsonLength = Int32.MaxValue }.Deserialize<response2>(res1);
            Res Reser = new Res();
            Reser.Response = new Response1();
            Response1 Resp = new Response1();
            Resp.PolCreationRespons = new PolCreationRespons();
            PolCreationRespons PC = new PolCreationRespons();
            PC.premiumDetails = new PremiumDetails();
            PremiumDetails PDS = new PremiumDetails();
            PDS.Premium = new Premium();
            Premium PDS1 = new Premium();
            PC.errorList = new ErrorList();
            ErrorList PC15 = new ErrorList();
            PC15.ErrorObject = new ErrorObject();
            ErrorObject EOBT = new ErrorObject();
            Resp.ReceiptCreationResponse = new ReceiptCreationResponse();
            ReceiptCreationResponse RCRT = new ReceiptCreationResponse();
            DateConverter DateConvert = new DateConverter();
           
            string finalJsonString2 = string.Empty;

            try
            {               
                    PC.customerId = "";
                    PC.lineOfBusiness = "";
                    PC.policyNumber = "";
                    PC.proposalNumber = "";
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
                    if (JSONObj.quoteStartDate != null && JSONObj.quoteStartDate != "")
                    {
                    string quoteenddate = JSONObj.quoteStartDate.ToString();
                    string dateConv = DateConvert.ConvertDateFormat(quoteenddate);
                        PC.quoteValidFromDate = dateConv.ToString();
                    }

                PC.policyStatus = "";
                    if (JSONObj.policyTenure != null && JSONObj.policyTenure != "")
                    {
                        string poltenure = JSONObj.policyTenure.ToString();
                        string putennumber = poltenure.Replace("Y", "");
                        PC.tenure = putennumber.ToString();
                    }

                PC.stpflag = "STP";

                if (JSONObj.quotePremiumDetails.basePremium != null && JSONObj.quotePremiumDetails.basePremium != "")
                {
                    string basepremiuim = JSONObj.quotePremiumDetails.basePremium.ToString();
                    if (double.TryParse(basepremiuim, out double pre1))
                    {
                        var roundedPremium = Math.Round(pre1);
                        PDS1.BasePremium = roundedPremium.ToString();
                    }
                }
                if (JSONObj.quotePremiumDetails.premiumAfterDiscount != "" && JSONObj.quotePremiumDetails.premiumAfterDiscount != null)
                {
                    string netpremiuim = JSONObj.quotePremiumDetails.premiumAfterDiscount.ToString();
                    if (double.TryParse(netpremiuim, out double netPremiumVal))
                    {
                        var roundedPremium = Math.Round(netPremiumVal);
                        PDS1.NetPremium = roundedPremium.ToString();
                    }
                }
                if (JSONObj.quotePremiumDetails.tax != "" && JSONObj.quotePremiumDetails.tax != null)
                {
                    string stpremiuim = JSONObj.quotePremiumDetails.tax.ToString();
                    if (double.TryParse(stpremiuim, out double netPremiumVal1))
                    {
                        var roundedPremium = Math.Round(netPremiumVal1);
                        PDS1.ServiceTax = roundedPremium.ToString();
                    }
                }
                        PDS1.SBC = "0";
                        PDS1.KKC = "0";
                        PDS1.BMI_loading = "0.00";
                if (JSONObj.quotePremiumDetails.premiumAfterTax != "" && JSONObj.quotePremiumDetails.premiumAfterTax != null)
                {
                    string grosspremiuim = JSONObj.quotePremiumDetails.premiumAfterTax.ToString();
                    if (double.TryParse(grosspremiuim, out double netPremiumVal2))
                    {
                        var roundedPremium = Math.Round(netPremiumVal2);
                        PDS1.GrossPremium = roundedPremium.ToString();
                        PDS1.FinalPremium = roundedPremium.ToString();
                    }
                }
                if (JSONObj.quotePremiumDetails.discount != "" && JSONObj.quotePremiumDetails.discount != null)

                {
                    string discount = JSONObj.quotePremiumDetails.discount.ToString();
                    if (double.TryParse(discount, out double discountVal))
                    {
                        var roundedDiscount = Math.Round(discountVal);
                        PDS1.Discount_Amount = roundedDiscount.ToString();
                    }
                }
                if (JSONObj.quotePremiumDetails.loading != "" && JSONObj.quotePremiumDetails.loading != null)

                {
                    string loading= JSONObj.quotePremiumDetails.loading.ToString();
                    if (double.TryParse(loading, out double loadingVal))
                    {
                        var roundedDiscount = Math.Round(loadingVal);
                        PDS1.Loading_Amount = roundedDiscount.ToString();
                    }
                }
                PC.MedicalTestInfo = "";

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

                RCRT.errorMessage = "Sucess";
                RCRT.errorNumber = "0";
                RCRT.ReceiptNumber = "";
                RCRT.ReceiptAmount = "";
                RCRT.ExcessAmount = "";

                PC.premiumDetails = PDS;
                PDS.Premium = PDS1;
                PC.errorList = PC15;
                PC15.ErrorObject = EOBT;

                Resp.PolCreationRespons = PC;
                Resp.ReceiptCreationResponse = RCRT;

                finalJsonString2 = new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(Resp).ToString();

                return finalJsonString2;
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
