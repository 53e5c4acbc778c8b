/*
 * Data classes with only auto-properties form one nested request. Request holds a ClientCreation,
 * a PolicyCreationRequest, a MemObj wrapping a list of Member, and a ReceiptCreation. Member in
 * turn carries lists of OptionalCover and ProductComponent plus a Whetheroccupationrequire, and
 * PolicyCreationRequest carries a FamilyDoctor. Nothing here validates, defaults or converts, so
 * every property is null until set and nearly all values, including dates, amounts and flags, are
 * plain strings.
 */
using System.Collections.Generic;
using System.Web;

/*Group starts(ClientCreation)*/
  

    public class ClientCreation
    {
        /// <summary>
        /// Personal identity fields of the proposer; their casing is mixed, and renaming any
        /// property changes the key a name-based serializer reads or writes.
        /// </summary>
        public string salutation { get; set; }
        public string firstName { get; set; }
        public string middleName { get; set; }
        public string lastName { get; set; }
        /// <summary>
        /// Held unparsed; if passed to CalculateAGE.CalculateAge it must match dd/MM/yyyy,
        /// d/MM/yyyy or MM/dd/yyyy, otherwise that method throws, while null or empty gives age 0.
        /// </summary>
        public string dateofBirth { get; set; }
        public string gender { get; set; }
        public string educationalQualification { get; set; }
        public string pinCode { get; set; }
        public string uidNo { get; set; }
        public string UIDAcknowledgementNo { get; set; }
        public string maritalStatus { get; set; }
        public string nationality { get; set; }
        public string occupation { get; set; }
        public string primaryEmailID { get; set; }
        public string contactMobileNo { get; set; }
        public string stdLandlineNo { get; set; }
        public string panNo { get; set; }
        public string passportNumber { get; set; }
        public string contactPerson { get; set; }
        public string annualIncome { get; set; }
        public string remarks { get; set; }
        /// <summary>
        /// Both are strings, so nothing here checks that the start date comes before the end date.
        /// </summary>
        public string startDate { get; set; }
        public string endDate { get; set; }
        public string IdProof { get; set; }
        public string residenceProof { get; set; }
        public string ageProof { get; set; }
        public string others { get; set; }
        /// <summary>
        /// The home address block; the mailing block below mirrors it field for field.
        /// </summary>
        public string homeAddressLine1 { get; set; }
        public string homeAddressLine2 { get; set; }
        public string homeAddressLine3 { get; set; }
        public string homePinCode { get; set; }
        public string homeArea { get; set; }
        public string homeContactMobileNo { get; set; }
        public string homeContactMobileNo2 { get; set; }
        public string homeSTDLandlineNo { get; set; }
        public string homeSTDLandlineNo2 { get; set; }
        public string homeFaxNo { get; set; }
        /// <summary>
        /// A string flag only; no code here copies the home fields into the mailing ones, so both
        /// blocks are filled independently.
        /// </summary>
        public string sameAsHomeAddress { get; set; }
        public string mailingAddressLine1 { get; set; }
        public string mailingAddressLine2 { get; set; }
        public string mailingAddressLine3 { get; set; }
        public string mailingPinCode { get; set; }
        public string mailingArea { get; set; }
        public string mailingContactMobileNo { get; set; }
        public string mailingContactMobileNo2 { get; set; }
        public string mailingSTDLandlineNo { get; set; }
        public string mailingSTDLandlineNo2 { get; set; }
        public string mailingFaxNo { get; set; }
        public string bankAccountType { get; set; }
        public string bankAccountNo { get; set; }
        public string ifscCode { get; set; }
        public string GSTIN { get; set; }
        public string GSTRegistrationStatus { get; set; }
        /// <summary>
        /// EIA flags are strings rather than bool, so any text is accepted and callers must agree
        /// on the values.
        /// </summary>
        public string IsEIAavailable { get; set; }
        public string ApplyEIA { get; set; }
        public string EIAAccountNo { get; set; }
        public string EIAWith { get; set; }
        public string AccountType { get; set; }
        public string AddressProof { get; set; }
        public string DOBProof { get; set; }
        public string IdentityProof { get; set; }
        public string WhatsAppNo { get; set; }
        public string EmergencyContactNo { get; set; }
        /// <summary>
        /// Typed object, so it may hold a number, a string or any other value, and its serialized
        /// form follows the runtime type.
        /// </summary>
        public object LoanAccountNumber { get; set; }
    }

