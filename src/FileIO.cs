/*
 * Saves and loads game settings, achievements, high scores and story progress as plain text files
 * in a data folder under the user's local application data, one value per line. Initialize sets
 * the folder path that every other method combines file names with, so it has to run before any
 * save or load. Each Load method reads values in the same order its Save partner writes them, and
 * most of them put in a default for an entry whose line fails to parse. When a file is absent,
 * most Load methods call the matching Save to create it from the values already in memory. Data
 * kept per player count or per difficulty carries that count or mode name in the file name, such
 * as HordeScoreFile3.txt or PinFileRelaxed1.txt.
 */
namespace World_Destroyers
{
    using System;
    using System.IO;
    using System.Linq;

    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.Media;

    /// <summary>
    /// Handle all save/load functions.
    /// </summary>
    public static class FileIO
    {
        /// <summary> The full path of the data folder. </summary>
        private static string FullFolderPath = "";

        /// <summary> The hard coded directory name. </summary>
        private const string DataFolderName = "WorldDestroyers\\Data";

        /// <summary> The path to the acheivments file </summary>
        private const string AchievementsFileName = "AchievementFile.txt";

        /// <summary> Hard coded file name to save story info in. The full file name includes a number at the end. </summary>
        private const string StorySaveFileName = "StorySaveFile";

        /// <summary> The hard coded file name to save story medal progress in. The full file name includes a number for the number of players at the end.. </summary>
        private const string LevelMedalFileName = "LevelMedalFile";
            
        /// <summary> The hard coded file name to save story element pin progress in. The full file name includes a number for the number of players at the end.. </summary>
        private const string PinFileName = "PinFile";

        /// <summary> The death scores file name. </summary>
        private const string DeathScoresFileName0 = "DeathScoreFile";

        /// <summary> The death scores file name relaxed. </summary>
        private const string DeathScoresFileName1 = "DeathScoreFileRelaxed";

        /// <summary> The death scores file name genuine. </summary>
        private const string DeathScoresFileName2 = "DeathScoreFileGenuine";

        /// <summary> The death scores file name destructive. </summary>
        private const string DeathScoresFileName3 = "DeathScoreFileDestructive";

        /// <summary> The death scores file name catastrophic. </summary>
        private const string DeathScoresFileName4 = "DeathScoreFileCatastrophic";

        /// <summary> The path to the race scores file. </summary>
        private const string RaceScoresFileName = "RaceScoresFile.txt";

        /// <summary> The path to the time scores file. </summary>
        private const string TimeScoresFileName = "TimeScoreFile";

        /// <summary> The path to the death scores file. </summary>
        private static readonly string[] DeathScoreFileNames = new string[] { DeathScoresFileName0, "DeathScoreFileChallenging", DeathScoresFileName2, DeathScoresFileName3, DeathScoresFileName4 };

        /// <summary> The hard coded file name to save horde high scores in. Also used for the player count. </summary>
        private const string HordeScoresFileName = "HordeScoreFile";

        /// <summary> The hard coded file name to save survival high scores in. Also used for the player count. </summary>
        private const string SurvivalScoresFileName = "SurvivalScoreFile";

        /// <summary> The hard coded file name to save retro high scores in. Also used for the player count. </summary>
        private const string RetroScoresFileName = "RetroScoreFile";

        /// <summary> The path to the options file. </summary>
        private const string OptionsFileName = "OptionsFile.txt";

        /// <summary> Make sure the folder exists. (Does not create files)</summary>
        public static void Initialize()
        {
            // Until this runs FullFolderPath is empty, and Path.Combine with an empty first part
            // returns just the file name, so every file would resolve relative to the working
            // directory instead of the data folder.
            FullFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), DataFolderName);

