/*
 * Writes sound, music, particle and debris settings into a fresh data folder with
 * FileIO.SaveOptions, changes them, and checks that FileIO.LoadOptions restores the saved values.
 * It uses no game screens and is not in the "Game" collection.
 */
using World_Destroyers;
using Xunit;

namespace Game.Tests
{
    /// <summary> OptionsFile.txt: what Exit writes and the splash reads back (FileIO.SaveOptions, LoadOptions). </summary>
    public class OptionsFileTests
    {
        static void Set(int sound, int music, Options.QualitySettings particles, Options.QualitySettings debris)
        {
            Options.soundVolumeLevel = sound;
            Options.musicVolumeLevel = music;
            Options.particleSetting = particles;
            Options.debrisSetting = debris;
        }

        [Fact]
        public void SavedOptionsAreReadBack()
        {
            TestData.UseFreshDataFolder();
            Set(13, 17, Options.QualitySettings.Max, Options.QualitySettings.None);
            FileIO.SaveOptions();
            // The values differ, so the asserts pass only if loading overwrote them.
            Set(1, 1, Options.QualitySettings.Basic, Options.QualitySettings.Basic);

            FileIO.LoadOptions();

            Assert.Equal(13, Options.soundVolumeLevel);
            Assert.Equal(17, Options.musicVolumeLevel);
            Assert.Equal(Options.QualitySettings.Max, Options.particleSetting);
            Assert.Equal(Options.QualitySettings.None, Options.debrisSetting);
            // Puts back 8, 4 and Medium, the values OptionsTests also restores.
            Set(8, 4, Options.QualitySettings.Medium, Options.QualitySettings.Medium);
        }
    }
}
