using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using TagSourceLibrary.Data;

namespace DoMoreTagProvider
{
    /// <summary>
    /// Parses a DoMore export file into structures and per-category variable lists. Call ReadFile
    /// before any getter or SetTagType; until then structureList is null and variableList is empty.
    /// </summary>
    public class CMoreManager
    {
        private string _cmoreDoc;
        private List<string> data;
        private List<CMoreStructure> structureList;

        private List<KeyValuePair<string, List<DataBlockType>>> variableList = new List<KeyValuePair<string, List<DataBlockType>>>();

        private bool prefixDM;

        /// <summary>
        /// Only stores the path; the file is not opened until ReadFile.
        /// </summary>
        public CMoreManager(string cmoreFilename)
        {
            try
            {
                _cmoreDoc = cmoreFilename;
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in CMoreManager::CMoreManager", ex);
            }
        }

        /// <summary>
        /// Reads the given DoMore export file and populates structures, nicknames and data blocks
        /// </summary>
        public void ReadFile()
        {
            try
            {
                data = new List<string>();
                string line;
                using (StreamReader sr = new StreamReader(_cmoreDoc))
                while ((line = sr.ReadLine()) != null)
                {
                    // Blank lines and lines starting with "//" are dropped, so indexes into data
                    // skip them.
                    if (line.Trim() != "" && !line.TrimStart().StartsWith("//"))
                    {
                        string lineStr = line.Trim();
                        // Marker lines lose all spaces, so "#BEGIN DM_NICKNAMES" becomes
                        // "#BEGINDM_NICKNAMES" and matches the strings built in
                        // GenerateHeaderStrings.
                        if (lineStr.StartsWith("#"))
                        {
                            lineStr = lineStr.Replace(" ", "");
                        }
                        data.Add(lineStr);
                    }
                }

                // A new dictionary is needed on each call, because GenerateHeaderStrings uses Add,
                // which throws on a key already present.
                Dictionary<string, string> headerToken = new Dictionary<string, string>();
                GenerateHeaderStrings(headerToken);
                // Structures are read first, because SetTagType later checks type names against
                // this list.
                structureList = ReadStructures(headerToken[Constants.structStart]);

                // Cleared so a second ReadFile does not duplicate categories.
                variableList.Clear();
                List<DataBlockType> vars = ReadVariables(headerToken[Constants.nickName]);
                variableList.Add(new KeyValuePair<string, List<DataBlockType>>(Constants.nickNameSubFolder, vars));

                // User and built-in lists share one key; GetVariables joins them with user items
                // first.
                vars = ReadVariables(headerToken[Constants.userHeap]);
                variableList.Add(new KeyValuePair<string, List<DataBlockType>>(Constants.heapItemsSubFolder, vars));

                vars = ReadVariables(headerToken[Constants.builtinHeap]);
                variableList.Add(new KeyValuePair<string, List<DataBlockType>>(Constants.heapItemsSubFolder, vars));

                vars = ReadVariables(headerToken[Constants.userDataBlock]);
                variableList.Add(new KeyValuePair<string, List<DataBlockType>>(Constants.memoryBlocksSubFolder, vars));

                vars = ReadVariables(headerToken[Constants.builtinDataBlock]);
                variableList.Add(new KeyValuePair<string, List<DataBlockType>>(Constants.memoryBlocksSubFolder, vars));
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in CMoreManager::ReadFile", ex);
            }
        }

        /// <summary>
        /// Generates the C-more or DoMore heading for the file according to the export file version.
        /// </summary>
        /// <param name="dataHeader">Dictionary holding the Header specific lines</param>
        public void GenerateHeaderStrings(Dictionary<string, string> dataHeader)
        {
            try
            {
                // Any line containing DM_EXPORT_VERSION selects the DM_ markers; otherwise MX_ is
                // used.
                int versionRow = data.FindIndex(0, l => l.Contains(Constants.fileBegin_DM));

                //Checking the Export version and using the appropriate format
                // Markers read "#BEGIN" + "DM_" + "SCHEMAS" = "#BEGINDM_SCHEMAS", while the
                // dictionary keys are the bare tokens such as "SCHEMAS".
                string versionString = versionRow != -1 ? "DM_" : "MX_";
                dataHeader.Add(Constants.structStart, Constants.begin + versionString + Constants.structStart);
                dataHeader.Add(Constants.nickName, Constants.begin + versionString + Constants.nickName);
                dataHeader.Add(Constants.userHeap, Constants.begin + versionString + Constants.userHeap);
                dataHeader.Add(Constants.builtinHeap, Constants.begin + versionString + Constants.builtinHeap);
                dataHeader.Add(Constants.userDataBlock, Constants.begin + versionString + Constants.userDataBlock);
                dataHeader.Add(Constants.builtinDataBlock, Constants.begin + versionString + Constants.builtinDataBlock);
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in CMoreManager::GenerateHeaderStrings", ex);
            }
        }

