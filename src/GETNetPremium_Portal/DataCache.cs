/*
 * Holds eleven process-wide lookup tables as static string-to-string dictionaries, so mappings
 * between filter and bancs codes, descriptions, cross-references, scheme codes, collection modes
 * and units of measure are loaded once and then read from memory. Most tables follow one pattern:
 * an adder joins its key parts with no separator and keeps the first value stored for a key, while
 * the existence check and the lookup both upper-case the key before searching. Callers therefore
 * load keys in upper case and can call the KeyExists method first, because a lookup miss throws a
 * general Exception. Each table is locked on its own instance, so threads using different tables
 * never wait on each other. The unit-of-measure table is the exception: SetUomInfo writes
 * direction-tagged keys, and SetUomSpecialKey is the only method that overwrites a value.
 */
using System;
using System.Collections.Generic;

namespace GETNetPremium_Portal
{
    /// <summary>
    /// This class creates a cache of codes owned by Bancs and filtered codes .
    /// Cache creation allows improvements in performance by reducing database calls.
    /// </summary>
    public class DataCache
    {
        /// <summary>
        /// Key is category followed directly by filter code, value is bancs code; filled by
        /// filter_Code_TO_bancs_CodeInfo and read by filter_Code_TO_bancs_Code.
        /// </summary>
        private static Dictionary<string, string> filter_Code_TO_bancs_CodeCollection = new Dictionary<string, string>();
        /// <summary>
        /// Reverse of the table above: key is category plus bancs code, value is the filter code.
        /// </summary>
        private static Dictionary<string, string> bancs_Code_TO_filter_CodeCollection = new Dictionary<string, string>();
        /// <summary>
        /// Key is category plus filter code, value is the bancs description.
        /// </summary>
        private static Dictionary<string, string> filter_Code_TO_bancs_DescCollection = new Dictionary<string, string>();
        /// <summary>
        /// Key is category plus bancs code, value is the filter description.
        /// </summary>
        private static Dictionary<string, string> bancs_Code_TO_filter_DescCollection = new Dictionary<string, string>();
        /// <summary>
        /// Key is category plus filter description, value is the bancs code.
        /// </summary>
        private static Dictionary<string, string> filter_desc_TO_bancs_codeCollection = new Dictionary<string, string>();
        /// <summary>
        /// Key is category plus bancs description, value is the filter code.
        /// </summary>
        private static Dictionary<string, string> bancs_desc_TO_filter_codeCollection = new Dictionary<string, string>();
        /// <summary>
        /// Keyed by the ESBCrossRef argument alone, with no category prefix; the value is the
        /// bancsQuestion argument.
        /// </summary>
        private static Dictionary<string, string> ESBCrossRef_TO_bancs_codeCollection = new Dictionary<string, string>();

        /// <summary>
        /// Scheme code, stored as given, mapped to the bancs code; read through
        /// SchemCode_TO_bancs_PlanCode.
        /// </summary>
        private static Dictionary<string, string> SchemCode_TO_PlanTypeCollection = new Dictionary<string, string>();

        /// <summary>
        /// Free key/value pairs supplied whole by BancsCollectioModeDataInfo.
        /// </summary>
        private static Dictionary<string, string> BancsCollectionModeDataCollection = new Dictionary<string, string>();

        /// <summary>
        /// Keyed by the bancsQuestion argument of ESBCroffRef_TO_HB_QCodeInfo, value HBQuestion,
        /// though it is read through ESBCrossRef_TO_HB_QuestionCode.
        /// </summary>
        private static Dictionary<string, string> ESBCrossRef_TO_HB_codeQuestionCollection = new Dictionary<string, string>();

        /// <summary>
        /// Shared by SetUomInfo and SetUomSpecialKey, so a special key that equals a generated one
        /// replaces its value.
        /// </summary>
        private static Dictionary<string, string> UomConversionCollection = new Dictionary<string, string>();

        #region FilterCodes to Bancs Code

