/*
 * Checks that CMoreManager reads an export file into structures and per-category variables, and
 * that SetTagType maps type names to TagType values. Each test gets its manager from Read, which
 * runs ReadFile before any query is made. Most tests use the sample export beside the test
 * binaries; the MX test writes its own temporary file. Names turns one category into
 * "nickname:type" pairs, so a whole list is checked in one assertion.
 */
using System;
using System.IO;
using System.Linq;
using DoMoreTagProvider;
using TagSourceLibrary.Data;
using Xunit;

namespace DoMoreTagProvider.Tests
{
    /// <summary>Parsing an export file through CMoreManager.</summary>
    public class CMoreManagerTests
    {
        /// <summary>
        /// The sample is read from the output folder; TagsSourceTests.NewConfigPath also copies it
        /// into each project folder it makes.
        /// </summary>
        public static readonly string SampleFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "export.txt");

        private static CMoreManager Read(string file)
        {
            // Every test queries the manager only after ReadFile has run on it.
            CMoreManager manager = new CMoreManager(file);
            manager.ReadFile();
            return manager;
        }

        private static string Names(CMoreManager manager, string category)
        {
            // For the sample's nicknames this gives "StartButton:BOOL,Count:SIGNED_INT_32"; a
            // category with no variables gives "".
            return string.Join(",", manager.GetVariables(category).Select(v => v.Nickname + ":" + v.Type));
        }

        [Fact]
        public void ReadsSchemasAndVariablesOfADmExport()
        {
            CMoreManager manager = Read(SampleFile);

            // The schema with no members stands between two others and takes no line of theirs.
            Assert.Equal("Recipe(Speed:FLOATING_PT_32,Batch:SIGNED_INT_32,Name:STRING16) Spare() Station(Active:BOOL,Recipe:Recipe)",
                string.Join(" ", manager.GetStructures().Select(s => s.Name + "(" + string.Join(",", s.Members.Select(m => m.Name + ":" + m.Type)) + ")")));
            // Four fields: type in field 2; five: type in field 1.
            Assert.Equal("StartButton:BOOL,Count:SIGNED_INT_32", Names(manager, "Nicknames"));
            // User items come before built-in ones under both shared keys.
            Assert.Equal("Line1:Station,Clock:Calendar", Names(manager, "Heap Items"));
            Assert.Equal("Temps:FLOATING_PT_32,Message:STRING64", Names(manager, "Memory Blocks"));
            // Six fields: type in field 2, element count in field 4.
            Assert.Equal(new[] { 10 }, manager.GetVariables("Memory Blocks")[0].Count);
            // A variable whose line gives no element count, here a four-field nickname, has a null
            // Count.
            Assert.Null(manager.GetVariables("Nicknames")[0].Count);
        }

        [Fact]
        public void ReadsMxMarkersWhenNoLineHoldsTheDmVersion()
        {
            string file = Path.GetTempFileName();
            // No line holds a DM version, so the MX_ blocks are expected to be read and the
            // DM_USER_HEAP_ITEMS block left out, as the empty Heap Items below checks.
            File.WriteAllText(file, "#BEGIN MX_SCHEMAS\nPair,1\nLeft,0,BOOL\n#END\n#BEGIN MX_NICKNAMES\nRun,X0,BOOL,\"\"\n#END\n"
                + "#BEGIN DM_USER_HEAP_ITEMS\nIgnored,H0,BOOL,\"\"\n#END\n");

            CMoreManager manager = Read(file);

            Assert.Equal("Pair", manager.GetStructures().Single().Name);
            Assert.Equal("Run:BOOL", Names(manager, "Nicknames"));
            Assert.Empty(manager.GetVariables("Heap Items"));
        }

        [Fact]
        public void SetTagTypeClassifiesTypeNames()
        {
            CMoreManager manager = Read(SampleFile);
            // Each call builds a new DataBlockType, so no earlier result carries over to the next
            // name.
            Func<string, TagType> classify = name =>
            {
                DataBlockType block = new DataBlockType { Type = name };
                manager.SetTagType(block);
                return block.TagType;
            };

            Assert.Equal(TagType.TAG_BOOL, classify("Discrete"));
            Assert.Equal(TagType.TAG_INT, classify("SIGNED_INT_32"));
            Assert.Equal(TagType.TAG_REAL, classify("FLOATING_PT_32"));
            Assert.Equal(TagType.TAG_STRING, classify("STRING64"));
            // "Recipe" is one of the sample's schemas; "Calendar" is neither a schema nor a
            // primitive name, so it stays unknown.
            Assert.Equal(TagType.TAG_STRUCT, classify("Recipe"));
            Assert.Equal(TagType.TAG_UNKNOWN, classify("Calendar"));
        }

        [Fact]
        public void AnUnknownTypeStaysUnknown()
        {
            CMoreManager manager = Read(SampleFile);
            DataBlockType block = new DataBlockType { Type = "Calendar" };
            manager.SetTagType(block);

            // The same block, once unknown, is given a valid primitive name and classified again,
            // and must still be TAG_UNKNOWN.
            block.Type = "BOOL";
            manager.SetTagType(block);

            Assert.Equal(TagType.TAG_UNKNOWN, block.TagType);
        }
    }
}
