/*
 * Marks missions 1 to 12 as cleared in the first Relaxed pin table and opens Story, then Select
 * Level. It checks that the list has 14 entries and shows indices 0 to 7. After ten Downs the
 * visible window has slid to indices 3 to 10, keeping Level 11 on screen. The pin array and the
 * difficulty are saved beforehand and restored in finally.
 */
using GameStateManagement;
using Microsoft.Xna.Framework.Input;
using World_Destroyers;
using Xunit;

namespace Game.Tests
{
    /// <summary> The Story menu and a list longer than the screen (Select Level). </summary>
    [Collection("Game")]
    public class StoryMenuTests
    {
        readonly GameFixture game;

        public StoryMenuTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void SelectLevelListLongerThanTheScreenScrollsWithTheSelection()
        {
            game.ReachMainMenu();
            game.JoinPlayer1();
            var menu = game.Find<MainMenuScreen>();
            // Missions 1 to 12 cleared on Relaxed: Select Level lists Level 1 to 13 and Back.
            int[] pins = (int[])StoryValues.StoryPinProgressEasyArray[0].Clone();
            var difficulty = Options.CurrentDifficulty;
            for (int level = 1; level <= 12; level++)
            {
                StoryValues.StoryPinProgressEasyArray[0][level] = 1;
            }
            Options.CurrentDifficulty = Options.DifficultyModes.Relaxed;
            try
            {
                var story = game.Choose<StoryModeMenuScreen>(menu, "Story");
                var levels = game.Choose<LevelSelectMenuScreen>(story, "Select Level");
                // Level 1 to Level 13 plus Back make 14 entries.
                Assert.Equal(14, GameFixture.Entries(levels).Count);
                Assert.Equal(0, GameFixture.Field<int>(levels, "firstMenuOptionToDisplay"));
                Assert.Equal(7, GameFixture.Field<int>(levels, "lastMenuOptionToDisplay"));

                for (int i = 0; i < 10; i++)
                {
                    game.Press(levels, Keys.Down);
                }
                game.Step(1);
                Assert.Equal("Level 11", GameFixture.SelectedText(levels));
                // The window holds eight entries. With the selection at index 10 as the last
                // visible entry, the first is 10 - 7 = 3.
                Assert.Equal(3, GameFixture.Field<int>(levels, "firstMenuOptionToDisplay"));
                Assert.Equal(10, GameFixture.Field<int>(levels, "lastMenuOptionToDisplay"));

                game.Back(story);
                game.Back(menu);
            }
            finally
            {
                // The clone replaces the mutated array, restoring the pins other tests expect.
                StoryValues.StoryPinProgressEasyArray[0] = pins;
                Options.CurrentDifficulty = difficulty;
            }
        }
    }
}