            if (!Directory.Exists(FullFolderPath))
            {
                // CreateDirectory also creates the WorldDestroyers parent if it is missing, so one
                // call builds both levels of the path; for an existing folder the check above
                // skips the call.
                Directory.CreateDirectory(FullFolderPath);
            }
        }

        /// <summary> Save the game options. </summary>
        public static void SaveOptions()
        {
            // The four lines written here are the whole file format LoadOptions expects, in this
            // order: sound volume, music volume, particle setting, debris setting.
            using (var streamWriter = new StreamWriter(File.Open(Path.Combine(FullFolderPath, OptionsFileName),
                                                                 FileMode.OpenOrCreate)))
            {
                streamWriter.WriteLine(Options.soundVolumeLevel);
                streamWriter.WriteLine(Options.musicVolumeLevel);
                // The quality settings are written as their integer enum values rather than names,
                // because LoadOptions reads them back with int.Parse and a cast.
                streamWriter.WriteLine((int)Options.particleSetting);
                streamWriter.WriteLine((int)Options.debrisSetting);
            }
        }

        /// <summary> Load the game options. </summary>
        public static void LoadOptions()
        {
            string fullFilePath = Path.Combine(FullFolderPath, OptionsFileName);
            if (File.Exists(fullFilePath))
            {
                // The file is known to exist here, so OpenOrCreate only opens it; the else branch
                // below handles the missing-file case.
                using (var streamReader = new StreamReader(File.Open(fullFilePath, FileMode.OpenOrCreate)))
                {
                    try
                    {
                        // If the file has fewer than four lines, ReadLine returns null and
                        // int.Parse throws ArgumentNullException, which the empty catch below
                        // swallows: settings parsed before the short line keep their new values
                        // and the rest keep whatever they held before the call.
                        Options.soundVolumeLevel = int.Parse(streamReader.ReadLine());
                        Options.musicVolumeLevel = int.Parse(streamReader.ReadLine());
                        Options.particleSetting = (Options.QualitySettings)int.Parse(streamReader.ReadLine());
                        Options.debrisSetting = (Options.QualitySettings)int.Parse(streamReader.ReadLine());
                    }
                    catch (FormatException)
                    {
                        // Any unparsable line resets all four settings, including ones already
                        // read successfully above, to sound 6, music 10 and Medium for both
                        // quality settings.
                        Options.soundVolumeLevel = 6;
                        Options.musicVolumeLevel = 10;
                        Options.particleSetting = Options.QualitySettings.Medium;
                        Options.debrisSetting = Options.QualitySettings.Medium;
                    }
                    catch (ArgumentNullException)
                    {
                    }
                }
            }
            else
            {
                // With no options file, the settings currently in memory are written out, so the
                // next load finds a file with these values.
                SaveOptions();
            }
        }

        /// <summary> Load the acheivement progress. </summary>
        public static void LoadAchievements()
        {
            string fullFilePath = Path.Combine(FullFolderPath, AchievementsFileName);
            if (File.Exists(fullFilePath))
            {
                using (var streamReader = new StreamReader(File.Open(fullFilePath, FileMode.OpenOrCreate)))
                {
                    // Lines are matched to achievements purely by position in AchievementList, so
                    // the list order is the file format; inserting or reordering entries shifts
                    // every later flag onto a different achievement.
                    for (int i = 0; i < AchievementManager.AchievementList.Count(); i++)
                    {
                        try
                        {
                            // bool.Parse reads the "True" and "False" text that SaveAchievements
                            // writes, one flag per line.
                            AchievementManager.AchievementList[i].isAcheived = bool.Parse(streamReader.ReadLine());
                        }
                        catch (Exception)
                        {
                            // Catching every exception covers both a malformed line and a missing
                            // one, since ReadLine returns null past the end and bool.Parse rejects
                            // it; a file shorter than the list therefore leaves each remaining
                            // achievement marked not achieved.
                            AchievementManager.AchievementList[i].isAcheived = false;
                        }
                    }
                }
            }
            else
            {
                // A missing achievements file is created from the flags currently in memory.
                SaveAchievements();
            }
        }

        /// <summary> Save achievements. </summary>
        public static void SaveAchievements()
        {
            using (var streamWriter = new StreamWriter(File.Open(Path.Combine(FullFolderPath, AchievementsFileName),
                                                                 FileMode.OpenOrCreate)))
            {
                for (int i = 0; i < AchievementManager.AchievementList.Count(); i++)
                {
                    try
                    {
                        // Each flag is written through bool.ToString as "True" or "False", one per
                        // line, in list order.
                        streamWriter.WriteLine(AchievementManager.AchievementList[i].isAcheived);
                    }
                    catch (FormatException)
                    {
                        streamWriter.WriteLine(false);
                    }
                }
            }
        }

        /// <summary> Save the high scores. </summary>
        public static void SaveDeathScores(int numberOfPlayers)
        {
            // j is the difficulty index 0 to 4, one file per entry of DeathScoreFileNames; the
            // file name is that entry plus the player count, so j = 3 with numberOfPlayers = 2
            // gives "DeathScoreFileDestructive2.txt".
            for (int j = 0; j < 5; j++)
            {
                using (var streamWriter = new StreamWriter(File.Open(Path.Combine(
                    FullFolderPath,
                    DeathScoreFileNames[j] + numberOfPlayers + ".txt"),
                                                                     FileMode.OpenOrCreate)))
                {
                    // Each file holds five entries of two lines each, deaths and then the date, so
                    // ten lines in all; the count of five is fixed here rather than taken from the
                    // table.
                    for (int i = 0; i < 5; i++)
                    {
                        streamWriter.WriteLine(HighScoreManager.DeathHighScores[numberOfPlayers, j][i].Deaths);
                        // The date is written in DateTime's default text form, which
                        // DateTime.Parse in LoadDeathScores reads back.
                        streamWriter.WriteLine(HighScoreManager.DeathHighScores[numberOfPlayers, j][i].DateTimeScoreSet);
                    }
                }
            }
        }

        /// <summary> Load the high scores. </summary>
        public static void LoadDeathScores()
        {
            // Only player counts 1 to 4 are loaded here; j is both the file-name suffix and the
            // first index into DeathHighScores.
            for (int j = 1; j < 5; j++)
            {
                // k is the difficulty index and picks both the file name from DeathScoreFileNames
                // and the second index into DeathHighScores, matching j in SaveDeathScores.
                for (int k = 0; k < 5; k++)
                {
                    string fullFilePath = Path.Combine(FullFolderPath, DeathScoreFileNames[k] + j + ".txt");
                    if (File.Exists(fullFilePath))
                    {
                        using (var streamReader = new StreamReader(File.Open(fullFilePath, FileMode.OpenOrCreate)))
                        {
                            // Reading stops at the table's entry count, so any extra lines in the
                            // file are ignored.
                            for (int i = 0; i < HighScoreManager.DeathHighScores[j, k].Count(); i++)
                            {
                                try
                                {
                                    // Each entry takes two consecutive lines, deaths then date,
                                    // the order SaveDeathScores writes them.
                                    HighScoreManager.DeathHighScores[j, k][i].Deaths = int.Parse(streamReader.ReadLine());
                                    HighScoreManager.DeathHighScores[j, k][i].DateTimeScoreSet = DateTime.Parse(streamReader.ReadLine());
                                }
                                catch (FormatException)
                                {
                                    // The default death count grows with rank, player count and
                                    // difficulty: (60 + 10·i)·j·(1 + 0.5·k), cut to an int. For i
                                    // = 2, j = 2, k = 1 that is 80 × 2 × 1.5 = 240; for i = 0, j =
                                    // 1, k = 0 it is 60.
                                    HighScoreManager.DeathHighScores[j, k][i].Deaths = (int)((60 + 10 * i) * j * (1f + k * 0.5f));
                                    HighScoreManager.DeathHighScores[j, k][i].DateTimeScoreSet = HighScoreManager.DefaultDateTime;
                                }
                            }
                        }
                    }
                    else
                    {
                        // SaveDeathScores(j) writes all five difficulty files for this player
                        // count from memory, so on a fresh folder the first missing file creates
                        // the rest and the later k passes read back the values just written.
                        SaveDeathScores(j);
                    }
                }
            }
        }

        /// <summary> Save the retro high scores. </summary>
        public static void SaveRetroScores(int numberOfPlayers)
        {
            // One retro file per player count, e.g. "RetroScoreFile2.txt"; each entry takes three
            // lines: points, level reached, then date.
            using (var streamWriter = new StreamWriter(File.Open(Path.Combine(FullFolderPath, RetroScoresFileName + numberOfPlayers + ".txt"),
                                                                 FileMode.OpenOrCreate)))
            {
                for (int i = 0; i < HighScoreManager.RetroHighScores.Length; i++)
                {
                    streamWriter.WriteLine(HighScoreManager.RetroHighScores[numberOfPlayers][i].Points);
                    streamWriter.WriteLine(HighScoreManager.RetroHighScores[numberOfPlayers][i].LevelReached);
                    streamWriter.WriteLine(HighScoreManager.RetroHighScores[numberOfPlayers][i].DateTimeScoreSet);
                }
            }
        }

        /// <summary> Load the retro high scores. </summary>
        public static void LoadRetroScores()
        {
            // Player counts 1 to 4 each have their own file; count 0 is not loaded.
            for (int j = 1; j < 5; j++)
            {
                string fullFilePath = Path.Combine(FullFolderPath, RetroScoresFileName + j + ".txt");
                if (File.Exists(fullFilePath))
                {
                    using (var streamReader = new StreamReader(File.Open(fullFilePath, FileMode.OpenOrCreate)))
                    {
                        // Each entry takes three lines, in the order SaveRetroScores writes them.
                        for (int i = 0; i < HighScoreManager.RetroHighScores[j].Count(); i++)
                        {
                            try
                            {
                                HighScoreManager.RetroHighScores[j][i].Points = int.Parse(streamReader.ReadLine());
                                HighScoreManager.RetroHighScores[j][i].LevelReached = int.Parse(streamReader.ReadLine());
                                HighScoreManager.RetroHighScores[j][i].DateTimeScoreSet = DateTime.Parse(streamReader.ReadLine());
                            }
                            catch (FormatException)
                            {
                                // Default retro entries use 10 + i for both points and level, so
                                // rank 0 gets 10 and rank 3 gets 13.
                                HighScoreManager.RetroHighScores[j][i].Points = 10 + i;
                                HighScoreManager.RetroHighScores[j][i].LevelReached = 10 + i;
                                HighScoreManager.RetroHighScores[j][i].DateTimeScoreSet = HighScoreManager.DefaultDateTime;
                            }
                        }
                    }
                }
                else
                {
                    // A missing file for this player count is written from the retro table
                    // currently in memory.
                    SaveRetroScores(j);
                }
            }
        }

        /// <summary> Save the horde high scores. </summary>
        public static void SaveHordeScores(int numberOfPlayers)
        {
            // One horde file per player count with the same three-line entry layout as the retro
            // and survival files: points, level reached, date.
            using (var streamWriter = new StreamWriter(File.Open(Path.Combine(FullFolderPath, HordeScoresFileName + numberOfPlayers + ".txt"),
                                                                 FileMode.OpenOrCreate)))
            {
                for (int i = 0; i < HighScoreManager.HordeHighScores.Length; i++)
                {
                    streamWriter.WriteLine(HighScoreManager.HordeHighScores[numberOfPlayers][i].Points);
                    streamWriter.WriteLine(HighScoreManager.HordeHighScores[numberOfPlayers][i].LevelReached);
                    streamWriter.WriteLine(HighScoreManager.HordeHighScores[numberOfPlayers][i].DateTimeScoreSet);
                }
            }
        }

        /// <summary> Save the survival high scores. </summary>
        public static void SaveSurvivalScores(int numberOfPlayers)
        {
            // One survival file per player count, e.g. "SurvivalScoreFile4.txt", three lines per
            // entry in the order LoadSurvivalScores reads them.
            using (var streamWriter = new StreamWriter(File.Open(Path.Combine(FullFolderPath, SurvivalScoresFileName + numberOfPlayers + ".txt"),
                                                                 FileMode.OpenOrCreate)))
            {
                for (int i = 0; i < HighScoreManager.SurvivalHighScores.Length; i++)
                {
                    streamWriter.WriteLine(HighScoreManager.SurvivalHighScores[numberOfPlayers][i].Points);
                    streamWriter.WriteLine(HighScoreManager.SurvivalHighScores[numberOfPlayers][i].LevelReached);
                    streamWriter.WriteLine(HighScoreManager.SurvivalHighScores[numberOfPlayers][i].DateTimeScoreSet);
                }
            }
        }

        /// <summary> Load the horde high scores. </summary>
        public static void LoadHordeScores()
        {
            // Player counts 1 to 4 each get their own horde file, named with the count as suffix.
            for (int j = 1; j < 5; j++)
            {
                string fullFilePath = Path.Combine(FullFolderPath, HordeScoresFileName + j + ".txt");
                if (File.Exists(fullFilePath))
                {
                    using (var streamReader = new StreamReader(File.Open(fullFilePath, FileMode.OpenOrCreate)))
                    {
                        for (int i = 0; i < HighScoreManager.HordeHighScores[j].Count(); i++)
                        {
                            try
                            {
                                // Points, level and date are read from three consecutive lines,
                                // matching SaveHordeScores.
                                HighScoreManager.HordeHighScores[j][i].Points = int.Parse(streamReader.ReadLine());
                                HighScoreManager.HordeHighScores[j][i].LevelReached = int.Parse(streamReader.ReadLine());
                                HighScoreManager.HordeHighScores[j][i].DateTimeScoreSet = DateTime.Parse(streamReader.ReadLine());
                            }
                            catch (FormatException)
                            {
                                // Default horde entries fall with rank: points 10000 − 2000·i and
                                // level 5 − i, so rank 0 is 10000 points at level 5 and rank 4 is
                                // 2000 points at level 1.
                                HighScoreManager.HordeHighScores[j][i].Points = 10000 - 2000 * i;
                                HighScoreManager.HordeHighScores[j][i].LevelReached = 5 - i;
                                HighScoreManager.HordeHighScores[j][i].DateTimeScoreSet = HighScoreManager.DefaultDateTime;
                            }
                        }
                    }
                }
                else
                {
                    // A missing horde file for this count is created from the table in memory.
                    SaveHordeScores(j);
                }
            }
        }

        /// <summary> Load the survival high scores. </summary>
        public static void LoadSurvivalScores()
        {
            for (int j = 1; j < 5; j++)
            {
                // Survival files follow the same naming as horde files, with the player count 1 to
                // 4 as suffix.
                string fullFilePath = Path.Combine(FullFolderPath, SurvivalScoresFileName + j + ".txt");
                if (File.Exists(fullFilePath))
                {
                    using (var streamReader = new StreamReader(File.Open(fullFilePath, FileMode.OpenOrCreate)))
                    {
                        for (int i = 0; i < HighScoreManager.SurvivalHighScores[j].Count(); i++)
                        {
                            try
                            {
                                HighScoreManager.SurvivalHighScores[j][i].Points = int.Parse(streamReader.ReadLine());
                                HighScoreManager.SurvivalHighScores[j][i].LevelReached = int.Parse(streamReader.ReadLine());
                                HighScoreManager.SurvivalHighScores[j][i].DateTimeScoreSet = DateTime.Parse(streamReader.ReadLine());
                            }
                            catch (FormatException)
                            {
                                // Survival defaults match the retro ones, 10 + i for both points
                                // and level.
                                HighScoreManager.SurvivalHighScores[j][i].Points = 10 + i;
                                HighScoreManager.SurvivalHighScores[j][i].LevelReached = 10 + i;
                                HighScoreManager.SurvivalHighScores[j][i].DateTimeScoreSet = HighScoreManager.DefaultDateTime;
                            }
                        }
                    }
                }
                else
                {
                    // A missing survival file for this count is written from the in-memory table.
                    SaveSurvivalScores(j);
                }
            }
        }

        /// <summary> Save the race high scores. </summary>
        public static void SaveRaceScores()
        {
            // Race scores are one file with no player-count suffix; each entry takes two lines,
            // time in milliseconds and then date.
            using (var streamWriter = new StreamWriter(File.Open(Path.Combine(FullFolderPath, RaceScoresFileName),
                                                                 FileMode.OpenOrCreate)))
            {
                for (int i = 0; i < HighScoreManager.RaceHighScores.Length; i++)
                {
                    // TimeMS is written as text through float.ToString and read back with
                    // float.Parse in LoadRaceScores.
                    streamWriter.WriteLine(HighScoreManager.RaceHighScores[i].TimeMS);
                    streamWriter.WriteLine(HighScoreManager.RaceHighScores[i].DateTimeScoreSet);
                }
            }
        }

        /// <summary> Load the race high scores. </summary>
        public static void LoadRaceScores()
        {
            string fullFilePath = Path.Combine(FullFolderPath, RaceScoresFileName);
            if (File.Exists(fullFilePath))
            {
                using (var streamReader = new StreamReader(File.Open(fullFilePath, FileMode.OpenOrCreate)))
                {
                    // One entry is read per slot of RaceHighScores, two lines each.
                    for (int i = 0; i < HighScoreManager.RaceHighScores.Count(); i++)
                    {
                        try
                        {
                            HighScoreManager.RaceHighScores[i].TimeMS = float.Parse(streamReader.ReadLine());
                            HighScoreManager.RaceHighScores[i].DateTimeScoreSet = DateTime.Parse(streamReader.ReadLine());
                        }
                        catch (FormatException)
                        {
                            // The default race time is 60000 ms, one minute, paired with the
                            // shared default date.
                            HighScoreManager.RaceHighScores[i].TimeMS = 60000;
                            HighScoreManager.RaceHighScores[i].DateTimeScoreSet = HighScoreManager.DefaultDateTime;
                        }
                    }
                }
            }
            else
            {
                // With no race file, the current race table is written out to create it.
                SaveRaceScores();
            }
        }

        /// <summary> Save the time high scores. </summary>
        public static void SaveTimeScores(int numberOfPlayers)
        {
            // One time-score file per player count, two lines per entry; the loop runs over this
            // player count's own table.
            using (var streamWriter = new StreamWriter(File.Open(Path.Combine(FullFolderPath, TimeScoresFileName + numberOfPlayers + ".txt"),
                                                                 FileMode.OpenOrCreate)))
            {
                for (int i = 0; i < HighScoreManager.TimeHighScores[numberOfPlayers].Length; i++)
                {
                    streamWriter.WriteLine(HighScoreManager.TimeHighScores[numberOfPlayers][i].TimeMS);
                    streamWriter.WriteLine(HighScoreManager.TimeHighScores[numberOfPlayers][i].DateTimeScoreSet);
                }
            }
        }

        /// <summary> Load the time high scores. </summary>
        public static void LoadTimeScores()
        {
            // Player counts 1 to 4 each have a time-score file.
            for (int j = 1; j < 5; j++)
            {
                string fullFilePath = Path.Combine(FullFolderPath, TimeScoresFileName + j + ".txt");
                if (File.Exists(fullFilePath))
                {
                    using (var streamReader = new StreamReader(File.Open(fullFilePath, FileMode.OpenOrCreate)))
                    {
                        for (int i = 0; i < HighScoreManager.TimeHighScores[j].Count(); i++)
                        {
                            try
                            {
                                // Time and date come from two consecutive lines, in the order
                                // SaveTimeScores writes them.
                                HighScoreManager.TimeHighScores[j][i].TimeMS = float.Parse(streamReader.ReadLine());
                                HighScoreManager.TimeHighScores[j][i].DateTimeScoreSet = DateTime.Parse(streamReader.ReadLine());
                            }
                            catch (FormatException)
                            {
                                // The default time for an unreadable entry is 0 ms.
                                HighScoreManager.TimeHighScores[j][i].TimeMS = 0;
                                HighScoreManager.TimeHighScores[j][i].DateTimeScoreSet = HighScoreManager.DefaultDateTime;
                            }
                        }
                    }
                }
                else
                {
                    // A missing time file for this count is created from the in-memory table.
                    SaveTimeScores(j);
                }
            }
        }

        /// <summary> Save the story save file. And optionally erase a file. </summary>
        public static void SaveStorySaveFile(int saveFileNumber, bool useDefaults = false)
        {
            // One file per story slot, e.g. slot 3 is "StorySaveFile3.txt", holding five lines:
            // player count, difficulty, level, deaths and play time.
            using (var streamWriter = new StreamWriter(File.Open(Path.Combine(FullFolderPath, StorySaveFileName + saveFileNumber + ".txt"),
                                                                 FileMode.OpenOrCreate)))
            {
                if (!useDefaults)
                {
                    streamWriter.WriteLine(StoryValues.CurrentStoryNumPlayers);
                    // The difficulty goes out as its enum name through ToString, which is why both
                    // loaders read it with Enum.TryParse rather than int.Parse.
                    streamWriter.WriteLine(StoryValues.CurrentStoryDifficulty);
                    streamWriter.WriteLine(StoryValues.CurrentStoryLevel);
                    streamWriter.WriteLine(StoryValues.CurrentStoryDeaths);
                    streamWriter.WriteLine(StoryValues.CurrentStoryPlayTime);
                }
                else
                {
                    // With useDefaults an empty slot is written: 0 players, Relaxed, level 1, 0
                    // deaths and 0 play time. These are the same values LoadAllStorySaveFiles
                    // builds for a slot that has no file, so a reset slot and a never-used slot
                    // look the same.
                    streamWriter.WriteLine(0);
                    streamWriter.WriteLine(Options.DifficultyModes.Relaxed);
                    streamWriter.WriteLine(1);
                    streamWriter.WriteLine(0);
                    streamWriter.WriteLine(0);
                }
            }
        }

        /// <summary> Loads a story save file from a specific index. </summary>
        public static void LoadStorySaveFile(int loadFileNumber)
        {
            string fullFilePath = Path.Combine(FullFolderPath, StorySaveFileName + loadFileNumber + ".txt");
            // With no file for this slot nothing happens: the current StoryValues fields stay as
            // they are and no file is created.
            if (File.Exists(fullFilePath))
            {
                using (var streamReader = new StreamReader(File.Open(fullFilePath, FileMode.OpenOrCreate)))
                {
                    // There is no try/catch here, so a missing or malformed line makes int.Parse
                    // throw out of the method, leaving the fields read before it already changed.
                    StoryValues.CurrentStoryNumPlayers = int.Parse(streamReader.ReadLine());
                    // The TryParse result is not checked; if the line is not a DifficultyModes
                    // name, the field is set to the enum's zero value.
                    Enum.TryParse(streamReader.ReadLine(), out StoryValues.CurrentStoryDifficulty);
                    StoryValues.CurrentStoryLevel = int.Parse(streamReader.ReadLine());
                    StoryValues.CurrentStoryDeaths = int.Parse(streamReader.ReadLine());
                    StoryValues.CurrentStoryPlayTime = int.Parse(streamReader.ReadLine());
                }
            }
        }

        /// <summary> Loads all story save files. </summary>
        public static void LoadAllStorySaveFiles()
        {
            // The array is replaced on every call and always has six slots, numbered 0 to 5,
            // matching the file-name suffixes.
            StoryValues.StoryFiles = new StoryFileObject[6];
            for (int i = 0; i < 6; i++)
            {
                string fullFilePath = Path.Combine(FullFolderPath, StorySaveFileName + i + ".txt");
                if (File.Exists(fullFilePath))
                {
                    using (var streamReader = new StreamReader(File.Open(fullFilePath, FileMode.OpenOrCreate)))
                    {
                        // The five lines are parsed into locals in the same order
                        // SaveStorySaveFile writes them, then passed together to the
                        // StoryFileObject constructor.
                        int newPlayerNum = int.Parse(streamReader.ReadLine());
                        Options.DifficultyModes newDifficulty;
                        // As in LoadStorySaveFile, text that is not a DifficultyModes name leaves
                        // newDifficulty at the enum's zero value.
                        Enum.TryParse(streamReader.ReadLine(), out newDifficulty);
                        int newLevelNum = int.Parse(streamReader.ReadLine());
                        int newDeaths = int.Parse(streamReader.ReadLine());
                        int newPlayTime = int.Parse(streamReader.ReadLine());

                        // The slot index i is passed as the first constructor argument, ahead of
                        // the five values read from the file.
                        StoryValues.StoryFiles[i] = new StoryFileObject(i, newPlayerNum, newDifficulty, newLevelNum, newDeaths, newPlayTime);
                    }
                }
                else
                {
                    // A missing slot is first written to disk with defaults, then given an object
                    // built from those same values, so the file and the array entry agree.
                    SaveStorySaveFile(i, true);

                    int newPlayerNum = 0;
                    Options.DifficultyModes newDifficulty = Options.DifficultyModes.Relaxed;
                    int newLevelNum = 1;
                    int newDeaths = 0;
                    int newPlayTime = 0;
                    StoryValues.StoryFiles[i] = new StoryFileObject(i, newPlayerNum, newDifficulty, newLevelNum, newDeaths, newPlayTime);
                }
            }
        }

        /// <summary> Save the story medal progress into one of the files depending on number of players. </summary>
        public static void SaveMedalProgress(int numberOfPlayers)
        {
            // One medal file per player count, e.g. "LevelMedalFile0.txt", holding one integer per
            // line in array order.
            using (var streamWriter = new StreamWriter(File.Open(Path.Combine(FullFolderPath, LevelMedalFileName + numberOfPlayers + ".txt"),
                                                                 FileMode.OpenOrCreate)))
            {
                for (int i = 0; i < StoryValues.StoryMedalProgressArray[numberOfPlayers].Count(); i++)
                {
                    streamWriter.WriteLine(StoryValues.StoryMedalProgressArray[numberOfPlayers][i]);
                }
            }
        }

        /// <summary> Load the medal progress depending on the number of players. </summary>
        public static void LoadMedalProgress()
        {
            // This loop includes player count 0, so it handles five files, numbered 0 to 4.
            for (int j = 0; j <= 4; j++)
            {
                string fullFilePath = Path.Combine(FullFolderPath, LevelMedalFileName + j + ".txt");
                if (File.Exists(fullFilePath))
                {
                    using (var streamReader = new StreamReader(File.Open(fullFilePath, FileMode.OpenOrCreate)))
                    {
                        for (int i = 0; i < StoryValues.StoryMedalProgressArray[j].Count(); i++)
                        {
                            try
                            {
                                // Each line is matched to a medal slot by position, so the array
                                // order is the file format.
                                StoryValues.StoryMedalProgressArray[j][i] = int.Parse(streamReader.ReadLine());
                            }
                            catch (Exception)
                            {
                                // Catching every exception zero-fills both a malformed line and
                                // one past the end of a short file.
                                StoryValues.StoryMedalProgressArray[j][i] = 0;
                            }
                        }
                    }
                }
                else
                {
                    // A missing medal file for this count is created from the progress array in
                    // memory.
                    SaveMedalProgress(j);
                }
            }
        }

        /// <summary> Save the story pin element progress into one of the files depending on difficulty and number of players. </summary>
        public static void SavePinProgress(int numberOfPlayers, Options.DifficultyModes curDiff)
        {
            // The file name combines the difficulty's enum name with the player count, so
            // Challenging with 2 players gives "PinFileChallenging2.txt".
            using (var streamWriter = new StreamWriter(File.Open(Path.Combine(FullFolderPath, PinFileName + curDiff + numberOfPlayers + ".txt"),
                                                                 FileMode.OpenOrCreate)))
            {
                // Each of the four handled difficulties has its own pin array. A mode with no
                // case, such as Genuine, still gets its file opened or created here, but nothing
                // is written to it.
                switch (curDiff)
                {
                    case Options.DifficultyModes.Relaxed:
                        for (int i = 0; i < StoryValues.StoryPinProgressEasyArray[numberOfPlayers].Count(); i++)
                        {
                            streamWriter.WriteLine(StoryValues.StoryPinProgressEasyArray[numberOfPlayers][i]);
                        }
                        break;
                    case Options.DifficultyModes.Challenging:
                        for (int i = 0; i < StoryValues.StoryPinProgressNormalArray[numberOfPlayers].Count(); i++)
                        {
                            streamWriter.WriteLine(StoryValues.StoryPinProgressNormalArray[numberOfPlayers][i]);
                        }
                        break;
                    case Options.DifficultyModes.Destructive:
                        for (int i = 0; i < StoryValues.StoryPinProgressDestructArray[numberOfPlayers].Count(); i++)
                        {
                            streamWriter.WriteLine(StoryValues.StoryPinProgressDestructArray[numberOfPlayers][i]);
                        }
                        break;
                    case Options.DifficultyModes.Catastrophic:
                        for (int i = 0; i < StoryValues.StoryPinProgressCataArray[numberOfPlayers].Count(); i++)
                        {
                            streamWriter.WriteLine(StoryValues.StoryPinProgressCataArray[numberOfPlayers][i]);
                        }
                        break;
                }
            }
        }

        /// <summary> Load the pin element depending on the number of players. </summary>
        public static void LoadPinProgress()
        {
            // The mode starts at Relaxed and advances by one enum value at the end of each of the
            // four passes.
            var difficultyMode = Options.DifficultyModes.Relaxed;

            for (int difficultyNum = 0; difficultyNum < 4; difficultyNum++)
            {
                // Genuine has no pin array in the switch below, so when the mode reaches it, an
                // extra step moves past it before any file is touched.
                if (difficultyMode == Options.DifficultyModes.Genuine)
                {
                    difficultyMode++;
                }
                // Player counts 0 to 4 are loaded, the same range SavePinProgress is called with
                // below.
                for (int j = 0; j <= 4; j++)
                {
                    // The file name is built the same way as in SavePinProgress, from the mode's
                    // name and the player count.
                    string fullFilePath = Path.Combine(FullFolderPath, PinFileName + difficultyMode + j + ".txt");
                    if (File.Exists(fullFilePath))
                    {
                        using (var streamReader = new StreamReader(File.Open(fullFilePath, FileMode.OpenOrCreate)))
                        {
                            // The switch picks the array for the current mode; each case reads one
                            // integer per line into it by position.
                            switch (difficultyMode)
                            {
                                case Options.DifficultyModes.Relaxed:
                                    for (int i = 0; i < StoryValues.StoryPinProgressEasyArray[j].Count(); i++)
                                    {
                                        try
                                        {
                                            StoryValues.StoryPinProgressEasyArray[j][i] = int.Parse(streamReader.ReadLine());
                                        }
                                        catch (FormatException)
                                        {
                                            // An unparsable line sets that pin entry to 0 and
                                            // reading goes on with the next line.
                                            StoryValues.StoryPinProgressEasyArray[j][i] = 0;
                                        }
                                        catch (ArgumentNullException)
                                        {
                                            // ArgumentNullException comes from int.Parse on the
                                            // null that ReadLine returns past the end of the file,
                                            // so a short file zero-fills the remaining entries
                                            // just as a bad line does.
                                            StoryValues.StoryPinProgressEasyArray[j][i] = 0;
                                        }
                                    }
                                    break;
                                case Options.DifficultyModes.Challenging:
                                    for (int i = 0; i < StoryValues.StoryPinProgressNormalArray[j].Count(); i++)
                                    {
                                        try
                                        {
                                            StoryValues.StoryPinProgressNormalArray[j][i] = int.Parse(streamReader.ReadLine());
                                        }
                                        catch (FormatException)
                                        {
                                            StoryValues.StoryPinProgressNormalArray[j][i] = 0;
                                        }
                                        catch (ArgumentNullException)
                                        {
                                            StoryValues.StoryPinProgressNormalArray[j][i] = 0;
                                        }
                                    }
                                    break;
                                case Options.DifficultyModes.Destructive:
                                    for (int i = 0; i < StoryValues.StoryPinProgressDestructArray[j].Count(); i++)
                                    {
                                        try
                                        {
                                            StoryValues.StoryPinProgressDestructArray[j][i] = int.Parse(streamReader.ReadLine());
                                        }
                                        catch (FormatException)
                                        {
                                            StoryValues.StoryPinProgressDestructArray[j][i] = 0;
                                        }
                                        catch (ArgumentNullException)
                                        {
                                            StoryValues.StoryPinProgressDestructArray[j][i] = 0;
                                        }
                                    }
                                    break;
                                case Options.DifficultyModes.Catastrophic:
                                    for (int i = 0; i < StoryValues.StoryPinProgressCataArray[j].Count(); i++)
                                    {
                                        try
                                        {
                                            StoryValues.StoryPinProgressCataArray[j][i] = int.Parse(streamReader.ReadLine());
                                        }
                                        catch (FormatException)
                                        {
                                            StoryValues.StoryPinProgressCataArray[j][i] = 0;
                                        }
                                        catch (ArgumentNullException)
                                        {
                                            StoryValues.StoryPinProgressCataArray[j][i] = 0;
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // A missing file for this mode and player count is created from the
                        // matching in-memory array.
                        SavePinProgress(j, difficultyMode);
                    }
                }
                // The mode is stepped here after each pass; together with the skip above, Genuine
                // is never loaded.
                difficultyMode++;
            }
        }
    }
}
