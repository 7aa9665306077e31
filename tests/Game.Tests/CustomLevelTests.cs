/*
 * Writes a one-level XML file into CustomLevels/, rereads the folder and opens the level through
 * the Story menu's custom handler. It checks that the mission is built from the file: the enemy
 * counts, the lives and the warp setting. It also checks that Restart reads the same file again,
 * that clearing the level leaves story slot 4 as it was, and that Back returns to the custom list.
 * The finally block deletes the file and rereads the folder, so later tests do not list this
 * level.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using World_Destroyers;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// A custom level from CustomLevels/, through its briefing and StoryScreen.
    /// </summary>
    [Collection("Game")]
    public class CustomLevelTests
    {
        /// <summary>
        /// The one GameFixture of the "Game" collection, shared with the other game tests.
        /// </summary>
        readonly GameFixture game;

        public CustomLevelTests(GameFixture game)
        {
            this.game = game;
        }

        /// <summary>
        /// One level in the form StoryManager.LoadXMLLevelFile reads: LevelInfo, the abilities,
        /// the weapons, rocks and enemies, each element self-closing.
        /// </summary>
        const string LevelXml =
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" +
            "<CustomLevel>\n" +
            "  <LevelInfo Name=\"Rock Garden\" Lives=\"2\" TimeLimit=\"90000\" SilverTime=\"60000\" GoldTime=\"45000\" />\n" +
            "  <Shield Enabled=\"true\" />\n" +
            "  <Repulsor Enabled=\"false\" />\n" +
            "  <AutoTurret Enabled=\"false\" />\n" +
            "  <Warp Enabled=\"true\" />\n" +
            "  <MachineGun Enabled=\"true\" MaxAmmo=\"true\" TopUp=\"false\" />\n" +
            "  <HomingMissle Enabled=\"true\" MaxAmmo=\"false\" TopUp=\"true\" />\n" +
            "  <SmallAsteroids Number=\"2\" />\n" +
            "  <Enemy Type=\"Fighter1\" Start=\"0\" Number=\"3\" Interval=\"1000\" />\n" +
            "</CustomLevel>\n";

        [Fact]
        public void CustomLevelPlaysThroughItsBriefingAndStoryScreenWithoutTouchingTheStoryFile()
        {
            // FreshSaveData returns the data folder, which is used below to read
            // StorySaveFile4.txt.
            string data = StorySteps.FreshSaveData();
            StorySteps.JoinAtMainMenu(game);
            // A story file was being played before.
            StorySteps.SaveSlot(4, 1, Options.DifficultyModes.Relaxed, 7, 3, 100);
            // Slot 4 is marked as the story file in play, so the save-file assert after the clear
            // shows the custom level did not write into it.
            StoryValues.CurrentSaveFileUsed = 4;
            StoryValues.IsPlayingStoryFile = true;

            // A relative path, resolved against the working directory that GameFixture sets to
            // AppContext.BaseDirectory.
            string file = Path.Combine("CustomLevels", "RockGarden.xml");
            Directory.CreateDirectory("CustomLevels");
            File.WriteAllText(file, LevelXml);
            try
            {
                // Initialize reads the folder again so the file written above is listed.
                CustomLevelManager.Initialize();
                StorySteps.Choose(game, "Story");
                Assert.True(game.StepUntil(() => game.Top is StoryModeMenuScreen && game.Top.IsActive));
                // The handler the Story menu's "Custom Levels" entry is wired to.
                typeof(StoryModeMenuScreen).GetMethod("CustomSelectMenuEntrySelected", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(game.Top, new object[] { null, new PlayerIndexEventArgs(PlayerIndex.One) });
                // The handler only moves the game to the level list; its entries are then chosen
                // by text like any menu.
                Assert.True(game.StepUntil(() => game.Top is LevelSelectMenuScreen && game.Top.IsActive));
                StorySteps.Choose(game, "Rock Garden");
                Assert.True(game.StepUntil(() => game.Top is BriefingScreen && game.Top.IsActive));

                // The cast on the next line throws if anything other than a StoryScreen is on top
                // once the briefing is paged through.
                StorySteps.PageBriefingUntilMissionStarts(game);
                var mission = (StoryScreen)game.Top;
                // requestedLevelFile holds the same relative path that was written above, so the
                // mission was loaded from this file.
                Assert.Equal(file, StorySteps.Field<string>(mission, "requestedLevelFile"));
                // Enemies still queued in EnemiesToAddList are counted together with the active
                // ones, so the counts do not depend on when the interval spawns happen.
                var enemies = EnemyManager.EnemyList.Concat(EnemyManager.EnemiesToAddList).ToList();
                // The counts 3 and 2 match the Number attributes of the Enemy and SmallAsteroids
                // elements in LevelXml.
                Assert.Equal(3, enemies.Count(e => e.EnemyType == 11));
                Assert.Equal(2, enemies.Count(e => e.EnemyType == 0));
                // Empty player slots are null and are skipped; every joined player gets the Lives
                // value of 2 from LevelInfo.
                Assert.All(PlayerManager.PlayerList.Where(p => p != null), p => Assert.Equal(2, p.Lives));
                Assert.True(WeaponsManager.isWarpAllowed);

                // Pause, Restart reloads the same file.
                game.Press(mission, Keys.Escape);
                Assert.True(game.StepUntil(() => game.Top is PauseMenuScreen && game.Top.IsActive));
                StorySteps.Choose(game, "Restart");
                game.Press(game.Top, Keys.Enter);
                // game.Top != mission requires a new StoryScreen instance, so Restart did build a
                // fresh mission.
                Assert.True(game.StepUntil(() => game.Top is StoryScreen && game.Top != mission && game.Top.IsActive));
                mission = (StoryScreen)game.Top;
                Assert.Equal(file, StorySteps.Field<string>(mission, "requestedLevelFile"));
                game.Step(2);

                StorySteps.DestroyAllEnemies();
                Assert.True(game.StepUntil(() => StorySteps.Field<bool>(mission, "CanAdvance")));
                // The five lines are exactly what SaveSlot wrote, so clearing the custom level
                // changed nothing in the story file.
                Assert.Equal(new[] { "1", "Relaxed", "7", "3", "100" }, File.ReadAllLines(Path.Combine(data, "StorySaveFile4.txt")));

                // B goes back to the custom level list, with the menus beneath it.
                game.Press(mission, Keys.Back);
                Assert.True(game.StepUntil(() => game.Top is LevelSelectMenuScreen && game.Top.IsActive));
                // The static mode is Custom, so Back returned to the custom list and not to the
                // story levels.
                Assert.Equal(LevelSelectMenuScreen.Modes.Custom, LevelSelectMenuScreen.currentMode);
                StorySteps.BackToMainMenu(game);
            }
            finally
            {
                // Cleanup runs even when an assert fails.
                File.Delete(file);
                // Reading the folder again after the delete drops Rock Garden from the list.
                CustomLevelManager.Initialize();
            }
        }
    }
}
