/*
 * Detects and resolves overlaps each frame between players, enemies and their hardpoints, and
 * projectiles, missiles and explosions, on a screen whose edges wrap around. Update runs the
 * player checks first and the enemy checks second, so anything switched off by a player hit is
 * skipped by the enemy pass in the same frame. For each object, checkPiercings first records in
 * static flags which screen edges its circle crosses, then CheckCollisionWraps measures the
 * shortest distance over the direct position and the shifted copies those flags allow. The shift
 * that won is left in static fields, which callers read right after the call to aim knockback.
 * Hits go to PlayerHit, EnemyHit and HardpointHit, and spent weapons are switched off by clearing
 * Active.
 */
using System;
using Microsoft.Xna.Framework;

namespace World_Destroyers
{
    static class CollisionManager
    {
        /// <summary>
        /// Edge flags for the object last passed to checkPiercings. CheckCollisionWraps reads them,
        /// so they stay valid for that object until checkPiercings runs for the next one.
        /// </summary>
        static bool piercedTop = false, piercedBottom = false, piercedLeft = false, piercedRight = false;
        /// <summary>
        /// Working minimum for the current CheckCollisionWraps call. It is reset to the direct
        /// distance at the start of every call, so this starting value is never compared against.
        /// </summary>
        static float closestDistance = 999999f;
        /// <summary>
        /// The screen shift that produced closestDistance, applied either to the object or to the
        /// weapon. At most one of the two is non-zero after a check, and each new call overwrites
        /// both, so callers must use them immediately.
        /// </summary>
        static Vector2 objectWrapAdjustment = new Vector2(0, 0), weaponWrapAdjustment = new Vector2(0, 0);

        static Random random = new Random();

        /// <summary>
        /// Reads the co-op flag once per frame and passes it down, so both player passes use the
        /// same setting even if Options changes mid-frame.
        /// </summary>
        public static void Update(GameTime gameTime)
        {
            bool coopMode;
            if (Options.CoopMode == true)
                coopMode = true; 
            else
                coopMode = false;

            CheckProjectilePlayerCollisions(coopMode);
            CheckProjectileEnemyCollisions();
        }

