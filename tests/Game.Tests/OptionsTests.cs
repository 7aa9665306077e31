/*
 * Changes each sound, music and display setting through the Options and Display Settings menus and
 * checks both the entry text and the Options field behind it. SetOptions sets known values before
 * each test and puts back 8, 4, Medium, Medium and wispy particles afterwards. The second test
 * checks the ends: volumes stop at 0 and highestVolumeLevel, while quality settings wrap from last
 * to first and back.
 */
using GameStateManagement;
using Microsoft.Xna.Framework.Input;
using World_Destroyers;
using Xunit;

namespace Game.Tests
{
    /// <summary> Job 16: sound, music and display settings changed from the Options menu. </summary>
    [Collection("Game")]
    public class OptionsTests
    {
        readonly GameFixture game;

        public OptionsTests(GameFixture game)
        {
            this.game = game;
        }

        static void SetOptions(int sound, int music, Options.QualitySettings particles, Options.QualitySettings debris, bool wispy)
        {
            Options.soundVolumeLevel = sound;
            Options.musicVolumeLevel = music;
            Options.particleSetting = particles;
            Options.debrisSetting = debris;
            Options.wispyParticles = wispy;
            // Unlocked each time, so the Music Lock step starts from Off.
            Options.LockMusic = false;
        }

        [Fact]
        public void EachSettingChangesWithItsKeyAndShowsAtOnce()
        {
            game.ReachMainMenu();
            game.JoinPlayer1();
            var menu = game.Find<MainMenuScreen>();
            SetOptions(8, 4, Options.QualitySettings.Medium, Options.QualitySettings.Medium, true);

            var options = game.Choose<OptionsMenuScreen>(menu, "Options");
            game.MoveTo(options, "Sound Volume");
            // From the baseline of 8 and 4, Right raises sound to 9 and Left lowers music to 3.
            game.Press(options, Keys.Right);
            Assert.Equal("Sound Volume: 9", GameFixture.SelectedText(options));
            game.MoveTo(options, "Music Volume");
            game.Press(options, Keys.Left);
            Assert.Equal("Music Volume: 3", GameFixture.SelectedText(options));

            game.MoveTo(options, "Music Track");
            string track = GameFixture.SelectedText(options);
            // Right picks the next track, and the entry text follows Options.stringMusicToPlay;
            // Left returns to the track first shown.
            game.Press(options, Keys.Right);
            Assert.NotEqual(track, GameFixture.SelectedText(options));
            Assert.Equal("Music Track: " + Options.stringMusicToPlay, GameFixture.SelectedText(options));
            game.Press(options, Keys.Left);
            Assert.Equal(track, GameFixture.SelectedText(options));

            game.MoveTo(options, "Music Lock");
            // Enter turns the lock on, and Left turns it off again.
            game.Press(options, Keys.Enter);
            Assert.Equal("Music Lock: On", GameFixture.SelectedText(options));
            Assert.True(Options.LockMusic);
            game.Press(options, Keys.Left);
            Assert.False(Options.LockMusic);

            var display = game.Choose<DisplayMenuScreen>(options, "Display Settings");
            // The display menu opens on Particles, so this Right moves it from Medium to High.
            // Left then moves debris from Medium to Basic, and Enter switches wispy particles off.
            game.Press(display, Keys.Right);
            Assert.Equal("Particles: High", GameFixture.SelectedText(display));
            game.MoveTo(display, "Fire and Debris");
            game.Press(display, Keys.Left);
            Assert.Equal("Fire and Debris: Basic", GameFixture.SelectedText(display));
            game.MoveTo(display, "Wispy Particles");
            game.Press(display, Keys.Enter);
            Assert.Equal("Wispy Particles: False", GameFixture.SelectedText(display));

            // The menus write straight into the static Options fields.
            Assert.Equal(9, Options.soundVolumeLevel);
            Assert.Equal(3, Options.musicVolumeLevel);
            Assert.Equal(Options.QualitySettings.High, Options.particleSetting);
            Assert.Equal(Options.QualitySettings.Basic, Options.debrisSetting);
            Assert.False(Options.wispyParticles);

            game.Back(options);
            game.Back(menu);
            SetOptions(8, 4, Options.QualitySettings.Medium, Options.QualitySettings.Medium, true);
        }

        [Fact]
        public void VolumesStopAtTheirEndsWhileQualitiesWrapAround()
        {
            game.ReachMainMenu();
            game.JoinPlayer1();
            var menu = game.Find<MainMenuScreen>();
            SetOptions(Options.highestVolumeLevel, 0, Options.QualitySettings.Max, Options.QualitySettings.None, true);

            var options = game.Choose<OptionsMenuScreen>(menu, "Options");
            game.MoveTo(options, "Sound Volume");
            // Sound starts at highestVolumeLevel, shown as 20, and Right leaves it there, just as
            // Left leaves music at 0.
            game.Press(options, Keys.Right);
            Assert.Equal("Sound Volume: 20", GameFixture.SelectedText(options));
            game.MoveTo(options, "Music Volume");
            game.Press(options, Keys.Left);
            Assert.Equal("Music Volume: 0", GameFixture.SelectedText(options));

            var display = game.Choose<DisplayMenuScreen>(options, "Display Settings");
            // Qualities wrap: Right from Max gives None, and Left from None gives Max.
            game.Press(display, Keys.Right);
            Assert.Equal("Particles: None", GameFixture.SelectedText(display));
            game.MoveTo(display, "Fire and Debris");
            game.Press(display, Keys.Left);
            Assert.Equal("Fire and Debris: Max", GameFixture.SelectedText(display));

            game.Back(options);
            game.Back(menu);
            SetOptions(8, 4, Options.QualitySettings.Medium, Options.QualitySettings.Medium, true);
        }
    }
}
