/*
 * Tests drive the running game through the shared GameFixture by choosing menu entries, pressing
 * keys and stepping frames, and then check the static state in Options, PlayerManager,
 * WeaponsManager and PowerUpManager. BattleTests walks whole Battle matches and calls
 * PowerUpManager's private deployment step through reflection, and each test returns to the main
 * menu so the next one can start there. BattleWinnerTests skips the screens. It swaps the static
 * player list, game mode and target score, calls ScoreBoardManager.Update once, and puts the old
 * values back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using World_Destroyers;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Tests in the "Game" collection share one fixture and do not run in parallel with each other,
    /// which matters because the game state they touch is static.
    /// </summary>
    [Collection("Game")]
    public class BattleTests
    {
        readonly GameFixture game;

        public BattleTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void BattleRoyalNeedsTwoPlayersAndEndsWithOneShipLeft()
        {
            // With only one player, choosing Play does not start a battle. One frame later a
            // MessageBoxScreen is on top, and the test dismisses it and backs out to the main
            // menu.
            var menu = ModeSteps.MainMenuWithPlayerOne(game);
            game.Choose(menu, "Arcade");
            game.Choose(ModeSteps.Reach<ArcadeMenuScreen>(game), "Battle");
            var battleMenu = ModeSteps.Reach<BattleMenuScreen>(game);
            game.Choose(battleMenu, "Play");
            game.Step(1);
            Assert.IsType<MessageBoxScreen>(game.Top);
            game.Press(game.Top, Keys.Enter);
            game.Press(ModeSteps.Reach<BattleMenuScreen>(game), Keys.Escape);
            game.Press(ModeSteps.Reach<ArcadeMenuScreen>(game), Keys.Escape);
            ModeSteps.Reach<MainMenuScreen>(game);

            // A second player joins from the keyboard: the keyboard moves to Player2, then X.
            ModeSteps.GiveKeyboardTo(game, "Player2");
            // X on the background menu adds a player, and two frames give the join time to update
            // NumberOfPlayers.
            game.Press(game.Find<BackgroundMenuScreen>(), Keys.X);
            game.Step(2);
            Assert.Equal(2, Options.NumberOfPlayers);

            game.Choose(game.Find<MainMenuScreen>(), "Arcade");
            game.Choose(ModeSteps.Reach<ArcadeMenuScreen>(game), "Battle");
            battleMenu = ModeSteps.Reach<BattleMenuScreen>(game);
            // Stock 1 gives each ship a single life, so the one kill below ends the match, and a
            // rock density of None leaves nothing else in the arena.
            game.Select(battleMenu, "Game: Battle Royal");
            game.Select(battleMenu, "Stock: 1");
            game.Select(battleMenu, "Rock Density: None");
            game.Select(battleMenu, "Weapons Set: Nukes Only");
            game.Choose(battleMenu, "Play");
            var battle = ModeSteps.Reach<DeathmatchScreen>(game);

            // Player 2 warps in from the keyboard; idle Player 1 warps in when its timer runs out
            // and is shot down by Player 2, spending its only ship.
            Player keyboardPlayer = ModeSteps.SpawnKeyboardPlayer(game, battle);
            // Slot 0 gets no input in this test. StepUntil waits up to 400 frames for its timer to
            // warp it in.
            Player idlePlayer = PlayerManager.PlayerList[0];
            Assert.True(game.StepUntil(() => !idlePlayer.Dead && !idlePlayer.IsPlayerWarping, 400));
            Assert.Equal(DeathmatchScreen.GameStates.Playing, battle.CurrentGameState);
            // Unlimited nukes start at the full load, not at a pickup's basic amount.
            Assert.Equal(new Weapon((int)Weapon.Types.NukeMissile).MaxAmmo,
                         WeaponsManager.WeaponInventory[keyboardPlayer.PlayerIndex].weapon[(int)Weapon.Types.NukeMissile].Ammo);
            // Ships coasting straight along an axis slow down, by pad and by keyboard alike.
            idlePlayer.Velocity = new Vector2(6, 0);
            keyboardPlayer.Velocity = new Vector2(0, -6);
            // After 5 frames each speed must have fallen from 6 to between 1 and 5.9, which shows
            // drag is working without the ship stopping.
            game.Step(5);
            Assert.InRange(idlePlayer.Velocity.X, 1, 5.9f);
            Assert.InRange(keyboardPlayer.Velocity.Y, -5.9f, -1);
            // A very large hit destroys the idle ship and spends its only life. Two frames later
            // the battle is over and the kill is counted for Player 2.
            idlePlayer.PlayerHit(10000, 0, 1, Vector2.Zero);
            game.Step(2);

            Assert.Equal(DeathmatchScreen.GameStates.GameOver, battle.CurrentGameState);
            Assert.True(idlePlayer.GameOver);
            Assert.False(keyboardPlayer.GameOver);
            Assert.Equal(1, keyboardPlayer.KillScore);
            // The test waits, for up to 70 frames, until the screen lets the players leave or
            // restart.
            Assert.True(game.StepUntil(() => battle.CanQuit, 70));

            // A starts a rematch; quitting it from the pause menu leads back to the main menu.
            game.Press(battle, Keys.A);
            var rematch = ModeSteps.Reach<DeathmatchScreen>(game);
            Assert.NotSame(battle, rematch);
            // The rematch is a new screen, and Player 1's lives are back at the stock of 1.
            Assert.Equal(1, PlayerManager.PlayerList[0].Lives);
            game.Press(rematch, Keys.Escape);
            game.Choose(ModeSteps.Reach<PauseMenuScreen>(game), "Quit Game");
            game.Press(ModeSteps.Reach<MessageBoxScreen>(game), Keys.Enter);
            ModeSteps.Reach<MainMenuScreen>(game);

            // Player 2 leaves and the keyboard goes back to Player 1.
            game.Press(game.Find<BackgroundMenuScreen>(), Keys.Y);
            game.Step(2);
            ModeSteps.GiveKeyboardTo(game, "Player1");
            Assert.Equal(1, Options.NumberOfPlayers);
            Assert.Equal(0, Options.IsKeyboardMouseEnabled);
        }

        [Fact]
        public void BattlePickupsComeAsOftenAsTheWeaponsSetSays()
        {
            var menu = ModeSteps.MainMenuWithPlayerOne(game);
            game.Choose(menu, "Arcade");
            game.Choose(ModeSteps.Reach<ArcadeMenuScreen>(game), "Battle");
            var battleMenu = ModeSteps.Reach<BattleMenuScreen>(game);
            game.Select(battleMenu, "Game: Battle Royal");
            // Guns Only sets the machine gun to Lots, the gatling gun to Some and the third gun to Few.
            game.Select(battleMenu, "Weapons Set: Guns Only");

            // A battle sets up its pickups and then deploys one each time the timer runs out.
            PowerUpManager.Initialize();
            Type manager = typeof(PowerUpManager);
            // The deployment step and its fields are private statics, so the test reaches them
            // through reflection.
            MethodInfo deploy = manager.GetMethod("CheckPowerupDeploymentsDM", BindingFlags.Static | BindingFlags.NonPublic);
            FieldInfo timer = manager.GetField("PowerUpDeployTimer", BindingFlags.Static | BindingFlags.NonPublic);
            var pickups = (List<PowerUp>)manager.GetField("PowerupList", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            var deployed = new int[Options.numberOfWeapons];
            // 300 separate draws give a sample large enough to compare how often each pickup comes
            // up.
            for (int i = 0; i < 300; i++)
            {
                // Clearing the list and zeroing the timer makes each call deploy exactly one
                // pickup, which Single then reads. Single throws if there are none or more than
                // one.
                pickups.Clear();
                timer.SetValue(null, 0f);
                deploy.Invoke(null, new object[] { new GameTime() });
                // PowerUpType is used directly as the weapon index into the tally.
                deployed[pickups.Single().PowerUpType]++;
            }
            // Clearing the list afterwards leaves no test pickups behind in the game.
            pickups.Clear();
            // Machine guns must come up more than twice as often as spread guns, and on failure
            // the message shows both counts.
            Assert.True(deployed[(int)Weapon.Types.MG] > 2 * deployed[(int)Weapon.Types.SpreadGun],
                        "machine guns " + deployed[(int)Weapon.Types.MG] + ", spread guns " + deployed[(int)Weapon.Types.SpreadGun]);

            // The test backs out without playing, so the next test starts at the main menu.
            game.Press(battleMenu, Keys.Escape);
            game.Press(ModeSteps.Reach<ArcadeMenuScreen>(game), Keys.Escape);
            ModeSteps.Reach<MainMenuScreen>(game);
        }
    }
    /// <summary>
    /// ScoreBoardManager's winner checks for the three Battle modes, on players made for the test.
    /// PlayerList and the mode are static and shared with the game, so they are put back after.
    /// </summary>
    public class BattleWinnerTests
    {
        /// <summary>
        /// The player list is copied with ToList because it is cleared in place. The finally block
        /// puts the list, mode and target back even when Update throws.
        /// </summary>
        static int Winner(Options.GameModes mode, float target, params Player[] players)
        {
            var saved = PlayerManager.PlayerList.ToList();
            Options.GameModes savedMode = Options.CurrentGameMode;
            float savedTarget = Options.targetScore;
            try
            {
                PlayerManager.PlayerList.Clear();
                PlayerManager.PlayerList.AddRange(players);
                Options.CurrentGameMode = mode;
                Options.targetScore = target;
                return ScoreBoardManager.Update(new GameTime());
            }
            finally
            {
                PlayerManager.PlayerList.Clear();
                PlayerManager.PlayerList.AddRange(saved);
                Options.CurrentGameMode = savedMode;
                Options.targetScore = savedTarget;
            }
        }

        static Player Ship(int index, int points = 0, bool gameOver = false)
        {
            // A test ship with points and a game-over flag set. Index 0 is named Player1.
            return new Player(null, null, Vector2.Zero, Vector2.Zero, 0)
            {
                PlayerIndex = index,
                PlayerName = "Player" + (index + 1),
                PointScore = points,
                GameOver = gameOver
            };
        }

        [Fact]
        public void BattleRoyalIsWonByTheLastShipLeftAndByNobodyWhenNoneIsLeft()
        {
            // Two ships are still playing, so nobody has won yet and the result is -1.
            Assert.Equal(-1, Winner(Options.GameModes.Deathmatch, 3, Ship(0), Ship(1, gameOver: true), Ship(2)));
            // A null slot is passed over, and slot 2 is the only ship left, so it wins.
            Assert.Equal(2, Winner(Options.GameModes.Deathmatch, 3, Ship(0, gameOver: true), null, Ship(2)));
            // With every ship out, there is no winner and the result is -1.
            Assert.Equal(-1, Winner(Options.GameModes.Deathmatch, 3, Ship(0, gameOver: true), Ship(1, gameOver: true)));
        }

        [Fact]
        public void PointManiaIsWonOnReachingTheTargetAndATieGoesToTheLowerSlot()
        {
            // 299 is below the target of 300, so there is no winner yet.
            Assert.Equal(-1, Winner(Options.GameModes.PointMania, 300, Ship(0, 299), Ship(1, 120)));
            // Exactly reaching the target is enough for slot 1 to win.
            Assert.Equal(1, Winner(Options.GameModes.PointMania, 300, Ship(0, 299), Ship(1, 300)));
            // Both ships are tied at 310, and the lower slot, 0, is reported.
            Assert.Equal(0, Winner(Options.GameModes.PointMania, 300, Ship(0, 310), Ship(1, 310)));
        }

        [Fact]
        public void BountyBrawlIsWonByTheLeaderOnceTheTargetIsReached()
        {
            // 19999 is still short of the target of 20000, so nobody wins.
            Assert.Equal(-1, Winner(Options.GameModes.BountyBrawl, 20000, Ship(0, 15000), Ship(1, 19999)));
            // Both ships have reached the target, and the leader at 22500 in slot 0 wins.
            Assert.Equal(0, Winner(Options.GameModes.BountyBrawl, 20000, Ship(0, 22500), Ship(1, 20000)));
        }
    }
}
