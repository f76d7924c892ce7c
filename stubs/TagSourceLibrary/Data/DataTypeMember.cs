// Stands in for the HMI host's tag-source library, which can't be had here: only the members
// that the plug-in and the host example call.
namespace TagSourceLibrary.Data
{
    public class DataTypeMember
    {
        public string Name { get; set; }
        public DataType Type { get; set; }
    }
}
