/*
 * Builds asteroids, destroyers, a boss and its head, and ship-type enemies from cached textures,
 * and queues each new enemy in EnemiesToAddList until its DeployDelay runs out. Each Update first
 * deploys the enemies that are due. Most go straight into EnemyList, while some types go to an
 * EffectsManager warp effect that carries the enemy. Update then updates and culls the live list
 * and tops rocks, fighters, destroyers and UFOs back up toward targets derived from Options.
 * Initialize sets those targets and seeds the opening rocks, using textures cached by LoadContent.
 * HandleEnemyAdditions spawns the smaller rocks and seekers that follow from an enemy of a given
 * type.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using System.Linq;

namespace World_Destroyers
{
    /// <summary>
    /// All state is static and shared for the whole program. Initialize and ClearLists are the only
    /// resets, and neither touches sideToSpawn or the loaded textures.
    /// </summary>
    static class EnemyManager
    {
        public const int HunterSeekerRange = 9999;
        public const int TurretRange = 800;
        /// <summary>
        /// Read below as the deploy delay, in milliseconds, given to equilibrium UFOs, and as the
        /// per-wave multiplier for a destroyer's HordePointValue.
        /// </summary>
        public const int LaserHPRange = 1000;
        public const int MissileHPRange = 800;
        public const int HangarHPRange = 9999;
        /// <summary>
        /// Used as the deploy delay, in milliseconds, of rocks spawned from an edge and of
        /// destroyers built by the equilibrium loop.
        /// </summary>
        public const int ShieldHPRechargeDelay = 2000;

        /// <summary>
        /// Live enemies, which are updated, culled and drawn each frame. Within this class, only
        /// AddEnemiesToList adds to it.
        /// </summary>
        public static List<Enemy> EnemyList = new List<Enemy>();
        /// <summary>
        /// Pending enemies whose DeployDelay has not yet run out. Every factory method here appends
        /// to this list rather than to EnemyList. The equilibrium counts include it, so an enemy
        /// that is queued but not yet deployed still counts against its cap.
        /// </summary>
        public static List<Enemy> EnemiesToAddList = new List<Enemy>();

        /// <summary>
        /// Textures are loaded once by LoadContent and shared by every enemy, hardpoint and effect
        /// animation built afterwards.
        /// </summary>
        static Texture2D fullLaserBeamTexture;
        static Texture2D laserCannonChargeTexture;

        static Texture2D smallAsteroidTexture;
        static Texture2D medAsteroidTexture;
        static Texture2D largeAsteroidTexture;
        static Texture2D hugeAsteroidTexture;
        static Texture2D baseTexture;
        static Texture2D bossTexture;
        static Texture2D bossHeadTexture;
        static Texture2D turretTexture;
        static Texture2D turret2Texture;
        static Texture2D turret3Texture;
        static Texture2D LaserHardpointTexture;
        static Texture2D Laser2HardpointTexture;
        static Texture2D MissileHardpointTexture;
        static Texture2D Missile2HardpointTexture;
        static Texture2D Missile3HardpointTexture;
        static Texture2D HangerHardpointTexture;
        static Texture2D Hanger2HardpointTexture;
        static Texture2D Hanger3HardpointTexture;
        static Texture2D ShieldHardpointTexture;
        static Texture2D Shield2HardpointTexture;
        static Texture2D Shield1Texture;
        static Texture2D Shield2Texture;
        static Texture2D Shield3Texture;        
        static Texture2D ReticleTexture;
        static Texture2D HealthBarTexture;
        static Texture2D HealthBarTextureRotated;
        static Texture2D hunterSeekerTexture;
        static Texture2D enemyShip1Texture;
        static Texture2D enemyShip2Texture;
        static Texture2D ufoShipTexture;
        static Texture2D warpMissileTexture;
        static Texture2D nukeMissileTexture;
        static Texture2D TestPixel;

        static Texture2D ExhaustPurpleTexture;
        static Texture2D ExhaustOrangeTexture;
        static Texture2D ExhaustRedTexture;

        static Texture2D NukeWarpAuraTexture;

        /// <summary>
        /// Random speeds are drawn uniformly between these bounds, giving values in [4, 9.5).
        /// </summary>
        private static float enemySpeedMax = 9.5f;
        private static float enemySpeedMin = 4f;
        /// <summary>
        /// Single shared generator for all spawn randomness in this class. It is public, so other
        /// code can draw from the same sequence.
        /// </summary>
        public static Random random = new Random();

        /// <summary>
        /// Offset that UniqueDepth adds to a base layer depth. It grows by 1e-7 per call and wraps
        /// back to zero below 1e-4.
        /// </summary>
        private static float uniqueDepthCounter = 0f;

        /// <summary>
        /// Target rock weight, measured in large-rock units, that the equilibrium loop tries to
        /// keep in play. Initialize sets it from the rock density option.
        /// </summary>
        private static int equilibriumLargeRocks = 0;
        private static int equilibriumFighters = 0;
        /// <summary>
        /// The *Delay fields are milliseconds added to their timeToNext* countdown after each
        /// spawn. The countdowns only run in BountyBrawl once the player has spawned.
        /// </summary>
        private static int fighterDelay = 0;
        private static int timeToNextFighter = 0;
        private static int destroyerDelay = 0;
        private static int timeToNextDestroyer = 0;

        /// <summary>
        /// Chance that a rock spawned in BountyBrawl is type 101 rather than a plain large rock
        /// (type 2).
        /// </summary>
        private static float hunterSeekerPercentage = 0f;
        /// <summary>
        /// Base seeker count for BountyBrawl. It is stored as a float so CalculateNumberOfSeekers
        /// can scale it randomly before rounding.
        /// </summary>
        private static float hunterSeekerNumber = 0f;

        private static int equilibriumUFOs = 0;
        private static int UFODelay = 0;
        private static int timeToNextUFO = 0;

        /// <summary>
        /// Guards LoadContent so the textures load only once, however often it is called and
        /// whichever ContentManager is passed.
        /// </summary>
        private static bool isContentLoaded = false;

        /// <summary>
        /// Rotating edge index: 0 top, 1 right, 2 bottom, 3 left. Both AddRockFromEdge and
        /// AddFighterForEquilibrium advance it, so rocks and fighter formations share one rotation.
        /// Initialize does not reset it.
        /// </summary>
        private static int sideToSpawn = 0;

        /// <summary>
        /// Resets per-game state and seeds the opening rocks. AddAsteroid builds animations from
        /// the textures cached by LoadContent, so those must already be loaded.
        /// </summary>
        public static void Initialize()
        {
            uniqueDepthCounter = 0f;
            ClearLists();

            // Only modes ordered before Race in the enum get rock seeding; this comparison
            // relies on that order.
            if (Options.CurrentGameMode < Options.GameModes.Race)
            {
                // InitializeEnemySet runs before the rock loop below because the loop reads
                // hunterSeekerPercentage, which it sets. In other modes the percentage is never
                // read, since the loop checks the mode first.
                if (Options.CurrentGameMode == Options.GameModes.BountyBrawl)
                {
                    InitializeEnemySet();
                }

                // Reset here so a None density leaves the target at zero instead of carrying over
                // the previous game's value.
                equilibriumLargeRocks = 0;

                if (Options.CurrentRockDensity > Options.DensityModes.None)
                {
                    switch (Options.CurrentRockDensity)
                    {
                        case Options.DensityModes.Sparse:
                            equilibriumLargeRocks = 2;
                            break;
                        case Options.DensityModes.Standard:
                            equilibriumLargeRocks = 4;
                            break;
                        case Options.DensityModes.Dense:
                            equilibriumLargeRocks = 8;
                            break;
                        case Options.DensityModes.Packed:
                            equilibriumLargeRocks = 16;
                            break;
                    }

                    // Opening rocks pass the -100 sentinels, so AddAsteroid chooses a random point
                    // inside the central ellipse, a random heading and a random speed. Their
                    // deploy delay of 0 lets them enter EnemyList on the first Update, even when
                    // isPlaying is false.
                    for (int r = 0; r < equilibriumLargeRocks; r++)
                    {
                        // Example: Standard hunter-seeker density gives 0.2, so about one opening
                        // rock in five is type 101. That type releases seekers when
                        // HandleEnemyAdditions processes it.
                        if (Options.CurrentGameMode == Options.GameModes.BountyBrawl && random.NextDouble() < hunterSeekerPercentage)
                        {
                            AddAsteroid(new Vector2(-100, 0), new Vector2(-100, 0), 101, -100, 0, true);
                        }
                        else
                        {
                            AddAsteroid(new Vector2(-100, 0), new Vector2(-100, 0), 2, -100, 0, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Derives fighter, hunter-seeker and UFO targets and spawn intervals from the BountyBrawl
        /// density options. It then primes each countdown with its full interval, so the first
        /// spawn of each kind waits one interval after the player has spawned.
        /// </summary>
        private static void InitializeEnemySet()
        {
            // Targets are zeroed first so a None density leaves them at zero. fighterDelay and
            // UFODelay are only written inside the switches below, but their spawn paths are
            // skipped at None.
            equilibriumFighters = 0;
            equilibriumUFOs = 0;
            hunterSeekerPercentage = 0f;
            hunterSeekerNumber = 0;
            // The destroyer interval is fixed. How many destroyers are kept comes from
            // Options.CurrentDestroyerDensity in the equilibrium loop instead.
            destroyerDelay = 2500;

            if (Options.CurrentFighterDensity > Options.EnemyDensityModes.None)
            {
                // Denser settings raise the cap and shorten the interval. Example: Standard keeps
                // up to 7 fighters and waits 1250 ms after a single ship, or 3750 ms after a
                // three-ship formation.
                switch (Options.CurrentFighterDensity)
                {
                    case Options.EnemyDensityModes.Sparse:
                        equilibriumFighters = 3;
                        fighterDelay = 2500;
                        break;
                    case Options.EnemyDensityModes.Standard:
                        equilibriumFighters = 7;
                        fighterDelay = 1250;
                        break;
                    case Options.EnemyDensityModes.Heavy:
                        equilibriumFighters = 20;
                        fighterDelay = 400;
                        break;
                    case Options.EnemyDensityModes.Ridiculous:
                        equilibriumFighters = 60;
                        fighterDelay = 125;
                        break;
                }
            }

            // The percentage drives the type-101 roll in Initialize and AddRockFromEdge. The
            // number drives CalculateNumberOfSeekers in this mode.
            if (Options.CurrentHunterSeekerDensity > Options.EnemyDensityModes.None)
            {
                switch (Options.CurrentHunterSeekerDensity)
                {
                    case Options.EnemyDensityModes.Sparse:
                        hunterSeekerPercentage = 0.1f;
                        hunterSeekerNumber = 2;
                        break;
                    case Options.EnemyDensityModes.Standard:
                        hunterSeekerPercentage = 0.2f;
                        hunterSeekerNumber = 4;
                        break;
                    case Options.EnemyDensityModes.Heavy:
                        hunterSeekerPercentage = 0.4f;
                        hunterSeekerNumber = 7;
                        break;
                    case Options.EnemyDensityModes.Ridiculous:
                        hunterSeekerPercentage = 0.8f;
                        hunterSeekerNumber = 11;
                        break;
                }
            }

            // UFOs use small caps and long intervals. Example: Sparse keeps at most 1 and waits
            // 50000 ms between spawns, while Ridiculous keeps 8 and waits 2000 ms.
            if (Options.CurrentUFODensity > Options.EnemyDensityModes.None)
            {
                switch (Options.CurrentUFODensity)
                {
                    case Options.EnemyDensityModes.Sparse:
                        equilibriumUFOs = 1;
                        UFODelay = 50000;
                        break;
                    case Options.EnemyDensityModes.Standard:
                        equilibriumUFOs = 2;
                        UFODelay = 25000;
                        break;
                    case Options.EnemyDensityModes.Heavy:
                        equilibriumUFOs = 3;
                        UFODelay = 10000;
                        break;
                    case Options.EnemyDensityModes.Ridiculous:
                        equilibriumUFOs = 8;
                        UFODelay = 2000;
                        break;
                }
            }

            // Example: Heavy UFO density makes the first UFO wait 10000 ms of play after the
            // player spawns.
            timeToNextFighter = fighterDelay;
            timeToNextDestroyer = destroyerDelay;
            timeToNextUFO = UFODelay;
        }

        /// <summary>
        /// Drops both live and pending enemies. Enemies already held by EffectsManager warp effects
        /// are not affected here.
        /// </summary>
        private static void ClearLists()
        {
            EnemyList.Clear();
            EnemiesToAddList.Clear();
        }

        public static void LoadContent(ContentManager content)
        {
            // Later calls skip loading entirely, so the textures from the first call stay in use.
            if (!isContentLoaded)
            {
                fullLaserBeamTexture = content.Load<Texture2D>("Textures/EnemyWeapons/FullLaserBeamSprite2");
                laserCannonChargeTexture = content.Load<Texture2D>("Textures/Effects/laserCannonAura1");

                smallAsteroidTexture = content.Load<Texture2D>("Textures/Enemy/asteroidSmall5");
                medAsteroidTexture = content.Load<Texture2D>("Textures/Enemy/asteroidMed5");
                largeAsteroidTexture = content.Load<Texture2D>("Textures/Enemy/asteroidLarge5");
                hugeAsteroidTexture = content.Load<Texture2D>("Textures/Enemy/asteroidHuge9");
                baseTexture = content.Load<Texture2D>("Textures/Enemy/AsteroidBase3");
                bossTexture = content.Load<Texture2D>("Textures/Enemy/BossBaseSprite1");
                bossHeadTexture = content.Load<Texture2D>("Textures/Enemy/BossHeadSprite2");
                turretTexture = content.Load<Texture2D>("Textures/Hardpoints/asteroidTurret2");
                turret2Texture = content.Load<Texture2D>("Textures/Hardpoints/asteroidTurretII4");
                turret3Texture = content.Load<Texture2D>("Textures/Hardpoints/TurretLaser1");
                LaserHardpointTexture = content.Load<Texture2D>("Textures/Hardpoints/AB_Laser3Trim");
                Laser2HardpointTexture = content.Load<Texture2D>("Textures/Hardpoints/AB_LaserIIITrim1");
                MissileHardpointTexture = content.Load<Texture2D>("Textures/Hardpoints/AB_Missile3Trim");
                Missile2HardpointTexture = content.Load<Texture2D>("Textures/Hardpoints/AB_MissileIITrim1");
                Missile3HardpointTexture = content.Load<Texture2D>("Textures/Hardpoints/AB_MissileIIITrim1");
                HangerHardpointTexture = content.Load<Texture2D>("Textures/Hardpoints/AB_HangarITrim");
                Hanger2HardpointTexture = content.Load<Texture2D>("Textures/Hardpoints/AB_HangarIITrim");
                Hanger3HardpointTexture = content.Load<Texture2D>("Textures/Hardpoints/AB_HangarIIITrim");
                ShieldHardpointTexture = content.Load<Texture2D>("Textures/Hardpoints/AB_ShieldITrim");
                Shield2HardpointTexture = content.Load<Texture2D>("Textures/Hardpoints/AB_ShieldIITrim");
                Shield1Texture = content.Load<Texture2D>("Textures/Hardpoints/Enemy_Shield5a");
                Shield2Texture = content.Load<Texture2D>("Textures/Hardpoints/Enemy_Shield4a");
                Shield3Texture = content.Load<Texture2D>("Textures/Hardpoints/Enemy_Shield4aBoss");
                ReticleTexture = content.Load<Texture2D>("Textures/Enemy/reticule5");
                HealthBarTexture = content.Load<Texture2D>("Textures/Enemy/baseHealthBar1");
                HealthBarTextureRotated = content.Load<Texture2D>("Textures/Enemy/baseHealthBar1Rotated");
                hunterSeekerTexture = content.Load<Texture2D>("Textures/Enemy/droneAnimation3");
                enemyShip1Texture = content.Load<Texture2D>("Textures/Enemy/alienShip1");
                enemyShip2Texture = content.Load<Texture2D>("Textures/Enemy/alienShipLarge1");
                ufoShipTexture = content.Load<Texture2D>("Textures/Enemy/UFO2");
                warpMissileTexture = content.Load<Texture2D>("Textures/EnemyWeapons/EnemyAsteroidMissile4");
                nukeMissileTexture = content.Load<Texture2D>("Textures/EnemyWeapons/EnemyNukeMissile5");

                ExhaustPurpleTexture = content.Load<Texture2D>("Textures/Effects/EngineExhaust2");
                ExhaustOrangeTexture = content.Load<Texture2D>("Textures/Effects/EngineExhaust2 orange");
                ExhaustRedTexture = content.Load<Texture2D>("Textures/Effects/EngineExhaust2 red");

                NukeWarpAuraTexture = content.Load<Texture2D>("Textures/Effects/missileAura2");

                TestPixel = content.Load<Texture2D>("Textures/OnePixel");

                isContentLoaded = true;
            }
        }

        /// <summary>
        /// Deploys due pending enemies before updating the live list, so an enemy whose delay ends
        /// this frame gets its first Update in the same frame. Enemies spawned by the equilibrium
        /// pass wait in the pending list until at least the next call. isPlaying only controls
        /// whether deploy delays count down.
        /// </summary>
        public static void Update(GameTime gameTime, bool isPlaying = false)
        {
            AddEnemiesToList(gameTime, isPlaying);
            removeEnemiesAndRunEquilibrium(gameTime);
        }

        /// <summary>
        /// Updates and culls the live list while summing rock weight, then tops up rocks. In
        /// BountyBrawl, after the player spawns, it also tops up fighters, destroyers and UFOs.
        /// Each kind gets at most one spawn call per frame.
        /// </summary>
        private static void removeEnemiesAndRunEquilibrium(GameTime gameTime)
        {
            float currentNumberOfRocks = 0f;
            // Walks backward so RemoveAt(i) does not shift entries that are still to be visited.
            for (int i = EnemyList.Count - 1; i >= 0; i--)
            {
                // An inactive enemy keeps being updated, and counted toward rock weight, until it
                // sets isSafeToRemove.
                if (EnemyList[i].Active || !EnemyList[i].isSafeToRemove)
                {
                    EnemyList[i].Update(gameTime);
                    // Runs after Update, so an enemy that moved out of bounds this frame is
                    // deactivated and then removed by the check below in the same pass.
                    CheckEnemyLostOffScreen(EnemyList[i]);

                    // Rock weights are in large-rock units: small 0.25, medium 0.5, large and type
                    // 101 1, huge 2. A basic split of one rock into two of the next size down
                    // therefore keeps the total weight unchanged.
                    if (Options.CurrentGameMode < Options.GameModes.Race && Options.CurrentRockDensity > Options.DensityModes.None)
                    {
                        if (EnemyList[i].EnemyType == 0)
                        {
                            currentNumberOfRocks += 0.25f;
                        }
                        else if (EnemyList[i].EnemyType == 1)
                        {
                            currentNumberOfRocks += 0.5f;
                        }
                        else if (EnemyList[i].EnemyType == 2 || EnemyList[i].EnemyType == 101)
                        {
                            currentNumberOfRocks += 1f;
                        }
                        else if (EnemyList[i].EnemyType == 3)
                        {
                            currentNumberOfRocks += 2f;
                        }
                    }
                }

                // Removal needs both conditions. An enemy with isSafeToRemove set that is still
                // Active stays in the list.
                if (!EnemyList[i].Active && EnemyList[i].isSafeToRemove)
                {
                    EnemyList.RemoveAt(i);
                }
            }

            // Pending rocks add to the weight too, so an edge rock waiting out its 2000 ms deploy
            // delay stops further edge spawns in the meantime.
            if (Options.CurrentGameMode < Options.GameModes.Race && Options.CurrentRockDensity > Options.DensityModes.None)
            {
                for (int i = EnemiesToAddList.Count - 1; i >= 0; i--)
                {
                    if (EnemiesToAddList[i].EnemyType == 0)
                    {
                        currentNumberOfRocks += 0.25f;
                    }
                    else if (EnemiesToAddList[i].EnemyType == 1)
                    {
                        currentNumberOfRocks += 0.5f;
                    }
                    else if (EnemiesToAddList[i].EnemyType == 2 || EnemiesToAddList[i].EnemyType == 101)
                    {
                        currentNumberOfRocks += 1f;
                    }
                    else if (EnemiesToAddList[i].EnemyType == 3)
                    {
                        currentNumberOfRocks += 2f;
                    }
                }

                // The half-unit slack means only a deficit larger than half a large rock triggers
                // a spawn. Example with target 4: three large rocks plus one medium weigh 3.5,
                // which is not below 3.5, so nothing spawns. Three large plus one small weigh
                // 3.25, so one rock comes in from the edge.
                if (currentNumberOfRocks < equilibriumLargeRocks - 0.5f)
                {
                    AddRockFromEdge();
                }
            }

            // These top-ups run only in BountyBrawl and only after Options.hasPlayerSpawned, so
            // none of their countdowns advance before that.
            if (Options.CurrentGameMode == Options.GameModes.BountyBrawl && Options.hasPlayerSpawned)
            {
                if (Options.CurrentFighterDensity > Options.EnemyDensityModes.None)
                {
                    // Millisecond countdown. Once it reaches zero or below, it stays there until a
                    // spawn adds the delay back, so the cap is checked every frame while it is
                    // full.
                    if (timeToNextFighter > 0)
                    {
                        timeToNextFighter -= gameTime.ElapsedGameTime.Milliseconds;
                    }
                    else
                    {
                        // Counts fighters (11) and elite fighters (12) in both lists. Only the
                        // count before spawning is compared to the cap, so a formation can
                        // overshoot it. Example: with a cap of 7 and 6 present, a three-ship
                        // formation brings the total to 9.
                        if (countEnemiesOfType(11, 12) < equilibriumFighters)
                        {
                            AddFighterForEquilibrium();
                        }
                    }
                }

                // Unlike fighters and UFOs, the destroyer cap is the numeric value of the density
                // option itself.
                if (Options.CurrentDestroyerDensity > 0)
                {
                    if (timeToNextDestroyer > 0)
                    {
                        timeToNextDestroyer -= gameTime.ElapsedGameTime.Milliseconds;
                    }
                    else
                    {
                        // A warping destroyer sits in neither list, because AddEnemiesToList hands
                        // type 4 to an EffectsManager warp effect and removes it from the pending
                        // list. Effects carrying a type 4 enemy are therefore counted as well.
                        int enemiesAlreadyHere = countEnemiesOfType(4);
                        foreach (AnimationEffect effect in EffectsManager.EffectsList)
                        {
                            if (effect.EnemyToSpawn != null && effect.EnemyToSpawn.EnemyType == 4)
                            {
                                enemiesAlreadyHere++;
                            }
                        }

                        if (enemiesAlreadyHere < Options.CurrentDestroyerDensity)
                        {
                            AddDestroyerForEquilibrium();
                        }
                    }
                }

                if (Options.CurrentUFODensity > Options.EnemyDensityModes.None)
                {
                    if (timeToNextUFO > 0)
                    {
                        timeToNextUFO -= gameTime.ElapsedGameTime.Milliseconds;
                    }
                    else
                    {
                        // Uses the same warp accounting as destroyers, since type 13 also deploys
                        // through a warp effect.
                        int enemiesAlreadyHereUFO = countEnemiesOfType(13);
                        foreach (AnimationEffect effect in EffectsManager.EffectsList)
                        {
                            if (effect.EnemyToSpawn != null && effect.EnemyToSpawn.EnemyType == 13)
                            {
                                enemiesAlreadyHereUFO++;
                            }
                        }

                        if (enemiesAlreadyHereUFO < equilibriumUFOs)
                        {
                            AddUFOForEquilibrium();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Counts enemies of one or two types across both the live and pending lists. The default
        /// second type, -2, matches none of the types the factories here create, so calling it with
        /// one argument counts a single type.
        /// </summary>
        private static int countEnemiesOfType(int FirstTypeToCheck, int SecondTypeToCheck = -2)
        {
            int currentEnemies = 0;
            for (int i = EnemyList.Count - 1; i >= 0; i--)
            {
                if (EnemyList[i].EnemyType == FirstTypeToCheck || EnemyList[i].EnemyType == SecondTypeToCheck)
                {
                    currentEnemies++;
                }
            }

            for (int i = EnemiesToAddList.Count - 1; i >= 0; i--)
            {
                if (EnemiesToAddList[i].EnemyType == FirstTypeToCheck || EnemiesToAddList[i].EnemyType == SecondTypeToCheck)
                {
                    currentEnemies++;
                }
            }

            return currentEnemies;
        }

        public static void Draw(SpriteBatch spriteBatch)
        {
            // Only live enemies are drawn. Pending enemies and enemies carried by warp effects are
            // not drawn here.
            foreach (Enemy enemy in EnemyList)
            {
                enemy.Draw(spriteBatch);
                // After each enemy, the one-pixel texture is drawn tinted black at the enemy's
                // position, at layer depth 0.
                spriteBatch.Draw(TestPixel, enemy.Position, null, Color.Black, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
            }
        }

        /// <summary>
        /// Spawns one large rock just off the next edge in the rotation and places a warning arrow
        /// at that edge. isBatchSoundPlayer is passed straight through to the arrow.
        /// </summary>
        private static void AddRockFromEdge(bool isBatchSoundPlayer = false)
        {
            Vector2 asteroidSpawnPosition = Vector2.Zero;
            float asteroidSpeed = enemySpeedMin + (float)random.NextDouble() * (enemySpeedMax - enemySpeedMin);
            float asteroidRotationAngle = 0f;
            Vector2 asteroidInitialVelocity = Vector2.Zero;
            Vector2 warningBatchPosition = Vector2.Zero;

            // Advances the shared side index before using it, so consecutive calls, fighter spawns
            // included, take the following edge.
            sideToSpawn++;
            if (sideToSpawn > 3)
            {
                sideToSpawn = 0;
            }

            if (sideToSpawn == 0) //top
            {
                // Next's upper bound is exclusive, so x falls in 100..1819, with y at -50 above
                // the top edge.
                asteroidSpawnPosition = new Vector2(random.Next(100, 1820), -50);//next here sets a buffer area which is safe to spawn enemies

                // The heading is chosen so the rock drifts inward. With AngleToVector, 180 degrees
                // is straight down and 135 degrees gives about (0.71, 0.71), down and to the
                // right. So left-half rocks head down-right, and right-half rocks take 180..224
                // degrees, down and to the left.
                if (asteroidSpawnPosition.X < 960)
                {
                    asteroidRotationAngle = DegToRad(random.Next(135, 180));
                }
                else
                {
                    asteroidRotationAngle = DegToRad(random.Next(180, 225));
                }

                // The warning marker keeps the rock's x but sits just inside the top edge. The
                // other sides clamp it the same way, to x 1910, y 1070 or x 10.
                warningBatchPosition = asteroidSpawnPosition;
                warningBatchPosition.Y = 10;
            }
            else if (sideToSpawn == 1) //right
            {
                asteroidSpawnPosition = new Vector2(
                    1970,
                    random.Next(100, 980));

                // Right-edge rocks travel left, since 270 degrees is (-1, 0). Upper-half rocks
                // take 225..269 degrees, angled downward, and lower-half rocks take 270..314,
                // angled upward.
                if (asteroidSpawnPosition.Y < 540)
                {
                    asteroidRotationAngle = DegToRad(random.Next(225, 270));
                }
                else
                {
                    asteroidRotationAngle = DegToRad(random.Next(270, 315));
                }

                warningBatchPosition = asteroidSpawnPosition;
                warningBatchPosition.X = 1910;
            }
            else if (sideToSpawn == 2) //bottom
            {
                asteroidSpawnPosition = new Vector2(
                    random.Next(100, 1820),
                    1130);

                // Bottom-edge rocks head up, since 0 degrees is (0, -1). The left half leans right
                // (0..44 degrees) and the right half leans left (315..359).
                if (asteroidSpawnPosition.X < 960)
                {
                    asteroidRotationAngle = DegToRad(random.Next(0, 45));
                }
                else
                {
                    asteroidRotationAngle = DegToRad(random.Next(315, 360));
                }

                warningBatchPosition = asteroidSpawnPosition;
                warningBatchPosition.Y = 1070;
            }
            else if (sideToSpawn == 3) //left
            {
                asteroidSpawnPosition = new Vector2(-50, random.Next(100, 980));

                // Left-edge rocks head right, since 90 degrees is (1, 0). The upper half takes
                // 90..134 degrees, leaning down, and the lower half 45..89, leaning up.
                if (asteroidSpawnPosition.Y < 540)
                {
                    asteroidRotationAngle = DegToRad(random.Next(90, 135));
                }
                else
                {
                    asteroidRotationAngle = DegToRad(random.Next(45, 90));
                }

                warningBatchPosition = asteroidSpawnPosition;
                warningBatchPosition.X = 10;
            }

            // Velocity is speed times the unit heading. Example: speed 6 at 180 degrees gives
            // about (0, 6), straight down.
            asteroidInitialVelocity = asteroidSpeed * AngleToVector(asteroidRotationAngle);

            // Uses the same hunter-seeker roll as the opening rocks. Both variants get the 2000 ms
            // deploy delay, while the arrow below is added at once, ahead of the rock entering
            // EnemyList.
            if (Options.CurrentGameMode == Options.GameModes.BountyBrawl && random.NextDouble() < hunterSeekerPercentage)
            {
                AddAsteroid(asteroidSpawnPosition, asteroidInitialVelocity, 101, asteroidRotationAngle, ShieldHPRechargeDelay, false);
            }
            else
            {
                AddAsteroid(asteroidSpawnPosition, asteroidInitialVelocity, 2, asteroidRotationAngle, ShieldHPRechargeDelay, false);
            }

            // The arrow is given the reverse of the rock's heading.
            EffectsManager.AddIncomingEnemyArrow(warningBatchPosition, asteroidRotationAngle + DegToRad(180f), 0f, isBatchSoundPlayer);
        }

        /// <summary>
        /// Spawns one fighter formation from the next edge, shaped by
        /// Options.CurrentFighterFormation. It then pushes the fighter countdown back by one
        /// fighterDelay per ship spawned.
        /// </summary>
        private static void AddFighterForEquilibrium()
        {
            sideToSpawn++;
            if (sideToSpawn > 3)
            {
                sideToSpawn = 0;
            }

            Vector2 enemyShipSpawnPosition = Vector2.Zero;
            Vector2 pos2Of3Fighters = Vector2.Zero;
            Vector2 pos3Of3Fighters = Vector2.Zero;
            Vector2 enemyShipWarningBatchPosition = Vector2.Zero;

            // The heading points straight inward from the chosen edge. Side 0 (top) gives 180
            // degrees, down; 1 gives 270, left; 2 gives 0, up; 3 gives 90, right.
            float enemyRotationAngle = DegToRad(((sideToSpawn + 2) % 4) * 90);

            // Every ship in a formation gets the same 3000 ms deploy delay, so they all enter
            // together.
            int streamPauseDelay = 3000;

            if (sideToSpawn == 0) //top
            {
                enemyShipSpawnPosition = new Vector2(random.Next(100, 1820), -50);
                enemyShipWarningBatchPosition = enemyShipSpawnPosition;
                enemyShipWarningBatchPosition.Y = 10;
                // Wingmen sit 80 units from the leader at the heading plus and minus 135 degrees,
                // which places them behind and to each side. Example on the top edge: 180 + 135 =
                // 315 degrees gives an offset of about (-57, -57), up and to the left of a leader
                // moving down.
                pos2Of3Fighters = enemyShipSpawnPosition + 80 * AngleToVector(enemyRotationAngle + DegToRad(135f));
                pos3Of3Fighters = enemyShipSpawnPosition + 80 * AngleToVector(enemyRotationAngle - DegToRad(135f));
            }
            else if (sideToSpawn == 1) //right
            {
                enemyShipSpawnPosition = new Vector2(1970, random.Next(100, 980));
                enemyShipWarningBatchPosition = enemyShipSpawnPosition;
                enemyShipWarningBatchPosition.X = 1910;
                pos2Of3Fighters = enemyShipSpawnPosition + 80 * AngleToVector(enemyRotationAngle + DegToRad(135f));
                pos3Of3Fighters = enemyShipSpawnPosition + 80 * AngleToVector(enemyRotationAngle - DegToRad(135f));
            }
            else if (sideToSpawn == 2) //bottom
            {
                enemyShipSpawnPosition = new Vector2(random.Next(100, 1820), 1130);
                enemyShipWarningBatchPosition = enemyShipSpawnPosition;
                enemyShipWarningBatchPosition.Y = 1070;
                pos2Of3Fighters = enemyShipSpawnPosition + 80 * AngleToVector(enemyRotationAngle + DegToRad(135f));
                pos3Of3Fighters = enemyShipSpawnPosition + 80 * AngleToVector(enemyRotationAngle - DegToRad(135f));
            }
            else if (sideToSpawn == 3) //left
            {
                enemyShipSpawnPosition = new Vector2(-50, random.Next(100, 980));
                enemyShipWarningBatchPosition = enemyShipSpawnPosition;
                enemyShipWarningBatchPosition.X = 10;
                pos2Of3Fighters = enemyShipSpawnPosition + 80 * AngleToVector(enemyRotationAngle + DegToRad(135f));
                pos3Of3Fighters = enemyShipSpawnPosition + 80 * AngleToVector(enemyRotationAngle - DegToRad(135f));
            }

            // Ships start with zero velocity and only a heading. Their movement is left to
            // EnemyShip.
            if (Options.CurrentFighterFormation == Options.FighterFormationModes.SquadMix)
            {
                // Three-ship formations add three delays. Because the delay is added rather than
                // assigned, any overshoot below zero carries over. Example: delay 1250 with the
                // timer at -16 makes the next check come after 3734 ms.
                AddEnemyShip(pos2Of3Fighters, Vector2.Zero, 11, enemyRotationAngle, streamPauseDelay, false);
                AddEnemyShip(pos3Of3Fighters, Vector2.Zero, 11, enemyRotationAngle, streamPauseDelay, false);

                //1 of (fighter OR elite fighter)
                if (random.NextDouble() < 0.5)
                {
                    AddEnemyShip(enemyShipSpawnPosition, Vector2.Zero, 11, enemyRotationAngle, streamPauseDelay, false); //fighter
                }
                else
                {
                    AddEnemyShip(enemyShipSpawnPosition, Vector2.Zero, 12, enemyRotationAngle, streamPauseDelay, false); //elite fighter
                }

                //add delay
                timeToNextFighter += fighterDelay * 3;
            }
            else if (Options.CurrentFighterFormation == Options.FighterFormationModes.Squads)
            {
                AddEnemyShip(pos2Of3Fighters, Vector2.Zero, 11, enemyRotationAngle, streamPauseDelay, false);
                AddEnemyShip(pos3Of3Fighters, Vector2.Zero, 11, enemyRotationAngle, streamPauseDelay, false);
                AddEnemyShip(enemyShipSpawnPosition, Vector2.Zero, 11, enemyRotationAngle, streamPauseDelay, false);

                //add delay
                timeToNextFighter += fighterDelay * 3;
            }
            else if (Options.CurrentFighterFormation == Options.FighterFormationModes.EliteSquads)
            {
                // Every EliteSquads formation has an elite leader, and 20% of the time both
                // wingmen are elite too.
                if (random.NextDouble() < 0.2)
                {
                    AddEnemyShip(pos2Of3Fighters, Vector2.Zero, 12, enemyRotationAngle, streamPauseDelay, false);
                    AddEnemyShip(pos3Of3Fighters, Vector2.Zero, 12, enemyRotationAngle, streamPauseDelay, false);
                }
                else
                {
                    AddEnemyShip(pos2Of3Fighters, Vector2.Zero, 11, enemyRotationAngle, streamPauseDelay, false);
                    AddEnemyShip(pos3Of3Fighters, Vector2.Zero, 11, enemyRotationAngle, streamPauseDelay, false);
                }
                AddEnemyShip(enemyShipSpawnPosition, Vector2.Zero, 12, enemyRotationAngle, streamPauseDelay, false);

                //add delay
                timeToNextFighter += fighterDelay * 3;
            }
            else if (Options.CurrentFighterFormation == Options.FighterFormationModes.Singles)
            {
                AddEnemyShip(enemyShipSpawnPosition, Vector2.Zero, 11, enemyRotationAngle, streamPauseDelay, false); //fighter

                //add delay
                timeToNextFighter += fighterDelay;
            }
            else if (Options.CurrentFighterFormation == Options.FighterFormationModes.Elites)
            {
                AddEnemyShip(enemyShipSpawnPosition, Vector2.Zero, 12, enemyRotationAngle, streamPauseDelay, false); //elite fighter

                //add delay
                timeToNextFighter += fighterDelay;
            }

            // The arrow is added now, while the ships wait out their 3000 ms delay. Its third
            // argument is 250, where rock arrows pass 0.
            EffectsManager.AddIncomingEnemyArrow(enemyShipWarningBatchPosition, enemyRotationAngle + DegToRad(180f), 250f, false);
        }

        /// <summary>
        /// Rolls a hardpoint loadout and turret for one destroyer from
        /// Options.CurrentDestroyerStrength, then queues the destroyer at a random central
        /// position. Slots hold hardpoint type codes, with -1 meaning empty. Judging by the
        /// textures AddHardpoint picks, codes 0-1 are lasers, 2-4 missiles, 5-7 hangars and 8-9
        /// shields.
        /// </summary>
        private static void AddDestroyerForEquilibrium()
        {
            int[] destroyerHardpointArray = { -1, -1, -1, -1 };
            int destroyerTurretType = 0;

            switch (Options.CurrentDestroyerStrength)
            {
                case Options.DestroyerStrengthModes.Normal:
                    // Normal: slot 0 gets a basic laser two times in three. Slots 1 and 3 are each
                    // filled half the time, and one time in three that fill is upgraded to the
                    // next tier.
                    if (random.NextDouble() < 0.6666667f)
                    {
                        destroyerHardpointArray[0] = 0;
                    }
                    if (random.NextDouble() < 0.5)
                    {
                        destroyerHardpointArray[1] = 2;
                        if (random.NextDouble() < 0.33333334f)
                        {
                            destroyerHardpointArray[1] = 3;
                        }
                    }

                    if (random.NextDouble() < 0.5)
                    {
                        destroyerHardpointArray[3] = 5;
                        if (random.NextDouble() < 0.33333334f)
                        {
                            destroyerHardpointArray[3] = 6;
                        }
                    }

                    // Here a shield and a turret upgrade exclude each other: 20% get shield type
                    // 8, and of the rest half get turret type 1, which is 40% overall.
                    if (random.NextDouble() < 0.2f)
                    {
                        destroyerHardpointArray[2] = 8;
                    }
                    else if (random.NextDouble() < 0.5)
                    {
                        destroyerTurretType = 1;
                    }
                    break;

                case Options.DestroyerStrengthModes.Strong:
                    if (random.NextDouble() < 0.33333334f)
                    {
                        destroyerHardpointArray[0] = 1;
                    }
                    else
                    {
                        destroyerHardpointArray[0] = 0;
                    }

                    // Chained checks split evenly. The first branch takes 1/3, half of the
                    // remaining 2/3 (another 1/3) reaches the second, and the last third falls
                    // through to the third.
                    if (random.NextDouble() < 0.33333334f)
                    {
                        destroyerHardpointArray[1] = 4;
                    }
                    else if (random.NextDouble() < 0.5)
                    {
                        destroyerHardpointArray[1] = 3;
                    }
                    else
                    {
                        destroyerHardpointArray[1] = 2;
                    }

                    if (random.NextDouble() < 0.33333334f)
                    {
                        destroyerHardpointArray[3] = 7;
                    }
                    else if (random.NextDouble() < 0.5)
                    {
                        destroyerHardpointArray[3] = 6;
                    }
                    else
                    {
                        destroyerHardpointArray[3] = 5;
                    }

                    if (random.NextDouble() < 0.5)
                    {
                        destroyerHardpointArray[2] = 8;
                    }

                    if (random.NextDouble() < 0.33333334f)
                    {
                        destroyerTurretType = 2;
                    }
                    else if (random.NextDouble() < 0.5)
                    {
                        destroyerTurretType = 1;
                    }
                    else
                    {
                        destroyerTurretType = 0;
                    }
                    break;

                // Mighty always fills slots 0, 1 and 3 with higher tiers. Slot 2 is shield 8,
                // shield 9 or empty, a third each.
                case Options.DestroyerStrengthModes.Mighty:
                    if (random.NextDouble() < 0.6f)
                    {
                        destroyerHardpointArray[0] = 1;
                    }
                    else
                    {
                        destroyerHardpointArray[0] = 0;
                    }

                    if (random.NextDouble() < 0.5)
                    {
                        destroyerHardpointArray[1] = 4;
                    }
                    else
                    {
                        destroyerHardpointArray[1] = 3;
                    }

                    if (random.NextDouble() < 0.5)
                    {
                        destroyerHardpointArray[3] = 7;
                    }
                    else
                    {
                        destroyerHardpointArray[3] = 6;
                    }

                    if (random.NextDouble() < 0.33333334f)
                    {
                        destroyerHardpointArray[2] = 8;
                    }
                    else if (random.NextDouble() < 0.5)
                    {
                        destroyerHardpointArray[2] = 9;
                    }

                    if (random.NextDouble() < 0.5)
                    {
                        destroyerTurretType = 2;
                    }
                    else
                    {
                        destroyerTurretType = 1;
                    }
                    break;

                // Every slot takes its top tier and the turret is type 2, with no randomness.
                case Options.DestroyerStrengthModes.AllPerfect:
                    destroyerHardpointArray[0] = 1;
                    destroyerHardpointArray[1] = 4;
                    destroyerHardpointArray[2] = 9;
                    destroyerHardpointArray[3] = 7;
                    destroyerTurretType = 2;

                    break;

                // Hangars: slot 0 splits into four even quarters, as 0.25, then 0.75 x 1/3, then
                // 0.75 x 2/3 x 0.5, then the rest. The other three slots split the hangar tiers 7,
                // 6 and 5 in thirds.
                case Options.DestroyerStrengthModes.Hangars:
                    if (random.NextDouble() < 0.25)
                    {
                        destroyerHardpointArray[0] = 0;
                    }
                    else if (random.NextDouble() < 0.33333334f)
                    {
                        destroyerHardpointArray[0] = 7;
                    }
                    else if (random.NextDouble() < 0.5)
                    {
                        destroyerHardpointArray[0] = 6;
                    }
                    else
                    {
                        destroyerHardpointArray[0] = 5;
                    }

                    if (random.NextDouble() < 0.33333334f)
                    {
                        destroyerHardpointArray[1] = 7;
                    }
                    else if (random.NextDouble() < 0.5)
                    {
                        destroyerHardpointArray[1] = 6;
                    }
                    else
                    {
                        destroyerHardpointArray[1] = 5;
                    }

                    if (random.NextDouble() < 0.33333334f)
                    {
                        destroyerHardpointArray[2] = 7;
                    }
                    else if (random.NextDouble() < 0.5)
                    {
                        destroyerHardpointArray[2] = 6;
                    }
                    else
                    {
                        destroyerHardpointArray[2] = 5;
                    }

                    if (random.NextDouble() < 0.33333334f)
                    {
                        destroyerHardpointArray[3] = 7;
                    }
                    else if (random.NextDouble() < 0.5)
                    {
                        destroyerHardpointArray[3] = 6;
                    }
                    else
                    {
                        destroyerHardpointArray[3] = 5;
                    }

                    break;

                // Rockets uses the same quartered and thirded rolls as Hangars, but with missile
                // tiers 4, 3 and 2.
                case Options.DestroyerStrengthModes.Rockets:
                    if (random.NextDouble() < 0.25)
                    {
                        destroyerHardpointArray[0] = 0;
                    }
                    else if (random.NextDouble() < 0.33333334f)
                    {
                        destroyerHardpointArray[0] = 4;
                    }
                    else if (random.NextDouble() < 0.5)
                    {
                        destroyerHardpointArray[0] = 3;
                    }
                    else
                    {
                        destroyerHardpointArray[0] = 2;
                    }

                    if (random.NextDouble() < 0.33333334f)
                    {
                        destroyerHardpointArray[1] = 4;
                    }
                    else if (random.NextDouble() < 0.5)
                    {
                        destroyerHardpointArray[1] = 3;
                    }
                    else
                    {
                        destroyerHardpointArray[1] = 2;
                    }

                    if (random.NextDouble() < 0.33333334f)
                    {
                        destroyerHardpointArray[2] = 4;
                    }
                    else if (random.NextDouble() < 0.5)
                    {
                        destroyerHardpointArray[2] = 3;
                    }
                    else
                    {
                        destroyerHardpointArray[2] = 2;
                    }

                    if (random.NextDouble() < 0.33333334f)
                    {
                        destroyerHardpointArray[3] = 4;
                    }
                    else if (random.NextDouble() < 0.5)
                    {
                        destroyerHardpointArray[3] = 3;
                    }
                    else
                    {
                        destroyerHardpointArray[3] = 2;
                    }

                    break;
            }

            // The -100 sentinels request a random position inside the central ellipse, a random
            // heading and a random initial velocity. Speed is 6 to 8, seekers are carried, and
            // wave set 5 sets HordePointValue.
            AddDestroyer(
                new Vector2(-100, 0), 
                new Vector2(-100, 0), 
                -100, 
                destroyerHardpointArray, 
                destroyerTurretType, 
                ShieldHPRechargeDelay, 
                6f + (float)random.NextDouble() * 2f,
                true,
                5
                );

            // Added rather than assigned, like the other countdowns, so any overshoot below zero
            // carries over.
            timeToNextDestroyer += destroyerDelay;
        }

        /// <summary>
        /// The UFO gets random placement through the sentinels and a deploy delay equal to
        /// LaserHPRange, 1000 ms. As type 13 it then deploys through a warp effect.
        /// </summary>
        private static void AddUFOForEquilibrium()
        {
            AddEnemyShip(new Vector2(-100, 0), new Vector2(-100, 0), 13, -100, LaserHPRange, false);

            timeToNextUFO += UFODelay;
        }

        private static void CheckEnemyLostOffScreen(Enemy enemy)
        {
            // Anything beyond x -1000..2920 or y -1000..2080 is deactivated and marked removable
            // at once. The caller's removal check then drops it in the same pass.
            if (enemy.Position.X < -1000 || enemy.Position.X > 2920 || enemy.Position.Y < -1000 || enemy.Position.Y > 2080)
            {
                enemy.Active = false;
                enemy.isSafeToRemove = true;
            }
        }

        /// <summary>
        /// Picks a point spread evenly over an ellipse centred on the screen, inset by 356
        /// horizontally and 200 vertically on each side. It is used wherever a -100 start position
        /// asks for random placement.
        /// </summary>
        private static Vector2 EllipticalSpawnPosition()
        {
            Vector2 exceptionCenterPosition = new Vector2(GlobalVariables.ResolutionX / 2f, GlobalVariables.ResolutionY / 2f);
            Vector2 buffer = new Vector2(356, 200);

            // Example: with ResolutionX 1920 the horizontal radius is 960 - 356 = 604.
            float ellipseRadiusX = GlobalVariables.ResolutionX / 2 - buffer.X;
            float ellipseRadiusY = GlobalVariables.ResolutionY / 2 - buffer.Y;
            Vector2 spawnPosition = new Vector2();

            //get random aimpoint angle
            float angleThroughEllipse = 2 * (float)Math.PI * (float)random.NextDouble();
            //get random multiple of ellipse for this angle
            float ellipseMultiple = (float)Math.Sqrt(random.NextDouble());
            //calculate x/y offset from center of screen
            spawnPosition.X = ellipseRadiusX * ellipseMultiple * (float)Math.Cos(angleThroughEllipse) + exceptionCenterPosition.X;
            // Scaling by the square root of a uniform value, rather than the value itself, spreads
            // points evenly by area instead of crowding them toward the centre. x uses cos and y
            // uses sin of the same angle, so every point stays inside the ellipse.
            spawnPosition.Y = ellipseRadiusY * ellipseMultiple * (float)Math.Sin(angleThroughEllipse) + exceptionCenterPosition.Y;

            return spawnPosition;
        }

        /// <summary>
        /// Builds an asteroid of the given type and queues it. Position, heading and velocity each
        /// accept -100 (the X component for vectors) as a request for a random value. The heading
        /// is resolved before the velocity, so a random velocity follows the final heading.
        /// </summary>
        public static void AddAsteroid(Vector2 startPosition, Vector2 startVelocity, int enemyType, float angle, int deployDelay, bool isSpawningOnScreen = true, bool isWarping = false, bool isNotWorthPoints = false)
        {
            if (startPosition.X == -100)
            {
                startPosition = EllipticalSpawnPosition();
            }

            if (angle == -100)
            {
                angle = DegToRad(random.Next(0, 360));
            }

            if (startVelocity.X == -100)
            {
                float speed = enemySpeedMin + (float)random.NextDouble() * (enemySpeedMax - enemySpeedMin);
                startVelocity = speed * AngleToVector(angle);
            }


            Animation enemyAnimation = new Animation();
            // Types 2, 100 and 101 share the large texture and frame setup. Only their type code
            // differs, which matters to equilibrium counting and to HandleEnemyAdditions.
            if (enemyType == 0)
            {
                enemyAnimation.Initialize(smallAsteroidTexture, Vector2.Zero, new Vector2(12, 12), 21, 21, 121, 30, -1, -1, Color.White, 1.3f, true, UniqueDepth(0.19f), 41);
            }
            else if (enemyType == 1)
            {
                enemyAnimation.Initialize(medAsteroidTexture, Vector2.Zero, new Vector2(21, 21), 43, 43, 121, 30, -1, -1, Color.White, 1.2f, true, UniqueDepth(0.189f), 11);
            }
            else if (enemyType == 2)
            {
                enemyAnimation.Initialize(largeAsteroidTexture, Vector2.Zero, new Vector2(45, 45), 91, 91, 121, 30, -1, -1, Color.White, 1.2f, true, UniqueDepth(0.188f), 11);
            }
            else if (enemyType == 3)
            {
                enemyAnimation.Initialize(hugeAsteroidTexture, Vector2.Zero, new Vector2(91, 91), 183, 183, 121, 30, -1, -1, Color.White, 1.2f, true, UniqueDepth(0.188f), 11);
            }
            else if (enemyType == 100)
            {
                enemyAnimation.Initialize(largeAsteroidTexture, Vector2.Zero, new Vector2(45, 45), 91, 91, 121, 30, -1, -1, Color.White, 1.2f, true, UniqueDepth(0.188f), 11);
            }
            else if (enemyType == 101)
            {
                enemyAnimation.Initialize(largeAsteroidTexture, Vector2.Zero, new Vector2(45, 45), 91, 91, 121, 30, -1, -1, Color.White, 1.2f, true, UniqueDepth(0.188f), 11);
            }

            // isSpawningOnScreen and isNotWorthPoints go straight to the Asteroid constructor. The
            // deploy delay is set after construction.
            Asteroid asteroid = new Asteroid(enemyAnimation, null, startPosition, startVelocity, enemyType, angle, isSpawningOnScreen, isNotWorthPoints);

            asteroid.DeployDelay = deployDelay;

            // Only huge rocks (type 3) can warp in. AddEnemiesToList sends a warping type 3
            // through EffectsManager instead of straight into EnemyList.
            if (enemyType == 3 & isWarping)
            {
                asteroid.SetupIsWarping();
            }

            // Retro mode overrides every asteroid's Health to 1 and Damage to 200, whatever its
            // size.
            if (Options.CurrentGameMode == Options.GameModes.Retro)
            {
                asteroid.Health = 1;
                asteroid.Damage = 200;
            }

            EnemiesToAddList.Add(asteroid);
        }

        /// <summary>
        /// Builds one hardpoint with its sprite, plus extra parts depending on its type. Shield
        /// types also write shield values onto the owning ship, so if two shields are fitted, the
        /// later slot's values win. A Boss can be passed as the owner, since it is assignable to
        /// Destroyer.
        /// </summary>
        private static Hardpoint AddHardpoint(int hardpointType, int hardpointIndex, Destroyer destroyer)
        {
            Hardpoint hardpoint = new Hardpoint(null, null, Vector2.Zero, Vector2.Zero, hardpointType, 0f);
            Animation hardpointAnimation = new Animation();

            if (hardpointType == 0)
            {
                // Basic lasers start with a random cooldown within one fire interval, so lasers
                // built at the same moment do not share a cooldown.
                hardpoint.CooldownTimer = random.Next(0, (int)hardpoint.FireInterval);
                hardpointAnimation.Initialize(LaserHardpointTexture, Vector2.Zero, new Vector2(33, 32), 67, 52, 1, -1, -1, -1, Color.White, 1f, true, UniqueDepth(0.1873f));
            }
            else if (hardpointType == 1)
            {
                hardpointAnimation.Initialize(Laser2HardpointTexture, Vector2.Zero, new Vector2(33, 32), 67, 52, 1, -1, -1, -1, Color.White, 1f, true, UniqueDepth(0.1873f));

                // Type 1 also carries beam and charge animations, built from the laser beam and
                // laser charge textures.
                Animation laserBeamAnimation = new Animation();
                laserBeamAnimation.Initialize(fullLaserBeamTexture, Vector2.Zero, new Vector2(50, 347 + 6.5f), 101, 707, 4, 40, -1, -1, Color.White, 1f, true, UniqueDepth(0.35f));
                hardpoint.LaserBeamAnimation = laserBeamAnimation;
                
                Animation laserChargeAnimation = new Animation();
                laserChargeAnimation.Initialize(laserCannonChargeTexture, Vector2.Zero, new Vector2(50, 50), 100, 100, 1, -1, -1, -1, Color.Red, 0f, true, UniqueDepth(0.351f));
                hardpoint.LaserChargeAnimation = laserChargeAnimation;
            }
            else if (hardpointType == 2)
            {
                hardpointAnimation.Initialize(MissileHardpointTexture, Vector2.Zero, new Vector2(33, 32), 67, 61, 1, -1, -1, -1, Color.White, 1f, true, UniqueDepth(0.1873f));

                // Missile types 2 to 4 each get their own reticle sprite with a red animation.
                Animation reticleAnimation = new Animation();
                reticleAnimation.Initialize(ReticleTexture, Vector2.Zero, new Vector2(25, 25), 51, 51, 1, -1, -1, -1, Color.Red, 1f, true, UniqueDepth(0.187f));
                Sprite reticleSprite = new Sprite(reticleAnimation, null, Vector2.Zero, Vector2.Zero, 0);
                hardpoint.ReticleSprite = reticleSprite;
            }
            else if (hardpointType == 3)
            {
                hardpointAnimation.Initialize(Missile2HardpointTexture, Vector2.Zero, new Vector2(33, 32), 67, 61, 1, -1, -1, -1, Color.White, 1f, true, UniqueDepth(0.1873f));

                Animation reticleAnimation = new Animation();
                reticleAnimation.Initialize(ReticleTexture, Vector2.Zero, new Vector2(25, 25), 51, 51, 1, -1, -1, -1, Color.Red, 1f, true, UniqueDepth(0.187f));
                Sprite reticleSprite = new Sprite(reticleAnimation, null, Vector2.Zero, Vector2.Zero, 0);
                hardpoint.ReticleSprite = reticleSprite;
            }
            else if (hardpointType == 4)
            {
                hardpointAnimation.Initialize(Missile3HardpointTexture, Vector2.Zero, new Vector2(33, 32), 67, 61, 1, -1, -1, -1, Color.White, 1f, true, UniqueDepth(0.1873f));

                Animation reticleAnimation = new Animation();
                reticleAnimation.Initialize(ReticleTexture, Vector2.Zero, new Vector2(25, 25), 51, 51, 1, -1, -1, -1, Color.Red, 1f, true, UniqueDepth(0.187f));
                Sprite reticleSprite = new Sprite(reticleAnimation, null, Vector2.Zero, Vector2.Zero, 0);
                hardpoint.ReticleSprite = reticleSprite;
            }
            else if (hardpointType == 5)
            {
                hardpointAnimation.Initialize(HangerHardpointTexture, Vector2.Zero, new Vector2(33, 32), 67, 68, 1, -1, -1, -1, Color.White, 1f, true, UniqueDepth(0.1873f));
            }
            else if (hardpointType == 6)
            {
                hardpointAnimation.Initialize(Hanger2HardpointTexture, Vector2.Zero, new Vector2(33, 32), 67, 68, 1, -1, -1, -1, Color.White, 1f, true, UniqueDepth(0.1873f));
            }
            else if (hardpointType == 7)
            {
                hardpointAnimation.Initialize(Hanger3HardpointTexture, Vector2.Zero, new Vector2(33, 32), 67, 68, 1, -1, -1, -1, Color.White, 1f, true, UniqueDepth(0.1873f));
            }
            else if (hardpointType == 8)
            {
                hardpointAnimation.Initialize(ShieldHardpointTexture, Vector2.Zero, new Vector2(33, 32), 67, 64, 1, -1, -1, -1, Color.White, 1f, true, UniqueDepth(0.1873f));
                
                Animation shieldAnimation = new Animation();
                shieldAnimation.Initialize(Shield1Texture, Vector2.Zero, new Vector2(101, 101), 202, 202, 1, -1, -1, -1, Color.White, 1f, true, UniqueDepth(0.147f));
                destroyer.ShieldAnimation = shieldAnimation;
                // Shield type 8 gives the owner 100 shields, its maximum, with the smaller shield
                // texture.
                destroyer.Shields = 100;
                destroyer.MaxShields = 100;
            }
            else if (hardpointType == 9)
            {
                // Type 9 depends on the owner's type: a type 4 destroyer gets 200 shields, and a
                // type 5 boss gets 400 with the larger 404-pixel shield texture.
                if (destroyer.EnemyType == 4)
                {
                    hardpointAnimation.Initialize(Shield2HardpointTexture, Vector2.Zero, new Vector2(33, 32), 67, 64, 1, -1, -1, -1, Color.White, 1f, true, UniqueDepth(0.1873f));
                
                    Animation shieldAnimation = new Animation();
                    shieldAnimation.Initialize(Shield2Texture, Vector2.Zero, new Vector2(101, 101), 202, 202, 1, -1, -1, -1, Color.White, 1f, true, UniqueDepth(0.147f));
                    destroyer.ShieldAnimation = shieldAnimation;
                    destroyer.Shields = 200;
                    destroyer.MaxShields = 200;
                }
                else if (destroyer.EnemyType == 5)
                {
                    hardpointAnimation.Initialize(Shield2HardpointTexture, Vector2.Zero, new Vector2(33, 32), 67, 64, 1, -1, -1, -1, Color.White, 1f, true, UniqueDepth(0.1873f));

                    Animation shieldAnimation = new Animation();
                    shieldAnimation.Initialize(Shield3Texture, Vector2.Zero, new Vector2(202, 202), 404, 404, 1, -1, -1, -1, Color.White, 1f, true, UniqueDepth(0.147f));
                    destroyer.ShieldAnimation = shieldAnimation;
                    destroyer.Shields = 400;
                    destroyer.MaxShields = 400;
                }
            }

            hardpoint.Animations = hardpointAnimation;
            // HardpointIndex records the slot, matching the array index the caller stores the
            // hardpoint in.
            hardpoint.HardpointIndex = hardpointIndex;

            return hardpoint;
        }

        /// <summary>
        /// Queues a destroyer (type 4) built from the first four entries of hardpointArray. Entries
        /// outside 0..9 leave their slot empty. Sentinels work as in AddAsteroid. speed goes to the
        /// Destroyer constructor separately from startVelocity.
        /// </summary>
        public static void AddDestroyer(Vector2 startPosition, Vector2 startVelocity, float angle, int[] hardpointArray, int turretType, int deployDelay, float speed = 10f, bool dropSeekers = true, int currentWaveSet = 1)
        {
            if (startPosition.X == -100)
            {
                startPosition = EllipticalSpawnPosition();
            }

            if (angle == -100)
            {
                angle = DegToRad(random.Next(0, 360));
            }

            if (startVelocity.X == -100)
            {
                float speed2 = enemySpeedMin + (float)random.NextDouble() * (enemySpeedMax - enemySpeedMin);
                startVelocity = speed2 * AngleToVector(angle);
            }


            Destroyer destroyer = new Destroyer(null, null, startPosition, startVelocity, 4, angle, speed);
            Animation enemyAnimation = new Animation();

            destroyer.DeployDelay = deployDelay;
            // Example: the equilibrium call passes wave set 5, giving 1000 x 5 = 5000, while the
            // default of 1 gives 1000.
            destroyer.HordePointValue = LaserHPRange * currentWaveSet;
            destroyer.seekersInside = dropSeekers;

            enemyAnimation.Initialize(baseTexture, Vector2.Zero, new Vector2(56, 56), 113, 113, 1, -1, -1, -1, Color.White, 1f, true, UniqueDepth(0.15f));

            // Starts at 4 and loses one per empty slot to give initialNumOfHardpoints. Example: {
            // 0, -1, 8, -1 } gives 2.
            int destroyerHardpointNumber = 4;
            for (int i = 0; i < 4; i++)
            {
                if (hardpointArray[i] >= 0 && hardpointArray[i] <= 9)
                {
                    destroyer.HardpointArray[i] = AddHardpoint(hardpointArray[i], i, destroyer);
                }
                else
                {
                    destroyerHardpointNumber--;
                }
            }

            destroyer.initialNumOfHardpoints = destroyerHardpointNumber;

            if (destroyerHardpointNumber == 0) //if no hardpoints, make the "core" vulnerable
            {
                // A destroyer with no hardpoints gets 200 health. Otherwise the health set by the
                // Destroyer constructor stands.
                destroyer.Health = 200;
                destroyer.initialHealth = 200;
            }

            destroyer.Animations = enemyAnimation;

            Animation turretAnimation = new Animation();
            // turretType selects one of three turret textures, and is also stored on the
            // destroyer.
            if (turretType == 0)
            {
                turretAnimation.Initialize(turretTexture, Vector2.Zero, new Vector2(45, 45), 91, 91, 1, -1, -1, -1, Color.White, 1f, true, UniqueDepth(0.149f));
            }
            else if (turretType == 1)
            {
                turretAnimation.Initialize(turret2Texture, Vector2.Zero, new Vector2(45, 45), 91, 91, 1, -1, -1, -1, Color.White, 1f, true, UniqueDepth(0.149f));
            }
            else if (turretType == 2)
            {
                turretAnimation.Initialize(turret3Texture, Vector2.Zero, new Vector2(45, 45), 91, 91, 1, -1, -1, -1, Color.White, 1f, true, UniqueDepth(0.149f));
            }
            destroyer.TurretType = turretType;
            destroyer.TurretAnimation = turretAnimation;

            Animation[] healthBarAnimations = new Animation[5];
            for (int i = 0; i < 5; i++)
            {
                healthBarAnimations[i] = new Animation();
            }

            // Five health-bar sprites at different origins. The last uses a slightly lower base
            // depth (0.1481) than the others (0.1491).
            healthBarAnimations[0].Initialize(HealthBarTextureRotated, Vector2.Zero, new Vector2(4, 36), 9, 13, 1, -1, -1, -1, Color.White, 1f, true, UniqueDepth(0.1491f));
            healthBarAnimations[1].Initialize(HealthBarTexture, Vector2.Zero, new Vector2(-24, 4), 13, 9, 1, -1, -1, -1, Color.White, 1f, true, UniqueDepth(0.1491f));
            healthBarAnimations[2].Initialize(HealthBarTextureRotated, Vector2.Zero, new Vector2(4, -24), 9, 13, 1, -1, -1, -1, Color.White, 1f, true, UniqueDepth(0.1491f));
            healthBarAnimations[3].Initialize(HealthBarTexture, Vector2.Zero, new Vector2(36, 4), 13, 9, 1, -1, -1, -1, Color.White, 1f, true, UniqueDepth(0.1491f));
            healthBarAnimations[4].Initialize(HealthBarTexture, Vector2.Zero, new Vector2(6, 4), 13, 9, 1, -1, -1, -1, Color.White, 1f, true, UniqueDepth(0.1481f));

            for (int i = 0; i < 5; i++)
            {
                destroyer.HealthBarArray[i] = healthBarAnimations[i];
            }

            // Type 4 always deploys through a warp effect in AddEnemiesToList, after waiting out
            // its deploy delay in the pending list.
            destroyer.SetupIsWarping();
            EnemiesToAddList.Add(destroyer);
        }

        /// <summary>
        /// Queues a boss head (type 6) at the given position and heading. It uses a fixed depth of
        /// 0.15 rather than a UniqueDepth value, and is not warp-deployed.
        /// </summary>
        public static void AddBossHead(Vector2 startPosition, Vector2 startVelocity, float angle, int deployDelay)
        {
            Animation enemyAnimation = new Animation();
            enemyAnimation.Initialize(bossHeadTexture, Vector2.Zero, new Vector2(102, 102), 205, 210, 4, -1, -1, -1, Color.White, 1f, true, 0.15f);

            BossHead bossHead = new BossHead(enemyAnimation, null, startPosition, startVelocity, 6, angle);

            EnemiesToAddList.Add(bossHead);
        }

        /// <summary>
        /// Queues a boss (type 5) with eight hardpoint slots. Unlike AddDestroyer, any non-negative
        /// entry is built, so hardpointArray needs at least eight entries. Type 9 shields see the
        /// boss's type 5 and get 400.
        /// </summary>
        public static void AddBoss(Vector2 startPosition, Vector2 startVelocity, float angle, int[] hardpointArray, int deployDelay)
        {
            if (startPosition.X == -100)
            {
                startPosition = EllipticalSpawnPosition();
            }

            if (angle == -100)
            {
                angle = DegToRad(random.Next(0, 360));
            }

            if (startVelocity.X == -100)
            {
                float speed = enemySpeedMin + (float)random.NextDouble() * (enemySpeedMax - enemySpeedMin);
                startVelocity = speed * AngleToVector(angle);
            }


            Boss boss = new Boss(null, null, startPosition, startVelocity, 5, angle);
            Animation enemyAnimation = new Animation();

            boss.DeployDelay = deployDelay;

            enemyAnimation.Initialize(bossTexture, Vector2.Zero, new Vector2(140, 140), 281, 281, 4, -1, -1, -1, Color.White, 1f, true, UniqueDepth(0.15f));

            int destroyerHardpointNumber = 8;
            for (int i = 0; i < 8; i++)
            {
                if (hardpointArray[i] >= 0)
                {
                    boss.HardpointArray[i] = AddHardpoint(hardpointArray[i], i, boss);
                }
                else
                {
                    destroyerHardpointNumber--;
                }
            }

            boss.initialNumOfHardpoints = destroyerHardpointNumber;

            if (destroyerHardpointNumber == 0)
            {
                boss.Health = 200;
                boss.initialHealth = 200;
            }

            boss.Animations = enemyAnimation;

            Animation turretAnimation = new Animation();
            // The turret sprite reuses the boss head texture with a single frame.
            turretAnimation.Initialize(bossHeadTexture, Vector2.Zero, new Vector2(102, 102), 205, 210, 1, -1, -1, -1, Color.White, 1f, true, UniqueDepth(0.149f));
            boss.TurretAnimation = turretAnimation;

            Animation[] healthBarAnimations = new Animation[9];
            for (int i = 0; i < 9; i++)
            {
                healthBarAnimations[i] = new Animation();
            }

            // Nine health-bar sprites: eight identical rotated bars and one horizontal bar at the
            // lower base depth.
            healthBarAnimations[0].Initialize(HealthBarTextureRotated, Vector2.Zero, new Vector2(4, 6), 9, 13, 1, -1, -1, -1, Color.White, 1f, true, UniqueDepth(0.1491f));
            healthBarAnimations[1].Initialize(HealthBarTextureRotated, Vector2.Zero, new Vector2(4, 6), 9, 13, 1, -1, -1, -1, Color.White, 1f, true, UniqueDepth(0.1491f));
            healthBarAnimations[2].Initialize(HealthBarTextureRotated, Vector2.Zero, new Vector2(4, 6), 9, 13, 1, -1, -1, -1, Color.White, 1f, true, UniqueDepth(0.1491f));
            healthBarAnimations[3].Initialize(HealthBarTextureRotated, Vector2.Zero, new Vector2(4, 6), 9, 13, 1, -1, -1, -1, Color.White, 1f, true, UniqueDepth(0.1491f));
            healthBarAnimations[4].Initialize(HealthBarTextureRotated, Vector2.Zero, new Vector2(4, 6), 9, 13, 1, -1, -1, -1, Color.White, 1f, true, UniqueDepth(0.1491f));
            healthBarAnimations[5].Initialize(HealthBarTextureRotated, Vector2.Zero, new Vector2(4, 6), 9, 13, 1, -1, -1, -1, Color.White, 1f, true, UniqueDepth(0.1491f));
            healthBarAnimations[6].Initialize(HealthBarTextureRotated, Vector2.Zero, new Vector2(4, 6), 9, 13, 1, -1, -1, -1, Color.White, 1f, true, UniqueDepth(0.1491f));
            healthBarAnimations[7].Initialize(HealthBarTextureRotated, Vector2.Zero, new Vector2(4, 6), 9, 13, 1, -1, -1, -1, Color.White, 1f, true, UniqueDepth(0.1491f));
            healthBarAnimations[8].Initialize(HealthBarTexture, Vector2.Zero, new Vector2(6, 4), 13, 9, 1, -1, -1, -1, Color.White, 1f, true, UniqueDepth(0.1481f));

            for (int i = 0; i < 9; i++)
            {
                boss.HealthBarArray[i] = healthBarAnimations[i];
            }

            // Type 5 deploys through a warp effect, like destroyers.
            boss.SetupIsWarping();
            EnemiesToAddList.Add(boss);
        }

        /// <summary>
        /// Builds a ship-like enemy for types 10-15 and 102-104 with body, exhaust trail and aura
        /// animations, then queues it. Every type receives all three Animation objects, but only
        /// some types initialize the trail or the aura.
        /// </summary>
        public static void AddEnemyShip(Vector2 startPosition, Vector2 startVelocity, int enemyType, float angle, int deployDelay, bool isFromDestroyer = false, bool worthPointsOverride = false, string specialCondition = "")
        {
            Animation enemyAnimation = new Animation();
            Animation trailAnimation = new Animation();
            Animation auraAnimation = new Animation();

            if (startPosition.X == -100)
            {
                startPosition = EllipticalSpawnPosition();
            }

            if (angle == -100)
            {
                angle = DegToRad(random.Next(0, 360));
            }

            if (startVelocity.X == -100)
            {
                float speed = enemySpeedMin + (float)random.NextDouble() * (enemySpeedMax - enemySpeedMin);
                startVelocity = speed * AngleToVector(angle);
            }

            // Types 10 and 102 share the animated hunter-seeker sprite.
            if (enemyType == 10)
            {
                enemyAnimation.Initialize(hunterSeekerTexture, Vector2.Zero, new Vector2(15, 15), 31, 31, 6, 100, -1, -1, Color.White, 1f, true, UniqueDepth(0.1885f));
            }
            else if (enemyType == 11)
            {
                enemyAnimation.Initialize(enemyShip1Texture, Vector2.Zero, new Vector2(15, 15), 31, 31, 1, -1, -1, -1, Color.White, 1f, true, UniqueDepth(0.1885f));

                trailAnimation.Initialize(ExhaustRedTexture, Vector2.Zero, new Vector2(32, -10), 65, 115, 8, 30, -1, -1, Color.White, 0.4f, true, UniqueDepth(0.1890f));
            }
            else if (enemyType == 12)
            {
                enemyAnimation.Initialize(enemyShip2Texture, Vector2.Zero, new Vector2(20, 20), 41, 41, 1, -1, -1, -1, Color.White, 1f, true, UniqueDepth(0.1885f));

                trailAnimation.Initialize(ExhaustPurpleTexture, Vector2.Zero, new Vector2(32, -20), 65, 115, 8, 30, -1, -1, Color.White, 0.4f, true, UniqueDepth(0.1890f));
            }
            else if (enemyType == 13)
            {
                // Types 13, 103 and 104 share the UFO sprite and differ only in one Initialize
                // argument: 1, 1.1 and 0.8.
                enemyAnimation.Initialize(ufoShipTexture, Vector2.Zero, new Vector2(45, 45), 91, 91, 1, -1, -1, -1, Color.White, 1f, true, UniqueDepth(0.1885f));
            }
            else if (enemyType == 14)
            {
                enemyAnimation.Initialize(warpMissileTexture, Vector2.Zero, new Vector2(45, 60), 90, 120, 40, 30, -1, -1, Color.White, 1f, true, UniqueDepth(0.1885f), 20);

                trailAnimation.Initialize(ExhaustPurpleTexture, Vector2.Zero, new Vector2(32, -20), 65, 115, 8, 30, -1, -1, Color.White, 1f, true, UniqueDepth(0.1890f));

                auraAnimation.Initialize(NukeWarpAuraTexture, Vector2.Zero, new Vector2(50, 50), 101, 101, 1, -1, -1, -1, Color.Purple, 0f, true, UniqueDepth(0.1900f));

                // The firing sound plays when the missile is queued, not when its deploy delay
                // ends.
                AudioManager.PlaySound("hardpointMissileFire", true);
            }
            else if (enemyType == 15)
            {
                enemyAnimation.Initialize(nukeMissileTexture, Vector2.Zero, new Vector2(47, 65), 95, 130, 41, 30, -1, -1, Color.White, 1f, true, UniqueDepth(0.1885f), 21);

                trailAnimation.Initialize(ExhaustRedTexture, Vector2.Zero, new Vector2(32, -26), 65, 115, 8, 30, -1, -1, Color.White, 1f, true, UniqueDepth(0.1890f));

                auraAnimation.Initialize(NukeWarpAuraTexture, Vector2.Zero, new Vector2(50, 50), 101, 101, 1, -1, -1, -1, Color.Red, 0f, true, UniqueDepth(0.1900f));

                AudioManager.PlaySound("hardpointMissileFire", true);
            }
            else if (enemyType == 102)
            {
                enemyAnimation.Initialize(hunterSeekerTexture, Vector2.Zero, new Vector2(15, 15), 31, 31, 6, 100, -1, -1, Color.White, 1f, true, UniqueDepth(0.1885f));
            }
            else if (enemyType == 103)
            {
                enemyAnimation.Initialize(ufoShipTexture, Vector2.Zero, new Vector2(45, 45), 91, 91, 1, -1, -1, -1, Color.White, 1.1f, true, UniqueDepth(0.1885f));
            }
            else if (enemyType == 104)
            {
                enemyAnimation.Initialize(ufoShipTexture, Vector2.Zero, new Vector2(45, 45), 91, 91, 1, -1, -1, -1, Color.White, 0.8f, true, UniqueDepth(0.1885f));
            }

            // isFromDestroyer, worthPointsOverride and specialCondition go straight to the
            // EnemyShip constructor.
            EnemyShip enemyShip = new EnemyShip(enemyAnimation, null, startPosition, startVelocity, enemyType, angle, trailAnimation, isFromDestroyer, worthPointsOverride, specialCondition);
            enemyShip.auraAnimation = auraAnimation;
            enemyShip.DeployDelay = deployDelay;

            EnemiesToAddList.Add(enemyShip);
        }

        /// <summary>
        /// Moves enemies whose DeployDelay has reached zero out of the pending list. Types 4, 5,
        /// 13, 103, 104 and warping type 3 go to EffectsManager.AddEnemyWarp, which receives the
        /// enemy itself. All other types join EnemyList directly.
        /// </summary>
        private static void AddEnemiesToList(GameTime gameTime, bool isPlaying)
        {
            // Walks backward so RemoveAt leaves the unvisited indices valid.
            for (int i = EnemiesToAddList.Count - 1; i >= 0; i--)
            {
                // Delays count down only while isPlaying. Otherwise only entries already at or
                // below zero deploy, such as the opening rocks with delay 0.
                if (isPlaying)
                {
                    EnemiesToAddList[i].DeployDelay -= gameTime.ElapsedGameTime.Milliseconds;
                }
                if (EnemiesToAddList[i].DeployDelay <= 0)
                {
                    if (EnemiesToAddList[i].EnemyType == 4 ||
                        EnemiesToAddList[i].EnemyType == 5 ||
                        EnemiesToAddList[i].EnemyType == 13)
                    {
                        EffectsManager.AddEnemyWarp(EnemiesToAddList[i].Position, EnemiesToAddList[i].Rotation, EnemiesToAddList[i]);
                        EnemiesToAddList.RemoveAt(i);
                    }
                    else if (EnemiesToAddList[i].EnemyType == 3 && EnemiesToAddList[i].isWarping)
                    {
                        EffectsManager.AddEnemyWarp(EnemiesToAddList[i].Position, EnemiesToAddList[i].Rotation, EnemiesToAddList[i]);
                        EnemiesToAddList.RemoveAt(i);
                    }
                    else if (EnemiesToAddList[i].EnemyType == 103 || EnemiesToAddList[i].EnemyType == 104)
                    {
                        EffectsManager.AddEnemyWarp(EnemiesToAddList[i].Position, EnemiesToAddList[i].Rotation, EnemiesToAddList[i]);
                        EnemiesToAddList.RemoveAt(i);
                    }
                    else
                    {
                        EnemyList.Add(EnemiesToAddList[i]);
                        EnemiesToAddList.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Spawns what follows from an enemy of the given type at its position. Type 1 gives small
        /// rocks, 2 gives medium, 3 gives two large, 4 gives one large plus optional seekers, and
        /// 101 gives two medium plus seekers. Other types add nothing.
        /// </summary>
        public static void HandleEnemyAdditions(int enemyType, Vector2 position, Vector2 velocity, float angle, bool seekersInside, bool isNotWorthPoints)
        {
            Vector2 enemyVelocity;
            if (enemyType == 1)
            {
                int numOfAsteroidsIn1 = 2;
                // The piece count starts as a float: base 2 plus a share per extra player, then
                // scaled by difficulty. Example: 2 players and a bonus of 0.25 give 2 + 1 x 2 x
                // 0.25 = 2.5, which with no difficulty boost means 2 pieces plus a 50% chance of a
                // third.
                float numOfAsteroids = 2 + (Options.NumberOfPlayers - 1) * 2 * Options.SmallAsteroidFromSplitBonusPercent;
                numOfAsteroids = SplitIntoMoreRocksByDifficulty(numOfAsteroids);
                numOfAsteroidsIn1 = (int)numOfAsteroids;
                // % 1 keeps the fractional part of the positive count, which serves as the
                // probability of one extra piece.
                if (numOfAsteroids % 1 > random.NextDouble())
                {
                    numOfAsteroidsIn1++;
                }

                for (int j = 0; j < numOfAsteroidsIn1; j++)
                {
                    // j/n runs from 0 toward 1, and CalcNewEnemyVelocity deflects by cos(j/n x
                    // pi). With 2 pieces the factors are 1 and 0, so one piece veers by the full
                    // spread and the other keeps the parent heading. The spread factor n/2 widens
                    // the turn as n grows.
                    enemyVelocity = CalcNewEnemyVelocity(velocity, (float)j / numOfAsteroidsIn1, numOfAsteroidsIn1 / 2f);
                    AddAsteroid(CalcNewEnemyPosition(position, (float)j / numOfAsteroidsIn1), enemyVelocity, 0, angle, 0, true, false, isNotWorthPoints);
                }
            }
            else if (enemyType == 2)
            {
                int numOfAsteroidsIn2 = 2;
                float numOfAsteroids = 2 + (Options.NumberOfPlayers - 1) * 2 * Options.MediumAsteroidFromSplitBonusPercent;
                numOfAsteroids = SplitIntoMoreRocksByDifficulty(numOfAsteroids);
                numOfAsteroidsIn2 = (int)numOfAsteroids;
                if (numOfAsteroids % 1 > random.NextDouble())
                {
                    numOfAsteroidsIn2++;
                }

                for (int j = 0; j < numOfAsteroidsIn2; j++)
                {
                    enemyVelocity = CalcNewEnemyVelocity(velocity, (float)j / numOfAsteroidsIn2, numOfAsteroidsIn2 / 2f);
                    AddAsteroid(CalcNewEnemyPosition(position, (float)j / numOfAsteroidsIn2), enemyVelocity, 1, angle, 0, true, false, isNotWorthPoints);
                }
            }
            else if (enemyType == 3)
            {
                // Multiples 0 and 1 give cos factors 1 and -1, sending the two large rocks off
                // symmetrically to either side.
                enemyVelocity = CalcNewEnemyVelocity(velocity, 0, 1);
                AddAsteroid(CalcNewEnemyPosition(position, 0), enemyVelocity, 2, angle, 0, true, false, isNotWorthPoints);

                enemyVelocity = CalcNewEnemyVelocity(velocity, 1, 1);
                AddAsteroid(CalcNewEnemyPosition(position, 1), enemyVelocity, 2, angle, 0, true, false, isNotWorthPoints);
            }
            else if (enemyType == 4)
            {
                // A spread factor of 0 gives zero deflection, so the large rock keeps the
                // destroyer's heading and speed. This rock uses AddAsteroid's default
                // isNotWorthPoints.
                enemyVelocity = CalcNewEnemyVelocity(velocity, 0, 0);
                AddAsteroid(CalcNewEnemyPosition(position, 0), enemyVelocity, 2, angle, 0, true);

                if (seekersInside == true)
                {
                    // Draws a random count between base and base + maxExtra + 0.5 and scales it
                    // per extra player. The int cast then truncates rather than rounds. These
                    // seekers are marked as coming from a destroyer, with the points override set.
                    int numberOfSeekers = (int)((Options.baseSeekersPerRock + random.NextDouble() * (Options.maxExtraSeekersPerRock + 0.5f)) * (1 + (Options.NumberOfPlayers - 1) * Options.seekerNumbersBonusPercent));
                    for (int j = 0; j < numberOfSeekers; j++)
                    {
                        enemyVelocity = CalcRandomVelocity(velocity, 10);
                        AddEnemyShip(CalcNewEnemyPosition(position, 1), enemyVelocity, 10, 0f, 0, true, true);
                    }
                }
            }
            else if (enemyType == 101)
            {
                // Two medium rocks split symmetrically, followed by a seeker count from
                // CalculateNumberOfSeekers. These seekers are not marked as coming from a
                // destroyer.
                enemyVelocity = CalcNewEnemyVelocity(velocity, 0, 1);
                AddAsteroid(CalcNewEnemyPosition(position, 0), enemyVelocity, 1, angle, 0, true);

                enemyVelocity = CalcNewEnemyVelocity(velocity, 1, 1);
                AddAsteroid(CalcNewEnemyPosition(position, 1), enemyVelocity, 1, angle, 0, true);

                int numberOfSeekers = CalculateNumberOfSeekers();
                for (int j = 0; j < numberOfSeekers; j++)
                {
                    enemyVelocity = CalcRandomVelocity(velocity, 10);
                    AddEnemyShip(CalcNewEnemyPosition(position, 1), enemyVelocity, 10, 0f, 0, false);
                }
            }
        }

        /// <summary>
        /// Scales a piece count by 1 + DifficultyBoost x AsteroidFromSplitDifficultyBonusPercent,
        /// so a zero boost leaves it unchanged.
        /// </summary>
        private static float SplitIntoMoreRocksByDifficulty(float floatingNumberToSpawn)
        {
            floatingNumberToSpawn *= 1 + Options.DifficultyBoost * Options.AsteroidFromSplitDifficultyBonusPercent;
            return floatingNumberToSpawn;
        }

        /// <summary>
        /// In BountyBrawl the configured hunterSeekerNumber is scaled by a random 0.8 to 1.2.
        /// Example: 4 becomes 3.2 to 4.8, which rounds to 3, 4 or 5, with 4.5 rounding away from
        /// zero to 5. Other modes use the per-rock options with player and difficulty bonuses.
        /// </summary>
        private static int CalculateNumberOfSeekers()
        {
            float numberOfSeekers = 2f;
            if (Options.CurrentGameMode == Options.GameModes.BountyBrawl)
            {
                numberOfSeekers = hunterSeekerNumber;
                numberOfSeekers *= 0.8f + (float)random.NextDouble() * 0.4f;
            }
            else
            {
                numberOfSeekers = (Options.baseSeekersPerRock + (float)random.NextDouble() * Options.maxExtraSeekersPerRock) * (1 + (Options.NumberOfPlayers - 1) * Options.seekerNumbersBonusPercent);
                numberOfSeekers *= 1 + Options.DifficultyBoost * Options.seekerNumbersDifficultyBonusPercent;
            }

            return (int)Math.Round(numberOfSeekers, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Keeps the parent's speed, plus 4 for hunter seekers (type 10), and picks a random
        /// heading. The random whole number 0..359 is handed straight to AngleToVector.
        /// </summary>
        private static Vector2 CalcRandomVelocity(Vector2 currentVelocity, int enemyType)
        {
            int newEnemySplitAngle;
            Vector2 newEnemyVelocity;
            if (enemyType == 10) //hunter seekers
            {
                newEnemySplitAngle = random.Next(0, 360);
                newEnemyVelocity = (VectorToSpeed(currentVelocity) + 4) * AngleToVector(newEnemySplitAngle);
            }
            else
            {
                newEnemySplitAngle = random.Next(0, 360);
                newEnemyVelocity = VectorToSpeed(currentVelocity) * AngleToVector(newEnemySplitAngle);
            }

            return newEnemyVelocity;
        }

        /// <summary>
        /// Returns a velocity with the same speed as currentVelocity, turned by a random spread
        /// between the minimum and maximum split spread options (in degrees). That spread is scaled
        /// by spreadFactor and by cos(multiple x pi).
        /// </summary>
        private static Vector2 CalcNewEnemyVelocity(Vector2 currentVelocity, float multiple, float spreadFactor = 1f)
        {
            float currentAngle = VectorToAngle(currentVelocity); //in rads
            float currentSpeed = VectorToSpeed(currentVelocity);
            float randomSplitAngle = DegToRad((Options.MinimumAsteroidSplitSpread + (float)random.NextDouble() * (Options.MaximumAsteroidSplitSpread - Options.MinimumAsteroidSplitSpread)) * spreadFactor);

            // Example: a spread of 30 degrees with spreadFactor 1 and multiple 1 gives cos(pi) =
            // -1, so the heading turns 30 degrees the other way.
            currentAngle += randomSplitAngle * (float)Math.Cos(multiple * Math.PI); //this is in rads

            return currentSpeed * AngleToVector(currentAngle);
        }

        /// <summary>
        /// Returns the position unchanged, so every piece starts exactly where the parent was.
        /// </summary>
        private static Vector2 CalcNewEnemyPosition(Vector2 currentPosition, float multiple)
        {
            return currentPosition;
        }

        /// <summary>
        /// Returns depth plus a tiny rising offset, so sprites sharing a base depth still get
        /// distinct layer depths. The offset steps by 1e-7 and wraps to 0 near 1e-4, roughly a
        /// thousand steps. It stays below the smallest gap between base depths used here, 0.149 to
        /// 0.1491.
        /// </summary>
        private static float UniqueDepth(float depth)
        {
            uniqueDepthCounter += 0.0000001f;
            if (uniqueDepthCounter >= 0.0000999f)
            {
                uniqueDepthCounter = 0f;
            }
            depth += uniqueDepthCounter;

            return depth;
        }

        /// <summary>
        /// Unit vector for a heading in radians, with 0 pointing toward negative Y (up on screen)
        /// and angles growing clockwise. pi/2 gives (1, 0) and pi gives (0, 1).
        /// </summary>
        public static Vector2 AngleToVector(float angle)
        {
            return new Vector2(
                (float)Math.Sin(angle),
                -(float)Math.Cos(angle));
        }

        /// <summary>
        /// Inverse of AngleToVector: atan2(x, -y) gives 0 for (0, -1) and pi/2 for (1, 0), with
        /// results in the range -pi to pi.
        /// </summary>
        public static float VectorToAngle(Vector2 vector)
        {
            return (float)Math.Atan2(vector.X, -vector.Y);
        }

        public static float VectorToSpeed(Vector2 vector)
        {
            return vector.Length();
        }

        /// <summary>
        /// Example: 180 degrees gives pi, and 90 gives pi/2.
        /// </summary>
        public static float DegToRad(float degrees)
        {
            return (float)(degrees * Math.PI / 180d);
        }
    }
}
