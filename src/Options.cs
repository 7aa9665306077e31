using System;
using Microsoft.Xna.Framework;
namespace World_Destroyers
{
    /// <summary>
    /// Shared mutable state read across the game. Derived values change only when the matching
    /// method runs: UpdateDifficulty for CurrentDifficulty, updateParticleSetting for
    /// particleSetting and updateDebrisSetting for debrisSetting.
    /// </summary>
    public static class Options
    {
        public const bool IsDebugMode = false;

        /// <summary>
        /// 3 * 60000 = 180000 ms, which is three minutes.
        /// </summary>
        public const int DemoTimeLimit = 3 * 60000; // demo mode time limit, in milliseconds
        public const int DemoLevelLimit = 7;    // max level for demo users
        public static bool IsDemoMode = false;
        public static string endlessModeName;

        // general options
        public static int NumberOfPlayers = -1;
        public static int IsKeyboardMouseEnabled = -1; // 1is right, 0 is left, -1 is off

        public const bool TutorialsEnabled = true; // Used to disable tutorials globally
        public const bool BriefingsEnabled = true;
        public static int tutorialFlashLength = 360;
        public static bool PlaceHolderOption = true;

        // player movement
        public const float PlayerMaxSpeed = 15f;
        public const float PlayerForwardThrustPower = 0.8f;
        public const float PlayerReverseThrustPower = 0.8f;
        public const float PlayerBrakePower = 0.4f;
        public const float PlayerFrictionPower = 0.14f;
        public const float PlayerLowFrictionPower = 0.01f;
        public const float PlayerRotationRate = 9f;
        public const float PlayerMaxSpeedFromShoveWhenStopped = 7.5f;
        public const float PlayerShoveSpeedRatio = 0.4f;

        public const int WarpCooldownInterval = 10000;
        public const int RepulsorCooldownInterval = 8000;

        // wave timing
        public const float asteroidWaveTime = 10000f;
        public const float fighterWaveTime = 15000f;
        public const float destroyerWaveTime = 25000f;
        public const float UFOSpawnAdjustment = 0.5f;

        // horde
        public const int HordeWaveSetWhereHealthDrops = 10;
        public const int HordeHealthDropPerWaveSet = 1;
        public const float HordeMinimumHealthValue = 10f;

        public static bool LockMusic = false; //so the menu doesn't mess with the music being played

        public static bool hasPlayerSpawned = false;

        /// <summary>
        /// The right edge of the 1920x1080 virtual screen the ScreenManager draws in.
        /// </summary>
        public static int rightEdgeOfScreen = 1920;

        // video options
        public static QualitySettings particleSetting = QualitySettings.Medium;
        public static QualitySettings debrisSetting = QualitySettings.Medium;
        public static bool wispyParticles = true;
        /// <summary>
        /// This is only the initial value. setParticlePoolSize overwrites it, and Medium/Medium
        /// yields 5005, not 5000.
        /// </summary>
        public static int particlePoolSize = 5000;
        public static float damageFireMaxVelocity = 1f;
        public static float damageFireParticleMultiplier = 1f;
        public static float damageSmokeMaxVelocity = 1f;
        public static float damageSmokeParticleMultiplier = 1f;
        public static float explosionFireMaxVelocity = 1f;
        public static float explosionFireParticleMultiplier = 1f;
        public static float explosionSmokeMaxVelocity = 1f;
        public static float explosionSmokeParticleMultiplier = 1f;
        public static float explosionDustMaxVelocity = 1f;
        public static float explosionDustParticleMultiplier = 1f;
        public static float thrustDotsMaxVelocity = 1f;
        public static float thrustDotsSpread = 1f;
        public static float thrustDotsParticleMultiplier = 1f;



        /// <summary>
        /// Declared from lowest to highest quality. The switches below match by name, and a field
        /// of this type left unassigned holds None.
        /// </summary>
        public enum QualitySettings
        {
            None,
            Basic,
            Medium,
            High,
            Max
        }

