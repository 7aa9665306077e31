using System.IO;
using GameStateManagement;
using Microsoft.Xna.Framework.Input;
using World_Destroyers;
using Xunit;

namespace Game.Tests
{
    /// <summary> Job 23: Exit from the main menu saves the options, and the next start reads them back. </summary>
    [Collection("Game")]
    public class QuitTheGameTests
    {
        readonly GameFixture game;

        public QuitTheGameTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void ExitSavesTheOptionsAndTheNextStartReadsThemBack()
        {
            game.JoinPlayerOne();
            TestData.UseFreshDataFolder();
            Options.soundVolumeLevel = 8;
            Options.musicVolumeLevel = 4;

            // Options: Right raises the sound volume; Down, Left lowers the music volume.
            game.Choose(game.Find<MainMenuScreen>(), "Options");
            Assert.True(game.StepUntil(() => game.Top is OptionsMenuScreen && game.Top.IsActive));
            game.Press(game.Top, Keys.Right);
            game.Press(game.Top, Keys.Down);
            game.Press(game.Top, Keys.Left);
            game.Press(game.Top, Keys.Escape);
            Assert.True(game.StepUntil(() => game.Top is MainMenuScreen && game.Top.IsActive));

            // Exit: Escape, then Enter on "Are you sure you want to exit World Destroyers?".
            game.Press(game.Top, Keys.Escape);
            game.Step(1);
            Assert.IsType<MessageBoxScreen>(game.Top);
            game.Press(game.Top, Keys.Enter);
            game.Step(1);

            // The next start begins with the defaults in memory and reads the file on its splash.
            Options.soundVolumeLevel = 8;
            Options.musicVolumeLevel = 4;
            LoadingScreen.Load(game.Screens, false, null, new SplashMenuScreen());
            game.ReachMainMenu();
            game.Choose(game.Top, "Options");
            Assert.True(game.StepUntil(() => game.Top is OptionsMenuScreen && game.Top.IsActive));
            Assert.Equal("Sound Volume: 9", MenuKeys.EntriesOf(game.Top)[0].Text);
            Assert.Equal("Music Volume: 3", MenuKeys.EntriesOf(game.Top)[1].Text);
            game.Press(game.Top, Keys.Escape);
            game.ReachMainMenu();
        }
    }

    /// <summary> The rules the save data rests on: defaults for missing files, and a malformed options file. </summary>
    public class SaveDataFileTests
    {
        [Fact]
        public void MissingFilesAreCreatedFromTheirDefaults()
        {
            string data = Path.Combine(TestData.UseFreshDataFolder(), "WorldDestroyers\\Data");
            Options.soundVolumeLevel = 13;
            StoryValues.CurrentStoryLevel = 30;

            FileIO.LoadOptions();
            FileIO.LoadAllStorySaveFiles();

            // The options file takes the values in memory; a story slot takes the empty-slot defaults.
            Assert.Equal("13", File.ReadAllLines(Path.Combine(data, "OptionsFile.txt"))[0]);
            Assert.Equal(new[] { "0", "Relaxed", "1", "0", "0" }, File.ReadAllLines(Path.Combine(data, "StorySaveFile5.txt")));
            Assert.Equal(0, StoryValues.StoryFiles[5].NumberOfPlayers);
            Assert.Equal(1, StoryValues.StoryFiles[5].CurrentLevel);
        }

        [Fact]
        public void MalformedOptionsFileFallsBackToItsDefaults()
        {
            string data = Path.Combine(TestData.UseFreshDataFolder(), "WorldDestroyers\\Data");
            File.WriteAllLines(Path.Combine(data, "OptionsFile.txt"), new[] { "15", "loud", "4", "4" });

            FileIO.LoadOptions();

            Assert.Equal(6, Options.soundVolumeLevel);
            Assert.Equal(10, Options.musicVolumeLevel);
            Assert.Equal(Options.QualitySettings.Medium, Options.particleSetting);
            Assert.Equal(Options.QualitySettings.Medium, Options.debrisSetting);
        }

        [Fact]
        public void ShortOptionsFileKeepsTheLinesItHas()
        {
            string data = Path.Combine(TestData.UseFreshDataFolder(), "WorldDestroyers\\Data");
            File.WriteAllLines(Path.Combine(data, "OptionsFile.txt"), new[] { "15", "3" });
            Options.particleSetting = Options.QualitySettings.Basic;

            FileIO.LoadOptions();

            Assert.Equal(15, Options.soundVolumeLevel);
            Assert.Equal(3, Options.musicVolumeLevel);
            Assert.Equal(Options.QualitySettings.Basic, Options.particleSetting);
        }
    }
}
