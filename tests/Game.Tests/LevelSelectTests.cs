/*
 * Opens Story, Select Level with missions 1 to 3 marked cleared on Relaxed. It checks which levels
 * are listed for each difficulty, how Left and Right change the difficulty and its derived
 * settings, and what choosing a level does. Both tests start from fresh save data through
 * OpenLevelSelect and end back at the main menu.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Input;
using World_Destroyers;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Job 7: Story, Select Level, shown once mission 1 is cleared.
    /// </summary>
    [Collection("Game")]
    public class LevelSelectTests
    {
        readonly GameFixture game;

        public LevelSelectTests(GameFixture game)
        {
            this.game = game;
        }

        /// <summary>
        /// Main menu, Story, Select Level, with missions 1 to 3 cleared on Relaxed.
        /// </summary>
        LevelSelectMenuScreen OpenLevelSelect()
        {
            StorySteps.FreshSaveData();
            StorySteps.JoinAtMainMenu(game);
            for (int level = 1; level <= 3; level++)
            {
                // A 1 in row 0 marks each of levels 1 to 3 cleared; the Relaxed list below reads
                // these marks.
                StoryValues.StoryPinProgressEasyArray[0][level] = 1;
            }
            Options.CurrentDifficulty = Options.DifficultyModes.Relaxed;
            StorySteps.Choose(game, "Story");
            Assert.True(game.StepUntil(() => game.Top is StoryModeMenuScreen && game.Top.IsActive));
            StorySteps.Choose(game, "Select Level");
            Assert.True(game.StepUntil(() => game.Top is LevelSelectMenuScreen && game.Top.IsActive));
            return (LevelSelectMenuScreen)game.Top;
        }

        static IEnumerable<string> Listed(LevelSelectMenuScreen screen)
        {
            // Reads the screen's private menuEntries list by name, so the texts are checked as the
            // screen holds them, Back included.
            return StorySteps.Field<List<MenuEntry>>(screen, "menuEntries").Select(e => e.Text);
        }

        [Fact]
        public void ClearedLevelsAndTheNextAreListedPerDifficultyAndOpenTheirBriefingWithoutTheStoryFile()
        {
            // Set true first, so the later false shows that choosing from this list clears it.
            StoryValues.IsPlayingStoryFile = true;
            var screen = OpenLevelSelect();
            Assert.Equal(new[] { "Level 1", "Level 2", "Level 3", "Level 4", "Back" }, Listed(screen));

            // Nothing is cleared on Challenging yet.
            game.Press(screen, Keys.Right);
            game.Step(1);
            Assert.Equal(Options.DifficultyModes.Challenging, Options.CurrentDifficulty);
            Assert.Equal(new[] { "Level 1", "Back" }, Listed(screen));
            // Back to Relaxed, so Level 3 is listed again before it is chosen.
            game.Press(screen, Keys.Left);
            game.Step(1);

            StorySteps.Choose(game, "Level 3");
            Assert.True(game.StepUntil(() => game.Top is BriefingScreen && game.Top.IsActive));
            Assert.Equal(3, StorySteps.Level(game.Find<BriefingScreen>()));
            Assert.Equal(Options.DifficultyModes.Relaxed, Options.CurrentDifficulty);
            Assert.False(StoryValues.IsPlayingStoryFile);
            StorySteps.QuitToMainMenu(game);
        }

        [Fact]
        public void DifficultyWrapsAtBothEndsAndTheWrappedDifficultyIsApplied()
        {
            var screen = OpenLevelSelect();
            // Left from Relaxed wraps to Catastrophic, and the derived settings follow: a boost of
            // 2 and full damage taken.
            game.Press(screen, Keys.Left);
            game.Step(1);
            Assert.Equal(Options.DifficultyModes.Catastrophic, Options.CurrentDifficulty);
            Assert.Equal(2, Options.DifficultyBoost);
            Assert.Equal(1f, Options.DamageTakenModifier);

            // Right from the last mode wraps back to Relaxed, with no boost and 0.36 of the damage
            // taken.
            game.Press(screen, Keys.Right);
            game.Step(1);
            Assert.Equal(Options.DifficultyModes.Relaxed, Options.CurrentDifficulty);
            Assert.Equal(0, Options.DifficultyBoost);
            Assert.Equal(0.36f, Options.DamageTakenModifier);
            StorySteps.BackToMainMenu(game);
        }
    }
}