        /// <summary>
        /// Returns the bancs code for an already joined key (category plus filter code); keyName is
        /// upper-cased first, so the stored key must be upper case to match.
        /// </summary>
        public static string filter_Code_TO_bancs_Code(string keyName)
        {
            string retVal = null;
            try
            {
                // The lock keeps this read from running during an Add on another thread. A null
                // keyName fails at ToUpper with a NullReferenceException, which the catch below
                // lets through.
                lock (filter_Code_TO_bancs_CodeCollection) retVal = filter_Code_TO_bancs_CodeCollection[keyName.ToUpper()];
            }
            catch (KeyNotFoundException SysEx)
            {
                // Only a miss is converted: the text names keyName as passed, before upper-casing,
                // so a lookup of "unitkg" reports "unitkg" although "UNITKG" was searched.
                throw new Exception(string.Format("Key - {0} not found in PartnerInfo cache. {1}", keyName, SysEx.Message + "\n" + SysEx.InnerException));
            }
            return retVal;
        }

        /// <summary>
        /// Stores bancs_code under category + filter_code exactly as given, without upper-casing.
        /// Category "UNIT" with filter_code "KG" gives "UNITKG", which
        /// filter_Code_TO_bancs_Code("unitkg") finds, but a key loaded as "Unitkg" can never be
        /// found. A repeated key is ignored, so the first value loaded stays. Category "AB" with
        /// code "C" and category "A" with code "BC" both produce "ABC".
        /// </summary>
        public static void filter_Code_TO_bancs_CodeInfo(string category, string filter_code, string bancs_code)
        {
            lock (filter_Code_TO_bancs_CodeCollection)
            {
                if (filter_Code_TO_bancs_CodeCollection == null) filter_Code_TO_bancs_CodeCollection = new Dictionary<string, string>();
                //Without the "if" statement, you will get the "The key of an item in a generic dictionary must be unique" error.
                if (!filter_Code_TO_bancs_CodeCollection.ContainsKey((category + filter_code))) filter_Code_TO_bancs_CodeCollection.Add(category + filter_code, bancs_code);
            }
        }

        /// <summary>
        /// Uses the same upper-casing as the lookup. This table is only added to, so a true result
        /// means the lookup with the same argument returns instead of throwing.
        /// </summary>
        public static bool KeyExistsInfilter_Code_TO_bancs_CodeInfo(string keyName)
        {
            lock (filter_Code_TO_bancs_CodeCollection)
            {
                if (filter_Code_TO_bancs_CodeCollection.ContainsKey(keyName.ToUpper())) return true;
                else return false;
            }
        }
        #endregion

        # region  bancs code to filter code
        /// <summary>
        /// Resolves a joined category plus bancs code to its filter code, with the same
        /// upper-casing and miss handling as filter_Code_TO_bancs_Code.
        /// </summary>
        public static string bancs_Code_TO_filter_Code(string keyName)
        {
            string retVal = null;
            try
            {
                // Read under the same lock that bancs_Code_TO_filter_CodeInfo takes for writing.
                lock (bancs_Code_TO_filter_CodeCollection) retVal = bancs_Code_TO_filter_CodeCollection[keyName.ToUpper()];
            }
            catch (KeyNotFoundException SysEx)
            {
                throw new Exception(string.Format("Key - {0} not found in bancs_Code_TO_filter_CodeCollection cache. {1}", keyName, SysEx.Message + "\n" + SysEx.InnerException));
            }
            return retVal;
        }

        /// <summary>
        /// Takes the same three arguments in the same order as filter_Code_TO_bancs_CodeInfo, but
        /// keys on category + bancs_code and stores filter_code. One set of values passed to both
        /// adders fills both directions.
        /// </summary>
        public static void bancs_Code_TO_filter_CodeInfo(string category, string filter_code, string bancs_code)
        {
            lock (bancs_Code_TO_filter_CodeCollection)
            {
                if (bancs_Code_TO_filter_CodeCollection == null) bancs_Code_TO_filter_CodeCollection = new Dictionary<string, string>();
                //Without the "if" statement, you will get the "The key of an item in a generic dictionary must be unique" error.
                if (!bancs_Code_TO_filter_CodeCollection.ContainsKey((category + bancs_code))) bancs_Code_TO_filter_CodeCollection.Add(category + bancs_code, filter_code);
            }
        }

        /// <summary>
        /// True when bancs_Code_TO_filter_Code would succeed for the same keyName.
        /// </summary>
        public static bool KeyExistsInbancs_Code_TO_filter_CodeInfo(string keyName)
        {
            lock (bancs_Code_TO_filter_CodeCollection)
            {
                if (bancs_Code_TO_filter_CodeCollection.ContainsKey(keyName.ToUpper())) return true;
                else return false;
            }
        }
        #endregion

