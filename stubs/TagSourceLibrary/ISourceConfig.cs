// Stands in for the HMI host's tag-source library, which can't be had here: only the members
// that the plug-in and the host example call.
namespace TagSourceLibrary
{
    /// <summary>The settings of a tag source that the host reads.</summary>
    public interface ISourceConfig
    {
        string DriverName { get; }
        string DriverStation { get; }
    }
}
