/*
 * Reads and writes key=value lines grouped under [Section] headers in a UTF-8 text file. Each call
 * rereads the whole file, and each write rewrites it, so nothing is cached between calls.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace NPL.Dao
{
    /// <summary>
    /// [Section] Key=Value 형식의 설정 파일
    /// </summary>
    public class IniFile
    {
        private readonly string _path;

        public IniFile(string path)
        {
            _path = path;
        }

        /// <summary>
        /// Returns the first matching value in the section, trimmed. Keys before any header belong
        /// to section "". Section and key compare case-sensitively. A missing file or key gives
        /// defaultValue. Under [CardReader], "  Port = 3 " read with key "Port" returns "3".
        /// </summary>
        public string Read(string section, string key, string defaultValue)
        {
            string current = "";
            if (!File.Exists(_path))
                return defaultValue;

            foreach (string raw in File.ReadAllLines(_path, Encoding.UTF8))
            {
                string line = raw.Trim();
                // A header is any trimmed line wrapped in brackets; the name inside is not
                // trimmed.
                if (line.StartsWith("[") && line.EndsWith("]"))
                    current = line.Substring(1, line.Length - 2);
                else if (current == section && line.IndexOf('=') > 0 && line.Substring(0, line.IndexOf('=')).Trim() == key)
                    return line.Substring(line.IndexOf('=') + 1).Trim();
            }
            return defaultValue;
        }

        /// <summary>
        /// Replaces the first matching key line in the section. Otherwise it inserts the key after
        /// the section's last non-blank line. A missing section is appended at the end, followed by
        /// the key.
        /// </summary>
        public void Write(string section, string key, string value)
        {
            var lines = File.Exists(_path) ? new List<string>(File.ReadAllLines(_path, Encoding.UTF8)) : new List<string>();
            string current = "";
            int sectionEnd = -1;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    current = line.Substring(1, line.Length - 2);
                    // Points just past the header so a key lands right after it in an empty
                    // section; a later header with the same name moves the target there.
                    if (current == section)
                        sectionEnd = i + 1;
                }
                else if (current == section)
                {
                    if (line.IndexOf('=') > 0 && line.Substring(0, line.IndexOf('=')).Trim() == key)
                    {
                        // The replaced line is rewritten as key=value, dropping any original
                        // spacing.
                        lines[i] = key + "=" + value;
                        File.WriteAllLines(_path, lines, Encoding.UTF8);
                        return;
                    }
                    // Blank lines do not extend the section, so a new key goes before trailing
                    // blank lines.
                    if (line != "")
                        sectionEnd = i + 1;
                }
            }

            if (sectionEnd < 0)
            {
                lines.Add("[" + section + "]");
                sectionEnd = lines.Count;
            }
            lines.Insert(sectionEnd, key + "=" + value);
            File.WriteAllLines(_path, lines, Encoding.UTF8);
        }
    }
}
