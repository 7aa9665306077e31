/*
 * Tests Continue Campaign against save slots written by StorySteps.SaveSlot, whose second argument
 * is the player count, followed by the difficulty, the level, and the death count, as the
 * assertions below read back. A matching slot restores its level, difficulty, slot number and
 * deaths. A slot made for another player count is refused with a message. A completed slot offers
 * a new story one difficulty higher.
 */
using Microsoft.Xna.Framework.Input;
using World_Destroyers;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Job 4: Story, Continue Campaign, a save slot.
    /// </summary>
    [Collection("Game")]
    public class ContinueCampaignTests
    {
        readonly GameFixture game;

        public ContinueCampaignTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void SlotContinuesAtItsSavedLevelOnItsOwnDifficulty()
        {
            StorySteps.FreshSaveData();
            StorySteps.JoinAtMainMenu(game);
            StorySteps.SaveSlot(3, 1, Options.DifficultyModes.Destructive, 9, 4, 60000);
            // Set to Relaxed so that the Destructive assert below proves the slot's own difficulty
            // replaced the current one.
            Options.CurrentDifficulty = Options.DifficultyModes.Relaxed;

            StorySteps.ContinueSlot(game, 3);
            // The briefing opened for level 9, the level stored in slot 3.
            Assert.Equal(9, StorySteps.Level(game.Find<BriefingScreen>()));
            Assert.Equal(Options.DifficultyModes.Destructive, Options.CurrentDifficulty);
            Assert.Equal(1, Options.DifficultyBoost);
            // The slot number is kept, so later progress is saved back into slot 3.
            Assert.Equal(3, StoryValues.CurrentSaveFileUsed);
            Assert.Equal(4, StoryValues.CurrentStoryDeaths);
            Assert.True(StoryValues.IsPlayingStoryFile);
            StorySteps.QuitToMainMenu(game);
        }

        [Fact]
        public void SlotMadeWithAnotherPlayerCountAsksForThatCountAndStaysInTheList()
        {
            StorySteps.FreshSaveData();
            StorySteps.JoinAtMainMenu(game);
            // Slot 0 is saved for 2 players, while only player 1 is signed in after
            // JoinAtMainMenu.
            StorySteps.SaveSlot(0, 2, Options.DifficultyModes.Relaxed, 5, 0, 0);

            StorySteps.OpenSlotList<ContinueStoryMenuScreen>(game, "Continue Campaign", 0);
            Assert.StartsWith("To continue this story file, make sure you have exactly 2 players signed in.", StorySteps.Message(game.Top));
            game.Press(game.Top, Keys.Enter);
            Assert.True(game.StepUntil(() => game.Top is ContinueStoryMenuScreen && game.Top.IsActive));
            // Find returns null when no BriefingScreen is on the screen stack, which shows the
            // refused slot started nothing.
            Assert.Null(game.Find<BriefingScreen>());
            StorySteps.BackToMainMenu(game);
        }

        [Fact]
        public void BeatenSlotOffersANewStoryOneDifficultyHigher()
        {
            StorySteps.FreshSaveData();
            StorySteps.JoinAtMainMenu(game);
            // Level 41 is the value a save holds after mission 40 is cleared, so this slot counts
            // as a finished story.
            StorySteps.SaveSlot(5, 1, Options.DifficultyModes.Relaxed, 41, 10, 0);

            StorySteps.OpenSlotList<ContinueStoryMenuScreen>(game, "Continue Campaign", 5);
            Assert.StartsWith("This file is completed.  Start new story on Challenging?", StorySteps.Message(game.Top));
            // The difficulty is already raised from Relaxed to Challenging while the message
            // shows, before Enter confirms it.
            Assert.Equal(Options.DifficultyModes.Challenging, Options.CurrentDifficulty);
            game.Press(game.Top, Keys.Enter);
            Assert.True(game.StepUntil(() => game.Top is NewStoryOptionsMenuScreen && game.Top.IsActive));
            StorySteps.BackToMainMenu(game);
        }
    }
}
