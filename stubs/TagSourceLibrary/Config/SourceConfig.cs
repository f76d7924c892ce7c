// Stands in for the HMI host's tag-source library, which can't be had here: only the members
// that the plug-in and the host example call.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace TagSourceLibrary.Config
{
    /// <summary>
    /// The settings of a tag source, kept in the INI file configPath + iniFileName, in the section
    /// named after the source.
    /// </summary>
    public class SourceConfig : ISourceConfig
    {
        public enum CommunicationMethod
        {
            File
        }

        private readonly string _iniFile;
        private readonly string _section;
        private readonly string _sourceFileKey;

        public SourceConfig(string configPath, string iniFileName, string sourceName, string sourceFileKey)
        {
            ConfigPath = configPath;
            _iniFile = configPath + iniFileName;
            _section = "[" + sourceName + "]";
            _sourceFileKey = sourceFileKey;
        }

        public string ConfigPath { get; }

        /// <summary>The source file as saved: relative to the project folder, or rooted.</summary>
        public string SourceFile
        {
            get { return ReadSetting<string>(_sourceFileKey, ""); }
            set { WriteSetting<string>(_sourceFileKey, value); }
        }

        /// <summary>The source file, a relative one resolved against the parent of ConfigPath.</summary>
        public string FullPathSourceFile
        {
            get { return Path.GetFullPath(Path.Combine(ConfigPath, "..", SourceFile)); }
        }

        public string DriverName
        {
            get { return ReadSetting<string>("DriverName", ""); }
            set { WriteSetting<string>("DriverName", value); }
        }

        public string DriverStation
        {
            get { return ReadSetting<string>("DriverStation", ""); }
            set { WriteSetting<string>("DriverStation", value); }
        }

        public CommunicationMethod CommMethod
        {
            get { return ReadSetting<CommunicationMethod>("CommMethod", CommunicationMethod.File); }
            set { WriteSetting<CommunicationMethod>("CommMethod", value); }
        }

        /// <summary>
        /// fileName relative to the parent of configPath when it lies under it; else fileName in full.
        /// </summary>
        public static string GetAppRelativePath(string fileName, string configPath)
        {
            string projectPath = Path.GetFullPath(Path.Combine(configPath, "..")).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullName = Path.GetFullPath(fileName);
            return fullName.StartsWith(projectPath, StringComparison.OrdinalIgnoreCase) ? fullName.Substring(projectPath.Length) : fullName;
        }

        protected T ReadSetting<T>(string key, T defaultValue)
        {
            List<string> lines = ReadLines();
            int index = FindKey(lines, key);
            if (index < 0)
            {
                return defaultValue;
            }
            string line = lines[index];
            return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(line.Substring(line.IndexOf('=') + 1).Trim());
        }

        protected void WriteSetting<T>(string key, T value)
        {
            List<string> lines = ReadLines();
            string line = key + "=" + TypeDescriptor.GetConverter(typeof(T)).ConvertToInvariantString(value);
            int index = FindKey(lines, key);
            if (index >= 0)
            {
                lines[index] = line;
            }
            else
            {
                int section = lines.FindIndex(l => IsSection(l, _section));
                if (section < 0)
                {
                    lines.Add(_section);
                    section = lines.Count - 1;
                }
                lines.Insert(section + 1, line);
            }
            File.WriteAllLines(_iniFile, lines);
        }

        private List<string> ReadLines()
        {
            return File.Exists(_iniFile) ? new List<string>(File.ReadAllLines(_iniFile)) : new List<string>();
        }

        /// <summary>The index of the line key=... in this source's section, or -1.</summary>
        private int FindKey(List<string> lines, string key)
        {
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("["))
                {
                    inSection = IsSection(line, _section);
                }
                else if (inSection && line.Contains("=") && line.Substring(0, line.IndexOf('=')).Trim().Equals(key, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }

        private static bool IsSection(string line, string section)
        {
            return line.Trim().Equals(section, StringComparison.OrdinalIgnoreCase);
        }
    }
}
