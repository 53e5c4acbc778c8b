/*
 * Translates codes and descriptions between filter values and bancs values, and resolves plan,
 * scheme, question, room-category, collection-mode and refund-file values, mostly by reading SQL
 * Server through the connection string loaded at startup. Most lookups check a DataCache map
 * first. On a miss they call a loader that reads a whole stored-procedure result into the cache,
 * then check once more. Keys still missing are written to the event log, and several callers also
 * record the gap through ESBLoggerDBUtility. Other methods query the database directly on every
 * call. The RFB scheme-code lookups keep their own static dictionary, guarded by a lock on that
 * dictionary, beside a few string, date and timestamp helpers.
 */
namespace GETNetPremium_Portal
{
    #region "Using..."
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Data;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq;
    using System.Threading;
    using static ESBLoggerDBUtility;
    #endregion

    /// <summary>
    /// Holds no instance state, and every member except PlanCodeCover is static, so only that
    /// method needs an instance to be called.
    /// </summary>
    public class CodeLookup
    {
        #region "Constants..."
        /// <summary>
        /// Read once, when the type is initialised, from the connection string named "Str"; if that
        /// entry is absent, the first use of any member fails with a TypeInitializationException.
        /// </summary>
        public static string conStrABHIESB = System.Configuration.ConfigurationManager.ConnectionStrings["Str"].ConnectionString;
        /// <summary>
        /// Process-wide cache from product code plus upper-cased sub-plan type to the list of
        /// scheme codes read for that pair; nothing shown here removes entries, so a key keeps its
        /// first loaded list.
        /// </summary>
        private static Dictionary<string, List<string>> RFBShemeCodeColl = new Dictionary<string, List<string>>();
        /// <summary>
        /// Lock object that makes GenerateUniqueDigits calls run one at a time.
        /// </summary>
        private static readonly object UniqueDigitsLock = new object();
        #endregion

        /// <summary>
        /// Returns the bancs_code of one Cover_Codes row whose filter_desc contains coverName, or
        /// an empty string when no row matches; database errors are rethrown to the caller.
        /// </summary>
        public static string GetCoverValue(string coverName)
        {
            string filterCode = string.Empty;
            SqlConnection dbCon = new SqlConnection(conStrABHIESB);
            try
            {
                // Both LIKE patterns are substring matches, and TOP 1 has no ORDER BY, so when
                // several rows match, which one comes back is up to the server.
                string databasequery = "SELECT TOP 1 bancs_code FROM Get_Decode_Value_By_Category WITH(nolock) WHERE category LIKE '%Cover_Codes%' AND filter_desc LIKE '%' + @CoverName + '%' ";
                SqlCommand sqlcmd = new SqlCommand(databasequery, dbCon);
                sqlcmd.CommandType = CommandType.Text;
                // A null cover name becomes an empty string, giving the pattern '%%', which
                // matches any row with a non-null filter_desc.
                sqlcmd.Parameters.AddWithValue("@CoverName", coverName ?? string.Empty);
                dbCon.Open();
                SqlDataAdapter da = new SqlDataAdapter();
                da.SelectCommand = sqlcmd;
                DataTable dataTable = new DataTable();
                da.Fill(dataTable);
                if (dataTable.Rows.Count > 0)
                {
                    filterCode = dataTable.Rows[0]["bancs_code"].ToString();
                }
                return filterCode;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                dbCon.Close();
            }
        }

