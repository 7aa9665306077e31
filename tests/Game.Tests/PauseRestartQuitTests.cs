/*
 * Pauses running games and checks what Restart, Quit Game and an unplugged pad do. MenuKeys picks
 * menu entries by their text, reading MenuScreen's non-public selection and entry list through
 * reflection, and joins Player 1 at the main menu. The story test saves 5 deaths, launches the
 * mission and follows the death count in the file. The Horde test checks that pausing on a lost
 * pad also pauses the music.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using GameStateManagement;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using World_Destroyers;
using Xunit;

namespace Game.Tests
{
    /// <summary> Picks menu entries by their text with Down and Enter, wherever the selection starts. </summary>
    static class MenuKeys
    {
        /// <summary>
        /// Reflection handles are looked up once; each call reads the values from the menu it is
        /// given.
        /// </summary>
        static readonly FieldInfo SelectedEntry = typeof(MenuScreen).GetField("selectedEntry", BindingFlags.Instance | BindingFlags.NonPublic);
        static readonly PropertyInfo Entries = typeof(MenuScreen).GetProperty("MenuEntries", BindingFlags.Instance | BindingFlags.NonPublic);

        public static IList<MenuEntry> EntriesOf(GameScreen menu)
        {
            return (IList<MenuEntry>)Entries.GetValue(menu);
        }

        public static void Choose(this GameFixture game, GameScreen menu, string text)
        {
            IList<MenuEntry> entries = EntriesOf(menu);
            // At most entries.Count presses of Down are made, so an entry that never comes up
            // stops the loop and fails the assert below.
            for (int i = 0; i < entries.Count && !entries[(int)SelectedEntry.GetValue(menu)].Text.StartsWith(text); i++)
            {
                game.Press(menu, Keys.Down);
            }
            Assert.StartsWith(text, entries[(int)SelectedEntry.GetValue(menu)].Text);
            game.Press(menu, Keys.Enter);
        }

        /// <summary>
        /// X is pressed only when slot 0 is not checked in, so repeated calls do not press it
        /// again.
        /// </summary>
        public static void JoinPlayerOne(this GameFixture game)
        {
            game.ReachMainMenu();
            if (!PlayerManager.PlayersCheckedIn[0])
            {
                game.Press(game.Find<BackgroundMenuScreen>(), Keys.X);
                game.Step(2);
            }
        }
    }

    /// <summary> Job 15: pause, restart or quit a running game. </summary>
    [Collection("Game")]
    public class PauseRestartQuitTests
    {
        readonly GameFixture game;

        public PauseRestartQuitTests(GameFixture game)
        {
            this.game = game;
        }

        int SavedDeaths(string folder)
        {
            // Reads line index 3 of StorySaveFile4.txt under the given root, where the death count
            // sits: 5 written below, 6 once the mission starts.
            return int.Parse(File.ReadAllLines(Path.Combine(folder, "WorldDestroyers\\Data", "StorySaveFile4.txt"))[3]);
        }

        [Fact]
        public void RestartAndQuitOfAStoryMissionGiveBackTheDeathChargedAtItsStart()
        {
            // Player 1 joins first so that Options.NumberOfPlayers can be copied into the save;
            // slot 4 then holds Relaxed, level 2, 5 deaths and no play time.
            game.JoinPlayerOne();
            string folder = TestData.UseFreshDataFolder();
            StoryValues.CurrentStoryNumPlayers = Options.NumberOfPlayers;
            StoryValues.CurrentStoryDifficulty = Options.DifficultyModes.Relaxed;
            StoryValues.CurrentStoryLevel = 2;
            StoryValues.CurrentStoryDeaths = 5;
            StoryValues.CurrentStoryPlayTime = 0;
            FileIO.SaveStorySaveFile(4);

            // Story, Continue Campaign, Savefile 5, "Continue Story?", then Y launches the briefing.
            game.Choose(game.Find<MainMenuScreen>(), "Story");
            Assert.True(game.StepUntil(() => game.Top is StoryModeMenuScreen && game.Top.IsActive));
            game.Choose(game.Top, "Continue Campaign");
            Assert.True(game.StepUntil(() => game.Top is ContinueStoryMenuScreen && game.Top.IsActive));
            // Slot 4 is listed as Savefile 5, and Enter accepts its prompt one frame later.
            game.Choose(game.Top, "Savefile 5");
            game.Step(1);
            game.Press(game.Top, Keys.Enter);
            Assert.True(game.StepUntil(() => game.Top is BriefingScreen && game.Top.IsActive));
            game.Press(game.Top, Keys.Y);
            Assert.True(game.StepUntil(() => game.Top is StoryScreen && game.Top.IsActive));
            GameScreen mission = game.Top;
            // Starting the mission charged one death to the file: 5 becomes 6.
            Assert.Equal(6, SavedDeaths(folder));

            // Paused before the ship spawns, Restart confirms and reloads the mission: the refund and
            // the new charge leave one death on the file, not two.
            game.Press(mission, Keys.Escape);
            game.Step(1);
            Assert.IsType<PauseMenuScreen>(game.Top);
            Assert.Equal(MediaState.Paused, MediaPlayer.State);
            game.Choose(game.Top, "Restart");
            game.Step(1);
            game.Press(game.Top, Keys.Enter);
            // A new StoryScreen instance, not the paused one, shows the mission reloaded.
            Assert.True(game.StepUntil(() => game.Top is StoryScreen && game.Top != mission && game.Top.IsActive));
            // Restart gave the charge back and charged again: 6 - 1 + 1 = 6.
            Assert.Equal(6, SavedDeaths(folder));

            // Quit Game gives the charge back and returns to the title and main menu.
            game.Press(game.Top, Keys.Escape);
            game.Step(1);
            game.Choose(game.Top, "Quit Game");
            game.Step(1);
            game.Press(game.Top, Keys.Enter);
            game.ReachMainMenu();
            // Quitting gives the charge back: 6 - 1 = 5.
            Assert.Equal(5, SavedDeaths(folder));
        }

        [Fact]
        public void UnpluggingPadOnePausesTheMusicAndEscapeResumesIt()
        {
            game.JoinPlayerOne();
            game.Choose(game.Find<MainMenuScreen>(), "Arcade");
            Assert.True(game.StepUntil(() => game.Top is ArcadeMenuScreen && game.Top.IsActive));
            game.Choose(game.Top, "Horde");
            Assert.True(game.StepUntil(() => game.Top is HordeMenuScreen && game.Top.IsActive));
            game.Choose(game.Top, "Play");
            Assert.True(game.StepUntil(() => game.Top is HordeScreen && game.Top.IsActive));
            GameScreen horde = game.Top;
            // The first wave starts the level music.
            game.Step(30);
            Assert.Equal(MediaState.Playing, MediaPlayer.State);

            // Pad one was connected and now is not: the pause menu opens, as it does on Escape.
            var unplugged = new InputState();
            // Only pad 0's was-connected flag is set on a new InputState, so the pad reads as
            // unplugged; the state goes straight to the screen's HandleInput.
            unplugged.GamePadWasConnected[0] = true;
            horde.HandleInput(new Microsoft.Xna.Framework.GameTime(), unplugged);
            game.Step(1);
            Assert.IsType<PauseMenuScreen>(game.Top);
            Assert.Equal(MediaState.Paused, MediaPlayer.State);

            game.Press(game.Top, Keys.Escape);
            // Escape on the pause menu resumes the same Horde screen and its music.
            Assert.True(game.StepUntil(() => game.Top == horde && horde.IsActive));
            Assert.Equal(MediaState.Playing, MediaPlayer.State);

            // Quit Game from a second pause returns to the main menu for later tests.
            game.Press(horde, Keys.Escape);
            game.Step(1);
            game.Choose(game.Top, "Quit Game");
            game.Step(1);
            game.Press(game.Top, Keys.Enter);
            game.ReachMainMenu();
        }
    }
}