        #region FilterCode Description to Bancs Code Description

        /// <summary>
        /// Returns the bancs description for a joined category plus filter code; keyName is
        /// upper-cased, and the description itself is returned as stored.
        /// </summary>
        public static string filter_Code_TO_bancs_desc(string keyName)
        {
            string retVal = null;
            try
            {
                lock (filter_Code_TO_bancs_DescCollection) retVal = filter_Code_TO_bancs_DescCollection[keyName.ToUpper()];
            }
            catch (KeyNotFoundException SysEx)
            {
                throw new Exception(string.Format("Key - {0} not found in filter_Code_TO_bancs_DescCollection cache. {1}", keyName, SysEx.Message + "\n" + SysEx.InnerException));
            }

            return retVal;
        }

        /// <summary>
        /// Key is category + filter_code, value bancs_desc. The first description loaded for a key
        /// wins, and later ones are dropped without notice.
        /// </summary>
        public static void filter_Code_TO_bancs_descInfo(string category, string filter_code, string bancs_desc)
        {
            lock (filter_Code_TO_bancs_DescCollection)
            {
                if (filter_Code_TO_bancs_DescCollection == null) filter_Code_TO_bancs_DescCollection = new Dictionary<string, string>();
                //Without the "if" statement, you will get the "The key of an item in a generic dictionary must be unique" error.
                if (!filter_Code_TO_bancs_DescCollection.ContainsKey(category + filter_code)) filter_Code_TO_bancs_DescCollection.Add(category + filter_code, bancs_desc);
            }
        }

        /// <summary>
        /// Guard for filter_Code_TO_bancs_desc. The upper-casing here must stay in step with the
        /// lookup's, or the two methods would disagree.
        /// </summary>
        public static bool KeyExistsInfilter_Code_TO_bancs_descInfo(string keyName)
        {
            lock (filter_Code_TO_bancs_DescCollection)
            {
                if (filter_Code_TO_bancs_DescCollection.ContainsKey(keyName.ToUpper())) return true;
                else return false;
            }
        }
        #endregion

        #region Bancs Code Description to FilterCode Description
        /// <summary>
        /// Returns the filter description for a joined category plus bancs code; a miss throws,
        /// naming this table in the message.
        /// </summary>
        public static string bancs_Code_TO_filter_desc(string keyName)
        {
            string retVal = null;
            try
            {
                lock (bancs_Code_TO_filter_DescCollection) retVal = bancs_Code_TO_filter_DescCollection[keyName.ToUpper()];
            }
            catch (KeyNotFoundException SysEx)
            {
                throw new Exception(string.Format("Key - {0} not found in bancs_Code_TO_filter_DescCollection cache. {1}", keyName, SysEx.Message + "\n" + SysEx.InnerException));
            }
            return retVal;
        }

        /// <summary>
        /// The filter_desc argument is the value, while category + bancs_code forms the key,
        /// despite the argument order.
        /// </summary>
        public static void bancs_Code_TO_filter_descInfo(string category, string filter_desc, string bancs_code)
        {
            lock (bancs_Code_TO_filter_DescCollection)
            {
                if (bancs_Code_TO_filter_DescCollection == null) bancs_Code_TO_filter_DescCollection = new Dictionary<string, string>();
                //Without the "if" statement, you will get the "The key of an item in a generic dictionary must be unique" error.
                if (!bancs_Code_TO_filter_DescCollection.ContainsKey(category + bancs_code)) bancs_Code_TO_filter_DescCollection.Add(category + bancs_code, filter_desc);
            }
        }

        /// <summary>
        /// Checks the key the same way bancs_Code_TO_filter_desc reads it.
        /// </summary>
        public static bool KeyExistsInbancs_Code_TO_filter_descInfo(string keyName)
        {
            lock (bancs_Code_TO_filter_DescCollection)
            {
                if (bancs_Code_TO_filter_DescCollection.ContainsKey(keyName.ToUpper())) return true;
                else return false;
            }
        }
        #endregion

        #region FilterCode Description to Bancs Code

