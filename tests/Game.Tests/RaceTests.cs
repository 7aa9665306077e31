/*
 * Plays a three-lap Oval race by moving player 1's ship across checkpoint lines. It checks that an
 * out-of-order checkpoint is ignored, that the race ends after the last crossing, and that the
 * best time lands in HighScoreManager and at the head of RaceScoresFile.txt. Cross places the ship
 * on one side of a line for one frame, then on the other side for the next frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using World_Destroyers;
using Xunit;

namespace Game.Tests
{
    [Collection("Game")]
    public class RaceTests
    {
        readonly GameFixture game;

        public RaceTests(GameFixture game)
        {
            this.game = game;
        }

        /// <summary> Flies the ship across the checkpoint's line, from its approach side. </summary>
        void Cross(Player player, Waypoint checkpoint)
        {
            Vector2 along = Vector2.Normalize(checkpoint.SecondRockPosition - checkpoint.FirstRockPosition);
            // Turning (x, y) into (-y, x) gives the perpendicular, scaled to 30 units. With rocks
            // at (0,0) and (100,0), along is (1,0), across is (0,30) and middle is (50,0), so the
            // ship jumps from (50,-30) to (50,30).
            Vector2 across = new Vector2(-along.Y, along.X) * 30;
            Vector2 middle = (checkpoint.FirstRockPosition + checkpoint.SecondRockPosition) / 2;
            // With zero velocity the ship stays where it is placed between the two frames.
            player.Velocity = Vector2.Zero;
            player.Position = middle - across;
            game.Step(1);
            player.Position = middle + across;
            game.Step(1);
        }

        [Fact]
        public void CheckpointsCountInOrderAndTheFinishRecordsTheBestTime()
        {
            var menu = ModeSteps.MainMenuWithPlayerOne(game);
            game.Choose(menu, "Arcade");
            game.Choose(ModeSteps.Reach<ArcadeMenuScreen>(game), "Race");
            var raceMenu = ModeSteps.Reach<RaceMenuScreen>(game);
            game.Select(raceMenu, "Course: Oval");
            game.Select(raceMenu, "Number Of Laps: 3");
            game.Choose(raceMenu, "Play");
            var race = ModeSteps.Reach<RaceScreen>(game);
            Assert.True(game.StepUntil(() => race.CurrentGameState == RaceScreen.GameStates.Playing, 200));
            Player player = PlayerManager.PlayerList[0];

            // A checkpoint out of order does not count.
            Cross(player, race.WayPointList[2]);
            // currentCheckPoint[0] is player 1's next expected checkpoint, and it is still the
            // first one.
            Assert.Equal(0, race.currentCheckPoint[0]);

            // Three laps of the four checkpoints, the last one being the finish line.
            for (int crossing = 0; crossing < 3 * race.WayPointList.Count; crossing++)
            {
                Assert.Equal(RaceScreen.GameStates.Playing, race.CurrentGameState);
                Cross(player, race.WayPointList[race.currentCheckPoint[0]]);
            }
            game.Step(2);

            Assert.Equal(RaceScreen.GameStates.GameOver, race.CurrentGameState);
            float best = HighScoreManager.RaceHighScores[0].TimeMS;
            // The best time is in milliseconds and must be above zero and under 27 seconds.
            Assert.InRange(best, 1, 27000 - 1);
            // Removing "\r" lets the file's first line compare equally under either line ending.
            Assert.StartsWith(best + "\n", ModeSteps.DataFile("RaceScoresFile.txt").Replace("\r", ""));

            game.Step(65);
            game.Press(race, Keys.B);
            ModeSteps.Reach<MainMenuScreen>(game);
        }
    }
}
