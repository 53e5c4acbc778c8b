-- Database ABHIESBUtility: the tables, procedures and reference rows that CodeLookup and ESBLoggerDBUtility use.
-- Run it in an empty database named ABHIESBUtility (stubs/sqlserver.py loads it at start).

CREATE TABLE Get_Decode_Value_By_Category (
    id INT NOT NULL PRIMARY KEY,
    category NVARCHAR(100) NOT NULL,
    filter_code NVARCHAR(100) NULL,
    filter_desc NVARCHAR(200) NULL,
    bancs_code NVARCHAR(100) NULL,
    bancs_desc NVARCHAR(200) NULL
)
GO

CREATE TABLE Get_Decode_Value_By_Category_product (
    category NVARCHAR(100) NOT NULL,
    filter_code NVARCHAR(100) NULL,
    bancs_code NVARCHAR(100) NULL
)
GO

CREATE TABLE Get_Decode_PlanCode_SubPlanCode_SchemeCode (
    Product_Code NVARCHAR(20) NOT NULL,
    Plan_Code NVARCHAR(20) NOT NULL,
    Sub_Plan_Code NVARCHAR(20) NOT NULL,
    Scheme_code NVARCHAR(20) NOT NULL
)
GO

CREATE TABLE xRef_Plan_SubPlanType (
    id INT NOT NULL PRIMARY KEY,
    Product_Code NVARCHAR(20) NOT NULL,
    Scheme_Code NVARCHAR(20) NOT NULL,
    Scheme_Desc NVARCHAR(200) NULL,
    Plan_Code NVARCHAR(20) NULL,
    Member_SubPlan_Desc NVARCHAR(100) NULL,
    Sub_Plan_Code NVARCHAR(20) NULL
)
GO

CREATE TABLE xRef_Questions (
    id INT NOT NULL PRIMARY KEY,
    HB_Question_Set NVARCHAR(50) NULL,
    HB_Question_Code NVARCHAR(50) NULL,
    Bancs_Question_Code NVARCHAR(50) NULL,
    Bancs_Question_Set NVARCHAR(50) NULL,
    ESB_Question_Code NVARCHAR(50) NULL
)
GO

CREATE TABLE xref_CollectionMode (
    id INT NOT NULL PRIMARY KEY,
    Collection_Mode NVARCHAR(50) NOT NULL,
    Bancs_Mode_Code NVARCHAR(50) NULL,
    Mode_Desc NVARCHAR(100) NULL,
    Instrument_Type NVARCHAR(50) NULL,
    Payer_Type NVARCHAR(50) NULL,
    Source_Name NVARCHAR(50) NOT NULL
)
GO

CREATE TABLE xRef_RoomCategory (
    Product_Code NVARCHAR(20) NOT NULL,
    Scheme_Code NVARCHAR(20) NOT NULL,
    SI_From INT NOT NULL,
    SI_To INT NOT NULL,
    BancsCode NVARCHAR(20) NOT NULL,
    Print_Room_Type NVARCHAR(100) NOT NULL
)
GO

CREATE TABLE xRef_RefundFileName (
    RefundType NVARCHAR(50) NOT NULL,
    FName NVARCHAR(200) NOT NULL
)
GO

CREATE TABLE xRef_RFB_SchemeCode (
    Product_Code NVARCHAR(20) NOT NULL,
    Sub_Plan_Type NVARCHAR(50) NOT NULL,
    Scheme_Code NVARCHAR(20) NOT NULL
)
GO

CREATE TABLE xRef_MissingValues (
    TableName NVARCHAR(100) NULL,
    KeyName NVARCHAR(200) NULL,
    Description NVARCHAR(200) NULL,
    Category NVARCHAR(100) NULL
)
GO

CREATE TABLE ServiceLog (
    RequestUri NVARCHAR(500) NULL,
    RequestMessage NVARCHAR(MAX) NULL,
    RequestDateTime DATETIME NULL,
    ResponseMessage NVARCHAR(MAX) NULL,
    ResponseDateTime DATETIME NULL
)
GO

CREATE PROCEDURE usp_GetDecodeValueByCategory
AS
BEGIN
    SET NOCOUNT ON;
    SELECT id, category, filter_code, filter_desc, bancs_code, bancs_desc FROM Get_Decode_Value_By_Category;
END
GO

CREATE PROCEDURE usp_GetPlan_SubPlanType
AS
BEGIN
    SET NOCOUNT ON;
    SELECT id, Product_Code, Scheme_Code, Scheme_Desc, Plan_Code, Member_SubPlan_Desc, Sub_Plan_Code FROM xRef_Plan_SubPlanType;
