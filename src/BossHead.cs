/*
 * Runs a boss head enemy that cycles through three attacks: it closes in and fires a fan of
 * lasers, then charges a player over a set distance before braking to a stop, then fires a spread
 * of missiles, and starts over. Each mode first spends one Update choosing the nearest player,
 * then steers toward that player's adjusted position by at most RotationRate per frame while
 * thrusting forward. The mode and the tracked player are shared state; each mode clears the
 * tracked player to -1 when it hands over, so the next mode picks a fresh target. Update also
 * swaps hull frames by health, shows a hit flash and shake, and clears any stun every frame.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Steamworks;

namespace World_Destroyers
{
    class BossHead : Enemy
    {
        /// <summary>
        /// Speed added along the heading on each thrusting frame, and taken off on each braking
        /// frame.
        /// </summary>
        float ThrustPower;
        public float initialHealth;
        int playerBeingTracked;
        /// <summary>
        /// Sum of per-frame speeds during Chase, so roughly the distance covered; the charge stops
        /// once it reaches chasingRangeCutOff.
        /// </summary>
        float chasingRangeCounter;
        const int chasingRangeCutOff = 2000;
        float shipCooldownTimer;
        int shipFireInterval;

        /// <summary>
        /// The cycle runs Lasers, Chase, Missiles, then back to Lasers.
        /// </summary>
        enum attackMode { Lasers, Chase, Missiles };
        attackMode currentAttackMode;


        public BossHead(Animation animation, Texture2D texture, Vector2 position, Vector2 velocity, int enemytype, float angle)
            : base(animation, texture, position, velocity, enemytype, angle)
        {
            currentAttackMode = attackMode.Lasers;

            chasingRangeCounter = 0;

            CollisionPadding = 45;
            playerBeingTracked = -1;

            Damage = 25;
            // Uses the enemy-ship health bonus; with one player this is 1500.
            Health = 1500 * (1 + Options.EnemyShipHealthBonusPercent * (Options.NumberOfPlayers - 1));
            initialHealth = Health;

            MaxSpeed = 17f;
            // Starts at rest; all motion comes from thrust in UpdateBossHead.
            Velocity = Vector2.Zero;
            ThrustPower = 1.2f;

            RotationRate = DegToRad(10);
            
            WeightScaler = 0.8f;
            ImpactPower = 3f;


            shipCooldownTimer = 0;
            shipFireInterval = 1000;
        }

        #region Core Updates

        public override void Update(GameTime gameTime)
        {
            UpdateShipTexture();
            base.Update(gameTime);
            UpdateBossHead(gameTime);

            UpdateImpactEffect();

            // whoStunned is forced back to -1 after every update, so a stun set on the head is
            // cleared each frame.
            whoStunned = -1;

            // Called every frame; the particle manager gets EnemyType and Health.
            ParticleEffectManager.AddEnemyShipFireEffect(Position, Velocity, EnemyType, Health);
        }

        private void UpdateShipTexture()
        {

            // With initialHealth 1500, Health of 1125 or less shows frame Three, 750 or less Two,
            // and 375 or less One.
            if (Health <= (initialHealth * (1f / 4f)))
                Animations.SetNextFrame((int)ShipTextureHealthLevel.One);
            else if (Health <= (initialHealth * (1f / 2f)))
                Animations.SetNextFrame((int)ShipTextureHealthLevel.Two);
            else if (Health <= (initialHealth * (3f / 4f)))
                Animations.SetNextFrame((int)ShipTextureHealthLevel.Three);
            else
                Animations.SetNextFrame((int)ShipTextureHealthLevel.Four);
        }

        private void UpdateBossHead(GameTime gameTime)
        {
            float closestPlayerDistance = 0;
            int closestPlayer = -1;


            if (currentAttackMode == attackMode.Lasers)
            {
                // Choosing a target takes a whole frame: the method returns without turning or
                // thrusting once a player is chosen.
                if (playerBeingTracked == -1)
                {
                    FindClosestPlayer(out closestPlayerDistance, 9999, out closestPlayer);
                    playerBeingTracked = closestPlayer;

                    return;
                }



                Vector2 playerPosition = adjustTrackedPosition(playerBeingTracked);

                Vector2 playerVector = playerPosition - Position;
                float playerAngle = VectorToAngle(playerVector);
                // Same shorter-turn rule as the Boss turret: a wrapped difference above pi turns
                // the head one way, otherwise the other, by at most RotationRate (10 degrees).
                float playerAngleDifference = Rotation - playerAngle;
                playerAngleDifference = KeepAngleUnderTwoPI(playerAngleDifference);

                if (playerAngleDifference > Math.PI)
                {
                    if ((Math.Abs(playerAngleDifference - (Math.PI * 2))) < RotationRate)
                    {
                        Rotation += (float)(Math.Abs(playerAngleDifference - (Math.PI * 2)));
                    }
                    else { Rotation += RotationRate; }
                }
                else if (playerAngleDifference <= Math.PI)
                {
                    if (playerAngleDifference < RotationRate)
                    {
                        Rotation -= playerAngleDifference;
                    }
                    else { Rotation -= RotationRate; }
                }

                // Thrust is applied every frame along the current heading, even while the head is
                // still turning.
                Velocity += (ThrustPower * AngleToVector(Rotation));




                // Fires only within 900 units and when the heading is within RotationRate of the
                // target on either side, measured before this frame's turn.
                if (Vector2.Distance(playerPosition, Position) < 900f && ((Math.Abs(playerAngleDifference - (Math.PI * 2))) <= RotationRate ||
                    (Math.Abs(playerAngleDifference - (Math.PI * 2))) >= Math.Abs(RotationRate - (Math.PI * 2))))
                {
                    // Five shots at -20, -10, 0, +10 and +20 degrees from the heading.
                    float ship1Orientation = Rotation - DegToRad(20);

                    for (int i = 0; i < 5; i++)
                    {
                        WeaponsManager.AddProjectile((int)Projectile.Firer.ENEMY, this.Position, this.Velocity, ship1Orientation,
                            101, -1);

                        ship1Orientation += DegToRad(10);
                    }

                    // Clearing the target makes Chase choose the nearest player again.
                    currentAttackMode = attackMode.Chase;
                    playerBeingTracked = -1;
                }
            }
            else if (currentAttackMode == attackMode.Chase)
            {
                if (playerBeingTracked == -1)
                {
                    FindClosestPlayer(out closestPlayerDistance, 9999, out closestPlayer);

                    playerBeingTracked = closestPlayer;
                    // The distance count restarts with each new chase.
                    chasingRangeCounter = 0;
                    return;
                }


                Vector2 playerPosition = adjustTrackedPosition(playerBeingTracked);

                Vector2 vectorToPlayer = playerPosition - Position;
                float angleToPlayer = VectorToAngle(vectorToPlayer);
                float playerAngleDifference = Rotation - angleToPlayer;

                playerAngleDifference = KeepAngleUnderTwoPI(playerAngleDifference);

                if (playerAngleDifference > Math.PI)
                {
                    if ((Math.Abs(playerAngleDifference - (Math.PI * 2))) < RotationRate)
                    {
                        Rotation += (float)(Math.Abs(playerAngleDifference - (Math.PI * 2)));
                    }
                    else { Rotation += RotationRate; }
                }
                else if (playerAngleDifference <= Math.PI)
                {
                    if (playerAngleDifference < RotationRate)
                    {
                        Rotation -= playerAngleDifference;
                    }
                    else { Rotation -= RotationRate; }
                }

                // Adding the speed each frame approximates distance: at a steady speed of 20 the
                // 2000 cut-off is reached after 100 frames.
                chasingRangeCounter += VectorToSpeed(Velocity);

                // The charge also ends early when the tracked player becomes inactive.
                if (chasingRangeCounter >= chasingRangeCutOff || (PlayerManager.PlayerList[playerBeingTracked].Active == false))
                {
                    Vector2 brakeVec;
                    if (Velocity.X != 0 || Velocity.Y != 0)
                    {
                        // Braking pushes against the current motion by ThrustPower; once both
                        // velocity components are under 1 the head is stopped dead and switches to
                        // Missiles.
                        brakeVec = Vector2.Normalize(Velocity) * (-1f);
                        Velocity += (ThrustPower * brakeVec);

                        if (Math.Abs(Velocity.X) < 1 && Math.Abs(Velocity.Y) < 1)
                        {
                            Velocity = Vector2.Zero;

                            playerBeingTracked = -1;
                            currentAttackMode = attackMode.Missiles;
                        }
                    }
                }

                else
                {
                    // Still within range: keep thrusting along the heading.
                    Velocity += (ThrustPower * AngleToVector(Rotation));
                }
            }
            else if (currentAttackMode == attackMode.Missiles)
            {
                if (playerBeingTracked == -1)
                {
                    FindClosestPlayer(out closestPlayerDistance, 9999, out closestPlayer);

                    playerBeingTracked = closestPlayer;

                    return;
                }



                Vector2 playerPosition = adjustTrackedPosition(playerBeingTracked);

                Vector2 vectorToPlayer = playerPosition - Position;

                float angleToPlayer = VectorToAngle(vectorToPlayer);

                float playerAngleDifference = Rotation - angleToPlayer;
                playerAngleDifference = KeepAngleUnderTwoPI(playerAngleDifference);

                if (playerAngleDifference > Math.PI)
                {
                    if ((Math.Abs(playerAngleDifference - (Math.PI * 2))) < RotationRate)
                    {
                        Rotation += (float)(Math.Abs(playerAngleDifference - (Math.PI * 2)));
                    }
                    else { Rotation += RotationRate; }
                }
                else if (playerAngleDifference <= Math.PI)
                {
                    if (playerAngleDifference < RotationRate)
                    {
                        Rotation -= playerAngleDifference;
                    }
                    else { Rotation -= RotationRate; }
                }

                Velocity += (ThrustPower * AngleToVector(Rotation));



                // Same range and facing test as the Lasers mode.
                if (Vector2.Distance(playerPosition, Position) < 900f)
                {
                    if ((Math.Abs(playerAngleDifference - (Math.PI * 2))) <= RotationRate ||
                        (Math.Abs(playerAngleDifference - (Math.PI * 2))) >= Math.Abs(RotationRate - (Math.PI * 2)))
                    {
                        // Five missiles of type 104 at -90, -45, 0, +45 and +90 degrees, covering
                        // the half-circle in front.
                        float ship3Orientation = Rotation - DegToRad(90);

                        for (int i = 0; i < 5; i++)
                        {
                            WeaponsManager.AddMissile((int)Projectile.Firer.ENEMY, this.Position, this.Velocity, ship3Orientation,
                                104, -1);

                            ship3Orientation += DegToRad(45);
                        }

                        // Back to Lasers with a fresh target, closing the cycle.
                        currentAttackMode = attackMode.Lasers;
                        playerBeingTracked = -1;
                    }
                }
            }
        }

        private void UpdateImpactEffect()
        {

            // ImpactCounter is held within 0 to 10; the tint is a single Lerp, so the head is
            // fully red at 10 right after a hit, halfway at 5, and white again at 0.
            if (ImpactCounter > 10)
                ImpactCounter = 10;
            if (ImpactCounter < 0)
                ImpactCounter = 0;

            if (ImpactCounter > 0)
            {
                Color newColor;


                newColor = Color.Lerp(Color.White,
                    Color.Red, (float)ImpactCounter / 10);

                Animations.Color = newColor;


                // Shake of -3 to +3 pixels per axis, wider than the Boss hull's.
                Animations.offsetRect.X = EnemyManager.random.Next(0, 7) - 3;
                Animations.offsetRect.Y = EnemyManager.random.Next(0, 7) - 3;

                ImpactCounter--;
            }
            else
            {
                Animations.Color = Color.White;
                Animations.offsetRect = new Rectangle(0, 0, 0, 0);
            }
        }
        #endregion Core Updates


        /// <summary>
        /// Adds nothing to the Enemy drawing.
        /// </summary>
        public override void Draw(SpriteBatch spritebatch)
        {
            base.Draw(spritebatch);
        }
    }
}
