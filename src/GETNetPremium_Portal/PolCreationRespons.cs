/*
 * Carries the quote, proposal and policy fields of a creation reply, with a nested premiumDetails
 * and errorList. Response1 holds it beside a receipt result.
 */
using System.Web;

namespace GETNetPremium_Portal
{
    public class PolCreationRespons
    {
        public string quoteNumber { get; set; }
        public string customerId { get; set; }
        public string Source_Name { get; set; }
        public string productName { get; set; }
        public string Plan { get; set; }
        public string productCode { get; set; }
        public string lineOfBusiness { get; set; }
        public string quoteStatus { get; set; }
        /// <summary>
        /// Validity dates are kept as strings, so no date format is checked when they are set.
        /// </summary>
        public string quoteValidFromDate { get; set; }
        public string quoteValidToDate { get; set; }
        public string policyNumber { get; set; }
        public string proposalNumber { get; set; }
        public string policyStatus { get; set; }
        public string tenure { get; set; }
        public string stpflag { get; set; }
        public PremiumDetails premiumDetails { get; set; }
        public string MedicalTestInfo { get; set; }
        public ErrorList errorList { get; set; }
    }


}
