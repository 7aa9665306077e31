/*
 * Opens the credits from Information, waits for the roll to start, and checks that it scrolls
 * upward. The first Enter jumps straight to the GameOver state, and a second Enter returns to the
 * main menu with its background and with player 1 still signed in.
 */
using GameStateManagement;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using World_Destroyers;
using Xunit;

namespace Game.Tests
{
    /// <summary> Job 22: the credits roll, skipped and left with Enter. </summary>
    [Collection("Game")]
    public class CreditsTests
    {
        readonly GameFixture game;

        public CreditsTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void EnterSkipsTheRollAndEnterAgainReturnsToTheMainMenu()
        {
            game.ReachMainMenu();
            game.JoinPlayer1();
            var menu = game.Find<MainMenuScreen>();
            var info = game.Choose<InfoMenuScreen>(menu, "Information");
            var credits = game.Choose<CreditsScreen>(info, "Credits");
            // The credits screen does not start in Playing, so the position is sampled only once
            // that state is reached.
            Assert.True(game.StepUntil(() => credits.CurrentGameState == CreditsScreen.GameStates.Playing));
            // creditsPosition is a non-public field read by reflection; GameFixture.Field searches
            // base types until it finds the name.
            float top = GameFixture.Field<Vector2>(credits, "creditsPosition").Y;
            game.Step(5);
            // After 5 frames the Y value must have dropped, meaning the text moved up the screen.
            Assert.True(GameFixture.Field<Vector2>(credits, "creditsPosition").Y < top, "the credits do not scroll");

            game.Press(credits, Keys.Enter);
            // Press calls HandleInput directly, so the state change is visible at once without
            // stepping a frame.
            Assert.Equal(CreditsScreen.GameStates.GameOver, credits.CurrentGameState);
            game.Press(credits, Keys.Enter);

            Assert.True(game.StepUntil(() => game.Top is MainMenuScreen && game.Top.IsActive && game.Find<BackgroundMenuScreen>() != null));
            Assert.Null(game.Find<CreditsScreen>());
            // Leaving the credits keeps player 1 signed in.
            Assert.True(PlayerManager.PlayersCheckedIn[0]);
        }
    }
}
