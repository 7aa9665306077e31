using System;
using System.IO;
using System.Linq;
using World_Destroyers;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// AchievementManager.AchievementTracker on the high-score tables, without the game. The
    /// achievements and tables are static and shared with the game, so they are reset when done.
    /// </summary>
    public class AchievementTests
    {
        static Achievement Named(string name)
        {
            return AchievementManager.AchievementList.Single(a => a.achievementName == name);
        }

        /// <summary>
        /// A fresh data folder, the achievements unearned and the default high-score tables, which
        /// the tracker reads. Returns the folder.
        /// </summary>
        static string FreshTables()
        {
            string folder = TestData.UseFreshDataFolder();
            if (SteamManager.Instance == null)
            {
                SteamManager.Initialize(null);
            }
            AchievementManager.InitializeAchievements();
            HighScoreManager.Initialize();
            return folder;
        }

        [Fact]
        public void AHordeRecordUnlocksTheAchievementsWhoseTargetAndTeamSizeItMeetsOnce()
        {
            string folder = FreshTables();
            try
            {
                // 1 200 000 points by three players: enough for any team size, not for "no more
                // than two players", and short of the three-player target of 1 600 000.
                HighScoreManager.HordeHighScores[3][0].Points = 1200000;
                AchievementManager.AchievementTracker();
                Assert.True(Named("Six Figure Horde").isAcheived);
                Assert.False(Named("Two vs Infinite").isAcheived);
                Assert.False(Named("Three vs Infinite").isAcheived);

                // The same score by two players reaches it; the earlier ones are not shown again.
                int shown = AchievementManager.AchievementsToDisplay.Count;
                HighScoreManager.HordeHighScores[2][0].Points = 1200000;
                AchievementManager.AchievementTracker();
                int twoVsInfinite = Array.IndexOf(AchievementManager.AchievementList, Named("Two vs Infinite"));
                Assert.Equal(new[] { twoVsInfinite }, AchievementManager.AchievementsToDisplay.Skip(shown));

                // The file keeps it (the Steam calls on the way answered false).
                string[] file = File.ReadAllLines(Path.Combine(folder, "WorldDestroyers\\Data", "AchievementFile.txt"));
                Assert.Equal("True", file[twoVsInfinite]);
            }
            finally
            {
                AchievementManager.InitializeAchievements();
                HighScoreManager.Initialize();
            }
        }

        [Fact]
        public void CombinedMedalsCountEveryMissionUpToTheLast()
        {
            FreshTables();
            StoryValues.InitializeMedalPinArrays();
            try
            {
                // Silver on missions 1 to 39 is 78 of the 80 needed; silver on mission 40 makes 80.
                Achievement medals = Named("Need Space To Hang All These");
                for (int mission = 1; mission < 40; mission++)
                {
                    StoryValues.StoryMedalProgressArray[medals.numPlayers][mission] = 2;
                }
                AchievementManager.AchievementTracker();
                Assert.False(medals.isAcheived);
                StoryValues.StoryMedalProgressArray[medals.numPlayers][40] = 2;
                AchievementManager.AchievementTracker();
                Assert.True(medals.isAcheived);
            }
            finally
            {
                AchievementManager.InitializeAchievements();
                StoryValues.InitializeMedalPinArrays();
            }
        }
    }
}
