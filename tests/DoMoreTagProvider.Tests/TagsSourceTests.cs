/*
 * Runs TagsSource the way the host does: it sets ConfigPath and SourceName, reads Config, and
 * calls RequestTags. Each test gets a fresh project folder under the temp path, holding a copy of
 * the sample export and an empty config subfolder. Start writes the INI section that points the
 * source at that copy.
 */
using System.IO;
using System.Linq;
using DoMoreTagProvider;
using TagSourceLibrary.Data;
using Xunit;

namespace DoMoreTagProvider.Tests
{
    /// <summary>The tags for the host, through TagsSource as the host joins it.</summary>
    public class TagsSourceTests
    {
        /// <summary>A project folder holding the sample, and its config folder.</summary>
        public static string NewConfigPath()
        {
            string project = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // The path ends with a separator because Start and the form tests append the INI file
            // name directly.
            string configPath = Path.Combine(project, "config") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(configPath);
            File.Copy(CMoreManagerTests.SampleFile, Path.Combine(project, "export.txt"));
            return configPath;
        }

        private static TagsSource Start(string configPath)
        {
            // The file is named relative to the project folder, the parent of the config folder,
            // where NewConfigPath put the copy.
            File.WriteAllText(configPath + "AutomationDirect DoMore.ini", "[Src]\nCMoreFile=export.txt\n");
            TagsSource source = new TagsSource { ConfigPath = configPath, SourceName = "Src" };
            Assert.NotNull(source.Config);
            return source;
        }

        [Fact]
        public void GivesATagForEveryVariableInGroupOrder()
        {
            TagsSource source = Start(NewConfigPath());

            Tag[] tags = source.RequestTags();

            // The groups come in order Heap Items, Memory Blocks, Nicknames. The ten-element Temps
            // block gives ten tags, browse names Temps00 to Temps09, targets Temps0 to Temps9.
            // Clock's Calendar type comes out as Unsupported.
            string[] expected = new[] { "Heap Items/Line1 Line1 Station", "Heap Items/Clock Clock Unsupported" }
                .Concat(Enumerable.Range(0, 10).Select(i => "Memory Blocks/Temps/Temps0" + i + " Temps" + i + " Real"))
                .Concat(new[] { "Memory Blocks/Message Message String", "Nicknames/StartButton StartButton Boolean", "Nicknames/Count Count Integer" })
                .ToArray();
            Assert.Equal(expected, tags.Select(t => t.BrowseName + " " + t.TargetName + " " + t.Type.Name).ToArray());
            // The tag name is only the last browse segment, with its two-digit index.
            Assert.Equal("Temps00", tags[2].Name);
            // The structure of a variable, and the structure one of its members uses.
            Assert.Equal(new[] { "Station: Active Boolean, Recipe Recipe", "Recipe: Speed Real, Batch Integer, Name String" },
                source.Structures.Values.Select(s => s.Name + ": " + string.Join(", ", s.Members.Select(m => m.Name + " " + m.Type.Name))).ToArray());
        }

        [Fact]
        public void ASecondRequestKeepsNothingOfTheFirstFile()
        {
            string configPath = NewConfigPath();
            TagsSource source = Start(configPath);
            source.RequestTags();
            // The rewritten export defines no schemas, so Line1's Station type no longer resolves;
            // the second request must not reuse the first file's structures.
            File.WriteAllText(configPath + "../export.txt", "DM_EXPORT_VERSION,1\n#BEGIN DM_NICKNAMES\nLine1,H0,Station,\"\"\n#END\n");

            Tag[] tags = source.RequestTags();

            Assert.Equal("Unsupported", tags.Single().Type.Name);
            Assert.Empty(source.Structures);
        }
    }
}
