/*
 * Plain data classes that the JavaScriptSerializer maps to and from the quote engine's JSON.
 * Request1, with its BasicDetail, Member1, MemberDetail, Cover and CoverAttribute lists, is the
 * outgoing request that Newquotereq fills. response2, with QuotePremiumDetails, Member,
 * MemberDetail1, Cover1 and Response, is the reply that NewquoteRes reads. Most facts travel as
 * name/value string pairs, so the set of keys is decided by the building code, not by these
 * classes.
 */
using System.Collections.Generic;
namespace GETNetPremium_Portal
{
    /// <summary>
    /// One request-level fact as a name/value pair; Newquotereq always sets multisetAttribute to
    /// null.
    /// </summary>
    public class BasicDetail
    {
        public object multisetAttribute { get; set; }
        public string name { get; set; }
        public string value { get; set; }
    }

    public class Member1
    {
        public List<MemberDetail> memberDetails { get; set; }
        public List<Cover> covers { get; set; }
    }

    public class Cover
    {
        public string coverCode { get; set; }
        public object coverName { get; set; }
        public List<CoverAttribute> coverAttribute { get; set; }
    }

    public class CoverAttribute
    {
        public string name { get; set; }
        public string value { get; set; }
    }

    public class MemberDetail
    {
        public object multisetAttribute { get; set; }
        public string name { get; set; }
        public string value { get; set; }
    }

    /// <summary>
    /// Root of the outgoing request; Newquotereq sets flag to "P" and never assigns quoteNumber.
    /// </summary>
    public class Request1
    {
        public List<BasicDetail> basicDetails { get; set; }
        public string flag { get; set; }
        public List<Member1> members { get; set; }
        public string productCode { get; set; }
        public object quoteNumber { get; set; }
    }

    public class Cover1
    {
        public string coverCode { get; set; }
        public string coverName { get; set; }
        public List<CoverAttribute1> coverAttribute { get; set; }
    }

    public class CoverAttribute1
    {
        public string name { get; set; }
        public string value { get; set; }
    }

    public class Member
    {
        public List<MemberDetail1> memberDetails { get; set; }
        public List<Cover1> covers { get; set; }
    }

    public class MemberDetail1
    {
        public string name { get; set; }
        public string value { get; set; }
    }

    /// <summary>
    /// Amounts arrive as strings; NewquoteRes parses each with double.TryParse and leaves the
    /// matching output field unassigned when parsing fails.
    /// </summary>
    public class QuotePremiumDetails
    {
        public string basePremium { get; set; }
        public string discount { get; set; }
        public string premiumAfterDiscount { get; set; }
        public string loading { get; set; }
        public string premiumAfterLoading { get; set; }
        public string tax { get; set; }
        public string premiumAfterTax { get; set; }
    }

    public class Response
    {
        public string responseCode { get; set; }
        public string responseMessage { get; set; }
        public messages messages { get; set; }
    }

    public class messages
    {
        public string messageCode { get; set; }
        public string messageDescription { get; set; }
    }

    /// <summary>
    /// Root of the engine reply; NewquoteRes reads its quote fields, quotePremiumDetails and
    /// response but does not copy members.
    /// </summary>
    public class response2
    {
        public string productCode { get; set; }
        public string productName { get; set; }
        public string quoteNumber { get; set; }
        public string sourceName { get; set; }
        public string quoteStartDate { get; set; }
        public string policyTenure { get; set; }
        public string policyStatus { get; set; }
        public string planCode { get; set; }
        public QuotePremiumDetails quotePremiumDetails { get; set; }
        public List<Member> members { get; set; }
        public Response response { get; set; }
    }
}