        /// <summary>
        /// Looks up a bancs code by a joined category plus filter description. Descriptions are
        /// upper-cased like codes, so they must be loaded in upper case.
        /// </summary>
        public static string filter_desc_TO_bancs_Code(string keyName)
        {
            string retVal = null;
            try
            {
                lock (filter_desc_TO_bancs_codeCollection) retVal = filter_desc_TO_bancs_codeCollection[keyName.ToUpper()];
            }
            catch (KeyNotFoundException SysEx)
            {
                throw new Exception(string.Format("Key - {0} not found in filter_desc_TO_bancs_codeCollection cache. {1}", keyName, SysEx.Message + "\n" + SysEx.InnerException));
            }
            return retVal;
        }

        /// <summary>
        /// Key is category + filter_desc, value bancs_code; a description that repeats within a
        /// category keeps its first bancs code.
        /// </summary>
        public static void filter_desc_TO_bancs_CodeInfo(string category, string filter_desc, string bancs_code)
        {
            lock (filter_desc_TO_bancs_codeCollection)
            {
                if (filter_desc_TO_bancs_codeCollection == null) filter_desc_TO_bancs_codeCollection = new Dictionary<string, string>();
                //Without the "if" statement, you will get the "The key of an item in a generic dictionary must be unique" error.
                if (!filter_desc_TO_bancs_codeCollection.ContainsKey(category + filter_desc)) filter_desc_TO_bancs_codeCollection.Add(category + filter_desc, bancs_code);
            }
        }

        /// <summary>
        /// True when filter_desc_TO_bancs_Code would return for this keyName.
        /// </summary>
        public static bool KeyExistsInfilter_desc_TO_bancs_CodeInfo(string keyName)
        {
            lock (filter_desc_TO_bancs_codeCollection)
            {
                if (filter_desc_TO_bancs_codeCollection.ContainsKey(keyName.ToUpper())) return true;
                else return false;
            }
        }
        #endregion FilterCode Description to Bancs Code

        #region Bancs Code Description to FilterCode

        /// <summary>
        /// Returns the filter code for a joined category plus bancs description, upper-casing
        /// keyName first.
        /// </summary>
        public static string bancs_desc_TO_filter_Code(string keyName)
        {
            string retVal = null;
            try
            {
                lock (bancs_desc_TO_filter_codeCollection) retVal = bancs_desc_TO_filter_codeCollection[keyName.ToUpper()];
            }
            catch (KeyNotFoundException SysEx)
            {
                throw new Exception(string.Format("Key - {0} not found in bancs_desc_TO_filter_Code cache. {1}", keyName, SysEx.Message + "\n" + SysEx.InnerException));

            }
            return retVal;
        }

        /// <summary>
        /// The key is built from category + bancs_desc; filter_code is the stored value.
        /// </summary>
        public static void bancs_desc_TO_filter_CodeInfo(string category, string filter_code, string bancs_desc)
        {
            lock (bancs_desc_TO_filter_codeCollection)
            {
                if (bancs_desc_TO_filter_codeCollection == null) bancs_desc_TO_filter_codeCollection = new Dictionary<string, string>();
                //Without the "if" statement, you will get the "The key of an item in a generic dictionary must be unique" error.
                if (!bancs_desc_TO_filter_codeCollection.ContainsKey(category + bancs_desc)) bancs_desc_TO_filter_codeCollection.Add(category + bancs_desc, filter_code);
            }
        }

        /// <summary>
        /// Mirrors the upper-casing of bancs_desc_TO_filter_Code.
        /// </summary>
        public static bool KeyExistsInbancs_desc_TO_filter_CodeInfo(string keyName)
        {
            lock (bancs_desc_TO_filter_codeCollection)
            {
                if (bancs_desc_TO_filter_codeCollection.ContainsKey(keyName.ToUpper())) return true;
                else return false;
            }
        }
        #endregion Bancs Code Description to FilterCode

        /// <summary>
        /// Resolves an ESB cross-reference to the bancs question stored by
        /// ESBCroffRef_TO_bancs_CodeInfo; keyName is upper-cased.
        /// </summary>
        public static string ESBCrossRef_TO_bancs_Code(string keyName)
        {
            string retVal = null;
            try
            {
                lock (ESBCrossRef_TO_bancs_codeCollection) retVal = ESBCrossRef_TO_bancs_codeCollection[keyName.ToUpper()];
            }
            catch (KeyNotFoundException SysEx)
            {
                throw new Exception(string.Format("Key - {0} not found in ESBCrossRef_TO_bancs_codeCollection cache. {1}", keyName, SysEx.Message + "\n" + SysEx.InnerException));
            }
            return retVal;
        }

