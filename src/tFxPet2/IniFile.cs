using System.Collections.Generic;
using System.IO;

namespace tFxPet2
{
    /// <summary>
    /// Settings file of "[section]" headers and "key=value" lines. A missing file, section or key
    /// reads as "". Writing replaces the key's value, or adds the key (and its section), and
    /// creates the file and its folder when they are missing.
    /// </summary>
    public class IniFile
    {
        public string path;

        public IniFile(string INIPath)
        {
            path = INIPath;
        }

        public void IniWriteValue(string Section, string Key, string Value)
        {
            List<string> lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
            int sectionLine = lines.FindIndex(l => l.Trim() == "[" + Section + "]");
            if (sectionLine < 0)
            {
                lines.Add("[" + Section + "]");
                sectionLine = lines.Count - 1;
            }
            int end = sectionLine + 1;
            while (end < lines.Count && !lines[end].Trim().StartsWith("["))
            {
                if (KeyOf(lines[end]) == Key)
                {
                    lines[end] = Key + "=" + Value;
                    File.WriteAllLines(path, lines);
                    return;
                }
                end++;
            }
            lines.Insert(end, Key + "=" + Value);
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllLines(path, lines);
        }

        public string IniReadValue(string Section, string Key)
        {
            if (!File.Exists(path)) return "";
            bool inSection = false;
            foreach (string line in File.ReadAllLines(path))
            {
                if (line.Trim().StartsWith("["))
                    inSection = line.Trim() == "[" + Section + "]";
                else if (inSection && KeyOf(line) == Key)
                    return line.Substring(line.IndexOf('=') + 1).Trim();
            }
            return "";
        }

        private static string KeyOf(string line)
        {
            int equals = line.IndexOf('=');
            return equals < 0 ? null : line.Substring(0, equals).Trim();
        }
    }
}
