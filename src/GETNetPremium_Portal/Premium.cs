/*
 * Holds premium amounts and tax parts as strings, so nothing is parsed or format-checked here;
 * PremiumDetails wraps it.
 */
using System.Web;

namespace GETNetPremium_Portal
{
    public class Premium
    {
        public string BasePremium { get; set; }
        public string NetPremium { get; set; }
        public string ServiceTax { get; set; }
        public string SBC { get; set; }
        public string KKC { get; set; }
        public string BMI_loading { get; set; }
        public string GrossPremium { get; set; }
        public string FinalPremium { get; set; }
        public string Discount_Amount { get; set; }
        public string Loading_Amount { get; set; }

    }
}
