using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using World_Destroyers;
using Xunit;

namespace Game.Tests
{
    [Collection("Game")]
    public class TutorialTests
    {
        readonly GameFixture game;

        public TutorialTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void BothLessonsEndInTheCentreRingAndBReturnsToTheMenu()
        {
            var menu = ModeSteps.MainMenuWithPlayerOne(game);
            game.Choose(menu, "Information");
            game.Choose(ModeSteps.Reach<InfoMenuScreen>(game), "Play Tutorial");
            var tutorial = ModeSteps.Reach<TutorialScreen>(game);
            Player player = PlayerManager.PlayerList[0];

            for (int lesson = 0; lesson < 2; lesson++)
            {
                // Enter reads the lesson's briefing, F warps the ship in at the mouse, in the ring.
                game.Step(2);
                Assert.True(game.StepUntil(() => !player.Dead && !player.IsPlayerWarping, 300, () =>
                {
                    game.Press(tutorial, Keys.Enter);
                    ModeSteps.PressAt(tutorial, new Point(960, 540), Keys.F);
                }));

                // The ship holds still in the centre ring (warping back in if a rock destroys it)
                // until the timed instructions reach the check-in; the lesson then ends and the
                // ships are reset, with 99 lives.
                Assert.True(game.StepUntil(() => player.Dead && player.Lives == 99, 1500, () =>
                {
                    if (player.Dead)
                    {
                        ModeSteps.PressAt(tutorial, new Point(960, 540), Keys.F);
                    }
                    else
                    {
                        player.Position = new Vector2(960, 540);
                        player.Velocity = Vector2.Zero;
                    }
                }));
            }

            game.Step(20);
            game.Press(tutorial, Keys.B);
            ModeSteps.Reach<MainMenuScreen>(game);
        }
    }
}