END
GO

CREATE PROCEDURE usp_GetQuestionCodes
AS
BEGIN
    SET NOCOUNT ON;
    SELECT id, HB_Question_Set, HB_Question_Code, Bancs_Question_Code, Bancs_Question_Set, ESB_Question_Code FROM xRef_Questions;
END
GO

CREATE PROCEDURE usp_GetCollectionModeData
AS
BEGIN
    SET NOCOUNT ON;
    SELECT id, Collection_Mode, Bancs_Mode_Code, Mode_Desc, Instrument_Type, Payer_Type, Source_Name FROM xref_CollectionMode;
END
GO

CREATE PROCEDURE sp_RoomCategory
    @InputProdCode NVARCHAR(20),
    @inputSchemCode NVARCHAR(20),
    @InputSumInsured NVARCHAR(20)
AS
BEGIN
    SET NOCOUNT ON;
    SELECT BancsCode, Print_Room_Type FROM xRef_RoomCategory
    WHERE Product_Code = @InputProdCode AND Scheme_Code = @inputSchemCode
    AND CAST(@InputSumInsured AS INT) BETWEEN SI_From AND SI_To;
END
GO

CREATE PROCEDURE usp_GetRefundFileName
    @RefundType NVARCHAR(50)
AS
BEGIN
    SET NOCOUNT ON;
    SELECT FName FROM xRef_RefundFileName WHERE RefundType = @RefundType;
END
GO

CREATE PROCEDURE usp_GetSchemeCodeForRFB
    @ProdCode NVARCHAR(20),
    @SubPlanType NVARCHAR(50)
AS
BEGIN
    SET NOCOUNT ON;
    SELECT Scheme_Code FROM xRef_RFB_SchemeCode WHERE Product_Code = @ProdCode AND Sub_Plan_Type = @SubPlanType;
END
GO

CREATE PROCEDURE usp_Insert_xRef_MissingValues
    @tblName NVARCHAR(100),
    @keyName NVARCHAR(200),
    @desc NVARCHAR(200),
    @Catgry NVARCHAR(100)
AS
BEGIN
    INSERT INTO xRef_MissingValues (TableName, KeyName, Description, Category) VALUES (@tblName, @keyName, @desc, @Catgry);
END
GO

CREATE PROCEDURE usp_InsertServiceLog_v1
    @RequestUri NVARCHAR(500),
    @RequestMessage NVARCHAR(MAX),
    @RequestDateTime DATETIME,
    @ResponseMessage NVARCHAR(MAX),
    @ResponseDateTime DATETIME
AS
BEGIN
    INSERT INTO ServiceLog (RequestUri, RequestMessage, RequestDateTime, ResponseMessage, ResponseDateTime)
    VALUES (@RequestUri, @RequestMessage, @RequestDateTime, @ResponseMessage, @ResponseDateTime);
END
GO

INSERT INTO Get_Decode_Value_By_Category (id, category, filter_code, filter_desc, bancs_code, bancs_desc) VALUES
(1, 'SumInsuredType', 'Individual', 'Individual Sum Insured', 'IND', 'Individual'),
(2, 'SumInsuredType', 'Family Floater', 'Family Floater Sum Insured', 'FF', 'Family Floater'),
(3, 'Source_Code', 'PAYTM', 'Paytm Portal', 'SRC001', 'Paytm'),
(4, 'Source_Code', 'WEB', 'Company Website', 'SRC002', 'Web'),
(5, 'NB Channel', 'PAYTM', 'Paytm Portal', 'DIGITAL', 'Digital Partnership'),
(6, 'NB Channel', 'WEB', 'Company Website', 'DIRECT', 'Direct'),
(7, 'TypeOfBusiness', 'New', 'New Business', 'NB', 'New Business'),
(8, 'TypeOfBusiness', 'Portability', 'Portability', 'PORT', 'Portability'),
(9, 'MemberTypeCode', '1A', 'One Adult', 'MT1', '1 Adult'),
(10, 'MemberTypeCode', '2A', 'Two Adults', 'MT2', '2 Adults'),
(11, 'MemberTypeCode', '2A1C', 'Two Adults One Child', 'MT3', '2 Adults + 1 Child'),
(12, 'Occupation', 'SAL', 'Salaried', 'OCC01', 'Salaried'),
(13, 'Occupation', 'SELF', 'Self Employed', 'OCC02', 'Self Employed'),
(14, 'Room_Category', 'SR', 'Single Private Room', 'SPR', 'Single Private Room'),
(15, 'Room_Category', 'SH', 'Shared Room', 'SHR', 'Shared Room'),
(16, 'Gender', 'M', 'Male', 'MALE', 'Male'),
(17, 'Gender', 'F', 'Female', 'FEMALE', 'Female'),
(18, 'Relations', 'R001', 'Self', 'SELF', 'Self'),
(19, 'Relations', 'R002', 'Spouse', 'SPOUSE', 'Spouse'),
(20, 'Relations', 'R003', 'Son', 'SON', 'Son'),
(21, 'Cover_Codes', 'OPD', 'OPD Expenses', 'C_OPD', 'OPD Cover'),
(22, 'Cover_Codes', 'MAT', 'Maternity Expenses', 'C_MAT', 'Maternity Cover'),
(23, 'Cover_Codes', 'PA', 'Personal Accident', 'C_PA', 'Personal Accident Cover'),
(24, 'Claim_Mode', 'A5720', 'Claim registered alert', 'claims.registered@example.com', 'Claims Registered'),
(25, 'Claim_Mode', 'MB01', 'Medibuddy approved', 'APPROVED', 'Approved'),
(26, 'Claim_Mode', 'MB02', 'Medibuddy rejected', 'REJECTED', 'Rejected')
GO

