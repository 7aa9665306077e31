/*
 * Checks that a story save slot round-trips: the test sets the static story values, saves them to
 * slot 3, overwrites them, loads slot 3 and compares. It then loads every slot to check the slot
 * table. TestData gives each run its own empty data folder.
 */
using System;
using System.IO;
using Xunit;
using World_Destroyers;

// The game keeps its state in static classes, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary> Points the game's data folder at a fresh temporary folder. </summary>
    public static class TestData
    {
        public static string UseFreshDataFolder()
        {
            // The "N" format gives 32 hex digits without hyphens, so each call yields a distinct
            // folder name.
            string folder = Path.Combine(Path.GetTempPath(), "wd-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", folder);
            FileIO.Initialize();
            return folder;
        }
    }

    public class StorySaveFileTests
    {
        [Fact]
        public void SavedSlotIsReadBack()
        {
            TestData.UseFreshDataFolder();
            StoryValues.CurrentStoryNumPlayers = 2;
            StoryValues.CurrentStoryDifficulty = Options.DifficultyModes.Destructive;
            StoryValues.CurrentStoryLevel = 17;
            StoryValues.CurrentStoryDeaths = 9;
            StoryValues.CurrentStoryPlayTime = 123456;
            FileIO.SaveStorySaveFile(3);

            // Each value is changed to something different from what was saved, so the asserts
            // below pass only if loading restores them.
            StoryValues.CurrentStoryNumPlayers = 0;
            StoryValues.CurrentStoryDifficulty = Options.DifficultyModes.Relaxed;
            StoryValues.CurrentStoryLevel = 1;
            StoryValues.CurrentStoryDeaths = 0;
            StoryValues.CurrentStoryPlayTime = 0;
            FileIO.LoadStorySaveFile(3);

            Assert.Equal(2, StoryValues.CurrentStoryNumPlayers);
            Assert.Equal(Options.DifficultyModes.Destructive, StoryValues.CurrentStoryDifficulty);
            Assert.Equal(17, StoryValues.CurrentStoryLevel);
            Assert.Equal(9, StoryValues.CurrentStoryDeaths);
            Assert.Equal(123456, StoryValues.CurrentStoryPlayTime);

            // Slot 0 was never written in this fresh folder, so its player count is expected to be
            // zero.
            FileIO.LoadAllStorySaveFiles();
            Assert.Equal(17, StoryValues.StoryFiles[3].CurrentLevel);
            Assert.Equal(0, StoryValues.StoryFiles[0].NumberOfPlayers);
        }
    }
}
