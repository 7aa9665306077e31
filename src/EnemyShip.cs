/*
 * Runs every enemy ship, missile and UFO variant of this class. The constructor sets stats and
 * starting state from EnemyType, and Update runs the shared per-frame effects before handing off
 * to one behaviour method per type. Ships spawned outside a destroyer start off-screen and turn on
 * screen wrapping and wall checks only once CheckifOnScreen finds them fully inside. An active
 * stun overrides all type behaviour until stunTimer runs out. settingUpRangeCounter is shared:
 * missiles use it as a millisecond fuse, and types 11 and 12 use it as a running distance tally.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace World_Destroyers
{
    class EnemyShip : Enemy
    {
        // Contains the information and update sequence for enemyships.

        bool isSoundPlayedYet;
        /// <summary>
        /// Distance, summed from per-frame speed, that types 11 and 12 must cover while fleeing
        /// before they switch back to attacking.
        /// </summary>
        int settingUpRangeCutOff = 800;
        /// <summary>
        /// Added to Velocity along the current Rotation on every frame the ship thrusts.
        /// </summary>
        float ThrustPower;
        /// <summary>
        /// Braking applied against the direction of motion when a minesweep hunter has no target;
        /// its constructor branch raises it to 0.5.
        /// </summary>
        float frictionPower = 0.3f;
        
        /// <summary>
        /// Milliseconds a hunter-seeker waits before it starts homing.
        /// </summary>
        float HomingDelay;
        /// <summary>
        /// Index into PlayerManager.PlayerList of the player a type 11 or 12 ship is chasing or
        /// fleeing; -1 means the closest player must be picked again.
        /// </summary>
        int playerBeingTracked;
        /// <summary>
        /// True while a gunship closes in and fires, false while it flies away to rebuild range; a
        /// stun clears it.
        /// </summary>
        bool attacking;
        /// <summary>
        /// For missiles, the milliseconds left on the fuse; for types 11 and 12, the distance flown
        /// while fleeing. The aura grows while it is below 4000.
        /// </summary>
        float settingUpRangeCounter;
        /// <summary>
        /// Milliseconds until the next shot. It counts down every frame and is reset to
        /// shipFireInterval when a shot fires.
        /// </summary>
        float shipCooldownTimer;
        int shipFireInterval;

        /// <summary>
        /// Lets the stun code choose a spin direction only on the first stunned frame;
        /// stunnedRotDirection then holds -1 or 1 for the rest of that stun.
        /// </summary>
        bool isFirstStunnedFrame;
        int stunnedRotDirection;

        /// <summary>
        /// Random angle drawn in the type 102 setup; the type 11 retreat step adds it to its turn
        /// error.
        /// </summary>
        float rotationOffset;

        /// <summary>
        /// Number of consecutive frames, capped at 3, that a minesweep hunter has had a target in
        /// range. It thrusts only once this reaches 3.
        /// </summary>
        int targetTime;

        /// <summary>
        /// Kept on the ship's position and rotation each frame by UpdateExhaustAnimations, and
        /// drawn only while the ship is active.
        /// </summary>
        public Animation ExhaustAnimation;
        public Animation auraAnimation;

        /// <summary>
        /// Retro UFOs move only left or right, following horizontalDirection (1 or -1). Each time
        /// changeDirectionTimer runs out, in milliseconds, they pick a new vertical direction and
        /// the timer restarts at changeDirectionInterval.
        /// </summary>
        int horizontalDirection;
        int changeDirectionTimer;
        const int changeDirectionInterval = 2000;

    /// <summary>
    /// Sets the shared starting state first, then the stats for the given type. An EnemyType not
    /// listed below keeps only the shared setup. For most types Health scales with player count as
    /// base * (1 + bonus * (players - 1)); for example, a base of 8 with a bonus of 0.5 and 3
    /// players gives 8 * 2 = 16.
    /// </summary>
    public EnemyShip(Animation animation, Texture2D texture, Vector2 position,
                     Vector2 velocity, int enemytype, float angle, Animation exhaustAnimation, bool isFromDestroyer, bool worthPointsOverride = false, string specialCondition = "")
            : base(animation, texture, position, velocity, enemytype, angle)
        {
            isSoundPlayedYet = false;
            ExhaustAnimation = exhaustAnimation;
            CollisionPadding = 0;
            // -1 here makes the first attack frame of types 11 and 12 pick the closest player.
            playerBeingTracked = -1;
            attacking = false;
            isFirstStunnedFrame = true;
            isWarping = false;

        // Ships not launched by a destroyer spawn outside the screen. Wrap-around drawing and the
        // wall check stay off for both the ship and its exhaust until CheckifOnScreen, called from
        // Update, finds the ship fully inside.
        if (!isFromDestroyer)
        {
            isOffScreen = true;
            Animations.WrapAroundDraw = false;
            ExhaustAnimation.WrapAroundDraw = false;
            disableWallCheck = true;
        }
           
            if (EnemyType == 10)
            {
                // Hunter-Seeker
                HordePointValue = 250;
                Damage = 45;
                Health = 8 * (1 + Options.seekerHealthBonusPercent * (Options.NumberOfPlayers - 1));
                // Velocity is not overwritten here. A RotationRate of 180 degrees covers the
                // largest turn the homing code ever asks for (π), so the seeker faces its target
                // within one frame once homing begins.
                MaxSpeed = 12f; ThrustPower = 0.75f;
                HomingDelay = 1000;
                RotateAnimation = false; UpdateAnimationFrame = false;
                RotationRate = DegToRad(180);
                WeightScaler = 0.8f; ImpactPower = 0.9f; 


            }
            else if (EnemyType == 11)
            {
                // Enemy Ship Type 1 -- Fast ship that shoots one target at a time.
                HordePointValue = 250;
                Damage = 20;
                Health = 4 * (1 + Options.EnemyShipHealthBonusPercent * (Options.NumberOfPlayers - 1));
                // Launched at MaxSpeed along the spawn angle. attacking starts true with no
                // tracked player, so the first attack frame picks the closest player.
                MaxSpeed = 10f; Velocity = MaxSpeed * AngleToVector(angle); ThrustPower = 0.9f; 
                RotationRate = DegToRad(10);
                WeightScaler = 0.8f; ImpactPower = 0.55f;
                attacking = true;
                shipCooldownTimer = 0f;
                // One shot per 1000 ms at most; the shot still has to pass the facing and range
                // tests.
                shipFireInterval = 1000;


            }
            else if (EnemyType == 12)
            {
                // Enemy Ship2 -- Slower, but does more damage, and has a faster firerate
                HordePointValue = 750;
                Damage = 30;
                Health = 8 * (1 + Options.EnemyShipHealthBonusPercent * (Options.NumberOfPlayers - 1));
                MaxSpeed = 12f; Velocity = MaxSpeed * AngleToVector(angle); ThrustPower = 0.9f;
                RotationRate = DegToRad(10);
                WeightScaler = 0.7f; ImpactPower = 0.75f;
                attacking = true;
                 shipCooldownTimer = 0f;
                // Half the type 11 interval, so this ship can fire twice as often.
                shipFireInterval = 500;
            }
            else if (EnemyType == 13)
            {
                // UFO
                HordePointValue = 2500;
                Damage = 120;
                // The "Fixed Health" condition skips the player-count scaling.
                if (specialCondition == "Fixed Health")
                {
                    Health = 50;
                }
                else
                {
                    Health = 50 * (1 + Options.UFOHealthBonusPercent * (Options.NumberOfPlayers - 1));
                }
                MaxSpeed = 6f; ThrustPower = 0.6f;
                RotationRate = DegToRad(30);
                WeightScaler = 0.7f; ImpactPower = 1.75f;
                attacking = true;
                shipCooldownTimer = 0f;
                // The 900 ms base interval is shortened by player count and difficulty; see
                // CalculateUFOFireInterval.
                shipFireInterval = CalculateUFOFireInterval(900);
                RotateAnimation = false;
                // Starts at scale 0 and grows in UpdateWarping. UpdateUFO holds back the arrival
                // sound until that growth finishes.
                isWarping = true;
                Animations.Scale = 0;
            }
            else if (EnemyType == 14)
            {
                // Warp Missile, has a chance to teleport an asteroid next to it.
                // The purpose of the short time limit is not to make this unkillable at vfast speeds
                HordePointValue = 0;  // does not give points -- do not want people farming points from it
                Damage = 25;
                Health = 25 * (1 + Options.warpMissileHealthBonusPercent * (Options.NumberOfPlayers - 1));  // Needs to be slightly more killable since it can be accidentally destroyed
                MaxSpeed = 12f; Velocity = MaxSpeed * AngleToVector(angle); ThrustPower = 0.9f;
                RotationRate = DegToRad(0f);
                WeightScaler = 0.7f; ImpactPower = 1.75f;
                // settingUpRangeCounter is this missile's fuse in milliseconds. When
                // UpdateWarpMissile counts it down to zero, the missile is replaced by an
                // asteroid.
                settingUpRangeCounter = CalculateWarpMissileTimeLimit(Options.warpMissileTimeLimit);

            }
            else if (EnemyType == 15)
            {
                // Nuke Missile, has a chance to create a nuke when destroyed
                HordePointValue = 0;  // does not give points -- do not want people farming points from it
                Damage = 200;
                Health = 25 * (1 + Options.EnemyShipHealthBonusPercent * (Options.NumberOfPlayers - 1)); 
                MaxSpeed = 12f; ThrustPower = 0.9f;
                // The missile update only thrusts along Rotation and never turns, so the missile
                // flies straight along its spawn angle.
                RotationRate = DegToRad(0f);
                WeightScaler = 0.7f; ImpactPower = 1.75f;

                // Unlike the warp missile, this one keeps the launch velocity given by the caller.
                // Its fuse is the unscaled nukeMissileTimeLimit.
                Velocity = velocity;
                settingUpRangeCounter = Options.nukeMissileTimeLimit;

            }
            else if (EnemyType == 102)
            {
                // MineSweep Hunter - Hunter Seeker that swivels around slightly in mid-air in the beginning
                Damage = 50;
                // No HordePointValue is set in this branch.
                Health = 1 * (1 + Options.EnemyHealthBonusPercent * (Options.NumberOfPlayers - 1));
                MaxSpeed = 12f; ThrustPower = 0.9f;
                HomingDelay = 1000;
                RotateAnimation = false; UpdateAnimationFrame = false;
                RotationRate = DegToRad(15);
                WeightScaler = 0.8f; ImpactPower = 0.75f;
                frictionPower = 0.5f;

                // NextDouble is in [0, 1), so the offset is uniform in [-max/2, max/2). With a
                // maximum of 0.4, it falls between -0.2 and 0.2.
                rotationOffset = -Options.mineSweepHunterMaximumOffset / 2 + (float)EnemyManager.random.NextDouble() * Options.mineSweepHunterMaximumOffset;

                targetTime = 0;
            }
            else if (EnemyType == 103)
            {
                // Retro UFO Large
                RetroPointValue = 200;
                Damage = 200;
                // One hit destroys it. It scores through RetroPointValue, not HordePointValue.
                Health = 1;
                MaxSpeed = 6f; ThrustPower = 0.6f;
                RotationRate = DegToRad(30);
                WeightScaler = 0.7f; ImpactPower = 1.75f;
                attacking = true;
                shipCooldownTimer = 0f;
                shipFireInterval = CalculateUFOFireInterval(900);
                RotateAnimation = false;
                // A zero timer makes the first update pick a velocity right away.
                changeDirectionTimer = 0;

                // A ship spawned left of x = 960 heads right, and otherwise heads left.
                if (Position.X < 960f)
                {
                    horizontalDirection = 1;
                }
                else
                {
                    horizontalDirection = -1;
                }

                disableWallCheck = true;
                Animations.WrapAroundDraw = false;

            }
            else if (EnemyType == 104)
            {
                // Retro UFO Small
                RetroPointValue = 1000;
                Damage = 200;
                Health = 1;
                MaxSpeed = 6f; ThrustPower = 0.6f;
                RotationRate = DegToRad(30);
                WeightScaler = 0.7f; ImpactPower = 1.75f;
                attacking = true;
                shipCooldownTimer = 0f;
                shipFireInterval = CalculateUFOFireInterval(900);
                RotateAnimation = false;

                changeDirectionTimer = 0;

                if (Position.X < 960f)
                {
                    horizontalDirection = 1;
                }
                else
                {
                    horizontalDirection = -1;
                }

                disableWallCheck = true;
                Animations.WrapAroundDraw = false;
            }

        // Destroyer-launched ships give no horde points unless worthPointsOverride is set. This
        // runs after the type setup, so it replaces any value set above.
        if (isFromDestroyer && !worthPointsOverride)
        {
            HordePointValue = 0;
        }

        
        }

        public override void Update(GameTime gameTime)
        {
            // Shared visuals and particles run every frame, even while off-screen or stunned,
            // because they come before the early returns below.
            base.Update(gameTime);

            UpdateExhaustAnimations(gameTime);
            UpdateImpactEffect();
            UpdateAuraAnimation(gameTime);
            UpdateWarping();

            // Adds particle effects
            ParticleEffectManager.AddEnemyShipFireEffect(Position, Velocity, EnemyType, Health);

            // Skips all type behaviour until the ship is fully on screen.
            if (isOffScreen)
            {
                CheckifOnScreen();
                return;
            }

            // whoStunned >= 0 means a stun is active. This branch replaces normal behaviour for
            // the whole stun and returns.
            if (whoStunned >= 0)
            {
                // Causes the enemy to spin around randomly about 15 degrees a frame since getting stunned.
                if (isFirstStunnedFrame)
                {
                    // Next(0, 2) gives 0 or 1, which is mapped to a spin direction of -1 or 1.
                    stunnedRotDirection = EnemyManager.random.Next(0, 2);
                    if (stunnedRotDirection == 0)
                    {
                        stunnedRotDirection = -1;
                    }
                    isFirstStunnedFrame = false;

                }

                // For types 11 and 12, clearing attacking and zeroing the counter puts them into
                // their retreat phase when the stun ends, so they rebuild distance before
                // attacking again.
                attacking = false;

                if (EnemyType == 11 || EnemyType == 12)
                {
                    settingUpRangeCounter = 0;
                }

                Rotation += DegToRad(15) * stunnedRotDirection;
                // Counts down by the milliseconds component of this frame's elapsed time. At zero
                // the stun ends, and isFirstStunnedFrame is set again so the next stun picks a
                // fresh direction.
                stunTimer -= gameTime.ElapsedGameTime.Milliseconds;
                if (stunTimer <= 0)
                {
                    whoStunned = -1; // resets who ever stunned this
                    isFirstStunnedFrame = true;
                }

                return;
            }

            if (EnemyType == 10)
            {
                // Hunter Seeker
                if (HomingDelay <= 0)
                {
                    UpdateAnimationFrame = true;
                    UpdateHunterSeeker(gameTime);
                }
                else
                {
                    HomingDelay -= gameTime.ElapsedGameTime.Milliseconds;
                }
            }
            else if (EnemyType == 11)
            {
                UpdateEnemyShipType1(gameTime);

            }
            else if (EnemyType == 12)
            {
                UpdateEnemyShipType2(gameTime);
            }
            else if (EnemyType == 13)
            {
                UpdateUFO(gameTime);
            }
            else if (EnemyType == 14)
            {
                UpdateWarpMissile(gameTime);
            }
            else if (EnemyType == 15)
            {
                UpdateNukeMissile(gameTime);
            }
            else if (EnemyType == 102)
            {
                UpdateMineSweepHunter(gameTime);
            }
            else if (EnemyType == 103)
            {
                UpdateRetroUFOLarge(gameTime);
            }
            else if (EnemyType == 104)
            {
                UpdateRetroUFOSmall(gameTime);
            }

        }

        /// <summary>
        /// Scale grows by 0.05 per frame from 0 and reaches 1 after 20 frames, which ends warping.
        /// Only the UFO branch sets isWarping to true.
        /// </summary>
        void UpdateWarping()
        {
            // Expand the UFO over time when it's spawning.
            if (isWarping)
            {
                Animations.Scale += 0.05f;
                if (Animations.Scale >= 1)
                {
                   Animations.Scale = 1f;
                    isWarping = false;
                }
            }
        }

        /// <summary>
        /// Fires at the closest player within 9999 units whenever the cooldown expires. The shot is
        /// aimed straight at the player rather than along Rotation, and movement is the same zigzag
        /// as the large UFO.
        /// </summary>
        void UpdateRetroUFOSmall(GameTime gameTime)
        {
            // This is just the UFO that targets the closest player as its main way of attacking

            // determining closest player
            float d;
            int closestPlayer;
            Vector2 PositionToTarget = FindClosestPlayer(out d, 9999, out closestPlayer);
            ParticleEffectManager.AddEnemyThrustParticles(Position, Velocity, Rotation, EnemyType);


            shipCooldownTimer -= gameTime.ElapsedGameTime.Milliseconds;
            // The code treats an X of -100 as no player found. The ship then holds fire, but the
            // cooldown keeps running, so it shoots as soon as a target appears.
            if (PositionToTarget.X != -100)
            {

                Vector2 directionTo = PositionToTarget - Position;
                float dirTo = VectorToAngle(directionTo);

                if (shipCooldownTimer <= 0)
                {
                    WeaponsManager.AddProjectile(-1, Position, Velocity, dirTo, 102, -1);
                    shipCooldownTimer = shipFireInterval;
                }
            }

            changeDirectionTimer -= gameTime.ElapsedGameTime.Milliseconds;

            if (changeDirectionTimer <= 0)
            {
                // Next(1, 4) yields 1 to 3, so verticalDirection is -1, 0 or 1. With a MaxSpeed of
                // 6, a diagonal move has a speed of 6 * sqrt 2, about 8.5.
                int verticalDirection = EnemyManager.random.Next(1, 4) - 2;
                Velocity = new Vector2(horizontalDirection, verticalDirection ) * MaxSpeed;
                changeDirectionTimer = changeDirectionInterval;
            }

            // Leaving either side ends the ship, while the top and bottom edges only clamp it.
            CheckOffSidesRetro();
            KeepInScreenVerticalRetro();

        }

        void UpdateRetroUFOLarge(GameTime gameTime)
        {

            ParticleEffectManager.AddEnemyThrustParticles(Position, Velocity, Rotation, EnemyType);
     


            changeDirectionTimer -= gameTime.ElapsedGameTime.Milliseconds;

            if (changeDirectionTimer <= 0)
            {
                int verticalDirection = EnemyManager.random.Next(1, 4) - 2;
                Velocity = new Vector2(horizontalDirection, verticalDirection) * MaxSpeed;
                changeDirectionTimer = changeDirectionInterval;
            }

            // Just spews out projectiles in a random direction
            shipCooldownTimer -= gameTime.ElapsedGameTime.Milliseconds;
            if (shipCooldownTimer <= 0)
            {
          
                // A whole-degree angle from 0 to 359, converted to radians.
                float anyDirection = DegToRad(EnemyManager.random.Next(0, 360));
            

                WeaponsManager.AddProjectile(-1, Position, Velocity, anyDirection, 104, -1);
                shipCooldownTimer = shipFireInterval;

            }

            CheckOffSidesRetro();
            KeepInScreenVerticalRetro();


        }

        /// <summary>
        /// Homes only on a player within 350 units. Rotation eases toward that player on every
        /// frame in range, but thrust starts only on the third consecutive frame, which gives the
        /// short swivel at the start. Losing the target resets that count, freezes the animation on
        /// frame 0 and brakes the ship.
        /// </summary>
        void UpdateMineSweepHunter(GameTime gameTime)
        {
            // All this enemy does is home in on specific robots...
            float d;
            int closestPlayer;
            Vector2 NearPlayer = FindClosestPlayer(out d, 350, out closestPlayer);
            if (NearPlayer.X != -100)
            {
                if (targetTime < 3)
                {
                    targetTime++;
                }

                Vector2 directionToPos = NearPlayer - Position;
                float directionTo = VectorToAngle(directionToPos);
                // Turns toward the target by at most RotationRate per frame, taking the shorter
                // way. The branches treat the wrapped error (Rotation minus the target angle) as
                // lying between 0 and 2π. Above π, turning positive by 2π minus the error is
                // shorter; otherwise, turning negative by the error is. With a rate of 0.3, an
                // error of 6.0 gives about 0.28, which snaps Rotation onto the target; an error of
                // 1.0 lowers Rotation by 0.3.
                float differenceInDirAngle = Rotation - directionTo;
                differenceInDirAngle = KeepAngleUnderTwoPI(differenceInDirAngle);
                if (differenceInDirAngle > Math.PI)   // ie. so close that we can just simply add 2pi to Rotation
                {
                    if (Math.Abs(differenceInDirAngle - 2 * Math.PI) < RotationRate)
                    {
                        Rotation += (float)Math.Abs(differenceInDirAngle - 2 * Math.PI);
                    }
                    else
                    {
                        Rotation += RotationRate;
                    }

                }
                else if (differenceInDirAngle <= Math.PI)
                {
                    if (differenceInDirAngle < RotationRate)
                    {
                        Rotation -= differenceInDirAngle;
                    }
                    else
                    {
                        Rotation -= RotationRate;
                    }

                }

                // No thrust until the target has been in range for three frames in a row.
                if (targetTime >= 3)
                {
                    Velocity += ThrustPower * AngleToVector(Rotation);
                }
                UpdateAnimationFrame = true;


                return;
            }

            targetTime = 0;
            UpdateAnimationFrame = false;
            Animations.SetNextFrame(0);

            // Brakes by frictionPower per frame against the direction of motion: (3, 4) has unit
            // direction (0.6, 0.8), so it becomes (2.7, 3.6). Leftovers under 0.05 on both axes
            // snap to zero. The non-zero check keeps Vector2.Normalize from being handed a zero
            // vector.
            if (Velocity.X != 0 || Velocity.Y != 0)
            {
                Vector2 reverseDirection = -1 * Vector2.Normalize(Velocity);
                Velocity += frictionPower * reverseDirection;
                if (Math.Abs(Velocity.X) < 0.05 && Math.Abs(Velocity.Y) < 0.05)
                {
                    Velocity = Vector2.Zero;
                }
            }
        }

        /// <summary>
        /// Keeps the exhaust on the ship's position and angle before advancing its frames.
        /// </summary>
        void UpdateExhaustAnimations(GameTime gameTime)
        {
            ExhaustAnimation.Position = Position;
            ExhaustAnimation.Angle = Rotation;

            ExhaustAnimation.Update(gameTime);
        }

        /// <summary>
        /// Clamps ImpactCounter to 0..10, tints the ship from white toward red in proportion, and
        /// shakes the sprite by -3 to 3 pixels on each axis, using up one count per frame. At 7,
        /// the tint is 70 percent red and fades over seven frames.
        /// </summary>
        void UpdateImpactEffect()
        {
            if (ImpactCounter > 10)
                ImpactCounter = 10;
            if (ImpactCounter < 0)
                ImpactCounter = 0;


            if (ImpactCounter > 0)
            {

                Animations.Color = Color.Lerp(Color.White, Color.Red, ImpactCounter / 10f);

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

        /// <summary>
        /// Chases the closest player within 9999 units, turning at most RotationRate per frame and
        /// thrusting on every frame a target exists. Shots go straight at the player whatever the
        /// UFO is facing.
        /// </summary>
        void UpdateUFO(GameTime gameTime)
        {
            // determining closest player
            float d;
            int closestPlayer;
            Vector2 PositionToTarget = FindClosestPlayer(out d, 9999, out closestPlayer);

            ParticleEffectManager.AddEnemyThrustParticles(Position, Velocity, Rotation, EnemyType);


            // If they are not stunned:
        
                shipCooldownTimer -= gameTime.ElapsedGameTime.Milliseconds;
                if (PositionToTarget.X != -100)
                {

                    Vector2 directionTo = PositionToTarget - Position;
                    float dirTo = VectorToAngle(directionTo);
                    float differenceInDirAngle = Rotation - dirTo;
                    differenceInDirAngle = KeepAngleUnderTwoPI(differenceInDirAngle);
                    if (differenceInDirAngle > Math.PI)   // ie. so close that we can just simply add 2pi to Rotation
                    {
                        if (Math.Abs(differenceInDirAngle - 2 * Math.PI) < RotationRate)
                        {
                            Rotation += (float)Math.Abs(differenceInDirAngle - 2 * Math.PI);
                        }
                        else
                        {
                            Rotation += RotationRate;
                        }

                    }
                    else if (differenceInDirAngle <= Math.PI)
                    {
                        if (differenceInDirAngle < RotationRate)
                        {
                            Rotation -= differenceInDirAngle;
                        }
                        else
                        {
                            Rotation -= RotationRate;
                        }

                    }

                    Velocity += ThrustPower * AngleToVector(Rotation);
                    if (shipCooldownTimer <= 0)
                    {
                        WeaponsManager.AddProjectile(-1, Position, Velocity, dirTo, 102, -1);
                        shipCooldownTimer = shipFireInterval;
                    }
                }
            



            // The arrival sound waits until the warp-in scale reaches full size.
            if (!isSoundPlayedYet && !isWarping)
            {
                AudioManager.PlaySound("incomingUFO", false);
                isSoundPlayedYet = true;
            }

        }

        /// <summary>
        /// Thrusts straight along Rotation until the fuse runs out, then leaves an explosion
        /// carrying this missile's Damage and deactivates itself.
        /// </summary>
        void UpdateNukeMissile(GameTime gameTime)
        {
            ParticleEffectManager.AddEnemyThrustParticles(Position, Velocity, Rotation, EnemyType);

            settingUpRangeCounter -= gameTime.ElapsedGameTime.Milliseconds; // this is here to prevent players from farming the missile
            Velocity += ThrustPower * AngleToVector(Rotation);

            if (settingUpRangeCounter <= 0)
            {
                WeaponsManager.AddExplosion(-1, Position, Velocity, Rotation, 1, Damage, Color.White);
                Active = false;
            }


        }

        /// <summary>
        /// Thrusts straight along Rotation until the fuse runs out, then spawns an asteroid at its
        /// position with its velocity and rotation, and deactivates itself.
        /// </summary>
        void UpdateWarpMissile(GameTime gameTime)
        {
            ParticleEffectManager.AddEnemyThrustParticles(Position, Velocity, Rotation, EnemyType);

            settingUpRangeCounter -= gameTime.ElapsedGameTime.Milliseconds; // this is here to prevent players from farming the missile
            Velocity += ThrustPower * AngleToVector(Rotation);

            if (settingUpRangeCounter <= 0)
            {
                EnemyManager.AddAsteroid(Position, Velocity, 3, Rotation, 0, true, true, true);
                Active = false;
            }


        }

        /// <summary>
        /// Runs only when auraAnimation has been assigned. For a missile with a 10000 ms fuse, the
        /// aura starts growing 6 seconds in and keeps growing by 0.05 per frame until the missile
        /// ends.
        /// </summary>
        void UpdateAuraAnimation(GameTime gameTime)
        {
            if (auraAnimation != null)
            {
                // Expand the aura every frame once under 4 seconds remain
                if (settingUpRangeCounter < 4000)
                {
                    auraAnimation.Scale += 0.05f;
                }

                auraAnimation.Position = Position;
                auraAnimation.Update(gameTime);

            }
        }

        /// <summary>
        /// Homes on the closest player within 9999 units with no thrust delay. The seeker's 180
        /// degree rate lets the shared turn step face the target every frame. The activation sound
        /// plays on the first homing frame.
        /// </summary>
        void UpdateHunterSeeker(GameTime gameTime)
        {
            ParticleEffectManager.AddEnemyThrustParticles(Position, Velocity, Rotation, EnemyType);

            // Basically same code as homing bullet, except that it'll target the closest player as opposed to a reference number.
            float d;
            int closestPlayer;
            Vector2 playerToHome = FindClosestPlayer(out d, 9999, out closestPlayer);
            if (playerToHome.X != -100)
            {
                Vector2 directionToPos = playerToHome - Position;
                float directionTo = VectorToAngle(directionToPos);
                float differenceInDirAngle = Rotation - directionTo;
                differenceInDirAngle = KeepAngleUnderTwoPI(differenceInDirAngle);
                if (differenceInDirAngle > Math.PI)   // ie. so close that we can just simply add 2pi to Rotation
                {
                    if (Math.Abs(differenceInDirAngle - 2 * Math.PI) < RotationRate)
                    {
                        Rotation += (float)Math.Abs(differenceInDirAngle - 2 * Math.PI);
                    }
                    else
                    {
                        Rotation += RotationRate;
                    }

                }
                else if (differenceInDirAngle <= Math.PI)
                {
                    if (differenceInDirAngle < RotationRate)
                    {
                        Rotation -= differenceInDirAngle;
                    }
                    else
                    {
                        Rotation -= RotationRate;
                    }

                }

                Velocity += ThrustPower * AngleToVector(Rotation);

            }
            
            if (!isSoundPlayedYet)
            {
                AudioManager.PlaySound("droneActivate", false);
                isSoundPlayedYet = true;
            }
        }
        /// <summary>
        /// Cycles through attack and retreat. While attacking with no tracked player, it spends one
        /// frame picking the closest one. It then turns toward and thrusts at adjustTrackedPosition
        /// for that player, firing when within 600 units and facing the target, until it comes
        /// within 300 and stops attacking. While retreating, it first re-picks a target if needed
        /// and only aligns its nose with its velocity that frame. Otherwise it flies straight away
        /// from the target, adding up its speed until the total reaches settingUpRangeCutOff.
        /// </summary>
        void UpdateEnemyShipType2(GameTime gameTime)
        {
            // The Enemy Ship will try to get 600 units away from the closest player, and will look for the closest player every timer until it is attacking.
            // When the closest player is destroyed, the enemy ship will register that and fly towards a near enough player.

            // determining closest player
            float d;
            int closestPlayer;
            Vector2 playerNearest = new Vector2(-100, -100);



            // If they are not stunned
            shipCooldownTimer -= gameTime.ElapsedGameTime.Milliseconds;

            ParticleEffectManager.AddEnemyThrustParticles(Position, Velocity, Rotation, EnemyType);

            if (attacking)
            {
                if (playerBeingTracked == -1)
                {
                    playerNearest = FindClosestPlayer(out d, 9999, out closestPlayer);
                    playerBeingTracked = closestPlayer;
                    return;
                }
                else if (!PlayerManager.PlayerList[playerBeingTracked].Dead)
                {
                    playerNearest = adjustTrackedPosition(playerBeingTracked);
                }
                else
                {
                    attacking = false;
                    settingUpRangeCounter = 0;
                    return;
                }

                Vector2 directionTo = playerNearest - Position;
                float dirTo = VectorToAngle(directionTo);
                float differenceInDirAngle = Rotation - dirTo;
                differenceInDirAngle = KeepAngleUnderTwoPI(differenceInDirAngle);
                if (differenceInDirAngle > Math.PI)   // ie. so close that we can just simply add 2pi to Rotation
                {
                    if (Math.Abs(differenceInDirAngle - 2 * Math.PI) < RotationRate)
                    {
                        Rotation += (float)Math.Abs(differenceInDirAngle - 2 * Math.PI);
                    }
                    else
                    {
                        Rotation += RotationRate;
                    }

                }
                else if (differenceInDirAngle <= Math.PI)
                {
                    if (differenceInDirAngle < RotationRate)
                    {
                        Rotation -= differenceInDirAngle;
                    }
                    else
                    {
                        Rotation -= RotationRate;
                    }

                }
                Velocity += ThrustPower * AngleToVector(Rotation);
                // Fires only when facing within RotationRate of the target. With the error e
                // between 0 and 2π, the first test means e ≥ 2π − rate and the second means e ≤
                // rate. At 10 degrees per frame, an error of 8 degrees fires and 15 does not. The
                // error is the one measured before this frame's turn.
                if ((Vector2.Distance(playerNearest, Position) < 600))
                {
                    if ((shipCooldownTimer <= 0) && ((Math.Abs(differenceInDirAngle - 2 * Math.PI) <= RotationRate) || (Math.Abs(differenceInDirAngle - 2 * Math.PI) >= Math.Abs(RotationRate - 2 * Math.PI)) ))
                    {
                        WeaponsManager.AddProjectile(-1, Position, Velocity, Rotation, 101, -1);
                        shipCooldownTimer = shipFireInterval;
                    }

                    // Inside 300 units it breaks off. playerBeingTracked stays set, so the retreat
                    // phase flees that same player.
                    if ((Vector2.Distance(playerNearest, Position) < 300))
                    {
                        attacking = false;
                        settingUpRangeCounter = 0;
                    }
                }
            }
            else if (playerBeingTracked == -1 || PlayerManager.PlayerList[playerBeingTracked].Dead)
            {
                playerNearest = FindClosestPlayer(out d, 9999, out closestPlayer);
                playerBeingTracked = closestPlayer;

                // Make the ship adjust their velocity to the current direction -- i.e. swing the ship
                // to a direction that is the same as the direction of its velocity.

                float dirOfShip = VectorToAngle(Velocity);
                float differenceInDirAngle = Rotation - dirOfShip;
                differenceInDirAngle = KeepAngleUnderTwoPI(differenceInDirAngle);
                if (differenceInDirAngle > Math.PI)   // ie. so close that we can just simply add 2pi to Rotation
                {
                    if (Math.Abs(differenceInDirAngle - 2 * Math.PI) < RotationRate)
                    {
                        Rotation += (float)Math.Abs(differenceInDirAngle - 2 * Math.PI);
                        return;
                    }
                    else
                    {
                        Rotation += RotationRate;
                        return;
                    }

                }
                else if (differenceInDirAngle <= Math.PI)
                {
                    if (differenceInDirAngle < RotationRate)
                    {
                        Rotation -= differenceInDirAngle;
                        return;
                    }
                    else
                    {
                        Rotation -= RotationRate;
                        return;
                    }

                }



            }
            else
            {
                if (!PlayerManager.PlayerList[playerBeingTracked].Dead)
                {
                    playerNearest = PlayerManager.PlayerList[playerBeingTracked].Position;
                }
                else
                {
                    return;
                }

                Vector2 directionTo = playerNearest - Position;
                // Adding π points the ship directly away from the player.
                float dirTo = VectorToAngle(directionTo) + (float)Math.PI;
                float differenceInDirAngle = Rotation - dirTo;
                differenceInDirAngle = KeepAngleUnderTwoPI(differenceInDirAngle);
                if (differenceInDirAngle > Math.PI)   // ie. so close that we can just simply add 2pi to Rotation
                {
                    if (Math.Abs(differenceInDirAngle - 2 * Math.PI) < RotationRate)
                    {
                        Rotation += (float)Math.Abs(differenceInDirAngle - 2 * Math.PI);
                    }
                    else
                    {
                        Rotation += RotationRate;
                    }

                }
                else if (differenceInDirAngle <= Math.PI)
                {
                    if (differenceInDirAngle < RotationRate)
                    {
                        Rotation -= differenceInDirAngle;
                    }
                    else
                    {
                        Rotation -= RotationRate;
                    }

                }

                Velocity += ThrustPower * AngleToVector(Rotation);

                // Each frame's speed is added as a distance estimate. At 12 per frame, the cutoff
                // of 800 takes 67 frames.
                settingUpRangeCounter += VectorToSpeed(Velocity);
                if (settingUpRangeCounter >= settingUpRangeCutOff)
                {
                    // Clearing the target makes the first attack frame pick the closest player
                    // again.
                    attacking = true;
                    playerBeingTracked = -1;
                }
            }

        }

        /// <summary>
        /// Follows the same cycle as UpdateEnemyShipType2, but fires from up to 900 units using
        /// projectile type 100. Its retreat step also adds rotationOffset to the turn error.
        /// </summary>
        void UpdateEnemyShipType1(GameTime gameTime)
        {
            // The Enemy Ship will try to get 600 units away from the closest player, and will look for the closest player every timer until it is attacking.
            // When the closest player is destroyed, the enemy ship will register that and fly towards a near enough player.

            // determining closest player
            float d;
            int closestPlayer;
            Vector2 playerNearest = new Vector2(-100, -100);



            // If they are not stunned
            shipCooldownTimer -= gameTime.ElapsedGameTime.Milliseconds;

            ParticleEffectManager.AddEnemyThrustParticles(Position, Velocity, Rotation, EnemyType);

            if (attacking)
            {
                if (playerBeingTracked == -1)
                {
                    playerNearest = FindClosestPlayer(out d, 9999, out closestPlayer);
                    playerBeingTracked = closestPlayer;
                    return;
                }
                else if (!PlayerManager.PlayerList[playerBeingTracked].Dead)
                {
                    playerNearest = adjustTrackedPosition(playerBeingTracked);
                }
                else
                {
                    attacking = false;
                    settingUpRangeCounter = 0;
                    return;
                }

                Vector2 directionTo = playerNearest - Position;
                float dirTo = VectorToAngle(directionTo);
                float differenceInDirAngle = Rotation - dirTo;
                differenceInDirAngle = KeepAngleUnderTwoPI(differenceInDirAngle);
                if (differenceInDirAngle > Math.PI)   // ie. so close that we can just simply add 2pi to Rotation
                {
                    if (Math.Abs(differenceInDirAngle - 2 * Math.PI) < RotationRate)
                    {
                        Rotation += (float)Math.Abs(differenceInDirAngle - 2 * Math.PI);
                    }
                    else
                    {
                        Rotation += RotationRate;
                    }

                }
                else if (differenceInDirAngle <= Math.PI)
                {
                    if (differenceInDirAngle < RotationRate)
                    {
                        Rotation -= differenceInDirAngle;
                    }
                    else
                    {
                        Rotation -= RotationRate;
                    }

                }
                Velocity += ThrustPower * AngleToVector(Rotation);
                // Fires from up to 900 units with the same facing test as type 2, but breaks off
                // at the same 300.
                if ((Vector2.Distance(playerNearest, Position) < 900))
                {
                    if ((shipCooldownTimer <= 0) && ((Math.Abs(differenceInDirAngle - 2 * Math.PI) <= RotationRate) || (Math.Abs(differenceInDirAngle - 2 * Math.PI) >= Math.Abs(RotationRate - 2 * Math.PI))))
                    {
                        WeaponsManager.AddProjectile(-1, Position, Velocity, Rotation, 100, -1);
                        shipCooldownTimer = shipFireInterval;
                    }

                    if ((Vector2.Distance(playerNearest, Position) < 300))
                    {
                        attacking = false;
                        settingUpRangeCounter = 0;
                    }
                }
            }
            else if (playerBeingTracked == -1 || PlayerManager.PlayerList[playerBeingTracked].Dead)
            {
                playerNearest = FindClosestPlayer(out d, 9999, out closestPlayer);
                playerBeingTracked = closestPlayer;

                // Make the ship adjust their velocity to the current direction -- i.e. swing the ship
                // to a direction that is the same as the direction of its velocity.

                float dirOfShip = VectorToAngle(Velocity);
                float differenceInDirAngle = Rotation - dirOfShip;
                differenceInDirAngle = KeepAngleUnderTwoPI(differenceInDirAngle);
                if (differenceInDirAngle > Math.PI)   // ie. so close that we can just simply add 2pi to Rotation
                {
                    if (Math.Abs(differenceInDirAngle - 2 * Math.PI) < RotationRate)
                    {
                        Rotation += (float)Math.Abs(differenceInDirAngle - 2 * Math.PI);
                        return;
                    }
                    else
                    {
                        Rotation += RotationRate;
                        return;
                    }

                }
                else if (differenceInDirAngle <= Math.PI)
                {
                    if (differenceInDirAngle < RotationRate)
                    {
                        Rotation -= differenceInDirAngle;
                        return;
                    }
                    else
                    {
                        Rotation -= RotationRate;
                        return;
                    }

                }



            }
            else
            {
                if (!PlayerManager.PlayerList[playerBeingTracked].Dead)
                {
                    playerNearest = PlayerManager.PlayerList[playerBeingTracked].Position;
                }
                else
                {
                    return;
                }

                Vector2 directionTo = playerNearest - Position;
                // Adding π points the ship directly away from the player.
                float dirTo = VectorToAngle(directionTo) + (float)Math.PI;
                float differenceInDirAngle = Rotation - dirTo + rotationOffset;
                differenceInDirAngle = KeepAngleUnderTwoPI(differenceInDirAngle);
                if (differenceInDirAngle > Math.PI)   // ie. so close that we can just simply add 2pi to Rotation
                {
                    if (Math.Abs(differenceInDirAngle - 2 * Math.PI) < RotationRate)
                    {
                        Rotation += (float)Math.Abs(differenceInDirAngle - 2 * Math.PI);
                    }
                    else
                    {
                        Rotation += RotationRate;
                    }

                }
                else if (differenceInDirAngle <= Math.PI)
                {
                    if (differenceInDirAngle < RotationRate)
                    {
                        Rotation -= differenceInDirAngle;
                    }
                    else
                    {
                        Rotation -= RotationRate;
                    }

                }

                Velocity += ThrustPower * AngleToVector(Rotation);

                settingUpRangeCounter += VectorToSpeed(Velocity);
                if (settingUpRangeCounter >= settingUpRangeCutOff)
                {
                    attacking = true;
                    playerBeingTracked = -1;
                }
            }

        }

        /// <summary>
        /// Draws the aura, then the exhaust while the ship is active, then the ship itself through
        /// the base class.
        /// </summary>
        public override void Draw(SpriteBatch spritebatch)
        {
            if (auraAnimation != null)
                auraAnimation.Draw(spritebatch);
            if (Active)
                ExhaustAnimation.Draw(spritebatch);
            base.Draw(spritebatch);
        }

        /// <summary>
        /// Keeps retro UFOs inside a vertical band inset by rightEdgeOfScreen / 32 from the top and
        /// from a bottom edge at 1080. Reaching either limit pins Y there and switches to purely
        /// horizontal motion at MaxSpeed until the next direction change. If rightEdgeOfScreen were
        /// 1920, the band would run from 60 to 1020.
        /// </summary>
        void KeepInScreenVerticalRetro()
        {
            if (Position.Y < Options.rightEdgeOfScreen/32f)
            {
                Position.Y = Options.rightEdgeOfScreen / 32f;
                Velocity.Y = 0;
                Velocity.X = horizontalDirection * MaxSpeed;

            }
            else if (Position.Y > 1080f - Options.rightEdgeOfScreen / 32f)
            {
                Position.Y = 1080f - Options.rightEdgeOfScreen / 32f;
                Velocity.Y = 0;
                Velocity.X = horizontalDirection * MaxSpeed;

            }
        }

        /// <summary>
        /// Deactivates the ship once its sprite has fully left either side: its centre plus half a
        /// frame width is left of 0, or its centre minus half a frame width is right of
        /// rightEdgeOfScreen.
        /// </summary>
        void CheckOffSidesRetro()
        {
            if ((Position.X + Animations.FrameWidth / 2 < 0) || (Position.X - Animations.FrameWidth / 2 > Options.rightEdgeOfScreen))
            {
                Active = false;
            }
        }

        /// <summary>
        /// Divides the base interval by a player-count factor and then a difficulty factor,
        /// rounding halves away from zero. With 900, 3 players, a bonus of 0.25 and no difficulty
        /// boost, the result is 900 / 1.5 / 1 = 600 ms.
        /// </summary>
        int CalculateUFOFireInterval(float baseInterval)
        {
            return (int)Math.Round(baseInterval / (1 + (Options.NumberOfPlayers - 1) * Options.EnemyAttackBonusPercent) / (1 + Options.DifficultyBoost * Options.EnemyAttackDifficultyBonusPercent), MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Uses the same formula for the warp missile fuse. A base of 10000 with 2 players and a
        /// bonus of 0.25 gives 10000 / 1.25 = 8000 ms, so with a positive bonus, more players mean
        /// a shorter fuse.
        /// </summary>
        int CalculateWarpMissileTimeLimit(float baseLimit)
        {
            return (int)Math.Round(baseLimit / (1 + (Options.NumberOfPlayers - 1) * Options.warpMissileTimeBonusPercent) / (1 + Options.DifficultyBoost * Options.warpMissileTimeDifficultyBonusPercent), MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Marks the ship as on screen only when its centre is at least one frame width inside all
        /// four edges, using FrameWidth for the vertical test too and 1080 as the bottom. From then
        /// on it wraps around the screen and gets wall checks like other enemies.
        /// </summary>
        void CheckifOnScreen()
        {
            if ((Position.X - Animations.FrameWidth > 0) && (Position.X + Animations.FrameWidth < Options.rightEdgeOfScreen) &&
                (Position.Y - Animations.FrameWidth > 0) && (Position.Y + Animations.FrameWidth < 1080))
            {
                isOffScreen = false;
                disableWallCheck = false;
                Animations.WrapAroundDraw = true;
                ExhaustAnimation.WrapAroundDraw = true;
            }
        }


    }
}
