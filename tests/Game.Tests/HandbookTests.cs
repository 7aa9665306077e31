/*
 * Opens the Pilot Handbook from Information and follows its page index. Back on the first page
 * leaves the index at 0, and each Enter moves it up by one through pages 1, 2 and 3. The handbook
 * stays open on the last page until one more Enter closes it, and Escape then leaves Information
 * for the main menu.
 */
using GameStateManagement;
using Microsoft.Xna.Framework.Input;
using World_Destroyers;
using Xunit;

namespace Game.Tests
{
    /// <summary> Job 21: the Pilot Handbook's four pages. </summary>
    [Collection("Game")]
    public class HandbookTests
    {
        /// <summary>
        /// The one GameFixture of the "Game" collection.
        /// </summary>
        readonly GameFixture game;

        public HandbookTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void EnterPagesThroughFourImagesAndCloses()
        {
            game.ReachMainMenu();
            game.JoinPlayer1();
            var menu = game.Find<MainMenuScreen>();
            var info = game.Choose<InfoMenuScreen>(menu, "Information");
            var handbook = game.Choose<InstructionMenuScreen>(info, "Pilot Handbook");

            // Backspace on the first page stays there.
            game.Press(handbook, Keys.Back);
            // The index does not drop below 0 when Back is pressed on the first page.
            Assert.Equal(0, GameFixture.Field<int>(handbook, "TutorialIndex"));
            for (int page = 1; page <= 3; page++)
            {
                game.Press(handbook, Keys.Enter);
                Assert.Equal(page, GameFixture.Field<int>(handbook, "TutorialIndex"));
            }
            // Two frames are stepped to show that the handbook does not close on its own when it
            // reaches page 3.
            game.Step(2);
            Assert.Same(handbook, game.Top);

            // Enter on page 3 closes the handbook instead of moving on to a page 4.
            game.Press(handbook, Keys.Enter);
            Assert.True(game.StepUntil(() => game.Top == info && info.IsActive));
            game.Back(menu);
        }
    }
}
