// Enums: named numbers for the effect, missile, boss, mine sweep and briefing code. Each value
// equals the type number that the code it names compares against.
namespace World_Destroyers
{
    /// <summary>
    /// Names used by ParticleEffectManager and MineScreen. Each holder names numbers of one kind:
    /// enemy types, explosion types, missile types or projectile types. Holders that share one
    /// switch in ParticleEffectManager never reuse a number.
    /// </summary>
    static class Enums
    {
        /// <summary>
        /// Enemy.EnemyType numbers. They are int constants rather than an enum, because MineScreen
        /// compares them with int fields and passes them as int arguments.
        /// </summary>
        public static class EnemyType
        {
            // Asteroids, small to giant, get dust scaled to their size.
            public const int GreenTriangle = 0;
            public const int GreenSquare = 1;
            public const int GreenPentagon = 2;
            public const int GreenFlower = 3;
            /// <summary> The boss, which gets no debris of its own ("besides 5"). </summary>
            public const int BasicBoss = 5;
            /// <summary> The hunter-seeker drone. </summary>
            public const int Seeker = 10;
            /// <summary> The mine of MineSweep, the swivelling MineSweep hunter. </summary>
            public const int Mine = 102;
        }

        /// <summary>
        /// Int constants passed by MineScreen as AddEnemyShip's deployDelay (milliseconds).
        /// </summary>
        public static class GridSideStart
        {
            /// <summary>
            /// 0, no delay. The mine is added when its preview has finished fading in
            /// at that spot, so it appears at once.
            /// </summary>
            public const int Right = 0;
        }

        /// <summary>
        /// WeaponsManager.AddExplosion types (0 standard, 1 nuke, 2 small, 3 vortex). The vortex
        /// has no case, so it throws no debris. The bigger debris (Grand) goes with the
        /// biggest explosion, the nuke; None, the minimal puff, with the small explosion of the
        /// disruptor and the mini missiles.
        /// </summary>
        public enum ExplosionType
        {
            Immense = 0,
            Grand = 1,
            None = 2
        }

        /// <summary>
        /// Slots of ParticleEffectManager's five particle sheet rectangles. The slots before
        /// ThrustEffectDot are 50x50 cells along the top row; the dot takes the last slot, so
        /// slot 3 is a fourth cell that no particle names (judgement from the five-slot array).
        /// </summary>
        public enum ParticleSheetImages
        {
            ThickSquare = 0,
            JaggedSquare = 1,
            ThinSquare = 2,
            ThrustEffectDot = 4
        }

        /// <summary>
        /// EnemyShip.EnemyType numbers, chosen by the thrust each case draws: the seeker trail,
        /// a red and a purple exhaust like the two fighters' exhaust textures, the UFO glow, and
        /// the long purple and red trails of the warp and nuke missiles.
        /// </summary>
        public enum ShipType
        {
            GreenTriangle = 10, // hunter-seeker
            GreenSquare = 11,   // fighter (red exhaust)
            GreenPentagon = 12, // elite fighter (purple exhaust)
            GreenFlower = 13,   // UFO
            Seeker = 14,        // warp missile (purple exhaust)
            BasicBoss = 15      // nuke missile (red exhaust)
        }

        /// <summary>
        /// Enemy ship, missile and projectile type numbers named after hardpoints. They share
        /// switches with ShipType, MineType and LaserTypes, so none repeats their numbers.
        /// </summary>
        public enum HardpointType
        {
            /// <summary> Ship 103 (Retro UFO, drawn at 1.1 scale) and projectile 103 (the red hardpoint laser). </summary>
            BasicOrbiterRed = 103,
            /// <summary> Ship 104 (Retro UFO, 0.8 scale) and missile 104 (the enemy homing missile, purple exhaust). </summary>
            BasicOrbiterBlue = 104,
            /// <summary> Projectile 101, the elite fighter's laser (purple, like the fighter). </summary>
            SpinningOrbiterBlue = 101,
            /// <summary> Projectile 102, the UFO's laser (red, like the UFO glow). </summary>
            SpinningOrbiterRed = 102,
            /// <summary> Projectile 4, the charged Plasma Cannon shot. </summary>
            ChargeSpinner = 4,
            /// <summary> Missile 13, the Death Flower, which launches 30 missiles. </summary>
            MissileLauncher = 13
        }

        /// <summary>
        /// Missile.Type numbers, chosen by the trail each case draws and the missile's exhaust.
        /// </summary>
        public enum MineType
        {
            Standard = 6,  // basic missile: trail 20 px behind, the missile's length
            Misfire = 7,   // homing missile: the only blue exhaust
            Cluster = 8,   // swarm missile, which splits into a cluster
            Smart = 12,    // nuke: the long, thick trail for the longest missile
            SpaceBomb = 14,// vortex bomb
            Cruise = 20,   // swarm mini
            Cruise2 = 21   // death flower mini
        }

        /// <summary>
        /// Projectile.Type numbers.
        /// </summary>
        public enum LaserTypes
        {
            /// <summary> The player's laser, type 3 (cyan). </summary>
            Barrel = 3
        }
    }

