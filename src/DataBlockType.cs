using System;
using System.Linq;
using TagSourceLibrary.Data;

namespace DoMoreTagProvider
{
    /// <summary>
    /// Reserved structure, holds the data which is being read from the C-more export file regarding a variable.
    /// </summary>
    public class DataBlockType
    {

        public TagType TagType { get; set; }
        public string Nickname { get; set; }
        public string Type { get; set; }
        /// <summary>
        /// Set only for six-field lines, holding one element count; otherwise null.
        /// </summary>
        public int[] Count { get; set; }
    }
}