        /// <summary>
        /// Reads the table filled by ESBCroffRef_TO_HB_QCodeInfo, whose keys are bancs questions,
        /// upper-casing keyName first.
        /// </summary>
        public static string ESBCrossRef_TO_HB_QuestionCode(string keyName)
        {
            string retVal = null;
            try
            {
                lock (ESBCrossRef_TO_HB_codeQuestionCollection) retVal = ESBCrossRef_TO_HB_codeQuestionCollection[keyName.ToUpper()];
            }
            catch (KeyNotFoundException SysEx)
            {
                throw new Exception(string.Format("Key - {0} not found in ESBCrossRef_TO_HB_codeQuestionCollection cache. {1}", keyName, SysEx.Message + "\n" + SysEx.InnerException));
            }
            return retVal;
        }

        /// <summary>
        /// Keys on the ESBCrossRef argument alone, stored as given. A null ESBCrossRef makes
        /// ContainsKey throw ArgumentNullException, and a repeated cross-reference keeps its first
        /// question.
        /// </summary>
        public static void ESBCroffRef_TO_bancs_CodeInfo(string bancsQuestion, string ESBCrossRef)
        {
            lock (ESBCrossRef_TO_bancs_codeCollection)
            {
                if (ESBCrossRef_TO_bancs_codeCollection == null) ESBCrossRef_TO_bancs_codeCollection = new Dictionary<string, string>();
                //Without the "if" statement, you will get the "The key of an item in a generic dictionary must be unique" error.
                if (!ESBCrossRef_TO_bancs_codeCollection.ContainsKey(ESBCrossRef)) ESBCrossRef_TO_bancs_codeCollection.Add(ESBCrossRef, bancsQuestion);
            }
        }

        /// <summary>
        /// Key is bancsQuestion, value HBQuestion. A bancs question found through
        /// ESBCrossRef_TO_bancs_Code can be passed on to ESBCrossRef_TO_HB_QuestionCode.
        /// </summary>
        public static void ESBCroffRef_TO_HB_QCodeInfo(string bancsQuestion, string HBQuestion)
        {
            lock (ESBCrossRef_TO_HB_codeQuestionCollection)
            {
                if (ESBCrossRef_TO_HB_codeQuestionCollection == null) ESBCrossRef_TO_HB_codeQuestionCollection = new Dictionary<string, string>();
                //Without the "if" statement, you will get the "The key of an item in a generic dictionary must be unique" error.
                if (!ESBCrossRef_TO_HB_codeQuestionCollection.ContainsKey(bancsQuestion)) ESBCrossRef_TO_HB_codeQuestionCollection.Add(bancsQuestion, HBQuestion);
            }
        }

        /// <summary>
        /// Upper-cases keyName, so it matches only cross-references loaded in upper case.
        /// </summary>
        public static bool KeyExistsInESBCrossRef_TO_bancs_CodeInfo(string keyName)
        {
            lock (ESBCrossRef_TO_bancs_codeCollection)
            {
                if (ESBCrossRef_TO_bancs_codeCollection.ContainsKey(keyName.ToUpper())) return true;
                else return false;
            }
        }
        /// <summary>
        /// Upper-cases keyName, so it matches only bancs questions loaded in upper case.
        /// </summary>
        public static bool KeyExistsInESBCrossRef_TO_HB_QCodeInfo(string keyName)
        {
            lock (ESBCrossRef_TO_HB_codeQuestionCollection)
            {
                if (ESBCrossRef_TO_HB_codeQuestionCollection.ContainsKey(keyName.ToUpper())) return true;
                else return false;
            }
        }

        /// <summary>
        /// Returns the bancs code stored for a scheme code; keyName is upper-cased before the
        /// search.
        /// </summary>
        public static string SchemCode_TO_bancs_PlanCode(string keyName)
        {
            string retVal = null;
            try
            {
                lock (SchemCode_TO_PlanTypeCollection) retVal = SchemCode_TO_PlanTypeCollection[keyName.ToUpper()];
            }
            catch (KeyNotFoundException SysEx)
            {
                throw new Exception(string.Format("Key - {0} not found in SchemCode_TO_PlanTypeCollection cache. {1}", keyName, SysEx.Message + "\n" + SysEx.InnerException));
            }
            return retVal;
        }

