/*
 * Single-property wrapper that nests Premium inside PolCreationRespons.
 */
using System.Web;

namespace GETNetPremium_Portal
{
    public class PremiumDetails
    {
        public Premium Premium { get; set; }

    }
}