        /// <summary>
        /// Applies CurrentDifficulty: sets both damage modifiers, DifficultyBoost and the highest
        /// story level that saved progress for that difficulty allows. Call it again after
        /// CurrentDifficulty or story progress changes.
        /// </summary>
        public static void UpdateDifficulty()
        {
            // Every call starts from no boost. Only Destructive sets 1 and Catastrophic sets 2, so
            // moving back to an easier mode clears an earlier boost.
            DifficultyBoost = 0;

            // Each branch sets DamageTakenModifier, DamageDealtModifier and maxLevelAllowed. A
            // value outside the five enum members matches no branch and leaves all three as they
            // were.
            if (CurrentDifficulty == DifficultyModes.Relaxed)
            {
                // Here damage dealt is the reciprocal of damage taken: 1 / 0.36 = 2.7777777.
                DamageTakenModifier = 0.36F;
                DamageDealtModifier = 2.7777777F;
                StoryValues.maxLevelAllowed = 0;
                // Scans row 0 from index 4 down to 1 and keeps the highest index marked as
                // reached. Index 0 is never read, so with no marks among 1 to 4 maxLevelAllowed
                // stays 0. Example: a row of {1,1,1,0,0} gives 2. Row 0 needs at least five
                // entries or this throws IndexOutOfRangeException.
                for (int i = 4; i > 0; i--)
                {
                    if (StoryValues.StoryPinProgressEasyArray[0][i] == 1)
                    {
                        StoryValues.maxLevelAllowed = i;

                        break;
                    }
                }
            }
            else if (CurrentDifficulty == DifficultyModes.Challenging)
            {
                DamageTakenModifier = 0.75F;
                // 1.4705882 equals 1 / 0.68.
                DamageDealtModifier = 1.4705882F;
                StoryValues.maxLevelAllowed = 0;
                for (int i = 4; i > 0; i--)
                {
                    if (StoryValues.StoryPinProgressNormalArray[0][i] == 1)
                    {
                        StoryValues.maxLevelAllowed = i;

                        break;
                    }
                }
            }
            else if (CurrentDifficulty == DifficultyModes.Genuine)
            {
                // Genuine applies no damage scaling in either direction and leaves DifficultyBoost
                // at the 0 set above.
                DamageTakenModifier = 1;
                DamageDealtModifier = 1;
                StoryValues.maxLevelAllowed = 0;
                for (int i = 4; i > 0; i--)
                {
                    // The other modes need a pin value of exactly 1, but this one accepts any
                    // medal count of 1 or more.
                    if (StoryValues.StoryMedalProgressArray[0][i] >= 1)
                    {
                        StoryValues.maxLevelAllowed = i;

                        break;
                    }
                }
            }
            else if (CurrentDifficulty == DifficultyModes.Destructive)
            {
                DamageTakenModifier = 1;
                DamageDealtModifier = 1;
                // Destructive and Catastrophic keep damage at 1 both ways and differ only in this
                // boost.
                DifficultyBoost = 1;
                StoryValues.maxLevelAllowed = 0;
                for (int i = 4; i > 0; i--)
                {
                    if (StoryValues.StoryPinProgressDestructArray[0][i] == 1)
                    {
                        StoryValues.maxLevelAllowed = i;

                        break;
                    }
                }
            }
            else if (CurrentDifficulty == DifficultyModes.Catastrophic)
            {
                DamageTakenModifier = 1;
                DamageDealtModifier = 1;
                DifficultyBoost = 2;
                StoryValues.maxLevelAllowed = 0;
                for (int i = 4; i > 0; i--)
                {
                    if (StoryValues.StoryPinProgressCataArray[0][i] == 1)
                    {
                        StoryValues.maxLevelAllowed = i;

                        break;
                    }
                }
            }




        }

