/*
 * Holds the shared literals for reading a DoMore export file and classifying its types.
 * CMoreManager joins each section token with "#BEGIN" and a "DM_" or "MX_" prefix to find where
 * that section starts, stops it at "#END", and files the results under the sub-folder names. Type
 * names are matched, once lowercased, against the lists below.
 */
using System;

namespace DoMoreTagProvider
{
    /// <summary>
    /// The primitive types, structures
    /// </summary>
    public class Constants
    {
        // Basic values
        public const char Colon = ':';
        public const string SemiColon = ";";
        /// <summary>
        /// GetVariables matches these names by exact key; "Heap Items" and "Memory Blocks" each
        /// gather two sections, user and builtin, into one list.
        /// </summary>
        public const string nickNameSubFolder = "Nicknames";
        public const string memoryBlocksSubFolder = "Memory Blocks";
        public const string heapItemsSubFolder = "Heap Items";

        // version
        public const string fileBegin_DM = "DM_EXPORT_VERSION";

        // token strings
        public const string structStart = "SCHEMAS";
        public const string nickName = "NICKNAMES";
        public const string userHeap = "USER_HEAP_ITEMS";
        public const string builtinHeap = "BUILTIN_HEAP_ITEMS";
        public const string userDataBlock = "USER_DATA_BLOCKS";
        public const string builtinDataBlock = "BUILTIN_DATA_BLOCKS";
        public const string begin = "#BEGIN";
        /// <summary>
        /// GetCategorisedData stops a section at the first line containing this text, searching
        /// from the section's begin marker onward.
        /// </summary>
        public const string end = "#END";
        /// <summary>
        /// Entries must be lower case, because GetTagType lowercases type names before matching.
        /// </summary>
        public static string[] boolValuesList = new string[] { "bool", "discrete" };
        /// <summary>
        /// GetTagType checks the bool list first, then this one, then the real list, then a
        /// "string" prefix, and treats anything else as a structure.
        /// </summary>
        public static string[] intValuesList = new string[] 
        { 
            "int", 
            "unsigned_int_16",
            "signed_int_16",
            "signed_int_32",
            "word",
            "dint",
            "unsigned_int_8",
            "signed_int_8"
        };
        public static string[] realValuesList = new string[] 
        { 
            "unsigned_int_32",
            "floating_pt_32"
        };
        public static string[] stringValuesList = new string[]
        {
            "string"
        };

        public static string addressPrefix = "";

        public static string sanitizationPrefix = "D_";

        public static string unSupported = "Unsupported";

        public enum PrimitiveTypes
        {
            Integer,
            Real,
            String,
            Boolean
        }
    }

}
