/*
 * Drives a large warship enemy through its whole life: warp-in scaling, fixed cruise speed, a
 * rotating turret that fires at the nearest player in range, per-hardpoint health bars, and
 * removal once every hardpoint slot is empty. The constructor fixes health, speed and turret
 * timing from the player count and difficulty options. Update runs, in this order, the stun
 * countdown, the warp or arrival sound, the hit flash, the turret, the health bars, and the
 * hardpoints. The hit flash and the turret both write Animations.offsetRect, which the turret,
 * health bars and hull then share so they shake together. HardpointArray and the five
 * HealthBarArray entries are shared by every update and draw step and must be filled before Update
 * or SetupIsWarping run.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace World_Destroyers
{
    /// <summary>
    /// Configures its stats only when built with the Destroyer enemy type; Update and Draw also do
    /// destroyer work only for that type.
    /// </summary>
    class Destroyer : Enemy
    {
        /// <summary>
        /// Set once the arrival sound has played, so it plays a single time after the warp-in
        /// finishes.
        /// </summary>
        protected bool isSoundPlayedYet;
        public float initialHealth;
        public float MaxShields;
        public Animation TurretAnimation;
        /// <summary>
        /// Turret heading in radians, kept in 0..2π and used both for aiming and as the angle of
        /// the hull health bar.
        /// </summary>
        protected float TurretRotation;
        /// <summary>
        /// Radians the turret may turn in one update; it is also the tolerance for deciding the
        /// turret is on target.
        /// </summary>
        protected float TurretRotRate;
        /// <summary>
        /// Milliseconds left before the next shot; it keeps counting down below zero until a shot
        /// resets it.
        /// </summary>
        protected float TurretCooldownTimer;
        /// <summary>
        /// Milliseconds between shots after player count and difficulty scaling.
        /// </summary>
        protected int TurretFireInterval;
        /// <summary>
        /// Alternates between 0 and 1 on each Quad shot and is passed with the projectile.
        /// </summary>
        int TurretFlipFlop;
        /// <summary>
        /// Holds either -1 or 1 after construction and sets the spin direction when no steering
        /// hardpoint is attached.
        /// </summary>
        private float randomRotDirection;

        //textures and tints for healthbar bolts
        private Color hpInitialColor = Color.Lime;
        private Color hpMiddleColor = Color.Yellow;
        private Color hpFinalColor = Color.Red;
        /// <summary>
        /// Health bar colour thresholds, in percent: above 50 the bar blends toward lime, from 5 to
        /// 50 it blends from red to yellow, and at or below 5 it is pure red.
        /// </summary>
        private float hpPercentForMiddleColor = 50;
        private float hpPercentForFinalColor = 5;
        /// <summary>
        /// Entries 0 to 3 mirror the four hardpoints; entry 4 shows hull health.
        /// </summary>
        public Animation[] HealthBarArray = new Animation[5];

        /// <summary>
        /// prefSpeed becomes the cruise speed that CheckVelocity holds the ship to on every update.
        /// </summary>
        public Destroyer(Animation animation, Texture2D texture, Vector2 position, Vector2 velocity, int enemytype, float angle, float prefSpeed = 10f)
            : base(animation, texture, position, velocity, enemytype, angle)
        {
            CollisionPadding = 0;
            isSoundPlayedYet = false;
            Shields = 0;
            isShieldHardpointPresent = false;
            ShieldRechargeTimer = 0f;

            // The base constructor marks enemies removable; a destroyer stays non-removable until
            // UpdateBaseHardpoints finds all four slots empty.
            isSafeToRemove = false;


            if (enemytype == (int)GlobalVariables.EnemyType.Destroyer) //type:4
            {
                HardpointArray = new Hardpoint[4]; //4 hardpoint per destroyer          
                HordePointValue = 1000;
                Damage = 25;
                // Example: with one player the hull has 1000 health; with three players and a
                // bonus of 0.5 it has 1000 × (1 + 0.5 × 2) = 2000.
                Health = 1000 * (1 + (Options.EnemyHealthBonusPercent * (Options.NumberOfPlayers - 1)));
                initialHealth = Health;
                MaxSpeed = 15f;
                PreferredSpeed = prefSpeed;
                WeightScaler = 0.3f;

                CollisionPadding = 2;

                RotationRate=DegToRad(2);
                ImpactPower = 2.175f;
                // Random.Next(0, 2) yields 0 or 1, and the 0 is turned into -1 so the spin goes
                // either way.
                randomRotDirection = EnemyManager.random.Next(0, 2);
                if (randomRotDirection == 0)
                {
                    randomRotDirection = -1f;
                }

                // TurretType is read as it stands during construction, so a turret type assigned
                // afterwards does not change the rate or interval set here.
                if (TurretType == (int)GlobalVariables.TurretType.Dual)
                {
                    TurretRotation = DegToRad(0);
                    TurretRotRate = DegToRad(3);
                    TurretCooldownTimer = 0;
                    TurretFireInterval = CalculateTurretInterval((float)(450));
                }
                else if (TurretType == (int)GlobalVariables.TurretType.Quad)
                {
                    TurretRotation = DegToRad(0);
                    TurretRotRate = DegToRad(6);
                    TurretCooldownTimer = 0;
                    TurretFireInterval = CalculateTurretInterval((float)(225));
                }
                else if (TurretType == (int)GlobalVariables.TurretType.Single)
                {
                    TurretRotation = DegToRad(0);
                    TurretRotRate = DegToRad(6);
                    TurretCooldownTimer = 0;
                    TurretFireInterval = CalculateTurretInterval((float)(700));
                }
            }

        }

        //Method for getting calculated turret interval
        private int CalculateTurretInterval(float baseInterval)
        {
            // Divides the base interval by both the per-player and the difficulty attack bonuses,
            // then rounds. Example: 450 ms with two players, an attack bonus of 0.5 and no
            // difficulty boost gives 450 / 1.5 / 1 = 300 ms.
            return (int)Math.Round(((float)baseInterval / (1 + (Options.NumberOfPlayers - 1) * Options.EnemyAttackBonusPercent) / (1 + Options.DifficultyBoost * Options.EnemyAttackDifficultyBonusPercent)), MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Shrinks the hull, shield, turret, health bars and attached hardpoints to zero scale so
        /// UpdateWarping can grow them back in. All five health bar entries and TurretAnimation
        /// must already be assigned.
        /// </summary>
        public void SetupIsWarping()
        {
            isWarping = true;
            Animations.Scale = 0f;
            ShieldAnimation.Scale = 0f;
            TurretAnimation.Scale = 0f;
            foreach (Animation anim in HealthBarArray)
            {
                anim.Scale = 0f;
            }
            for (int i = 0; i < HardpointArray.Length; i++)
            {
                if (HardpointArray[i] != null)
                {
                    HardpointArray[i].Animations.Scale = 0f;
                }
            }
        }

        /// <summary>
        /// CheckVelocity runs for every enemy type that uses this class, while the rest applies
        /// only to destroyers.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
            CheckVelocity(); // this destroyer should never go below the preferred speed

            if (EnemyType == (int)GlobalVariables.EnemyType.Destroyer)
            {
                // whoStunned holds the stunning player's index while a stun lasts; stunTimer
                // counts down in milliseconds until it is cleared back to -1.
                if (whoStunned >= 0)
                {
                    stunTimer -= gameTime.ElapsedGameTime.Milliseconds;
                    if (stunTimer <= 0)
                    {
                        whoStunned = -1;
                    }
                }
                if (Active)
                {
                    if (isWarping)
                    {
                        UpdateWarping();
                    }
                    else if (!isWarping && !isSoundPlayedYet)
                    {
                        // Reached on the first active update after the warp ends, or on the very
                        // first update if the ship never warped.
                        AudioManager.PlaySound("destroyerArrived2", true);
                        isSoundPlayedYet = true;
                    }
                    UpdateImpactEffect();
                    UpdateTurret(gameTime);
                    UpdateHealthBar(gameTime);
                    // Below 100 health, a fire effect is emitted on every update.
                    if (Health < 100)
                    {
                        ParticleEffectManager.AddHardpointFireEffect(Position, Velocity, Health);
                    }
                }
                // Runs even when the hull is inactive, so hardpoints keep updating and
                // isSafeToRemove can still become true after the hull dies.
                UpdateBaseHardpoints(gameTime);
            }
        }

        /// <summary>
        /// A zero velocity is first nudged in a random direction, because normalizing a zero vector
        /// would give NaN. Speed then moves by a fixed step toward PreferredSpeed, with a 0.1 dead
        /// band below it. Example: with a preferred speed of 10, speeds from 9.9 to 10 are left as
        /// they are.
        /// </summary>
        private void CheckVelocity()
        {
            if (Velocity.X == 0 && Velocity.Y == 0)
            {
                float RandDegree = DegToRad((float)EnemyManager.random.Next(0, 360));
                Velocity = AngleToVector(RandDegree) * 0.001f;
            }
            // Each braking or accelerating step changes speed by the option factor, so large
            // deviations take several updates to correct.
            if (VectorToSpeed(Velocity) > PreferredSpeed)
            {
                Vector2 brakevector = Vector2.Normalize(Velocity) * Options.DestroyerBrakeFactor;
                Velocity = Velocity - brakevector;
            }
            else if (VectorToSpeed(Velocity) < PreferredSpeed - .1f)
            {
                Vector2 addvector = Vector2.Normalize(Velocity) * Options.DestroyerAccelFactor;
                Velocity = Velocity + addvector;
            }
        }

        /// <summary>
        /// Grows every part by 0.05 per update, so the warp-in takes about 20 updates. The hull
        /// scale decides when it ends, and then all parts are snapped to exactly 1 so small float
        /// errors do not leave them slightly off-size.
        /// </summary>
        private void UpdateWarping()
        {
            Animations.Scale += .05f;
            ShieldAnimation.Scale += .05f;
            TurretAnimation.Scale += .05f;
            foreach (Animation anim in HealthBarArray)
            {
                anim.Scale += .05f;
            }
            for (int i = 0; i < HardpointArray.Length; i++)
            {
                if (HardpointArray[i] != null)
                {
                    HardpointArray[i].Animations.Scale += .05f;
                }
            }
            if (Animations.Scale >= 1f)
            {
                Animations.Scale = 1f;
                ShieldAnimation.Scale = 1f;
                TurretAnimation.Scale = 1f;
                foreach (Animation anim in HealthBarArray)
                {
                    anim.Scale = 1f;
                }
                for (int i = 0; i < HardpointArray.Length; i++)
                {
                    if (HardpointArray[i] != null)
                    {
                        HardpointArray[i].Animations.Scale = 1f;
                    }
                }
                isWarping = false;
            }
        }

        /// <summary>
        /// ImpactCounter is clamped to 0..10, and each update while it is positive tints and shakes
        /// the hull and then counts down by one.
        /// </summary>
        private void UpdateImpactEffect()
        {
            if (ImpactCounter > 10)
            {
                ImpactCounter = 10;
            }
            if (ImpactCounter < 0)
            {
                ImpactCounter = 0;
            }

            if (ImpactCounter > 0)
            {
                // The nested lerps give a red weight of t(1−t), where t = counter/10. At 10 the
                // tint is plain white, at 5 it is reddest (25% red), and at 1 it is 9% red.
                Color flashColor = Color.Lerp(Color.Lerp(Color.White, Color.Red, (float)ImpactCounter / 10), Color.White, (float)ImpactCounter / 10);
                Animations.Color = flashColor;
                // Random.Next(0, 5) − 2 gives a jitter from −2 to 2 pixels on each axis.
                Animations.offsetRect.X = EnemyManager.random.Next(0, 5) - 2;
                Animations.offsetRect.Y = EnemyManager.random.Next(0, 5) - 2;
                ImpactCounter--;
            }
            else
            {
                Animations.Color = Color.White;
                Animations.offsetRect = new Rectangle(0, 0, 0, 0);
            }
        }

        /// <summary>
        /// A first pass chooses the single hardpoint that steers the ship, and a second pass
        /// updates every live hardpoint, notes whether a shield hardpoint is attached, and counts
        /// empty slots. A hardpoint of type 1 that is attached wins outright. Otherwise the
        /// attached type 0 hardpoint whose nearest player is closest wins.
        /// </summary>
        private void UpdateBaseHardpoints(GameTime gameTime)
        {
            bool foundShieldHardpoint = false;
            bool foundASeky = false;
            int numberOfOpenSlots = 0;
            
            // find a Sky Hardpoint
            float distToClosestHardpointPlayer = 9999;
            int indexOfClosestHardpoint = -1;
       
            int closestHardpointPlayer = -1;
            int count;
            for (count = 0; count <= (HardpointArray.Length - 1); count++)
            {
                if (HardpointArray[count] != null && HardpointArray[count].Active)
                {
                    if (HardpointArray[count].HardpointType == 1 && HardpointArray[count].isAttached)
                    {
                        foundASeky = true;
                        // The break means the first attached type 1 in array order wins, even over
                        // a type 0 chosen earlier in the loop.
                        indexOfClosestHardpoint = count;
                        break;
                    }
                    else if (HardpointArray[count].HardpointType == 0 && HardpointArray[count].isAttached)
                    {
                        foundASeky = true;
                        float thisDist = 99999;
                        HardpointArray[count].FindClosestPlayer(out thisDist, 99999, out closestHardpointPlayer);
                        if (thisDist < distToClosestHardpointPlayer)
                        {
                            distToClosestHardpointPlayer = thisDist;
                            indexOfClosestHardpoint = count;
                        }
                    }
                }
            }

            // now update the hardpoints
            for (count = 0; count <= (HardpointArray.Length - 1); count++)
            {
                if (HardpointArray[count] != null && HardpointArray[count].Active)
                {
                    // Only the chosen index steers; all other live hardpoints have steering
                    // cleared on every update.
                    if(indexOfClosestHardpoint == count)
                    {
                        HardpointArray[count].isSteering = true;
                    }
                    else
                    {
                        HardpointArray[count].isSteering = false;
                    }
                    HardpointArray[count].Update(gameTime, this);                    
                    
                    // An attached hardpoint of type 8 or 9 enables the shield. Through
                    // isShieldHardpointPresent this drives the shield drawing, the larger
                    // collision radius and shield absorption in EnemyHit.
                    if ((HardpointArray[count].HardpointType == 8 && HardpointArray[count].isAttached) ||
                        (HardpointArray[count].HardpointType == 9 && HardpointArray[count].isAttached))
                    {
                        foundShieldHardpoint = true;
                    }
                }
                else
                {
                    // Null and inactive slots both count as open.
                    numberOfOpenSlots++;
                }
            }

            if (!foundASeky)
            {
                // With no steering hardpoint the ship spins at half its rotation rate, which is 1
                // degree per update with the 2-degree rate set in the constructor.
                Rotation += RotationRate / 2 * randomRotDirection;
            }

            isShieldHardpointPresent = foundShieldHardpoint;
            
            // Four matches the four hardpoint slots a destroyer is given, so the ship becomes
            // removable only when all of them are gone.
            if (numberOfOpenSlots == 4)
            {
                isSafeToRemove = true;
            }
        }

        private void UpdateHealthBar(GameTime gameTime)
        {
            for (int i = 0; i <= (HealthBarArray.Length - 1); i++)
            {
                if (i <= 3)
                {
                    if (HardpointArray[i] != null && HardpointArray[i].isAttached)
                    {
                        // Example: a hardpoint at 75% gives (75 − 50) / 50 = 0.5, halfway from
                        // yellow to lime; at 20% it gives (20 − 5) / 45 ≈ 0.33, a third of the way
                        // from red to yellow.
                        float hardpointPercentHealthLeft = (HardpointArray[i].Health / HardpointArray[i].initialHealth) * 100;
                        if (hardpointPercentHealthLeft > 100)
                        {
                            HealthBarArray[i].Color = hpInitialColor;
                        }
                        else if (hardpointPercentHealthLeft > hpPercentForMiddleColor)
                        {
                            HealthBarArray[i].Color = Color.Lerp(hpMiddleColor, hpInitialColor, (hardpointPercentHealthLeft - hpPercentForMiddleColor) / (100 - hpPercentForMiddleColor));
                        }
                        else if (hardpointPercentHealthLeft > hpPercentForFinalColor)
                        {
                            HealthBarArray[i].Color = Color.Lerp(hpFinalColor, hpMiddleColor, (hardpointPercentHealthLeft - hpPercentForFinalColor) / (hpPercentForMiddleColor - hpPercentForFinalColor));
                        }
                        else
                        {
                            HealthBarArray[i].Color = hpFinalColor;
                        }
                    }
                    else
                    {
                        // A missing or detached hardpoint shows a dim dark red instead of a health
                        // colour.
                        HealthBarArray[i].Color = new Color(0.35f, 0f, 0f); // flat out red
                    }
                    // Hardpoint bars turn with the hull, while the hull bar below turns with the
                    // turret.
                    HealthBarArray[i].Angle = Rotation;
                }
                else
                {
                    // Hull health uses the same colour bands as the hardpoints, measured against
                    // the health set at construction.
                    float percentHealthLeft = (Health / initialHealth) * 100;
                    if (percentHealthLeft > 100)
                    {
                        HealthBarArray[i].Color = hpInitialColor;
                    }
                    else if (percentHealthLeft > hpPercentForMiddleColor)
                    {
                        HealthBarArray[i].Color = Color.Lerp(hpMiddleColor, hpInitialColor, (percentHealthLeft - hpPercentForMiddleColor) / (100 - hpPercentForMiddleColor));
                    }
                    else if (percentHealthLeft > hpPercentForFinalColor)
                    {
                        HealthBarArray[i].Color = Color.Lerp(hpFinalColor, hpMiddleColor, (percentHealthLeft - hpPercentForFinalColor) / (hpPercentForMiddleColor - hpPercentForFinalColor));
                    }
                    else
                    {
                        HealthBarArray[i].Color = hpFinalColor;
                    }
                    HealthBarArray[i].Angle = TurretRotation;
                }
                // The shake offset is added so the bars move together with the flashing hull.
                HealthBarArray[i].Position = Position + new Vector2(Animations.offsetRect.X, Animations.offsetRect.Y);
                HealthBarArray[i].Update(gameTime);
            }
        }
        /// <summary>
        /// Turns the turret toward the nearest living player within 800 units by at most
        /// TurretRotRate per update and fires when the turret is on target and the cooldown has
        /// expired. FindClosestPlayer returns X = −100 when nobody is in range, and the turret then
        /// holds its heading.
        /// </summary>
        private void UpdateTurret(GameTime gameTime)
        {
            float distToClosestTurretPlayer = 0;
            int closestTurretPlayer = -1;
            Vector2 turretValue = FindClosestPlayer(out distToClosestTurretPlayer, 800, out closestTurretPlayer);

            // The cooldown runs down even while no target is in range or the ship is warping, so a
            // shot can fire as soon as a target appears.
            TurretCooldownTimer -= gameTime.ElapsedGameTime.Milliseconds;

            if (turretValue.X != -100 && !isWarping)
            {
                Vector2 LookVector = new Vector2(turretValue.X - Position.X, turretValue.Y - Position.Y);
                float LookVectorAngle = VectorToAngle(LookVector);
                // After wrapping into 0..2π, a difference above π means the target lies ahead by
                // the shorter way, so the heading increases. Example: turret at 0 and target at
                // 350° gives −350° + 360° = 10°, and the heading decreases by one step toward
                // 350°.
                float AngleDiff = TurretRotation - LookVectorAngle;

                // keep angle under TwoPi
                AngleDiff = KeepAngleUnderTwoPI(AngleDiff);

                if (AngleDiff > Math.PI) // turn clockwise
                {
                    if (Math.Abs(AngleDiff - MathHelper.TwoPi) < TurretRotRate)
                    {
                        TurretRotation += (float)Math.Abs(AngleDiff - MathHelper.TwoPi);
                    }
                    else
                    {
                        TurretRotation += TurretRotRate;
                    }
                }
                else if (AngleDiff <= Math.PI) // turn counter-clockwise
                {
                    if (AngleDiff < TurretRotRate)
                    {
                        TurretRotation -= AngleDiff;
                    }
                    else
                    {
                        TurretRotation -= TurretRotRate;
                    }
                }

                // The turn can leave the heading below 0 or above 2π, so it is wrapped again.
                TurretRotation = KeepAngleUnderTwoPI(TurretRotation);

                // For a difference d in 0..2π, the two tests reduce to d ≥ 2π − rate or d ≤ rate.
                // The turret therefore fires when the difference from before this update's turn is
                // within one turn step of the target on either side.
                if ((Math.Abs(AngleDiff - MathHelper.TwoPi) <= TurretRotRate || Math.Abs(AngleDiff - MathHelper.TwoPi) >= Math.Abs(TurretRotRate - MathHelper.TwoPi))) // correct direction
                {

                    if (TurretCooldownTimer <= 0)
                    {
                        if (TurretType == (int)GlobalVariables.TurretType.Dual)
                        {
                            WeaponsManager.AddProjectile(-1, Position, Velocity, TurretRotation, 100, -1);
                        }
                        else if (TurretType == (int)GlobalVariables.TurretType.Quad)
                        {
                            // Starting from 0, the Quad turret's first shot passes 1, then 0, 1, 0
                            // and so on.
                            TurretFlipFlop++;
                            if (TurretFlipFlop > 1)
                            {
                                TurretFlipFlop = 0;
                            }

                            WeaponsManager.AddProjectile(-1, Position, Velocity, TurretRotation, 100, TurretFlipFlop);
                        }
                        else if (TurretType == (int)GlobalVariables.TurretType.Single)
                        {
                            WeaponsManager.AddProjectile(-1, Position, Velocity, TurretRotation, 103, -1);
                        }

                        // The timer is reset only when a shot fires; with no target in range it
                        // keeps falling below zero.
                        TurretCooldownTimer = TurretFireInterval;
                    }
                }
            }

            // The turret sprite follows the hull's shake offset and the current turret heading.
            TurretAnimation.Position = Position + new Vector2(Animations.offsetRect.X, Animations.offsetRect.Y);
            TurretAnimation.Angle = TurretRotation;
            TurretAnimation.Update(gameTime);
        }


        /// <summary>
        /// Order of drawing: hull, then health bars, then turret, then shield, then hardpoints. The
        /// hardpoints are drawn whenever their slot is non-null, even after the hull is inactive.
        /// </summary>
        public override void Draw(SpriteBatch spritebatch)
        {
            base.Draw(spritebatch);

            if (EnemyType == (int)GlobalVariables.EnemyType.Destroyer)
            {
                if (Active)
                {
                    foreach (Animation anim in HealthBarArray)
                    {
                        anim.Draw(spritebatch);
                    }
                    TurretAnimation.Draw(spritebatch);

                    // draw shield if there are shield reflectors and remaining shields
                    if (isShieldHardpointPresent == true && Shields > 0)
                    {
                        ShieldAnimation.Draw(spritebatch);
                    }                    
                }
                for (int i = 0; i <= (HardpointArray.Length - 1); i++)
                {
                    if (HardpointArray[i] != null)
                    {
                        HardpointArray[i].Draw(spritebatch);
                    }
                }
            }
        }
    }
}
