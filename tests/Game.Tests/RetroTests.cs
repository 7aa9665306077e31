/*
 * Starts Retro at wave 3 with player 1 on 20000 points, then loses ships until game over. It
 * checks the record in RetroHighScores[1] and RetroScoreFile1.txt, and the "Back To Basics"
 * achievement in memory, in the display queue and in AchievementFile.txt. It then checks that A
 * starts a new RetroScreen at wave 1, and quits through the pause menu.
 */
using System.Linq;
using Microsoft.Xna.Framework.Input;
using World_Destroyers;
using Xunit;

namespace Game.Tests
{
    [Collection("Game")]
    public class RetroTests
    {
        readonly GameFixture game;

        public RetroTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void GameOverRecordsTheScoreUnlocksItsAchievementAndAReplaysFromWaveOne()
        {
            var menu = ModeSteps.MainMenuWithPlayerOne(game);
            game.Choose(menu, "Arcade");
            game.Choose(ModeSteps.Reach<ArcadeMenuScreen>(game), "Retro");
            var retroMenu = ModeSteps.Reach<RetroMenuScreen>(game);
            game.Select(retroMenu, "Starting Wave: 3");
            game.Choose(retroMenu, "Play");
            var retro = ModeSteps.Reach<RetroScreen>(game);

            // 20000 points (two extra lives on the way) is a record and "Back To Basics".
            Player player = ModeSteps.SpawnKeyboardPlayer(game, retro);
            player.PointScore = 20000;
            // Within 1500 steps, a dead ship gets F pressed, and a live ship that is not warping
            // is destroyed, until the player is out of lives.
            Assert.True(game.StepUntil(() => player.GameOver, 1500, () =>
            {
                if (player.Dead)
                {
                    game.Press(retro, Keys.F);
                }
                else if (!player.IsPlayerWarping)
                {
                    ModeSteps.Destroy(player);
                }
            }));
            game.Step(2);

            int score = HighScoreManager.RetroHighScores[1][0].Points;
            // The upper bound leaves room for points earned during play.
            Assert.InRange(score, 20000, 30000);
            Assert.Equal(3, HighScoreManager.RetroHighScores[1][0].LevelReached);
            Assert.StartsWith(score + "\n3\n", ModeSteps.DataFile("RetroScoreFile1.txt").Replace("\r", ""));
            // The index is looked up by name because AchievementFile.txt holds one line per
            // achievement in list order, which the check on its line relies on.
            int backToBasics = AchievementManager.AchievementList.ToList().FindIndex(a => a.achievementName == "Back To Basics");
            Assert.True(AchievementManager.AchievementList[backToBasics].isAcheived);
            Assert.Contains(backToBasics, AchievementManager.AchievementsToDisplay);
            Assert.Equal("True", ModeSteps.DataFile("AchievementFile.txt").Split('\n')[backToBasics].Trim());

            // A replays from wave 1.
            game.Step(65);
            game.Press(retro, Keys.A);
            var replay = ModeSteps.Reach<RetroScreen>(game);
            // A builds a new screen rather than resetting the old one.
            Assert.NotSame(retro, replay);
            game.Step(2);
            // RetroManager1 is a private field, so the replay's current wave is read through
            // reflection.
            Assert.Equal(1, ((RetroManager)typeof(RetroScreen).GetField("RetroManager1", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(replay)).CurrentWave);

            game.Press(replay, Keys.Escape);
            game.Choose(ModeSteps.Reach<PauseMenuScreen>(game), "Quit Game");
            game.Press(ModeSteps.Reach<MessageBoxScreen>(game), Keys.Enter);
            ModeSteps.Reach<MainMenuScreen>(game);
        }
    }
}
