/*
 * Plays one Survival round of Horde from the main menu: Arcade, Horde, Survival, Play. The
 * keyboard player's ship is spawned, given 5000 points and destroyed. The test then checks game
 * over, the high score table and SurvivalScoreFile1.txt, and that B returns to the main menu. As
 * with the other classes in the "Game" collection, it drives one shared game, so xUnit runs these
 * tests one after another.
 */
using Microsoft.Xna.Framework.Input;
using World_Destroyers;
using Xunit;

namespace Game.Tests
{
    [Collection("Game")]
    public class HordeTests
    {
        readonly GameFixture game;

        public HordeTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void SurvivalGameOverRecordsTheScoreAndBLeavesForTheMenu()
        {
            var menu = ModeSteps.MainMenuWithPlayerOne(game);
            game.Choose(menu, "Arcade");
            game.Choose(ModeSteps.Reach<ArcadeMenuScreen>(game), "Horde");
            var hordeMenu = ModeSteps.Reach<HordeMenuScreen>(game);
            game.Select(hordeMenu, "Game Type: Survival");
            game.Choose(hordeMenu, "Play");
            var horde = ModeSteps.Reach<HordeScreen>(game);

            // Survival gives one life: the ship warps in, scores, and is destroyed.
            Player player = ModeSteps.SpawnKeyboardPlayer(game, horde);
            player.PointScore = 5000;
            ModeSteps.Destroy(player);
            game.Step(3);

            Assert.True(player.GameOver);
            // The range allows for points added after the 5000 set here.
            int score = HighScoreManager.SurvivalHighScores[1][3].Points;
            Assert.InRange(score, 5000, 5999);
            // Carriage returns are stripped and the score must fill a whole line, so a longer
            // number that merely contains it does not match.
            Assert.Contains("\n" + score + "\n", ModeSteps.DataFile("SurvivalScoreFile1.txt").Replace("\r", ""));

            // B answers once the game-over delay (2 s) has passed.
            game.Step(65);
            game.Press(horde, Keys.B);
            ModeSteps.Reach<MainMenuScreen>(game);
        }
    }
}