/*Group Ends(ClientCreation)*/
    /*Group starts(FamilyDoctor)*/
  

    public class FamilyDoctor
    {
        /// <summary>
        /// Reaches the request only through PolicyCreationRequest.familyDoctor.
        /// </summary>
        public string fullName { get; set; }
        public string qualification { get; set; }
        public string emailId { get; set; }
        public string RegistrationNumber { get; set; }
        public string addressLine1 { get; set; }
        public string addressLine2 { get; set; }
        public string pinCode { get; set; }
        public string contact_number { get; set; }
    }

/*Group Ends(FamilyDoctor)*/
    /*Group starts(Member)*/
  

    public class Member
    {
        public string MemberNo { get; set; }
        public string Salutation { get; set; }
        public string First_Name { get; set; }
        public string Middle_Name { get; set; }
        public string Last_Name { get; set; }
        public string Gender { get; set; }
        /// <summary>
        /// Same unparsed string rule as ClientCreation.dateofBirth; CalculateAGE.CalculateAgePORT
        /// additionally needs a second date in the same formats.
        /// </summary>
        public string DateOfBirth { get; set; }
        public string Relation_Code { get; set; }
        public string Marital_Status { get; set; }
        public string height { get; set; }
        public string weight { get; set; }
        public string occupation { get; set; }
        public string PrimaryMember { get; set; }
        /// <summary>
        /// These lists are null rather than empty until assigned, so code that iterates them must
        /// check for null.
        /// </summary>
        public List<OptionalCover> optionalCovers { get; set; }
        public List<ProductComponent> productComponents { get; set; }
        /// <summary>
        /// Elements are typed object, so any value is accepted; the empty MemberPED class is not
        /// the element type here.
        /// </summary>
        public List<object> MemberPED { get; set; }
        public List<object> MemberQuestionDetails { get; set; }
        public string exactDiagnosis { get; set; }
        public string dateOfDiagnosis { get; set; }
        public string lastDateConsultation { get; set; }
        public string detailsOfTreatmentGiven { get; set; }
        public string doctorName { get; set; }
        public string hospitalName { get; set; }
        public string phoneNumberHosital { get; set; }
        public string labReport { get; set; }
        public string dischargeCardSummary { get; set; }
        public List<object> personalHabitDetail { get; set; }
        /// <summary>
        /// Nominee details are stored per member, not once per policy.
        /// </summary>
        public string Nominee_First_Name { get; set; }
        public string Nominee_Last_Name { get; set; }
        public string Nominee_Contact_Number { get; set; }
        public string Nominee_Home_Address { get; set; }
        public string Nominee_Relationship_Code { get; set; }
        public string AnnualIncome { get; set; }
        public string Designation { get; set; }
        public string NatureOfDuty { get; set; }
        public string disabilityPercentage { get; set; }
        public string PeriodOfHospIfAny { get; set; }
        public string nameofsurgeryifany { get; set; }
        public string Mobile_Number { get; set; }
        public string EmailId { get; set; }
        public string IdProof { get; set; }
        public string IdProofNumber { get; set; }
        /// <summary>
        /// A nested object holding a single answer string, rather than a plain string property.
        /// </summary>
        public Whetheroccupationrequire whetheroccupationrequire { get; set; }
        /// <summary>
        /// Typed object, so its shape is left entirely to whoever sets it.
        /// </summary>
        public object PreviousInsuranceDetails { get; set; }
    }
    /*Group Ends(Member)*/


/*Group starts(MemObj)*/


    public class MemObj
    {
        /// <summary>
        /// The only wrapper around the member list; a request with MemObj or Member unset carries
        /// no members.
        /// </summary>
        public List<Member> Member { get; set; }
    }
/*Group Ends(MemObj)*/
    /*Group starts(OptionalCover)*/
  

    public class OptionalCover
    {
        /// <summary>
        /// A name/value pair plus a separate part code/value pair, all strings with no link
        /// enforced between them.
        /// </summary>
        public string optionalCoverName { get; set; }
        public string optionalCoverValue { get; set; }
        public string CoverPartCode { get; set; }
        public string CoverPartValue { get; set; }
    }
