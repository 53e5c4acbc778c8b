/*
 * Builds the quote engine's request JSON from a portal Request. quotereq deserialises the incoming
 * JSON into Request and fills a Request1 with request-level name/value pairs in basicDetails. It
 * then walks MemObj.Member to build one Member1 per insured person, each with its own
 * memberDetails pairs and optional covers, and serialises Request1 back to a string. Portal codes
 * such as gender, relation, source and occupation are translated through CodeLookup, and several
 * keys fall back to fixed defaults when the input omits them. CalculateAge supplies each member's
 * Age, and any exception, including a bad birth date, is rethrown to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using GETNetPremium_Portal;
namespace GETNetPremium_Portal
{
    public class Newquotereq
    {
        /// <summary>
        /// The order of the Add calls is the order of entries in the output lists.
        /// PolicyCreationRequest, ClientCreation, MemObj.Member, SumInsured_Type and each member's
        /// optionalCovers are dereferenced without a null test, so they must be present or the call
        /// throws.
        /// </summary>
        public string quotereq(string request)
        {
            // maxdeduc stays "0" and is used for both the request-level and every member's
            // Deductible_Amount; flag "P" goes to Request1.flag.
            string maxdeduc = "0";
            string flag = "P";
            string applisum = string.Empty;
            string firstname = string.Empty;
            string middlename = string.Empty;
            string lastname = string.Empty;
            Request1 rootObject = new Request1();
            rootObject.basicDetails = new List<BasicDetail>();
            BasicDetail basicDetails = new BasicDetail();
            rootObject.members = new List<Member1>();
            Member1 member = new Member1();
            member.memberDetails = new List<MemberDetail>();
            MemberDetail memberDetails = new MemberDetail();

            // The first three basic details are the same for every request: null existing policy
            // number, null previous expiry date and a deductible of "0".
            basicDetails = new BasicDetail();
            basicDetails.multisetAttribute = null;
            basicDetails.name = "Existing Policy Number";
            basicDetails.value = null;
            rootObject.basicDetails.Add(basicDetails);

            basicDetails = new BasicDetail();
            basicDetails.multisetAttribute = null;
            basicDetails.name = "Previous Policy Expiry Date";
            basicDetails.value = null;
            rootObject.basicDetails.Add(basicDetails);

            basicDetails = new BasicDetail();
            basicDetails.multisetAttribute = null;
            basicDetails.name = "Deductible_Amount";
            basicDetails.value = maxdeduc;
            rootObject.basicDetails.Add(basicDetails);

            rootObject.flag = flag;
            // EIBM and EIBS are the "Y" and "N" values written to the Employee Discount entry.
            string EIBM = "Y";
            string EIBS = "N";
            CalculateAGE DayCalculator = new CalculateAGE();
            // Opt_SI_KSK starts empty and is not reassigned in this method, so both Applicable Sum
            // Insured entries take ClientCreation.annualIncome.
            string Opt_SI_KSK = string.Empty;
            // MaxJsonLength is raised to Int32.MaxValue so a large request is not rejected for
            // length; this runs before the try, so a parse failure propagates directly.
            var JSONObj = new System.Web.Script.Serialization.JavaScriptSerializer { MaxJsonLength = Int32.MaxValue }.Deserialize<Request>(request);

            try
            {
                // productCode stays null when Product_Code is null or empty.
                if (JSONObj.PolicyCreationRequest.Product_Code != null && JSONObj.PolicyCreationRequest.Product_Code != "")
                {
                    rootObject.productCode = JSONObj.PolicyCreationRequest.Product_Code.ToString();
                }

                    // Pin code and email are added only when present, so the length of
                    // basicDetails varies with the input.
                    if (JSONObj.ClientCreation.pinCode != null && JSONObj.ClientCreation.pinCode != "")
                    {
                        basicDetails = new BasicDetail();
                        basicDetails.multisetAttribute = null;
                        basicDetails.name = "Proposer Pin Code";
                        basicDetails.value = JSONObj.ClientCreation.pinCode.ToString();
                        rootObject.basicDetails.Add(basicDetails);
                    }

                if (JSONObj.ClientCreation.primaryEmailID != null && JSONObj.ClientCreation.primaryEmailID != "")
                {
                    basicDetails = new BasicDetail();
                    basicDetails.multisetAttribute = null;
                    basicDetails.name = "Proposer Email ID";
                    basicDetails.value = JSONObj.ClientCreation.primaryEmailID.ToString();
                    rootObject.basicDetails.Add(basicDetails);
                }

                // Plan Type is always added; SumInsured_Type must be non-null or ToString throws,
                // and its portal code is mapped through CodeLookup.
                basicDetails = new BasicDetail();
                basicDetails.multisetAttribute = null;
                basicDetails.name = "Plan Type";
                basicDetails.value =  CodeLookup.GetReferenceValue("SumInsuredType", JSONObj.PolicyCreationRequest.SumInsured_Type.ToString(), "filter_code_to_bancs_code");
                rootObject.basicDetails.Add(basicDetails);

                // Sub Plan Type carries the raw Plan_Code and is added even when that is null or
                // empty, unlike the Plan entry that follows.
                basicDetails = new BasicDetail();
                basicDetails.multisetAttribute = null;
                basicDetails.name = "Sub Plan Type";
                basicDetails.value = JSONObj.PolicyCreationRequest.Plan_Code;
                rootObject.basicDetails.Add(basicDetails);

                if (JSONObj.PolicyCreationRequest.Plan_Code != null && JSONObj.PolicyCreationRequest.Plan_Code != "")
                {
                    basicDetails = new BasicDetail();
                    basicDetails.multisetAttribute = null;
                    basicDetails.name = "Plan";


                    // The Plan value depends only on the product code: "6212" and every unlisted
                    // code give "PLATINUMV2", "5221" gives "Standard"; Plan_Code's own value only
                    // decides whether the entry exists.
                    if (JSONObj.PolicyCreationRequest.Product_Code == "6212")
                    {
                        basicDetails.value = "PLATINUMV2";
                    }
                    else if (JSONObj.PolicyCreationRequest.Product_Code == "5221")
                    {
                        basicDetails.value = "Standard";
                    } else
                    {
                        basicDetails.value = "PLATINUMV2";
                    }
                     
                    rootObject.basicDetails.Add(basicDetails);
                }

                // Tenure goes out with a "Y" suffix, e.g. "3" becomes "3Y"; NewquoteRes strips the
                // Y again from the engine reply.
                if (JSONObj.PolicyCreationRequest.Policy_Tanure != null && JSONObj.PolicyCreationRequest.Policy_Tanure != "")
                {
                    basicDetails = new BasicDetail();
                    basicDetails.multisetAttribute = null;
                    basicDetails.name = "Policy Tenure";
                    basicDetails.value = JSONObj.PolicyCreationRequest.Policy_Tanure.ToString() + "Y";
                    rootObject.basicDetails.Add(basicDetails);
                }


                if (JSONObj.PolicyCreationRequest.intermediaryCode != null && JSONObj.PolicyCreationRequest.intermediaryCode != "")
                {
                    basicDetails = new BasicDetail();
                    basicDetails.multisetAttribute = null;
                    basicDetails.name = "Producer Code";
                    basicDetails.value = JSONObj.PolicyCreationRequest.intermediaryCode.ToString();
                    rootObject.basicDetails.Add(basicDetails);
                }
                    // Source_Name feeds two lookups under different categories: Source Code is
                    // added only when the name is present, while NB Channel below is always added,
                    // with a null value when the name is missing.
                    if (JSONObj.PolicyCreationRequest.Source_Name != null && JSONObj.PolicyCreationRequest.Source_Name != "")
                    {
                        basicDetails = new BasicDetail();
                        basicDetails.multisetAttribute = null;
                        basicDetails.name = "Source Code";
                        basicDetails.value = CodeLookup.GetReferenceValue("Source_Code", JSONObj.PolicyCreationRequest.Source_Name.ToString(), "filter_code_to_bancs_code");
                        rootObject.basicDetails.Add(basicDetails);

                    }

                basicDetails = new BasicDetail();
                basicDetails.multisetAttribute = null;
                basicDetails.name = "NB Channel";

                if (JSONObj.PolicyCreationRequest.Source_Name != null && JSONObj.PolicyCreationRequest.Source_Name != "")
                    basicDetails.value = CodeLookup.GetReferenceValue("NB Channel", JSONObj.PolicyCreationRequest.Source_Name.ToString(), "filter_code_to_bancs_code");
                else
                    basicDetails.value = null;

                rootObject.basicDetails.Add(basicDetails);


                // Type of Business is always present: mapped from BusinessType when given,
                // otherwise the default "NB".
                if (JSONObj.PolicyCreationRequest.BusinessType != null && JSONObj.PolicyCreationRequest.BusinessType != "")
                {
                    basicDetails = new BasicDetail();
                    basicDetails.multisetAttribute = null;
                    basicDetails.name = "Type of Business";
                    basicDetails.value = CodeLookup.GetReferenceValue("TypeOfBusiness", JSONObj.PolicyCreationRequest.BusinessType.ToString(), "filter_code_to_bancs_code");
                    rootObject.basicDetails.Add(basicDetails);
                }
                else
                {
                    basicDetails = new BasicDetail();
                    basicDetails.multisetAttribute = null;
                    basicDetails.name = "Type of Business";
                    basicDetails.value = "NB";
                    rootObject.basicDetails.Add(basicDetails);
                }

                // QuoteDate is sent unchanged as both Quote Start Date and Policy Start Date, each
                // only when it is non-empty.
                if (JSONObj.PolicyCreationRequest.QuoteDate != null && JSONObj.PolicyCreationRequest.QuoteDate != "")
                {
                    basicDetails = new BasicDetail();
                    basicDetails.multisetAttribute = null;
                    basicDetails.name = "Quote Start Date";
                    basicDetails.value = JSONObj.PolicyCreationRequest.QuoteDate.ToString();
                    rootObject.basicDetails.Add(basicDetails);
                }

                // Annual income is sent under this key here and again for every member under
                // several other keys.
                if (JSONObj.ClientCreation.annualIncome != null && JSONObj.ClientCreation.annualIncome != "")
                {
                    basicDetails = new BasicDetail();
                    basicDetails.multisetAttribute = null;
                    basicDetails.name = "Proposer Annual Income";
                    basicDetails.value = JSONObj.ClientCreation.annualIncome.ToString();
                    rootObject.basicDetails.Add(basicDetails);
                }

                if (JSONObj.PolicyCreationRequest.QuoteDate != null && JSONObj.PolicyCreationRequest.QuoteDate != "")
                {
                    basicDetails = new BasicDetail();
                    basicDetails.multisetAttribute = null;
                    basicDetails.name = "Policy Start Date";
                    basicDetails.value = JSONObj.PolicyCreationRequest.QuoteDate.ToString();
                    rootObject.basicDetails.Add(basicDetails);
                }

                // Only null is tested here, so an empty Member_Type_Code still goes to the lookup;
                // this lookup uses filter_code_to_bancs_desc rather than
                // filter_code_to_bancs_code.
                if (JSONObj.PolicyCreationRequest.Member_Type_Code != null)
                {
                    basicDetails = new BasicDetail();
                    basicDetails.multisetAttribute = null;
                    basicDetails.name = "Family Size";
                    basicDetails.value = CodeLookup.GetReferenceValue("MemberTypeCode", JSONObj.PolicyCreationRequest.Member_Type_Code.ToString(), "filter_code_to_bancs_desc");
                    rootObject.basicDetails.Add(basicDetails);
                }
                // Employee Discount mapping: "1" gives "Y", "0" or a missing value gives "N", and
                // any other non-empty value adds no Employee Discount entry at all.
                if (JSONObj.PolicyCreationRequest.EnumIsMandate != null && JSONObj.PolicyCreationRequest.EnumIsMandate != "")
                {
                    if (JSONObj.PolicyCreationRequest.EnumIsMandate == "1")
                    {
                        basicDetails = new BasicDetail();
                        basicDetails.multisetAttribute = null;
                        basicDetails.name = "Employee Discount";
                        basicDetails.value = EIBM;
                        EIBM = JSONObj.PolicyCreationRequest.EnumIsMandate.ToString();
                        rootObject.basicDetails.Add(basicDetails);
                    }
                    else if (JSONObj.PolicyCreationRequest.EnumIsMandate == "0")
                    {
                        basicDetails = new BasicDetail();
                        basicDetails.multisetAttribute = null;
                        basicDetails.name = "Employee Discount";
                        basicDetails.value = EIBS;
                        rootObject.basicDetails.Add(basicDetails);
                    }
                }
                else
                {
                    basicDetails = new BasicDetail();
                    basicDetails.multisetAttribute = null;
                    basicDetails.name = "Employee Discount";
                    basicDetails.value = EIBS;
                    rootObject.basicDetails.Add(basicDetails);
                }
                // Applicable Sum Insured is always added; with Opt_SI_KSK empty it is the raw
                // annualIncome, which may be null.
                basicDetails = new BasicDetail();
                basicDetails.multisetAttribute = null;
                basicDetails.name = "Applicable Sum Insured";
                if (Opt_SI_KSK == "")
                {
                    basicDetails.value = JSONObj.ClientCreation.annualIncome;
                }
                else
                {
                    basicDetails.value = Opt_SI_KSK.ToString();
                }
                    rootObject.basicDetails.Add(basicDetails);

                // Number of Members matches the members list built below, since each loop
                // iteration adds exactly one Member1; e.g. three input members give "3" and three
                // entries.
                int membercount = JSONObj.MemObj.Member.Count();
                basicDetails = new BasicDetail();
                basicDetails.multisetAttribute = null;
                basicDetails.name = "Number of Members";
                basicDetails.value = membercount.ToString();
                rootObject.basicDetails.Add(basicDetails);

                // Each input member becomes a fresh Member1. The memberDetails variable gets a new
                // instance after every Add, so later assignments never change an entry already in
                // the list.
                foreach (var items in JSONObj.MemObj.Member)
                {

                    // conflag and roomflag record whether productComponents supplied Conditions or
                    // RoomCategory, so defaults are added after the loop only for the ones that
                    // were missing.
                    bool conflag = false;
                    bool roomflag = false;
               

                    member = new Member1();
                    member.memberDetails = new List<MemberDetail>();
                    member.covers = new List<Cover>();

                    memberDetails = new MemberDetail();
                    // Occupation comes from the proposer's ClientCreation, so every member gets
                    // the same value, or an empty string when it is absent.
                    if (JSONObj.ClientCreation.occupation != "" && JSONObj.ClientCreation.occupation != null)
                    {
                        memberDetails = new MemberDetail();
                        memberDetails.multisetAttribute = null;
                        memberDetails.name = "Occupation";

                        memberDetails.value = CodeLookup.GetReferenceValue("Occupation", JSONObj.ClientCreation.occupation.ToString(), "filter_code_to_bancs_code");
                        member.memberDetails.Add(memberDetails);
                    }
                    else
                    {
                        memberDetails = new MemberDetail();
                        memberDetails.multisetAttribute = null;
                        memberDetails.name = "Occupation";

                        memberDetails.value = "";
                        member.memberDetails.Add(memberDetails);
                    }
                    // productComponents may be null; then neither flag is set and both defaults
                    // below apply.
                    memberDetails = new MemberDetail();
                    if (items.productComponents != null)
                    {
                        foreach (var pc in items.productComponents)
                        {


                            // A Conditions component gives "YES" only when its value, passed
                            // through StringLowerCase, equals "chronic", otherwise "NO";
                            // productComponentValue must be non-null, and repeated Conditions
                            // components add repeated entries.
                            if (pc.productComponentName == "Conditions")
                            {
                                conflag = true;
                                string productValue = pc.productComponentValue.ToString();
                                string ProductComponent = DayCalculator.StringLowerCase(productValue);
                                memberDetails.multisetAttribute = null;
                                memberDetails.name = "Is Chronic Disease ?";
                                if (ProductComponent == "chronic")
                                {
                                    memberDetails.value = "YES";
                                }
                                else
                                {
                                    memberDetails.value = "NO";
                                }
                                member.memberDetails.Add(memberDetails);

                                memberDetails = new MemberDetail();


                            }                 

                            // RoomCategory values are looked up as descriptions through
                            // filter_desc_to_bancs_code, not as codes.
                            if (pc.productComponentName == "RoomCategory")
                            {
                                roomflag = true;
                                memberDetails.multisetAttribute = null;
                                memberDetails.name = "Room Category";
                                memberDetails.value = CodeLookup.GetReferenceValue("Room_Category", pc.productComponentValue.ToString(), "filter_desc_to_bancs_code");
                                member.memberDetails.Add(memberDetails);

                                memberDetails = new MemberDetail();

                            }

                        }

                    }



                    // The member-level Applicable Sum Insured mirrors the request-level entry and
                    // is added even when annualIncome is null.
                    memberDetails = new MemberDetail();
                    memberDetails.multisetAttribute = null;
                    memberDetails.name = "Applicable Sum Insured";
                    if (Opt_SI_KSK == "")
                    {
                        memberDetails.value = JSONObj.ClientCreation.annualIncome;
                    }
                    else
                    {
                        memberDetails.value = Opt_SI_KSK.ToString();
                    }
                    member.memberDetails.Add(memberDetails);


                    // Annual Gross Income is added only when annualIncome is non-empty.
                    if (JSONObj.ClientCreation.annualIncome != "" && JSONObj.ClientCreation.annualIncome != null)
                    {
                        memberDetails = new MemberDetail();
                        memberDetails.multisetAttribute = null;
                        memberDetails.name = "Annual Gross Income";

                        memberDetails.value = JSONObj.ClientCreation.annualIncome.ToString();
                        member.memberDetails.Add(memberDetails);

                        memberDetails = new MemberDetail();

                    }

                    // Deductible, Zone and Opted zone are constants for every member: "0", "Zone
                    // I" and "Zone I".
                    memberDetails = new MemberDetail();
                    memberDetails.multisetAttribute = null;
                    memberDetails.name = "Deductible_Amount";
                    memberDetails.value = maxdeduc;
                    member.memberDetails.Add(memberDetails);

                    memberDetails = new MemberDetail();
                    memberDetails.multisetAttribute = null;
                    memberDetails.name = "Zone";
                    memberDetails.value = "Zone I";
                    member.memberDetails.Add(memberDetails);


                    memberDetails = new MemberDetail();
                    memberDetails.multisetAttribute = null;
                    memberDetails.name = "Opted zone";
                    memberDetails.value = "Zone I";
                    member.memberDetails.Add(memberDetails);



                    // Defaults when the components did not supply them: Room Category "AN" and
                    // chronic disease "NO".
                    if (roomflag == false)
                    {
                        memberDetails = new MemberDetail();
                        memberDetails.multisetAttribute = null;
                        memberDetails.name = "Room Category";
                        memberDetails.value = "AN";
                     

                        member.memberDetails.Add(memberDetails);

                    }

                    if (conflag == false)
                    {
                        memberDetails = new MemberDetail();
                        memberDetails.multisetAttribute = null;
                        memberDetails.name = "Is Chronic Disease ?";
                        memberDetails.value = "NO";
                        member.memberDetails.Add(memberDetails);
                    }


                    // Gender and Relationship are mapped through CodeLookup, while Date of Birth
                    // goes out in the caller's own format.
                    if (items.Gender != null && items.Gender != "")
                    {
                        memberDetails = new MemberDetail();
                        memberDetails.multisetAttribute = null;
                        memberDetails.name = "Gender";
                            memberDetails.value = CodeLookup.GetReferenceValue("Gender", items.Gender.ToString(), "filter_code_to_bancs_code");
                        member.memberDetails.Add(memberDetails);
                    }
    
                    if (items.DateOfBirth != null && items.DateOfBirth != "")
                    {
                        memberDetails = new MemberDetail();
                        memberDetails.multisetAttribute = null;
                        memberDetails.name = "Date of Birth";
                        memberDetails.value = items.DateOfBirth.ToString();
                        member.memberDetails.Add(memberDetails);
                    }
                    if (items.Relation_Code != null && items.Relation_Code != "")
                    {
                        memberDetails = new MemberDetail();
                        memberDetails.multisetAttribute = null;
                        memberDetails.name = "Relationship";
                        memberDetails.value = CodeLookup.GetReferenceValue("Relations", items.Relation_Code.ToString(), "filter_code_to_bancs_code");
                        member.memberDetails.Add(memberDetails);
                    }


                    // Count is read directly, so optionalCovers must be non-null. Each optional
                    // cover becomes a Cover whose code comes from CodeLookup.GetCoverValue, with a
                    // null name and a single Applicable Sum Insured attribute holding the cover
                    // value.
                    if (items.optionalCovers.Count > 0)
                    {
                        foreach (var optionalcover in items.optionalCovers)
                        {
                            var cover = new Cover();
                            cover.coverCode = CodeLookup.GetCoverValue(optionalcover.optionalCoverName.ToString());
                            cover.coverName = null;
                            cover.coverAttribute = new List<CoverAttribute>();
                            CoverAttribute coverAttribute = new CoverAttribute();
                            coverAttribute.name = "Applicable Sum Insured";
                            coverAttribute.value = optionalcover.optionalCoverValue.ToString();
                            cover.coverAttribute.Add(coverAttribute);
                            member.covers.Add(cover);
                        }
                    }

                    // Options and Applicable SI are always sent with null values; Annual Income is
                    // added when applisum, the proposer's annualIncome, is non-empty.
                    applisum = JSONObj.ClientCreation.annualIncome;
                    memberDetails = new MemberDetail();
                    memberDetails.multisetAttribute = null;
                    memberDetails.name = "Options";
                    memberDetails.value = null;
                    member.memberDetails.Add(memberDetails);
                    memberDetails = new MemberDetail();
                    memberDetails.multisetAttribute = null;
                    memberDetails.name = "Applicable SI";
                    memberDetails.value = null;
                    member.memberDetails.Add(memberDetails);
                    if (applisum != null && applisum != "")
                    {
                        memberDetails = new MemberDetail();
                        memberDetails.multisetAttribute = null;
                        memberDetails.name = "Annual Income";
                        memberDetails.value = applisum.ToString();
                        member.memberDetails.Add(memberDetails);
                    }

                    // The test excludes only the case where all three parts are empty strings, and
                    // a null part passes it. The Where then drops null and empty parts, so "A",
                    // "", "B" gives "A B" and three nulls give an empty name.
                    if ((items.First_Name != "" || items.Middle_Name != "") || items.Last_Name != "")
                    {
                        firstname = items.First_Name;
                        middlename = items.Middle_Name;
                        lastname = items.Last_Name;
                        memberDetails = new MemberDetail();
                        memberDetails.multisetAttribute = null;
                        memberDetails.name = "Member Name";
                        memberDetails.value = string.Join(" ", new[] { firstname, middlename, lastname }.Where(n => !string.IsNullOrEmpty(n)));
                        member.memberDetails.Add(memberDetails);
                    }

                    // Designation is always added, with "NA" when the value is null or empty.
                    if (items.Designation != null)
                    {
                        memberDetails = new MemberDetail();
                        memberDetails.multisetAttribute = null;
                        memberDetails.name = "Designation";
                        if(items.Designation != "")
                        {
                            memberDetails.value = items.Designation.ToString();
                        }
                        else
                        {
                            memberDetails.value = "NA";
                        }

                        member.memberDetails.Add(memberDetails);
                    }
                    else
                    {
                        memberDetails = new MemberDetail();
                        memberDetails.multisetAttribute = null;
                        memberDetails.name = "Designation";
                        memberDetails.value = "NA";
                        member.memberDetails.Add(memberDetails);
                    }
                    // Age is computed from the same birth-date string; CalculateAge throws when
                    // the string matches none of its formats, and that aborts the whole request.
                    if (items.DateOfBirth != null && items.DateOfBirth != "")
                    {
                        string dateOfBirth = items.DateOfBirth.ToString();

                        int age = CalculateAge(dateOfBirth);

                        memberDetails = new MemberDetail();
                        memberDetails.multisetAttribute = null;
                        memberDetails.name = "Age";
                        memberDetails.value = age.ToString();
                        member.memberDetails.Add(memberDetails);
                    }


                    // Each nominee field follows one pattern: a non-empty value is sent, an empty
                    // string gives an entry with a null value, and a null field adds no entry.
                    if (items.Nominee_First_Name != null && items.Nominee_First_Name != "")
                    {
                        memberDetails = new MemberDetail();
                        memberDetails.multisetAttribute = null;
                        memberDetails.name = "NomineeFirstName";
                        memberDetails.value = items.Nominee_First_Name.ToString();
                        member.memberDetails.Add(memberDetails);
                    }
                    else if (items.Nominee_First_Name == "")
                    {
                        memberDetails = new MemberDetail();
                        memberDetails.multisetAttribute = null;
                        memberDetails.name = "NomineeFirstName";
                        memberDetails.value = null;
                        member.memberDetails.Add(memberDetails);
                    }
                    if (items.Nominee_Last_Name != null && items.Nominee_Last_Name != "")
                    {
                        memberDetails = new MemberDetail();
                        memberDetails.multisetAttribute = null;
                        memberDetails.name = "NomineeLastName";
                        memberDetails.value = items.Nominee_Last_Name.ToString();
                        member.memberDetails.Add(memberDetails);
                    }
                    else if (items.Nominee_Last_Name == "")
                    {
                        memberDetails = new MemberDetail();
                        memberDetails.multisetAttribute = null;
                        memberDetails.name = "NomineeLastName";
                        memberDetails.value = null;
                        member.memberDetails.Add(memberDetails);
                    }
                    if (items.Nominee_Contact_Number != null && items.Nominee_Contact_Number != "")
                    {
                        memberDetails = new MemberDetail();
                        memberDetails.multisetAttribute = null;
                        memberDetails.name = "NomineeContactNumber";
                        memberDetails.value = items.Nominee_Contact_Number.ToString();
                        member.memberDetails.Add(memberDetails);
                    }
                    else if (items.Nominee_Contact_Number == "")
                    {
                        memberDetails = new MemberDetail();
                        memberDetails.multisetAttribute = null;
                        memberDetails.name = "NomineeContactNumber";
                        memberDetails.value = null;
                        member.memberDetails.Add(memberDetails);
                    }

                    if (items.Nominee_Home_Address != null && items.Nominee_Home_Address != "")
                    {
                        memberDetails = new MemberDetail();
                        memberDetails.multisetAttribute = null;
                        memberDetails.name = "NomineeHomeAddress";
                        memberDetails.value = items.Nominee_Home_Address.ToString();

                        member.memberDetails.Add(memberDetails);
                    }
                    else if (items.Nominee_Home_Address == "")
                    {
                        memberDetails = new MemberDetail();
                        memberDetails.multisetAttribute = null;
                        memberDetails.name = "NomineeHomeAddress";
                        memberDetails.value = null;

                        member.memberDetails.Add(memberDetails);
                    }
                    // The nominee relationship uses the same Relations lookup as the member's own
                    // Relationship.
                    if (items.Nominee_Relationship_Code != null && items.Nominee_Relationship_Code != "")
                    {
                        memberDetails = new MemberDetail();
                        memberDetails.multisetAttribute = null;
                        memberDetails.name = "NomineerelationshipwithProposer";
                        memberDetails.value = CodeLookup.GetReferenceValue("Relations", items.Nominee_Relationship_Code.ToString(), "filter_code_to_bancs_code");
                        member.memberDetails.Add(memberDetails);
                    }
                    else if (items.Nominee_Relationship_Code == "")
                    {
                        memberDetails = new MemberDetail();
                        memberDetails.multisetAttribute = null;
                        memberDetails.name = "NomineerelationshipwithProposer";
                        memberDetails.value = null;
                        member.memberDetails.Add(memberDetails);
                    }

                    rootObject.members.Add(member);
                   
                }
                
                // JavaScriptSerializer writes null properties as JSON null, so quoteNumber,
                // coverName and the null-valued entries all appear in the output.
                return new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(rootObject);
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                throw;
            }
        }
        /// <summary>
        /// Returns completed years of age as of DateTime.Now, reading the string with the invariant
        /// culture in one of three exact formats.
        /// </summary>
        public static int CalculateAge(string dateOfBirth)
        {
            // Convert the date of birth string to a DateTime object.
            string[] dateFormats = { "yyyy-MM-dd", "dd/MM/yyyy", "MM/dd/yyyy" };

            // Formats are tried in order, so a slash date valid both ways, such as day 03 month
            // 04, is read as dd/MM/yyyy.
            if (DateTime.TryParseExact(dateOfBirth, dateFormats, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out DateTime dob))
            {
                // Get the current date.
                DateTime today = DateTime.Now;

                // Calculate the age.
                int age = today.Year - dob.Year;

                // Check if the birthday has occurred this year.
                if (today.Month < dob.Month || (today.Month == dob.Month && today.Day < dob.Day))
                {
                    // The year difference drops by one while this year's birthday is still ahead:
                    // born on day 20 of month 8, a year gap of 34 gives 33 when today is in month
                    // 3, and stays 34 from day 20 of month 8 onward.
                    age--;
                }

                return age;
            }
            else
            {
                // Any string outside the three formats, including null or empty, ends here;
                // quotereq does not handle it, so the request fails.
                throw new ArgumentException("Invalid date format for dateOfBirth.");
            }
        }
    }
}
