using System.IO;
using GameStateManagement;
using Microsoft.Xna.Framework.Input;
using World_Destroyers;
using Xunit;

namespace Game.Tests
{
    /// <summary> Job 23: Exit on the main menu, confirmed, saves the options and asks the game to exit. </summary>
    [Collection("Game")]
    public class QuitTests
    {
        readonly GameFixture game;

        public QuitTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void ConfirmedExitWritesTheOptionsFile()
        {
            game.ReachMainMenu();
            game.JoinPlayer1();
            var menu = game.Find<MainMenuScreen>();
            string file = Path.Combine(TestData.UseFreshDataFolder(), "WorldDestroyers\\Data", "OptionsFile.txt");
            Options.soundVolumeLevel = 11;

            var box = game.Choose<MessageBoxScreen>(menu, "Exit");
            Assert.False(File.Exists(file));
            game.Press(box, Keys.Enter);

            Assert.Equal(new[] { "11", Options.musicVolumeLevel.ToString(), ((int)Options.particleSetting).ToString(), ((int)Options.debrisSetting).ToString() },
                         File.ReadAllLines(file));
            // Game.Exit only ends MonoGame's own run loop, which the tests do not use, so the
            // game is still there to step.
            Assert.True(game.StepUntil(() => game.Top == menu && menu.IsActive));
            Options.soundVolumeLevel = 8;
        }
    }
}
