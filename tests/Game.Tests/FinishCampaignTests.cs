using System.IO;
using System.Linq;
using Microsoft.Xna.Framework.Input;
using World_Destroyers;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Job 6: mission 40 cleared, the ending, the death record and the credits.
    /// </summary>
    [Collection("Game")]
    public class FinishCampaignTests
    {
        readonly GameFixture game;

        public FinishCampaignTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void LastMissionLeadsThroughTheEndingAndCreditsAndRecordsTheDeaths()
        {
            string data = StorySteps.FreshSaveData();
            StorySteps.JoinAtMainMenu(game);
            StorySteps.SaveSlot(4, 1, Options.DifficultyModes.Relaxed, 40, 12, 0);
            StorySteps.ContinueSlot(game, 4);
            var mission = StorySteps.SkipBriefing(game);
            StorySteps.DestroyAllEnemies();
            Assert.True(game.StepUntil(() => StorySteps.Field<bool>(mission, "CanAdvance")));
            Assert.Equal(new[] { "1", "Relaxed", "41", "12" }, File.ReadAllLines(Path.Combine(data, "StorySaveFile4.txt")).Take(4));

            game.Press(mission, Keys.Enter);
            Assert.True(game.StepUntil(() => game.Top is EndStoryScreen && game.Top.IsActive));
            // 12 ships lost beats the default Relaxed record table (60 to 100) for one player.
            Assert.Equal(new[] { "12", "60", "70", "80", "90" }, File.ReadAllLines(Path.Combine(data, "DeathScoreFile1.txt")).Where((line, i) => i % 2 == 0).Take(5));

            // Enter pages the ending, then opens the credits; Enter twice leaves them.
            Assert.True(game.StepUntil(() =>
            {
                if (game.Top.IsActive && !(game.Top is MainMenuScreen))
                {
                    game.Press(game.Top, Keys.Enter);
                }
                return game.Top is CreditsScreen;
            }, 900, () => game.Step(10)));
            Assert.True(game.StepUntil(() =>
            {
                if (game.Top.IsActive && !(game.Top is MainMenuScreen))
                {
                    game.Press(game.Top, Keys.Enter);
                }
                return game.Top is MainMenuScreen && game.Top.IsActive;
            }, 900, () => game.Step(10)));
        }
    }

    /// <summary>
    /// The death record the ending writes, without the game.
    /// </summary>
    public class DeathRecordTests
    {
        [Fact]
        public void DeathTotalIsRecordedForEveryDifficultyUpToTheCurrentOneWhenItRanks()
        {
            string data = StorySteps.FreshSaveData();
            Options.NumberOfPlayers = 1;
            Options.CurrentDifficulty = Options.DifficultyModes.Challenging;

            Assert.True(HighScoreManager.FindIfDeathScoreSet(65));
            Assert.Equal(new[] { "60", "65", "70", "80", "90" }, File.ReadAllLines(Path.Combine(data, "DeathScoreFile1.txt")).Where((line, i) => i % 2 == 0).Take(5));
            Assert.Contains("65", File.ReadAllLines(Path.Combine(data, "DeathScoreFileChallenging1.txt")));
            Assert.DoesNotContain("65", File.ReadAllLines(Path.Combine(data, "DeathScoreFileGenuine1.txt")));

            // More deaths than the worst entry of every table do not rank.
            Assert.False(HighScoreManager.FindIfDeathScoreSet(1000));
        }
    }
}
