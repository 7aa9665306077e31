using GameStateManagement;
using Microsoft.Xna.Framework.Input;
using World_Destroyers;
using Xunit;

namespace Game.Tests
{
    /// <summary> Job 2: joining and leaving with X and Y on the title, here for a second slot. </summary>
    [Collection("Game")]
    public class JoinLeaveTests
    {
        readonly GameFixture game;

        public JoinLeaveTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void KeyboardMovedToPlayer2JoinsAndLeavesTheSecondSlot()
        {
            game.ReachMainMenu();
            game.JoinPlayer1();
            var menu = game.Find<MainMenuScreen>();
            var title = game.Find<BackgroundMenuScreen>();

            // Options, Keyboard/Mouse, Right: the keyboard now drives Player 2.
            var options = game.Choose<OptionsMenuScreen>(menu, "Options");
            game.MoveTo(options, "Keyboard/Mouse");
            game.Press(options, Keys.Right);
            Assert.Equal(1, Options.IsKeyboardMouseEnabled);

            // X on the title joins Player 2 beside Player 1.
            game.Press(title, Keys.X);
            game.Step(2);
            Assert.True(PlayerManager.PlayersCheckedIn[1]);
            Assert.Equal(2, Options.NumberOfPlayers);

            // Y leaves Player 2 and frees the keyboard; Player 1 stays.
            game.Press(title, Keys.Y);
            game.Step(2);
            Assert.False(PlayerManager.PlayersCheckedIn[1]);
            Assert.True(PlayerManager.PlayersCheckedIn[0]);
            Assert.Equal(1, Options.NumberOfPlayers);
            Assert.Equal(-1, Options.IsKeyboardMouseEnabled);

            // Right gives the keyboard back to Player 1.
            game.Press(options, Keys.Right);
            Assert.Equal(0, Options.IsKeyboardMouseEnabled);
            game.Back(menu);
        }
    }
}
