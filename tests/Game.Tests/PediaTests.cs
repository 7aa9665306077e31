/*
 * Checks that the Information menu lists "Pedia" only after the achievement tied to Pedia page 1
 * is earned. It then checks that the Pedia opens on page 1, that Right skips locked pages, and
 * that Left comes back. The achievement flag is static state shared by the "Game" collection, so
 * the test sets it inside try and clears it in finally.
 */
using System.Linq;
using GameStateManagement;
using Microsoft.Xna.Framework.Input;
using World_Destroyers;
using Xunit;

namespace Game.Tests
{
    /// <summary> Job 20: the Pedia, listed once its first page's achievement is earned. </summary>
    [Collection("Game")]
    public class PediaTests
    {
        readonly GameFixture game;

        public PediaTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void PediaIsListedOnceUnlockedAndRightSkipsLockedPages()
        {
            game.ReachMainMenu();
            game.JoinPlayer1();
            var menu = game.Find<MainMenuScreen>();
            // The achievement's index is the entry for page 1 in
            // UnlockValues.PediaPageUnlockArray.
            Achievement firstPage = AchievementManager.AchievementList[UnlockValues.PediaPageUnlockArray[1]];
            // If the achievement were already earned, the check that Pedia is hidden would prove
            // nothing.
            Assert.False(firstPage.isAcheived);

            var info = game.Choose<InfoMenuScreen>(menu, "Information");
            Assert.DoesNotContain("Pedia", GameFixture.Entries(info).Select(e => e.Text));
            game.Back(menu);

            firstPage.isAcheived = true;
            try
            {
                info = game.Choose<InfoMenuScreen>(menu, "Information");
                var pedia = game.Choose<PediaMenuScreen>(info, "Pedia");
                Assert.Equal(1, GameFixture.Field<int>(pedia, "currentPedia"));

                // Page 2 is locked, so Right must skip at least one page.
                Assert.False(PediaManager.PediaList[2].PediaUnlocked);
                // The expected page is the first page number above 1 in PediaListOrder whose
                // PediaUnlocked flag is set.
                int nextUnlocked = PediaManager.PediaListOrder.First(page => page > 1 && PediaManager.PediaList[page].PediaUnlocked);
                game.Press(pedia, Keys.Right);
                Assert.Equal(nextUnlocked, GameFixture.Field<int>(pedia, "currentPedia"));
                game.Press(pedia, Keys.Left);
                Assert.Equal(1, GameFixture.Field<int>(pedia, "currentPedia"));

                game.Back(info);
                game.Back(menu);
            }
            finally
            {
                firstPage.isAcheived = false;
            }
        }
    }
}
