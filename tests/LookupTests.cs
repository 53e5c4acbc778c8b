/*
 * Tests of the database-backed code lookups: cross references in six directions, cover, plan,
 * sub-plan and scheme codes, question and collection-mode codes, room categories, refund files,
 * claim statuses, alert emails and renewal scheme codes. Each case relies on reference rows in the
 * configured database. A failed lookup returns "" and writes a row to the missing-values table,
 * which the tests read back through Db.Missing.
 */
using System;
using GETNetPremium_Portal;
using Xunit;

namespace GETNetPremium_Portal.Tests
{
    public class LookupTests
    {
        [Fact]
        public void CrossReferenceLooksUpInAllSixDirections()
        {
            // The direction text is matched in any case (lower here, upper further on), and so is
            // the input code "m".
            Assert.Equal("MALE", CodeLookup.GetReferenceValue("Gender", "m", "filter_code_to_bancs_code"));
            Assert.Equal("2 Adults", CodeLookup.GetReferenceValue("MemberTypeCode", "2A", "filter_code_to_bancs_desc"));
            Assert.Equal("SPR", CodeLookup.GetReferenceValue("Room_Category", "Single Private Room", "filter_desc_to_bancs_code"));
            Assert.Equal("NB", CodeLookup.GetReferenceValuee("TypeOfBusiness", "New", "filter_code_to_bancs_code"));
            // GetLookupCode takes the category and the value joined into one key, as in "Gender" +
            // "FEMALE".
            Assert.Equal("F", CodeLookup.GetLookupCode("GenderFEMALE", "bancs_code_to_filter_code"));
            Assert.Equal("Spouse", CodeLookup.GetLookupCode("RelationsSPOUSE", "BANCS_CODE_TO_FILTER_DESC"));
            Assert.Equal("SELF", CodeLookup.GetLookupCode("OccupationSelf Employed", "bancs_desc_to_filter_code"));
            // A value that is only whitespace gives "" like a miss.
            Assert.Equal("", CodeLookup.GetReferenceValue("Gender", "  ", "filter_code_to_bancs_code"));
        }

        [Fact]
        public void MissingCrossReferenceIsLoggedWithItsTable()
        {
            // Each miss writes one row holding the procedure name, the category and the direction,
            // keyed by the value that was not found.
            Assert.Equal("", CodeLookup.GetReferenceValue("Gender", "GX-404", "filter_code_to_bancs_code"));
            var row = Assert.Single(Db.Missing("GX-404"));
            Assert.Equal(new[] { "Get_Decode_Value_By_Category", "Gender", "filter_code_to_bancs_code" }, row);

            Assert.Equal("", CodeLookup.GetReferenceValuee("ClaimStatus", "CX-404", "bancs_code_to_filter_code"));
            // GetReferenceValuee records its misses under its own procedure name.
            Assert.Equal("Get_Decode_Value_By_Category_product", Assert.Single(Db.Missing("CX-404"))[0]);

            var esb = new ESBLoggerDBUtility();
            // Two saves issued back to back without waiting must both be stored.
            foreach (string key in new[] { "XR-1", "XR-2" })
                esb.SavexRefMMissingAsync(new ESBLoggerDBUtility.xREFMissingOBJ { tableName = "T", keyName = key, desc = "D", category = "C" });
            Assert.Single(Db.Missing("XR-1"));
            Assert.Single(Db.Missing("XR-2"));
        }

        [Fact]
        public void CoverCodeByPartOfTheCoverName()
        {
            // "Maternity" resolves to C_MAT, while a name with no match gives "".
            Assert.Equal("C_MAT", CodeLookup.GetCoverValue("Maternity"));
            Assert.Equal("", CodeLookup.GetCoverValue("Dental"));
        }

        [Fact]
        public void PlanSubPlanMemberSubPlanAndSchemeCodes()
        {
            // From one ten-digit scheme code, PLAN_CODE gives 4219100 and SUB_PLAN_CODE 4219101;
            // the part name is matched in any case.
            Assert.Equal("4219100", CodeLookup.GetPlanSubPlnCode("4219100001", "plan_code"));
            Assert.Equal("4219101", CodeLookup.GetPlanSubPlnCode("4219100001", "SUB_PLAN_CODE"));
            Assert.Equal("", CodeLookup.GetPlanSubPlnCode(" ", "PLAN_CODE"));
            // The key is the plan code and sub-plan code written together.
            Assert.Equal("Silver 1 Crore to 2 Crore", CodeLookup.GetPlanSubPLanLookupCode("42192004219203", "SCHEME_CODE_DESC"));
            // The sub-plan follows the sum-insured band: 500000 gives 4219102; 300000.00 with
            // decimals gives 4219101; 15000000 under 4219100002 gives 4219203; 450000 falls in no
            // band and gives "".
            Assert.Equal("4219102", CodeLookup.GetMemberSubPlanCode("500000", "4219", "4219100001"));
            Assert.Equal("4219101", CodeLookup.GetMemberSubPlanCode("300000.00", "4219", "4219100001"));
            Assert.Equal("4219203", CodeLookup.GetMemberSubPlanCode("15000000", "4219", "4219100002"));
            Assert.Equal("", CodeLookup.GetMemberSubPlanCode("450000", "4219", "4219100001"));
            // The reverse direction turns product, plan and sub-plan back into the scheme code; an
            // unknown sub-plan gives "".
            Assert.Equal("4219100002", CodeLookup.GetReferencePlanCode("4219", "4219100", "4219102"));
            Assert.Equal("", CodeLookup.GetReferencePlanCode("4219", "4219100", "9999999"));
            // The answer is the text "true" or "false", not a bool.
            Assert.Equal("true", CodeLookup.mapsubPlanType("4226"));
            Assert.Equal("false", CodeLookup.mapsubPlanType("6212"));
        }

