// Stands in for the HMI host's tag-source library, which can't be had here: only the members
// that the plug-in and the host example call.
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace TagSourceLibrary.Data
{
    /// <summary>A tag type of a source: a primitive, or a structure with members.</summary>
    public class DataType
    {
        private readonly Dictionary<string, DataType> _types;
        private readonly string _addressPrefix;
        private readonly string _sanitizationPrefix;
        private readonly Dictionary<string, DataType> _structures;

        public DataType(Dictionary<string, DataType> types, string addressPrefix, string sanitizationPrefix,
            string sourceName, Dictionary<string, DataType> structures)
        {
            _types = types;
            _addressPrefix = addressPrefix;
            _sanitizationPrefix = sanitizationPrefix;
            _structures = structures;
        }

        public string Name { get; set; }
        public TagType Type { get; set; }
        public List<DataTypeMember> Members { get; set; }

        /// <summary>Appends one tag of this type; a structure also enters the structures it uses.</summary>
        public void GetTags(List<Tag> tags, string name, string address)
        {
            // A valid tag name holds letters, digits and '_', and starts with a letter.
            string tagName = Regex.Replace(name, "[^A-Za-z0-9_]", "_");
            if (tagName == "" || !char.IsLetter(tagName[0]))
            {
                tagName = _sanitizationPrefix + tagName;
            }
            tags.Add(new Tag { Name = tagName, BrowseName = name, TargetName = _addressPrefix + (address ?? name), Type = this });

            if (Type == TagType.TAG_STRUCT)
            {
                AddStructure(this);
            }
        }

        private void AddStructure(DataType structure)
        {
            if (_structures.ContainsKey(structure.Name))
            {
                return;
            }
            _structures.Add(structure.Name, structure);

            DataType memberType;
            foreach (DataTypeMember member in structure.Members)
            {
                if (member.Type.Type == TagType.TAG_STRUCT && _types.TryGetValue(member.Type.Name, out memberType))
                {
                    AddStructure(memberType);
                }
            }
        }
    }
}