        public static void updateParticleSetting()
        {
            // The pool size also depends on debrisSetting, so this recomputes it from both
            // settings, not just the particle one.
            setParticlePoolSize();

            switch (particleSetting)
            {
                // None and Basic use the same thrust values. Only the amount each adds in
                // setParticlePoolSize sets them apart.
                case QualitySettings.None:

                    thrustDotsMaxVelocity = 1;
                    thrustDotsSpread = 0.8F;
                    thrustDotsParticleMultiplier = 0.5F;

                    break;

                case QualitySettings.Basic:

                    thrustDotsMaxVelocity = 1;
                    thrustDotsSpread = 0.8F;
                    thrustDotsParticleMultiplier = 0.5F;

                    break;

                case QualitySettings.Medium:

                    thrustDotsMaxVelocity = 1;
                    thrustDotsSpread = 1;
                    thrustDotsParticleMultiplier = 1;

                    break;

                case QualitySettings.High:

                    thrustDotsMaxVelocity = 1.35F;
                    thrustDotsSpread = 1.1F;
                    thrustDotsParticleMultiplier = 1.5F;

                    break;

                // Max matches High for thrust dots. The larger pool amount is the only difference.
                case QualitySettings.Max:

                    thrustDotsMaxVelocity = 1.35F;
                    thrustDotsSpread = 1.1F;
                    thrustDotsParticleMultiplier = 1.5F;

                    break;
            }
        }

        public static void updateDebrisSetting()
        {
            // This shares the pool with updateParticleSetting and recomputes it here so a debris
            // change is counted.
            setParticlePoolSize();

            switch (debrisSetting)
            {
                // None and Basic give identical values here. They differ only in the debris amount
                // added to the pool, 0 against 800.
                case QualitySettings.None:

                    damageFireMaxVelocity = 1F;
                    damageFireParticleMultiplier = 1F;
                    damageSmokeMaxVelocity = 1F;
                    damageSmokeParticleMultiplier = 1F;

                    explosionFireMaxVelocity = 0.7F;
                    explosionFireParticleMultiplier = 0.4F;
                    explosionSmokeMaxVelocity = 0.7F;
                    explosionSmokeParticleMultiplier = 0.4F;
                    explosionDustMaxVelocity = 0.7F;
                    explosionDustParticleMultiplier = 0.4F;

                    break;

                case QualitySettings.Basic:

                    damageFireMaxVelocity = 1F;
                    damageFireParticleMultiplier = 1F;
                    damageSmokeMaxVelocity = 1F;
                    damageSmokeParticleMultiplier = 1F;

                    explosionFireMaxVelocity = 0.7F;
                    explosionFireParticleMultiplier = 0.4F;
                    explosionSmokeMaxVelocity = 0.7F;
                    explosionSmokeParticleMultiplier = 0.4F;
                    explosionDustMaxVelocity = 0.7F;
                    explosionDustParticleMultiplier = 0.4F;

                    break;

                case QualitySettings.Medium:

                    damageFireMaxVelocity = 1;
                    damageFireParticleMultiplier = 1;
                    damageSmokeMaxVelocity = 1;
                    damageSmokeParticleMultiplier = 1F;

                    explosionFireMaxVelocity = 1F;
                    explosionFireParticleMultiplier = 1F;
                    explosionSmokeMaxVelocity = 1F;
                    explosionSmokeParticleMultiplier = 1F;
                    explosionDustMaxVelocity = 1F;
                    explosionDustParticleMultiplier = 1F;

                    break;

                case QualitySettings.High:

                    damageFireMaxVelocity = 1F;
                    damageFireParticleMultiplier = 1.5F;
                    damageSmokeMaxVelocity = 1F;
                    damageSmokeParticleMultiplier = 1.5F;

                    explosionFireMaxVelocity = 1F;
                    explosionFireParticleMultiplier = 4F;
                    explosionSmokeMaxVelocity = 1F;
                    explosionSmokeParticleMultiplier = 4F;
                    explosionDustMaxVelocity = 1F;
                    explosionDustParticleMultiplier = 4F;

                    break;

                // This differs from High only in the explosion fire and smoke multipliers, 9
                // instead of 4. Dust stays at 4.
                case QualitySettings.Max:

                    damageFireMaxVelocity = 1F;
                    damageFireParticleMultiplier = 1.5F;
                    damageSmokeMaxVelocity = 1F;
                    damageSmokeParticleMultiplier = 1.5F;

                    explosionFireMaxVelocity = 1F;
                    explosionFireParticleMultiplier = 9F;
                    explosionSmokeMaxVelocity = 1F;
                    explosionSmokeParticleMultiplier = 9F;
                    explosionDustMaxVelocity = 1F;
                    explosionDustParticleMultiplier = 4F;
                    // The break closes the last case. Any other value matches no case and leaves
                    // every multiplier unchanged.
                    break;
            }
        }