INSERT INTO Get_Decode_Value_By_Category_product (category, filter_code, bancs_code) VALUES
('ClaimStatus', 'Settled', 'CS01'),
('ClaimStatus', 'Rejected', 'CS02'),
('ClaimStatus', 'In Process', 'CS03')
GO

INSERT INTO Get_Decode_PlanCode_SubPlanCode_SchemeCode (Product_Code, Plan_Code, Sub_Plan_Code, Scheme_code) VALUES
('4219', '4219100', '4219101', '4219100001'),
('4219', '4219100', '4219102', '4219100002'),
('5221', '5221100', '5221101', '5221100001')
GO

INSERT INTO xRef_Plan_SubPlanType (id, Product_Code, Scheme_Code, Scheme_Desc, Plan_Code, Member_SubPlan_Desc, Sub_Plan_Code) VALUES
(1, '4219', '4219100001', 'Diamond 1 Lac to 4 Lac', '4219100', '4219Daimond1', '4219101'),
(2, '4219', '4219100001', 'Diamond 5 Lac to 75 Lac', '4219100', '4219Daimond2', '4219102'),
(3, '4219', '4219100002', 'Silver 1 Lac to 4 Lac', '4219200', '4219Silver1', '4219201'),
(4, '4219', '4219100002', 'Silver 1 Crore to 2 Crore', '4219200', '4219Silver3', '4219203')
GO

INSERT INTO xRef_Questions (id, HB_Question_Set, HB_Question_Code, Bancs_Question_Code, Bancs_Question_Set, ESB_Question_Code) VALUES
(1, 'HBQ1', 'hb_smoke', 'Q101', 'PH', 'SMOKING'),
(2, 'HBQ2', 'hb_alcohol', 'Q102', 'PH', 'ALCOHOL'),
(3, 'HBQ3', 'hb_diabetes', 'Q201', 'MED', 'DIABETES')
GO

INSERT INTO xref_CollectionMode (id, Collection_Mode, Bancs_Mode_Code, Mode_Desc, Instrument_Type, Payer_Type, Source_Name) VALUES
(1, 'ONLINE', 'OL', 'Online Payment', 'PG', 'Customer', 'PAYTM'),
(2, 'CHEQUE', 'CHQ', 'Cheque', 'CQ', 'Customer', 'PAYTM'),
(3, 'ONLINE', 'NB', 'Net Banking', 'NB', 'Customer', 'WEB')
GO

INSERT INTO xRef_RoomCategory (Product_Code, Scheme_Code, SI_From, SI_To, BancsCode, Print_Room_Type) VALUES
('4219', '4219100001', 100000, 400000, 'SHR', 'Shared Room'),
('4219', '4219100001', 500000, 20000000, 'SPR', 'Single Private Room'),
('5221', '5221100001', 0, 20000000, 'ANY', 'Any Room')
GO

INSERT INTO xRef_RefundFileName (RefundType, FName) VALUES
('NEFT', 'REFUND_NEFT_FILE'),
('CHEQUE', 'REFUND_CHEQUE_FILE')
GO

INSERT INTO xRef_RFB_SchemeCode (Product_Code, Sub_Plan_Type, Scheme_Code) VALUES
('4219', 'INDIVIDUAL', '4219100001'),
('4219', 'INDIVIDUAL', '4219200001'),
('4219', 'FLOATER', '4219100002')
GO
