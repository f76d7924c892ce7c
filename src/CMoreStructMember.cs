using System;
using System.Linq;

namespace DoMoreTagProvider
{
    /// <summary>
    /// Reserved structure, holds the data which is being read from the C-more export file
    /// </summary>
    public class CMoreStructMember
    {
        /// <summary>
        /// Holds a member's name and type name, taken from fields 0 and 2.
        /// </summary>
        public string Name
        {
            get;
            set;
        }
        public string Type
        {
            get;
            set;
        }
    }
}