        /// <summary>
        /// Both settings feed this one pool, so it has to run again whenever either one changes.
        /// Both update methods call it first for that reason.
        /// </summary>
        public static void setParticlePoolSize()
        {
            // Starts from a base of 5, then adds one amount for the particle level and one for the
            // debris level. Medium/Medium gives 5 + 3500 + 1500 = 5005, None/None gives 505,
            // Max/Max gives 100005.
            particlePoolSize = 5; //Reset particle pool

            switch (particleSetting)
            {
                case QualitySettings.None:
                    // The None setting still reserves 500 here, so the pool is never just the base
                    // of 5.
                    particlePoolSize += 500;
                    break;
                case QualitySettings.Basic:
                    particlePoolSize += 1200;
                    break;
                case QualitySettings.Medium:
                    particlePoolSize += 3500;
                    break;
                case QualitySettings.High:
                    particlePoolSize += 15000;
                    break;
                case QualitySettings.Max:
                    particlePoolSize += 50000;
                    break;
            }

            switch (debrisSetting)
            {
                case QualitySettings.None:
                    // Debris None adds nothing, so None/None totals 5 + 500 = 505.
                    break;
                case QualitySettings.Basic:
                    particlePoolSize += 800;
                    break;
                case QualitySettings.Medium:
                    particlePoolSize += 1500;
                    break;
                case QualitySettings.High:
                    particlePoolSize += 15000;
                    break;
                case QualitySettings.Max:
                    particlePoolSize += 50000;
                    break;
            }
        }

        // Game options
        public static GameModes CurrentGameMode = GameModes.Deathmatch;

        public enum GameModes
        {
            Deathmatch,
            PointMania,
            BountyBrawl,
            Race,
            MineSweep,
            Story,
            Horde,
            Retro,
            KingOfTheHill,
            TagTime
        }

        public static DifficultyModes CurrentDifficulty = DifficultyModes.Genuine;

        /// <summary>
        /// UpdateDifficulty overwrites this with 0, 1 or 2, so the 1 here holds only until that
        /// first runs.
        /// </summary>
        public static float DifficultyBoost = 1f;

        public static float DamageDealtModifier = 1;
        public static float DamageTakenModifier = 1;

        public enum DifficultyModes
        {
            Relaxed,
            Challenging,
            Genuine,
            Destructive,
            Catastrophic
        }

        public static EndlessModes CurrentEndlessMode = EndlessModes.Horde;

        public enum EndlessModes
        {
            Horde,
            Fighters,
            Survival
        }

        public static WallModes CurrentWallMode = WallModes.WrapAround;

        public enum WallModes
        {
            WrapAround,
            Bouncy,
            Neutral,
            Damaging,
            Deadly
        }

        public static WeaponModes CurrentWeaponMode = WeaponModes.GunsOnly;

        public enum WeaponModes
        {
            GunsOnly,
            GunsAndMissles,
            Variety,
            Heavy,
            SuperHeavy,
            NukesOnly,
            Panic,
            HouseRules
        }

        public enum WeaponFreq
        {
            Off,
            Few,
            Some,
            Lots
        }
        /// <summary>
        /// Twenty slots, and each starts as Off, the first enum member, until assigned.
        /// </summary>
        public static WeaponFreq[] thisWeaponFreq = new WeaponFreq[20];

        /// <summary>
        /// Battle-menu names for the slots of thisWeaponFreq and thisWeaponStart, which are read
        /// by weapon type, so each value is a weapon type (0-14). The names do not match the
        /// weapons: Spread cannot be the Spread Gun, since "Guns Only" uses MachineGun,
        /// GatlingGun and QuadGun. What fixes the values is the tip texts and aura colours:
        /// yellow guns 0-2 (MG Lots, GG Some, QuadGun = Spread Gun Few: "Stronger guns are less
        /// common"), red missiles 6-8 (Missile = the basic missile, Lots; Spread = the Swarm
        /// Missile, Few: "Spread and Swarm are less common"), purple 12-14. Every menu list names
        /// them in rising type order, so, as a judgement, the order declared here is that order:
        /// MP40Gun, MemGun and PulseGun are the cyan lasers 3-5 and Laser, DoubleBarrelLaser and
        /// SpiderAttack the green traps 9-11.
        /// </summary>
        public enum PowerUpType
        {
            MachineGun,
            GatlingGun,
            QuadGun,
            MP40Gun,
            MemGun,
            PulseGun,
            Missile,
            Swarm,
            Spread,
            Laser,
            DoubleBarrelLaser,
            SpiderAttack,
            Nuke,
            BaseRaider,
            KrakAttack
        }

