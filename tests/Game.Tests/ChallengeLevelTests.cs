/*
 * Drives the shared game through Story, Challenge Levels and checks three things. Challenge 1
 * opens the level 60 briefing. Clearing it writes its pin and goes back to the challenge list.
 * Challenge 2 shows a locked message until the achievement at ChallengeUnlockArray[2] is marked
 * earned. Every test here runs in the "Game" collection on one game instance with static state, so
 * each test starts from StorySteps.FreshSaveData and returns to the main menu before it ends. The
 * helper OpenChallengeLevels needs the main menu active with a player joined, which
 * StorySteps.JoinAtMainMenu is called for first.
 */
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework.Input;
using World_Destroyers;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Job 8: Story, Challenge Levels, Challenge 1 to 6 (levels 60 to 65).
    /// </summary>
    [Collection("Game")]
    public class ChallengeLevelTests
    {
        /// <summary>
        /// The one GameFixture of the "Game" collection, shared by every test class in it, so
        /// screens and static values left here are seen by the next test.
        /// </summary>
        readonly GameFixture game;

        public ChallengeLevelTests(GameFixture game)
        {
            this.game = game;
        }

        /// <summary>
        /// Main menu, Story, Challenge Levels, with mission 1 cleared so the entry is listed.
        /// </summary>
        void OpenChallengeLevels()
        {
            // Written straight into the static pin table before the menu opens, so the value stays
            // set for later tests in the collection as well.
            StoryValues.StoryPinProgressEasyArray[0][1] = 1;
            StorySteps.Choose(game, "Story");
            // StepUntil gives up after 900 frames and returns false, so a screen that never opens
            // fails this assert instead of hanging the run.
            Assert.True(game.StepUntil(() => game.Top is StoryModeMenuScreen && game.Top.IsActive));
            StorySteps.Choose(game, "Challenge Levels");
            Assert.True(game.StepUntil(() => game.Top is LevelSelectMenuScreen && game.Top.IsActive));
        }

        [Fact]
        public void ClearedChallengeRecordsItsPinAndReturnsToTheChallengeList()
        {
            string data = StorySteps.FreshSaveData();
            StorySteps.JoinAtMainMenu(game);
            // Relaxed is set here because the pin checked below is read from the Relaxed pin file.
            Options.CurrentDifficulty = Options.DifficultyModes.Relaxed;
            OpenChallengeLevels();
            StorySteps.Choose(game, "Challenge 1");
            Assert.True(game.StepUntil(() => game.Top is BriefingScreen && game.Top.IsActive));
            // Challenge 1 is expected to brief level 60, the first of the challenge level numbers.
            Assert.Equal(60, StorySteps.Level(game.Find<BriefingScreen>()));

            var mission = StorySteps.SkipBriefing(game);
            StorySteps.DestroyAllEnemies();
            // Waits until the mission's CanAdvance flag turns true; the pin file is read only
            // after this, so the record must already be on disk by then.
            Assert.True(game.StepUntil(() => StorySteps.Field<bool>(mission, "CanAdvance")));
            Assert.Equal("1", File.ReadAllLines(Path.Combine(data, "PinFileRelaxed1.txt"))[60]);

            game.Press(mission, Keys.Enter);
            Assert.True(game.StepUntil(() => game.Top is LevelSelectMenuScreen && game.Top.IsActive));
            // currentMode is static, so this shows that the list was reopened in Challenge mode
            // rather than in another level list.
            Assert.Equal(LevelSelectMenuScreen.Modes.Challenge, LevelSelectMenuScreen.currentMode);
            StorySteps.BackToMainMenu(game);
        }

        [Fact]
        public void ChallengeStaysLockedUntilTheAchievementItNamesIsEarned()
        {
            StorySteps.FreshSaveData();
            StorySteps.JoinAtMainMenu(game);
            // Index 2 of ChallengeUnlockArray is the entry read for "Challenge 2"; the achievement
            // it points to gates that menu entry.
            Achievement unlock = AchievementManager.AchievementList[UnlockValues.ChallengeUnlockArray[2]];
            // Cleared first because achievements are static and another test may have left this
            // one earned.
            unlock.isAcheived = false;
            OpenChallengeLevels();
            StorySteps.Choose(game, "Challenge 2");
            // A locked challenge puts a message box on top of the list instead of opening a
            // briefing.
            Assert.StartsWith("This challenge is currently locked.", StorySteps.Message(game.Top));
            // Enter dismisses the message box, and the list below must become active again.
            game.Press(game.Top, Keys.Enter);
            Assert.True(game.StepUntil(() => game.Top is LevelSelectMenuScreen && game.Top.IsActive));
            StorySteps.BackToMainMenu(game);

            unlock.isAcheived = true;
            // The finally block resets the flag even when an assert fails, so the earned
            // achievement does not unlock Challenge 2 for later tests.
            try
            {
                OpenChallengeLevels();
                StorySteps.Choose(game, "Challenge 2");
                Assert.True(game.StepUntil(() => game.Top is BriefingScreen && game.Top.IsActive));
                // With the achievement earned, the same entry now briefs level 61.
                Assert.Equal(61, StorySteps.Level(game.Find<BriefingScreen>()));
                StorySteps.QuitToMainMenu(game);
            }
            finally
            {
                unlock.isAcheived = false;
            }
        }
    }
}