        /// <summary>
        /// Returns the structures read from the given file
        /// </summary>
        /// <returns>List of structures read from the buffer</returns>
        public List<CMoreStructure> GetStructures()
        {
            try
            {
                return structureList;
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in CMoreManager::GetStructures", ex);
            }
        }

        /// <summary>
        /// Returns the variables read from the given file for the given category
        /// </summary>
        /// <returns>List of variables read from the buffer</returns>
        public List<DataBlockType> GetVariables(string key)
        {
            try
            {
                // Returns a new list joining every entry stored under key; an unknown key gives an
                // empty list.
                List<DataBlockType> outList = new List<DataBlockType>();
                foreach (KeyValuePair<string, List<DataBlockType>> kvp in variableList)
                {
                    if (kvp.Key == key)
                    {
                        outList.AddRange(kvp.Value);
                    }
                }
                return outList;
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in CMoreManager::GetVariables", ex);
            }
        }

        /// <summary>
        /// Generates the Structure list using the heading line read from the file
        /// </summary>
        /// <param name="structStart">Heading Line</param>
        /// <returns>List of structures read from the buffer</returns>
        private List<CMoreStructure> ReadStructures(string structStart)
        {
            try
            {
                string[] categoryLine = null;
                int noOfElements;
                int j = 0;
                int i = 0;

                List<CMoreStructure> structs = new List<CMoreStructure>();
                List<string> pageContents = GetCategorisedData(structStart);
                // Each structure is a line "name,count,..." followed by count member lines, with
                // the member name in field 0 and the type in field 2. For example, a header at
                // index 0 with count 3 takes members 1 to 3, then i is set to 3 and the loop moves
                // on to 4. A count of 0 adds a structure with no members.
                for (; i < pageContents.Count; i++)
                {
                    CMoreStructure cmoreStruct = new CMoreStructure();
                    categoryLine = pageContents[i].Split(',');

                    noOfElements = Convert.ToInt32(categoryLine[1]);
                    // The count is relative, so it is shifted to the absolute index of the last
                    // member.
                    noOfElements += i;

                    cmoreStruct.Name = categoryLine[0];
                    cmoreStruct.Members = new List<CMoreStructMember>();

                    for (j = i + 1; j <= noOfElements; j++)
                    {
                        categoryLine = pageContents[j].Split(',');
                        CMoreStructMember structMember = new CMoreStructMember();
                        structMember.Name = categoryLine[0].Trim();
                        structMember.Type = categoryLine[2].Trim();
                        cmoreStruct.Members.Add(structMember);
                    }
                    structs.Add(cmoreStruct);
                    i = (j - 1);
                }
                return structs;
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in CMoreManager::ReadStructures", ex);
            }
        }


        /// <summary>
        /// Reads the Variable sections from the export file.
        /// </summary>
        /// <param name="sLine">string pertaining to the respective variable sections.</param>
        /// <returns></returns>
        private List<DataBlockType> ReadVariables(string sLine)
        {
            try
            {
                List<DataBlockType> blockTypes = new List<DataBlockType>();
                List<string> pageContents = GetCategorisedData(sLine);

                string[] categoryLine = null;

                for (int i = 0; i < pageContents.Count; i++)
                {
                    DataBlockType readingType = new DataBlockType();
                    categoryLine = pageContents[i].Split(',');

                    // The field count decides the layout. Four fields put the type in field 2, and
                    // five put it in field 1. Six put the type in field 2 and an element count in
                    // field 4. Any other count still adds an entry, with Nickname and Type unset.
                    if (categoryLine.Length == 4)
                    {
                        readingType.Nickname = categoryLine[0].Trim();
                        readingType.Type = categoryLine[2].Trim();
                    }
                    else if (categoryLine.Length == 5)
                    {
                        readingType.Nickname = categoryLine[0].Trim();
                        readingType.Type = categoryLine[1].Trim();
                    }
                    else if (categoryLine.Length == 6)
                    {
                        readingType.Nickname = categoryLine[0].Trim();
                        readingType.Type = categoryLine[2].Trim();
                        int indexSize = int.Parse(categoryLine[4].Trim());
                        readingType.Count = new int[1];
                        readingType.Count[0] = indexSize;
                    }
                    blockTypes.Add(readingType);
                }
                return blockTypes;
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in CMoreManager::ReadVariables", ex);
            }
        }

