using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GameStateManagement;
using Microsoft.Xna.Framework.Input;
using World_Destroyers;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The real game, created once for the test run (under xvfb-run) and stepped frame by frame.
    /// Tests drive its screens through their own HandleInput.
    /// </summary>
    public sealed class GameFixture : IDisposable
    {
        public GameStateManagementGame Game { get; }
        public ScreenManager Screens { get; }

        public GameFixture()
        {
            TestData.UseFreshDataFolder();
            // The game reads Content/ and makes CustomLevels/ under the working directory.
            Directory.SetCurrentDirectory(AppContext.BaseDirectory);
            Game = new GameStateManagementGame();
            Screens = Game.Components.OfType<ScreenManager>().Single();
            Frame();
        }

        // MonoGame's own loop runs the work that other threads (the splash screen's preload)
        // queue for the UI thread after each frame; RunOneFrame alone does not.
        static readonly MethodInfo RunQueuedUiWork = typeof(Microsoft.Xna.Framework.Game).Assembly
            .GetType("Microsoft.Xna.Framework.Threading").GetMethod("Run", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);

        void Frame()
        {
            Game.RunOneFrame();
            RunQueuedUiWork.Invoke(null, null);
        }

        public void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        /// <summary> Steps until the condition holds; false if it never does within maxFrames. </summary>
        public bool StepUntil(Func<bool> condition, int maxFrames = 900, Action eachFrame = null)
        {
            for (int i = 0; i < maxFrames; i++)
            {
                if (condition())
                {
                    return true;
                }
                eachFrame?.Invoke();
                Frame();
            }
            return condition();
        }

        public T Find<T>() where T : GameScreen
        {
            return Screens.GetScreens().OfType<T>().LastOrDefault();
        }

        public GameScreen Top => Screens.GetScreens().LastOrDefault();

        /// <summary> Gives the screen a fresh press of the keys, on every keyboard slot. </summary>
        public void Press(GameScreen screen, params Keys[] keys)
        {
            var input = new InputState();
            for (int i = 0; i < input.CurrentKeyboardStates.Length; i++)
            {
                input.CurrentKeyboardStates[i] = new KeyboardState(keys);
            }
            screen.HandleInput(new Microsoft.Xna.Framework.GameTime(), input);
        }

        /// <summary>
        /// Presses Down on the menu until the entry named by entryText is selected. For a value
        /// entry ("Game Type: Survival") it then presses Right until the entry reads entryText.
        /// </summary>
        public void Select(GameScreen menu, string entryText)
        {
            var menuScreen = (MenuScreen)menu;
            MoveTo(menuScreen, entryText.Split(':')[0]);
            for (int i = 0; i < 12 && entryText.Contains(':') && SelectedText(menuScreen) != entryText; i++)
            {
                Press(menu, Keys.Right);
            }
            Assert.StartsWith(entryText, SelectedText(menuScreen));
        }

        /// <summary> Selects the entry as Select does, then presses Enter on it. </summary>
        public void Choose(GameScreen menu, string entryText)
        {
            Select(menu, entryText);
            Press(menu, Keys.Enter);
        }

        /// <summary> Goes from wherever the game is to the title and main menu, skipping the splash slides. </summary>
        public void ReachMainMenu()
        {
            int frame = 0;
            bool reached = StepUntil(() => Find<MainMenuScreen>() != null && Find<BackgroundMenuScreen>() != null
                                             && Top is MainMenuScreen && Top.IsActive,
                                     3000,
                                     () => { if (Top is SplashMenuScreen splash && ++frame % 30 == 0) Press(splash, Keys.Enter); });
            Assert.True(reached, "the main menu was not reached: " + string.Join(", ", Screens.GetScreens().Select(s => s.GetType().Name + "/" + s.State)));
        }

        /// <summary> Joins Player 1 with X on the title, as a user does, if nobody holds slot 1. </summary>
        public void JoinPlayer1()
        {
            if (!PlayerManager.PlayersCheckedIn[0])
            {
                Press(Find<BackgroundMenuScreen>(), Keys.X);
                Step(2);
            }
            Assert.True(PlayerManager.PlayersCheckedIn[0]);
        }

        /// <summary> The entries a menu shows (its protected MenuEntries list). </summary>
        internal static IList<MenuEntry> Entries(MenuScreen menu)
        {
            return (IList<MenuEntry>)typeof(MenuScreen).GetProperty("MenuEntries", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(menu);
        }

        /// <summary> A non-public field of a screen: state that the screen only draws. </summary>
        internal static T Field<T>(object screen, string name)
        {
            Type type = screen.GetType();
            FieldInfo field = null;
            while (field == null && type != null)
            {
                field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                type = type.BaseType;
            }
            return (T)field.GetValue(screen);
        }

        /// <summary> The text of the menu's selected entry. </summary>
        internal static string SelectedText(MenuScreen menu)
        {
            return Entries(menu)[Field<int>(menu, "selectedEntry")].Text;
        }

        /// <summary> Presses Down on the menu until the entry whose text starts with entryText is selected. </summary>
        internal void MoveTo(MenuScreen menu, string entryText)
        {
            for (int i = 0; i <= Entries(menu).Count && !SelectedText(menu).StartsWith(entryText); i++)
            {
                Press(menu, Keys.Down);
            }
            Assert.StartsWith(entryText, SelectedText(menu));
        }

        /// <summary>
        /// Moves to the entry whose text starts with entryText, presses Enter, and waits for a
        /// screen of type T to be on top and active.
        /// </summary>
        internal T Choose<T>(MenuScreen menu, string entryText) where T : GameScreen
        {
            MoveTo(menu, entryText);
            Press(menu, Keys.Enter);
            Assert.True(StepUntil(() => Top is T && Top.IsActive), typeof(T).Name + " did not open: " + string.Join(", ", Screens.GetScreens().Select(s => s.GetType().Name + "/" + s.State)));
            return (T)Top;
        }

        /// <summary> Presses Escape on the top screen and waits until the given screen is on top and active. </summary>
        public void Back(GameScreen to)
        {
            Press(Top, Keys.Escape);
            Assert.True(StepUntil(() => Top == to && to.IsActive), "did not go back to " + to.GetType().Name);
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }

    [CollectionDefinition("Game")]
    public class GameCollection : ICollectionFixture<GameFixture>
    {
    }
}
