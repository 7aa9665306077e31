using System;
using System.IO;
using System.Linq;
using GameStateManagement;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using World_Destroyers;
using Xunit;

namespace Game.Tests
{
    /// <summary> Steps the arcade tests share. </summary>
    static class ModeSteps
    {
        /// <summary> The main menu, with Player 1 joined on the keyboard. </summary>
        public static MainMenuScreen MainMenuWithPlayerOne(GameFixture game)
        {
            game.ReachMainMenu();
            if (!PlayerManager.PlayersCheckedIn[0])
            {
                game.Press(game.Find<BackgroundMenuScreen>(), Keys.X);
                game.Step(2);
            }
            Assert.Equal(0, Options.IsKeyboardMouseEnabled);
            return game.Find<MainMenuScreen>();
        }

        /// <summary> Moves the keyboard to the given slot in Options, back to the main menu. </summary>
        public static void GiveKeyboardTo(GameFixture game, string player)
        {
            game.Choose(game.Find<MainMenuScreen>(), "Options");
            var options = Reach<OptionsMenuScreen>(game);
            game.Select(options, "Keyboard/Mouse: " + player);
            game.Press(options, Keys.Escape);
            Reach<MainMenuScreen>(game);
        }

        /// <summary> Steps until a screen of type T is on top and active, and returns it. </summary>
        public static T Reach<T>(GameFixture game, int maxFrames = 300) where T : GameScreen
        {
            Assert.True(game.StepUntil(() => game.Top is T && game.Top.IsActive, maxFrames),
                        typeof(T).Name + " was not reached: " + string.Join(", ", game.Screens.GetScreens().Select(s => s.GetType().Name)));
            return (T)game.Top;
        }

        /// <summary> Gives the screen a fresh press of the keys, with the mouse at the point. </summary>
        public static void PressAt(GameScreen screen, Point mouse, params Keys[] keys)
        {
            var input = new InputState();
            input.CurrentKeyboardStates[0] = new KeyboardState(keys);
            input.CurrentMouseState = new MouseState(mouse.X, mouse.Y, 0, ButtonState.Released, ButtonState.Released,
                                                     ButtonState.Released, ButtonState.Released, ButtonState.Released);
            input.LastMouseState = input.CurrentMouseState;
            screen.HandleInput(new GameTime(), input);
        }

        /// <summary> Presses F until the keyboard player's ship has warped in. </summary>
        public static Player SpawnKeyboardPlayer(GameFixture game, GameScreen screen)
        {
            Player player = PlayerManager.PlayerList[Options.IsKeyboardMouseEnabled];
            Assert.True(game.StepUntil(() => !player.Dead && !player.IsPlayerWarping, 200,
                                       () => { if (player.Dead) game.Press(screen, Keys.F); }));
            return player;
        }

        /// <summary> A hit too big for any hull, from no player. </summary>
        public static void Destroy(Player player)
        {
            player.PlayerHit(10000, 0, -1, Vector2.Zero);
        }

        /// <summary> The text of a file in the game's data folder. </summary>
        public static string DataFile(string name)
        {
            return File.ReadAllText(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "WorldDestroyers\\Data", name));
        }
    }
}
