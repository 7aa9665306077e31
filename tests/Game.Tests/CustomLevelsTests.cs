/*
 * Writes a custom level file and checks the normal menu path: Story, then Custom Levels lists the
 * level by its Name attribute, and choosing it opens a briefing with customLevelEnabled set.
 * Escape on that briefing opens the pause menu, and confirming Quit Game returns to the main menu.
 * The file is removed, and the list is read again, in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using GameStateManagement;
using Microsoft.Xna.Framework.Input;
using World_Destroyers;
using Xunit;

namespace Game.Tests
{
    /// <summary> Story, Custom Levels: the levels read from CustomLevels/ and their briefing. </summary>
    [Collection("Game")]
    public class CustomLevelsTests
    {
        /// <summary>
        /// The one GameFixture of the "Game" collection.
        /// </summary>
        readonly GameFixture game;

        public CustomLevelsTests(GameFixture game)
        {
            this.game = game;
        }

        const string Level =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" +
            "<CustomLevel>\n" +
            "  <LevelInfo Name=\"Rock Garden\" Lives=\"3\" TimeLimit=\"0\" SilverTime=\"0\" GoldTime=\"0\" />\n" +
            "  <Shield Enabled=\"true\" />\n" +
            "  <MachineGun Enabled=\"true\" MaxAmmo=\"false\" TopUp=\"true\" />\n" +
            "  <LargeAsteroids Number=\"3\" />\n" +
            "</CustomLevel>\n";

        [Fact]
        public void CustomLevelsListsTheFolderAndOpensTheBriefing()
        {
            game.ReachMainMenu();
            game.JoinPlayer1();
            // The game's working directory, where it reads CustomLevels/ at start-up.
            string file = Path.Combine("CustomLevels", "RockGardenTest.xml");
            // No directory is created here; the test relies on the game having made CustomLevels/
            // at start-up.
            File.WriteAllText(file, Level);
            try
            {
                // The folder is read again so the new file becomes a list entry.
                CustomLevelManager.Initialize();
                var menu = game.Find<MainMenuScreen>();
                var story = game.Choose<StoryModeMenuScreen>(menu, "Story");
                var levels = game.Choose<LevelSelectMenuScreen>(story, "Custom Levels");
                // Entries reads the protected MenuEntries list by reflection, so the entry text
                // can be checked without drawing the menu.
                Assert.Contains("Rock Garden", GameFixture.Entries(levels).Select(e => e.Text));

                game.Choose<BriefingScreen>(levels, "Rock Garden");
                // customLevelEnabled is read from the briefing on top.
                Assert.True(GameFixture.Field<bool>(game.Top, "customLevelEnabled"));

                // Escape, Quit Game, Enter: back to the main menu.
                game.Press(game.Top, Keys.Escape);
                Assert.True(game.StepUntil(() => game.Top is PauseMenuScreen && game.Top.IsActive));
                // Choosing Quit Game puts a confirmation message box on top, which Enter then
                // accepts.
                var box = game.Choose<MessageBoxScreen>((PauseMenuScreen)game.Top, "Quit Game");
                game.Press(box, Keys.Enter);
                Assert.True(game.StepUntil(() => game.Top is MainMenuScreen && game.Top.IsActive && game.Find<BackgroundMenuScreen>() != null));
            }
            finally
            {
                // Deleting the file and reading the folder again keeps this level out of later
                // tests' lists.
                File.Delete(file);
                CustomLevelManager.Initialize();
            }
        }
    }
}