        /// <summary>
        /// Runs usp_GetRefundFileName for the refund type and returns the FName column, or an empty
        /// string when no row comes back; errors are logged to the event log and rethrown.
        /// </summary>
        public static string getRefundFileName(string recordType)
        {
            string remitBy = string.Empty;
            SqlConnection dbCon = new SqlConnection(conStrABHIESB);
            try
            {
                SqlCommand sqlcmd = new SqlCommand("usp_GetRefundFileName", dbCon);
                sqlcmd.CommandType = CommandType.StoredProcedure;
                sqlcmd.Parameters.AddWithValue("@RefundType", recordType);

                dbCon.Open();
                using (var reader = sqlcmd.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        // Each row overwrites remitBy, so when the procedure returns several rows,
                        // the value from the last row is returned.
                        while (reader.Read())
                        {
                            remitBy = reader["FName"].ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry("Error usp_GetRefundFileName", ex.Message);
                throw ex;
            }
            finally
            {
                dbCon.Close();
            }
            return remitBy;
        }

        /// <summary>
        /// Reparses a date string from one exact format and writes it in another, optionally
        /// shifted by a number of days; input that does not match inFormat, including null or empty
        /// input, yields an empty string rather than an exception.
        /// </summary>
        public static string ConvertDate_Adddays(string input, string inFormat, string outFormat, double days = 0)
        {
            string result = string.Empty;
            if (string.IsNullOrEmpty(input))
            {
                result = string.Empty;
            }
            try
            {
                DateTime date;
                // The null provider makes TryParseExact use the current culture, so month names or
                // separators in inFormat are read by the thread's culture settings.
                if (DateTime.TryParseExact(input, inFormat, null, DateTimeStyles.None, out date))
                {
                    // AddDays accepts fractions: days = 0.5 moves the time forward twelve hours,
                    // and whole days roll over month and year ends. Output always uses the
                    // invariant culture.
                    result = date.AddDays(days).ToString(outFormat, CultureInfo.InvariantCulture);
                }
            }
            catch (Exception ex)
            {

                throw ex;
            }

            return result;
        }

        /// <summary>
        /// Calls sp_RoomCategory for a product, scheme and sum insured, and returns one value
        /// chosen by position i from the flattened result; errors are logged and rethrown.
        /// </summary>
        public static string DB_GetRommCategory(string Product, string Scheme, string SI, int i)
        {
            // The literal text "NaN" in the sum insured becomes "0", so "NaN" is sent as "0" while
            // "500000" passes unchanged; a null SI throws before any database call.
            SI = SI.Replace("NaN", "0");
            var resultList = new List<string>();

            SqlConnection dbCon = new SqlConnection(conStrABHIESB);
            try
            {
                SqlCommand sqlcmd = new SqlCommand("sp_RoomCategory", dbCon);
                sqlcmd.CommandType = CommandType.StoredProcedure;
                sqlcmd.Parameters.AddWithValue("@InputProdCode", Product);
                sqlcmd.Parameters.AddWithValue("@inputSchemCode", Scheme);
                sqlcmd.Parameters.AddWithValue("@InputSumInsured", SI);

                dbCon.Open();
                using (var reader = sqlcmd.ExecuteReader())
                {
                    if (reader.HasRows)
                    {
                        while (reader.Read())
                        {
                            // Each row adds two entries, BancsCode then Print_Room_Type, so i = 0
                            // is the first row's code, i = 1 its room type, and i = 2 the second
                            // row's code.
                            resultList.Add(reader["BancsCode"].ToString());
                            resultList.Add(reader["Print_Room_Type"].ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry("Error Executing :sp_RoomCategory", ex.Message);
                throw ex;
            }
            finally
            {
                dbCon.Close();
            }
            // An index past the end, including any index when no rows came back, returns an empty
            // string; a negative i throws from the list indexer.
            return i < resultList.Count ? resultList[i] : string.Empty;
        }

        /// <summary>
        /// Reverse lookup: finds the filter_code stored for an exact bancs code and category pair
        /// and returns it, or an empty string when no row matches.
        /// </summary>
        public static string ReverseCRefForFieldClaimStatus(string category, string BaNCSCode)
        {
            string status = string.Empty;
            SqlConnection dbCon = null;
            dbCon = new SqlConnection(conStrABHIESB);
            string databasequery = "SELECT [filter_code] as 'Val_retrieved' FROM [dbo].[Get_Decode_Value_By_Category_product] where [bancs_code] = @BancsCode and [category] = @Category";
            // Fill opens and closes a closed connection by itself, which is why no explicit Open
            // is needed here.
            using (SqlDataAdapter da = new SqlDataAdapter(databasequery, dbCon))
            {
                da.SelectCommand.Parameters.AddWithValue("@BancsCode", BaNCSCode ?? string.Empty);
                da.SelectCommand.Parameters.AddWithValue("@Category", category ?? string.Empty);
                DataTable dataTable = new DataTable();
                da.Fill(dataTable);
                // Only the first returned row is used when several rows share the same pair.
                if (dataTable.Rows.Count > 0)
                {
                    status = dataTable.Rows[0]["Val_retrieved"].ToString();
                }
            }
            return status;
        }

        /// <summary>
        /// Looks up key in the given category and direction through GetLookupCode, and records a
        /// missing-key entry tagged with table Get_Decode_Value_By_Category when nothing is found.
        /// </summary>
        public static string GetReferenceValue(string category, string key, string result)
        {
            // The missing-key record is built before the lookup, so it carries the caller's
            // original key and direction text rather than the upper-cased forms used for the
            // cache.
            xREFMissingOBJ msgDetail = new xREFMissingOBJ();
            msgDetail.tableName = "Get_Decode_Value_By_Category";
            msgDetail.keyName = key;
            msgDetail.category = category;
            msgDetail.desc = result;
            string filterCode = string.Empty;
            // A blank or whitespace-only key returns an empty string without a lookup or a record;
            // a null key throws at Trim.
            if (string.IsNullOrEmpty(key.Trim()))
            {
                return filterCode;
            }
            else
            {
                // Category and key are joined into a single cache key: category "Claim_Mode" with
                // key "A5720" becomes "CLAIM_MODEA5720" once GetLookupCode upper-cases it.
                filterCode = GetLookupCode(category + key, result);

                // An empty result, whether the key is absent or the stored value is empty, sends
                // the missing-key record before the empty string is returned.
                if (string.IsNullOrEmpty(filterCode))
                {
                    ESBLoggerDBUtility dbU = new ESBLoggerDBUtility();
                    dbU.InsertCallAsyncxRefMissing(msgDetail);
                    return filterCode;
                }
                return filterCode;
            }

        }
        /// <summary>
        /// Returns the Scheme_code for an exact product, plan and sub-plan code triple, or an empty
        /// string when no row matches; null parts are compared as empty strings.
        /// </summary>
        public static string GetReferencePlanCode(string product_code, string Plan_Code, string Sub_Plan_Code)
        {
            string SchemeCode = string.Empty;
            SqlConnection dbCon = null;
            dbCon = new SqlConnection(conStrABHIESB);
            string databasequery = "SELECT [Scheme_code] as 'Val_retrieved' FROM [ABHIESBUtility].[dbo].[Get_Decode_PlanCode_SubPlanCode_SchemeCode] where [Product_Code] = @ProductCode and [Plan_Code] = @PlanCode and [Sub_Plan_Code] = @SubPlanCode";
            using (SqlDataAdapter da = new SqlDataAdapter(databasequery, dbCon))
            {
                da.SelectCommand.Parameters.AddWithValue("@ProductCode", product_code ?? string.Empty);
                da.SelectCommand.Parameters.AddWithValue("@PlanCode", Plan_Code ?? string.Empty);
                da.SelectCommand.Parameters.AddWithValue("@SubPlanCode", Sub_Plan_Code ?? string.Empty);
                DataTable dataTable = new DataTable();
                da.Fill(dataTable);
                if (dataTable.Rows.Count > 0)
                {
                    SchemeCode = dataTable.Rows[0]["Val_retrieved"].ToString();
                }
            }
            return SchemeCode;
        }

        /// <summary>
        /// Same lookup path as GetReferenceValue through the same GetLookupCode cache; the only
        /// difference is the table name written into the missing-key record.
        /// </summary>
        public static string GetReferenceValuee(string category, string key, string result)
        {
            xREFMissingOBJ msgDetail = new xREFMissingOBJ();
            msgDetail.tableName = "Get_Decode_Value_By_Category_product";
            msgDetail.keyName = key;
            msgDetail.category = category;
            msgDetail.desc = result;
            string filterCode = string.Empty;
            if (string.IsNullOrEmpty(key.Trim()))
            {
                return filterCode;
            }
            else
            {
                filterCode = GetLookupCode(category + key, result);

                if (string.IsNullOrEmpty(filterCode))
                {
                    ESBLoggerDBUtility dbU = new ESBLoggerDBUtility();
                    dbU.InsertCallAsyncxRefMissing(msgDetail);
                    return filterCode;
                }
                return filterCode;
            }


        }

        /// <summary>
        /// Returns an empty string for a blank key and otherwise delegates to
        /// GetPlanSubPLanLookupCode with type as the lookup kind; a null key throws at Trim.
        /// </summary>
        public static string GetPlanSubPlnCode(string key, string type)
        {
            string result = string.Empty;
            if (string.IsNullOrEmpty(key.Trim()))
            {
                return result;
            }
            result = GetPlanSubPLanLookupCode(key, type);
            return result;
        }

        /// <summary>
        /// Resolves a plan-related value by combining the upper-cased key and kind into one cache
        /// key, loading the plan table on a miss; a key still missing after the load is logged and
        /// yields an empty string.
        /// </summary>
        public static string GetPlanSubPLanLookupCode(string lookupKey, string result)
        {
            string bancsCode = string.Empty;
            lookupKey = lookupKey.ToUpper();
            result = result.ToUpper();
            // Example: lookupKey "abc" with kind "plan_code" is checked as "ABCPLAN_CODE", the
            // same shape the loader builds from column 2 plus the kind.
            if (DataCache.KeyExistsInSchemeCode_To_bancsPlanCode(lookupKey + result)){
                bancsCode = DataCache.SchemCode_TO_bancs_PlanCode(lookupKey + result);
            }
                
            else
            {
                // The kind passed here is already upper-cased, which the loader relies on to build
                // keys that end in the same text as the one being checked.
                LoadPalnSubPlanDataFromTable(lookupKey, result);
                if (DataCache.KeyExistsInSchemeCode_To_bancsPlanCode(lookupKey + result))
                {
                    bancsCode = DataCache.SchemCode_TO_bancs_PlanCode(lookupKey + result);
                }
                else
                {
                    // Only the event log hears about this miss; unlike GetReferenceValue, no
                    // missing-key record is written.
                    string message = string.Format("Unable to find key {0} in cache. Check if key exists in Database.", lookupKey);
                    EventLog.WriteEntry("xRef.LookupCode:\n", message, EventLogEntryType.Error);
                }
            }
            return bancsCode;
        }

        /// <summary>
        /// Resolves a question key through the HB question map, loading the question-code table on
        /// a miss, and records a missing-key entry for xRef_Questions when no value is found.
        /// </summary>
        public static string HBGetQuestions(string lookupKey)
        {

            xREFMissingOBJ msgDetail = new xREFMissingOBJ();
            msgDetail.tableName = "xRef_Questions";
            msgDetail.keyName = lookupKey;
            msgDetail.category = "Questions";
            msgDetail.desc = "BancsCode not available";
            string bancsCode = string.Empty;
            if (string.IsNullOrEmpty(lookupKey.Trim()))
            {
                return bancsCode;
            }
            else
            {
                lookupKey = lookupKey.ToUpper();

                // Cache keys are built by the loader as two columns joined by a pipe, so lookupKey
                // must have that "first|second" form to match.
                if (DataCache.KeyExistsInESBCrossRef_TO_HB_QCodeInfo(lookupKey))
                {
                    bancsCode = DataCache.ESBCrossRef_TO_HB_QuestionCode(lookupKey);
                }

                else
                {
                    GetHBQuestionsLookup(lookupKey);
                    if (DataCache.KeyExistsInESBCrossRef_TO_HB_QCodeInfo(lookupKey))
                    {
                        bancsCode = DataCache.ESBCrossRef_TO_HB_QuestionCode(lookupKey);
                    }
                    else
                    {
                        string message = string.Format("Unable to find key {0} in cache. Check if key exists in Database.", lookupKey);
                        EventLog.WriteEntry("xRef.LookupCode:\n", message, EventLogEntryType.Error);
                    }
                }

                // An empty result from either branch, a cache hit with an empty value or a miss
                // after reload, triggers the missing-key record.
                if (string.IsNullOrEmpty(bancsCode))
                {
                    ESBLoggerDBUtility dbU = new ESBLoggerDBUtility();
                    dbU.InsertCallAsyncxRefMissing(msgDetail);
                    return bancsCode;
                }
                return bancsCode;
            }

        }
        /// <summary>
        /// Same flow as HBGetQuestions but against the map filled by GetQuestionsLookup, which keys
        /// and values rows by different columns of the same procedure result.
        /// </summary>
        public static string GetQuestions(string lookupKey)
        {

            xREFMissingOBJ msgDetail = new xREFMissingOBJ();
            msgDetail.tableName = "xRef_Questions";
            msgDetail.keyName = lookupKey;
            msgDetail.category = "Questions";
            msgDetail.desc = "BancsCode not available";
            string bancsCode = string.Empty;
            if (string.IsNullOrEmpty(lookupKey.Trim()))
            {
                return bancsCode;
            }
            else
            {
                lookupKey = lookupKey.ToUpper();

                if (DataCache.KeyExistsInESBCrossRef_TO_bancs_CodeInfo(lookupKey))
                {
                    bancsCode = DataCache.ESBCrossRef_TO_bancs_Code(lookupKey);
                }

                else
                {
                    GetQuestionsLookup(lookupKey);
                    if (DataCache.KeyExistsInESBCrossRef_TO_bancs_CodeInfo(lookupKey))
                    {
                        bancsCode = DataCache.ESBCrossRef_TO_bancs_Code(lookupKey);
                    }
                    else
                    {
                        string message = string.Format("Unable to find key {0} in cache. Check if key exists in Database.", lookupKey);
                        EventLog.WriteEntry("xRef.LookupCode:\n", message, EventLogEntryType.Error);
                    }
                }

                if (string.IsNullOrEmpty(bancsCode))
                {
                    ESBLoggerDBUtility dbU = new ESBLoggerDBUtility();
                    dbU.InsertCallAsyncxRefMissing(msgDetail);
                    return bancsCode;
                }
                return bancsCode;
            }

        }

        /// <summary>
        /// Translates lookupKey in one of six directions named by result, checking the matching
        /// DataCache map and reloading the decode table once on a miss. The answer, or an empty
        /// string, is returned.
        /// </summary>
        public static string GetLookupCode(string lookupKey, string result)
        {
            string bancsCode = string.Empty;

            lookupKey = lookupKey.ToUpper();
            // The direction text is matched case-insensitively by lower-casing it first; a
            // direction that is none of the six leaves the result empty and triggers no load or
            // log entry.
            result = result.ToLower();
            if (result == "filter_code_to_bancs_code")
            {
                if (DataCache.KeyExistsInfilter_Code_TO_bancs_CodeInfo(lookupKey))
                {
                    bancsCode = DataCache.filter_Code_TO_bancs_Code(lookupKey);

                }

                else
                {
                    // The loader refills all six maps from every row, so a miss in one direction
                    // also refreshes the other five.
                    LoadDataFromTable(lookupKey, result);
                    if (DataCache.KeyExistsInfilter_Code_TO_bancs_CodeInfo(lookupKey))
                    {
                        bancsCode = DataCache.filter_Code_TO_bancs_Code(lookupKey);
                    }
                    else
                    {
                        string message = string.Format("Unable to find key {0} in cache. Check if key exists in Database.", lookupKey);
                        EventLog.WriteEntry("xRef.LookupCode:\n", message, EventLogEntryType.Error);
                    }
                }
            }
            if (result == "bancs_code_to_filter_code")
            {
                if (DataCache.KeyExistsInbancs_Code_TO_filter_CodeInfo(lookupKey))
                {
                    bancsCode = DataCache.bancs_Code_TO_filter_Code(lookupKey);

                }

                else
                {
                    LoadDataFromTable(lookupKey, result);
                    if (DataCache.KeyExistsInbancs_Code_TO_filter_CodeInfo(lookupKey))
                    {
                        bancsCode = DataCache.bancs_Code_TO_filter_Code(lookupKey);
                    }
                    else
                    {
                        string message = string.Format("Unable to find key {0} in cache. Check if key exists in Database.", lookupKey);
                        EventLog.WriteEntry("xRef.LookupCode:\n", message, EventLogEntryType.Error);
                    }
                }
            }
            if (result == "filter_code_to_bancs_desc")
            {
                if (DataCache.KeyExistsInfilter_Code_TO_bancs_descInfo(lookupKey))
                {
                    bancsCode = DataCache.filter_Code_TO_bancs_desc(lookupKey);

                }

                else
                {
                    LoadDataFromTable(lookupKey, result);
                    if (DataCache.KeyExistsInfilter_Code_TO_bancs_descInfo(lookupKey))
                    {
                        bancsCode = DataCache.filter_Code_TO_bancs_desc(lookupKey);
                    }
                    else
                    {
                        string message = string.Format("Unable to find key {0} in cache. Check if key exists in Database.", lookupKey);
                        EventLog.WriteEntry("xRef.LookupCode:\n", message, EventLogEntryType.Error);
                    }
                }
            }

            if (result == "bancs_code_to_filter_desc")
            {
                if (DataCache.KeyExistsInbancs_Code_TO_filter_descInfo(lookupKey))
                {
                    bancsCode = DataCache.bancs_Code_TO_filter_desc(lookupKey);

                }

                else
                {
                    LoadDataFromTable(lookupKey, result);
                    if (DataCache.KeyExistsInbancs_Code_TO_filter_descInfo(lookupKey))
                    {
                        bancsCode = DataCache.bancs_Code_TO_filter_desc(lookupKey);
                    }
                    else
                    {
                        string message = string.Format("Unable to find key {0} in cache. Check if key exists in Database.", lookupKey);
                        EventLog.WriteEntry("xRef.LookupCode:\n", message, EventLogEntryType.Error);
                    }
                }
            }
            if (result == "filter_desc_to_bancs_code")
            {
                if (DataCache.KeyExistsInfilter_desc_TO_bancs_CodeInfo(lookupKey))
                {
                    bancsCode = DataCache.filter_desc_TO_bancs_Code(lookupKey);

                }

                else
                {
                    LoadDataFromTable(lookupKey, result);
                    if (DataCache.KeyExistsInfilter_desc_TO_bancs_CodeInfo(lookupKey))
                    {
                        bancsCode = DataCache.filter_desc_TO_bancs_Code(lookupKey);
                    }
                    else
                    {
                        string message = string.Format("Unable to find key {0} in cache. Check if key exists in Database.", lookupKey);
                        EventLog.WriteEntry("xRef.LookupCode:\n", message, EventLogEntryType.Error);
                    }
                }
            }
            if (result == "bancs_desc_to_filter_code")
            {
                if (DataCache.KeyExistsInbancs_desc_TO_filter_CodeInfo(lookupKey))
                {
                    bancsCode = DataCache.bancs_desc_TO_filter_Code(lookupKey);

                }

                else
                {
                    LoadDataFromTable(lookupKey, result);
                    if (DataCache.KeyExistsInbancs_desc_TO_filter_CodeInfo(lookupKey))
                    {
                        bancsCode = DataCache.bancs_desc_TO_filter_Code(lookupKey);
                    }
                    else
                    {
                        string message = string.Format("Unable to find key {0} in cache. Check if key exists in Database.", lookupKey);
                        EventLog.WriteEntry("xRef.LookupCode:\n", message, EventLogEntryType.Error);
                    }
                }
            }

            return bancsCode;
        }





        #region "LoadConfig..."


        /// <summary>
        /// Reads every row of usp_GetQuestionCodes into the HB question map; the procedure gets no
        /// parameters, so each cache miss rereads the whole result, and errors are logged and
        /// rethrown.
        /// </summary>
        public static string GetHBQuestionsLookup(string keyName)
        {
            string filter_code = string.Empty;

            SqlConnection dbCon = new SqlConnection(conStrABHIESB);
            try
            {
                SqlCommand sqlcmd = new SqlCommand("usp_GetQuestionCodes", dbCon);
                sqlcmd.CommandType = CommandType.StoredProcedure;

                dbCon.Open();
                using (var reader = sqlcmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Key is column 1 and column 4, trimmed and joined by "|"; value is column
                        // 2, trimmed and upper-cased.
                        DataCache.ESBCroffRef_TO_HB_QCodeInfo(reader[1].ToString().Trim() + "|" + reader[4].ToString().Trim(), reader[2].ToString().Trim().ToUpper());
                    }
                }
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry("GetQuestionsLookup method", ex.Message);
                throw ex;
            }
            finally
            {
                dbCon.Close();
            }
            return filter_code;
        }
        /// <summary>
        /// Reads the same procedure result as GetHBQuestionsLookup but fills the other question
        /// map, so each of the two lookups reloads only its own map.
        /// </summary>
        public static string GetQuestionsLookup(string keyName)
        {
            string filter_code = string.Empty;

            SqlConnection dbCon = new SqlConnection(conStrABHIESB);
            try
            {
                SqlCommand sqlcmd = new SqlCommand("usp_GetQuestionCodes", dbCon);
                sqlcmd.CommandType = CommandType.StoredProcedure;

                dbCon.Open();
                using (var reader = sqlcmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Key is column 3 and column 4 joined by "|"; value is column 5, trimmed
                        // and upper-cased.
                        DataCache.ESBCroffRef_TO_bancs_CodeInfo(reader[3].ToString().Trim() + "|" + reader[4].ToString().Trim(), reader[5].ToString().Trim().ToUpper());
                    }
                }
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry("GetQuestionsLookup method", ex.Message);
                throw ex;
            }
            finally
            {
                dbCon.Close();
            }
            return filter_code;
        }

        /// <summary>
        /// Reads every row of usp_GetDecodeValueByCategory into the six direction maps used by
        /// GetLookupCode; any failure is logged to the event log and rethrown to the lookup that
        /// triggered it.
        /// </summary>
        private static void LoadDataFromTable(string lookupKey, string result)
        {
            SqlConnection dbCon = null;

            try
            {
                dbCon = new SqlConnection(conStrABHIESB);
                SqlCommand sqlcmd = new SqlCommand("usp_GetDecodeValueByCategory", dbCon);
                sqlcmd.CommandType = CommandType.StoredProcedure;


                dbCon.Open();

                // The procedure is called without parameters, so the load covers every category
                // and key and not only the one being looked up.
                using (var reader = sqlcmd.ExecuteReader())
                {
                    while (reader.Read())
                    {

                        // Every call passes column 1 upper-cased first, followed by the column
                        // pair that map translates between, trimmed and upper-cased on one side.
                        DataCache.filter_Code_TO_bancs_CodeInfo(reader[1].ToString().ToUpper(), reader[2].ToString().Trim().ToUpper(), reader[4].ToString().Trim());
                        DataCache.bancs_Code_TO_filter_CodeInfo(reader[1].ToString().ToUpper(), reader[2].ToString().Trim(), reader[4].ToString().Trim().ToUpper());
                        DataCache.filter_Code_TO_bancs_descInfo(reader[1].ToString().ToUpper(), reader[2].ToString().Trim().ToUpper(), reader[5].ToString().Trim());
                        DataCache.bancs_Code_TO_filter_descInfo(reader[1].ToString().ToUpper(), reader[3].ToString().Trim(), reader[4].ToString().Trim().ToUpper());
                        DataCache.filter_desc_TO_bancs_CodeInfo(reader[1].ToString().ToUpper(), reader[3].ToString().Trim().ToUpper(), reader[4].ToString().Trim());
                        DataCache.bancs_desc_TO_filter_CodeInfo(reader[1].ToString().ToUpper(), reader[2].ToString().Trim(), reader[5].ToString().Trim().ToUpper());
                    }
                }
            }
            catch (Exception ex)
            {


                EventLog.WriteEntry("xRef. LoadConfig: LoadDataFromTable\n", ex.Message, EventLogEntryType.Error);
                throw ex;
            }
            finally
            {
                dbCon.Close();
            }
        }
        /// <summary>
        /// Reads every row of usp_GetPlan_SubPlanType into the scheme-code map, building keys for
        /// only the one kind named by result; errors are logged and rethrown.
        /// </summary>
        private static void LoadPalnSubPlanDataFromTable(string lookupKey, string result)
        {
            SqlConnection dbCon = null;

            try
            {
                dbCon = new SqlConnection(conStrABHIESB);
                SqlCommand sqlcmd = new SqlCommand("usp_GetPlan_SubPlanType", dbCon);
                sqlcmd.CommandType = CommandType.StoredProcedure;


                dbCon.Open();

                using (var reader = sqlcmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Key layouts per kind: PLAN_CODE is column 2 + kind giving column 4;
                        // SUB_PLAN_CODE is column 2 + kind giving column 6; MEMBER_SUB_PLAN adds
                        // column 5 after column 2; SCHEME_CODE_DESC uses columns 4 and 6 to give
                        // column 3.
                        if (result.ToUpper() == "PLAN_CODE")
                            DataCache.SchemeCode_To_BancsPlanCodeInfo(reader[2].ToString().ToUpper() + result, reader[4].ToString().Trim());
                        if (result.ToUpper() == "SUB_PLAN_CODE")
                            DataCache.SchemeCode_To_BancsPlanCodeInfo(reader[2].ToString().ToUpper() + result, reader[6].ToString().Trim());
                        if (result.ToUpper() == "MEMBER_SUB_PLAN")
                            DataCache.SchemeCode_To_BancsPlanCodeInfo(reader[2].ToString().ToUpper() + reader[5].ToString().Trim().ToUpper() + result, reader[6].ToString().Trim());
                        if (result.ToUpper() == "SCHEME_CODE_DESC")
                            DataCache.SchemeCode_To_BancsPlanCodeInfo(reader[4].ToString().ToUpper() + reader[6].ToString().Trim().ToUpper() + result, reader[3].ToString().Trim());
                    }
                }
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry("xRefLoadPalnSubPlanDataFromTable.LoadConfig:\n", ex.Message, EventLogEntryType.Error);
                throw ex;
            }
            finally
            {
                dbCon.Close();
            }
        }
        /// <summary>
        /// Resolves a collection-mode entry for a key and mode, loading the whole collection-mode
        /// table on a miss; the value is a pipe-joined triple that SplitChars can take apart by
        /// index, and misses are recorded.
        /// </summary>
        public static string GetxRefCollectionData(string lookupKey, string mode)
        {

            xREFMissingOBJ msgDetail = new xREFMissingOBJ();
            msgDetail.tableName = "xref_CollectionMode";
            // The missing-key record carries the mode, not lookupKey, as its key name.
            msgDetail.keyName = mode;
            msgDetail.category = "CollectionMode";
            msgDetail.desc = "BancsCode not available";
            string bancsCode = string.Empty;
            if (string.IsNullOrEmpty(lookupKey.Trim()))
            {
                return bancsCode;
            }
            else
            {
                lookupKey = lookupKey.ToUpper();
                mode = mode.ToUpper();
                // The cache key is the upper-cased lookupKey followed by the upper-cased mode,
                // matching the loader's column 6 + column 1 layout.
                if (DataCache.KeyExistsInBancsCollectionModeData(lookupKey + mode))
                {
                    bancsCode = DataCache.BancsCollectionModeData(lookupKey + mode);

                }

                else
                {
                    LoadCollectionModeDataFromTable(lookupKey, mode);
                    if (DataCache.KeyExistsInBancsCollectionModeData(lookupKey + mode))
                    {
                        bancsCode = DataCache.BancsCollectionModeData(lookupKey + mode);
                    }
                    else
                    {
                        string message = string.Format("Unable to find key {0} in cache. Check if key exists in Database.", lookupKey);
                        EventLog.WriteEntry("xRef.LookupCode:\n", message, EventLogEntryType.Error);
                    }
                }
                if (string.IsNullOrEmpty(bancsCode))
                {
                    ESBLoggerDBUtility dbU = new ESBLoggerDBUtility();
                    dbU.InsertCallAsyncxRefMissing(msgDetail);
                    return bancsCode;
                }
                return bancsCode;
            }
        }
        /// <summary>
        /// Reads every row of usp_GetCollectionModeData into the collection-mode map; the
        /// parameters do not reach the query, and errors are logged and rethrown.
        /// </summary>
        private static void LoadCollectionModeDataFromTable(string lookupKey, string result)
        {
            SqlConnection dbCon = null;

            try
            {
                dbCon = new SqlConnection(conStrABHIESB);
                SqlCommand sqlcmd = new SqlCommand("usp_GetCollectionModeData", dbCon);
                sqlcmd.CommandType = CommandType.StoredProcedure;


                dbCon.Open();

                using (var reader = sqlcmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Key is column 6 then column 1, both upper-cased; value is columns 2, 4
                        // and 5 trimmed and joined as "c2|c4|c5".
                        DataCache.BancsCollectioModeDataInfo(reader[6].ToString().ToUpper() + reader[1].ToString().ToUpper(), reader[2].ToString().Trim() + "|" + reader[4].ToString().Trim() + "|" + reader[5].ToString().Trim());
                    }
                }
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry("xRefLoadCollectionModeDataFromTable.LoadConfig:\n", ex.Message, EventLogEntryType.Error);
                throw ex;
            }
            finally
            {
                dbCon.Close();
            }
        }

        /// <summary>
        /// Builds a member sub-plan key from the scheme code plus the banded description from
        /// geSubPlanDesc, then resolves it as a MEMBER_SUB_PLAN lookup.
        /// </summary>
        public static string GetMemberSubPlanCode(string sumIns, string prodCode, string schemeCode)
        {
            return GetPlanSubPLanLookupCode(schemeCode + geSubPlanDesc(sumIns, prodCode, schemeCode), "MEMBER_SUB_PLAN");
        }

        /// <summary>
        /// Builds product code + scheme type + band digit. Example: prodCode "P1", scheme
        /// "4219100001" and sum "300000.50" give "P1Daimond1".
        /// </summary>
        private static string geSubPlanDesc(string sumIns, string prodCode, string schemeCode)
        {
            string memberSubPlanCode = string.Empty;
            string schemeTypeCode = string.Empty;
            if (string.IsNullOrEmpty(sumIns))
            {
                sumIns = "0";
            }
            // Any decimal part is cut off, not rounded: "399999.99" becomes "399999".
            if (sumIns.Contains("."))
            {
                sumIns = sumIns.Substring(0, sumIns.IndexOf('.'));
            }
            // A sum with non-digit characters throws FormatException, and one above Int32.MaxValue
            // throws OverflowException; an empty sum counts as 0.
            int suminsured = int.Parse(sumIns);

            // Only the six listed scheme codes set a type; any other leaves it empty, so "P1" with
            // a sum of 600000 gives "P12".
            if (schemeCode == "4219100001" || schemeCode == "4226100001" || schemeCode == "4227100001")
            {
                schemeTypeCode = "Daimond";
            }
            if (schemeCode == "4219100002" || schemeCode == "4226100002" || schemeCode == "4227100002")
            {
                schemeTypeCode = "Silver";
            }

            // Sums outside the three bands, such as 450000, 50000 or 9000000, leave the whole
            // result empty, not just the digit.
            if (suminsured >= 100000 && suminsured <= 400000)
            {
                memberSubPlanCode = prodCode + schemeTypeCode + "1";
            }
            else if (suminsured >= 500000 && suminsured <= 7500000)
            {
                memberSubPlanCode = prodCode + schemeTypeCode + "2";
            }
            else if (suminsured >= 10000000 && suminsured <= 20000000)
            {
                memberSubPlanCode = prodCode + schemeTypeCode + "3";
            }

            return memberSubPlanCode;
        }
        /// <summary>
        /// Returns the text "true" or "false", not a bool, for whether the code exactly equals one
        /// of the listed values; surrounding spaces or null give "false".
        /// </summary>
        public static string mapsubPlanType(string prodtCode)
        {
            string subPlanMapCodes = "5221,4221,4226,4227,4219";
            if (subPlanMapCodes.Split(',').Contains(prodtCode))
            {
                return "true";
            }
            else
            {
                return "false";
            }
        }

        /// <summary>
        /// A non-empty emailID is returned unchanged; otherwise only the listed alert IDs are
        /// resolved as Claim_Mode filter codes, and any other ID returns an empty string without a
        /// lookup.
        /// </summary>
        public static string GetEmailForAlert(string alertID, string emailID)
        {
            if (!string.IsNullOrEmpty(emailID))
            {
                return emailID;
            }
            else
            {
                string[] toFilter = new string[] { "A5720", "A5710", "A5712", "A5713", "A5711", "A5714", "A5715", "A5716", "A5717", "A5718", "A5719" };
                if (toFilter.Contains(alertID))
                {
                    return GetReferenceValue("Claim_Mode", alertID, "filter_code_to_bancs_code");
                }
                else
                {
                    return "";
                }
            }

        }

        /// <summary>
        /// Resolves the status ID in the Claim_Mode category with no allow-list, so an unknown ID
        /// also writes a missing-key record and returns an empty string.
        /// </summary>
        public static string MedibuddyStatus(string statusID)
        {
            return GetReferenceValue("Claim_Mode", statusID, "filter_code_to_bancs_code");
        }
        /// <summary>
        /// Fixed mapping of four exact, case-sensitive values to plan codes; any other value,
        /// including null, returns an empty string.
        /// </summary>
        public string PlanCodeCover(string value)
        {
            string bancsPlanCode = string.Empty;

            switch (value)
            {
                case "4111":
                    {
                        bancsPlanCode = "ACCD";
                        break;
                    }
                case "4213":
                    {
                        bancsPlanCode = "DCBC";
                        break;
                    }
                case "4218":
                    {
                        bancsPlanCode = "CANC";
                        break;
                    }
                case "4217":
                    {
                        bancsPlanCode = "CIL";
                        break;
                    }
            }
            return bancsPlanCode;

        }

        /// <summary>
        /// Returns the part at index after splitting on "|"; "a|b|c" with index 1 gives "b", and an
        /// index past the last part throws IndexOutOfRangeException.
        /// </summary>
        public static string SplitChars(string input, int index)
        {
            if (string.IsNullOrEmpty(input))
                return string.Empty;
            else
                return input.Split('|')[index];
        }

        /// <summary>
        /// Splits trimmed input at most once on a space, so only indexes 0 and 1 can return text;
        /// index 2 or higher returns an empty string.
        /// </summary>
        public static string SplitCharsSpace(string input, int index)
        {
            if (string.IsNullOrEmpty(input))
                return string.Empty;
            else
            {
                try
                {
                    // Example: "John Paul Smith" gives "John" for index 0 and "Paul Smith" for
                    // index 1; a negative index fails the indexer and is logged and rethrown.
                    return input.Trim().Split(new char[] { ' ' }, 2).Count() > index
                    ? input.Trim().Split(new char[] { ' ' }, 2)[index]
                    : string.Empty;
                }
                catch (Exception ex)
                {
                    EventLog.WriteEntry("Func SplitCharsSpace Error", ex.Message);
                    throw ex;
                }
            }

        }

        /// <summary>
        /// Strips every space and hyphen: "AB-12 34" becomes "AB1234"; a null value throws.
        /// </summary>
        public static string ReplaceChars(string val)
        {
            return val.Replace(" ", "").Replace("-", "");
        }

        /// <summary>
        /// Returns a 16-digit local timestamp: two digits each for year, month, day, hour, minute
        /// and second, then four fractional-second digits.
        /// </summary>
        public static string GenerateUniqueDigits()
        {
            lock (UniqueDigitsLock)
            {
                // Holding the lock while sleeping spaces calls in this process by at least a
                // millisecond, so back-to-back calls read different clock values.
                Thread.Sleep(1);
                return DateTime.Now.ToString("yyMMddHHmmssffff");
            }
        }
        #endregion
        #region RFB Renewal scheme code
        /// <summary>
        /// Returns the first cached scheme code for the product and sub-plan type that starts with
        /// plan, or an empty string when none does; it throws ArgumentException if the key is still
        /// absent after a load.
        /// </summary>
        public static string getSchemeCodeRFB(string prodCode, string subTypePlan, string plan)
        {
            subTypePlan = subTypePlan.ToUpper();
            var schemeCode = string.Empty;
            List<string> getSchemeCode = new List<string>();
            // The key is prodCode followed by the upper-cased sub-plan type, and
            // KeyExistsInRFBShemeCodeColl upper-cases the whole key again before checking.
            if (KeyExistsInRFBShemeCodeColl(prodCode + subTypePlan))
                getSchemeCode = RFBShemeCodeCollList(prodCode + subTypePlan);
            else
            {
                LoadTableGetSchemeCodeForRFB(prodCode, subTypePlan, plan);
                if (KeyExistsInRFBShemeCodeColl(prodCode + subTypePlan))
                    getSchemeCode = RFBShemeCodeCollList(prodCode + subTypePlan);
                else
                {
                    string message = string.Format("Unable to find key {0} in cache for RFB Renewal SchemeCode. Check if key exists in Database.", plan);
                    EventLog.WriteEntry("xRef.getSchemeCodeRFB:\n", message, EventLogEntryType.Error);
                    throw new ArgumentException(message);
                }
            }
            // Codes keep the procedure's row order, so with ["4219100001", "4219100002"] and plan
            // "42191" the first one wins.
            if (getSchemeCode.Any(f => f.StartsWith(plan)))
                schemeCode = getSchemeCode.Where(r => r.StartsWith(plan)).FirstOrDefault();
            return schemeCode;
        }
        /// <summary>
        /// Uncached variant: runs the same procedure each call and returns column 0 of the last
        /// row, or an empty string when there are no rows.
        /// </summary>
        public static string getSchemeCodeRFBNew(string prodCode, string subTypePlan, string plan)
        {
            string schemeCode = "";
            SqlConnection dbCon = null;

            try
            {
                dbCon = new SqlConnection(conStrABHIESB);
                SqlCommand sqlcmd = new SqlCommand("usp_GetSchemeCodeForRFB", dbCon);
                sqlcmd.CommandType = CommandType.StoredProcedure;
                sqlcmd.Parameters.AddWithValue("@ProdCode", prodCode);
                sqlcmd.Parameters.AddWithValue("@SubPlanType", subTypePlan);


                dbCon.Open();

                using (var reader = sqlcmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        schemeCode = reader[0].ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                dbCon.Close();
            }
            return schemeCode;
        }
        /// <summary>
        /// Checks the RFB cache under its lock, upper-casing the key first so callers may pass
        /// mixed case.
        /// </summary>
        public static bool KeyExistsInRFBShemeCodeColl(string keyName)
        {
            lock (RFBShemeCodeColl)
            {
                if (RFBShemeCodeColl.ContainsKey(keyName.ToUpper()))
                    return true;
                else
                    return false;
            }
        }
        /// <summary>
        /// Returns the cached list object itself, not a copy, so a caller that changes it changes
        /// what every later lookup sees.
        /// </summary>
        public static List<string> RFBShemeCodeCollList(string keyName)
        {
            List<string> schemCode = null;
            try
            {
                lock (RFBShemeCodeColl) schemCode = RFBShemeCodeColl[keyName.ToUpper()];
            }
            catch (KeyNotFoundException keyEx)
            {
                // A missing key is rethrown as a plain Exception whose message holds the key and
                // the original message.
                throw new Exception(string.Format("Key - {0} not found in SchemCode_TO_PlanTypeCollection cache. {1}", keyName, keyEx.Message + "\n" + keyEx.InnerException));
            }
            return schemCode;
        }

        /// <summary>
        /// Runs usp_GetSchemeCodeForRFB for the product and sub-plan type and caches every column-0
        /// value in row order; plan does not reach the query.
        /// </summary>
        private static void LoadTableGetSchemeCodeForRFB(string prodCode, string subTypePlan, string plan)
        {
            List<string> schemCode = new List<string>();
            string schemeCode = "";
            SqlConnection dbCon = null;

            try
            {
                dbCon = new SqlConnection(conStrABHIESB);
                SqlCommand sqlcmd = new SqlCommand("usp_GetSchemeCodeForRFB", dbCon);
                sqlcmd.CommandType = CommandType.StoredProcedure;
                sqlcmd.Parameters.AddWithValue("@ProdCode", prodCode);
                sqlcmd.Parameters.AddWithValue("@SubPlanType", subTypePlan);

                dbCon.Open();

                using (var reader = sqlcmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        schemeCode = reader[0].ToString();
                        schemCode.Add(schemeCode);
                    }
                }
                // The list is stored even when empty, so an unknown pair is cached as having no
                // scheme codes.
                RFBShemeCodeCollInfo(prodCode + subTypePlan.ToUpper(), schemCode);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                dbCon.Close();
            }
        }
        /// <summary>
        /// Adds a list only when the key is absent, so if two threads load the same key together,
        /// the first stored list is kept and the second is dropped.
        /// </summary>
        private static void RFBShemeCodeCollInfo(string plan, List<string> schemCode)
        {
            lock (RFBShemeCodeColl) // Thread lock to maintain serialzation as Collection is not tthread safe
            {
                if (RFBShemeCodeColl == null)
                    RFBShemeCodeColl = new Dictionary<string, List<string>>();

                // storing in cache
                if (!RFBShemeCodeColl.ContainsKey(plan))
                    RFBShemeCodeColl.Add(plan, schemCode);
            }
        }

        #endregion
    }
}
