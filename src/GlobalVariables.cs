namespace World_Destroyers
{
    /// <summary> Holds variables across all levels. </summary>
    public static class GlobalVariables
    {
        /// <summary> The Resolution used when setting a viewport. </summary>
        public static int ResolutionX;

        /// <summary> The Resolution used when setting a viewport. </summary>
        public static int ResolutionY;

        /// <summary>
        /// Enemy.EnemyType numbers as EnemyManager creates them: 0-3 asteroids (small to giant),
        /// 4 destroyer, 5 boss, 6 boss head, 10-15 ships, 102-104 mode-specific ships. The names
        /// follow what Enemy.EnemyKilled does with each type and the kill category it counts.
        /// </summary>
        public enum EnemyType
        {
            Tiny = 0,            // small asteroid: it splits into nothing
            Large = 3,           // judgement: giant, so "<= Large" counts every asteroid size
            Destroyer = 4,
            Battleship = 5,      // boss: its death releases the boss head
            Boss1 = 6,           // boss head
            DroneDispenser = 10, // hunter-seeker ("Hunters"); types from 10 up flash when hit
            LevelOneMini = 11,   // fighter ("Fighter 1")
            LevelTwoMini = 12,   // elite fighter ("Fighter 2")
            LevelThreeMini = 13, // UFO ("UFOs")
            Mine = 14,           // warp missile ("Rock Rockets")
            SeekingOrb = 15,     // nuke missile ("Nukes")
            MiniSiren = 102,     // MineSweep hunter-seeker (drone explosion, like type 10)
            MiniClocker = 103,   // Retro large UFO
            MiniCrafter = 104    // Retro small UFO
        }

        /// <summary>
        /// Indices into StoryScore.KillCounts ("Destroyers", "Hardpoints", "Asteroids", "Hunters",
        /// "Fighter 1", "Fighter 2", "UFOs", "Rock Rockets", "Nukes"); Enemy is also the "Dealt"
        /// slot of DamageCounts.
        /// </summary>
        public enum ScoreCategory
        {
            Enemy = 0,
            LargeAsteroid = 2,
            DroneDispenser = 3,
            LevelOneMini = 4,
            LevelTwoMini = 5,
            LevelThreeMini = 6,
            Mine = 7,
            SeekingOrb = 8
        }

        /// <summary>
        /// Destroyer.TurretType as EnemyManager.AddDestroyer sets it. From the turret
        /// textures and shots: 0 is the basic bullet turret (the default), 1 the "TurretII" bullet
        /// turret with two alternating barrels, 2 the laser turret (AllPerfect destroyers).
        /// </summary>
        public enum TurretType { Dual = 0, Quad = 1, Single = 2 }

        /// <summary>
        /// The weaponClass Enemy.EnemyHit receives: 0 bullets (Projectile.Class), 1 lasers,
        /// -1 a player ramming the enemy or a shock wave (CollisionManager, ShockWave).
        /// PlayerLaser is -1, so a hunter-seeker that dies crashing into a player pays
        /// no Bounty Brawl points and a nuke missile rammed by a player goes off as a nuke.
        /// </summary>
        public enum WeaponClass { PlayerLaser = -1, Pellet = 0, Laser = 1 }

        /// <summary>
        /// The weaponClass Player.PlayerHit receives: 1 lasers, 2 explosions and rams (they carry
        /// a knock-back velocity), -1 walls. TORPEDO is 0, the bullet class, since -1
        /// means no weapon at all.
        /// </summary>
        public enum WeaponClasses { TORPEDO = 0, LASER = 1, MINE = 2 }

        /// <summary>
        /// Explosion types for WeaponsManager.AddExplosion (0 basic, 1 nuke, 2 small, 3 vortex).
        /// SmallShip is the nuke explosion a nuke missile makes when it goes off; judgement:
        /// PurpleBloom is the small one that Death Flower minis end in.
        /// </summary>
        public enum ProjectileType { SmallShip = 1, PurpleBloom = 2 }

        /// <summary>
        /// stunType for Enemy.StunEnemy: ShockWave passes 0 (2000 ms) and 1 (500 ms).
        /// </summary>
        public enum StunType { One = 0, Two = 1, Three = 2 }

        /// <summary> Sprite.SpriteType codes: 0 player, 1 enemy, 2 weapon, 3 particle. </summary>
        public enum SpriteType { Enemy = 1 }

        /// <summary> Sprite.SpriteType codes: 0 player, 1 enemy, 2 weapon, 3 particle. </summary>
        public enum SpriteTypes { PLAYER = 0 }

        /// <summary>
        /// A player's death explosion is the basic one (type 0), the only type drawn in the
        /// colour passed to WeaponsManager.AddExplosion.
        /// </summary>
        public enum ExplosionTypeEnum { PLAYER_EXPLOSION = 0 }

        /// <summary>
        /// Horde points per asteroid. Retro pays Small, Medium / 2 and Large / 5, which gives the
        /// classic 100, 50 and 20 (its UFOs pay the classic 200 and 1000) only when all three are
        /// 100. Giant, used only by Horde, is 100 like the others.
        /// </summary>
        public const int PointAsteroidSmall = 100;
        public const int PointAsteroidMedium = 100;
        public const int PointAsteroidLarge = 100;
        public const int PointAsteroidGiant = 100;
    }
}
