/*
 * Walks from the splash screen to the title and main menu, then checks out every joined player
 * with Y so the main menu ignores Enter. It then checks that X joins player 1, that Down and Enter
 * open Arcade, that Escape returns, and that Escape on the main menu raises a confirmation box
 * which Escape dismisses.
 */
using GameStateManagement;
using Microsoft.Xna.Framework.Input;
using World_Destroyers;
using Xunit;

namespace Game.Tests
{
    [Collection("Game")]
    public class StartupTests
    {
        readonly GameFixture game;

        public StartupTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void SplashLeadsToTitleWhereXJoinsAndTheMainMenuAnswers()
        {
            game.ReachMainMenu();
            var title = game.Find<BackgroundMenuScreen>();
            var menu = game.Find<MainMenuScreen>();

            // With nobody joined the main menu does not answer.
            for (int i = 0; i < 4; i++)
            {
                // Earlier tests in the shared fixture can leave players joined. Each Y on the
                // title checks one of them out.
                if (PlayerManager.PlayersCheckedIn[i])
                {
                    game.Press(title, Keys.Y);
                    game.Step(2);
                }
            }
            game.Step(2);
            Assert.Equal(0, Options.NumberOfPlayers);
            game.Press(menu, Keys.Enter);
            game.Step(2);
            // With no player joined, Enter leaves the main menu on top.
            Assert.Same(menu, game.Top);

            // X joins Player 1 and gives them the keyboard.
            game.Press(title, Keys.X);
            game.Step(2);
            Assert.True(PlayerManager.PlayersCheckedIn[0]);
            Assert.Equal(1, Options.NumberOfPlayers);
            Assert.Equal(0, Options.IsKeyboardMouseEnabled);

            // Down then Enter opens the second entry, Arcade; Escape goes back.
            game.Press(menu, Keys.Down);
            game.Press(menu, Keys.Enter);
            Assert.True(game.StepUntil(() => game.Top is ArcadeMenuScreen && game.Top.IsActive));
            game.Press(game.Top, Keys.Escape);
            Assert.True(game.StepUntil(() => game.Top == menu && menu.IsActive));

            // Escape on the main menu asks before exiting.
            game.Press(menu, Keys.Escape);
            game.Step(1);
            Assert.IsType<MessageBoxScreen>(game.Top);
            game.Press(game.Top, Keys.Escape);
            Assert.True(game.StepUntil(() => game.Top == menu));
        }
    }
}
