using GameStateManagement;
using Microsoft.Xna.Framework.Input;
using World_Destroyers;
using Xunit;

namespace Game.Tests
{
    /// <summary> The Horde, Retro, Race and Mine Sweep menus: each value cycles with Left/Right. </summary>
    [Collection("Game")]
    public class ArcadeMenuTests
    {
        readonly GameFixture game;

        public ArcadeMenuTests(GameFixture game)
        {
            this.game = game;
        }

        /// <summary> Opens the menu from Arcade, presses the key on the value entry, checks its text and goes back. </summary>
        void Cycle<T>(ArcadeMenuScreen arcade, string menuEntry, string valueEntry, Keys key, string shown) where T : MenuScreen
        {
            var screen = game.Choose<T>(arcade, menuEntry);
            game.MoveTo(screen, valueEntry);
            game.Press(screen, key);
            Assert.Equal(shown, GameFixture.SelectedText(screen));
            game.Back(arcade);
        }

        [Fact]
        public void HordeRetroRaceAndMineSweepValuesCycleAndWrap()
        {
            game.ReachMainMenu();
            game.JoinPlayer1();
            var menu = game.Find<MainMenuScreen>();
            Options.CurrentEndlessMode = Options.EndlessModes.Horde;
            var arcade = game.Choose<ArcadeMenuScreen>(menu, "Arcade");

            Cycle<HordeMenuScreen>(arcade, "Horde", "Game Type", Keys.Left, "Game Type: Survival");
            Cycle<RetroMenuScreen>(arcade, "Retro", "Starting Wave", Keys.Left, "Starting Wave: 5");
            Cycle<RaceMenuScreen>(arcade, "Race", "Course", Keys.Left, "Course: Figure 8 Revenge");
            Cycle<MineSweepMenuScreen>(arcade, "Mine Sweep", "Style", Keys.Right, "Style: Grid");

            game.Back(menu);
            Options.CurrentEndlessMode = Options.EndlessModes.Horde;
        }
    }
}
