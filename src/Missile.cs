/*
 * Models every fired weapon as a sprite whose behaviour is chosen by an integer type code. The
 * constructor loads per-type tuning: damage, a distance budget, acceleration, top speed, turn rate
 * and collision padding. Each frame Update spends the budget by the distance moved and dispatches
 * to a steering routine for homing, mine, turret or mini types. It then runs the base update,
 * exhaust, thrust particles, the optional wall check and the overlay animations. Every steering
 * routine shares FindClosestObject, which returns (-100,-100) when nothing qualifies and records
 * the chosen target's velocity for the turret's lead aiming.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Steamworks;


namespace World_Destroyers
{
    class Missile : Sprite
    {
        /// <summary>
        /// A MissileTypes value cast to int. It selects both the constructor's tuning branch and
        /// the steering branch in Update.
        /// </summary>
        public int Type;
        /// <summary>
        /// The constructor sets this to PLAYER for every type.
        /// </summary>
        public int Class;
        public float Damage;
        /// <summary>
        /// Remaining travel budget, in the same units as speed. It starts at InitialRangeCount and
        /// drops by the current speed each frame; at or below zero the missile is deactivated.
        /// </summary>
        public float RangeCounter;
        public float InitialRangeCount;
        /// <summary>
        /// Only the DFLOWER_MINI branch sets this; every other type keeps zero.
        /// </summary>
        public float MinRange;
        /// <summary>
        /// Index of the owning player, or -1 for an enemy-owned missile. -1 excludes every enemy
        /// from targeting and lets players be targeted even in coop. The shooter itself is never
        /// targeted.
        /// </summary>
        public int PlayerWhoShot;
        /// <summary>
        /// This and ColorUnderAnimation are updated and drawn only when non-null. A turret,
        /// however, dereferences both without checks.
        /// </summary>
        public Animation auraAnimation;
        public Animation TurretTopAnimation;
        public Animation ColorUnderAnimation;
        /// <summary>
        /// Read without a null check in Update and Draw, so it must be assigned before the first
        /// frame.
        /// </summary>
        public Animation ExhaustAnimation;

        /// <summary>
        /// Overwritten by the target searches each time a closer candidate is found, and kept
        /// unchanged when none is found. The turret reads it to lead its shots.
        /// </summary>
        Vector2 targetedObjectVelocity = new Vector2(0,0);
        
        /// <summary>
        /// Largest turn per frame, in radians, used by UpdateHoming. It stays zero for types that
        /// never set it, so they cannot turn there.
        /// </summary>
        private float RotationRate;
        /// <summary>
        /// Minis fly straight until RangeCounter falls below this value, then start homing.
        /// </summary>
        private float RangeSpreadDelay;
        /// <summary>
        /// Defaults to 1 and is counted down only by UpdateTurret, in milliseconds. For other types
        /// it never reaches zero on its own.
        /// </summary>
        public float Lifetime;

		
		//Turret vars
		private int Ammo;
        /// <summary>
        /// Per-frame turn cap for the turret top. It works like RotationRate does for homing
        /// missiles.
        /// </summary>
        private float TurretRotRate;
        /// <summary>
        /// Milliseconds between turret shots.
        /// </summary>
        private float TurretFireInterval = 200;
        /// <summary>
        /// Counts down by elapsed milliseconds and is reset to TurretFireInterval after each shot.
        /// </summary>
        private float TurretCooldownTimer;
        
        /// <summary>
        /// flipFlop is read only by the SWARM_MINI and DFLOWER_MINI branches, where it fans sibling
        /// missiles apart. A type that matches no branch keeps field defaults, and its range budget
        /// stays zero.
        /// </summary>
        public Missile(Animation animation, Texture2D texture, Vector2 position, 
                Vector2 velocity, float angle, int missileType, int flipFlop)
            : base(animation, texture, position, velocity, angle)
        {
            SpriteType = (int)InternalValues.SpriteTypes.Missile;
            Type = missileType;
            RotationRate = 0;
            MinRange = 0;
            Lifetime = 1;
            Class = (int)MissileClass.PLAYER;
            if (Type == (int)MissileTypes.BASIC)
            {
                Damage = 10f;
                InitialRangeCount = Options.BasicMissileRange;
                Accel = 1f;
                MaxSpeed = 25f;
                // Basic missiles can still bend, but only by 1 degree per frame.
                RotationRate = DegToRad(1f);
                Velocity = velocity;
                CollisionPadding = 0;
            }
            else if (Type == (int)MissileTypes.HOMING)
            {
                Damage = 10f;
                InitialRangeCount = Options.HomingRange;
                Accel = 0.8f;
                MaxSpeed = 25f;
                RotationRate = DegToRad(6f);
                Velocity = velocity;
                CollisionPadding = 0;
            }
            else if (Type == (int)MissileTypes.SWARM)
            {
                Damage = 0f;
                InitialRangeCount = Options.SwarmRange;
                Accel = 1f;
                MaxSpeed = 25f;
                Velocity = velocity;
                CollisionPadding = 2;
            }
            else if (Type == (int)MissileTypes.MINE)
            {
                Damage = 40f;
                // Mines, magnets and turrets get a 99999 budget and start at rest. RangeCounter
                // only drops while they move, so they are not removed by range in practice.
                InitialRangeCount = 99999;
                Accel = 0f;
                MaxSpeed = 0f;
                Velocity = Vector2.Zero;
                CollisionPadding = 2;
                RotateAnimation = false;
            }
            else if (Type == (int)MissileTypes.MAGNET)
            {
                Damage = 40f;
                InitialRangeCount = 99999;
                Accel = 0f;
                MaxSpeed = 10f;
                Velocity = Vector2.Zero;
                CollisionPadding = 2;
                RotateAnimation = false;
            }
            else if (Type == (int)MissileTypes.TURRET)
            {
                Damage = 10f;
                InitialRangeCount = 99999;
                Accel = 0f;
                MaxSpeed = 0f;
                Velocity = Vector2.Zero;
                CollisionPadding = 2;
				// The turret top turns 6 degrees per frame toward its aim point.
				TurretRotRate = DegToRad(6f);
				TurretCooldownTimer = 0;
                // 30000 ms of Lifetime, which UpdateTurret drains; Update deactivates the turret
                // when it reaches zero.
                Lifetime = 30000f;
                Ammo = 100;
                RotationRate = DegToRad(180f);
            }
            else if (Type == (int)MissileTypes.NUKE)
            {
                Damage = 100f;
                InitialRangeCount = Options.NukeRange;
                Accel = 0.3f;
                MaxSpeed = 15f;
                Velocity = velocity;
                CollisionPadding = -40;
            }
            else if (Type == (int)MissileTypes.DEATH)
            {
                Damage = 0f;
                InitialRangeCount = Options.DeathFlowerRange;
                Accel = 0.5f;
                MaxSpeed = 25f;
                Velocity = velocity;
                CollisionPadding = 1;
            }
            else if (Type == (int)MissileTypes.VORTEX)
            {
                Damage = 0.2f;
                InitialRangeCount = Options.VortexRange;
                Accel = 0.5f;
                MaxSpeed = 25f;
                Velocity = velocity;
                CollisionPadding = 2;
            }
            else if (Type == (int)MissileTypes.SWARM_MINI)
            {
                Damage = 10f;
                InitialRangeCount = Options.SwarmMiniRange;
                Accel = 0.5f;
                MaxSpeed = 25f;
                RotationRate = DegToRad(6f);
                Velocity = velocity;
                CollisionPadding = 0;
                // Homing begins once RangeCounter drops under 1100. With a 1500 budget, for
                // example, that happens after 400 units of straight flight.
                RangeSpreadDelay = 1100f;
                
                // Values 0 to 4 fan five minis at +50, +25, 0, -25 and -50 degrees from the firing
                // angle. Value 2 leaves Rotation as the base constructor set it.
                if (flipFlop == 0)
                    Rotation = angle + DegToRad(50);
                else if (flipFlop == 1)
                    Rotation = angle + DegToRad(25);
                else if (flipFlop == 2)
                {}
                else if (flipFlop == 3)
                    Rotation = angle - DegToRad(25);
                else if (flipFlop == 4)
                    Rotation = angle - DegToRad(50);
            }
            else if (Type == (int)MissileTypes.DFLOWER_MINI)
            {
                Damage = 10f;
                float rangeVariance = 0;
                // NextDouble is in [0,1). Raising it to the exponent and scaling it gives a
                // variance biased toward small values when the exponent exceeds 1. With an
                // exponent of 2, a roll of 0.5 gives a quarter of the maximum variance. A coin
                // flip then picks the sign, so the final range is base plus or minus the variance.
                rangeVariance = (float)(Math.Pow(WeaponsManager.random.NextDouble(), Options.DFlowerMiniVarianceExponential) * Options.DFlowerMiniMaxVariance);
                if (WeaponsManager.random.Next(2) == 0)
                    rangeVariance = -rangeVariance;
                
                float minRangeVariance = 0;
                // Same biased, signed draw as above, applied to the minimum range.
                minRangeVariance = (float)(Math.Pow(WeaponsManager.random.NextDouble(), Options.DFlowerMiniMinVarianceExponential) * Options.DFlowerMiniMinRangeVariance);
                if (WeaponsManager.random.Next(2) == 0)
                    minRangeVariance = -minRangeVariance;
                
                InitialRangeCount = Options.DFlowerMiniRange + rangeVariance;
                MinRange = Options.DFlowerMiniMinRange + minRangeVariance;
                Accel = 0.5f;
                MaxSpeed = 25f;
                RotationRate = DegToRad(6f);
                // Starts at rest, so RangeCounter does not decrease until the missile gains speed.
                Velocity = Vector2.Zero;
                CollisionPadding = 0;
                RangeSpreadDelay = 1350f;
                // Each sibling is offset by 12 degrees per flipFlop step; flipFlop 5 gives angle +
                // 60 degrees.
                Rotation = angle + DegToRad(12 * flipFlop);
            }
            else if (Type == (int)MissileTypes.ENEMY_HOMING)
            {
                Damage = 10f;
                InitialRangeCount = Options.EnemyHomingRange;
                Accel = 0.2f;
                MaxSpeed = 18f;
                RotationRate = DegToRad(4f);
                // Inherits the shooter's velocity plus a 4-unit push along the firing angle.
                Velocity = velocity + AngleToVector(angle) * 4f;
                CollisionPadding = 5;
            }
            // Set after the type branches so every type starts with its full budget.
            RangeCounter = InitialRangeCount;
        }

        public override void Update(GameTime gameTime)
        {
            // The range or lifetime check runs before the decrement. On the frame the missile is
            // deactivated, the rest of Update still runs. For example, a speed of 25 against a
            // budget of 1000 lasts 40 frames.
            if (RangeCounter <= 0 || Lifetime <= 0)
            {
                Active = false;
            }
            else
                RangeCounter -= VectorToSpeed(Velocity);

            // SWARM, NUKE, DEATH and VORTEX have no steering here and keep whatever velocity they
            // already have.
            if (Type == (int)MissileTypes.BASIC || Type == (int)MissileTypes.HOMING)
                UpdateHoming();
            else if (Type == (int)MissileTypes.MINE || Type == (int)MissileTypes.MAGNET)
                UpdateMine();
            else if (Type == (int)MissileTypes.TURRET)
                UpdateTurret(gameTime);
            else if (Type == (int)MissileTypes.SWARM_MINI)
                UpdateSwarmMinis();
            else if (Type == (int)MissileTypes.DFLOWER_MINI)
                UpdateSwarmMinis();
            else if (Type == (int)MissileTypes.ENEMY_HOMING)
                UpdateHoming();

            base.Update(gameTime);
            // Both calls follow base.Update, so exhaust and particles use this frame's position
            // and rotation.
            UpdateExhaustAnimations(gameTime);
            ParticleEffectManager.AddMissileThrustParticles(Position, Velocity, Rotation, Type, RangeCounter, InitialRangeCount);

            // Wall Collision

            if ((int)Options.CurrentWallMode >= (int)InternalValues.WallModes.REFLECT_AND_STOP_NEUTRAL)
            {
                // This relies on the enum order: every wall mode at or after
                // REFLECT_AND_STOP_NEUTRAL makes missiles end at the screen edge.
                CheckWallsNeutralMissile();
            }

            // Animated Color Under and Aura
            if (ColorUnderAnimation != null)
            {
                ColorUnderAnimation.Position = Position;
                ColorUnderAnimation.Update(gameTime);
            }
            if (auraAnimation != null)
            {
                auraAnimation.Position = Position;
                auraAnimation.Update(gameTime);
            }
        }

        //Exhaust animations
        private void UpdateExhaustAnimations(GameTime gameTime)
        {
            // Keeps the exhaust pinned to the missile and aligned with its heading.
            ExhaustAnimation.Position = Position;
            ExhaustAnimation.Angle = Rotation;
            ExhaustAnimation.Update(gameTime);
        }

        /// <summary>
        /// Layers are drawn in this order: aura, color under, turret top, exhaust, then the missile
        /// sprite. The exhaust is skipped once the missile is inactive.
        /// </summary>
        public override void Draw(SpriteBatch spritebatch)
        {
            
            if (auraAnimation != null)
                auraAnimation.Draw(spritebatch);
            if (ColorUnderAnimation != null)
                ColorUnderAnimation.Draw(spritebatch);
            if (TurretTopAnimation != null)
                TurretTopAnimation.Draw(spritebatch);
            if (Active)
                ExhaustAnimation.Draw(spritebatch);

            base.Draw(spritebatch);
        }

        private void UpdateTurret(GameTime gameTime)
        {
			// Finds the nearest target within TurretRadius, turns the turret top toward a
			// predicted aim point by at most TurretRotRate, and fires when the cooldown has
			// expired. Cooldown and lifetime keep draining while idle, so the first shot after
			// acquiring a target can be immediate.
			float closestObjectDistance = 0;
            Vector2 closestObjectPos = FindClosestObject(out closestObjectDistance, Options.TurretRadius);
			TurretCooldownTimer -= gameTime.ElapsedGameTime.Milliseconds;
			Lifetime -= gameTime.ElapsedGameTime.Milliseconds;
			
			if (closestObjectPos.X != -100)
			{
				
				//Find the position to shoot at: the enemy's predicted future location
				float VelScale = Vector2.Distance(closestObjectPos, Position) / 30f;
				
				// Lead is proportional to distance. A target 300 units away gives a scale of 10,
				// so the aim point is its position plus 10 times its last recorded velocity.
				VelScale = Vector2.Distance(closestObjectPos, Position) / 30f;
				Vector2 turretToTarget = closestObjectPos + targetedObjectVelocity * VelScale - Position;
				
				//Get angle for turret to shoot at
				float targetAngle = VectorToAngle(turretToTarget);
				//Find our angle deviation from the angle to shoot at
				float angleDivergence = TurretTopAnimation.Angle - targetAngle;
		
				// Wraps the difference into [0, 2π] so the branch below can choose the shorter
				// turning direction.
				angleDivergence = KeepAngleUnderTwoPI(angleDivergence);
				
				//Adjust angle left/right to turn the turret
		
				//if angleToTarget is closer to 360 than 0, go left
				if (angleDivergence > Math.PI)
				{
					//If we don't have to turn left by the full amount of of the RotationRate, only turn left by the less
					if (Math.Abs(angleDivergence - Math.PI * 2) < TurretRotRate)
						TurretTopAnimation.Angle += (float)Math.Abs(angleDivergence - Math.PI * 2);
					else //Turn the rate or more, if RotRate is less than the angleToTarget
						TurretTopAnimation.Angle += TurretRotRate;
				}
				//If cloerst to zero, go right
				else if (angleDivergence <= Math.PI)
				{
					//If we don't have to turn right by the full amount of of the RotationRate, only turn left by the less
					if (angleDivergence < TurretRotRate)
						TurretTopAnimation.Angle -= angleDivergence;
					else //Turn the rate or more, if RotRate is less than the angleToTarget
						TurretTopAnimation.Angle -= TurretRotRate;
				}
				
				// Example: turret at 0.1 rad, target at 6.2 rad. The divergence of -6.1 wraps to
				// 0.183, so the turret turns down by its 0.105 rate to -0.005, which this wraps to
				// about 6.278.
				TurretTopAnimation.Angle = KeepAngleUnderTwoPI(TurretTopAnimation.Angle);
				
				if (TurretCooldownTimer <= 0)
				{
					// Shots use the turret's own velocity, which is zero, and the current aim
					// angle of the turret top.
					WeaponsManager.AddProjectile(PlayerWhoShot, Position, Velocity, TurretTopAnimation.Angle,
						0, -1);
					TurretCooldownTimer = TurretFireInterval;
				}
			}
			
			// These run even without a target, so the top and its underlay stay aligned with each
			// other.
			TurretTopAnimation.Position = Position;
			TurretTopAnimation.Update(gameTime);
			ColorUnderAnimation.Angle = TurretTopAnimation.Angle;
			
		}
        
        private void UpdateSwarmMinis()
        {
            // Because RangeCounter counts down, homing switches on only after the missile has
            // travelled InitialRangeCount minus RangeSpreadDelay. A budget already below the delay
            // homes from the first frame.
            if (RangeCounter < RangeSpreadDelay)
                UpdateHoming();
        }

       private void UpdateHoming()
        {
            // Turns Rotation toward the nearest target by at most RotationRate per frame. It then
            // points Velocity along the new heading with unchanged speed; with no target, nothing
            // changes.
            float closestObjectDistance = 0;
            Vector2 closestObjectPos = FindClosestObject(out closestObjectDistance, Options.HomingMissileRadius);

            if (closestObjectPos.X != -100)
            {
                Vector2 targetToMissile = closestObjectPos - Position;
                float angleToTarget = VectorToAngle(targetToMissile);

                float angleDifference = Rotation - angleToTarget;

                // A wrapped difference above π means turning up is shorter. At or below π, the
                // missile turns down.
                angleDifference = KeepAngleUnderTwoPI(angleDifference);

                //if angleToTarget is closer to 360 than 0, turn left
                if (angleDifference > Math.PI)
                {
                    //If we don't have to turn left by the full amount of of the RotationRate, only turn left by the less
                    if (Math.Abs(angleDifference - Math.PI * 2) < RotationRate)
                        Rotation += (float)Math.Abs(angleDifference - Math.PI * 2);
                    else //Turn the rate or more, if RotRate is less than the angleToTarget
                        Rotation += RotationRate;
                }
                //If cloerst to zero, turn right
                else if (angleDifference <= Math.PI)
                {
                    //If we don't have to turn right by the full amount of of the RotationRate, only turn left by the less
                    if (angleDifference < RotationRate)
                        Rotation -= angleDifference;
                    else //Turn the rate or more, if RotRate is less than the angleToTarget
                        Rotation -= RotationRate;
                }

                // Only the direction changes here; acceleration and speed limits are left to the
                // base sprite.
                float actualSpeed = VectorToSpeed(Velocity);
                Velocity = actualSpeed * AngleToVector(Rotation);
            }
        }

        private void UpdateMine()
        {
            // Mines and magnets face their target and drift toward it, faster when closer. With no
            // target they brake until they stop.
            float closestObjectDistance = 0;
            Vector2 closestObjectPos = Vector2.Zero;

            if (Type == (int)MissileTypes.MINE)
                closestObjectPos = FindClosestObject(out closestObjectDistance, Options.MineRadius);
            else if (Type == (int)MissileTypes.MAGNET)
                closestObjectPos = FindClosestObject(out closestObjectDistance, Options.MagMineRadius);

            if (closestObjectPos.X != -100)
            {
                Vector2 missileToTarget = closestObjectPos - Position;
                float angleToTarget = VectorToAngle(missileToTarget);

                Rotation = angleToTarget;
                // Scale is 1 minus (distance/600) squared. At 300 units that is 0.75, giving a
                // speed of 2.25 for a mine or 9.75 for a magnet.
                float forceScale = 1 - (float)Math.Pow((closestObjectDistance / 600f), 2);

                if (Type == (int)MissileTypes.MINE)
                    Velocity = 3f * forceScale * AngleToVector(Rotation);
                else if (Type == (int)MissileTypes.MAGNET)
                    Velocity = 13f * forceScale * AngleToVector(Rotation);
            }
            else if (Velocity.X != 0 || Velocity.Y != 0)
            {
                // Each frame without a target removes 0.5 of speed along the direction of motion.
                // Both components under 0.05 snap the velocity to zero.
                Vector2 decelAccel = -1f * Vector2.Normalize(Velocity);
                Velocity += 0.5f * decelAccel;
                if (Math.Abs(Velocity.X) < 0.05 && Math.Abs(Velocity.Y) < 0.05)
                    Velocity = Vector2.Zero;
            }
        }

        /// <summary>
        /// Returns the target position, or (-100,-100) with distance 9999 when nothing qualifies.
        /// Callers test only X against -100.
        /// </summary>
        private Vector2 FindClosestObject(out float closestObject, int radius)
        {
            Vector2 best;
            if ((int)Options.CurrentWallMode == (int)InternalValues.WallModes.WRAP)
                best = FindClosestObjectWrap(out closestObject, radius);
            else
                best = FindClosestObjectNonWrap(out closestObject, radius);
            return best;
        }

        private Vector2 FindClosestObjectNonWrap(out float closestObject, int radius)
        {
            // 9999 doubles as the "none found" distance. Candidates must be strictly closer than
            // the current best and inside radius, so on a tie the first one found is kept.
            closestObject = 9999;
            float distance = 0;
            Vector2 best = new Vector2(-100, -100);

            // Players are candidates outside coop mode, or for enemy-owned missiles. Null, dead
            // and shooting players are skipped.
            if (!Options.CoopMode || PlayerWhoShot == -1)
            {
                for (int i = 0; i < PlayerManager.PlayerList.Count; i++)
                {
                    Player player = PlayerManager.PlayerList[i];
                    if (player == null)
                        continue;
                    
                    if (player.Dead || player.PlayerIndex == PlayerWhoShot)
                        continue;

                    distance = Vector2.Distance(player.Position, Position);
                    if (distance < closestObject && distance < radius)
                    {
                        closestObject = distance;
                        best = player.Position;
                        targetedObjectVelocity = player.Velocity;
                    }
                }
            }

            //Player missiles target MIRVS, Enemy Missiles are much more selective
            int lowestValidTarget = (int)EnemyTypes.MIRV;
            
            //Exception: Turrets target all enemies
            if (Type == (int)MissileTypes.TURRET)
                lowestValidTarget = (int)EnemyTypes.INCENDIARY_MINE;
            
            // Relies on EnemyTypes being ordered so that every type at or above the threshold is a
            // valid target.
            foreach (Enemy enemy in EnemyManager.EnemyList)
            {
                //Player homing missiles target MIRVs, enemy ones don't, thus the != -1
                if (enemy.Active && PlayerWhoShot != -1
                    && enemy.EnemyType >= lowestValidTarget)
                {
                    distance = Vector2.Distance(enemy.Position, Position);
                    if (distance < closestObject && distance < radius)
                    {
                        closestObject = distance;
                        best = enemy.Position;
                        targetedObjectVelocity = enemy.Velocity;
                    }
                }
            }

            return best;
        }

        private Vector2 FindClosestObjectWrap(out float closestObject, int radius)
        {
            // Works like the non-wrap search, but measures distance to the nearest wrapped copy of
            // each target across screen edges. It also requires the target to lie within the
            // missile's forward view cone.
            closestObject = 9999;
            float distance = 0;
            Vector2 best = new Vector2(-100, -100);
            Vector2 adjustedPos = new Vector2(-100, -100);

            // Half-angle of the view cone, in degrees: 20 for basic, 45 for homing and minis. 9999
            // leaves other types unrestricted, since the angle never exceeds 180.
            int missileFOV = 9999;
            if (Type == (int)MissileTypes.BASIC)
                missileFOV = 20;
            else if (Type == (int)MissileTypes.HOMING || Type == (int)MissileTypes.SWARM_MINI || Type == (int)MissileTypes.DFLOWER_MINI)
                missileFOV = 45;

            if (!Options.CoopMode || PlayerWhoShot == -1)
            {
                for (int i = 0; i < PlayerManager.PlayerList.Count; i++)
                {
                    Player player = PlayerManager.PlayerList[i];
                    if (player == null)
                        continue;
                    if (player.Dead || player.PlayerIndex == PlayerWhoShot)
                        continue;

                    adjustedPos = player.Position;

                    // When a target is more than half a screen away on an axis, it is shifted one
                    // screen toward the missile. Example with width 1920: missile at x 100, target
                    // at 1800; the target is treated as being at -120, 220 away.
                    if (Math.Abs(Position.X - player.Position.X) > GlobalVariables.ResolutionX / 2)
                    {
                        if (Position.X > player.Position.X)
                            adjustedPos.X += GlobalVariables.ResolutionX;
                        else
                            adjustedPos.X -= GlobalVariables.ResolutionX;
                    }

                    if (Math.Abs(Position.Y - player.Position.Y) > GlobalVariables.ResolutionY / 2)
                    {
                        if (Position.Y > player.Position.Y)
                            adjustedPos.Y += GlobalVariables.ResolutionY;
                        else
                            adjustedPos.Y -= GlobalVariables.ResolutionY;
                    }

                    distance = Vector2.Distance(adjustedPos, Position);
                    Vector2 missileDir = AngleToVector(Rotation);
                    // A target exactly on the missile normalizes to NaN. The angle test then
                    // fails, so that target is not picked.
                    Vector2 targetToMissile = Vector2.Normalize(adjustedPos - Position);

                    // Both vectors are unit length, so the dot product is the cosine of the angle
                    // between heading and target; Acos gives 0 to π.
                    float angle = (float)Math.Acos(Vector2.Dot(missileDir, targetToMissile));
                    angle = RadToDeg(angle);

                    if (distance < closestObject && distance < radius && angle < missileFOV)
                    {
                        closestObject = distance;
                        // The wrapped position is stored, so steering heads across the edge rather
                        // than back across the screen.
                        best = adjustedPos;
                        targetedObjectVelocity = player.Velocity;
                    }
                }
            }

            //Player missiles target MIRVS, Enemy Missiles are much more selective
            int lowestValidTarget = (int)EnemyTypes.MIRV;
            // Enemies whose type equals invalidTarget are skipped. For turrets this value becomes
            // -1.
            int invalidTarget = 101;
            //Exception: Turrets target all enemies
            if (Type == (int)MissileTypes.TURRET)
            {
                lowestValidTarget = (int)EnemyTypes.INCENDIARY_MINE;
                invalidTarget = -1;
            }
            foreach (Enemy enemy in EnemyManager.EnemyList)
            {
                //Player homing missiles target MIRVs, enemy ones don't, thus the != -1
                if (enemy.Active && PlayerWhoShot != -1
                    && enemy.EnemyType >= lowestValidTarget && enemy.EnemyType != invalidTarget)
                {
                    adjustedPos = enemy.Position;

                    if (Math.Abs(Position.X - enemy.Position.X) > GlobalVariables.ResolutionX / 2)
                    {
                        if (Position.X > enemy.Position.X)
                            adjustedPos.X += GlobalVariables.ResolutionX;
                        else
                            adjustedPos.X -= GlobalVariables.ResolutionX;
                    }

                    if (Math.Abs(Position.Y - enemy.Position.Y) > GlobalVariables.ResolutionY / 2)
                    {
                        if (Position.Y > enemy.Position.Y)
                            adjustedPos.Y += GlobalVariables.ResolutionY;
                        else
                            adjustedPos.Y -= GlobalVariables.ResolutionY;
                    }
                    distance = Vector2.Distance(adjustedPos, Position);
                    Vector2 missileDir = AngleToVector(Rotation);
                    Vector2 targetToMissile = Vector2.Normalize(adjustedPos - Position);

                    float angle = (float)Math.Acos(Vector2.Dot(missileDir, targetToMissile));
                    angle = RadToDeg(angle);

                    if (distance < closestObject && distance < radius && angle < missileFOV)
                    {
                        closestObject = distance;
                        best = adjustedPos;
                        targetedObjectVelocity = enemy.Velocity;
                    }
                }
            }

            return best;
        }


        /// <summary>
        /// Applies a single 2π correction. Inputs between -2π and 4π land in [0, 2π], for example
        /// -0.5 becomes 5.78; values further out stay outside that range.
        /// </summary>
        private float KeepAngleUnderTwoPI(float angle)
        {
            if (angle > Math.PI * 2)
                angle -= (float)MathHelper.TwoPi;
            else if (angle < 0)
                angle += (float)MathHelper.TwoPi;

            return angle;
        }

		private void CheckWallsNeutralMissile()
        {
            // Only the first violated edge is corrected, because of the else-if chain. Width/2 is
            // used as the half-size on both axes.
            bool collide = false;

            if (Position.X - Width / 2 < 0)
            {
                Position.X = Width / 2;
                collide = true;
            }
            else if (Position.X + Width / 2 > GlobalVariables.ResolutionX)
            {
                Position.X = GlobalVariables.ResolutionX - Width / 2;
                collide = true;
            }
            else if (Position.Y - Width / 2 < 0)
            {
                Position.Y = Width / 2;
                collide = true;
            }
            else if (Position.Y + Width / 2 > GlobalVariables.ResolutionY)
            {
                Position.Y = GlobalVariables.ResolutionY - Width / 2;
                collide = true;
            }

            // Hitting an edge always ends the missile. A mine leaves a MINE explosion, any other
            // type a HUGE one, carrying the missile's damage.
            if (collide)
            {
                Active = false;
                if (Type == (int)MissileTypes.MINE)
                    WeaponsManager.AddExplosion(PlayerWhoShot, Position, Velocity, Rotation, (int)ExplosionTypes.MINE, Damage, Color.White);
                else
                    WeaponsManager.AddExplosion(PlayerWhoShot, Position, Velocity, Rotation, (int)ExplosionTypes.HUGE, Damage, Color.White);
            }
        }
    }
}
