/*
 * Reads config tables on demand. The first Tem call for a row type loads its text file, skips the
 * header and blank lines, keys each tab-separated row by its first column and lets the subclass
 * parse the other columns in Read. The cache is static per closed generic type, so each table is
 * loaded once. Rows may look up other tables while being read, as themes load their levels and
 * challenges load their theme, so one first lookup can load several files.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Game
{
    /// <summary>
    /// Base of the config tables: tab-separated rows in Resources/Templates/<class name>.txt, key first
    /// </summary>
    public class Template<T> where T : Template<T>, new()
    {
        public string key;

        private static Dictionary<string, T> sRows = null;

        public static T Tem(string key)
        {
            if (sRows == null)
            {
                sRows = new Dictionary<string, T>();
                string[] lines = Resources.Load<TextAsset>("Templates/" + typeof(T).Name).text.Split('\n');
                // The first line is the header.
                for (int i = 1; i < lines.Length; i++)
                {
                    // Trimming the carriage return makes files with Windows line ends parse the
                    // same way and keeps it out of the last column.
                    string line = lines[i].TrimEnd('\r');
                    if (line.Length == 0)
                    {
                        continue;
                    }
                    string[] columns = line.Split('\t');
                    T row = new T();
                    row.key = columns[0];
                    row.Read(columns);
                    // A repeated key keeps the later row.
                    sRows[row.key] = row;
                }
            }
            // A key that is not in the table throws KeyNotFoundException.
            return sRows[key];
        }

        /// <summary>
        /// Gets the whole row with the key included, so column 1 holds the first value; the default
        /// reads nothing, which leaves level rows holding only their key.
        /// </summary>
        protected virtual void Read(string[] columns)
        {
        }
    }

    /// <summary>
    /// Global settings
    /// </summary>
    public class GlobalTemplate : Template<GlobalTemplate>
    {
        public float value;

        protected override void Read(string[] columns)
        {
            value = float.Parse(columns[1], CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// A level
    /// </summary>
    public class LevelInfoTemplate : Template<LevelInfoTemplate>
    {
    }

    /// <summary>
    /// A theme and its levels
    /// </summary>
    public class ThemeTemplate : Template<ThemeTemplate>
    {
        public List<LevelInfoTemplate> LevelsList = new List<LevelInfoTemplate>();

        protected override void Read(string[] columns)
        {
            // A cell of L001,L002 gives two levels in that order; each one must be a key of the
            // level table.
            foreach (string level in columns[1].Split(','))
            {
                LevelsList.Add(LevelInfoTemplate.Tem(level));
            }
        }
    }

    /// <summary>
    /// A localized text
    /// </summary>
    public class StringTemplate : Template<StringTemplate>
    {
        public string text;

        protected override void Read(string[] columns)
        {
            text = columns[1];
        }
    }

    /// <summary>
    /// What a daily quest counts
    /// </summary>
    public enum UrgentTaskType
    {
        CompleteLevel,
        CompleteChallenge
    }

    /// <summary>
    /// A daily quest
    /// </summary>
    public class UrgentTaskTemplate : Template<UrgentTaskTemplate>
    {
        public string description;
        public int value;
        public UrgentTaskType type;

        protected override void Read(string[] columns)
        {
            description = columns[1];
            value = int.Parse(columns[2], CultureInfo.InvariantCulture);
            type = (UrgentTaskType)Enum.Parse(typeof(UrgentTaskType), columns[3]);
        }
    }

    /// <summary>
    /// A challenge activity
    /// </summary>
    public class ActivityChallengeTemplate : Template<ActivityChallengeTemplate>
    {
        public ThemeTemplate theme;

        protected override void Read(string[] columns)
        {
            theme = ThemeTemplate.Tem(columns[1]);
        }
    }
}
