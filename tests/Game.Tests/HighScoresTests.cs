/*
 * Opens High Scores from Information and reads its two private display fields as arrow keys are
 * pressed. Left and Right change the table type shown: from Horde, Right gives Survival, and Left
 * twice goes back through Horde and wraps to Race. Up and Down change the player count: from 1, Up
 * gives 2, and Down twice goes back through 1 and wraps to 4. Escape twice then returns through
 * Information to the main menu.
 */
using GameStateManagement;
using Microsoft.Xna.Framework.Input;
using World_Destroyers;
using Xunit;

namespace Game.Tests
{
    /// <summary> Job 18: the high score tables, paged with Left/Right and Up/Down. </summary>
    [Collection("Game")]
    public class HighScoresTests
    {
        /// <summary>
        /// The one GameFixture of the "Game" collection.
        /// </summary>
        readonly GameFixture game;

        public HighScoresTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void ArrowsChangeTableAndPlayerCountWrappingAndEscapeLeaves()
        {
            game.ReachMainMenu();
            game.JoinPlayer1();
            var menu = game.Find<MainMenuScreen>();
            var info = game.Choose<InfoMenuScreen>(menu, "Information");
            var scores = game.Choose<HighScoreMenuScreen>(info, "High Scores");
            // The field is read as object and compared through ToString, so the test does not need
            // the field's own enum type.
            Assert.Equal("Horde", GameFixture.Field<object>(scores, "CurrentTypeDisplayed").ToString());
            Assert.Equal(1, GameFixture.Field<int>(scores, "NumberOfPlayers"));

            game.Press(scores, Keys.Right);
            Assert.Equal("Survival", GameFixture.Field<object>(scores, "CurrentTypeDisplayed").ToString());
            game.Press(scores, Keys.Left);
            game.Press(scores, Keys.Left);
            // The second Left goes past Horde and wraps to Race.
            Assert.Equal("Race", GameFixture.Field<object>(scores, "CurrentTypeDisplayed").ToString());

            game.Press(scores, Keys.Up);
            Assert.Equal(2, GameFixture.Field<int>(scores, "NumberOfPlayers"));
            game.Press(scores, Keys.Down);
            game.Press(scores, Keys.Down);
            // The second Down goes past 1 and wraps to 4.
            Assert.Equal(4, GameFixture.Field<int>(scores, "NumberOfPlayers"));

            game.Back(info);
            game.Back(menu);
        }
    }
}
