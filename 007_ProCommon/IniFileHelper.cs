/*
 * Each public call loads the whole file through ReadLines, finds the key's line with FindKey,
 * edits that list and, for a write or a delete, saves every line back through WriteLines. Nothing
 * is cached between calls. FindKey matches sections and keys case-insensitively, ignoring
 * surrounding spaces.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Pro.Common
{
    /// <summary>
    /// One INI file ([section] lines, then key=value lines): reads a value, writes one (adding
    /// the section or key where missing), deletes a key. Each call reads and writes the file.
    /// </summary>
    public class IniFileHelper
    {
        /// <summary>
        /// The file need not exist before the first write, because a missing file reads as no
        /// lines.
        /// </summary>
        private readonly string mPath;

        public IniFileHelper(string aPath)
        {
            mPath = aPath;
        }

        public string ReadString(string aSection, string aKey, string aDefault)
        {
            List<string> tLines = ReadLines();
            int tIndex = FindKey(tLines, aSection, aKey);
            // The value is everything after the first '=', untrimmed, so "k=a=b" gives "a=b" and
            // "k = x" gives " x". A missing file, section or key gives aDefault.
            return tIndex < 0 ? aDefault : tLines[tIndex].Substring(tLines[tIndex].IndexOf('=') + 1);
        }

        public void WriteString(string aSection, string aKey, string aValue)
        {
            List<string> tLines = ReadLines();
            int tIndex = FindKey(tLines, aSection, aKey);
            if (tIndex >= 0)
            {
                // The line is rewritten as aKey=aValue, dropping its old spacing and the file's
                // casing of the key.
                tLines[tIndex] = aKey + "=" + aValue;
            }
            else
            {
                // Unlike FindKey, this header match is case-sensitive, so adding a key to an
                // existing "[Main]" with aSection "main" appends a new "[main]" section.
                int tSection = tLines.FindIndex(l => l.Trim() == "[" + aSection + "]");
                if (tSection < 0)
                {
                    tLines.Add("[" + aSection + "]");
                    tSection = tLines.Count - 1;
                }
                // The new key goes directly under the header, ahead of the section's other keys.
                tLines.Insert(tSection + 1, aKey + "=" + aValue);
            }
            WriteLines(tLines);
        }

        public void DeleteKey(string aSection, string aKey)
        {
            List<string> tLines = ReadLines();
            int tIndex = FindKey(tLines, aSection, aKey);
            // An absent key writes nothing, so a missing file stays missing.
            if (tIndex < 0) return;
            tLines.RemoveAt(tIndex);
            WriteLines(tLines);
        }

        private List<string> ReadLines()
        {
            return File.Exists(mPath) ? new List<string>(File.ReadAllLines(mPath, Encoding.UTF8)) : new List<string>();
        }

        private void WriteLines(List<string> aLines)
        {
            string tDir = Path.GetDirectoryName(mPath);
            // A bare file name has no directory part, so no directory is created.
            if (!string.IsNullOrEmpty(tDir)) Directory.CreateDirectory(tDir);
            File.WriteAllLines(mPath, aLines, Encoding.UTF8);
        }

        /// <summary> The line of aKey inside [aSection], or -1. </summary>
        private static int FindKey(List<string> aLines, string aSection, string aKey)
        {
            bool tInSection = false;
            for (int i = 0; i < aLines.Count; i++)
            {
                string tLine = aLines[i].Trim();
                if (tLine.StartsWith("[") && tLine.EndsWith("]"))
                {
                    // Each header resets the state, so lines before any header belong to no
                    // section. If a section appears twice, both copies are searched.
                    tInSection = string.Equals(tLine.Substring(1, tLine.Length - 2), aSection, StringComparison.OrdinalIgnoreCase);
                }
                else if (tInSection && tLine.Contains("=") && string.Equals(tLine.Substring(0, tLine.IndexOf('=')).Trim(), aKey, StringComparison.OrdinalIgnoreCase))
                {
                    // The first match wins, so later duplicates of the key are never read, changed
                    // or deleted.
                    return i;
                }
            }
            return -1;
        }
    }
}
