/*
 * Opens the Battle menu through Arcade on the shared game and presses keys on its entries. It
 * checks which entries are visible in each game mode, that Down skips hidden entries, and that the
 * Game value wraps both ways. Each test backs out to the main menu afterwards.
 */
using System.Linq;
using GameStateManagement;
using Microsoft.Xna.Framework.Input;
using World_Destroyers;
using Xunit;

namespace Game.Tests
{
    /// <summary> The Battle menu: values cycled with Left/Right, hidden entries skipped. </summary>
    [Collection("Game")]
    public class BattleMenuTests
    {
        readonly GameFixture game;

        public BattleMenuTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void BountyBrawlShowsTheEnemySetAndSelectionSkipsHiddenEntries()
        {
            game.ReachMainMenu();
            game.JoinPlayer1();
            var menu = game.Find<MainMenuScreen>();
            var arcade = game.Choose<ArcadeMenuScreen>(menu, "Arcade");
            var battle = game.Choose<BattleMenuScreen>(arcade, "Battle");

            // Battle Royal: Enemy Set is hidden and Down from Stock passes over it.
            game.MoveTo(battle, "Stock");
            game.Press(battle, Keys.Down);
            Assert.StartsWith("Weapons Set", GameFixture.SelectedText(battle));

            game.MoveTo(battle, "Game");
            // Two Rights from Battle Royal reach Bounty Brawl, so at least one mode lies between
            // them. The other test shows that Left from Battle Royal reaches Bounty Brawl
            // directly, which makes it the last mode.
            game.Press(battle, Keys.Right);
            game.Press(battle, Keys.Right);
            Assert.Equal("Game: Bounty Brawl", GameFixture.SelectedText(battle));
            // Only the text before the colon is compared, so the check holds whatever value each
            // entry shows. In Bounty Brawl, Stock and Rock Density are missing from the list.
            var visible = GameFixture.Entries(battle).Where(e => e.visible).Select(e => e.Text.Split(':')[0]);
            Assert.Equal(new[] { "Play", "Game", "Points to win", "Enemy Set", "Weapons Set", "Wall Type", "Item Ghosting", "Back" }, visible);

            // Down from Weapons Set passes over the hidden Rock Density.
            game.MoveTo(battle, "Weapons Set");
            game.Press(battle, Keys.Down);
            Assert.StartsWith("Wall Type", GameFixture.SelectedText(battle));

            game.Back(arcade);
            game.Back(menu);
        }

        [Fact]
        public void GameModeWrapsBothWays()
        {
            game.ReachMainMenu();
            game.JoinPlayer1();
            var menu = game.Find<MainMenuScreen>();
            var arcade = game.Choose<ArcadeMenuScreen>(menu, "Arcade");
            var battle = game.Choose<BattleMenuScreen>(arcade, "Battle");
            game.MoveTo(battle, "Game");
            Assert.Equal("Game: Battle Royal", GameFixture.SelectedText(battle));

            // Left from the first mode wraps to the last. The test then checks that the stored
            // Options.CurrentGameMode changed too, not only the entry text.
            game.Press(battle, Keys.Left);
            Assert.Equal("Game: Bounty Brawl", GameFixture.SelectedText(battle));
            Assert.Equal(Options.GameModes.BountyBrawl, Options.CurrentGameMode);
            game.Press(battle, Keys.Right);
            Assert.Equal("Game: Battle Royal", GameFixture.SelectedText(battle));

            game.Back(arcade);
            game.Back(menu);
        }
    }
}
