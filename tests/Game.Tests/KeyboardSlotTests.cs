/*
 * Steps the Options menu's Keyboard/Mouse entry through its values and checks both the shown text
 * and Options.IsKeyboardMouseEnabled, where -1 is Disabled and 0 to 3 are Player1 to Player4.
 */
using GameStateManagement;
using Microsoft.Xna.Framework.Input;
using World_Destroyers;
using Xunit;

namespace Game.Tests
{
    /// <summary> Job 17: the Options entry that gives the keyboard to a player slot. </summary>
    [Collection("Game")]
    public class KeyboardSlotTests
    {
        readonly GameFixture game;

        public KeyboardSlotTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void KeyboardEntryCyclesDisabledAndFourPlayersAndWraps()
        {
            game.ReachMainMenu();
            game.JoinPlayer1();
            var menu = game.Find<MainMenuScreen>();
            var options = game.Choose<OptionsMenuScreen>(menu, "Options");
            game.MoveTo(options, "Keyboard/Mouse");
            Assert.Equal("Keyboard/Mouse: Player1", GameFixture.SelectedText(options));

            game.Press(options, Keys.Left);
            Assert.Equal("Keyboard/Mouse: Disabled", GameFixture.SelectedText(options));
            // Left from Disabled wraps to the last slot: Player1 (0), then Disabled (-1), then
            // Player4 (3).
            game.Press(options, Keys.Left);
            Assert.Equal("Keyboard/Mouse: Player4", GameFixture.SelectedText(options));
            Assert.Equal(3, Options.IsKeyboardMouseEnabled);
            game.Press(options, Keys.Right);
            Assert.Equal(-1, Options.IsKeyboardMouseEnabled);
            // Enter steps forward like Right: from Disabled (-1) it goes to Player1 (0).
            game.Press(options, Keys.Enter);
            Assert.Equal("Keyboard/Mouse: Player1", GameFixture.SelectedText(options));
            Assert.Equal(0, Options.IsKeyboardMouseEnabled);
            // Backing out leaves the keyboard on Player 1 for later tests.
            game.Back(menu);
        }
    }
}
