/*
 * Runs a large boss enemy built on Destroyer: each Update grows it in from a warp, keeps its speed
 * near a preferred value, shakes and tints it after impacts, aims and fires a central turret, and
 * places a ring of health bars. Up to eight hardpoints sit in HardpointArray; they are updated
 * every frame whether or not the hull is active, one is chosen to steer, and their state decides
 * whether the shield is drawn, whether the hull spins idly and when the boss may be removed.
 * SetupIsWarping zeroes every scaled part so UpdateWarping can grow them back together, and
 * HealthBarArray must hold nine animations before Update, Draw or SetupIsWarping run.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Steamworks;

namespace World_Destroyers
{
    class Boss : Destroyer
    {
        /// <summary>
        /// Either -1 or +1, picked once in the constructor; it sets which way the hull spins while
        /// no core or weapon hardpoint is attached.
        /// </summary>
        float randomRotDirection;
        /// <summary>
        /// Health bar colours run from hpFinalColor at zero health to hpInitialColor at full
        /// health.
        /// </summary>
        private Microsoft.Xna.Framework.Color hpInitialColor = Microsoft.Xna.Framework.Color.Lime;
        private Microsoft.Xna.Framework.Color hpFinalColor = Microsoft.Xna.Framework.Color.Red;

        /// <summary>
        /// Slots 0 to 7 belong to the hardpoint with the same index and sit in a ring; slot 8 shows
        /// the hull's own health at the centre. No slot is null-checked, so all nine must be
        /// assigned before use.
        /// </summary>
        public Animation[] HealthBarArray = new Animation[9];

        /// <summary>
        /// Only enemy type 5 gets the boss template; for any other type this constructor sets
        /// nothing beyond the base call.
        /// </summary>
        public Boss(Animation animation, Texture2D texture, Vector2 position, Vector2 velocity, int enemytype, float angle)
            : base(animation, texture, position, velocity, enemytype, angle, 10)
        {
            
            if (enemytype == 5)
            {
                // Eight slots, matching health bar slots 0 to 7 and the count of 8 that
                // UpdateBaseHardpoints treats as fully destroyed.
                HardpointArray = new Hardpoint[8];

                
                #region Boss template
                
                Damage = 25;
                // Scales with player count: with one player the bonus drops out and this is 2000;
                // with three players and a bonus of 0.5 it would be 2000 * (1 + 0.5 * 2) = 4000.
                Health = 2000 * (1 + Options.EnemyHealthBonusPercent * (Options.NumberOfPlayers - 1));
                // Kept so the texture stage and health bar colour can be worked out as a fraction
                // of the starting value.
                initialHealth = Health;

                MaxSpeed = 12;
                PreferredSpeed = 10;

                WeightScaler = 0.3f;
                CollisionPadding = 2;

                RotationRate = DegToRad(2);
                ImpactPower = 3f;

                // Next(0, 2) yields 0 or 1; 0 is mapped to -1 so the direction is never zero.
                randomRotDirection = EnemyManager.random.Next(0, 2);
                if (randomRotDirection == 0) { randomRotDirection = -1; }

                TurretRotation = DegToRad(0);
                TurretRotRate = DegToRad(3);
                TurretCooldownTimer = 0;
                // A base of 800 milliseconds between shots, shortened by player count and
                // difficulty.
                TurretFireInterval = CalculateTurretInterval(800);

                #endregion template
            }
        }


        /// <summary>
        /// Hides the hull, shield, turret, all health bars and every present hardpoint by scaling
        /// them to zero; UpdateWarping then grows them back in step.
        /// </summary>
        public void SetupIsWarping()
        {
            isWarping = true;

            Animations.Scale = 0f;
            ShieldAnimation.Scale = 0f;
            TurretAnimation.Scale = 0f;

            for (int i = 0; i < HealthBarArray.Length; i++)
                HealthBarArray[i].Scale = 0f;
            for (int i = 0; i < HardpointArray.Length; i++)
            {
                if (HardpointArray[i] != null)
                    HardpointArray[i].Animations.Scale = 0f;
            }
        }

        /// <summary>
        /// Order matters: UpdateImpactEffect sets this frame's shake offset before UpdateTurret and
        /// UpdateHealthBar copy it onto their animations.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            UpdateShipTexture();

            base.Update(gameTime);
            

            // A non-negative whoStunned marks a stun; the timer counts down in milliseconds and -1
            // clears it.
            if (whoStunned >= 0)
            {
                stunTimer -= gameTime.ElapsedGameTime.Milliseconds;
                if (stunTimer <= 0)
                    whoStunned = -1;
            }
            
            if (Active == true)
            {
                // The arrival sound plays on the first active frame that is not warping, and
                // isSoundPlayedYet keeps it to a single play.
                if (isWarping == true)
                    UpdateWarping();
                else if (isWarping == false && isSoundPlayedYet == false)
                {
                    AudioManager.PlaySound("destroyerArrived2", false);
                    isSoundPlayedYet = true;
                }

                CheckVelocity();
  
                UpdateImpactEffect();
                UpdateTurret(gameTime);
                UpdateHealthBar(gameTime);

                // Below 100 health the hull gives off fire particles every frame, with Health
                // passed to the effect.
                if (Health < 100f)
                    ParticleEffectManager.AddHardpointFireEffect(Position, Velocity, Health);
            }
            

            // Outside the Active check so hardpoints keep updating, and the boss can still be
            // flagged for removal, after the hull is inactive.
            UpdateBaseHardpoints(gameTime);
        }

        /// <summary>
        /// Picks one of four frames by health quarter: with initialHealth 2000, Health 900 is above
        /// 500 but at most 1000, so frame Two is shown.
        /// </summary>
        private void UpdateShipTexture()
        {

            if (Health <= (initialHealth * (1f / 4f)))
                Animations.SetNextFrame((int)ShipTextureHealthLevel.One);
            else if (Health <= (initialHealth * (1f / 2f)))
                Animations.SetNextFrame((int)ShipTextureHealthLevel.Two);
            else if (Health <= (initialHealth * (3f / 4f)))
                Animations.SetNextFrame((int)ShipTextureHealthLevel.Three);
            else
                Animations.SetNextFrame((int)ShipTextureHealthLevel.Four);
        }

        private void CheckVelocity()
        {
            // Vector2.Normalize on a zero vector gives NaN, so a stopped boss first gets a tiny
            // push in a random direction.
            if (Velocity.X == 0 && Velocity.Y == 0)
            {
                float randomDirection = DegToRad(EnemyManager.random.Next(0, 360));
                Velocity = AngleToVector(randomDirection) * 0.001f;
            }

            // The 0.1 gap below PreferredSpeed is a dead band: with PreferredSpeed 10 any speed
            // from 9.9 to 10 is left alone, so the boss does not flip between braking and
            // accelerating.
            if (VectorToSpeed(Velocity) > PreferredSpeed)
            {
                Vector2 brakeForce = (Vector2.Normalize(Velocity) * Options.DestroyerBrakeFactor);
                Velocity -= brakeForce;

            }
            else if (VectorToSpeed(Velocity) < (PreferredSpeed - 0.1f))
            {
                Vector2 accelForce = (Vector2.Normalize(Velocity) * Options.DestroyerAccelFactor);
                Velocity += accelForce;
            }
        }

        /// <summary>
        /// Each call adds 0.05 to every part's scale, so growing from zero takes about twenty
        /// frames; once the hull reaches 1 all parts are snapped to exactly 1 and warping ends.
        /// </summary>
        private void UpdateWarping()
        {
            Animations.Scale += 0.05f;
            ShieldAnimation.Scale += 0.05f;
            TurretAnimation.Scale += 0.05f;
            for (int i = 0; i < HealthBarArray.Length; i++)
                HealthBarArray[i].Scale += 0.05f;
            for (int i = 0; i < HardpointArray.Length; i++)
            {
                if (HardpointArray[i] != null)
                    HardpointArray[i].Animations.Scale += 0.05f;
            }

            if (Animations.Scale >= 1.0f)
            {
                Animations.Scale = 1.0f;
                ShieldAnimation.Scale = 1.0f;
                TurretAnimation.Scale = 1.0f;
                for (int i = 0; i < HealthBarArray.Length; i++)
                    HealthBarArray[i].Scale = 1.0f;
                for (int i = 0; i < HardpointArray.Length; i++)
                {
                    if (HardpointArray[i] != null)
                        HardpointArray[i].Animations.Scale = 1f;
                }

                isWarping = false;
            }
        }

        private void UpdateImpactEffect()
        {
            // ImpactCounter is held within 0 to 10 and counts down by one each frame, so the
            // effect lasts at most ten frames.
            if (ImpactCounter > 10)
                ImpactCounter = 10;
            if (ImpactCounter < 0)
                ImpactCounter = 0;

            if (ImpactCounter > 0)
            {
                Color newColor;

                // The nested Lerp works out to White + t(1 - t)(Red - White) with t =
                // ImpactCounter / 10, so the hull is white at 10, most red at 5 (a quarter of the
                // way to red) and white again at 0.
                newColor = Color.Lerp(Color.Lerp(Color.White, Color.Red, (float)ImpactCounter / 10),
                    Color.White, (float)ImpactCounter / 10);

                Animations.Color = newColor;


                // Next(0, 5) - 2 gives a shake of -2 to +2 pixels on each axis.
                Animations.offsetRect.X = EnemyManager.random.Next(0, 5) - 2;
                Animations.offsetRect.Y = EnemyManager.random.Next(0, 5) - 2;

                ImpactCounter--;
            }
            else
            {
                Animations.Color = Color.White;
                // Zeroing the offset also stops the turret and health bars, which add this offset,
                // from shaking.
                Animations.offsetRect = new Rectangle(0, 0, 0, 0);
            }
        }

        /// <summary>
        /// Chooses which hardpoint steers, updates every active hardpoint, records whether an
        /// attached shield remains, and flags removal once no slot holds an active hardpoint.
        /// </summary>
        private void UpdateBaseHardpoints(GameTime gameTime)
        {
            bool isShieldPresent = false;
            bool whetherBossIsPresent = false;
            int inactiveCounter = 0;

            float distanceToPlayer = 9999;
            int closestHardpoint = -1;
            int touch;

            for (int i = 0; i <= HardpointArray.Length - 1; i++)
            {
                if (HardpointArray[i] != null && HardpointArray[i].Active == true)
                {
                    // An attached core wins and ends the search at once, replacing any weapon
                    // chosen earlier.
                    if (HardpointArray[i].HardpointType == (int)Hardpoint.Type.CORE && HardpointArray[i].isAttached == true)
                    {
                        whetherBossIsPresent = true;
                        closestHardpoint = i;
                        
                        break;
                    }
                    else if (HardpointArray[i].HardpointType == (int)Hardpoint.Type.WEAPON && HardpointArray[i].isAttached == true)
                    {
                        whetherBossIsPresent = true;
                        float currentEnemyDistance = 99999;
                        // Among attached weapons the one nearest a player is chosen; a distance of
                        // 9999 or more never beats the starting value, so such a weapon is not
                        // picked.
                        HardpointArray[i].FindClosestPlayer(out currentEnemyDistance, 99999, out touch);
                        if (currentEnemyDistance < distanceToPlayer)
                        {
                            distanceToPlayer = currentEnemyDistance;
                            closestHardpoint = i;
                        }
                    }
                }
            }

            for (int i = 0; i <= HardpointArray.Length - 1; i++)
            {
                
                if (HardpointArray[i] != null && HardpointArray[i].Active == true)
                {
                    // Only the chosen index steers; with no attached core or weapon
                    // closestHardpoint stays -1 and none steers.
                    if (closestHardpoint == i) { HardpointArray[i].isSteering = true; }
                    else { HardpointArray[i].isSteering = false; }

                    HardpointArray[i].Update(gameTime, this);
                    
                    if ((HardpointArray[i].HardpointType == (int)Hardpoint.Type.SMALL_SHIELD &&
                        HardpointArray[i].isAttached == true) ||
                        (HardpointArray[i].HardpointType == (int)Hardpoint.Type.LARGE_SHIELD &&
                        HardpointArray[i].isAttached == true))
                    {
                        isShieldPresent = true;
                    }
                }
                else { inactiveCounter++; }
            }

            // With no attached core or weapon the hull drifts round at half its rotation rate: a
            // RotationRate of 2 degrees gives 1 degree per frame in the random direction.
            if (!whetherBossIsPresent) { Rotation += (RotationRate/2)*randomRotDirection; }

            isShieldHardpointPresent = isShieldPresent;

            // Counts null and inactive slots; when all eight are empty the boss is marked safe to
            // remove.
            if (inactiveCounter == 8)
            {
                isSafeToRemove = true;
            }
        }

        /// <summary>
        /// Slots 0 to 7 read HardpointArray at the same index, so the hardpoint array needs at
        /// least eight slots.
        /// </summary>
        private void UpdateHealthBar(GameTime gameTime)
        {
            for (int i = 0; i <= HealthBarArray.Length - 1; i++)
            {
                if (i <= 7)
                {
                    if (HardpointArray[i] != null && HardpointArray[i].isAttached == true)
                    {
                        // A hardpoint at full health is lime, at zero red, at half health midway
                        // between; detached or missing hardpoints show dark red.
                        HealthBarArray[i].Color = Microsoft.Xna.Framework.Color.Lerp(hpFinalColor, hpInitialColor, (float)HardpointArray[i].Health / HardpointArray[i].initialHealth);
                    }
                    else { HealthBarArray[i].Color = Microsoft.Xna.Framework.Color.DarkRed; }

                    // Bars are spaced 45 degrees apart, turning with the hull, at 115 units from
                    // the centre times the hull scale, so the ring shrinks and grows with the
                    // warp.
                    HealthBarArray[i].Angle = Rotation + i * MathHelper.PiOver4;
                    HealthBarArray[i].Position = Position + (AngleToVector(HealthBarArray[i].Angle) * 115 * Animations.Scale);
                }
                else
                {
                    // Slot 8 sits on the centre, coloured by the hull's own health and turned with
                    // the turret.
                    HealthBarArray[i].Position = Position;

                    HealthBarArray[i].Color = Microsoft.Xna.Framework.Color.Lerp(hpFinalColor, hpInitialColor, (float)Health / (float)initialHealth);
                    HealthBarArray[i].Angle = TurretRotation;
                }

                // The hull's shake offset is added so every bar shakes with it.
                HealthBarArray[i].Position += new Vector2((float)Animations.offsetRect.X, (float)Animations.offsetRect.Y);
                HealthBarArray[i].Update(gameTime);
            }
        }

        private void UpdateTurret(GameTime gameTime)
        {

            float distanceToClosestPlayer = 0f;
            int closestPlayer = -1;
            // Only players within 800 units count; an X of -100 in the returned position is
            // treated below as no target.
            Vector2 closestPlayerPosition = FindClosestPlayer(out distanceToClosestPlayer, 800, out closestPlayer);

            // The cooldown runs down every frame even without a target, so the turret can fire as
            // soon as a target is in line.
            TurretCooldownTimer -= gameTime.ElapsedGameTime.Milliseconds;

            if (closestPlayerPosition.X != -100 && !isWarping)
            {
                Vector2 vectorToTarget = closestPlayerPosition - this.Position;
                float angleToTarget = VectorToAngle(vectorToTarget);

                // The wrapped difference picks the shorter turn. Turret 350 degrees, target 10:
                // the difference 340 is above pi, so the turret adds the missing 20 degrees,
                // capped at TurretRotRate (3). Turret 10, target 350: the difference wraps to 20,
                // so it subtracts 3.
                float differenceBetweenAngleAndOrientation = (TurretRotation - angleToTarget);

                differenceBetweenAngleAndOrientation = KeepAngleUnderTwoPI(differenceBetweenAngleAndOrientation);

                if (differenceBetweenAngleAndOrientation > Math.PI)
                {
                    if ((Math.Abs(differenceBetweenAngleAndOrientation - (Math.PI * 2))) < TurretRotRate) { TurretRotation += (float)(Math.Abs(differenceBetweenAngleAndOrientation - (Math.PI * 2))); }
                    else { TurretRotation += TurretRotRate; }
                }
                else if (differenceBetweenAngleAndOrientation <= Math.PI)
                {
                    if (differenceBetweenAngleAndOrientation < TurretRotRate) { TurretRotation -= differenceBetweenAngleAndOrientation; }
                    else { TurretRotation -= TurretRotRate; }
                }

                TurretRotation = KeepAngleUnderTwoPI(TurretRotation);

                
                // For a difference between 0 and 2pi these two tests mean the turret is within
                // TurretRotRate of the target on either side, judged by the difference from before
                // this frame's turn.
                if ((Math.Abs(differenceBetweenAngleAndOrientation - (Math.PI * 2))) <= TurretRotRate ||
                    (Math.Abs(differenceBetweenAngleAndOrientation - (Math.PI * 2))) >= Math.Abs(TurretRotRate - (Math.PI * 2)))
                {
                    if (TurretCooldownTimer <= 0)
                    {
                        // Shot type 101 leaves the hull centre along the turret angle and carries
                        // the boss's velocity.
                        WeaponsManager.AddProjectile((int)Projectile.Firer.ENEMY, this.Position, this.Velocity, this.TurretRotation, 101, -1);

                        TurretCooldownTimer = TurretFireInterval;
                    }
                }
            }

            // Placed, turned and updated every frame, target or not, and shifted with the hull's
            // shake.
            TurretAnimation.Position = this.Position + new Vector2((float)Animations.offsetRect.X, (float)Animations.offsetRect.Y);
            TurretAnimation.Angle = TurretRotation;
            TurretAnimation.Update(gameTime);
        }

        /// <summary>
        /// Hull first, then health bars and turret, then the shield only while an attached shield
        /// hardpoint exists and Shields is above zero; hardpoints are drawn last, on top, whether
        /// or not the hull is active.
        /// </summary>
        public override void Draw(SpriteBatch spritebatch)
        {
            base.Draw(spritebatch);

            if (Active == true)
            {
                foreach (Animation anim in HealthBarArray)
                    anim.Draw(spritebatch);

                TurretAnimation.Draw(spritebatch);

                if (isShieldHardpointPresent && Shields > 0)
                    ShieldAnimation.Draw(spritebatch);
            }

            for (int i = 0; i <= HardpointArray.Length - 1; i++)
            {
                if (HardpointArray[i] != null)
                {
                    HardpointArray[i].Draw(spritebatch);
                }
            }
        }

        /// <summary>
        /// Divides the base by both bonuses and rounds away from zero: base 800 with two players,
        /// an attack bonus of 0.25 and no difficulty boost gives 800 / 1.25 / 1 = 640.
        /// </summary>
        private int CalculateTurretInterval(float baseInterval)
        {
            return (int)Math.Round((double)((float)baseInterval / (1f + ((Options.NumberOfPlayers - 1) * Options.EnemyAttackBonusPercent)) / (1f + Options.DifficultyBoost * Options.EnemyAttackDifficultyBonusPercent)), MidpointRounding.AwayFromZero);
        }
    }
}
