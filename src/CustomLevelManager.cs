/*
 * Builds the list of custom levels by reading the level name from every file in a CustomLevels
 * folder. Each file becomes a LevelEntry that pairs its path with that name.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.IO;

namespace World_Destroyers
{
    static class CustomLevelManager
    {
        /// <summary>
        /// A relative path, so it is resolved against the process's current working directory.
        /// </summary>
        private static string customLevelsPath = "CustomLevels";
        public static List<LevelEntry> LevelEntryList;

        public static void Initialize()
        {
            LevelEntryList = new List<LevelEntry>();

            // Creates the folder if it is missing and does nothing if it already exists. This lets
            // the scan below run on first launch.
            Directory.CreateDirectory(customLevelsPath);

            string[] files = Directory.GetFiles(customLevelsPath);
            for (int i = 0; i < files.Length; i++)
            {
                try
                {
                    using (XmlReader reader = XmlReader.Create(files[i]))
                    {
                        // Moves to the first LevelInfo element. Its Name attribute is read as the
                        // display name.
                        reader.ReadToFollowing("LevelInfo");

                        LevelEntry newLevelEntry = new LevelEntry(files[i], reader["Name"]);

                        LevelEntryList.Add(newLevelEntry);
                    }
                }
                catch (Exception)
                {
                    // Rethrows, so one unreadable file aborts the whole scan and Initialize fails.
                    throw;
                }
            }
        }
    }

    /// <summary>
    /// Pairs a level file's path with the name read from it.
    /// </summary>
    public class LevelEntry
    {
        public string FilePath;
        public string LevelName;

        public LevelEntry(string filePath, string levelName)
        {
            FilePath = filePath;
            LevelName = levelName;
        }
    }
}
