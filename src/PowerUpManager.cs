/*
 * Decides when and which pickups appear on the playfield, keeps them alive for their lifetime,
 * draws them and applies them to players who touch them. A setup step fills per-category token
 * pools, a health pool, a category rotation and the deploy-interval constants. Initialize does
 * this for Horde and for the modes ordered below Horde, and SetupLevelPowerUps does it for each
 * story level and also queues that level's scripted drops. Each Update then counts a shared timer
 * down; when it runs out with at most eight pickups live, one type is chosen and AddPowerUp builds
 * it at a random spot, either on the field or in a delay queue. Story and Horde deal from shuffled
 * category decks, add health through a fractional credit and a low-health helper, and release
 * queued drops, while the other modes pick by weight from the player's frequency settings.
 * Textures and the countdown font come from LoadContent and are read by AddPowerUp and Draw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace World_Destroyers
{
    /// <summary>
    /// All state lives in static fields, so one set of pools, timers and counters serves the whole
    /// game, and each Initialize or SetupLevelPowerUps call starts again from cleared pools.
    /// </summary>
    static class PowerUpManager
    {
        #region Declarations


        /// <summary>
        /// Pickups currently on the field. Update walks it backwards each frame and removes entries
        /// whose Active flag went false on an earlier pass. Its Count also feeds the crowding term
        /// of the interval and the cap of eight checked before each deployment.
        /// </summary>
        static List<PowerUp> PowerupList = new List<PowerUp>();

        /// <summary>
        /// Pickups queued by AddPowerUp with a positive delay. Only the Story and Horde branch of
        /// Update moves entries from here into PowerupList, once their DeployDelay has counted down
        /// to zero or below.
        /// </summary>
        static List<PowerUp> PowerupsToAddList = new List<PowerUp>();

        /// <summary>
        /// Font for the whole-second countdown drawn beside ghosted pickups; loaded in LoadContent.
        /// </summary>
        static SpriteFont powerUpTimerFont;

        
        /// <summary>
        /// Per-category token pools that the deployment methods draw from. Setup methods add to
        /// them and ClearLists empties them. The Story path replaces a list with a shuffled copy,
        /// so an outside reference to one of these lists would go stale. A type listed more than
        /// once gets a larger share of draws.
        /// </summary>
        static List<PowerUpToken> AvailableGunsList = new List<PowerUpToken>();
        static List<PowerUpToken> AvailableLasersList = new List<PowerUpToken>();
        static List<PowerUpToken> AvailableMissilesList = new List<PowerUpToken>();
        static List<PowerUpToken> AvailableTrapsList = new List<PowerUpToken>();
        static List<PowerUpToken> AvailableSupersList = new List<PowerUpToken>();
        /// <summary>
        /// Pool used when the health credit reaches 1. The Story path walks it in order and the DM
        /// path picks from it at random. If it is empty, the credit is spent with nothing chosen.
        /// </summary>
        static List<PowerUpToken> AvailableHealthList = new List<PowerUpToken>();

        /// <summary>
        /// Per-category deal cursors for the Story path, indexed by casting Weapon.WeaponType
        /// values, with five slots matching the five category pools.
        /// </summary>
        static int[] ItemsListPosition = new int[5];

        /// <summary>
        /// Index into PowerupRotationList of the category whose turn is next. Both deployment paths
        /// advance it by one per category turn and wrap it to 0, and the setup methods reset it.
        /// </summary>
        static int RotationCounter = 0;
        /// <summary>
        /// Category order the deployment loop cycles through. Setup methods replace it with a
        /// six-entry list. The "health" entry has no matching branch in either deployment loop, so
        /// a turn that lands on it deals nothing and only moves the rotation on.
        /// </summary>
        static List<String> PowerupRotationList = new List<string>();

        /// <summary>
        /// Number of emergency health drops the Story helper has made since the last reset. The
        /// helper stops once this exceeds three per player, and level 62 starts it at 999.
        /// </summary>
        static int HealthHelperCounter = 0;
        /// <summary>
        /// Selection passes to wait before the helper may act again. It is set to 2 after each
        /// helper drop and reduced by one on every pass of the selection loop.
        /// </summary>
        static int HealthHelperDelayCounter = 0;

        /// <summary>
        /// Fractional credit for health drops. healthRatio is added after each deployment tick, and
        /// when the credit reaches 1 the next pick comes from AvailableHealthList and one unit is
        /// spent.
        /// </summary>
        static float healthCounter = 0;
        /// <summary>
        /// Credit added per deployment tick. It is set by the Horde setups and by
        /// SetupLevelPowerUps; ClearLists and SetupDMPowerups leave it at whatever value it last
        /// held, starting from 0.
        /// </summary>
        static float healthRatio = 0;
        /// <summary>
        /// Round-robin cursor into AvailableHealthList for the Story path. With Health then Shield
        /// in the pool, the accumulator drops alternate between the two.
        /// </summary>
        static int healthTypeCounter = 0;

        /// <summary>
        /// Milliseconds left until the next deployment tick, scaled by PowerUpLevelModifier on the
        /// Story path. It keeps falling below zero while more than eight pickups are live, so the
        /// tick fires on the first frame the count drops back to eight.
        /// </summary>
        static float PowerUpDeployTimer = 0;
        /// <summary>
        /// Last interval computed from the base, extra and exponent values below; the timer is set
        /// to it after each tick.
        /// </summary>
        static float PowerUpDeployInterval = 0;
        /// <summary>
        /// Part of the interval that does not depend on the field: 4000 ms in Horde and Story, and
        /// 4000 divided by powerUpModifier in DM. The formulas then divide it by the player-count
        /// bonus.
        /// </summary>
        static float PowerUpDeployBaseInterval = 0;
        /// <summary>
        /// Crowding penalty: ExtraInterval times (live pickup count) to the power ExpInterval is
        /// added to the interval. With 400 and 1.5, four live pickups add 400 × 8 = 3200 ms, and an
        /// empty field adds nothing.
        /// </summary>
        static float PowerUpDeployExtraInterval = 0;
        static float PowerUpDeployExpInterval = 0;
        /// <summary>
        /// Used on the Story and Horde path only. Elapsed time is multiplied by this value before
        /// it is taken off the timer, so 2 makes pickups arrive twice as often. The same value
        /// divides healthRatio, so health per second follows HealthLevelModifier instead.
        /// </summary>
        public static float PowerUpLevelModifier = 0;
        /// <summary>
        /// Scales the health share. In SetupLevelPowerUps the ratio is HealthLevelModifier /
        /// PowerUpLevelModifier / 5, so 0 means the credit never grows.
        /// </summary>
        public static float HealthLevelModifier = 0;

        /// <summary>
        /// One shared generator for spawn positions, DM health picks, weighted rolls and deck
        /// shuffles.
        /// </summary>
        static Random random = new Random();

        /// <summary>
        /// Running offset added by UniqueDepth; it wraps back to 0 just below 0.0001.
        /// </summary>
        static float uniqueDepthCounter = 0;

        /// <summary>
        /// Makes LoadContent fetch textures and font only on its first call.
        /// </summary>
        static bool isContentLoaded = false;
        /// <summary>
        /// The aura texture is loaded from content and handed to every PowerUp. The per-type icon
        /// textures below are copied from Resources.
        /// </summary>
        static Texture2D PowerupAuraTexture;
        static Texture2D HealthPowerupTexture;
        static Texture2D ShieldPowerupTexture;
        static Texture2D MGPowerupTexture;
        static Texture2D GGPowerupTexture;
        static Texture2D SpreadPowerupTexture;
        static Texture2D BasicLaserPowerupTexture;
        static Texture2D DisruptorPowerupTexture;
        static Texture2D PlasmaPowerupTexture;
        static Texture2D BasicMissilePowerupTexture;
        static Texture2D HomingMissilePowerupTexture;
        static Texture2D SwarmMissilePowerupTexture;
        static Texture2D MinePowerupTexture;
        static Texture2D MagMinePowerupTexture;
        static Texture2D TurretPowerupTexture;
        static Texture2D NukeMissilePowerupTexture;
        static Texture2D DFlowerPowerupTexture;
        static Texture2D VortexPowerupTexture;
        #endregion

        #region Initialization
        /// <summary>
        /// Resets the manager for a new Horde or DM session. It empties every pool and the field,
        /// resets the helper counters, and then fills the pools for the current mode. A mode that
        /// is neither Horde nor ordered below it gets only the reset.
        /// </summary>
        public static void Initialize()
        {
            // The setup methods only add tokens, so without this clear the pools from the previous
            // session would stack up.
            ClearLists();

            HealthHelperCounter = 0;
            HealthHelperDelayCounter = 0;

            if (Options.CurrentGameMode == Options.GameModes.Horde)
            {
                if (Options.IsDemoMode)
                {
                    SetupHordeDemoPowerups();
                }
                else
                {
                    SetupHordePowerups();
                }
            }
            else if (Options.CurrentGameMode < Options.GameModes.Horde)
            {
                // Relies on enum order: every game mode declared before Horde uses the DM setup.
                SetupDMPowerups();
            }
       
            
   
        }

        /// <summary>
        /// Empties the field, the delayed queue, the rotation and all six pools, and rewinds the
        /// deal cursors, the health cursor and the health credit. healthRatio, the modifiers, the
        /// timers and RotationCounter are left for the setup methods to set.
        /// </summary>
        private static void ClearLists()
        {
            PowerupList.Clear();
            PowerupsToAddList.Clear();

            PowerupRotationList.Clear();

            AvailableGunsList.Clear();
            AvailableLasersList.Clear();
            AvailableMissilesList.Clear();
            AvailableTrapsList.Clear();
            AvailableSupersList.Clear();
            AvailableHealthList.Clear();

            // Count() is the LINQ extension over the array, so it yields the array length of 5.
            for (int i = 0; i < ItemsListPosition.Count(); i++)
            {
                // The Story path increments a cursor before reading it, so -2 first becomes -1.
                // That value is out of range, so the deck is shuffled and dealing starts at index
                // 0.
                ItemsListPosition[i] = -2;
            }

            healthTypeCounter = 0;
            healthCounter = 0;
        }


        /// <summary>
        /// Fetches the aura texture and timer font once and copies the icon textures from
        /// Resources. The copy takes whatever the Resources fields hold at the moment of the first
        /// call; later changes there are not seen here.
        /// </summary>
        public static void LoadContent(ContentManager content)
        {
            if (!isContentLoaded)
            {
                PowerupAuraTexture = content.Load<Texture2D>("Textures/Powerup/powerupAura2");

                HealthPowerupTexture = Resources.HealthPowerupTexture;
                ShieldPowerupTexture = Resources.ShieldPowerupTexture;
                MGPowerupTexture = Resources.MGPowerupTexture;
                GGPowerupTexture = Resources.GGPowerupTexture;
                SpreadPowerupTexture = Resources.SpreadPowerupTexture;
                BasicLaserPowerupTexture = Resources.BasicLaserPowerupTexture;
                DisruptorPowerupTexture = Resources.DisruptorPowerupTexture;
                PlasmaPowerupTexture = Resources.PlasmaPowerupTexture;
                BasicMissilePowerupTexture = Resources.BasicMissilePowerupTexture;
                HomingMissilePowerupTexture = Resources.HomingMissilePowerupTexture;
                SwarmMissilePowerupTexture = Resources.SwarmMissilePowerupTexture;
                NukeMissilePowerupTexture = Resources.NukeMissilePowerupTexture;
                DFlowerPowerupTexture = Resources.DFlowerPowerupTexture;
                VortexPowerupTexture = Resources.VortexPowerupTexture;
                MinePowerupTexture = Resources.MinePowerupTexture;
                MagMinePowerupTexture = Resources.MagMinePowerupTexture;
                TurretPowerupTexture = Resources.TurretPowerupTexture;

                powerUpTimerFont = content.Load<SpriteFont>("Fonts/gamefont");

                isContentLoaded = true;
            }
        }
        #endregion

        #region Update and Draw
        /// <summary>
        /// Runs one frame. When isPlaying is set, it first advances the current mode's deployment
        /// logic. It then ages, updates and collision-checks every live pickup, and that second
        /// part runs whether or not isPlaying is set.
        /// </summary>
        public static void Update(GameTime gameTime, bool isPlaying = false)
        {
            if (isPlaying)
            {
                // Story and Horde share one path. Queued drops are released first, so they already
                // count toward the cap and the crowding term in the check that follows.
                if (Options.CurrentGameMode == Options.GameModes.Story || Options.CurrentGameMode == Options.GameModes.Horde)
                {
                    AddPowerupsToList(gameTime, isPlaying);

                    CheckPowerupDeploymentsStory(gameTime);
                }
                else if (Options.CurrentGameMode < Options.GameModes.Horde)
                {
                    CheckPowerupDeploymentsDM(gameTime);
                }
            }

            // Walks backwards so that RemoveAt(i) never shifts an entry that has not been visited
            // yet.
            for (int i = PowerupList.Count() - 1; i >= 0; i--)
            {
                if (PowerupList[i].Active == true)
                {
                    // A pickup whose lifetime has run out is marked inactive but is still updated
                    // and collision-checked this frame. It is removed on the next frame through
                    // the else branch.
                    if (PowerupList[i].LifetimeCounter <= 0)
                    {
                        PowerupList[i].Active = false;
                    }
                    else
                    {
                        PowerupList[i].LifetimeCounter -= gameTime.ElapsedGameTime.Milliseconds;
                    }

                    PowerupList[i].Update(gameTime);

                    // This call works on index i and may set Active to false. The list itself does
                    // not change until the next frame, so the index stays valid.
                    CheckPowerUpCollisions(i);
                }
                else
                {
                    PowerupList.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Draws every live pickup. Queued pickups in PowerupsToAddList are not drawn until they
        /// are released.
        /// </summary>
        public static void Draw(SpriteBatch spriteBatch)
        {
            foreach (PowerUp powerup in PowerupList)
            {
                powerup.Draw(spriteBatch);

                // A ghostTime above 0 also blocks pickup in CheckPowerUpCollisions, so the number
                // counts down to the moment the item can be taken.
                if (powerup.ghostTime > 0)
                {
                    // Truncates ghostTime / 1000 + 1: 2500 ms shows 3, 2000 ms shows 3, and 999 ms
                    // shows 1.
                    string time = ((int)(powerup.ghostTime / 1000 + 1)).ToString();
                    // Drawn 30 px to the right of the pickup's position, at layer depth 0.835,
                    // faded by Info.ghostItemOpacity.
                    spriteBatch.DrawString(powerUpTimerFont, time, powerup.Position + new Vector2(30, 0), Color.White * Info.ghostItemOpacity, 0, Vector2.Zero, 1f, SpriteEffects.None, 0.835f);
                }

            }
        }

        /// <summary>
        /// Counts each queued pickup's DeployDelay down by the frame time and moves it to
        /// PowerupList once the delay is at or below zero. The delay runs in real milliseconds, is
        /// not scaled by PowerUpLevelModifier, and counts from when the pickup was queued. The
        /// spawn position was already fixed at that point.
        /// </summary>
        private static void AddPowerupsToList(GameTime gameTime, bool isPlaying)
        {
            for (int i = PowerupsToAddList.Count() - 1; i >= 0 ; i-- )
            {
                if (isPlaying)
                {
                    // Update only calls this while playing, so the delay drops on every call.
                    PowerupsToAddList[i].DeployDelay -= gameTime.ElapsedGameTime.Milliseconds;
                }

                if (PowerupsToAddList[i].DeployDelay <= 0)
                {
                    PowerupList.Add(PowerupsToAddList[i]);
                    PowerupsToAddList.RemoveAt(i);
                }

            }
        }

        /// <summary>
        /// Queues the fixed extra drops of certain story levels. Each drop goes through AddPowerUp
        /// with a delay, so it lands in PowerupsToAddList and appears that many milliseconds into
        /// the level. The Weapon objects built here serve to supply type values to AddPowerUp.
        /// </summary>
        private static void ScriptPowerUpDeployments(int currentlevel)
        {
            Weapon mg = new Weapon((int)Weapon.Types.MG);
            Weapon gg = new Weapon((int)Weapon.Types.GG);
            Weapon spreadGun = new Weapon((int)Weapon.Types.SpreadGun);
            Weapon basicLaser = new Weapon((int)Weapon.Types.BasicLaser);
            Weapon plasma = new Weapon((int)Weapon.Types.Plasma);
            Weapon disruptor = new Weapon((int)Weapon.Types.Disruptor);
            Weapon basicMissile = new Weapon((int)Weapon.Types.BasicMissile);
            Weapon homingMissile = new Weapon((int)Weapon.Types.HomingMissile);
            Weapon swarmMissile = new Weapon((int)Weapon.Types.SwarmMissile);
            Weapon mine = new Weapon((int)Weapon.Types.Mine);
            Weapon magMine = new Weapon((int)Weapon.Types.MagMine);
            Weapon turret = new Weapon((int)Weapon.Types.Turret);
            Weapon nukeMissile = new Weapon((int)Weapon.Types.NukeMissile);
            Weapon dFlower = new Weapon((int)Weapon.Types.DFlower);
            Weapon vortex = new Weapon((int)Weapon.Types.Vortex);


            if (currentlevel == 5)
            {
                // The loop over NumberOfPlayers queues one copy per player. Copies share the same
                // delay but each gets its own random spot. For example, level 5 gives every player
                // a basic missile at 2 s and a homing missile at 9 s.
                for (int i = 0; i < Options.NumberOfPlayers; i++)
                {
                    AddPowerUp((int)basicMissile.Type, 2000);
                    AddPowerUp((int)homingMissile.Type, 9000);
                }
            }
            if (currentlevel == 8)
            {
                for (int i = 0; i < Options.NumberOfPlayers; i++)
                {
                    AddPowerUp((int)gg.Type, 2000);
                }
            }

            if (currentlevel == 14)
            {
                for (int i = 0; i < Options.NumberOfPlayers; i++)
                {
                    AddPowerUp((int)spreadGun.Type, 2000);
                    AddPowerUp((int)spreadGun.Type, 12000);
                }
            }

            if (currentlevel == 18)
            {
                for (int i = 0; i < Options.NumberOfPlayers; i++)
                {
                    AddPowerUp((int)swarmMissile.Type, 2000);
                    AddPowerUp((int)swarmMissile.Type, 12000);
                }
            }

            if (currentlevel == 23)
            {
                for (int i = 0; i < Options.NumberOfPlayers; i++)
                {
                    AddPowerUp((int)magMine.Type, 12000);
                    AddPowerUp((int)magMine.Type, 22000);
                    AddPowerUp((int)magMine.Type, 32000);
                }
            }

            if (currentlevel == 29)
            {
                for (int i = 0; i < Options.NumberOfPlayers; i++)
                {
                    AddPowerUp((int)disruptor.Type, 2000);
                    AddPowerUp((int)disruptor.Type, 12000);
                }
            }

            if (currentlevel == 30)
            {
                // Level 30 alternates nukes and basic lasers until 150 s. With one player, nukes
                // come at 5000, 17000 and so on up to 149000 ms, thirteen in all, and each laser
                // follows 6000 ms after its nuke. More players shorten both gaps because both are
                // divided by the player count.
                int time = 5000;
                while (time < 150000)
                {
                    AddPowerUp((int)nukeMissile.Type, time);
                    AddPowerUp((int)basicLaser.Type, time + (6000/Options.NumberOfPlayers));
                    time += (12000 / Options.NumberOfPlayers);
                }
            }


            if (currentlevel == 33)
            {
                for (int i = 0; i < Options.NumberOfPlayers; i++)
                {
                    AddPowerUp((int)vortex.Type, 2000);
                }
            }


            if (currentlevel == 34)
            {
                for (int i = 0; i < Options.NumberOfPlayers; i++)
                {
                    // Level 34 pairs a vortex with a nuke at 2, 22, 42 and 62 s for each player.
                    // Because each pair shares the same delay, both pickups of a pair are released
                    // in the same frame.
                    AddPowerUp((int)vortex.Type, 2000);
                    AddPowerUp((int)nukeMissile.Type, 2000);

                    AddPowerUp((int)vortex.Type, 22000);
                    AddPowerUp((int)nukeMissile.Type, 22000);

                    AddPowerUp((int)vortex.Type, 42000);
                    AddPowerUp((int)nukeMissile.Type, 42000);

                    AddPowerUp((int)vortex.Type, 62000);
                    AddPowerUp((int)nukeMissile.Type, 62000);
                }
            }

            if (currentlevel == 35)
            {
                // Level 35 drops plasma from 5 s until just under 100 s. One player gets five
                // drops, at 5000, 25000, 45000, 65000 and 85000 ms.
                int time = 5000;
                while (time < 100000)
                {
                    AddPowerUp((int)plasma.Type, time);
                    time += (20000 / Options.NumberOfPlayers);
                }
            }



            if (currentlevel == 37)
            {
                for (int i = 0; i < Options.NumberOfPlayers; i++)
                {
                    AddPowerUp((int)dFlower.Type, 2000);
                    AddPowerUp((int)dFlower.Type, 15000);
                    AddPowerUp((int)dFlower.Type, 30000);
                    AddPowerUp((int)dFlower.Type, 45000);
                }
            }

            if (currentlevel == 39)
            {
                for (int i = 0; i < Options.NumberOfPlayers; i++)
                {
                    AddPowerUp((int)gg.Type, 2000);
                    AddPowerUp((int)gg.Type, 39500);
                    AddPowerUp((int)gg.Type, 77000);
                }
            }
            
            if (currentlevel == 63)
            {
                for (int i = 0; i < Options.NumberOfPlayers; i++)
                {
                    AddPowerUp((int)plasma.Type, 2000);
                }
            }
        }
        #endregion

        #region User Methods

        /// <summary>
        /// Hands pickup i to a player who overlaps it. Null and warping players are skipped, and a
        /// pickup that is still ghosted cannot be taken. Overlap means the distance between the two
        /// positions is less than the sum of the two collision radii.
        /// </summary>
        private static void CheckPowerUpCollisions(int i)
        {
            foreach(Player player in PlayerManager.PlayerList)
            {
                if (player != null && player.IsPlayerWarping == false)
                {
                    if (Vector2.Distance(PowerupList[i].Position, player.Position) < (player.CollRadius + PowerupList[i].CollRadius) && PowerupList[i].ghostTime <= 0)
                    {
                        // Marking the pickup inactive is what removes it; Update deletes it on its
                        // next pass.
                        PowerupList[i].Active = false;



                        // Relies on every weapon type value lying below SpecialWeapons.Health.
                        // Those pickups go to WeaponsManager together with the picking player's
                        // index.
                        if (PowerupList[i].PowerUpType < (int)WeaponsManager.SpecialWeapons.Health)
                        {
                            WeaponsManager.HandleWeaponPickup(PowerupList[i].WeaponsContained, player.PlayerIndex);
                            AudioManager.PlaySound("pickupPowerup", true);
                        }
                        else if (PowerupList[i].PowerUpType == (int)WeaponsManager.SpecialWeapons.Health)
                        {
                            #region Health

                            // In Horde the heal amount is HordeManager.healthValue rather than
                            // this pickup's HealthBonus, and any health beyond 100 is turned into
                            // score.
                            if (Options.CurrentGameMode == Options.GameModes.Horde)
                            {
                                player.Health += HordeManager.healthValue;

                                if (player.Health > 100)
                                {
                                    int points = 0;
                                    if (Options.CurrentEndlessMode == Options.EndlessModes.Survival)
                                    {
                                        // Excess health is scored relative to healthValue and
                                        // rounded down to a multiple of 50. With healthValue 25
                                        // and 15 points of excess, Survival gives 15 × 5000 / 25 =
                                        // 3000 points and the other modes give 15 × 1500 / 25 =
                                        // 900. Seven points of excess outside Survival give 420,
                                        // which is cut down to 400.
                                        points = (int)((player.Health - 100) * 5000 / HordeManager.healthValue / 50) * 50;
                                    }
                                    else
                                    {
                                        points = (int)((player.Health - 100) * 1500f / HordeManager.healthValue / 50f) * 50;
                                    }
                                    // Shows the bonus at the player's position. The same number is
                                    // then added to PointScore before health is capped at 100.
                                    ScoreBoardManager.AddEnemyScoreDisplay(player.Position, points.ToString(), points, -1, Color.White);
                                    player.PointScore += points;
                                    player.Health = 100;
                                }
                            }
                            else
                            {
                                // Outside Horde the pickup's own HealthBonus applies, capped at
                                // 100; any excess is lost.
                                player.Health += PowerupList[i].HealthBonus;
                                if (player.Health > 100)
                                {
                                    player.Health = 100;
                                }
                            }

                            AudioManager.PlaySound("pickupHealth", true);
                            #endregion
                        }
                        else if (PowerupList[i].PowerUpType == (int)WeaponsManager.SpecialWeapons.Shield)
                        {
                            #region Shield
                            // Shields gain ShieldBonus up to a cap of 100, and this pickup reuses
                            // the health pickup sound.
                            player.Shields += PowerupList[i].ShieldBonus;
                            if (player.Shields > 100)
                            {
                                player.Shields = 100;
                            }

                            AudioManager.PlaySound("pickupHealth", true);
                            #endregion
                        }

                        
                    

                    }
                }
            }

        }

        /// <summary>
        /// Deployment tick for the DM modes. The timer runs in real milliseconds. When it reaches
        /// zero with at most eight pickups live, so that a ninth can appear, a new interval is set
        /// and one type is chosen. If the health credit is 1 or more, that type is a random health
        /// token; otherwise it is a weighted pick from the category whose rotation turn it is.
        /// </summary>
        private static void CheckPowerupDeploymentsDM(GameTime gameTime)
        {
            PowerUpDeployTimer -= gameTime.ElapsedGameTime.Milliseconds;
            if (PowerUpDeployTimer <= 0 && PowerupList.Count <= 8)
            {
                // The interval is base / (1 + PickupBonusPercent × (players − 1)) + 400 ×
                // count^1.5. For example, a base of 4000, two players, a bonus of 0.5 and four
                // live pickups give 4000 / 1.5 + 3200, about 5867 ms. The count is taken before
                // the new pickup is added.
                PowerUpDeployInterval = (
                        PowerUpDeployBaseInterval / (1 + ((Options.PickupBonusPercent) * (Options.NumberOfPlayers - 1))) +
                        (PowerUpDeployExtraInterval * (float)Math.Pow(PowerupList.Count, PowerUpDeployExpInterval))
                        );

                // The timer is set rather than added to, so any overshoot below zero is dropped.
                PowerUpDeployTimer = PowerUpDeployInterval;

                int newTypeInt = -1;
                int attemptCounter = 0;
                // Loops until a type is found. Health passes do not count as attempts, but
                // category turns do, and after seven turns the loop gives up. Seven turns cover
                // the six-entry rotation with one to spare.
                while (newTypeInt == -1)
                {
                    //Health trigger
                    if (healthCounter >= 1)
                    {
                        if (AvailableHealthList.Count > 0)
                        {
                            // Every index is equally likely here; the DM path does not use
                            // healthTypeCounter.
                            int keyIndex = random.Next(0, AvailableHealthList.Count);
                            newTypeInt = AvailableHealthList[keyIndex].Type;
                        }

                        // The credit is spent even when the health pool is empty, and the loop
                        // then falls through to category turns.
                        healthCounter -= 1;
                    }
                    else
                    {
                        if (PowerupRotationList[RotationCounter] == "guns")
                        {
                            if (AvailableGunsList.Count > 0)
                            {
                                // Each category pick here follows the entries' weights, so a type
                                // set to Lots comes four times as often as one set to Few.
                                newTypeInt = PickByWeight(AvailableGunsList);
                            }
                        }
                        else if (PowerupRotationList[RotationCounter] == "lasers")
                        {
                            if (AvailableLasersList.Count > 0)
                            {
                                newTypeInt = PickByWeight(AvailableLasersList);
                            }
                        }
                        else if (PowerupRotationList[RotationCounter] == "missiles")
                        {
                            if (AvailableMissilesList.Count > 0)
                            {
                                newTypeInt = PickByWeight(AvailableMissilesList);
                            }
                        }
                        else if (PowerupRotationList[RotationCounter] == "traps")
                        {
                            if (AvailableTrapsList.Count > 0)
                            {
                                newTypeInt = PickByWeight(AvailableTrapsList);
                            }
                        }
                        else if (PowerupRotationList[RotationCounter] == "supers")
                        {
                            if (AvailableSupersList.Count > 0)
                            {
                                newTypeInt = PickByWeight(AvailableSupersList);
                            }
                        }

                        // The rotation moves on after every category turn, whether or not it found
                        // anything. Its position carries over between ticks, so the next tick
                        // starts at the following category.
                        RotationCounter += 1;
                        if (RotationCounter > PowerupRotationList.Count - 1)
                        {
                            RotationCounter = 0;
                        }

                        attemptCounter += 1;
                        if (attemptCounter > 6)
                        {
                            break;
                        }
                    }

                }

                // Nothing is added if all seven turns came up empty.
                if (newTypeInt > -1)
                {
                    AddPowerUp(newTypeInt);
                }

                // Credit is added once per tick whether or not anything was deployed. With a ratio
                // of 0.2, about every fifth tick becomes a health pick.
                healthCounter += healthRatio;
            }
        }

        /// <summary>
        /// Picks a type from the list with a chance in proportion to its entry's Weight.
        /// </summary>
        private static int PickByWeight(List<PowerUpToken> tokens)
        {
            // Rolls a number in [0, total weight) and subtracts weights in list order until the
            // roll goes negative. With weights 4, 8 and 16 and a roll of 10, the steps are 10 − 4
            // = 6 and then 6 − 8 = −2, so the second token wins. Callers pass only non-empty
            // lists.
            int roll = random.Next(0, tokens.Sum(t => t.Weight));
            foreach (PowerUpToken token in tokens)
            {
                roll -= token.Weight;
                if (roll < 0)
                {
                    return token.Type;
                }
            }
            // Reached only when no subtraction goes negative. That happens when every weight is 0,
            // because Random.Next(0, 0) returns 0, and the last token is then returned.
            return tokens[tokens.Count - 1].Type;
        }

        /// <summary>
        /// Deployment tick for Story and Horde. Unlike the DM path, elapsed time is scaled by
        /// PowerUpLevelModifier and the interval also shrinks with difficulty. An emergency health
        /// helper gets the first chance, health tokens are dealt in order, and categories deal from
        /// shuffled decks instead of picking by weight.
        /// </summary>
        private static void CheckPowerupDeploymentsStory(GameTime gameTime)
        {
            // With PowerUpLevelModifier at 1.5, a 4000 ms interval passes in about 2667 ms of
            // play.
            PowerUpDeployTimer -= gameTime.ElapsedGameTime.Milliseconds * PowerUpLevelModifier;
            if (PowerUpDeployTimer <= 0 && PowerupList.Count <= 8)
            {
                // The interval is base / (1 + (players − 1) × PickupBonusPercent) / (1 +
                // DifficultyBoost × PickupDifficultyBonusPercent) + 400 × count^1.5, rounded half
                // away from zero. With one player and a DifficultyBoost of 0, it is 4000 ms on an
                // empty field, 4400 ms with one live pickup and 7200 ms with four.
                PowerUpDeployInterval = (int)Math.Round(
                        (PowerUpDeployBaseInterval /
                        (1 + (Options.NumberOfPlayers - 1) * Options.PickupBonusPercent) /
                        (1 + (Options.DifficultyBoost * Options.PickupDifficultyBonusPercent)) + 
                        (PowerUpDeployExtraInterval * (float)Math.Pow(PowerupList.Count, PowerUpDeployExpInterval))), MidpointRounding.AwayFromZero
                        );

                PowerUpDeployTimer = PowerUpDeployInterval;

                int newTypeInt = -1;
                int attemptCounter = 0;
                // Lets the helper be considered at most once per tick. A pass in which the helper
                // finds no one in need then falls through to the health credit and the categories.
                bool helpfulDelayFlag = false;
                while (newTypeInt == -1)
                {
                    // The delay counts selection passes, not ticks, so a tick that needs several
                    // passes uses up several steps of it.
                    if (HealthHelperDelayCounter > 0)
                    {
                        HealthHelperDelayCounter -= 1;
                    }


                    // The helper is skipped while its delay is running, after it has already been
                    // considered this tick, and once it has made more than three drops per player
                    // since the last reset.
                    if (HealthHelperDelayCounter <= 0 &&
                        helpfulDelayFlag == false &&
                        HealthHelperCounter <= Options.NumberOfPlayers * 3)
                    {
                        helpfulDelayFlag = true;


                        bool healthExists = false;
                        int healthpowerupcounter = 0;
                        // Only Health pickups already on the field are counted; Shield pickups and
                        // queued drops do not count.
                        foreach (PowerUp powerup in PowerupList)
                        {
                            if (powerup.PowerUpType == (int)WeaponsManager.SpecialWeapons.Health)
                            {
                                healthpowerupcounter += 1;
                            }
                        }
                        // For a solo player, one waiting health pickup is enough for the helper to
                        // hold back; two or more players need at least two.
                        if (healthpowerupcounter > 0 && Options.NumberOfPlayers == 1)
                        {
                            healthExists = true;
                        }
                        else if (healthpowerupcounter >= 2 && Options.NumberOfPlayers >= 2)
                        {
                            healthExists = true;
                        }

                        if (!healthExists)
                        {
                            // The first active, living player found with 30 health or less
                            // triggers a helper drop. Because the delay is then 2, the first pass
                            // of the next tick skips the helper, so usually at least one ordinary
                            // pick comes between two helper drops.
                            foreach (Player player in PlayerManager.PlayerList)
                            {
                                if (player != null)
                                {
                                    if (player.Active == true && player.Dead == false && player.Health <= 30)
                                    {
                                        // The type is the literal 51 rather than a value taken
                                        // from AvailableHealthList, so this drop happens even when
                                        // that pool is empty.
                                        newTypeInt = 51;
                                        // This delay and HealthHelperCounter are reset by Initialize
                                        // and SetupLevelPowerUps.
                                        HealthHelperDelayCounter = 2; 
                                        HealthHelperCounter += 1;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    //Health trigger
                    else if (healthCounter >= 1)
                    {
                        if (AvailableHealthList.Count > 0)
                        {
                            // Health tokens are dealt in list order and wrap around, unlike the
                            // random pick on the DM path.
                            newTypeInt = AvailableHealthList[healthTypeCounter].Type;

                            healthTypeCounter += 1;
                            if (healthTypeCounter > AvailableHealthList.Count - 1)
                            {
                                healthTypeCounter = 0;
                            }
                        }
                        // The credit is spent even when the pool is empty; level 42 empties it on
                        // purpose.
                        healthCounter -= 1;
                    }
                    else
                    {
                        if (PowerupRotationList[RotationCounter] == "guns")
                        {
                            if (AvailableGunsList.Count > 0)
                            {
                                // Each category is dealt like a deck. The cursor moves one step,
                                // and when it runs past either end the list is reshuffled and
                                // dealing restarts at 0, so every token comes up once per shuffle.
                                // With three guns the deals go 0, 1, 2, reshuffle, 0, and so on.
                                // Duplicate tokens, as on level 14, deal that type more than once
                                // per deck.
                                ItemsListPosition[(int)Weapon.WeaponType.Gun] += 1;
                                if (ItemsListPosition[(int)Weapon.WeaponType.Gun] < 0 || ItemsListPosition[(int)Weapon.WeaponType.Gun] >= AvailableGunsList.Count)
                                {
                                    // OrderBy with a random key per element produces a shuffled
                                    // copy, and the field is pointed at that copy.
                                    AvailableGunsList = AvailableGunsList.OrderBy(x => random.Next()).ToList<PowerUpToken>();
                                    ItemsListPosition[(int)Weapon.WeaponType.Gun] = 0;
                                }
                                // Indexes the list the cursor was just checked against, which may
                                // be the freshly shuffled copy.
                                newTypeInt = AvailableGunsList[ItemsListPosition[(int)Weapon.WeaponType.Gun]].Type;
                            }
                        }
                        else if (PowerupRotationList[RotationCounter] == "lasers")
                        {
                            if (AvailableLasersList.Count > 0)
                            {
                                ItemsListPosition[(int)Weapon.WeaponType.Laser] += 1;
                                if (ItemsListPosition[(int)Weapon.WeaponType.Laser] < 0 || ItemsListPosition[(int)Weapon.WeaponType.Laser] >= AvailableLasersList.Count)
                                {
                                    AvailableLasersList = AvailableLasersList.OrderBy(x => random.Next()).ToList<PowerUpToken>();
                                    ItemsListPosition[(int)Weapon.WeaponType.Laser] = 0;
                                }
                                newTypeInt = AvailableLasersList[ItemsListPosition[(int)Weapon.WeaponType.Laser]].Type;
                            }
                        }
                        else if (PowerupRotationList[RotationCounter] == "missiles")
                        {
                            if (AvailableMissilesList.Count > 0)
                            {
                                ItemsListPosition[(int)Weapon.WeaponType.Missile] += 1;
                                if (ItemsListPosition[(int)Weapon.WeaponType.Missile] < 0 || ItemsListPosition[(int)Weapon.WeaponType.Missile] >= AvailableMissilesList.Count)
                                {
                                    AvailableMissilesList = AvailableMissilesList.OrderBy(x => random.Next()).ToList<PowerUpToken>();
                                    ItemsListPosition[(int)Weapon.WeaponType.Missile] = 0;
                                }
                                newTypeInt = AvailableMissilesList[ItemsListPosition[(int)Weapon.WeaponType.Missile]].Type;
                            }
                        }
                        else if (PowerupRotationList[RotationCounter] == "traps")
                        {
                            if (AvailableTrapsList.Count > 0)
                            {
                                ItemsListPosition[(int)Weapon.WeaponType.Trap] += 1;
                                if (ItemsListPosition[(int)Weapon.WeaponType.Trap] < 0 || ItemsListPosition[(int)Weapon.WeaponType.Trap] >= AvailableTrapsList.Count)
                                {
                                    AvailableTrapsList = AvailableTrapsList.OrderBy(x => random.Next()).ToList<PowerUpToken>();
                                    ItemsListPosition[(int)Weapon.WeaponType.Trap] = 0;
                                }
                                newTypeInt = AvailableTrapsList[ItemsListPosition[(int)Weapon.WeaponType.Trap]].Type;
                            }
                        }
                        else if (PowerupRotationList[RotationCounter] == "supers")
                        {
                            if (AvailableSupersList.Count > 0)
                            {
                                ItemsListPosition[(int)Weapon.WeaponType.Super] += 1;
                                if (ItemsListPosition[(int)Weapon.WeaponType.Super] < 0 || ItemsListPosition[(int)Weapon.WeaponType.Super] >= AvailableSupersList.Count)
                                {
                                    AvailableSupersList = AvailableSupersList.OrderBy(x => random.Next()).ToList<PowerUpToken>();
                                    ItemsListPosition[(int)Weapon.WeaponType.Super] = 0;
                                }
                                newTypeInt = AvailableSupersList[ItemsListPosition[(int)Weapon.WeaponType.Super]].Type;
                            }
                        }

                        // Same rotation and seven-turn limit as the DM path; the "health" entry
                        // and empty pools use up turns.
                        RotationCounter += 1;
                        if (RotationCounter > PowerupRotationList.Count - 1)
                        {
                            RotationCounter = 0;
                        }

                        attemptCounter += 1;
                        if (attemptCounter > 6)
                        {
                            break;
                        }
                    }

                }

                if (newTypeInt > -1)
                {
                    AddPowerUp(newTypeInt);
                }

            
                    // The credit grows once per tick whether or not anything was added.
                    healthCounter += healthRatio;
                
            }
        }

        /// <summary>
        /// Builds one pickup of the given type at a random spot. It goes on the field at once, or,
        /// for a positive delay, into the queue until AddPowerupsToList releases it. Every type
        /// uses the same animation settings and base depth; only the texture differs.
        /// </summary>
        public static void AddPowerUp(int powerUpType, float deployDelay = 0)
        {
            // Random.Next excludes its upper bound, so X lies in 100 to 1819 and Y in 100 to 979.
            // The spot is fixed here even for delayed drops, and it ignores players and other
            // pickups.
            Vector2 powerUpPosition = new Vector2(random.Next(100, 1820), random.Next(100, 980));
            // A type that matches none of the branches below reaches the PowerUp constructor with
            // this Animation never initialized.
            Animation powerUpAnim = new Animation();

            if (powerUpType == (int)Weapon.Types.MG)
            {
                    powerUpAnim.Initialize(MGPowerupTexture, Vector2.Zero,
                        new Vector2(40, 40), 81, 81, 60, 30, -1, -1, Color.White, 1f, true, UniqueDepth(.75f), 20);
            }
            else if (powerUpType == (int)Weapon.Types.GG)
            {
                powerUpAnim.Initialize(GGPowerupTexture, Vector2.Zero,
                    new Vector2(40, 40), 81, 81, 60, 30, -1, -1, Color.White, 1f, true, UniqueDepth(.75f), 20);
            }
            else if (powerUpType == (int)Weapon.Types.SpreadGun)
            {
                powerUpAnim.Initialize(SpreadPowerupTexture, Vector2.Zero,
                    new Vector2(40, 40), 81, 81, 60, 30, -1, -1, Color.White, 1f, true, UniqueDepth(.75f), 20);
            }
            else if (powerUpType == (int)Weapon.Types.BasicLaser)
            {
                powerUpAnim.Initialize(BasicLaserPowerupTexture, Vector2.Zero,
                    new Vector2(40, 40), 81, 81, 60, 30, -1, -1, Color.White, 1f, true, UniqueDepth(.75f), 20);
            }
            else if (powerUpType == (int)Weapon.Types.Plasma)
            {
                powerUpAnim.Initialize(PlasmaPowerupTexture, Vector2.Zero,
                    new Vector2(40, 40), 81, 81, 60, 30, -1, -1, Color.White, 1f, true, UniqueDepth(.75f), 20);
            }
            else if (powerUpType == (int)Weapon.Types.Disruptor)
            {
                powerUpAnim.Initialize(DisruptorPowerupTexture, Vector2.Zero,
                    new Vector2(40, 40), 81, 81, 60, 30, -1, -1, Color.White, 1f, true, UniqueDepth(.75f), 20);
            }
            else if (powerUpType == (int)Weapon.Types.BasicMissile)
            {
                powerUpAnim.Initialize(BasicMissilePowerupTexture, Vector2.Zero,
                    new Vector2(40, 40), 81, 81, 60, 30, -1, -1, Color.White, 1f, true, UniqueDepth(.75f), 20);
            }
            else if (powerUpType == (int)Weapon.Types.HomingMissile)
            {
                powerUpAnim.Initialize(HomingMissilePowerupTexture, Vector2.Zero,
                    new Vector2(40, 40), 81, 81, 60, 30, -1, -1, Color.White, 1f, true, UniqueDepth(.75f), 20);
            }
            else if (powerUpType == (int)Weapon.Types.SwarmMissile)
            {
                powerUpAnim.Initialize(SwarmMissilePowerupTexture, Vector2.Zero,
                    new Vector2(40, 40), 81, 81, 60, 30, -1, -1, Color.White, 1f, true, UniqueDepth(.75f), 20);
            }
            else if (powerUpType == (int)Weapon.Types.Mine)
            {
                powerUpAnim.Initialize(MinePowerupTexture, Vector2.Zero,
                    new Vector2(40, 40), 81, 81, 60, 30, -1, -1, Color.White, 1f, true, UniqueDepth(.75f), 20);
            }
            else if (powerUpType == (int)Weapon.Types.MagMine)
            {
                powerUpAnim.Initialize(MagMinePowerupTexture, Vector2.Zero,
                    new Vector2(40, 40), 81, 81, 60, 30, -1, -1, Color.White, 1f, true, UniqueDepth(.75f), 20);
            }
            else if (powerUpType == (int)Weapon.Types.Turret)
            {
                powerUpAnim.Initialize(TurretPowerupTexture, Vector2.Zero,
                    new Vector2(40, 40), 81, 81, 60, 30, -1, -1, Color.White, 1f, true, UniqueDepth(.75f), 20);
            }
            else if (powerUpType == (int)Weapon.Types.NukeMissile)
            {
                powerUpAnim.Initialize(NukeMissilePowerupTexture, Vector2.Zero,
                    new Vector2(40, 40), 81, 81, 60, 30, -1, -1, Color.White, 1f, true, UniqueDepth(.75f), 20);
            }
            else if (powerUpType == (int)Weapon.Types.DFlower)
            {
                powerUpAnim.Initialize(DFlowerPowerupTexture, Vector2.Zero,
                    new Vector2(40, 40), 81, 81, 60, 30, -1, -1, Color.White, 1f, true, UniqueDepth(.75f), 20);
            }
            else if (powerUpType == (int)Weapon.Types.Vortex)
            {
                powerUpAnim.Initialize(VortexPowerupTexture, Vector2.Zero,
                    new Vector2(40, 40), 81, 81, 60, 30, -1, -1, Color.White, 1f, true, UniqueDepth(.75f), 20);
            }
            else if (powerUpType == (int)WeaponsManager.SpecialWeapons.Health)
            {
                powerUpAnim.Initialize(HealthPowerupTexture, Vector2.Zero,
                    new Vector2(40, 40), 81, 81, 60, 30, -1, -1, Color.White, 1f, true, UniqueDepth(.75f), 20);
            }
            else if (powerUpType == (int)WeaponsManager.SpecialWeapons.Shield)
            {
                powerUpAnim.Initialize(ShieldPowerupTexture, Vector2.Zero,
                    new Vector2(40, 40), 81, 81, 60, 30, -1, -1, Color.White, 1f, true, UniqueDepth(.75f), 20);
            }

            PowerUp newPowerup = new PowerUp(powerUpAnim, PowerupAuraTexture, powerUpPosition, Vector2.Zero, powerUpType, deployDelay);

            // A zero or negative delay puts the pickup straight onto the field.
            if (deployDelay > 0)
            {
                PowerupsToAddList.Add(newPowerup);
            }
            else
            {
                PowerupList.Add(newPowerup);
            }
        }

        /// <summary>
        /// Returns depth plus a creeping offset. Successive calls with 0.75 give about 0.7500001,
        /// then 0.7500002, and so on, wrapping after about a thousand calls. Distinct depths give
        /// overlapping pickups a fixed draw order when the batch sorts by depth.
        /// </summary>
        private static float UniqueDepth(float depth)
        {
            uniqueDepthCounter += .0000001f;
            if (uniqueDepthCounter >= .0000999f)
            {
                uniqueDepthCounter = 0;
            }
            depth += uniqueDepthCounter;
            return depth;
        }

        /// <summary>
        /// Fills the Horde pools for demo mode. Timing, rotation and health setup are the same as
        /// in SetupHordePowerups, but the weapon set is smaller: one laser type, one trap type and
        /// no supers, so supers turns always come up empty.
        /// </summary>
        private static void SetupHordeDemoPowerups()
        {
            RotationCounter = 0;

            Weapon mg = new Weapon((int)Weapon.Types.MG);
            Weapon gg = new Weapon((int)Weapon.Types.GG);
            Weapon spreadGun = new Weapon((int)Weapon.Types.SpreadGun);
            Weapon basicLaser = new Weapon((int)Weapon.Types.BasicLaser);
            Weapon plasma = new Weapon((int)Weapon.Types.Plasma);
            Weapon disruptor = new Weapon((int)Weapon.Types.Disruptor);
            Weapon basicMissile = new Weapon((int)Weapon.Types.BasicMissile);
            Weapon homingMissile = new Weapon((int)Weapon.Types.HomingMissile);
            Weapon swarmMissile = new Weapon((int)Weapon.Types.SwarmMissile);
            Weapon mine = new Weapon((int)Weapon.Types.Mine);
            Weapon magMine = new Weapon((int)Weapon.Types.MagMine);
            Weapon turret = new Weapon((int)Weapon.Types.Turret);
            Weapon nukeMissile = new Weapon((int)Weapon.Types.NukeMissile);
            Weapon dFlower = new Weapon((int)Weapon.Types.DFlower);
            Weapon vortex = new Weapon((int)Weapon.Types.Vortex);

            AvailableHealthList.Add(new PowerUpToken((int)WeaponsManager.SpecialWeapons.Health, 10));
            AvailableHealthList.Add(new PowerUpToken((int)WeaponsManager.SpecialWeapons.Shield, 10));


            // Story-path constants: a 4000 ms base plus 400 × count^1.5 for crowding.
            PowerUpDeployBaseInterval = 4000;
            PowerUpDeployExtraInterval = 400;
            PowerUpDeployExpInterval = 1.5f;

            // The first tick comes one full base interval after setup, measured in scaled time.
            PowerUpDeployInterval = PowerUpDeployBaseInterval;
            PowerUpDeployTimer = PowerUpDeployInterval;

            PowerupRotationList = new List<string>(new string[] { "guns", "missiles", "lasers", "traps", "supers", "health" });

            // Horde uses the Story deployment path, so this modifier scales its timer. The health
            // ratios come to 0.15 for Horde, 0.16 for Fighters and 0.25 for Survival. An endless
            // mode not listed here keeps the previous values.
            if (Options.CurrentEndlessMode == Options.EndlessModes.Horde)
            {
                PowerUpLevelModifier = 2f;
                HealthLevelModifier = 1.5f;
                healthRatio = HealthLevelModifier / PowerUpLevelModifier / 5;
            }
            else if (Options.CurrentEndlessMode == Options.EndlessModes.Fighters)
            {
                PowerUpLevelModifier = 1.25f;
                HealthLevelModifier = 1.0f;
                healthRatio = HealthLevelModifier / PowerUpLevelModifier / 5;
            }
            else if (Options.CurrentEndlessMode == Options.EndlessModes.Survival)
            {
                PowerUpLevelModifier = 1.2f;
                HealthLevelModifier = 1.2f;
                healthRatio = HealthLevelModifier / PowerUpLevelModifier / 4;

            }


            AvailableGunsList.Add(new PowerUpToken(mg.Type, 10));
            AvailableGunsList.Add(new PowerUpToken(gg.Type, 10));
            AvailableGunsList.Add(new PowerUpToken(spreadGun.Type, 10));

            AvailableLasersList.Add(new PowerUpToken(basicLaser.Type, 10));

            AvailableMissilesList.Add(new PowerUpToken(basicMissile.Type, 10));
            AvailableMissilesList.Add(new PowerUpToken(homingMissile.Type, 10));
            AvailableMissilesList.Add(new PowerUpToken(swarmMissile.Type, 10));

            AvailableTrapsList.Add(new PowerUpToken(mine.Type, 10));

        }

        /// <summary>
        /// Fills the Horde pools with all three types in each of the five categories, leaving
        /// supers empty in Survival. Deployment then runs through CheckPowerupDeploymentsStory,
        /// paced by the endless-mode modifiers set below.
        /// </summary>
        private static void SetupHordePowerups()
        {
            RotationCounter = 0;

            Weapon mg = new Weapon((int)Weapon.Types.MG);
            Weapon gg = new Weapon((int)Weapon.Types.GG);
            Weapon spreadGun = new Weapon((int)Weapon.Types.SpreadGun);
            Weapon basicLaser = new Weapon((int)Weapon.Types.BasicLaser);
            Weapon plasma = new Weapon((int)Weapon.Types.Plasma);
            Weapon disruptor = new Weapon((int)Weapon.Types.Disruptor);
            Weapon basicMissile = new Weapon((int)Weapon.Types.BasicMissile);
            Weapon homingMissile = new Weapon((int)Weapon.Types.HomingMissile);
            Weapon swarmMissile = new Weapon((int)Weapon.Types.SwarmMissile);
            Weapon mine = new Weapon((int)Weapon.Types.Mine);
            Weapon magMine = new Weapon((int)Weapon.Types.MagMine);
            Weapon turret = new Weapon((int)Weapon.Types.Turret);
            Weapon nukeMissile = new Weapon((int)Weapon.Types.NukeMissile);
            Weapon dFlower = new Weapon((int)Weapon.Types.DFlower);
            Weapon vortex = new Weapon((int)Weapon.Types.Vortex);

            AvailableHealthList.Add(new PowerUpToken((int)WeaponsManager.SpecialWeapons.Health, 10));
            AvailableHealthList.Add(new PowerUpToken((int)WeaponsManager.SpecialWeapons.Shield, 10));

            PowerUpDeployBaseInterval = 4000;
            PowerUpDeployExtraInterval = 400;
            PowerUpDeployExpInterval = 1.5f;

            PowerUpDeployInterval = PowerUpDeployBaseInterval;
            PowerUpDeployTimer = PowerUpDeployInterval;

            PowerupRotationList = new List<string>(new string[] { "guns", "missiles", "lasers", "traps", "supers", "health" });

            // ClearLists has reset the health credit to 0, so at Horde's ratio of 0.15 the first
            // health pick comes around the eighth tick.
            if (Options.CurrentEndlessMode == Options.EndlessModes.Horde)
            {
                PowerUpLevelModifier = 2f;
                HealthLevelModifier = 1.5f;
                healthRatio = HealthLevelModifier / PowerUpLevelModifier / 5;
            }
            else if (Options.CurrentEndlessMode == Options.EndlessModes.Fighters)
            {
                PowerUpLevelModifier = 1.25f;
                HealthLevelModifier = 1.0f;
                healthRatio = HealthLevelModifier / PowerUpLevelModifier / 5;
            }
            else if (Options.CurrentEndlessMode == Options.EndlessModes.Survival)
            {
                PowerUpLevelModifier = 1.2f;
                HealthLevelModifier = 1.2f;
                healthRatio = HealthLevelModifier / PowerUpLevelModifier / 4;

            }

            AvailableGunsList.Add(new PowerUpToken(mg.Type, 10));
            AvailableGunsList.Add(new PowerUpToken(gg.Type, 10));
            AvailableGunsList.Add(new PowerUpToken(spreadGun.Type, 10));

            AvailableLasersList.Add(new PowerUpToken(basicLaser.Type, 10));
            AvailableLasersList.Add(new PowerUpToken(plasma.Type, 10));
            AvailableLasersList.Add(new PowerUpToken(disruptor.Type, 10));

            AvailableMissilesList.Add(new PowerUpToken(basicMissile.Type, 10));
            AvailableMissilesList.Add(new PowerUpToken(homingMissile.Type, 10));
            AvailableMissilesList.Add(new PowerUpToken(swarmMissile.Type, 10));

            AvailableTrapsList.Add(new PowerUpToken(mine.Type, 10));
            AvailableTrapsList.Add(new PowerUpToken(magMine.Type, 10));
            AvailableTrapsList.Add(new PowerUpToken(turret.Type, 10));

            // Survival gets no supers tokens, so its supers turns pass with nothing found.
            if (Options.CurrentEndlessMode != Options.EndlessModes.Survival)
            {
                AvailableSupersList.Add(new PowerUpToken(nukeMissile.Type, 10));
                AvailableSupersList.Add(new PowerUpToken(dFlower.Type, 10));
                AvailableSupersList.Add(new PowerUpToken(vortex.Type, 10));
            }
        }

        /// <summary>
        /// Fills the DM pools from the player's per-weapon frequency settings. Each weapon not set
        /// to Off becomes one token weighted by findWeight, and the base interval follows
        /// powerUpModifier. No health tokens are added here.
        /// </summary>
        private static void SetupDMPowerups()
        {
            RotationCounter = 0;

            Weapon mg = new Weapon((int)Weapon.Types.MG);
            Weapon gg = new Weapon((int)Weapon.Types.GG);
            Weapon spreadGun = new Weapon((int)Weapon.Types.SpreadGun);
            Weapon basicLaser = new Weapon((int)Weapon.Types.BasicLaser);
            Weapon plasma = new Weapon((int)Weapon.Types.Plasma);
            Weapon disruptor = new Weapon((int)Weapon.Types.Disruptor);
            Weapon basicMissile = new Weapon((int)Weapon.Types.BasicMissile);
            Weapon homingMissile = new Weapon((int)Weapon.Types.HomingMissile);
            Weapon swarmMissile = new Weapon((int)Weapon.Types.SwarmMissile);
            Weapon mine = new Weapon((int)Weapon.Types.Mine);
            Weapon magMine = new Weapon((int)Weapon.Types.MagMine);
            Weapon turret = new Weapon((int)Weapon.Types.Turret);
            Weapon nukeMissile = new Weapon((int)Weapon.Types.NukeMissile);
            Weapon dFlower = new Weapon((int)Weapon.Types.DFlower);
            Weapon vortex = new Weapon((int)Weapon.Types.Vortex);

            // A modifier of 0 or below gives a base of 1,000,000,000 ms, about 11.6 days, and also
            // avoids dividing by zero. Otherwise a modifier of 2, for example, halves the base to
            // 2000 ms.
            if (Options.powerUpModifier <= 0)
            {
                PowerUpDeployBaseInterval = 1000000000;
            }
            else
            {
                PowerUpDeployBaseInterval = 4000/Options.powerUpModifier;
            }
            // The crowding term is the same as in the other modes.
            PowerUpDeployExtraInterval = 400;
            PowerUpDeployExpInterval = 1.5f;

            PowerUpDeployInterval = PowerUpDeployBaseInterval;
            PowerUpDeployTimer = PowerUpDeployInterval;

            PowerupRotationList = new List<string>(new string[] { "guns", "missiles", "lasers", "traps", "supers", "health" });


            // Weapons
            if (Options.thisWeaponFreq[(int)WeaponsManager.Guns.MG] > Options.WeaponFreq.Off)
            {
                // thisWeaponFreq is indexed by casting values of the per-category WeaponsManager
                // enums; the weight comes from the same slot that passed the Off check.
                AvailableGunsList.Add(new PowerUpToken(mg.Type, findWeight(Options.thisWeaponFreq[(int)WeaponsManager.Guns.MG])));
            }
            if (Options.thisWeaponFreq[(int)WeaponsManager.Guns.GG] > Options.WeaponFreq.Off)
            {
                AvailableGunsList.Add(new PowerUpToken(gg.Type, findWeight(Options.thisWeaponFreq[(int)WeaponsManager.Guns.GG])));
            }
            if (Options.thisWeaponFreq[(int)WeaponsManager.Guns.SpreadGun] > Options.WeaponFreq.Off)
            {
                AvailableGunsList.Add(new PowerUpToken(spreadGun.Type, findWeight(Options.thisWeaponFreq[(int)WeaponsManager.Guns.SpreadGun])));
            }



            if (Options.thisWeaponFreq[(int)WeaponsManager.Lasers.BasicLaser] > Options.WeaponFreq.Off)
            {
                AvailableLasersList.Add(new PowerUpToken(basicLaser.Type, findWeight(Options.thisWeaponFreq[(int)WeaponsManager.Lasers.BasicLaser])));
            }
            if (Options.thisWeaponFreq[(int)WeaponsManager.Lasers.Plasma] > Options.WeaponFreq.Off)
            {
                AvailableLasersList.Add(new PowerUpToken(plasma.Type, findWeight(Options.thisWeaponFreq[(int)WeaponsManager.Lasers.Plasma])));
            }
            if (Options.thisWeaponFreq[(int)WeaponsManager.Lasers.Disruptor] > Options.WeaponFreq.Off)
            {
                AvailableLasersList.Add(new PowerUpToken(disruptor.Type, findWeight(Options.thisWeaponFreq[(int)WeaponsManager.Lasers.Disruptor])));
            }



            if (Options.thisWeaponFreq[(int)WeaponsManager.Missiles.BasicMissile] > Options.WeaponFreq.Off)
            {
                AvailableMissilesList.Add(new PowerUpToken(basicMissile.Type, findWeight(Options.thisWeaponFreq[(int)WeaponsManager.Missiles.BasicMissile])));
            }
            if (Options.thisWeaponFreq[(int)WeaponsManager.Missiles.HomingMissile] > Options.WeaponFreq.Off)
            {
                AvailableMissilesList.Add(new PowerUpToken(homingMissile.Type, findWeight(Options.thisWeaponFreq[(int)WeaponsManager.Missiles.HomingMissile])));
            }
            if (Options.thisWeaponFreq[(int)WeaponsManager.Missiles.SwarmMissile] > Options.WeaponFreq.Off)
            {
                AvailableMissilesList.Add(new PowerUpToken(swarmMissile.Type, findWeight(Options.thisWeaponFreq[(int)WeaponsManager.Missiles.SwarmMissile])));
            }



            if (Options.thisWeaponFreq[(int)WeaponsManager.Mines.Mine] > Options.WeaponFreq.Off)
            {
                AvailableTrapsList.Add(new PowerUpToken(mine.Type, findWeight(Options.thisWeaponFreq[(int)WeaponsManager.Mines.Mine])));
            }
            if (Options.thisWeaponFreq[(int)WeaponsManager.Mines.MagMine] > Options.WeaponFreq.Off)
            {
                AvailableTrapsList.Add(new PowerUpToken(magMine.Type, findWeight(Options.thisWeaponFreq[(int)WeaponsManager.Mines.MagMine])));
            }
            if (Options.thisWeaponFreq[(int)WeaponsManager.Mines.Turret] > Options.WeaponFreq.Off)
            {
                AvailableTrapsList.Add(new PowerUpToken(turret.Type, findWeight(Options.thisWeaponFreq[(int)WeaponsManager.Mines.Turret])));
            }



            if (Options.thisWeaponFreq[(int)WeaponsManager.Supers.NukeMissile] > Options.WeaponFreq.Off)
            {
                AvailableSupersList.Add(new PowerUpToken(nukeMissile.Type, findWeight(Options.thisWeaponFreq[(int)WeaponsManager.Supers.NukeMissile])));
            }
            if (Options.thisWeaponFreq[(int)WeaponsManager.Supers.DFlower] > Options.WeaponFreq.Off)
            {
                AvailableSupersList.Add(new PowerUpToken(dFlower.Type, findWeight(Options.thisWeaponFreq[(int)WeaponsManager.Supers.DFlower])));
            }
            if (Options.thisWeaponFreq[(int)WeaponsManager.Supers.Vortex] > Options.WeaponFreq.Off)
            {
                AvailableSupersList.Add(new PowerUpToken(vortex.Type, findWeight(Options.thisWeaponFreq[(int)WeaponsManager.Supers.Vortex])));
            }
        }

        /// <summary>
        /// Maps a frequency setting to a token weight: Off gives 0, Few 4, Some 8 and Lots 16, and
        /// any other value gives 0. Some is twice Few, and Lots is twice Some.
        /// </summary>
        private static int findWeight(Options.WeaponFreq weaponFreq)
        {
            int powerupWeight = 0; ;
            switch (weaponFreq)
            {
                case Options.WeaponFreq.Off:
                    powerupWeight = 0;
                    break;
                case Options.WeaponFreq.Few:
                    powerupWeight = 4;
                    break;
                case Options.WeaponFreq.Some:
                    powerupWeight = 8;
                    break;
                case Options.WeaponFreq.Lots:
                    powerupWeight = 16;
                    break;
            }
            return powerupWeight;
        }



        /// <summary>
        /// Prepares the Story pools for one level. It clears everything, queues the level's
        /// scripted drops, and resets the helper, the rotation and the timer. It then sets the
        /// health pool, the two modifiers and the category pools for the level, and finally derives
        /// the health credit. A non-null customLevelWeapons supplies the weapon pools instead of
        /// the level's built-in lists.
        /// </summary>
        public static void SetupLevelPowerUps(int currentlevel, CustomLevelWeapons customLevelWeapons = null)
        {
            ClearLists();

            // Must come after ClearLists, which would otherwise wipe the queued drops.
            ScriptPowerUpDeployments(currentlevel);

            HealthHelperCounter = 0;
            // 999 is more than three per player for any player count below 333, so the helper
            // never fires on level 62.
            if (currentlevel == 62)
            {
                HealthHelperCounter = 999;
            }

            HealthHelperDelayCounter = 0;

            // Combined with the list set below, each level's first category turn is guns.
            RotationCounter = 0;

            Weapon mg = new Weapon((int)Weapon.Types.MG);
            Weapon gg = new Weapon((int)Weapon.Types.GG);
            Weapon spreadGun = new Weapon((int)Weapon.Types.SpreadGun);
            Weapon basicLaser = new Weapon((int)Weapon.Types.BasicLaser);
            Weapon plasma = new Weapon((int)Weapon.Types.Plasma);
            Weapon disruptor = new Weapon((int)Weapon.Types.Disruptor);
            Weapon basicMissile = new Weapon((int)Weapon.Types.BasicMissile);
            Weapon homingMissile = new Weapon((int)Weapon.Types.HomingMissile);
            Weapon swarmMissile = new Weapon((int)Weapon.Types.SwarmMissile);
            Weapon mine = new Weapon((int)Weapon.Types.Mine);
            Weapon magMine = new Weapon((int)Weapon.Types.MagMine);
            Weapon turret = new Weapon((int)Weapon.Types.Turret);
            Weapon nukeMissile = new Weapon((int)Weapon.Types.NukeMissile);
            Weapon dFlower = new Weapon((int)Weapon.Types.DFlower);
            Weapon vortex = new Weapon((int)Weapon.Types.Vortex);



            PowerUpDeployBaseInterval = 4000;
            PowerUpDeployExtraInterval = 400;
            PowerUpDeployExpInterval = 1.5f;

            // The first tick comes one base interval into the level, measured in scaled time.
            PowerUpDeployInterval = PowerUpDeployBaseInterval;
            PowerUpDeployTimer = PowerUpDeployInterval;

            PowerupRotationList = new List<string>(new string[] { "guns", "missiles", "lasers", "traps", "supers", "health" });

            // Built-in levels always get Health, and from level 3 on they get Shield as well.
            if (customLevelWeapons == null)
            {
                AvailableHealthList.Add(new PowerUpToken((int)WeaponsManager.SpecialWeapons.Health, 10));
                if (currentlevel >= 3)
                {
                    AvailableHealthList.Add(new PowerUpToken((int)WeaponsManager.SpecialWeapons.Shield, 10));
                }
            }


            // These are the defaults for levels whose branch sets no modifiers, such as the empty
            // branches for 6, 11, 16 and others. Those levels have no category tokens, so only the
            // health credit and the helper can produce a pickup there.
            PowerUpLevelModifier = 1;
            HealthLevelModifier = 1;



            // Starts the first if chain, which covers the custom-weapons case and levels 0 to 12.
            // A custom list replaces the built-in lists only within this chain.
            if (customLevelWeapons != null)
            {
                // Custom levels always get both Health and Shield, whatever the level number.
                AvailableHealthList.Add(new PowerUpToken((int)WeaponsManager.SpecialWeapons.Health, 10));
                AvailableHealthList.Add(new PowerUpToken((int)WeaponsManager.SpecialWeapons.Shield, 10));

                // Item2 and Item3 of each entry are not read. Types are sorted into pools by value
                // range, so the order of Weapon.Types must keep each category contiguous: up to
                // SpreadGun are guns, then lasers up to Disruptor, missiles up to SwarmMissile,
                // traps up to Turret and supers up to Vortex. Anything above Vortex is dropped.
                foreach (Tuple<Weapon, bool, bool> weapon in customLevelWeapons.weaponsList)
                {
                    if (weapon.Item1.Type <= (int)Weapon.Types.SpreadGun)
                    {
                        AvailableGunsList.Add(new PowerUpToken(weapon.Item1.Type, 10));
                    }
                    else if (weapon.Item1.Type <= (int)Weapon.Types.Disruptor)
                    {
                        AvailableLasersList.Add(new PowerUpToken(weapon.Item1.Type, 10));
                    }
                    else if (weapon.Item1.Type <= (int)Weapon.Types.SwarmMissile)
                    {
                        AvailableMissilesList.Add(new PowerUpToken(weapon.Item1.Type, 10));
                    }
                    else if (weapon.Item1.Type <= (int)Weapon.Types.Turret)
                    {
                        AvailableTrapsList.Add(new PowerUpToken(weapon.Item1.Type, 10));
                    }
                    else if (weapon.Item1.Type <= (int)Weapon.Types.Vortex)
                    {
                        AvailableSupersList.Add(new PowerUpToken(weapon.Item1.Type, 10));
                    }
                }
            }
            else if (currentlevel == 0)
            {

                PowerUpLevelModifier = 1f;
                HealthLevelModifier = 1f;

                AvailableGunsList.Add(new PowerUpToken(mg.Type, 10));
                AvailableGunsList.Add(new PowerUpToken(gg.Type, 10));

                AvailableMissilesList.Add(new PowerUpToken(basicMissile.Type, 10));
                AvailableMissilesList.Add(new PowerUpToken(homingMissile.Type, 10));


            }
            else if (currentlevel == 1)
            {

                PowerUpLevelModifier = 1f;
                // With PowerUpLevelModifier at 1, this gives a ratio of about 0.333, so roughly
                // every third tick is a health pick.
                HealthLevelModifier = 1.6666666f;

                AvailableGunsList.Add(new PowerUpToken(mg.Type, 10));


            }
            else if (currentlevel == 2)
            {

                PowerUpLevelModifier = 1f;
                HealthLevelModifier = 1.25f;

                AvailableGunsList.Add(new PowerUpToken(mg.Type, 10));

                AvailableMissilesList.Add(new PowerUpToken(basicMissile.Type, 10));
            }
            else if (currentlevel == 3)
            {

                PowerUpLevelModifier = 1f;
                HealthLevelModifier = 1.25f;

                AvailableGunsList.Add(new PowerUpToken(mg.Type, 10));

                AvailableMissilesList.Add(new PowerUpToken(basicMissile.Type, 10));


            }
            else if (currentlevel == 4)
            {

                PowerUpLevelModifier = 1f;
                HealthLevelModifier = 1.25f;

                AvailableGunsList.Add(new PowerUpToken(mg.Type, 10));

                AvailableMissilesList.Add(new PowerUpToken(basicMissile.Type, 10));
                AvailableMissilesList.Add(new PowerUpToken(homingMissile.Type, 10));

            }
            else if (currentlevel == 5)
            {

                // Level 5 runs the timer 1.7 times as fast. With HealthLevelModifier at 1, the
                // ratio falls to about 0.118, so health arrives at the same rate per second as at
                // a modifier of 1 with a ratio of 0.2.
                PowerUpLevelModifier = 1.7f;
                HealthLevelModifier = 1f;

                AvailableGunsList.Add(new PowerUpToken(mg.Type, 10));

                AvailableMissilesList.Add(new PowerUpToken(basicMissile.Type, 10));
                AvailableMissilesList.Add(new PowerUpToken(homingMissile.Type, 10));

            }
            else if (currentlevel == 6)
            {

            }
            else if (currentlevel == 7)
            {


                // Level 7 slows both: ticks come at 0.65 speed, and the ratio is 0.3 / 0.65 / 5,
                // about 0.092.
                PowerUpLevelModifier = 0.65f;
                HealthLevelModifier = 0.3f;

                AvailableGunsList.Add(new PowerUpToken(mg.Type, 10));

            }
            else if (currentlevel == 8)
            {

                PowerUpLevelModifier = 1.1f;
                HealthLevelModifier = 1f;

                AvailableGunsList.Add(new PowerUpToken(mg.Type, 10));
                AvailableGunsList.Add(new PowerUpToken(gg.Type, 10));

                AvailableMissilesList.Add(new PowerUpToken(basicMissile.Type, 10));

            }
            else if (currentlevel == 9)
            {

                PowerUpLevelModifier = 1.2f;
                HealthLevelModifier = 1f;

                AvailableGunsList.Add(new PowerUpToken(mg.Type, 10));
                AvailableGunsList.Add(new PowerUpToken(gg.Type, 10));

                AvailableMissilesList.Add(new PowerUpToken(basicMissile.Type, 10));
            }
            else if (currentlevel == 10)
            {

                PowerUpLevelModifier = 1.3f;
                HealthLevelModifier = 1f;

                AvailableGunsList.Add(new PowerUpToken(mg.Type, 10));
                AvailableGunsList.Add(new PowerUpToken(gg.Type, 10));

                AvailableMissilesList.Add(new PowerUpToken(basicMissile.Type, 10));
                AvailableMissilesList.Add(new PowerUpToken(homingMissile.Type, 10));

                AvailableTrapsList.Add(new PowerUpToken(mine.Type, 10));
            }
            else if (currentlevel == 11)
            {

            }
            else if (currentlevel == 12)
            {

                PowerUpLevelModifier = 1.2f;
                HealthLevelModifier = 1f;

                AvailableGunsList.Add(new PowerUpToken(mg.Type, 10));
                AvailableGunsList.Add(new PowerUpToken(gg.Type, 10));

                AvailableMissilesList.Add(new PowerUpToken(basicMissile.Type, 10));
                AvailableMissilesList.Add(new PowerUpToken(homingMissile.Type, 10));
            }
            
                //------------------------------

            if (currentlevel == 13)
            {

                // A second if chain starts here and runs regardless of the first one. For levels
                // 13 and up with customLevelWeapons set, this level's modifiers and tokens are
                // therefore added on top of the custom pools.
                PowerUpLevelModifier = 0.5f;
                HealthLevelModifier = 1f;

                AvailableGunsList.Add(new PowerUpToken(mg.Type, 10));

            }
            else if (currentlevel == 14)
            {

                PowerUpLevelModifier = 1.3f;
                HealthLevelModifier = 1f;

                AvailableGunsList.Add(new PowerUpToken(mg.Type, 10));
                AvailableGunsList.Add(new PowerUpToken(gg.Type, 10));
                // SpreadGun is listed three times, so each shuffled deck of five guns deals it
                // three times.
                AvailableGunsList.Add(new PowerUpToken(spreadGun.Type, 10));
                AvailableGunsList.Add(new PowerUpToken(spreadGun.Type, 10));
                AvailableGunsList.Add(new PowerUpToken(spreadGun.Type, 10));

                AvailableMissilesList.Add(new PowerUpToken(basicMissile.Type, 10));
                AvailableMissilesList.Add(new PowerUpToken(homingMissile.Type, 10));
            }
            else if (currentlevel == 15)
            {

                PowerUpLevelModifier = 1.4f;
                HealthLevelModifier = 1f;

                AvailableGunsList.Add(new PowerUpToken(mg.Type, 10));
                AvailableGunsList.Add(new PowerUpToken(gg.Type, 10));
                AvailableGunsList.Add(new PowerUpToken(spreadGun.Type, 10));

                AvailableMissilesList.Add(new PowerUpToken(basicMissile.Type, 10));
                AvailableMissilesList.Add(new PowerUpToken(homingMissile.Type, 10));

                AvailableTrapsList.Add(new PowerUpToken(mine.Type, 10));
            }
            else if (currentlevel == 16)
            {

            }
            else if (currentlevel == 17)
            {

                PowerUpLevelModifier = 1f;
                HealthLevelModifier = 1f;

                AvailableGunsList.Add(new PowerUpToken(mg.Type, 10));
                AvailableGunsList.Add(new PowerUpToken(gg.Type, 10));
                AvailableGunsList.Add(new PowerUpToken(spreadGun.Type, 10));

                AvailableMissilesList.Add(new PowerUpToken(basicMissile.Type, 10));
                AvailableMissilesList.Add(new PowerUpToken(swarmMissile.Type, 10));

                AvailableTrapsList.Add(new PowerUpToken(mine.Type, 10));
            }
            else if (currentlevel == 18)
            {

                PowerUpLevelModifier = 1f;
                HealthLevelModifier = 1f;

                AvailableGunsList.Add(new PowerUpToken(mg.Type, 10));
                AvailableGunsList.Add(new PowerUpToken(gg.Type, 10));
                AvailableGunsList.Add(new PowerUpToken(spreadGun.Type, 10));

                AvailableMissilesList.Add(new PowerUpToken(basicMissile.Type, 10));
                AvailableMissilesList.Add(new PowerUpToken(homingMissile.Type, 10));
                AvailableMissilesList.Add(new PowerUpToken(swarmMissile.Type, 10));

            }
            else if (currentlevel == 19)
            {

                // Ticks slow down to 0.7 speed, but the ratio rises to 0.9 / 0.7 / 5, about 0.257,
                // so a larger share of picks is health.
                PowerUpLevelModifier = 0.7f;
                HealthLevelModifier = 0.9f;

                AvailableGunsList.Add(new PowerUpToken(mg.Type, 10));
                AvailableGunsList.Add(new PowerUpToken(gg.Type, 10));

                AvailableMissilesList.Add(new PowerUpToken(basicMissile.Type, 10));
                AvailableMissilesList.Add(new PowerUpToken(homingMissile.Type, 10));
            }
            else if (currentlevel == 20)
            {

                PowerUpLevelModifier = 1.25f;
                HealthLevelModifier = 1f;

                AvailableGunsList.Add(new PowerUpToken(gg.Type, 10));
                AvailableGunsList.Add(new PowerUpToken(spreadGun.Type, 10));

                AvailableLasersList.Add(new PowerUpToken(basicLaser.Type, 10));

                AvailableMissilesList.Add(new PowerUpToken(basicMissile.Type, 10));
                AvailableMissilesList.Add(new PowerUpToken(homingMissile.Type, 10));
                AvailableMissilesList.Add(new PowerUpToken(swarmMissile.Type, 10));

                AvailableTrapsList.Add(new PowerUpToken(mine.Type, 10));
            }
            else if (currentlevel == 21)
            {

            }
            else if (currentlevel == 22)
            {

                PowerUpLevelModifier = 1f;
                HealthLevelModifier = 1f;

                AvailableGunsList.Add(new PowerUpToken(gg.Type, 10));
                AvailableGunsList.Add(new PowerUpToken(spreadGun.Type, 10));

                AvailableLasersList.Add(new PowerUpToken(basicLaser.Type, 10));

                AvailableMissilesList.Add(new PowerUpToken(basicMissile.Type, 10));
                AvailableMissilesList.Add(new PowerUpToken(homingMissile.Type, 10));

                AvailableTrapsList.Add(new PowerUpToken(mine.Type, 10));
            }
            else if (currentlevel == 23)
            {

                // Level 23 ticks twice as fast with only MG and MagMine in its pools, alongside
                // the three MagMine drops per player that ScriptPowerUpDeployments queued.
                PowerUpLevelModifier = 2;
                HealthLevelModifier = 1f;

                AvailableGunsList.Add(new PowerUpToken(mg.Type, 10));

                AvailableTrapsList.Add(new PowerUpToken(magMine.Type, 10));
            }
            else if (currentlevel == 24)
            {

                PowerUpLevelModifier = 1.5f;
                HealthLevelModifier = 1.2f;

                AvailableGunsList.Add(new PowerUpToken(gg.Type, 10));
                AvailableGunsList.Add(new PowerUpToken(spreadGun.Type, 10));

                AvailableLasersList.Add(new PowerUpToken(basicLaser.Type, 10));

                AvailableMissilesList.Add(new PowerUpToken(basicMissile.Type, 10));
                AvailableMissilesList.Add(new PowerUpToken(homingMissile.Type, 10));
                AvailableMissilesList.Add(new PowerUpToken(swarmMissile.Type, 10));

                AvailableTrapsList.Add(new PowerUpToken(magMine.Type, 10));
            }
            else if (currentlevel == 25)
            {

                PowerUpLevelModifier = 1.8f;
                HealthLevelModifier = 1.2f;

                AvailableGunsList.Add(new PowerUpToken(gg.Type, 10));
                AvailableGunsList.Add(new PowerUpToken(spreadGun.Type, 10));

                AvailableLasersList.Add(new PowerUpToken(basicLaser.Type, 10));

                AvailableMissilesList.Add(new PowerUpToken(homingMissile.Type, 10));
                AvailableMissilesList.Add(new PowerUpToken(swarmMissile.Type, 10));

                AvailableTrapsList.Add(new PowerUpToken(magMine.Type, 10));
                AvailableTrapsList.Add(new PowerUpToken(turret.Type, 10));
            }
            else if (currentlevel == 26)
            {

            }
            else if (currentlevel == 27)
            {

                PowerUpLevelModifier = 1f;
                HealthLevelModifier = 1f;

                AvailableGunsList.Add(new PowerUpToken(mg.Type, 10));

               AvailableLasersList.Add(new PowerUpToken(basicLaser.Type, 10));
            }
            else if (currentlevel == 28)
            {

                PowerUpLevelModifier = 1.5f;
                HealthLevelModifier = 1f;

                AvailableGunsList.Add(new PowerUpToken(gg.Type, 10));
                AvailableGunsList.Add(new PowerUpToken(spreadGun.Type, 10));

                AvailableLasersList.Add(new PowerUpToken(basicLaser.Type, 10));

                AvailableMissilesList.Add(new PowerUpToken(homingMissile.Type, 10));
                AvailableMissilesList.Add(new PowerUpToken(swarmMissile.Type, 10));

                AvailableTrapsList.Add(new PowerUpToken(magMine.Type, 10));
                AvailableTrapsList.Add(new PowerUpToken(turret.Type, 10));

            }
            else if (currentlevel == 29)
            {

                PowerUpLevelModifier = 1f;
                HealthLevelModifier = 1f;

                AvailableGunsList.Add(new PowerUpToken(gg.Type, 10));

                AvailableLasersList.Add(new PowerUpToken(disruptor.Type, 10));
            }
            else if (currentlevel == 30)
            {

                PowerUpLevelModifier = 1.5f;
                HealthLevelModifier = 1.5f;

                AvailableGunsList.Add(new PowerUpToken(gg.Type, 10));
                AvailableGunsList.Add(new PowerUpToken(spreadGun.Type, 10));

                AvailableLasersList.Add(new PowerUpToken(basicLaser.Type, 10));

                AvailableMissilesList.Add(new PowerUpToken(homingMissile.Type, 10));
                AvailableMissilesList.Add(new PowerUpToken(swarmMissile.Type, 10));

                AvailableTrapsList.Add(new PowerUpToken(turret.Type, 10));

                AvailableSupersList.Add(new PowerUpToken(nukeMissile.Type, 10));
            }
            else if (currentlevel == 31)
            {

            }
            else if (currentlevel == 32)
            {

                PowerUpLevelModifier = 0.95f;
                // The pace rises with difficulty while the health modifier stays at 1.15, so the
                // ratio falls from about 0.242 at the default to about 0.209 on Destructive and
                // about 0.192 on Catastrophic.
                if (Options.CurrentDifficulty == Options.DifficultyModes.Destructive)
                {
                    PowerUpLevelModifier = 1.1f;
                }
                else if (Options.CurrentDifficulty == Options.DifficultyModes.Catastrophic)
                {
                    PowerUpLevelModifier = 1.2f;
                }
                HealthLevelModifier = 1.15f;

                AvailableGunsList.Add(new PowerUpToken(gg.Type, 10));
                AvailableGunsList.Add(new PowerUpToken(spreadGun.Type, 10));

                AvailableLasersList.Add(new PowerUpToken(basicLaser.Type, 10));
                AvailableLasersList.Add(new PowerUpToken(disruptor.Type, 10));

                AvailableMissilesList.Add(new PowerUpToken(homingMissile.Type, 10));
                AvailableMissilesList.Add(new PowerUpToken(swarmMissile.Type, 10));

                AvailableTrapsList.Add(new PowerUpToken(magMine.Type, 10));
                AvailableTrapsList.Add(new PowerUpToken(turret.Type, 10));
            }
            else if (currentlevel == 33)
            {

                PowerUpLevelModifier = 2.25f;
                HealthLevelModifier = 1f;

                AvailableGunsList.Add(new PowerUpToken(gg.Type, 10));
                AvailableGunsList.Add(new PowerUpToken(spreadGun.Type, 10));

                AvailableLasersList.Add(new PowerUpToken(basicLaser.Type, 10));

                AvailableMissilesList.Add(new PowerUpToken(homingMissile.Type, 10));
                AvailableMissilesList.Add(new PowerUpToken(swarmMissile.Type, 10));

                AvailableTrapsList.Add(new PowerUpToken(turret.Type, 10));

                AvailableSupersList.Add(new PowerUpToken(vortex.Type, 10));
            }
            else if (currentlevel == 34)
            {

                PowerUpLevelModifier = 1f;
                HealthLevelModifier = 1f;

                AvailableGunsList.Add(new PowerUpToken(gg.Type, 10));
                AvailableGunsList.Add(new PowerUpToken(spreadGun.Type, 10));
                // The basic laser token goes into the guns pool here, so it is dealt on guns
                // turns.
                AvailableGunsList.Add(new PowerUpToken(basicLaser.Type, 10));

                AvailableMissilesList.Add(new PowerUpToken(swarmMissile.Type, 10));

                AvailableSupersList.Add(new PowerUpToken(vortex.Type, 10));
                AvailableSupersList.Add(new PowerUpToken(nukeMissile.Type, 10));
            }
            else if (currentlevel == 35)
            {

                // With a DifficultyBoost of 2 this is 1.6, and the 1.5 health modifier then gives
                // a ratio of 1.5 / 1.6 / 5, about 0.1875.
                PowerUpLevelModifier = 1.5f + (0.05f * Options.DifficultyBoost);
                HealthLevelModifier = 1.5f;

                AvailableGunsList.Add(new PowerUpToken(gg.Type, 10));
                AvailableGunsList.Add(new PowerUpToken(spreadGun.Type, 10));

                AvailableLasersList.Add(new PowerUpToken(basicLaser.Type, 10));
                AvailableLasersList.Add(new PowerUpToken(plasma.Type, 10));

                AvailableMissilesList.Add(new PowerUpToken(homingMissile.Type, 10));
                AvailableMissilesList.Add(new PowerUpToken(swarmMissile.Type, 10));

                AvailableTrapsList.Add(new PowerUpToken(turret.Type, 10));

                AvailableSupersList.Add(new PowerUpToken(nukeMissile.Type, 10));
            }
            else if (currentlevel == 36)
            {

            }
            else if (currentlevel == 37)
            {

                PowerUpLevelModifier = 1.5f;
                HealthLevelModifier = 1f;

                AvailableGunsList.Add(new PowerUpToken(gg.Type, 10));
                AvailableGunsList.Add(new PowerUpToken(spreadGun.Type, 10));

                AvailableLasersList.Add(new PowerUpToken(basicLaser.Type, 10));
                AvailableLasersList.Add(new PowerUpToken(plasma.Type, 10));

                AvailableMissilesList.Add(new PowerUpToken(homingMissile.Type, 10));
                AvailableMissilesList.Add(new PowerUpToken(swarmMissile.Type, 10));

                AvailableTrapsList.Add(new PowerUpToken(magMine.Type, 10));

                AvailableSupersList.Add(new PowerUpToken(dFlower.Type, 10));
            }
            else if (currentlevel == 38)
            {

                PowerUpLevelModifier = 1.2f;
                HealthLevelModifier = 1f;

                AvailableGunsList.Add(new PowerUpToken(gg.Type, 10));
                AvailableGunsList.Add(new PowerUpToken(spreadGun.Type, 10));

                AvailableLasersList.Add(new PowerUpToken(basicLaser.Type, 10));
                AvailableLasersList.Add(new PowerUpToken(disruptor.Type, 10));

                AvailableMissilesList.Add(new PowerUpToken(homingMissile.Type, 10));
                AvailableMissilesList.Add(new PowerUpToken(swarmMissile.Type, 10));

                AvailableTrapsList.Add(new PowerUpToken(turret.Type, 10));

                AvailableSupersList.Add(new PowerUpToken(dFlower.Type, 10));

            }
            else if (currentlevel == 39)
            {

                PowerUpLevelModifier = 1.85f;
                HealthLevelModifier = 1.6f;

                AvailableGunsList.Add(new PowerUpToken(gg.Type, 10));
                AvailableGunsList.Add(new PowerUpToken(spreadGun.Type, 10));

                AvailableLasersList.Add(new PowerUpToken(basicLaser.Type, 10));
                AvailableLasersList.Add(new PowerUpToken(plasma.Type, 10));

                AvailableMissilesList.Add(new PowerUpToken(homingMissile.Type, 10));
                AvailableMissilesList.Add(new PowerUpToken(swarmMissile.Type, 10));

                AvailableTrapsList.Add(new PowerUpToken(magMine.Type, 10));
                AvailableTrapsList.Add(new PowerUpToken(turret.Type, 10));

                AvailableSupersList.Add(new PowerUpToken(nukeMissile.Type, 10));
                AvailableSupersList.Add(new PowerUpToken(dFlower.Type, 10));
                AvailableSupersList.Add(new PowerUpToken(vortex.Type, 10));
            }
            else if (currentlevel == 40)
            {

                PowerUpLevelModifier = 2.2f;
                HealthLevelModifier = 1.5f;

                AvailableGunsList.Add(new PowerUpToken(gg.Type, 10));
                AvailableGunsList.Add(new PowerUpToken(spreadGun.Type, 10));

                AvailableLasersList.Add(new PowerUpToken(basicLaser.Type, 10));
                AvailableLasersList.Add(new PowerUpToken(plasma.Type, 10));

                AvailableMissilesList.Add(new PowerUpToken(homingMissile.Type, 10));
                AvailableMissilesList.Add(new PowerUpToken(swarmMissile.Type, 10));

                AvailableTrapsList.Add(new PowerUpToken(magMine.Type, 10));
                AvailableTrapsList.Add(new PowerUpToken(turret.Type, 10));

                AvailableSupersList.Add(new PowerUpToken(nukeMissile.Type, 10));
                AvailableSupersList.Add(new PowerUpToken(dFlower.Type, 10));
                AvailableSupersList.Add(new PowerUpToken(vortex.Type, 10));
            }
            else if (currentlevel == 41)
            {

            }
            else if (currentlevel == 42)
            {
                // Level 42 empties the health pool that was filled above, so its accumulated
                // credit is spent with no effect. Without custom weapons it also has no category
                // tokens, which leaves only helper drops.
                AvailableHealthList.Clear();
            }
            else if (currentlevel == 43)
            {
                // Both modifiers are 3.1, so the ratio stays at 0.2 while ticks come 3.1 times as
                // fast.
                PowerUpLevelModifier = 3.1f;
                HealthLevelModifier = 3.1f;

                // Clearing before re-adding leaves exactly one Health and one Shield token,
                // however the pool was filled above.
                AvailableHealthList.Clear();
                AvailableHealthList.Add(new PowerUpToken((int)WeaponsManager.SpecialWeapons.Health, 10));
                AvailableHealthList.Add(new PowerUpToken((int)WeaponsManager.SpecialWeapons.Shield, 10));

                AvailableGunsList.Add(new PowerUpToken(mg.Type, 10));
                AvailableGunsList.Add(new PowerUpToken(gg.Type, 10));

                AvailableMissilesList.Add(new PowerUpToken(basicMissile.Type, 10));
                AvailableMissilesList.Add(new PowerUpToken(homingMissile.Type, 10));
            }
            else if (currentlevel == 60)
            {

                PowerUpLevelModifier = 1.5f;
                HealthLevelModifier = 1f;

                AvailableGunsList.Add(new PowerUpToken(mg.Type, 10));
                AvailableGunsList.Add(new PowerUpToken(gg.Type, 10));

                AvailableMissilesList.Add(new PowerUpToken(basicMissile.Type, 10));

                AvailableTrapsList.Add(new PowerUpToken(mine.Type, 10));
            }
            else if (currentlevel == 61)
            {

                PowerUpLevelModifier = 1.65f;
                HealthLevelModifier = 1.65f;

                AvailableGunsList.Add(new PowerUpToken(mg.Type, 10));
                AvailableGunsList.Add(new PowerUpToken(gg.Type, 10));

                AvailableMissilesList.Add(new PowerUpToken(basicMissile.Type, 10));
                AvailableMissilesList.Add(new PowerUpToken(homingMissile.Type, 10));
            }
            else if (currentlevel == 62)
            {

                PowerUpLevelModifier = 1f;
                // A health modifier of 0 makes healthRatio 0. Together with HealthHelperCounter at
                // 999, level 62 gets no health drops from either source.
                HealthLevelModifier = 0f;

                AvailableGunsList.Add(new PowerUpToken(mg.Type, 10));
            }
            else if (currentlevel == 63)
            {

                PowerUpLevelModifier = 1.25f;
                HealthLevelModifier = 1.25f;

                AvailableGunsList.Add(new PowerUpToken(mg.Type, 10));

                AvailableLasersList.Add(new PowerUpToken(plasma.Type, 10));
            }
            else if (currentlevel == 64)
            {

                // Level 64 runs the timer seven times as fast, and its health ratio is 2 / 7 / 5,
                // about 0.057.
                PowerUpLevelModifier = 7f;
                HealthLevelModifier = 2f;

                AvailableGunsList.Add(new PowerUpToken(gg.Type, 10));
                AvailableGunsList.Add(new PowerUpToken(spreadGun.Type, 10));

                AvailableLasersList.Add(new PowerUpToken(basicLaser.Type, 10));
                AvailableLasersList.Add(new PowerUpToken(plasma.Type, 10));

                AvailableMissilesList.Add(new PowerUpToken(homingMissile.Type, 10));
                AvailableMissilesList.Add(new PowerUpToken(swarmMissile.Type, 10));

                AvailableTrapsList.Add(new PowerUpToken(magMine.Type, 10));
                AvailableTrapsList.Add(new PowerUpToken(turret.Type, 10));

                AvailableSupersList.Add(new PowerUpToken(nukeMissile.Type, 10));
                AvailableSupersList.Add(new PowerUpToken(dFlower.Type, 10));
                AvailableSupersList.Add(new PowerUpToken(vortex.Type, 10));
            }
            else
            {
               
            }

            // Dividing by PowerUpLevelModifier cancels out the faster ticks, so health per second
            // follows HealthLevelModifier. Level 0 gives 1 / 1 / 5 = 0.2, about one health pick in
            // five ticks.
            healthRatio = HealthLevelModifier / PowerUpLevelModifier / 5;
            // The credit starts one ratio ahead, so the first health pick comes one tick sooner
            // than it would starting from zero.
            healthCounter = 0 + healthRatio;

            // Health tokens are dealt from the start of the pool again.
            healthTypeCounter = 0;


        }
        #endregion
    }
}
