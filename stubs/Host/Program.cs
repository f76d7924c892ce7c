// Stands in for the HMI host that loads the plug-in: it does the host's part and no more.
//   Host configure <configFolder> <sourceName>   shows the dialog of the Configure button
//   Host tags <configFolder> <sourceName>        prints the source's settings, tags and structures
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DoMoreTagProvider;
using TagSourceLibrary;
using TagSourceLibrary.Data;

namespace Host
{
    internal static class Program
    {
        [STAThread]
        private static int Main(string[] args)
        {
            if (args.Length != 3 || (args[0] != "configure" && args[0] != "tags"))
            {
                Console.Error.WriteLine("usage: Host configure|tags <configFolder> <sourceName>");
                return 2;
            }
            string configPath = Directory.CreateDirectory(args[1]).FullName.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string sourceName = args[2];

            if (args[0] == "configure")
            {
                using (FormConfig form = new FormConfig(configPath, sourceName, "en", false))
                {
                    Console.WriteLine("Ok: " + (form.ShowDialog() == DialogResult.OK));
                }
                return 0;
            }

            TagsSource source = new TagsSource { ConfigPath = configPath, SourceName = sourceName };
            ISourceConfig config = source.Config;
            Console.WriteLine("Driver: " + config.DriverName + ", station: " + config.DriverStation);
            foreach (Tag tag in source.RequestTags())
            {
                Console.WriteLine("Tag " + tag.BrowseName + "  name=" + tag.Name + "  target=" + tag.TargetName + "  type=" + tag.Type.Name);
            }
            foreach (DataType structure in source.Structures.Values)
            {
                Console.WriteLine("Structure " + structure.Name + ": " + string.Join(", ", structure.Members.Select(m => m.Name + " " + m.Type.Name)));
            }
            return 0;
        }
    }
}