        /// <summary>
        /// Stores bancsCode under SchemCode as given, keeping the first value for a repeated scheme
        /// code.
        /// </summary>
        public static void SchemeCode_To_BancsPlanCodeInfo(string SchemCode, string bancsCode)
        {
            lock (SchemCode_TO_PlanTypeCollection)
            {
                if (SchemCode_TO_PlanTypeCollection == null) SchemCode_TO_PlanTypeCollection = new Dictionary<string, string>();
                //Without the "if" statement, you will get the "The key of an item in a generic dictionary must be unique" error.
                if (!SchemCode_TO_PlanTypeCollection.ContainsKey(SchemCode)) SchemCode_TO_PlanTypeCollection.Add(SchemCode, bancsCode);
            }
        }

        /// <summary>
        /// Guard for SchemCode_TO_bancs_PlanCode, using the same upper-casing.
        /// </summary>
        public static bool KeyExistsInSchemeCode_To_bancsPlanCode(string keyName)
        {
            lock (SchemCode_TO_PlanTypeCollection)
            {
                if (SchemCode_TO_PlanTypeCollection.ContainsKey(keyName.ToUpper())) return true;
                else return false;
            }
        }

        #region Bancs Collection Mode Data

        /// <summary>
        /// Returns the value stored for keyName after upper-casing it; a miss throws a general
        /// Exception.
        /// </summary>
        public static string BancsCollectionModeData(string keyName)
        {
            string retVal = null;
            try
            {
                lock (BancsCollectionModeDataCollection) retVal = BancsCollectionModeDataCollection[keyName.ToUpper()];
            }
            catch (KeyNotFoundException SysEx)
            {
                throw new Exception(string.Format("Key - {0} not found in BancsCollectionModeDataCollection cache. {1}", keyName, SysEx.Message + "\n" + SysEx.InnerException));
            }
            return retVal;
        }

        /// <summary>
        /// Stores value under key unchanged, and a later call with the same key is ignored.
        /// </summary>
        public static void BancsCollectioModeDataInfo(string key, string value)
        {
            lock (BancsCollectionModeDataCollection)
            {
                if (BancsCollectionModeDataCollection == null) BancsCollectionModeDataCollection = new Dictionary<string, string>();
                //Without the "if" statement, you will get the "The key of an item in a generic dictionary must be unique" error.
                if (!BancsCollectionModeDataCollection.ContainsKey(key)) BancsCollectionModeDataCollection.Add(key, value);
            }
        }

        /// <summary>
        /// True when BancsCollectionModeData would succeed for the same keyName.
        /// </summary>
        public static bool KeyExistsInBancsCollectionModeData(string keyName)
        {
            lock (BancsCollectionModeDataCollection)
            {
                if (BancsCollectionModeDataCollection.ContainsKey(keyName.ToUpper())) return true;
                else return false;
            }
        }

        #endregion Bancs Collection Mode Data

        #region UOM Conversion

        /// <summary>
        /// Reads a key built as source unit + direction tag + party, such as "EASAPTOEDIINBOUNDX1",
        /// or a key set by SetUomSpecialKey. The key is upper-cased first.
        /// </summary>
        public static string GetUomConversion(string keyName)
        {
            string retVal = null;
            try
            {
                lock (UomConversionCollection) retVal = UomConversionCollection[keyName.ToUpper()];
            }
            catch (KeyNotFoundException SysEx)
            {
                throw new Exception(string.Format("Key - {0} not found in UOM conversion cache. {1}", keyName, SysEx.Message + "\n" + SysEx.InnerException));
            }
            return retVal;
        }