        [Fact]
        public void QuestionCodesBothWays()
        {
            // A question name maps to code and type joined by "|", and HBGetQuestions accepts that
            // pair in lower case to return the name.
            Assert.Equal("Q101|PH", CodeLookup.GetQuestions("smoking"));
            Assert.Equal("HB_ALCOHOL", CodeLookup.HBGetQuestions("hbq2|ph"));
            Assert.Equal("", CodeLookup.GetQuestions("QX-404"));
            // A missing question is logged under xRef_Questions with a fixed description.
            Assert.Equal(new[] { "xRef_Questions", "Questions", "BancsCode not available" }, Assert.Single(Db.Missing("QX-404")));
        }

        [Fact]
        public void CollectionModeDataBySourceAndMode()
        {
            // Source and mode give three "|"-separated fields, and the source is matched in any
            // case.
            Assert.Equal("CHQ|CQ|Customer", CodeLookup.GetxRefCollectionData("paytm", "Cheque"));
            Assert.Equal("", CodeLookup.GetxRefCollectionData("WEB", "MX-404"));
            Assert.Equal("xref_CollectionMode", Assert.Single(Db.Missing("MX-404"))[0]);
        }

        [Fact]
        public void RoomCategoryBySumInsuredBand()
        {
            // For product 4219 the 500000 band with flag 0 gives SPR and the 300000 band with flag
            // 1 gives "Shared Room"; 5221 gives ANY even for a non-numeric sum insured; 450000
            // matches no band.
            Assert.Equal("SPR", CodeLookup.DB_GetRommCategory("4219", "4219100001", "500000", 0));
            Assert.Equal("Shared Room", CodeLookup.DB_GetRommCategory("4219", "4219100001", "300000", 1));
            Assert.Equal("ANY", CodeLookup.DB_GetRommCategory("5221", "5221100001", "NaN", 0));
            Assert.Equal("", CodeLookup.DB_GetRommCategory("4219", "4219100001", "450000", 0));
        }

        [Fact]
        public void RefundFileName()
        {
            // A refund mode without a configured file name gives "".
            Assert.Equal("REFUND_NEFT_FILE", CodeLookup.getRefundFileName("NEFT"));
            Assert.Equal("", CodeLookup.getRefundFileName("CASH"));
        }

        [Fact]
        public void ClaimStatusAndAlertLookups()
        {
            // Reverse lookup of a claim status code; an unknown code gives "".
            Assert.Equal("Rejected", CodeLookup.ReverseCRefForFieldClaimStatus("ClaimStatus", "CS02"));
            Assert.Equal("", CodeLookup.ReverseCRefForFieldClaimStatus("ClaimStatus", "CS99"));
            // An empty address falls back to the stored one, a given address is returned
            // unchanged, and an unknown alert code with null gives "".
            Assert.Equal("claims.registered@example.com", CodeLookup.GetEmailForAlert("A5720", ""));
            Assert.Equal("ops@example.com", CodeLookup.GetEmailForAlert("A5720", "ops@example.com"));
            Assert.Equal("", CodeLookup.GetEmailForAlert("A9999", null));
            Assert.Equal("APPROVED", CodeLookup.MedibuddyStatus("MB01"));
        }

        [Fact]
        public void RfbRenewalSchemeCode()
        {
            // The type is matched in any case; for this product key only INDIVIDUAL resolves, and
            // an unknown product gives "".
            Assert.Equal("4219200001", CodeLookup.getSchemeCodeRFB("4219", "individual", "42192"));
            Assert.Equal("", CodeLookup.getSchemeCodeRFB("4219", "Floater", "42192"));
            Assert.Equal("", CodeLookup.getSchemeCodeRFB("9999", "INDIVIDUAL", "4219"));
            // The newer variant resolves FLOATER with the four-digit key.
            Assert.Equal("4219100002", CodeLookup.getSchemeCodeRFBNew("4219", "FLOATER", "4219"));
        }
    }
}