        /// <summary>
        /// For each living, non-warping player, checks other players (versus only), then
        /// projectiles, missiles and explosions. A weapon never hits the player who fired it; in
        /// co-op only enemy weapons (PlayerWhoShot -1) count.
        /// </summary>
        public static void CheckProjectilePlayerCollisions(bool coopMode)
        {
            foreach (Player player in PlayerManager.PlayerList)
            {
                if (player != null && player.Active && player.Dead == false && player.IsPlayerWarping == false)
                {
                    // Sets the edge flags for this player. Every CheckCollisionWraps call below
                    // relies on these flags for the player's wrapped copies.
                    checkPiercings(player.Position, player.CollRadius);

                    if (coopMode == false)
                    {
                        // Player-to-player bumps happen only in versus. Each pair is visited
                        // twice, once from each side, and each visit damages only the outer
                        // player.
                        foreach (Player PVPcolPlayer in PlayerManager.PlayerList)
                        {
                            if (PVPcolPlayer != null && player.PlayerIndex != PVPcolPlayer.PlayerIndex && PVPcolPlayer.Active && PVPcolPlayer.Dead == false && PVPcolPlayer.IsPlayerWarping == false)
                            {
                                if (CheckCollisionWraps(player.Position, PVPcolPlayer.Position, player.CollRadius, PVPcolPlayer.CollRadius))
                                {
                                    // The knockback uses the bumping player's velocity, measured
                                    // from the wrapped copy of the hit player that
                                    // CheckCollisionWraps found closest. This makes a bump across
                                    // a screen edge push the right way.
                                    player.PlayerHit(PVPcolPlayer.BumpDamage, 2, PVPcolPlayer.PlayerIndex, CalcHitVelocity(player.Position + objectWrapAdjustment, PVPcolPlayer.Position, PVPcolPlayer.Velocity, 1.8f));
                                }
                            }
                        }
                    }

                    foreach (Projectile projectile in WeaponsManager.ProjectileList)
                    {
                        if (projectile.Active && projectile.PlayerWhoShot != player.PlayerIndex)
                        {
                            if ((coopMode == true && projectile.PlayerWhoShot == -1) || coopMode == false)
                            {
                                if (CheckCollisionWraps(player.Position, projectile.Position, player.CollRadius, projectile.CollRadius))
                                {
                                    // Deactivated before the effect is spawned, so
                                    // AddProjectileEffect receives Active as false.
                                    projectile.Active = false;
                                    // Builds the push direction from the two wrap shifts the last
                                    // check recorded, then normalizes it to unit length.
                                    // Projectile knockback carries direction only, with no
                                    // strength.
                                    Vector2 HitDirection = (((projectile.Position + weaponWrapAdjustment) - player.Position) + objectWrapAdjustment);
                                    HitDirection.Normalize();
                                    player.PlayerHit(projectile.Damage, projectile.Class, projectile.PlayerWhoShot, HitDirection);
                                    EffectsManager.AddProjectileEffect(projectile.Position, projectile.Rotation, projectile.Type, projectile.Active, projectile.Animations.Scale);
                                }
                            }
                        }
                    }

                    foreach (Missile missile in WeaponsManager.MissileList)
                    {
                        if (missile.Active && missile.PlayerWhoShot != player.PlayerIndex)
                        {
                            if ((coopMode == true && missile.PlayerWhoShot == -1) || coopMode == false)
                            {
                                if (CheckCollisionWraps(player.Position, missile.Position, player.CollRadius, missile.CollRadius))
                                {
                                    // A missile that touches a player is only deactivated here.
                                    // Nothing in this method damages the player for it.
                                    missile.Active = false;
                                }
                            }
                        }
                    }

                    foreach (Explosion explosion in WeaponsManager.ExplosionList)
                    {
                        if (explosion.Active)
                        {
                            // Type 3 explosions skip both the shooter check and the hit-frame
                            // check. The condition below then decides who they actually hurt.
                            if (explosion.PlayerWhoShot != player.PlayerIndex || explosion.Type == 3)
                            {
                                if (explosion.Animations.IsHitFrame || explosion.Type == 3)
                                {

                                    // In co-op, enemy explosions always count, and type 3
                                    // explosions hit anyone, their shooter included, from
                                    // Challenging difficulty up. In versus, a player's own
                                    // explosions never count.
                                    if ((coopMode == true && explosion.PlayerWhoShot == -1) || ((coopMode == false && explosion.PlayerWhoShot != player.PlayerIndex) || (coopMode == true && explosion.Type == 3 && Options.CurrentDifficulty >= Options.DifficultyModes.Challenging)))
                                    {
                                        if (CheckCollisionWraps(player.Position, explosion.Position, player.CollRadius, explosion.CollRadius))
                                        {
                                            Vector2 HitDirection = (((explosion.Position + weaponWrapAdjustment) - player.Position) + objectWrapAdjustment);
                                            HitDirection.Normalize();
                                            // Unlike projectiles, explosion knockback is scaled by
                                            // ImpactPower after normalizing.
                                            HitDirection *= explosion.ImpactPower;
                                            player.PlayerHit(explosion.Damage, explosion.Class, explosion.PlayerWhoShot, HitDirection);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Marks which edges a circle of this radius crosses. Top and bottom exclude each other, as
        /// do left and right. Example: radius 30 at Y 12 sets piercedTop, because 12 &lt; 30. An
        /// object can pierce one vertical and one horizontal edge at once, as in a corner.
        /// </summary>
        static void checkPiercings(Vector2 objectPosition, float CollRadius)
        {
            piercedTop = false;
            piercedBottom = false;
            piercedLeft = false;
            piercedRight = false;

            if (objectPosition.Y < CollRadius)
                piercedTop = true;

            else if (objectPosition.Y > GlobalVariables.ResolutionY - CollRadius)
                piercedBottom = true;

            if (objectPosition.X < CollRadius)
                piercedLeft = true;

            else if (objectPosition.X > GlobalVariables.ResolutionX - CollRadius)
                piercedRight = true;
        }

        /// <summary>
        /// Returns whether the circles overlap at their nearest wrapped distance. The object's
        /// wraps come from the static flags, and for a large weapon the weapon's own flags shift
        /// the weapon instead. Example with an 800-wide screen: an object at X 10, which pierces
        /// the left edge, and a weapon at X 795 are 785 apart directly. Shifted right by 800, the
        /// object sits at 810, only 15 away, so they collide when the radii sum to more than 15.
        /// </summary>
        private static bool CheckCollisionWraps(Vector2 objectPosition, Vector2 weaponPosition, int objectCollRadius, int weaponCollRadius, bool largeWeapon = false, bool weaponPiercedTop = false, bool weaponPiercedBottom = false, bool weaponPiercedLeft = false, bool weaponPiercedRight = false)
        {
            bool collided = false;
            Vector2 offsetUP = new Vector2(0, GlobalVariables.ResolutionY);
            Vector2 offsetRIGHT = new Vector2(GlobalVariables.ResolutionX, 0);
            objectWrapAdjustment = new Vector2(0, 0);
            weaponWrapAdjustment = new Vector2(0, 0);

            // The unshifted distance is the baseline. Because candidates must be strictly closer
            // to replace it, a tie keeps no shift.
            closestDistance = Vector2.Distance(objectPosition, weaponPosition);

            if (largeWeapon)
            {
                if (weaponPiercedTop)
                    CheckThisWeaponWrap(offsetUP, objectPosition, weaponPosition);
                else if (weaponPiercedBottom)
                    CheckThisWeaponWrap(-offsetUP, objectPosition, weaponPosition);

                if (weaponPiercedLeft)
                    CheckThisWeaponWrap(offsetRIGHT, objectPosition, weaponPosition);
                else if (weaponPiercedRight)
                    CheckThisWeaponWrap(-offsetRIGHT, objectPosition, weaponPosition);

                // A corner copy is tried only when the weapon pierces two edges, as when it sits
                // near a corner. The single-edge shifts above cannot reach a target across the
                // diagonal.
                if (weaponPiercedTop & weaponPiercedLeft)
                    CheckThisWeaponWrap(offsetUP + offsetRIGHT, objectPosition, weaponPosition);
                else if (weaponPiercedTop & weaponPiercedRight)
                    CheckThisWeaponWrap((offsetUP + -offsetRIGHT), objectPosition, weaponPosition);
                else if (weaponPiercedBottom & weaponPiercedLeft)
                    CheckThisWeaponWrap((-offsetUP + offsetRIGHT), objectPosition, weaponPosition);
                else if (weaponPiercedBottom & weaponPiercedRight)
                    CheckThisWeaponWrap((-offsetUP + -offsetRIGHT), objectPosition, weaponPosition);
            }

            if (piercedTop)
                CheckThisEnemyWrap(offsetUP, objectPosition, weaponPosition);
            else if (piercedBottom)
                CheckThisEnemyWrap(-offsetUP, objectPosition, weaponPosition);

            if (piercedLeft)
                CheckThisEnemyWrap(offsetRIGHT, objectPosition, weaponPosition);
            else if (piercedRight)
                CheckThisEnemyWrap(-offsetRIGHT, objectPosition, weaponPosition);

            // Same corner case for the object, using the flags set by the last checkPiercings
            // call.
            if (piercedTop && piercedLeft)
                CheckThisEnemyWrap(offsetUP + offsetRIGHT, objectPosition, weaponPosition);
            else if (piercedTop && piercedRight)
                CheckThisEnemyWrap((offsetUP + -offsetRIGHT), objectPosition, weaponPosition);
            else if (piercedBottom && piercedLeft)
                CheckThisEnemyWrap((-offsetUP + offsetRIGHT), objectPosition, weaponPosition);
            else if (piercedBottom && piercedRight)
                CheckThisEnemyWrap((-offsetUP + -offsetRIGHT), objectPosition, weaponPosition);

            // The test is strict, so circles that exactly touch do not collide.
            if (closestDistance < (objectCollRadius + weaponCollRadius))
                collided = true;

            return collided;
        }

        /// <summary>
        /// Tries the object moved by one wrap. If that beats the best distance so far, it records
        /// the shift on the object side and clears the weapon side.
        /// </summary>
        private static void CheckThisEnemyWrap(Vector2 wrapToCheck, Vector2 objectPosition, Vector2 weaponPosition)
        {
            float tempDistance = Vector2.Distance(objectPosition + wrapToCheck, weaponPosition);
            if (tempDistance < closestDistance)
            {
                closestDistance = tempDistance;
                objectWrapAdjustment = wrapToCheck;
                weaponWrapAdjustment = Vector2.Zero;
            }
        }

        /// <summary>
        /// The mirror of CheckThisEnemyWrap. It moves the weapon instead, so a winning shift is
        /// recorded on the weapon side.
        /// </summary>
        private static void CheckThisWeaponWrap(Vector2 wrapToCheck, Vector2 objectPosition, Vector2 weaponPosition)
        {
            float tempDistance = Vector2.Distance(objectPosition, weaponPosition + wrapToCheck);
            if (tempDistance < closestDistance)
            {
                closestDistance = tempDistance;
                objectWrapAdjustment = Vector2.Zero;
                weaponWrapAdjustment = wrapToCheck;
            }
        }

        /// <summary>
        /// Checks every enemy that is active or still not safe to remove. An inactive enemy can
        /// therefore still be hit until it is flagged removable.
        /// </summary>
        public static void CheckProjectileEnemyCollisions()
        {
            foreach (Enemy enemy in EnemyManager.EnemyList)
            {
                if (enemy.Active || enemy.isSafeToRemove == false)
                {
                    // Sets the edge flags for the enemy. CheckCollisionsForEnemy and its hardpoint
                    // checks depend on them.
                    checkPiercings(enemy.Position, enemy.CollRadius);

                    CheckCollisionsForEnemy(enemy);
                }
            }
        }

        /// <summary>
        /// Runs projectiles, missiles, explosions and players against one enemy. Enemy types 4 and
        /// 5 have hardpoints: their body is hit only while the enemy is Active, their hardpoints
        /// are hit even after that, and nothing is checked while they warp.
        /// </summary>
        private static void CheckCollisionsForEnemy(Enemy enemy)
        {
            foreach (Projectile projectile in WeaponsManager.ProjectileList)
            {
                if (projectile.Active && projectile.PlayerWhoShot >= 0)
                {
                    if (enemy.Active || enemy.isSafeToRemove == false)
                    {
                        if (enemy.EnemyType == 4 || enemy.EnemyType == 5)
                        {
                            if (enemy.isWarping == false)
                            {
                                // Here -1 means the body was not hit. In that case the hardpoints
                                // get the projectile's full damage. Otherwise they get whatever
                                // EnemyHit reported through HPLifeLeft.
                                float HPLifeLeft = -1;
                                if (enemy.Active && CheckCollisionWraps(enemy.Position, projectile.Position, enemy.CollRadius, projectile.CollRadius))
                                {
                                    projectile.Active = false;
                                    enemy.EnemyHit((int)projectile.Damage, projectile.Class, projectile.PlayerWhoShot, out HPLifeLeft);
                                    EffectsManager.AddProjectileEffect(projectile.Position, projectile.Rotation, projectile.Type, projectile.Active, projectile.Animations.Scale);
                                }
                                if (HPLifeLeft == -1)
                                {
                                    HPLifeLeft = projectile.Damage;
                                }
                                // Runs even if the body was just hit, so one projectile can damage
                                // the body and several hardpoints in the same frame.
                                if (CheckHardPointCollisions(enemy, projectile.Position, projectile.CollRadius, projectile.PlayerWhoShot, HPLifeLeft, projectile.Class))
                                {
                                    // The effect is skipped if the body hit already spawned one
                                    // and deactivated the projectile.
                                    if (projectile.Active)
                                        EffectsManager.AddProjectileEffect(projectile.Position, projectile.Rotation, projectile.Type, projectile.Active, projectile.Animations.Scale);
                                    projectile.Active = false;
                                }
                                // Skips the general case below for types 4 and 5. While one of
                                // them warps, control falls through, but the type test below
                                // excludes it, so nothing is checked.
                                continue;
                            }
                        }
                        if (enemy.EnemyType != 4 && enemy.EnemyType != 5)
                        {
                            if (CheckCollisionWraps(enemy.Position, projectile.Position, enemy.CollRadius, projectile.CollRadius))
                            {
                                // A type 4 projectile with damage of 25 or more stops only on the
                                // listed enemy types. Against any other enemy it keeps flying
                                // while still dealing damage and spawning an effect.
                                if (projectile.Type == 4 && projectile.Damage >= 25)
                                {
                                    if (enemy.EnemyType == 2 || enemy.EnemyType == 3 || enemy.EnemyType == 6 || enemy.EnemyType == 101 || enemy.EnemyType == 13 || enemy.EnemyType == 14 || enemy.EnemyType == 15)
                                    projectile.Active = false;
                                }
                                else
                                    projectile.Active = false;

                                float HPLifeLeft = 0;
                                enemy.EnemyHit((int)projectile.Damage, projectile.Class, projectile.PlayerWhoShot, out HPLifeLeft);
                                EffectsManager.AddProjectileEffect(projectile.Position, projectile.Rotation, projectile.Type, projectile.Active, projectile.Animations.Scale);
                            }
                        }          
                    }
                }
            }

            foreach (Missile missile in WeaponsManager.MissileList)
            {
                if (missile.Active && missile.PlayerWhoShot >= 0)
                {
                    if (enemy.Active || enemy.isSafeToRemove == false)
                    {
                        if (enemy.EnemyType == 4 || enemy.EnemyType == 5)
                        {
                            if (enemy.isWarping == false)
                            {
                                if (missile.Type == 21)
                                {
                                    // A type 21 missile ignores these enemies until its
                                    // RangeCounter drops to InitialRangeCount minus MinRange.
                                    // Example: with 100 and 20, the enemy is skipped while the
                                    // counter is above 80.
                                    if (missile.RangeCounter > missile.InitialRangeCount - missile.MinRange)
                                    {
                                        continue;
                                    }
                                }
                                if (enemy.Active && CheckCollisionWraps(enemy.Position, missile.Position, enemy.CollRadius, missile.CollRadius))
                                {
                                    missile.Active = false;
                                }
                                // Missiles pass zero damage to hardpoints, so a hardpoint hit only
                                // deactivates the missile here.
                                if (CheckHardPointCollisions(enemy, missile.Position, missile.CollRadius, missile.PlayerWhoShot, 0f, missile.Class))
                                {
                                    missile.Active = false;
                                }
                                continue;
                            }
                        }
                        if (enemy.EnemyType != 4 && enemy.EnemyType != 5)
                        {
                            if (CheckCollisionWraps(enemy.Position, missile.Position, enemy.CollRadius, missile.CollRadius))
                            {
                                // A type 12 missile that meets enemy type 0 or 1 deals its damage
                                // as class 2 and stays active. The continue skips the deactivation
                                // below, so it can hit again in later frames.
                                if (missile.Type == 12)
                                {
                                    if (enemy.EnemyType == 0 || enemy.EnemyType == 1)
                                    {
                                        float HPLifeLeft = 0;
                                        enemy.EnemyHit((int)missile.Damage, 2, missile.PlayerWhoShot, out HPLifeLeft);
                                        continue;
                                    }
                                }
                                missile.Active = false;
                            }
                        }
                    }
                }
            }

            foreach (Explosion explosion in WeaponsManager.ExplosionList)
            {
                if (explosion.Active && explosion.PlayerWhoShot >= 0)
                {
                    if (enemy.Active || enemy.isSafeToRemove == false)
                    {
                        // Explosions count only on their hit frame, except type 3, which counts on
                        // every frame it is active.
                        if (explosion.Animations.IsHitFrame || explosion.Type == 3)
                        {
                            if (enemy.EnemyType == 4 || enemy.EnemyType == 5)
                            {
                                if (enemy.isWarping == false)
                                {
                                    float HPLifeLeft = -1;
                                    // Explosions are checked as large weapons, using their own
                                    // edge flags, so their wrapped copies can reach the enemy too.
                                    if (enemy.Active && CheckCollisionWraps(enemy.Position, explosion.Position, enemy.CollRadius, explosion.CollRadius, true, explosion.piercedTop, explosion.piercedBottom, explosion.piercedLeft, explosion.piercedRight))
                                    {
                                        enemy.EnemyHit((int)explosion.Damage, explosion.Class, explosion.PlayerWhoShot, out HPLifeLeft);
                                    }
                                    if (HPLifeLeft == -1)
                                    {
                                        HPLifeLeft = explosion.Damage;
                                    }
                                    // The hardpoint result is ignored, because explosions are not
                                    // consumed by hits.
                                    CheckHardPointCollisions(enemy, explosion.Position, explosion.CollRadius, explosion.PlayerWhoShot, HPLifeLeft, explosion.Class, true, explosion.piercedTop, explosion.piercedBottom, explosion.piercedLeft, explosion.piercedRight);
                                    continue;
                                }
                            }
                            if (enemy.EnemyType != 4 && enemy.EnemyType != 5)
                            {
                                if (CheckCollisionWraps(enemy.Position, explosion.Position, enemy.CollRadius, explosion.CollRadius, true, explosion.piercedTop, explosion.piercedBottom, explosion.piercedLeft, explosion.piercedRight))
                                {
                                    float HPLifeLeft = 0;
                                    enemy.EnemyHit((int)explosion.Damage, explosion.Class, explosion.PlayerWhoShot, out HPLifeLeft);
                                }
                            }
                        }
                    }
                }
            }

            foreach (Player player in PlayerManager.PlayerList)
            {
                if (player != null && player.Active && player.Dead == false && player.IsPlayerWarping == false)
                {
                    if (enemy.Active || enemy.isSafeToRemove == false)
                    {
                        if (enemy.EnemyType == 4 || enemy.EnemyType == 5)
                        {
                            if (enemy.isWarping == false)
                            {
                                float HPLifeLeft = -1;
                                // On contact, the player takes the enemy's damage and the enemy
                                // takes the player's BumpDamage. The knockback is measured from
                                // the enemy's wrapped copy.
                                if (enemy.Active && CheckCollisionWraps(enemy.Position, player.Position, enemy.CollRadius, player.CollRadius) && player.Active && !player.Dead && enemy.Active)
                                {
                                    Vector2 HitDirection = CalcHitVelocity(player.Position, enemy.Position + objectWrapAdjustment, enemy.Velocity, enemy.ImpactPower);
                                    player.PlayerHit((int)enemy.Damage, 2, -1, HitDirection);
                                    enemy.EnemyHit((int)player.BumpDamage, -1, player.PlayerIndex, out HPLifeLeft);
                                }
                                if (HPLifeLeft == -1)
                                {
                                    HPLifeLeft = player.BumpDamage;
                                }
                                // Weapon class 3 is passed for the player's body hitting
                                // hardpoints, which also hurts the player. The knockback here uses
                                // the enemy's unshifted position.
                                if (CheckHardPointCollisions(enemy, player.Position, player.CollRadius, player.PlayerIndex, HPLifeLeft, 3))
                                {
                                    Vector2 HitDirection = CalcHitVelocity(player.Position, enemy.Position, enemy.Velocity, enemy.ImpactPower);
                                    player.PlayerHit((int)enemy.Damage, 2, -1, HitDirection);
                                }
                                continue;
                            }
                        }
                        if (enemy.EnemyType != 4 && enemy.EnemyType != 5)
                        {
                            if (CheckCollisionWraps(enemy.Position, player.Position, enemy.CollRadius, player.CollRadius) && player.Active && !player.Dead && enemy.Active)
                            {
                                Vector2 HitDirection = CalcHitVelocity(player.Position, enemy.Position + objectWrapAdjustment, enemy.Velocity, enemy.ImpactPower);
                                player.PlayerHit((int)enemy.Damage, 2, -1, HitDirection);
                                float HPLifeLeft = 0;
                                enemy.EnemyHit((int)player.BumpDamage, -1, player.PlayerIndex, out HPLifeLeft);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Blends a push away from the other object with the reverse of its velocity, then scales
        /// the result. Example: player at (0,0), enemy at (10,0), enemy velocity (-4,0), power 1.
        /// The direction (1,0) is scaled by speed 4 to (4,0), then averaged with (4,0) to give
        /// (4,0).
        /// </summary>
        static Vector2 CalcHitVelocity(Vector2 playerPosition, Vector2 EnemyPosition, Vector2 EnemyVelocity, float enemyImpactPower)
        {
            Vector2 HitDirection = EnemyPosition - playerPosition;
            // Skips normalizing when the positions coincide, which would divide by zero length.
            // The zero vector then passes through unchanged.
            if (HitDirection.X != 0 || HitDirection.Y != 0)
                HitDirection.Normalize();
            HitDirection *= VectorToSpeed(EnemyVelocity);
            HitDirection = (HitDirection + (EnemyVelocity * -1)) / 2;
            HitDirection *= enemyImpactPower;
            return HitDirection;
        }

        static bool CheckHardPointCollisions(Enemy enemy, Vector2 objectPosition, int objectCollRadius, int playerWhoShot, float damage, int weaponClass, bool largeWeapon = false, bool weaponPiercedTop = false, bool weaponPiercedBottom = false, bool weaponPiercedLeft = false, bool weaponPiercedRight = false)
        {
            bool hittingHardpoint = false;
            if (enemy.EnemyType == 4 || enemy.EnemyType == 5)
            {
                foreach (Hardpoint hardpoint in enemy.HardpointArray)
                {
                    if (hardpoint != null && hardpoint.Active)
                    {
                        if (CheckCollisionWraps(hardpoint.Position, objectPosition, hardpoint.CollRadius, objectCollRadius, largeWeapon, weaponPiercedTop, weaponPiercedBottom, weaponPiercedLeft, weaponPiercedRight))
                        {
                            hardpoint.HardpointHit(damage, weaponClass, playerWhoShot, enemy);
                            hittingHardpoint = true;
                        }
                    }
                }
            }
            return hittingHardpoint;
        }

        public static Vector2 AngleToVector(float angle)
        {
            // Angle 0 gives (0,-1), straight up with Y increasing downward. Angles grow clockwise
            // on screen.
            return new Vector2((float)Math.Sin(angle), -(float)Math.Cos(angle));
        }

        public static float VectorToAngle(Vector2 vector)
        {
            // Inverse of AngleToVector: (0,-1) gives 0 and (1,0) gives π/2.
            return (float)Math.Atan2(vector.X, -vector.Y);
        }

        public static float VectorToSpeed(Vector2 vector)
        {
            return vector.Length();
        }

        public static float RotateTo(Vector2 direction)
        {
            // Uses the standard atan2(y, x) convention, unlike VectorToAngle. Here (1,0) gives 0
            // and (0,-1) gives -π/2.
            return (float)Math.Atan2(direction.Y, direction.X);
        }

        public static float DegToRad(float degrees)
        {
            // Example: 180 gives π.
            return (float)(degrees * Math.PI / 180);
        }
    }
}