        /// <summary>
        /// Records one unit across its SAP, BPCS and EDI codes for one party, storing every ordered
        /// pair of systems under a key of source unit + tag + Party. Party and unit codes are not
        /// upper-cased, so they must be loaded upper case to be found. The direction tag keeps keys
        /// apart even when two codes are equal.
        /// </summary>
        public static void SetUomInfo(string SapUom, string BpcsUom,string EdiUom, bool inbound, bool outboud, string Party)
        {
            lock (UomConversionCollection)
            {
                if (UomConversionCollection == null) UomConversionCollection = new Dictionary<string, string>();
                // Six inbound keys are added only when inbound is true. SapUom "EA", BpcsUom "PC",
                // EdiUom "EACH", Party "X1" give "EASAPTOEDIINBOUNDX1" → "EACH" and
                // "PCBPCSTOSAPINBOUNDX1" → "EA".
                if ((inbound) && !UomConversionCollection.ContainsKey(SapUom + "SAPTOEDIINBOUND" + Party)) UomConversionCollection.Add(SapUom + "SAPTOEDIINBOUND" + Party, EdiUom);
                if ((inbound) && !UomConversionCollection.ContainsKey(SapUom + "SAPTOBPCSINBOUND" + Party)) UomConversionCollection.Add(SapUom + "SAPTOBPCSINBOUND" + Party, BpcsUom);

                if ((inbound) && !UomConversionCollection.ContainsKey(BpcsUom + "BPCSTOEDIINBOUND" + Party)) UomConversionCollection.Add(BpcsUom + "BPCSTOEDIINBOUND" + Party, EdiUom);
                if ((inbound) && !UomConversionCollection.ContainsKey(BpcsUom + "BPCSTOSAPINBOUND" + Party)) UomConversionCollection.Add(BpcsUom + "BPCSTOSAPINBOUND" + Party, SapUom);

                if ((inbound) && !UomConversionCollection.ContainsKey(EdiUom + "EDITOSAPINBOUND" + Party)) UomConversionCollection.Add(EdiUom + "EDITOSAPINBOUND" + Party, SapUom);
                if ((inbound) && !UomConversionCollection.ContainsKey(EdiUom + "EDITOBPCSINBOUND" + Party)) UomConversionCollection.Add(EdiUom + "EDITOBPCSINBOUND" + Party, BpcsUom);


                // The same six pairs, tagged OUTBOUND, are added when outboud is true. With both
                // flags set a call adds twelve keys, and with neither it adds none.
                if ((outboud) && !UomConversionCollection.ContainsKey(SapUom + "SAPTOEDIOUTBOUND" + Party)) UomConversionCollection.Add(SapUom + "SAPTOEDIOUTBOUND" + Party, EdiUom);
                if ((outboud) && !UomConversionCollection.ContainsKey(SapUom + "SAPTOBPCSOUTBOUND" + Party)) UomConversionCollection.Add(SapUom + "SAPTOBPCSOUTBOUND" + Party, BpcsUom);

                if ((outboud) && !UomConversionCollection.ContainsKey(BpcsUom + "BPCSTOEDIOUTBOUND" + Party)) UomConversionCollection.Add(BpcsUom + "BPCSTOEDIOUTBOUND" + Party, EdiUom);
                if ((outboud) && !UomConversionCollection.ContainsKey(BpcsUom + "BPCSTOSAPOUTBOUND" + Party)) UomConversionCollection.Add(BpcsUom + "BPCSTOSAPOUTBOUND" + Party, SapUom);

                if ((outboud) && !UomConversionCollection.ContainsKey(EdiUom + "EDITOSAPOUTBOUND" + Party)) UomConversionCollection.Add(EdiUom + "EDITOSAPOUTBOUND" + Party, SapUom);
                if ((outboud) && !UomConversionCollection.ContainsKey(EdiUom + "EDITOBPCSOUTBOUND" + Party)) UomConversionCollection.Add(EdiUom + "EDITOBPCSOUTBOUND" + Party, BpcsUom);
            }
        }

        /// <summary>
        /// Upper-cases keyName and stores value under it in the UOM table. Unlike every other adder
        /// in this class, it replaces an existing value, so the last call wins.
        /// </summary>
        public static void SetUomSpecialKey(string keyName, string value)
        {
            lock (UomConversionCollection)
            {
                if (!UomConversionCollection.ContainsKey(keyName.ToUpper()))
                {
                    UomConversionCollection.Add(keyName.ToUpper(), value);
                }
                else
                {
                    // Removing and re-adding gives the key its new value even when a SetUomInfo
                    // entry already used it.
                    UomConversionCollection.Remove(keyName.ToUpper());
                    UomConversionCollection.Add(keyName.ToUpper(), value);
                }
            }
        }

        /// <summary>
        /// Upper-cases keyName and checks the shared UOM table, so it matches keys from both
        /// SetUomInfo and SetUomSpecialKey.
        /// </summary>
        public static bool KeyExistsInUomConversionCathe(string keyName)
        {
            lock (UomConversionCollection)
            {
                if (UomConversionCollection.ContainsKey(keyName.ToUpper())) return true;
                else return false;
            }
        }

        #endregion UOM Conversion
    }
}