        /// <summary>
        ///  Returns List of categorised data
        /// </summary>
        /// <param name="sline">Categorised Line, read from the C-more Export file</param>
        /// <returns>List of categorised data</returns>
        private List<string> GetCategorisedData(string sline)
        {
            try
            {
                List<string> pageContents = new List<string>();
                // Finds the first line containing the marker, using Contains rather than equality.
                int iBegin = data.FindIndex(0, l => l.Contains(sline));
                if (iBegin != -1)
                {
                    // The section runs to the first #END at or after the marker, excluding both
                    // lines. A missing marker or a missing #END gives an empty list, since
                    // FindIndex returns -1.
                    int iEnd = data.FindIndex(iBegin, l => l.Contains(Constants.end));
                    for (int i = (iBegin + 1); i < iEnd; i++)
                    {
                        pageContents.Add(data[i]);
                    }
                }
                return pageContents;
            }
            catch (Exception ex)
            {
                throw new Exception("Exception in CMoreManager::GetCategorisedData", ex);
            }
        }

        /// <summary>
        /// Sets the Tag type of the DataBlockType object
        /// </summary>
        /// <param name="dbType">The DataBlockType object</param>
        public void SetTagType(DataBlockType dbType)
        {
            try
            {
                // TAG_UNKNOWN is final; such entries are never reclassified.
                if (dbType.TagType == TagType.TAG_UNKNOWN)
                {
                    return;
                }
                TagType type = GetTagType(dbType.Type);
                // Any name outside the primitive lists is treated as a structure. It is kept only
                // if a schema with exactly that name was read; otherwise it is marked TAG_UNKNOWN.
                if (type == TagType.TAG_STRUCT)
                {
                    if (TypeExists(dbType.Type))
                    {
                        dbType.TagType = TagType.TAG_STRUCT;
                    }
                    else
                    {
                        dbType.TagType = TagType.TAG_UNKNOWN;
                    }
                }
                else
                {
                    dbType.TagType = type;
                }

            }
            catch (Exception ex)
            {
                throw new Exception("Exception in CMoreManager::SetTagType", ex);
            }
        }
        /// <summary>
        /// Gets the Tag type from the given Type name
        /// </summary>
        /// <param name="typeName">Type name of the datablock</param>
        /// <returns>TagType of the datablock</returns>
        private TagType GetTagType(string typeName)
        {
            try
            {
                // Names are compared in lower case. Checks run bool, integer, real, then the
                // "string" prefix, and the first match wins.
                if (Constants.boolValuesList.Contains(typeName.ToLower()))
                {
                    return TagType.TAG_BOOL;
                }

                if (Constants.intValuesList.Contains(typeName.ToLower()))
                {
                    return TagType.TAG_INT;
                }


                if (Constants.realValuesList.Contains(typeName.ToLower()))
                {
                    return TagType.TAG_REAL;
                }

                if (typeName.ToLower().StartsWith("string"))
                {
                    return TagType.TAG_STRING;
                }

                return TagType.TAG_STRUCT;
            }
            catch (Exception ex)
            {

                throw new Exception("Exception in CMoreManager::GetTagType", ex);
            }
        }

        /// <summary>
        /// Returns true if the structure type exists in the file.
        /// </summary>
        /// <param name="typeName">Nick name of the structure type</param>
        /// <returns>True if the structure exists</returns>
        private bool TypeExists(string typeName)
        {
            try
            {
                bool exists = false;
                // Exact, case-sensitive name match; needs structureList filled by ReadFile.
                foreach (CMoreStructure str in structureList)
                {
                    if (str.Name == typeName)
                    {
                        exists = true;
                    }
                }
                return exists;
            }
            catch (Exception ex)
            {

                throw new Exception("Exception in CMoreManager::TypeExists", ex);
            }
        }
    }
}