    /// <summary>
    /// Missile.Type numbers, the same as the weapon types that launch them (6-14), plus the minis
    /// a swarm (5) and a death flower (30) split into and the enemy homing missile.
    /// </summary>
    enum MissileTypes
    {
        BASIC = 6,
        HOMING = 7,
        SWARM = 8,
        MINE = 9,
        MAGNET = 10,
        TURRET = 11,
        NUKE = 12,
        DEATH = 13,
        VORTEX = 14,
        SWARM_MINI = 20,
        DFLOWER_MINI = 21,
        ENEMY_HOMING = 104
    }

    /// <summary>
    /// Lowest Enemy.EnemyType a player missile may home on. Turrets aim at every enemy, rocks
    /// included; missiles skip the rocks (types 0-3), which is why Missile also has to skip the
    /// Retro rock, type 101, by name.
    /// </summary>
    enum EnemyTypes
    {
        INCENDIARY_MINE = 0,
        MIRV = 4
    }

    /// <summary>
    /// Values Missile uses from other type codes.
    /// </summary>
    static class InternalValues
    {
        /// <summary>
        /// Sprite.SpriteType codes: 0 player, 1 enemy, 2 weapon, 3 particle.
        /// </summary>
        public enum SpriteTypes
        {
            Missile = 2
        }

        /// <summary>
        /// Options.WallModes values: missiles wrap in WrapAround and stop at the walls from
        /// Neutral on.
        /// </summary>
        public enum WallModes
        {
            WRAP = (int)Options.WallModes.WrapAround,
            REFLECT_AND_STOP_NEUTRAL = (int)Options.WallModes.Neutral
        }
    }

    /// <summary>
    /// WeaponsManager.AddExplosion types for a missile that hits a wall: a mine goes off with the
    /// standard explosion it makes anywhere else; judgement: any other missile with the big nuke
    /// explosion the name asks for.
    /// </summary>
    enum ExplosionTypes
    {
        MINE = 0,
        HUGE = 1
    }

    /// <summary>
    /// Missile.Class, the weaponClass its hits report: 2, the class of explosions and of the
    /// missile hits CollisionManager reports itself.
    /// </summary>
    enum MissileClass
    {
        PLAYER = 2
    }

    /// <summary>
    /// MineSweep courses, the mine level numbers of MineScreen: 0 random mines, 1 the grid.
    /// </summary>
    enum Courses
    {
        Random = 0,
        Grid = 1
    }

    /// <summary>
    /// Frames of the boss and boss head sheets by health quarter, One being the lowest.
    /// Frame 0 is undamaged, as the attached boss turret always shows frame 0 of the
    /// head sheet, and the freed head starts at full health.
    /// </summary>
    enum ShipTextureHealthLevel
    {
        Four = 0,
        Three = 1,
        Two = 2,
        One = 3
    }

    /// <summary>
    /// Difficulty thresholds for the briefing texts in Info.
    /// </summary>
    static class EnumDifficulties
    {
        /// <summary>
        /// Up to this difficulty an enemy nuke "will severely damage your ship"; above it "you'll
        /// be done for". Challenging, which the game's code calls Normal throughout (the Normal
        /// pin array, "Normal Story"): a nuke does 200 times DamageTakenModifier, 150 on
        /// Challenging, which a full shield and hull (100 each) survive, and 200 on Genuine, which
        /// they do not.
        /// </summary>
        public const Options.DifficultyModes Normal = Options.DifficultyModes.Challenging;

        /// <summary>
        /// From this difficulty the briefing warns that the Vortex Bomb "can hurt you too".
        /// Challenging, the difficulty from which CollisionManager lets a vortex hit its
        /// own team, so the warning shows exactly where it is true.
        /// </summary>
        public const Options.DifficultyModes Ridiculous = Options.DifficultyModes.Challenging;
    }

    /// <summary>
    /// ParticleManager's enemy types; its explosion treats DestroyerRex to DestroyerAerrow as one
    /// range, so they are declared in that order.
    /// </summary>
    enum enemyShipType
    {
        DestroyerMer,
        CruiserMer,
        Nimble,
        DestroyerRex,
        Interceptor,
        CruiserRex,
        Sailer,
        Voltaic,
        DestroyerAerrow
    }

    /// <summary>
    /// ParticleManager's missile types.
    /// </summary>
    enum missileTypes
    {
        HOMING_TORPEDO,
        ROCKET,
        TORPEDO,
        HEAVY_ROCKET,
        HEAVY_TORPEDO,
        MEGA_ROCKET,
        MINE_LAYER,
        STUDDERER,
        MAGGIE_DRONE
    }

    /// <summary>
    /// ParticleManager's laser types.
    /// </summary>
    enum laserTypes
    {
        LIGHT_C,
        SMALL_C,
        MEGA_C
    }

    /// <summary>
    /// ParticleManager's thrust types.
    /// </summary>
    enum thrustTypes
    {
        NORMAL,
        OVERDRIVE
    }
}
