using System.Collections.Generic;
using System.Linq;

namespace DoMoreTagProvider
{
    /// <summary>
    /// Reserved structure, holds the data which is being read from the C-more export file
    /// </summary>
    public class CMoreStructure
    {
        /// <summary>
        /// One schema from the export file: its name and members in file order.
        /// </summary>
        public string Name
        {
            get;
            set;
        }
        public List<CMoreStructMember> Members
        {
            get;
            set;
        }
    }
}