        public static WeaponStartModes CurrentWeaponStartMode = WeaponStartModes.MachineGun;

        public enum WeaponStartModes
        {
            MachineGun,
            MachineGunAndMissile,
            GatlingGunAndMissile,
            HeavyStart,
            UnlimitedNukes,
            UnlimitedGatling
        }

        public enum WeaponStart
        {
            None,
            Few,
            Half,
            Full,
            Unlimited
        }
        /// <summary>
        /// Twenty slots, and each starts as None, the first enum member, until assigned.
        /// </summary>
        public static WeaponStart[] thisWeaponStart = new WeaponStart[20];

        public static DensityModes CurrentRockDensity = DensityModes.Standard;

        public enum DensityModes
        {
            None,
            Sparse,
            Standard,
            Dense,
            Packed
        }

        public static EnemyModes CurrentEnemyMode = EnemyModes.Normal;

        public enum EnemyModes
        {
            Normal,
            Simple,
            Critical,
            RockIt,
            DogFight,
            BaseRaid,
            DroneDanger,
            UFWhoa
        }

        public static EnemyDensityModes CurrentFighterDensity = EnemyDensityModes.Standard;

        public enum EnemyDensityModes
        {
            None,
            Sparse,
            Standard,
            Heavy,
            Ridiculous
        }

        public static FighterFormationModes CurrentFighterFormation = FighterFormationModes.SquadMix;

        public enum FighterFormationModes
        {
            SquadMix,
            Squads,
            EliteSquads,
            Singles,
            Elites
        }

        public static int CurrentDestroyerDensity = 1;

        public static DestroyerStrengthModes CurrentDestroyerStrength = DestroyerStrengthModes.Normal;

        public enum DestroyerStrengthModes
        {
            Normal,
            Strong,
            Mighty,
            AllPerfect,
            Hangars,
            Rockets
        }

        public static EnemyDensityModes CurrentHunterSeekerDensity = EnemyDensityModes.Standard;

        public static EnemyDensityModes CurrentUFODensity = EnemyDensityModes.Standard;

        public static float powerUpGhostTime = 5 * 1000;

        public static float powerUpModifier = 1;

        public static float RespawnDelay = 2 * 1000;   // time it takes for a respawning player to pop back in
        public static float ForceSpawnDelay = 7.5F * 1000; // Amount of time it will attempt to pop player in.

        public static int numberOfWeapons = 15; // number of weapons player starts a battle/level with

        public static int MaxActiveNukes = 5; // You can only have this many nukes on-screen at once

        public static bool CoopMode = false; // if true, fire toggles coop mode - all players on team 1, every man for himself

        public static int StartingLevel = 0; // when player selects story mode, it starts them on today's date level

        /// <summary>
        /// With a divisor of 20, level 8 gives 0.4, so sound starts at 40 percent and music (4 /
        /// 20) at 20 percent.
        /// </summary>
        public static int soundVolumeLevel = 8; // max volume of 20, or 100% (divide by 20 to get actual value)
        public static int musicVolumeLevel = 4; // max volume of 20, or 100% (divide by 20 to get actual value)
        /// <summary>
        /// Upper bound for both volume levels, matching the divisor of 20 in the comments above.
        /// </summary>
        public static int highestVolumeLevel = 20;

        public static musicName enumMusicToPlay = musicName.Themestest;
        public static string stringMusicToPlay = "Main Theme";
        public static bool overrideMenuMusic = false;

