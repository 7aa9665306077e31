/*
 * Starts new campaigns through Story, Start New Campaign. One test picks a slot, sets difficulty
 * and starting point, confirms, and reads the save file back. The other shows that a used slot's
 * overwrite prompt guards it. Files are read from the fresh data folder that
 * StorySteps.FreshSaveData returns.
 */
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework.Input;
using World_Destroyers;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Job 3: Story, Start New Campaign, a save slot, the new story's settings, Let's Go.
    /// </summary>
    [Collection("Game")]
    public class NewCampaignTests
    {
        readonly GameFixture game;

        public NewCampaignTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void NewCampaignAtAChosenLevelSavesThatLevelAndOpensItsBriefing()
        {
            string data = StorySteps.FreshSaveData();
            StorySteps.JoinAtMainMenu(game);
            // Missions 1 to 3 cleared on Relaxed before, so Level 3 may be chosen to start at.
            for (int level = 1; level <= 3; level++)
            {
                StoryValues.StoryPinProgressEasyArray[0][level] = 1;
            }

            StorySteps.OpenSlotList<StartNewStoryMenuScreen>(game, "Start New Campaign", 0);
            Assert.True(game.StepUntil(() => game.Top is NewStoryOptionsMenuScreen && game.Top.IsActive));
            var settings = game.Top;
            var entries = StorySteps.Field<System.Collections.Generic.List<MenuEntry>>(settings, "menuEntries");
            // Left is pressed at most five times, so a difficulty that never shows fails the
            // assert instead of looping.
            for (int i = 0; i < 5 && entries[0].Text != "Difficulty: Relaxed"; i++)
            {
                game.Press(settings, Keys.Left);
            }
            Assert.Equal("Difficulty: Relaxed", entries[0].Text);
            // Down moves to Starting Point; three Rights step from Tutorial through Level 1 and
            // Level 2 to Level 3, which is allowed because level 3 is cleared.
            game.Press(settings, Keys.Down);
            game.Press(settings, Keys.Right);
            game.Press(settings, Keys.Right);
            game.Press(settings, Keys.Right);
            Assert.Equal("Starting Point: Level 3", entries[1].Text);
            // Back to Catastrophic, where nothing is cleared: the level falls back to the tutorial.
            game.Press(settings, Keys.Up);
            // Left from Relaxed wraps to Catastrophic.
            game.Press(settings, Keys.Left);
            Assert.Equal("Starting Point: Tutorial", entries[1].Text);
            // Right returns to Relaxed, and the starting point has to be stepped up again from
            // Tutorial.
            game.Press(settings, Keys.Right);
            game.Press(settings, Keys.Down);
            for (int level = 1; level <= 3; level++)
            {
                game.Press(settings, Keys.Right);
            }
            Assert.Equal("Starting Point: Level 3", entries[1].Text);

            game.Press(settings, Keys.Down);
            game.Press(settings, Keys.Enter);
            game.Step(1);
            Assert.Contains("1 Player\nRelaxed Difficulty", StorySteps.Message(game.Top));
            game.Press(game.Top, Keys.Enter);
            // Accepting writes the slot file: 1 player, Relaxed, level 3, then two zeros.
            Assert.Equal(new[] { "1", "Relaxed", "3", "0", "0" }, File.ReadAllLines(Path.Combine(data, "StorySaveFile0.txt")));
            Assert.True(game.StepUntil(() => game.Top is BriefingScreen && game.Top.IsActive));
            Assert.Equal(3, StorySteps.Level(game.Find<BriefingScreen>()));
            // A campaign started this way is played from the story file, unlike a level opened
            // from Select Level.
            Assert.True(StoryValues.IsPlayingStoryFile);
            StorySteps.QuitToMainMenu(game);
        }

        [Fact]
        public void UsedSlotIsOnlyOverwrittenOnceTheOverwritePromptIsAccepted()
        {
            StorySteps.FreshSaveData();
            StorySteps.JoinAtMainMenu(game);
            // Slot 1 is filled with a Genuine game at level 12, so choosing it raises the
            // overwrite prompt.
            StorySteps.SaveSlot(1, 1, Options.DifficultyModes.Genuine, 12, 7, 5000);

            StorySteps.OpenSlotList<StartNewStoryMenuScreen>(game, "Start New Campaign", 1);
            Assert.Contains("Overwrite this file", StorySteps.Message(game.Top));
            game.Press(game.Top, Keys.Escape);
            Assert.True(game.StepUntil(() => game.Top is StartNewStoryMenuScreen && game.Top.IsActive));
            Assert.Null(game.Find<NewStoryOptionsMenuScreen>());

            // Enter reopens the prompt on the same slot, and a second Enter accepts it.
            game.Press(game.Top, Keys.Enter);
            game.Step(1);
            game.Press(game.Top, Keys.Enter);
            Assert.True(game.StepUntil(() => game.Top is NewStoryOptionsMenuScreen && game.Top.IsActive));

            // After leaving without confirming the settings and reloading the saves, slot 1 is
            // still at level 12, so accepting the prompt alone does not overwrite it.
            StorySteps.BackToMainMenu(game);
            FileIO.LoadAllStorySaveFiles();
            Assert.Equal(12, StoryValues.StoryFiles[1].CurrentLevel);
        }
    }
}
