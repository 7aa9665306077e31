/*
 * Opens two prompts and closes each with its accept and cancel keys: the no-player notice from
 * Horde's Play and the empty-slot prompt from Story, Continue Campaign. Each case waits until the
 * screen beneath the box is on top and active again.
 */
using GameStateManagement;
using Microsoft.Xna.Framework.Input;
using World_Destroyers;
using Xunit;

namespace Game.Tests
{
    /// <summary> Message boxes: Enter or Space accepts, Escape or Backspace cancels. </summary>
    [Collection("Game")]
    public class MessageBoxTests
    {
        readonly GameFixture game;

        public MessageBoxTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void PlayWithNobodyJoinedShowsANoticeThatEnterOrEscapeCloses()
        {
            game.ReachMainMenu();
            game.JoinPlayer1();
            var menu = game.Find<MainMenuScreen>();
            var arcade = game.Choose<ArcadeMenuScreen>(menu, "Arcade");
            var horde = game.Choose<HordeMenuScreen>(arcade, "Horde");

            // Player 1 leaves with Y, then chooses Play.
            game.Press(game.Find<BackgroundMenuScreen>(), Keys.Y);
            game.Step(2);
            Assert.Equal(0, Options.NumberOfPlayers);
            // The notice is reopened for each key, so Enter and Escape are each shown to close it
            // back to the Horde menu.
            foreach (Keys close in new[] { Keys.Enter, Keys.Escape })
            {
                var box = game.Choose<MessageBoxScreen>(horde, "Play");
                Assert.Contains("You must have at least 1 player to start!", GameFixture.Field<string>(box, "Message"));
                game.Press(box, close);
                Assert.True(game.StepUntil(() => game.Top == horde && horde.IsActive));
            }

            // Player 1 rejoins before backing out, so the main menu is left with a player for
            // later tests.
            game.JoinPlayer1();
            game.Back(arcade);
            game.Back(menu);
        }

        [Fact]
        public void SpaceAcceptsAndBackspaceCancelsTheEmptySlotPrompt()
        {
            game.ReachMainMenu();
            game.JoinPlayer1();
            // A fresh data folder leaves Savefile 1 empty.
            TestData.UseFreshDataFolder();
            var menu = game.Find<MainMenuScreen>();
            var story = game.Choose<StoryModeMenuScreen>(menu, "Story");
            var slots = game.Choose<ContinueStoryMenuScreen>(story, "Continue Campaign");

            var box = game.Choose<MessageBoxScreen>(slots, "Savefile 1");
            Assert.StartsWith("This file is empty.", GameFixture.Field<string>(box, "Message"));
            // Keys.Back is Backspace: it cancels back to the slot list.
            game.Press(box, Keys.Back);
            Assert.True(game.StepUntil(() => game.Top == slots && slots.IsActive));

            box = game.Choose<MessageBoxScreen>(slots, "Savefile 1");
            // Space accepts and leads on to the new story's settings.
            game.Press(box, Keys.Space);
            Assert.True(game.StepUntil(() => game.Top is NewStoryOptionsMenuScreen && game.Top.IsActive));

            // Three backs unwind the settings, slot list and story menu to the main menu.
            game.Back(slots);
            game.Back(story);
            game.Back(menu);
        }
    }
}
