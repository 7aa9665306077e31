/*
 * Drives the shared game from the main menu through Information to the achievement pages. It turns
 * pages with the arrow keys and reads the private currentPage field to check that paging wraps
 * between page 0 and page 14.
 */
using GameStateManagement;
using Microsoft.Xna.Framework.Input;
using World_Destroyers;
using Xunit;

namespace Game.Tests
{
    /// <summary> Job 19: the 15 achievement pages. </summary>
    [Collection("Game")]
    public class AchievementsTests
    {
        readonly GameFixture game;

        public AchievementsTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void LeftAndRightTurnTheFifteenPagesRoundAndEscapeLeaves()
        {
            game.ReachMainMenu();
            game.JoinPlayer1();
            var menu = game.Find<MainMenuScreen>();
            var info = game.Choose<InfoMenuScreen>(menu, "Information");
            var achievements = game.Choose<AchievementMenuScreen>(info, "Achievements");
            Assert.Equal(0, GameFixture.Field<int>(achievements, "currentPage"));

            // Left from page 0 wraps to the last page, 14. Two Rights then go from 14 to 0 to 1,
            // so both wrap directions are checked.
            game.Press(achievements, Keys.Left);
            Assert.Equal(14, GameFixture.Field<int>(achievements, "currentPage"));
            game.Press(achievements, Keys.Right);
            game.Press(achievements, Keys.Right);
            Assert.Equal(1, GameFixture.Field<int>(achievements, "currentPage"));

            game.Back(info);
            game.Back(menu);
        }
    }
}