/*Group Ends(OptionalCover)*/
    /*Group starts(PolicyCreationRequest)*/
  

    public class PolicyCreationRequest
    {
        public string Quotation_Number { get; set; }
        public string Product_Code { get; set; }
        public string Plan_Code { get; set; }
        public string SumInsured_Type { get; set; }
        /// <summary>
        /// The spelling stands as is, since the property name is the key used for this field.
        /// </summary>
        public string Policy_Tanure { get; set; }
        public string Member_Type_Code { get; set; }
        public string intermediaryCode { get; set; }
        public string intermediaryBranchCode { get; set; }
        public string agentSignatureDate { get; set; }
        public string Customer_Signature_Date { get; set; }
        public string businessSourceChannel { get; set; }
        public string leadID { get; set; }
        public string Source_Name { get; set; }
        public string SPID { get; set; }
        public string RefCode1 { get; set; }
        public string RefCode2 { get; set; }
        public string RefCode3 { get; set; }
        public string RefCode5 { get; set; }
        public string RefCode6 { get; set; }
        public string Employee_Number { get; set; }
        /// <summary>
        /// Despite the enum prefix, this is a string, so no value range is enforced.
        /// </summary>
        public string enumISEmployeeDiscount { get; set; }
        public string QuoteDate { get; set; }
        public string IsPayment { get; set; }
        public string goGreen { get; set; }
        /// <summary>
        /// The only nested object in the policy section; null unless set explicitly.
        /// </summary>
        public FamilyDoctor familyDoctor { get; set; }
        public string BusinessType { get; set; }
        public string EnumIsMandate { get; set; }
        public string AutoRenewal { get; set; }
        public string BRMS_Status { get; set; }
        public string CKYC_Flag { get; set; }
        public string CKYC_Number { get; set; }
        public string Hyper_verge_OPD_Status { get; set; }
        public string Digi_Locker_Verified { get; set; }
        public string KYC_Transition_Id { get; set; }
        public string MandateType { get; set; }
        public string RegistrationStatus { get; set; }
        public string Reason { get; set; }
        public string OrderId { get; set; }
        public string PayId { get; set; }
        public string TokenId { get; set; }
        /// <summary>
        /// Mandate dates and frequency are free text, with no ordering or format check here.
        /// </summary>
        public string MandateStartDate { get; set; }
        public string MandateEndDate { get; set; }
        public string DebitFrequency { get; set; }
        public string MandateCategory { get; set; }
        public string CustomerID { get; set; }
        public string Sourceupdatedby { get; set; }
    }

/*Group Ends(PolicyCreationRequest)*/
    /*Group starts(ProductComponent)*/
  

    public class ProductComponent
    {
        /// <summary>
        /// A single name/value pair; a member's components are held as a list of these.
        /// </summary>
        public string productComponentName { get; set; }
        public string productComponentValue { get; set; }
    }
/*Group Ends(ProductComponent)*/
    /*Group starts(ReceiptCreation)*/
  

    public class ReceiptCreation
    {
        /// <summary>
        /// Payment receipt data, sent alongside client, policy and member data in Request.
        /// </summary>
        public string officeLocation { get; set; }
        public string modeOfEntry { get; set; }
        public string cdAcNo { get; set; }
        public string expiryDate { get; set; }
        public string payerType { get; set; }
        public string payerCode { get; set; }
        public string paymentBy { get; set; }
        public string paymentByName { get; set; }
        public string paymentByRelationship { get; set; }
        /// <summary>
        /// The amount is a string, so no numeric parsing or range check happens here.
        /// </summary>
        public string collectionAmount { get; set; }
        public string collectionRcvdDate { get; set; }
        public string collectionMode { get; set; }
        public string remarks { get; set; }
        public string instrumentNumber { get; set; }
        public string instrumentDate { get; set; }
        public string bankName { get; set; }
        public string branchName { get; set; }
        public string bankLocation { get; set; }
        public string micrNo { get; set; }
        public string chequeType { get; set; }
        public string ifscCode { get; set; }
        public string PaymentGatewayName { get; set; }
        public string TerminalID { get; set; }
    }
/*Group Ends(ReceiptCreation)*/
    /*Group starts(Request)*/
  

    public class Request
    {
        /// <summary>
        /// The request root; each of its four parts is independent and any can be left null.
        /// </summary>
        public ClientCreation ClientCreation { get; set; }
        public PolicyCreationRequest PolicyCreationRequest { get; set; }
        public MemObj MemObj { get; set; }
        public ReceiptCreation ReceiptCreation { get; set; }
    }
/*Group Ends(Request)*/
    /*Group starts(Whetheroccupationrequire)*/
  

    public class Whetheroccupationrequire
    {
        /// <summary>
        /// The single field of the occupation question, stored as free text.
        /// </summary>
        public string answer { get; set; }
    }
/*Group Ends(Whetheroccupationrequire)*/
    /*Group starts(MemberPED)*/
  

    public class MemberPED
    {
    }
/*Group Ends(MemberPED)*/
    /*Group starts(MemberQuestionDetail)*/
  

    public class MemberQuestionDetail
    {
    }
/*Group Ends(MemberQuestionDetail)*/
