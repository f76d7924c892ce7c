// Stands in for the HMI host's tag-source library, which can't be had here: only the members
// that the plug-in and the host example call.
namespace TagSourceLibrary.Data
{
    /// <summary>
    /// The first four follow the order of the plug-in's PrimitiveTypes names; TAG_UNKNOWN is not
    /// 0, the value of a type that was never set.
    /// </summary>
    public enum TagType
    {
        TAG_INT,
        TAG_REAL,
        TAG_STRING,
        TAG_BOOL,
        TAG_STRUCT,
        TAG_UNKNOWN
    }
}
