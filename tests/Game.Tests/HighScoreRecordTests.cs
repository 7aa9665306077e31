/*
 * Checks the record rules of the arcade score tables by calling HighScoreManager and FileIO
 * directly, without the game. Each test switches to a fresh data folder and seeds the tables with
 * Initialize. It then checks in memory which scores rank, and checks on disk which files exist and
 * what reloads from them. Options values changed by a test are saved first and restored in
 * finally, together with a fresh Initialize, because the tables and options are static and shared
 * with the game tests.
 */
using System.IO;
using System.Linq;
using World_Destroyers;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The record rules of the arcade modes, through HighScoreManager and FileIO, without the game.
    /// The tables are static and shared with the game, so each test seeds them again when done.
    /// </summary>
    public class HighScoreRecordTests
    {
        /// <summary>
        /// Builds the expected path of a score file under the given data folder, using the
        /// subfolder string exactly as written here.
        /// </summary>
        static string DataFile(string folder, string name)
        {
            return Path.Combine(folder, "WorldDestroyers\\Data", name);
        }

        [Fact]
        public void AHordeRecordIsInsertedInItsRankAndSavedForItsPlayerCountOnly()
        {
            string folder = TestData.UseFreshDataFolder();
            // The player count and endless mode are saved here and put back in finally.
            int players = Options.NumberOfPlayers;
            Options.EndlessModes mode = Options.CurrentEndlessMode;
            try
            {
                // Initialize puts the seeded tables in place, so the ranks below are counted
                // against the seed values.
                HighScoreManager.Initialize();
                Options.NumberOfPlayers = 2;
                Options.CurrentEndlessMode = Options.EndlessModes.Horde;

                // Seeded: 30000, 25000, 20000, 15000, 10000. A tie ranks below the older entry,
                // and the last entry drops out.
                Assert.True(HighScoreManager.FindIfHordeScoreSet(25000, 40));
                // Worked through: the new 25000 lands third, after the seeded 25000, and the old
                // fifth entry of 10000 is pushed out.
                Assert.Equal(new[] { 30000, 25000, 25000, 20000, 15000 }, HighScoreManager.HordeHighScores[2].Select(e => e.Points));
                // Skip(1).Take(2) picks the two 25000 entries: the seeded one at level 7 comes
                // first, the new one at level 40 second.
                Assert.Equal(new[] { 7, 40 }, HighScoreManager.HordeHighScores[2].Skip(1).Take(2).Select(e => e.LevelReached));
                // The table index is the player count, so the one-player table still ends at the
                // seeded 10000.
                Assert.Equal(10000, HighScoreManager.HordeHighScores[1][4].Points);

                // Equalling the last entry does not rank.
                Assert.False(HighScoreManager.FindIfHordeScoreSet(15000, 4));

                // Only the file of the current player count, 2, is written.
                Assert.True(File.Exists(DataFile(folder, "HordeScoreFile2.txt")));
                Assert.False(File.Exists(DataFile(folder, "HordeScoreFile1.txt")));
                // Initialize seeds the tables again, and loading the file then puts back the
                // inserted record, level included, which shows the round trip through the file.
                HighScoreManager.Initialize();
                FileIO.LoadHordeScores();
                Assert.Equal(40, HighScoreManager.HordeHighScores[2][2].LevelReached);
                Assert.Equal(10000, HighScoreManager.HordeHighScores[1][4].Points);
            }
            finally
            {
                Options.NumberOfPlayers = players;
                Options.CurrentEndlessMode = mode;
                HighScoreManager.Initialize();
            }
        }

        [Fact]
        public void InvasionKeepsNoRecord()
        {
            string folder = TestData.UseFreshDataFolder();
            int players = Options.NumberOfPlayers;
            Options.EndlessModes mode = Options.CurrentEndlessMode;
            try
            {
                HighScoreManager.Initialize();
                Options.NumberOfPlayers = 1;
                Options.CurrentEndlessMode = Options.EndlessModes.Fighters;

                // In the Fighters endless mode, even 1000000 points do not rank.
                Assert.False(HighScoreManager.FindIfHordeScoreSet(1000000, 90));
                Assert.Equal(30000, HighScoreManager.HordeHighScores[1][0].Points);
                // The data folder has no files, so nothing was saved for this mode.
                Assert.Empty(Directory.GetFiles(Path.GetDirectoryName(DataFile(folder, "x"))));
            }
            finally
            {
                Options.NumberOfPlayers = players;
                Options.CurrentEndlessMode = mode;
                HighScoreManager.Initialize();
            }
        }

        [Fact]
        public void ARaceRecordIsKeptPerTrackAndATieDoesNotReplaceIt()
        {
            string folder = TestData.UseFreshDataFolder();
            try
            {
                HighScoreManager.Initialize();

                // 27000 on track 0 does not replace the record, and the file check below shows
                // nothing was saved.
                Assert.False(HighScoreManager.FindIfRaceRecordSet(27000, 0));
                Assert.False(File.Exists(DataFile(folder, "RaceScoresFile.txt")));
                // 31000 on track 1 is a new record, which writes RaceScoresFile.txt.
                Assert.True(HighScoreManager.FindIfRaceRecordSet(31000, 1));

                HighScoreManager.Initialize();
                FileIO.LoadRaceScores();
                // After the tables are seeded again and the file is loaded, track 0 still holds
                // 27000 and track 1 holds the new 31000, so each track keeps its own record.
                Assert.Equal(27000, HighScoreManager.RaceHighScores[0].TimeMS);
                Assert.Equal(31000, HighScoreManager.RaceHighScores[1].TimeMS);
            }
            finally
            {
                HighScoreManager.Initialize();
            }
        }
    }
}