        public enum musicName
        {
            Themestest,
            PinLeaks,
            GlassSolids,
            StealIt,
            Downdowns,
            Baseballs,
            PingHost,
            DigitalThrust,
            GoodNotes,
            GraveStones,
            Rockin,
            Briefing
        }


        public static int StartingLives = 10; // Player starts with this many lives in some modes
        /// <summary>
        /// Horde and all Endless modes use this instead of StartingLives. Co-op uses
        /// MiniHordeStartingLives.
        /// </summary>
        public static int HordeStartingLives = 10; // Player starts with this many lives in Horde and all Endless modes
        public static int MiniHordeStartingLives = 4; //Player starts with this many lives in Horde and all Endless modes when doing Co-op

        // all of the following are % of deathmatch values:
        public static float ProjectileVelocityPercent = 0.7F;

        public static bool isReverseThrustAllowed = false;

        // weapon ranges
        public static int MGRange = 800;
        public static int GGRange = 800;
        public static int SpreadRange = 800;
        public static int LaserRange = 800;
        public static int PlasmaRange = 1200;
        public static int DistortionRange = 400;
        public static int BasicMissileRange = 1000;
        public static int HomingRange = 1200;
        public static int SwarmRange = 50;
        public static int NukeRange = 8000;
        public static int DeathFlowerRange = 200;
        public static int VortexRange = 400;

        public static int DFlowerMiniRange = 2000;
        public static double DFlowerMiniMaxVariance = 350.0;
        public static double DFlowerMiniVarianceExponential = 1.2;
        public static int DFlowerMiniMinRange = 70;
        public static double DFlowerMiniMinRangeVariance = 50.0;
        public static double DFlowerMiniMinVarianceExponential = 1.0;
        public static int SwarmMiniRange = 1500;

        public static int EnemyBulletRange = 800;
        public static int EnemyLaser1Range = 800;
        public static int EnemyUFOLaserRange = 1000;
        public static int EnemyLaser2Range = 1000;
        public static int EnemyHomingRange = 1200;

        public static int HomingMissileRadius = 9999;   // homing missiles seek player within this radius
        public static int MineRadius = 200;             // mines explode when player comes within this radius
        public static int MagMineRadius = 500;          // magnetic mines pull player in when he comes within this radius
        public static int TurretRadius = 1500;          // turrets fire at player when he's within this radius
        /// <summary>
        /// Range and radius are separate here. VortexRadius decides when the pull starts, and
        /// VortexRange (400) is how far it carries.
        /// </summary>
        public static int VortexRadius = 300;           // when player comes within this radius, vortex comes within Vortex Range param, then lets go
        public static int AutoTurretRadius = 1500;      // turrets fire at player when he's within this radius

        public static float DestroyerBrakeFactor = 0.03f;
        public static float DestroyerAccelFactor = 0.015f;

        // world options

        public static float MinimumAsteroidSplitSpread = 15;
        public static float MaximumAsteroidSplitSpread = 30;

