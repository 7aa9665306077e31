/*
 * Starts a Random-style Mine Sweep round and waits for an active mine. It moves that mine into
 * Player 1's goal and checks the mine score. It then lets the round timer run out and leaves with
 * B once quitting is allowed.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using World_Destroyers;
using Xunit;

namespace Game.Tests
{
    [Collection("Game")]
    public class MineSweepTests
    {
        readonly GameFixture game;

        public MineSweepTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void MinesPushedIntoTheGoalScoreUntilTheRoundTimerEnds()
        {
            var menu = ModeSteps.MainMenuWithPlayerOne(game);
            game.Choose(menu, "Arcade");
            game.Choose(ModeSteps.Reach<ArcadeMenuScreen>(game), "Mine Sweep");
            var mineMenu = ModeSteps.Reach<MineSweepMenuScreen>(game);
            game.Select(mineMenu, "Style: Random");
            game.Choose(mineMenu, "Play");
            var mines = ModeSteps.Reach<MineScreen>(game);

            // Mines fade in during play; one is pushed into Player 1's goal, the top-left corner.
            Assert.True(game.StepUntil(() => EnemyManager.EnemyList.Any(e => e.EnemyType == Enums.EnemyType.Mine && e.Active), 400));
            EnemyManager.EnemyList.First(e => e.EnemyType == Enums.EnemyType.Mine && e.Active).Position = new Vector2(30, 170);
            game.Step(2);
            // Two frames after the move, the goal has counted one mine for the first player.
            Assert.Equal(1, PlayerManager.PlayerList[0].MineScore);

            // The 60 s round then runs out.
            Assert.Equal(MineScreen.GameStates.Playing, mines.CurrentGameState);
            // 1900 frames are allowed for the round to reach GameOver.
            Assert.True(game.StepUntil(() => mines.CurrentGameState == MineScreen.GameStates.GameOver, 1900));

            // B only leaves once CanQuit is set, which must happen within 70 frames of game over.
            Assert.True(game.StepUntil(() => mines.CanQuit, 70));
            game.Press(mines, Keys.B);
            ModeSteps.Reach<MainMenuScreen>(game);
        }
    }
}
