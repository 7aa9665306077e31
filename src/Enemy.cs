/*
 * Provides the base enemy that the rest of the enemies build on: combat stats, a collision radius,
 * damage intake through shields to hull, kill rewards and effects, stun handling, and player
 * targeting. EnemyHit scales incoming damage, takes it from shields first when a shield hardpoint
 * is present, credits damage to the hitting player's story stats, and calls EnemyKilled once
 * health reaches zero. EnemyKilled awards points for the current game mode, records per-type kill
 * counts, spawns the death effects, deactivates the enemy, and asks EnemyManager to spawn any
 * follow-up enemies. FindClosestPlayer picks a wrapping or non-wrapping search based on the wall
 * mode, and returns (−100, −100) with index −1 when no living player is within range.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace World_Destroyers
{
    /// <summary>
    /// isSafeToRemove starts true here; subclasses that own hardpoints hold it false until those
    /// are gone.
    /// </summary>
    class Enemy : Sprite
    {
        public int EnemyType;
        public int HordePointValue;
        public int RetroPointValue;
        public int Damage;
        public float Health;
        public float Shields;
        public float WeightScaler;
        public float ImpactPower;
        public bool seekersInside;

        protected bool isOffScreen;
        /// <summary>
        /// While shields are up, the shield sprite sets the collision size. Example: a frame 128
        /// wide with padding 2 at scale 1 gives a radius of 64 − 2 = 62.
        /// </summary>
        public int CollRadius
        {
            get
            {
                if(isShieldHardpointPresent && Shields > 0) // shields are stronger collision than ship
                {
                    return (int)Math.Round(((ShieldAnimation.FrameWidth / 2 - CollisionPadding) * ShieldAnimation.Scale), MidpointRounding.AwayFromZero);
                }
                return (int)Math.Round(((Animations.FrameWidth / 2 - CollisionPadding) * Animations.Scale), MidpointRounding.AwayFromZero);
            }
        }
        public int initialNumOfHardpoints;
        public float DeployDelay;
        public Hardpoint[] HardpointArray;       
        public Animation ShieldAnimation = new Animation();
        public bool isSafeToRemove;
        public bool isWarping;
        public int TurretType;
        public float RotationRate;
        /// <summary>
        /// Set or raised by EnemyHit; subclasses read it to flash and shake the sprite.
        /// </summary>
        protected int ImpactCounter;
        public bool isShieldHardpointPresent;
        public float ShieldRechargeTimer;

        // stun units
        public int whoStunned = -1;
        /// <summary>
        /// Milliseconds of stun left; set by StunEnemy and counted down by subclasses such as the
        /// destroyer.
        /// </summary>
        protected float stunTimer = 0;


        public Enemy(Animation animation, Texture2D texture, Vector2 position, Vector2 velocity, int enemytype, float angle)
            : base(animation, texture, position, velocity, angle)
        {
            EnemyType = enemytype;
            SpriteType = (int)GlobalVariables.SpriteType.Enemy;
            isSafeToRemove = true;
            isOffScreen = false;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }

        public override void Draw(SpriteBatch spritebatch)
        {
            base.Draw(spritebatch);
        }

        /// <summary>
        /// Damage is first scaled by the option modifiers. Destroyers and battleships take
        /// Laser-class hits unscaled, and in Bounty Brawl their other hits get an extra modifier.
        /// passAlongDamage reports how much reached the hull: the shield overflow for shielded
        /// enemies, the full hit for unshielded destroyers, and 0 otherwise.
        /// </summary>
        public void EnemyHit(float damage, int weaponClass, int playerWhoHit, out float passAlongDamage)
        {
            float adjustedDamage = 0f;
            if (EnemyType == (int)GlobalVariables.EnemyType.Destroyer || EnemyType == (int)GlobalVariables.EnemyType.Battleship)
            {
                if (weaponClass != (int)GlobalVariables.WeaponClass.Laser)
                {
                    adjustedDamage = damage * Options.DamageDealtModifier;

                    if (Options.CurrentGameMode == Options.GameModes.BountyBrawl)
                    {
                        adjustedDamage *= Options.BountyBrawlDestroyerDamageModifier;
                    }
                    
                }
                else
                {
                    adjustedDamage = damage;
                }
            }
            else
            {
                adjustedDamage = damage * Options.DamageDealtModifier;
            }
            passAlongDamage = 0f;
            if (isShieldHardpointPresent) // this enemy has shields
            {
                // Any hit on a shielded enemy resets the recharge timer, even one that leaves the
                // hull untouched.
                ShieldRechargeTimer = 2000f; // when hit, reset the timer
                float shieldsDamageMultiplier = 1f;
                if (weaponClass == (int)GlobalVariables.WeaponClass.Pellet) // pellets dont do as much shield damage
                {
                    shieldsDamageMultiplier = .5f;
                }
                
                // Example: a pellet hit of 30 against 10 shields deals 30 × 0.5 = 15 to the
                // shields, leaving −5. The overflow, 5 / 0.5 = 10, then reaches the hull at full
                // pellet strength.
                adjustedDamage *= shieldsDamageMultiplier;
                Shields -= adjustedDamage;
                if (Shields < 0) // overkill some get passed to hull
                {
                    passAlongDamage = -1 * Shields / shieldsDamageMultiplier; // if taken through shield, adjust accordingly
                    Shields = 0f;
                    // The damage credited to the player is capped at the health that remains, so
                    // overkill is not counted. In this shielded path the credit is recorded in
                    // every game mode.
                    if (Health < passAlongDamage)
                    {
                        ScoreBoardManager.StoryScoresArray[playerWhoHit].DamageCounts[(int)GlobalVariables.ScoreCategory.Enemy] += (int)Health;
                    }
                    else
                    {
                        ScoreBoardManager.StoryScoresArray[playerWhoHit].DamageCounts[(int)GlobalVariables.ScoreCategory.Enemy] += (int)passAlongDamage;
                    }
                    Health -= passAlongDamage;
                    if (Health < 60)
                    {
                        ParticleEffectManager.AddHardpointHitEffect(Position, Velocity);
                    }
                    ImpactCounter += 10;
                }
            }
            else
            {
                // Unshielded damage is credited to the player's stats only in Story mode, again
                // capped at the remaining health.
                if (Options.CurrentGameMode == Options.GameModes.Story)
                {
                    if (Health < adjustedDamage)
                    {
                        ScoreBoardManager.StoryScoresArray[playerWhoHit].DamageCounts[(int)GlobalVariables.ScoreCategory.Enemy] += (int)Health;
                    }
                    else
                    {
                        ScoreBoardManager.StoryScoresArray[playerWhoHit].DamageCounts[(int)GlobalVariables.ScoreCategory.Enemy] += (int)adjustedDamage;
                    }
                }
                Health -= adjustedDamage;
                // Destroyers set the flash strength from the health that remains rather than
                // adding to it: 10 below 60 health, 5 below 100, 3 below 500, and 1 otherwise.
                if (EnemyType == (int)GlobalVariables.EnemyType.Destroyer)
                {
                    if (Health < 60)
                    {
                        ImpactCounter = 10;
                        ParticleEffectManager.AddHardpointHitEffect(Position, Velocity);
                    }
                    else if (Health < 100)
                    {
                        ImpactCounter = 5;
                    }
                    else if (Health < 500)
                    {
                        ImpactCounter = 3;
                    }
                    else
                    {
                        ImpactCounter = 1;
                    }
                    passAlongDamage = adjustedDamage;
                }
                else if (EnemyType >= (int)GlobalVariables.EnemyType.DroneDispenser)
                {
                    // Types ordered at or after DroneDispenser add a full 10-step flash on each
                    // unshielded hit.
                    ImpactCounter += 10;
                }
            }

            // EnemyKilled clears Active, so later hits on an enemy that is already dead do not
            // score or explode it again.
            if (Health <= 0 && Active)
            {
                EnemyKilled(playerWhoHit, weaponClass);
            }
        }

        /// <summary>
        /// Points are awarded only for a real player index. Kill counts and effects are then chosen
        /// by enemy type, after which the enemy is deactivated and may spawn follow-up enemies.
        /// </summary>
        private void EnemyKilled(int playerWhoHit, int weaponClass)
        {
            if (playerWhoHit > -1)
            {
                if (Options.CurrentGameMode == Options.GameModes.BountyBrawl && HordePointValue > 0)
                {
                    // In Bounty Brawl, points are withheld only when a drone dispenser is killed
                    // by a player laser.
                    if (EnemyType != (int)GlobalVariables.EnemyType.DroneDispenser || weaponClass != (int)GlobalVariables.WeaponClass.PlayerLaser) //if not a drone dispenser or not a players laser
                    {
                        PlayerManager.PlayerList[playerWhoHit].PointScore += HordePointValue;
                        ScoreBoardManager.AddEnemyScoreDisplay(this.Position, HordePointValue.ToString(), HordePointValue, EnemyType, PlayerManager.PlayerList[playerWhoHit].PlayerColor);
                    }
                }
                else if (Options.CurrentGameMode == Options.GameModes.Horde && HordePointValue > 0 && !(PlayerManager.PlayerList[playerWhoHit].GameOver))
                {
                    // In Horde mode, a player who is already game over gets no points.
                    PlayerManager.PlayerList[playerWhoHit].PointScore += HordePointValue;
                    ScoreBoardManager.AddEnemyScoreDisplay(this.Position, HordePointValue.ToString(), HordePointValue, EnemyType, Color.White);
                }
                else if (Options.CurrentGameMode == Options.GameModes.Retro && RetroPointValue > 0)
                {
                    PlayerManager.PlayerList[playerWhoHit].PointScore += RetroPointValue;
                    ScoreBoardManager.AddEnemyScoreDisplay(this.Position, RetroPointValue.ToString(), RetroPointValue, EnemyType, Color.White);
                }
            }

            // Every type ordered at or below Large is counted as a large asteroid kill.
            if (EnemyType <= (int)GlobalVariables.EnemyType.Large)
            {
                ScoreBoardManager.StoryScoresArray[playerWhoHit].KillCounts[(int)GlobalVariables.ScoreCategory.LargeAsteroid]++;
                AudioManager.PlaySound("asteroidDestroyed", false);
            }
            else if (EnemyType == (int)GlobalVariables.EnemyType.Destroyer)
            {
                ScoreBoardManager.StoryScoresArray[playerWhoHit].KillCounts[(int)GlobalVariables.ScoreCategory.Enemy]++;
                ScoreBoardManager.StoryScoresArray[playerWhoHit].DestroyerKillCounts[TurretType]++;
                AudioManager.PlaySound("destroyerDestroyed", false);
            }
            else if (EnemyType == (int)GlobalVariables.EnemyType.Battleship)
            {
                WeaponsManager.AddExplosion(-1, Position, Velocity, Rotation, (int)GlobalVariables.ProjectileType.SmallShip, 0f, Color.White);
                // A battleship's death also spawns a boss head where it died.
                EnemyManager.AddBossHead(Position, Velocity, Rotation, 0);
            }
            else if (EnemyType == (int)GlobalVariables.EnemyType.Boss1)
            {
                WeaponsManager.AddExplosion(-1, Position, Velocity, Rotation, (int)GlobalVariables.ProjectileType.SmallShip, 0f, Color.White);
            }
            else if(EnemyType == (int)GlobalVariables.EnemyType.DroneDispenser)
            {
                ScoreBoardManager.StoryScoresArray[playerWhoHit].KillCounts[(int)GlobalVariables.ScoreCategory.DroneDispenser]++;
                EffectsManager.AddDroneExplosion(Position, Rotation);
            }
            else if (EnemyType == (int)GlobalVariables.EnemyType.LevelOneMini)
            {
                ScoreBoardManager.StoryScoresArray[playerWhoHit].KillCounts[(int)GlobalVariables.ScoreCategory.LevelOneMini]++;
                EffectsManager.AddEnemyExplosion(Position, Rotation);
            }
            else if (EnemyType == (int)GlobalVariables.EnemyType.LevelTwoMini)
            {
                ScoreBoardManager.StoryScoresArray[playerWhoHit].KillCounts[(int)GlobalVariables.ScoreCategory.LevelTwoMini]++;
                EffectsManager.AddEnemyExplosion(Position, Rotation);
            }
            else if (EnemyType == (int)GlobalVariables.EnemyType.LevelThreeMini)
            {
                ScoreBoardManager.StoryScoresArray[playerWhoHit].KillCounts[(int)GlobalVariables.ScoreCategory.LevelThreeMini]++;
                EffectsManager.AddEnemyExplosion(Position, Rotation);
            }
            else if (EnemyType == (int)GlobalVariables.EnemyType.Mine)
            {
                ScoreBoardManager.StoryScoresArray[playerWhoHit].KillCounts[(int)GlobalVariables.ScoreCategory.Mine]++;
                EffectsManager.AddExplosion(Position, Rotation);
            }
            else if (EnemyType == (int)GlobalVariables.EnemyType.SeekingOrb)
            {
                ScoreBoardManager.StoryScoresArray[playerWhoHit].KillCounts[(int)GlobalVariables.ScoreCategory.SeekingOrb]++;
                // A seeking orb killed by a player laser explodes with its own damage; any other
                // weapon gives a different explosion that deals 25.
                if(weaponClass == (int)GlobalVariables.WeaponClass.PlayerLaser)
                {
                    WeaponsManager.AddExplosion(-1, Position, Velocity, Rotation, (int)GlobalVariables.ProjectileType.SmallShip, this.Damage, Color.White);
                }
                else
                {
                    WeaponsManager.AddExplosion(-1, Position, Velocity, Rotation, (int)GlobalVariables.ProjectileType.PurpleBloom, 25, Color.White);
                }
            }
            else if (EnemyType == (int)GlobalVariables.EnemyType.MiniSiren)
            {
                EffectsManager.AddDroneExplosion(Position, Rotation);
            }
            else if (EnemyType == (int)GlobalVariables.EnemyType.MiniClocker)
            {
                EffectsManager.AddEnemyExplosion(Position, Rotation);
            }
            else if (EnemyType == (int)GlobalVariables.EnemyType.MiniCrafter)
            {
                EffectsManager.AddEnemyExplosion(Position, Rotation);
            }

            ParticleEffectManager.AddEnemyExplosionEffect(Position, Velocity, EnemyType);
            // allows to drop seekers and deal damage
            bool actives = false;
            // actives is true only for enemies worth no Horde points, and is passed on to the
            // spawning of follow-up enemies together with seekersInside.
            if (HordePointValue == 0)
            {
                actives = true;
            }


            // Deactivated before HandleEnemyAdditions runs, so the dead enemy is already inactive
            // while anything new is added.
            this.Active = false;
            // Tiny enemies and drone dispensers spawn nothing when they die.
            if (EnemyType != (int)GlobalVariables.EnemyType.Tiny && EnemyType != (int)GlobalVariables.EnemyType.DroneDispenser)
            {
                EnemyManager.HandleEnemyAdditions(EnemyType, Position, Velocity, Rotation, seekersInside, actives);
            }

        }

        /// <summary>
        /// Shifts the player's position by one screen width or height when it is more than half a
        /// screen away, so the enemy chases along the shorter path across the wrapped edge.
        /// Example: at a width of 1280, an enemy at X 1200 and a player at X 50 differ by 1150 &gt;
        /// 640, so the tracked X becomes 1330, just 130 away.
        /// </summary>
        protected Vector2 adjustTrackedPosition(int playerIndex)
        {
            Vector2 playerPosition = PlayerManager.PlayerList[playerIndex].Position;
            Vector2 trackedPosition = new Vector2(-100, -100);
            trackedPosition = playerPosition;
            if (Math.Abs(Position.X - playerPosition.X) > GlobalVariables.ResolutionX / 2)
            {
                if (Position.X > playerPosition.X)
                {
                    trackedPosition.X += GlobalVariables.ResolutionX;
                }
                else
                {
                    trackedPosition.X -= GlobalVariables.ResolutionX;
                }
            }
            if (Math.Abs(Position.Y - playerPosition.Y) > GlobalVariables.ResolutionY / 2)
            {
                if (Position.Y > playerPosition.Y)
                {
                    trackedPosition.Y += GlobalVariables.ResolutionY;
                }
                else
                {
                    trackedPosition.Y -= GlobalVariables.ResolutionY;
                }
            }
            return trackedPosition;
        }

        /// <summary>
        /// Both searches skip null and dead players and report the distance and player index
        /// through the out parameters.
        /// </summary>
        public Vector2 FindClosestPlayer(out float closestObject, int range, out int playerIndex)
        {
            Vector2 returnValue;
            if (Options.CurrentWallMode == Options.WallModes.WrapAround)
            {
                returnValue = FindClosestPlayerWrap(out closestObject, range, out playerIndex);
            }
            else
            {
                returnValue = FindClosestPlayerNonWrap(out closestObject, range, out playerIndex);
            }
            return returnValue;
        }
        protected Vector2 FindClosestPlayerNonWrap(out float closestObject, int range, out int playerIndex)
        {
            // 9999 is the starting best distance, so a range above 9999 still finds no player
            // farther away than that.
            closestObject = 9999;
            playerIndex = -1;
            float dist = 0;
            Vector2 closestPlayerVec = new Vector2(-100, -100);

            foreach (Player thisPlayer in PlayerManager.PlayerList)
            {
                if (thisPlayer != null && !thisPlayer.Dead)
                {
                    dist = Vector2.Distance(thisPlayer.Position, Position);
                    // The strict comparison means that of two equally distant players, the earlier
                    // one in the list is kept.
                    if (dist < closestObject && dist < range)
                    {
                        closestObject = dist;
                        closestPlayerVec = thisPlayer.Position;
                        playerIndex = thisPlayer.PlayerIndex;
                    }
                }
            }
            return closestPlayerVec;
        }

        /// <summary>
        /// Uses the same half-screen wrap shift as adjustTrackedPosition, and returns the shifted
        /// position, which may lie outside the screen, so callers aim across the edge.
        /// </summary>
        protected Vector2 FindClosestPlayerWrap(out float closestObject, int range, out int playerIndex)
        {
            closestObject = 9999;
            playerIndex = -1;
            float dist = 0;
            Vector2 pos = new Vector2(-100, -100);
            Vector2 closestPlayerVec = new Vector2(-100, -100);

            foreach (Player thisPlayer in PlayerManager.PlayerList)
            {
                if (thisPlayer != null && !thisPlayer.Dead)
                {
                    pos = thisPlayer.Position;

                    // careful to account for wrap.
                    if (Math.Abs(Position.X - thisPlayer.Position.X) > GlobalVariables.ResolutionX / 2)
                    {
                        if (Position.X > thisPlayer.Position.X)
                        {
                            pos.X += GlobalVariables.ResolutionX;
                        }
                        else
                        {
                            pos.X -= GlobalVariables.ResolutionX;
                        }
                    }
                    if (Math.Abs(Position.Y - thisPlayer.Position.Y) > GlobalVariables.ResolutionY / 2)
                    {
                        if (Position.Y > thisPlayer.Position.Y)
                        {
                            pos.Y += GlobalVariables.ResolutionY;
                        }
                        else
                        {
                            pos.Y -= GlobalVariables.ResolutionY;
                        }
                    }
                    // The distance is measured to the shifted position, so a player just across a
                    // wrapped edge counts as near.
                    dist = Vector2.Distance(pos, Position);
                    if (dist < closestObject && dist < range)
                    {
                        closestObject = dist;
                        closestPlayerVec = pos;
                        playerIndex = thisPlayer.PlayerIndex;
                    }
                }
            }
            return closestPlayerVec;
        }

        /// <summary>
        /// Stun types One and Three last 2000 ms and Two lasts 500 ms; any other type leaves the
        /// timer as it was but still records the player and applies the knockback.
        /// </summary>
        public void StunEnemy(int playerIndex, Vector2 stunVector, int stunType)
        {
            whoStunned = playerIndex;
            
            if (stunType == (int)GlobalVariables.StunType.One)
            {
                stunTimer = 2000f;
            }
            else  if (stunType == (int)GlobalVariables.StunType.Two)
            {
                stunTimer = 500f;
            }
            else if (stunType == (int)GlobalVariables.StunType.Three)
            {
                stunTimer = 2000f;
            }
            // The stun vector is subtracted from the velocity, which pushes the enemy opposite to
            // it.
            Velocity -= stunVector;            
        }

        /// <summary>
        /// Applies one correction of 2π, so inputs from −2π to 4π end in 0..2π (exactly 2π stays as
        /// it is). Example: −0.5 becomes about 5.78.
        /// </summary>
        protected float KeepAngleUnderTwoPI(float angle)
        {
            if (angle > MathHelper.TwoPi)
            {
                angle -= MathHelper.TwoPi;
            }
            else if (angle < 0)
            {
                angle += MathHelper.TwoPi;
            }
            return angle;
        }
    }
}