        public static float EnemyHealthBonusPercent = .5F; //DEATHMATCH, elite UFO 300 total, fighter 95 total
        public static float EnemyAttackBonusPercent = .05F; //DEATHMATCH
        public static float EnemyShipHealthBonusPercent = .25F; //DEATHMATCH
        public static float EnemyShipNumbersBonusPercent = 0.3F; //DEATHMATCH
        public static float UFOHealthBonusPercent = .2F; //Just a public boost, separate spawning function - DEATHMATCH
        public static float UFONumbersBonusPercent = .5F; //Just a public boost, separate spawning function - DEATHMATCH
        /// <summary>
        /// Holds four entries, so any index into it must stay within 0 to 3.
        /// </summary>
        public static float[] AsteroidNumbersBonusPercent = new float[] { 0.3F, 0.2F, 0.2F, 0.2F };//DEATHMATCH
        public static float AsteroidHealthBonusPercent = 0.3F; //DEATHMATCH
        public static float SmallAsteroidHealthBonusPercent = 0; //DEATHMATCH
        public static float SmallAsteroidFromSplitBonusPercent = 0.225F; //DEATHMATCH
        public static float MediumAsteroidFromSplitBonusPercent = 0.06F; //DEATHMATCH
        public static float seekerHealthBonusPercent = .1F; //DEATHMATCH, seeker health goes from 45 to 36
        public static float seekerNumbersBonusPercent = 0.135F; //DEATHMATCH
        public static float HangarShipNumbersBonusPercent = 0.3F; //DEATHMATCH, 8 up to 10
        public static float PickupBonusPercent = 1F; //DEATHMATCH, pickup frequency
        public static float disruptorDamageBonusPercent = 0.15F;
        public static float baseSeekersPerRock = 3F; //Base destroyer asteroid target seeker count for bonus calc, NOT MASTER SEEKER MAX!
        /// <summary>
        /// Only baseSeekersPerRock moves the real seeker limit. This one caps the extra that the
        /// difficulty bonus can add on top.
        /// </summary>
        public static float maxExtraSeekersPerRock = 1F; //Destroyer seeker bonus         //increasing this only increases how much this difficulty bonus specifically can change
                                                         //actual seeker limit changes done by adding to baseSeekersPerRock
        public static float warpMissileLaunchInterval = 18000; //DEATHMATCH - How frequently warp missiles can launch (unchanged)
        public static float warpMissileLaunchBonusPercent = 0.3F; //DEATHMATCH
        public static float warpMissileTimeLimit = 10000; //DEATHMATCH - A warp-leaping missile expires on its own(unchanged) if its target is unable to be warped
        public static float warpMissileTimeBonusPercent = 0.15F; //DEATHMATCH
        public static float warpMissileHealthBonusPercent = 0.1F; //DEATHMATCH

        public static float nukeMissileLaunchInterval = 22000; //DEATHMATCH - How frequently nuke missiles can launch (unchanged)
        public static float nukeMissileLaunchBonusPercent = 0.3F; //DEATHMATCH - without these, it starts off slower and trends toward faster, if not backwards
        public static float nukeMissileTimeLimit = 10000; //DEATHMATCH 
        public static float nukeMissileHealthBonusPercent = 0.2F; //DEATHMATCH 9 total health down to 7

        public static float EnemyAttackDifficultyBonusPercent = .6F;
        public static float EnemyShipNumbersDifficultyBonusPercent = 0.5F;
        /// <summary>
        /// Holds four entries like AsteroidNumbersBonusPercent, and the last one is lower at 0.3.
        /// </summary>
        public static float[] AsteroidNumbersDifficultyBonusPercent = new float[] { 0.5F, 0.5F, 0.5F, 0.3F };
        public static float AsteroidFromSplitDifficultyBonusPercent = 0.5F;
        public static float seekerNumbersDifficultyBonusPercent = 0.225F;
        public static float HangarShipNumbersDifficultyBonusPercent = 0.6F;
        public static float warpMissileLaunchDifficultyBonusPercent = 0.265F;
        public static float warpMissileTimeDifficultyBonusPercent = 0.265F;
        /// <summary>
        /// This is shared with the kamikaze rocket launch time, so changing it shifts both.
        /// </summary>
        public static float nukeMissileLaunchDifficultyBonusPercent = 0.6F; //Note, this doubles as kamikaze rocket launch time. This adjustment is relative
        public static float shieldRechargeDifficultyPenaltyPercent = 0.25F;
        public static float PickupDifficultyBonusPercent = .1F;

        /// <summary>
        /// 0 marks story or tutorial play and the first battle. Any higher count switches to the
        /// random asteroid size pattern.
        /// </summary>
        public static int battlesPlayedThisSession = 0;  // counts up so we know whether to use random asteroid size pattern or not - 0 for story/tutorial; resets when player backs out

        // point mania
        public static float targetScore = 10;
        public static float PointManiaDamageValue = 1;
        public static float PointManiaKillValue = 20;

        // bounty brawl
        public static float BountyBrawlDestroyerDamageModifier = 2;

        // mine sweeping
        public static float mineSweepHunterMaximumOffset = (float)(Math.PI / 4);

        // switches for Point Mania, so modes can use existing tech
        public static bool DMShieldsEnabled = true;
        public static bool DMRepulsorEnabled = true;
        public static bool DMTurretEnabled = true;
        public static bool DMWarpEnabled = true;

    }
}
