// Stands in for the HMI host's tag-source library, which can't be had here: only the members
// that the plug-in and the host example call.
using System.Collections.Generic;
using TagSourceLibrary.Data;

namespace TagSourceLibrary
{
    /// <summary>Base of a tag source; the host sets ConfigPath and SourceName, then asks for the tags.</summary>
    public abstract class TagsSourceBase
    {
        public const string FolderSeparator = "/";

        /// <summary>The config folder, ending with a separator.</summary>
        public string ConfigPath { get; set; }

        public string SourceName { get; set; }

        /// <summary>The structure types that the tags use, by name; the host reads them.</summary>
        public Dictionary<string, DataType> Structures { get; } = new Dictionary<string, DataType>();

        public abstract ISourceConfig Config { get; }

        protected abstract Tag[] GetTags();

        /// <summary>What the host calls to get the tags of the source.</summary>
        public Tag[] RequestTags()
        {
            return GetTags();
        }
    }
}
