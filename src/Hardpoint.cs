/*
 * Models one destructible module mounted on a Destroyer boss, with HardpointType choosing among
 * gun, beam cannon, missile, hangar and shield behaviour. The owner calls Update once per frame
 * with the parent destroyer. While attached, the module is pinned to a slot on the destroyer, and
 * its per-type routine runs unless the destroyer is warping; the gun and cannon routines can also
 * turn the destroyer itself. HardpointHit applies damage and, at zero health, awards score and
 * calls BreakOffHardpoint, which turns the module into drifting, burning debris with fresh health.
 * Depleting the debris calls HardpointDead, which clears Active. Every timer here counts down in
 * milliseconds of game time and reloads from its interval field.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace World_Destroyers
{
    class Hardpoint : Enemy
    {
        /// <summary>
        /// Selects the constructor's stat block, the routine Update dispatches to, what Draw adds,
        /// and the HardpointKillCounts slot credited on a kill. Only 0 to 9 are handled; any other
        /// value skips all per-type setup and does nothing extra each frame.
        /// </summary>
        public int HardpointType;
        /// <summary>
        /// Named HardpointType values for the boss, by analogy with Destroyer, where an
        /// attached 1 steers before any 0 and 8-9 are the shields: CORE 1, WEAPON 0, shields 8, 9.
        /// </summary>
        public enum Type { WEAPON = 0, CORE = 1, SMALL_SHIELD = 8, LARGE_SHIELD = 9 }
        /// <summary>
        /// Slot number around the parent. UpdateHardpointPosition multiplies it by a quarter turn
        /// on EnemyType 4 destroyers and by an eighth turn on EnemyType 5 destroyers. For example,
        /// index 3 on a type 4 destroyer sits at destroyer rotation + 3π/2.
        /// </summary>
        public int HardpointIndex;

        /// <summary>
        /// Reduced by elapsed milliseconds each frame. Reaching zero or below triggers the type's
        /// action, and the timer is then reset to FireInterval rather than carrying the overshoot
        /// over.
        /// </summary>
        public float CooldownTimer;
        public float FireInterval;

        /// <summary>
        /// Used only by the cannon. Once it is aimed and off cooldown, FireDelayTimer counts down
        /// FireDelay ms before the beam switches on.
        /// </summary>
        public float FireDelayTimer;
        public float FireDelay;

        /// <summary>
        /// Set in the constructor and cleared only by BreakOffHardpoint. It decides which branch
        /// Update and HardpointHit take and whether the reticle is drawn.
        /// </summary>
        public bool isAttached;
        /// <summary>
        /// Keeps the charge sound to one play per charge cycle. It is cleared again when the beam
        /// ends.
        /// </summary>
        bool isSoundPlayedYet;
        /// <summary>
        /// Health after the per-type player-count scaling, captured once in the constructor.
        /// </summary>
        public float initialHealth;

        /// <summary>
        /// Both animations are drawn only for type 1. The charge animation grows during the last
        /// part of the cooldown, and the beam is drawn while isCannonFiring is set.
        /// </summary>
        public Animation LaserBeamAnimation = new Animation();
        public Animation LaserChargeAnimation = new Animation();
        /// <summary>
        /// Milliseconds the beam stays on for each shot.
        /// </summary>
        int CannonFiringDuration = 5000;
        /// <summary>
        /// Copied into CannonDistanceCalc each time the beam starts.
        /// </summary>
        int CannonDistanceLimit = 51;
        /// <summary>
        /// Endpoints of the beam's hit segment, recomputed every firing frame by UpdateLaserBeam
        /// from the destroyer's pose and read by CheckLaserBeamHit.
        /// </summary>
        Vector2 CannonEndPosition = new Vector2(0, 0);
        Vector2 CannonStartPosition = new Vector2(0, 0);

        /// <summary>
        /// When true, the gun and cannon routines rotate the parent destroyer toward the nearest
        /// player. BreakOffHardpoint clears it.
        /// </summary>
        public bool isSteering;
        /// <summary>
        /// Cannon state machine: idle (both flags false, cooldown counting, charging under 4000
        /// ms), then about to fire (FireDelay countdown), then firing (CannonFiringDuration
        /// countdown), then back to idle with the cooldown reloaded.
        /// </summary>
        bool isCannonAboutToFire;
        bool isCannonFiring;
        float CannonFiringTimer;
        float CannonDistanceCalc;
        /// <summary>
        /// Set when the beam's far end is within 50 px of a screen edge. They make
        /// CheckLaserBeamHit also test copies of the beam shifted by one screen width or height, so
        /// a beam running off one edge hits players near the opposite edge.
        /// </summary>
        bool CannonPeircedTop;
        bool CannonPeircedBottom;
        bool CannonPeircedLeft;
        bool CannonPeircedRight;
        /// <summary>
        /// Lock-on marker for missile types 2 to 4. It is drawn only while the hardpoint is
        /// attached.
        /// </summary>
        public Sprite ReticleSprite = new Sprite();
        /// <summary>
        /// Toggles between 0 and 1 on each locking frame, so the reticle alternates between Red and
        /// Firebrick.
        /// </summary>
        int reticleColorFlipFlop;
        /// <summary>
        /// Accumulates milliseconds while the reticle is within 12 px of its target and is zeroed
        /// when the target pulls away. A missile launches once it reaches ReticleLockOnInterval.
        /// </summary>
        float ReticleLockOnTimer;
        float ReticleLockOnInterval = 1000.0f;
        /// <summary>
        /// True from the moment a lock starts until the missile launches or the target is lost. A
        /// new lock therefore places the reticle at the hardpoint only once.
        /// </summary>
        bool isSeekingTarget;
        /// <summary>
        /// Separate clocks for the warp (types 3 and 4) and nuke (type 4) launches. The constructor
        /// replaces the field defaults with scaled intervals and shorter first delays.
        /// </summary>
        float warpMissileLaunchCooldownTimer;
        int warpMissileLaunchInterval = 15000;
        float nukeMissileLaunchCooldownTimer;
        int nukeMissileLaunchInterval = 22000;

        /// <summary>
        /// Enemy ship type passed to AddEnemyShip by hangar types 5 to 7. It starts at 11 and is
        /// advanced or reset after each launch.
        /// </summary>
        int enemyShipFlipFlop = 11;
        Color shieldInitialColor = Color.Lerp(Color.Orchid, Color.White, 0.5f);
        Color shieldFinalColor = Color.White;

        /// <summary>
        /// Sets the stats shared by every type, then the per-type health, score value and
        /// intervals. Health scales as base × (1 + EnemyHealthBonusPercent × (players − 1)); with a
        /// bonus of 0.5 and 3 players, 100 becomes 200.
        /// </summary>
        public Hardpoint(Animation animation, Texture2D texture, Vector2 position, Vector2 velocity, int hardpointtype, float angle)
            : base(animation, texture, position, velocity, -100, angle)
        {
            HardpointType = hardpointtype;
            isAttached = true;
            MaxSpeed = 10.0f;
            SpriteType = 3;
            ImpactCounter = 0;
            EnemyType = 20;
            Damage = 25;
            isSoundPlayedYet = false;
            WeightScaler = 0.4f;

            // Gun: the cooldown starts at 0, so the first shot goes out on the first unwarped
            // update.
            if (HardpointType == 0)
            {
                HordePointValue = 2500;
                Health = 100.0f * (1.0f + Options.EnemyHealthBonusPercent * (Options.NumberOfPlayers - 1));
                FireInterval = CalculateFireInterval(500);
                CooldownTimer = 0;
                ImpactPower = 1;
            }
            else if (HardpointType == 1)
            {
                HordePointValue = 10000;
                Health = 200.0f * (1.0f + Options.EnemyHealthBonusPercent * (Options.NumberOfPlayers - 1));
                FireInterval = CalculateFireInterval(10000);  //the time between laser shots, in milliseconds
                // Cannon: the cooldown starts full, so the first beam waits a whole FireInterval,
                // and the charge glow only appears once fewer than 4000 ms remain.
                CooldownTimer = FireInterval;
                FireDelay = 200;  //this works differently then in the older laser cannon, this is how long it takes between charging and firing, during this time there'll be no effect/sprite for it
                FireDelayTimer = 200;

                ImpactPower = 1;
                initializeBeam();
            }
            else if (HardpointType == 2)
            {
                // Missile type 2 starts with no cooldown, so it begins locking as soon as a player
                // is within 800 px.
                HordePointValue = 2500;
                Health = 100.0f * (1.0f + Options.EnemyHealthBonusPercent * (Options.NumberOfPlayers - 1));
                FireInterval = CalculateFireInterval(5000);  //time it takes for the hardpoint to launch the missiles, (3D in normal, 5D in expert)
                CooldownTimer = 0;

                ImpactPower = 1;
            }
            else if (HardpointType == 3)
            {
                HordePointValue = 5000;
                Health = 150.0f * (1.0f + Options.EnemyHealthBonusPercent * (Options.NumberOfPlayers - 1));
                FireInterval = CalculateFireInterval(5000);  //same as above
                CooldownTimer = 0;
                // The first warp launch comes 5000 ms after spawning; later launches wait the
                // scaled interval.
                warpMissileLaunchInterval = CalculateWarpFireInterval(Options.warpMissileLaunchInterval);  //used for warp missiles from hardpoints
                warpMissileLaunchCooldownTimer = 5000;

                ImpactPower = 1;
            }
            else if (HardpointType == 4)
            {
                HordePointValue = 10000;
                Health = 200.0f * (1.0f + Options.EnemyHealthBonusPercent * (Options.NumberOfPlayers - 1));
                // Unlike types 2 and 3, this straight-missile interval is not scaled by players or
                // difficulty.
                FireInterval = 5000;  //Time interval between launches, in ms
                CooldownTimer = 0;
                warpMissileLaunchInterval = CalculateWarpFireInterval(Options.warpMissileLaunchInterval);  //used for warp missiles from hardpoints
                warpMissileLaunchCooldownTimer = 5000;
                nukeMissileLaunchInterval = CalculateNukeFireInterval(Options.nukeMissileLaunchInterval);  //used for nuke missiles from hardpoints
                // The first nuke comes 12000 ms after spawning; later nukes wait the scaled nuke
                // interval.
                nukeMissileLaunchCooldownTimer = 12000;

                ImpactPower = 1;
            }
            else if (HardpointType == 5)
            {
                HordePointValue = 2500;
                Health = 100.0f * (1.0f + Options.EnemyHealthBonusPercent * (Options.NumberOfPlayers - 1));
                // Hangar intervals shrink with the HangarShipNumbers bonuses instead of the attack
                // bonuses. Types 6 and 7 start from shorter bases, so they launch more often.
                FireInterval = CalculateHangarInterval(4000);  //1/8 circle, only 3 hardpointships out at a time, 16 total
                CooldownTimer = 0;

                ImpactPower = 1;
            }
            else if (HardpointType == 6)
            {
                HordePointValue = 5000;
                Health = 150.0f * (1.0f + Options.EnemyHealthBonusPercent * (Options.NumberOfPlayers - 1));
                FireInterval = CalculateHangarInterval(3200);  //1/8 circle, only 4 hardpointships out at a time
                CooldownTimer = 0;

                ImpactPower = 1;
            }
            else if (HardpointType == 7)
            {
                HordePointValue = 10000;
                Health = 200.0f * (1.0f + Options.EnemyHealthBonusPercent * (Options.NumberOfPlayers - 1));
                FireInterval = CalculateHangarInterval(2800);  //1/8 circle, only 5 hardpointships out at a time
                CooldownTimer = 0;

                ImpactPower = 1;
            }
            else if (HardpointType == 8)
            {
                HordePointValue = 5000;
                Health = 100.0f * (1.0f + Options.EnemyHealthBonusPercent * (Options.NumberOfPlayers - 1));
                // Shield types never read FireInterval or CooldownTimer; UpdateShieldHardpoint
                // works only on the destroyer's shield fields.
                FireInterval = 0;
                CooldownTimer = 0;

                ImpactPower = 1;
            }
            else if (HardpointType == 9)
            {
                HordePointValue = 10000;
                Health = 200.0f * (1.0f + Options.EnemyHealthBonusPercent * (Options.NumberOfPlayers - 1));
                FireInterval = 0;
                CooldownTimer = 0;

                ImpactPower = 1;
            }

            initialHealth = Health;

            // In Bounty Brawl the value is cut to 3/5 with integer arithmetic, then capped. For
            // example, 10000 becomes 6000 and then 5000, 5000 becomes 3000, and 2500 becomes 1500.
            if (Options.CurrentGameMode == Options.GameModes.BountyBrawl)
            {
                HordePointValue = (HordePointValue * 3) / 5;
                if (HordePointValue > 5000)
                {
                    HordePointValue = 5000;
                }
            }
        }

        /// <summary>
        /// Divides the base by a player-count factor and a difficulty factor, so more players or a
        /// higher boost launch ships sooner. For example, a base of 4000 with 2 players, a bonus of
        /// 0.25 and no boost gives 4000 / 1.25 = 3200. The result is rounded half away from zero to
        /// a whole number but returned as float.
        /// </summary>
        private float CalculateHangarInterval(float baseInterval)
        {
            float value = baseInterval / (1.0f + (Options.NumberOfPlayers - 1) * Options.HangarShipNumbersBonusPercent) / (1.0f + Options.DifficultyBoost * Options.HangarShipNumbersDifficultyBonusPercent);
            return (int)Math.Round(value, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Same shape as CalculateHangarInterval but uses the enemy-attack bonuses. For example,
        /// 10000 with 2 players and a bonus of 0.25 gives 8000. A midpoint such as 2.5 rounds to 3.
        /// </summary>
        private int CalculateFireInterval(float baseInterval)
        {
            float value = baseInterval / (1.0f + (Options.NumberOfPlayers - 1) * Options.EnemyAttackBonusPercent) / (1.0f + Options.DifficultyBoost * Options.EnemyAttackDifficultyBonusPercent);
            return (int)Math.Round(value, MidpointRounding.AwayFromZero);
        }
        /// <summary>
        /// Same formula with the warp-missile bonuses; the whole-number result is stored in the int
        /// warp interval.
        /// </summary>
        private int CalculateWarpFireInterval(float baseInterval)
        {
            float value = baseInterval / (1.0f + (Options.NumberOfPlayers - 1) * Options.warpMissileLaunchBonusPercent) / (1.0f + Options.DifficultyBoost * Options.warpMissileLaunchDifficultyBonusPercent);
            return (int)Math.Round(value, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Same formula with the nuke-missile bonuses, feeding nukeMissileLaunchInterval.
        /// </summary>
        private int CalculateNukeFireInterval(float baseInterval)
        {
            float value = baseInterval / (1.0f + (Options.NumberOfPlayers - 1) * Options.nukeMissileLaunchBonusPercent) / (1.0f + Options.DifficultyBoost * Options.nukeMissileLaunchDifficultyBonusPercent);
            return (int)Math.Round(value, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Replaces both cannon animations with fresh instances. Only the type 1 constructor path
        /// calls it.
        /// </summary>
        private void initializeBeam()
        {
            LaserBeamAnimation = new Animation();
            LaserChargeAnimation = new Animation();
        }




        /// <summary>
        /// Order matters here. Breaking off is checked first, so a hardpoint whose destroyer just
        /// became inactive takes the detached branch in the same frame. While attached, the
        /// position is pinned before the effects and base.Update run, so they all see this frame's
        /// slot.
        /// </summary>
        public void Update(GameTime gameTime, Destroyer destroyer)
        {

            if (destroyer.Active == false && isAttached)
            {
                BreakOffHardpoint(destroyer);
            }

            if (isAttached)
            {
                UpdateHardpointPosition(destroyer.Position, destroyer.Rotation, destroyer.EnemyType);
                UpdateImpactEffect();
                // Below 60 health, an attached hardpoint adds a fire effect every frame.
                if (Health < 60)
                {
                    ParticleEffectManager.AddHardpointFireEffect(Position, Velocity, Health);
                }

                base.Update(gameTime);
                // While the destroyer warps, every per-type routine is skipped, so their timers
                // stop counting down too.
                if (destroyer.isWarping == false)
                {
                    if (HardpointType == 0)
                    {
                        UpdateLaserHardpoint(gameTime, destroyer);
                    }
                    else if (HardpointType == 1)
                    {
                        UpdateCannonHardpoint(gameTime, destroyer);
                    }
                    else if (HardpointType == 2)
                    {
                        UpdateMissileHardpoint1(gameTime);
                    }
                    else if (HardpointType == 3)
                    {
                        UpdateMissileHardpoint1(gameTime);
                        UpdateMissileHardpoint2(gameTime);
                    }
                    else if (HardpointType == 4)
                    {
                        UpdateMissileHardpoint1(gameTime);
                        UpdateMissileHardpoint2(gameTime);
                        UpdateMissileHardpoint3(gameTime);
                    }
                    else if (HardpointType == 5)
                    {
                        UpdateHangarHardpoint(gameTime);
                    }
                    else if (HardpointType == 6)
                    {
                        UpdateHangarHardpoint(gameTime);
                    }
                    else if (HardpointType == 7)
                    {
                        UpdateHangarHardpoint(gameTime);
                    }
                    else if (HardpointType == 8)
                    {
                        UpdateShieldHardpoint(gameTime, destroyer);
                    }
                    else if (HardpointType == 9)
                    {
                        UpdateShieldHardpoint(gameTime, destroyer);
                    }
                }
            }
            else
            {//when broken off
                // Detached debris: the stun countdown clears whoStunned once it runs out.
                stunTimer -= gameTime.ElapsedGameTime.Milliseconds;
                if (stunTimer <= 0)
                {
                    whoStunned = -1;
                }
                UpdateImpactEffect();
                ParticleEffectManager.AddHardpointFireEffect(Position, Velocity, Health);
                // Spins at the per-frame rate picked randomly in BreakOffHardpoint, and burns
                // whatever its health.
                Rotation += RotationRate;
                base.Update(gameTime);

            }

        }


        /// <summary>
        /// HardpointHit adds 10 per hit, and this method clamps the counter to 0 to 10 and then
        /// removes 1 per frame, giving a flash that fades over ten frames.
        /// </summary>
        private void UpdateImpactEffect()
        {
            if (ImpactCounter > 10) { ImpactCounter = 10; }
            if (ImpactCounter < 0) { ImpactCounter = 0; }

            if (ImpactCounter > 0)
            {
                // Tint runs from full red at 10 toward white. A counter of 5 gives a colour
                // halfway between white and red.
                Color tempC = Color.Lerp(Color.White, Color.Red, ImpactCounter / 10.0f);
                this.Animations.Color = tempC;
                // Next(0, 7) yields 0 to 6, so the sprite shakes by −3 to +3 px on each axis.
                this.Animations.offsetRect.X = EnemyManager.random.Next(0, 7) - 3;
                this.Animations.offsetRect.Y = EnemyManager.random.Next(0, 7) - 3;
                ImpactCounter -= 1;
            }
            else
            {
                this.Animations.Color = Color.White;
                this.Animations.offsetRect = new Rectangle(0, 0, 0, 0);
            }
        }

        /// <summary>
        /// Sets Position of the hardpoint, to match the parent destroyer if it's still attached
        /// </summary>
        /// <param name="position"></param>
        /// <param name="rotation"></param>
        private void UpdateHardpointPosition(Vector2 position, float rotation, int type)
        {

            // Only EnemyType 4 and 5 destroyers have layouts; on any other type, Position and
            // Rotation are left untouched. The hardpoint's Rotation points outward from the hull,
            // and that is the direction its shots and launches use.
            if (type == 4)
            {
                // Four slots a quarter turn apart, 65 × Scale from the centre. The type 5 branch
                // below uses eight slots an eighth of a turn apart at 160 × Scale.
                Rotation = rotation + HardpointIndex * (float)Math.PI / 2;
                Position = position + AngleToVector(Rotation) * 65 * Animations.Scale;
            }
            else if (type == 5)
            {
                Rotation = rotation + HardpointIndex * (float)Math.PI / 4;
                Position = position + AngleToVector(Rotation) * 160 * Animations.Scale;
            }
        }

        private void UpdateShieldHardpoint(GameTime gameTime, Destroyer destroyer)
        {
            // Negative shields are clamped before the recharge, so the ratio computed below never
            // drops below 0.4.
            if (destroyer.Shields < 0)
            {
                destroyer.Shields = 0;
            }
            // Each attached shield hardpoint runs this once per frame. With two on one destroyer,
            // the recharge timer drains twice as fast and 0.2 is added twice per frame once it
            // expires.
            destroyer.ShieldRechargeTimer -= gameTime.ElapsedGameTime.Milliseconds;
            if (destroyer.ShieldRechargeTimer <= 0)
            {
                destroyer.Shields += 0.2f;
                if (destroyer.Shields > destroyer.MaxShields) { destroyer.Shields = destroyer.MaxShields; }
            }
            destroyer.ShieldAnimation.Position = destroyer.Position;
            destroyer.ShieldAnimation.Angle = destroyer.Rotation;
            // Shield brightness is the fill ratio plus 0.4, capped at 1. Half shields give 0.9,
            // and empty shields give 0.4.
            destroyer.ShieldAnimation.ColorMultiplier = (destroyer.Shields / destroyer.MaxShields) + 0.4f;
            if (destroyer.ShieldAnimation.ColorMultiplier > 1) { destroyer.ShieldAnimation.ColorMultiplier = 1; }
            destroyer.ShieldAnimation.Update(gameTime);

        }

        /// <summary>
        /// Launches an enemy ship 80 px ahead of the hardpoint whenever the cooldown is spent and
        /// any living player is found; the 9999 range effectively covers the whole field.
        /// </summary>
        private void UpdateHangarHardpoint(GameTime gameTime)
        {
            float distance = 0.0f;
            int closestplayer = -1;
            Vector2 playerPosition = FindClosestPlayer(out distance, 9999, out closestplayer);

            CooldownTimer -= gameTime.ElapsedGameTime.Milliseconds;

            // The cooldown keeps falling while no player is found, so a ship launches on the first
            // frame a player appears.
            if (playerPosition.X != -100 && CooldownTimer <= 0) //-100 is the invalid number
            {
                AudioManager.PlaySound("hardpointHangarLaunch", true);
                EnemyManager.AddEnemyShip(Position + (AngleToVector(Rotation) * 80), Vector2.Zero, enemyShipFlipFlop, Rotation, 0, true, false,"");
                CooldownTimer = FireInterval;
                // Tracing the resets: type 5 always launches 11; type 6 launches 11, 12, 11, 12
                // and so on; type 7 launches 11, 12, then wraps to 10, giving 11, 12, 10, 11, 12,
                // 10 and so on.
                enemyShipFlipFlop++;
                if (HardpointType == 5)
                {  //this just restricts the number of enemyShips available, only 1 hardpoint5 at a time, so only ever EnemyType 11 will come out of it
                    enemyShipFlipFlop = 11;
                }
                else if (HardpointType == 6)
                {
                    if (enemyShipFlipFlop > 12) { enemyShipFlipFlop = 11; }   //so as to restrict hardpoint6 type of shooting type 11, 12, 11, 12, etc.    
                }
                else if (HardpointType == 7)
                {
                    if (enemyShipFlipFlop > 12) { enemyShipFlipFlop = 10; } //this puts it at 11 next! so it goes 10, 11, 12, 10, 11, 12, etc.  
                }
            }
        }

        /// <summary>
        /// Launches enemy ship type 15 straight ahead every nukeMissileLaunchInterval ms. There is
        /// no player or range check, so launches continue even when no player is nearby.
        /// </summary>
        private void UpdateMissileHardpoint3(GameTime gametime)
        {
            nukeMissileLaunchCooldownTimer -= gametime.ElapsedGameTime.Milliseconds;
            if (nukeMissileLaunchCooldownTimer <= 0)
            {
                EnemyManager.AddEnemyShip(Position + (AngleToVector(Rotation) * 90), Vector2.Zero, 15, Rotation, 0, true, false,"");
                nukeMissileLaunchCooldownTimer = nukeMissileLaunchInterval;
            }
        }

        /// <summary>
        /// Same untargeted pattern as the nuke launcher, using enemy ship type 14 and the warp
        /// interval.
        /// </summary>
        private void UpdateMissileHardpoint2(GameTime gametime)
        {
            warpMissileLaunchCooldownTimer -= gametime.ElapsedGameTime.Milliseconds;
            if (warpMissileLaunchCooldownTimer <= 0)
            {
                EnemyManager.AddEnemyShip(Position + (AngleToVector(Rotation) * 90), Vector2.Zero, 14, Rotation, 0, true, false,"");
                warpMissileLaunchCooldownTimer = warpMissileLaunchInterval;
            }
        }

        /// <summary>
        /// This is the normal missile hardpoint, it fires straight missiles every X seconds
        /// </summary>
        /// <param name="gameTime"></param>
        private void UpdateMissileHardpoint1(GameTime gameTime)
        {
            float distance = 0.0f;
            int closestplayer = -1;
            // The candidate must be within 800 px of the hardpoint, but the choice among
            // candidates is by distance to the reticle. The reticle therefore keeps following its
            // current target rather than jumping to whoever nears the hull.
            Vector2 playerPosition = FindClosestPlayerReticle(out distance, 800, out closestplayer);  //distance/vector to closest player

            CooldownTimer -= gameTime.ElapsedGameTime.Milliseconds;

            if (playerPosition.X != -100 && CooldownTimer <= 0) //-100 is the invalid number
            {
                // A new lock starts with the reticle on the hardpoint and the lock timer at zero.
                if (isSeekingTarget == false)
                {
                    ReticleSprite.Active = true;
                    ReticleSprite.Position = Position;
                    ReticleLockOnTimer = 0;
                    ReticleSprite.Animations.Color = Color.Firebrick;
                    isSeekingTarget = true;
                }
                // Normalizing is skipped when the reticle is exactly on target, because a zero
                // vector cannot be normalized.
                Vector2 reticleDirection = playerPosition - ReticleSprite.Position;
                if (reticleDirection.X != 0 || reticleDirection.Y != 0)
                {
                    reticleDirection.Normalize();
                }
                float reticleSpeed = Vector2.Distance(playerPosition, ReticleSprite.Position);
                // A gap of 1 px or less counts as zero, so the reticle stops moving instead of
                // jittering around the target.
                if (reticleSpeed <= 1)
                {
                    reticleSpeed = 0;

                }
                // Within 12 px the reticle lands exactly on the target and the lock time
                // accumulates. Farther away it moves 12 px per frame and the lock resets. At about
                // 16 ms per frame, a lock takes about 63 frames of staying close.
                if (reticleSpeed < 12)
                {
                    ReticleSprite.Position += reticleDirection * reticleSpeed;
                    ReticleLockOnTimer += gameTime.ElapsedGameTime.Milliseconds;
                    if (reticleColorFlipFlop == 0)
                    {
                        ReticleSprite.Animations.Color = Color.Red;
                        reticleColorFlipFlop = 1;
                    }
                    else
                    {
                        ReticleSprite.Animations.Color = Color.Firebrick;
                        reticleColorFlipFlop = 0;
                    }
                }
                else
                {
                    ReticleSprite.Position += reticleDirection * 12; //12 is the speed of the reticle
                    ReticleLockOnTimer = 0;
                }
                if (ReticleLockOnTimer >= ReticleLockOnInterval)
                {
                    // The missile leaves 90 px ahead along the hardpoint's own facing and carries
                    // the hardpoint's velocity. Only the firing moment depends on the reticle; the
                    // direction does not.
                    Vector2 pos = Position + (AngleToVector(Rotation) * 90);
                    WeaponsManager.AddMissile(-1, pos, Velocity, Rotation, 104, -1);
                    CooldownTimer = FireInterval;
                    ReticleLockOnTimer = 0;
                    isSeekingTarget = false;
                }
                // The reticle animation advances only while a lock is in progress.
                ReticleSprite.Update(gameTime);
            }
            else
            {
                // Losing the target, or still cooling down, hides the reticle and discards any
                // partial lock.
                isSeekingTarget = false;
                ReticleSprite.Active = false;
                ReticleLockOnTimer = 0;
            }
        }



        /// <summary>
        /// Copies the destroyer's turn rate each frame, so the per-frame turn limit matches the
        /// hull. All turning is collected in rotationAdjust and applied to destroyer.Rotation once,
        /// at the end.
        /// </summary>
        private void UpdateCannonHardpoint(GameTime gameTime, Destroyer destroyer)
        {
            RotationRate = destroyer.RotationRate;
            float rotationAdjust = 0.0f;
            float distance = 0.0f;
            int closestplayer = -1;
            Vector2 playerPosition = FindClosestPlayer(out distance, 1000, out closestplayer);


            // The cooldown, and the charge glow driven by it, advance only while the cannon is
            // idle.
            if (isCannonFiring == false && isCannonAboutToFire == false)
            {
                CooldownTimer -= gameTime.ElapsedGameTime.Milliseconds;
                // The glow grows by 0.05 per frame up to 4.0, which takes 80 frames.
                if (CooldownTimer < 4000)   //it will only charge the last 4 seconds or so before firing
                {
                    LaserChargeAnimation.Active = true;
                    LaserChargeAnimation.Scale += 0.05f;
                    if (LaserChargeAnimation.Scale > 4.0)
                    {
                        LaserChargeAnimation.Scale = 4.0f;
                    }
                    LaserChargeAnimation.Position = Position;
                    LaserChargeAnimation.Update(gameTime);
                    if (isSoundPlayedYet == false)
                    {
                        AudioManager.PlaySound("laserCannonCharge", false);
                        isSoundPlayedYet = true;
                    }
                }

            }

            // Aiming and the firing countdown need a player within 1000 px, no beam on, and
            // isSteering. A non-steering cannon never starts a shot, and a pending delay pauses
            // while no player is in range.
            if (playerPosition.X != -100 && isCannonFiring == false && isSteering == true)
            {
                Vector2 playerDirection = playerPosition - Position;
                float playerAngle = VectorToAngle(playerDirection);
                // The angle difference is wrapped, then split at π to pick a turn direction. A
                // wrapped value of 2π − 0.2 takes the first branch and turns by the smaller of 0.2
                // and RotationRate; a value of 0.2 takes the second and turns by −min(0.2,
                // RotationRate).
                float randomAdjust = Rotation - playerAngle;
                randomAdjust = KeepAngleUnderTwoPI(randomAdjust);
                if (randomAdjust > Math.PI)
                {
                    if (Math.Abs(randomAdjust - (2 * Math.PI)) < RotationRate)
                    {
                        rotationAdjust += (float)Math.Abs(randomAdjust - (2 * Math.PI)); //destroyeraddition
                    }
                    else
                    {
                        rotationAdjust += RotationRate;//deststroyeraddition
                    }
                }
                else if (randomAdjust <= Math.PI)
                {
                    if (randomAdjust < RotationRate)
                    {
                        rotationAdjust -= randomAdjust; //destroyeraddition
                    }
                    else
                    {
                        rotationAdjust -= RotationRate;   //destroyeraddition
                    }
                }



                // During the delay the cannon keeps turning toward the player. The beam starts in
                // whatever direction the destroyer faces when the delay runs out.
                if (isCannonAboutToFire == true)
                {
                    FireDelayTimer -= gameTime.ElapsedGameTime.Milliseconds;
                    if (FireDelayTimer <= 0)
                    {
                        LaserBeamAnimation.Active = true;
                        isCannonFiring = true;
                        isCannonAboutToFire = false;
                        CannonFiringTimer = CannonFiringDuration;
                        isCannonFiring = true;
                        CannonDistanceCalc = CannonDistanceLimit;
                        AudioManager.PlaySound("laserCannonShot", false);
                    }
                }
                else if (isCannonAboutToFire == false && CooldownTimer <= 0
                    && ((Math.Abs(randomAdjust - (2 * Math.PI)) <= RotationRate) || (Math.Abs(randomAdjust - (2 * Math.PI)) >= Math.Abs(RotationRate - (2 * Math.PI)))))
                {
                    // Reached when the cooldown is spent and the aim error is within RotationRate
                    // on either side. The first test covers wrapped values just under 2π; the
                    // second reduces to a wrapped value of at most RotationRate. The glow is
                    // hidden for the silent delay.
                    isCannonAboutToFire = true;
                    FireDelayTimer = FireDelay;
                    LaserChargeAnimation.Active = false;
                }
            }
            else if (isCannonFiring == true)
            {
                // While firing, no steering runs, so this hardpoint does not turn the destroyer
                // during the beam.
                CannonFiringTimer -= gameTime.ElapsedGameTime.Milliseconds;

                UpdateLaserBeam(gameTime, destroyer);

                LaserChargeAnimation.Scale = 0f;
                LaserChargeAnimation.Active = false;
                LaserChargeAnimation.Update(gameTime);

                if (CannonFiringTimer <= 0)
                {
                    isCannonFiring = false;
                    CooldownTimer = FireInterval;
                    isSoundPlayedYet = false;
                    LaserBeamAnimation.Active = false;
                    LaserBeamAnimation.Update(gameTime);
                }

            }
            // The hardpoint's own Rotation catches up on the next frame, when
            // UpdateHardpointPosition re-derives it from the destroyer.
            destroyer.Rotation += rotationAdjust;
        }

        /// <summary>
        /// Cannon Beam this one is unique, the whole beam is calculated in one go.. this is especially important
        /// because the middle of the beam is the hitbox, not the sprite
        /// Also, the cannon beam should wrap if I can manage it
        /// </summary>
        private void UpdateLaserBeam(GameTime gameTime, Destroyer destroyer)
        {
            // The beam is laid out along the destroyer's position and facing, not the hardpoint's.
            // The hit segment runs from 55 to 762 px ahead, and the sprite is centred 408.5 px
            // ahead.
            Vector2 offset = AngleToVector(destroyer.Rotation) * 55.0f;  //hardcoded from destroyer xml
            Vector2 beamTipPosition = destroyer.Position + AngleToVector(destroyer.Rotation) * 408.5f; //132.0f + 153.0f / 2 + tipoffset(from xml) = 408.5f, this is the offset for the visual part, 
            CannonEndPosition = destroyer.Position + AngleToVector(destroyer.Rotation) * 762; //this is the offset for the hitbox area
            CannonStartPosition = destroyer.Position + offset;

            LaserBeamAnimation.Position = beamTipPosition;
            LaserBeamAnimation.Angle = destroyer.Rotation;
            LaserBeamAnimation.Update(gameTime);
            // Only the angle is used inside the check, for the push direction; the hit geometry
            // comes from the start and end fields.
            CheckLaserBeamHit(LaserBeamAnimation.Position, LaserBeamAnimation.Angle);

            // The edge flags are recomputed after the hit check above, so each check uses the
            // flags left by the previous firing frame.
            CannonPeircedTop = false;
            CannonPeircedBottom = false;
            CannonPeircedLeft = false;
            CannonPeircedRight = false;
            // Top and bottom exclude each other, as do left and right. An end past a corner sets
            // one flag from each pair, which enables a diagonal copy.
            if (CannonEndPosition.Y < 50)
            {
                CannonPeircedTop = true;
            }
            else if (CannonEndPosition.Y > GlobalVariables.ResolutionY - 50)
            {
                CannonPeircedBottom = true;
            }
            if (CannonEndPosition.X < 50)
            {
                CannonPeircedLeft = true;
            }
            else if (CannonEndPosition.X > GlobalVariables.ResolutionX - 50)
            {
                CannonPeircedRight = true;
            }

        }

        private void CheckLaserBeamHit(Vector2 position, float rotation)
        {
            // Every active, non-warping player is tested against the beam and against each shifted
            // copy that the edge flags enable. A hit repeats on every frame the player stays in
            // the beam.
            foreach (Player player in PlayerManager.PlayerList)
            {
                if (player != null && player.Active && player.IsPlayerWarping == false)
                {
                    // The push points back along the beam, toward the destroyer, scaled by 0.6.
                    Vector2 impulsePower = AngleToVector(rotation) * -1 * 0.6f;
                    Vector2 peircedTopOffset = new Vector2(0, (float)GlobalVariables.ResolutionY);
                    Vector2 peircedRightOffset = new Vector2(GlobalVariables.ResolutionX, 0);
                    bool hitPlayer = false;
                    if (distanceFromBeamMiddle(CannonStartPosition, CannonEndPosition, player.Position) < 50)
                    {
                        hitPlayer = true;
                    }
                    // For example, with the end above the top edge, the copy is shifted down one
                    // screen height, so players near the bottom are hit by the part of the beam
                    // past the top.
                    if (CannonPeircedTop == true && distanceFromBeamMiddle(CannonStartPosition + peircedTopOffset,
                        CannonEndPosition + peircedTopOffset, player.Position) < 50)
                    {
                        hitPlayer = true;
                    }
                    if (CannonPeircedBottom && distanceFromBeamMiddle(CannonStartPosition - peircedTopOffset,
                        CannonEndPosition - peircedTopOffset, player.Position) < 50)
                    {
                        hitPlayer = true;
                    }
                    if (CannonPeircedLeft && distanceFromBeamMiddle(CannonStartPosition + peircedRightOffset,
                        CannonEndPosition + peircedRightOffset, player.Position) < 50)
                    {
                        hitPlayer = true;
                    }
                    if (CannonPeircedRight && distanceFromBeamMiddle(CannonStartPosition - peircedRightOffset,
                        CannonEndPosition - peircedRightOffset, player.Position) < 50)
                    {
                        hitPlayer = true;
                    }
                    // With two flags set, the copy is shifted diagonally to cover a beam leaving
                    // through a corner.
                    if (CannonPeircedTop && CannonPeircedLeft && distanceFromBeamMiddle(CannonStartPosition + peircedRightOffset + peircedTopOffset,
                        CannonEndPosition + peircedRightOffset + peircedTopOffset, player.Position) < 50)
                    {
                        hitPlayer = true;
                    }
                    if (CannonPeircedTop && CannonPeircedRight && distanceFromBeamMiddle(CannonStartPosition - peircedRightOffset + peircedTopOffset,
                        CannonEndPosition - peircedRightOffset + peircedTopOffset, player.Position) < 50)
                    {
                        hitPlayer = true;
                    }
                    if ((CannonPeircedBottom && CannonPeircedLeft) && distanceFromBeamMiddle(CannonStartPosition + peircedRightOffset - peircedTopOffset,
                        CannonEndPosition + peircedRightOffset - peircedTopOffset, player.Position) < 50)
                    {
                        hitPlayer = true;
                    }
                    if (CannonPeircedBottom && CannonPeircedRight && distanceFromBeamMiddle(CannonStartPosition - peircedRightOffset - peircedTopOffset,
                        CannonEndPosition - peircedRightOffset - peircedTopOffset, player.Position) < 50)
                    {
                        hitPlayer = true;
                    }
                    if (hitPlayer == true)
                    {
                        // Damage is applied at most once per player per frame, however many copies
                        // overlap the player.
                        player.PlayerHit(3, 2, -1, impulsePower);
                    }
                }
            }
        }

        /// <summary>
        /// Distance from a point to a segment. For start (0,0), end (100,0) and point (50,30), t is
        /// 0.5 and the distance is 30, which is a hit under the 50 px threshold. For point (−40,0),
        /// t is −0.4, so the distance to the start, 40, is used.
        /// </summary>
        private float distanceFromBeamMiddle(Vector2 lineStart, Vector2 lineEnd, Vector2 targetPoint)
        {
            // Return minimum distance between line segment vw and point p
            float mySquare = Vector2.DistanceSquared(lineStart, lineEnd);  // i.e. |lineStart-lineEnd|^2 -  avoid a sqrt 
            if (mySquare == 0)  // lineStart == lineEnd case
                return Vector2.Distance(targetPoint, lineStart);
            // Consider the line extending the segment, parameterized as lineStart + t (lineEnd - lineStart).
            // We find projection of point targetPoint onto the line. 
            // It falls where t = [(targetPoint-lineStart) . (lineEnd-lineStart)] / |lineStart-lineEnd|^2
            float t = ((targetPoint.X - lineStart.X) * (lineEnd.X - lineStart.X) + (targetPoint.Y - lineStart.Y) * (lineEnd.Y - lineStart.Y)) / mySquare;
            if (t < 0)
                return Vector2.Distance(targetPoint, lineStart);
            if (t > 1)
                return Vector2.Distance(targetPoint, lineEnd);
            Vector2 projection = lineStart + t * (lineEnd - lineStart);  // Projection falls on the segment
            return Vector2.Distance(targetPoint, projection);
        }



        /// <summary>
        /// Gun: the cooldown runs whether or not the gun steers, and a shot goes out whenever it
        /// expires, with no range or aim check.
        /// </summary>
        private void UpdateLaserHardpoint(GameTime gameTime, Destroyer destroyer)
        {
            RotationRate = destroyer.RotationRate;
            float rotationAdjust = 0.0f;
            float distance = 0.0f;
            int closestplayer = -1;

            CooldownTimer -= gameTime.ElapsedGameTime.Milliseconds;
            // Turning uses the same half-turn split as the cannon. If no player is within 1000 px,
            // rotationAdjust stays 0.
            if (isSteering == true)
            {
                Vector2 playerPosition = FindClosestPlayer(out distance, 1000, out closestplayer);  //distance/vector to closest player
                if (playerPosition.X != -100) //-100 is the invalid number
                {
                    Vector2 playerDirection = playerPosition - Position;
                    float playerAngle = VectorToAngle(playerDirection);
                    float randomAdjust = Rotation - playerAngle;
                    randomAdjust = KeepAngleUnderTwoPI(randomAdjust);
                    if (randomAdjust > Math.PI)
                    {
                        if (Math.Abs(randomAdjust - (2 * Math.PI)) < RotationRate)
                        {
                            rotationAdjust += (float)Math.Abs(randomAdjust - (2 * Math.PI));
                        }
                        else
                        {
                            rotationAdjust += destroyer.RotationRate;
                        }
                    }
                    else if (randomAdjust <= Math.PI)
                    {
                        if (randomAdjust < RotationRate)
                        {
                            rotationAdjust -= randomAdjust;
                        }
                        else
                        {
                            rotationAdjust -= destroyer.RotationRate;
                        }
                    }

                }

                destroyer.Rotation += rotationAdjust;
            }
            // The shot leaves 50 px ahead along the gun's facing with the gun's velocity.
            if (CooldownTimer <= 0)
            {
                Vector2 projectilePosition = Position + (AngleToVector(Rotation) * 50);
                WeaponsManager.AddProjectile(-1, projectilePosition, Velocity, Rotation, 103, -1);
                CooldownTimer = FireInterval;
            }
        }


        /// <summary>
        /// The base sprite is drawn first, so the charge glow and the beam appear on top of it.
        /// </summary>
        public override void Draw(SpriteBatch spritebatch)
        {

            base.Draw(spritebatch);
            if (HardpointType == 1)
            {
                LaserChargeAnimation.Draw(spritebatch);
                if (isCannonFiring == true)
                {
                    LaserBeamAnimation.Draw(spritebatch);
                }
            }
            // Detached missile hardpoints stop showing their reticle.
            if (this.HardpointType == 2 || this.HardpointType == 3 || this.HardpointType == 4) //is the Missile Hardpoint
            {
                if (this.isAttached)
                    ReticleSprite.Draw(spritebatch);
            }

        }

        //used by outside class to pass damage to this class
        public void HardpointHit(float damage, int weaponClass, int playerWhoHit, Enemy destroyer)
        {
            // Zero damage returns before anything else, so it causes no flash and no score.
            if (damage == 0) { return; }
            // Weapon class 3 bypasses the global damage modifier, while the Bounty Brawl modifier
            // applies to every class.
            if (weaponClass != 3)
            {
                damage *= Options.DamageDealtModifier; //1.0 * DamageDealtModifier
            }
            if (Options.CurrentGameMode == Options.GameModes.BountyBrawl)
            {
                damage *= Options.BountyBrawlDestroyerDamageModifier;
            }

            // Credited damage is capped at the remaining health. For example, 30 health hit for 50
            // credits 30, truncated to an int. A negative playerWhoHit skips all crediting.
            if (playerWhoHit > -1)
            {
                if (Health < damage)
                {
                    ScoreBoardManager.StoryScoresArray[playerWhoHit].DamageCounts[0] += (int)Health;
                }
                else
                {
                    ScoreBoardManager.StoryScoresArray[playerWhoHit].DamageCounts[0] += (int)damage;
                }
            }
            Health -= damage;
            // One hit drives the flash counter to its maximum of 10.
            ImpactCounter += 10;
            // Attached: a killing blow pays score, counts the kill and breaks the hardpoint off.
            // The debris gets 20 fresh health, so a second depletion is needed before
            // HardpointDead runs.
            if (isAttached)
            {
                if (Health < 60)
                {
                    ParticleEffectManager.AddHardpointHitEffect(Position, Velocity);
                }
                if (Health <= 0)
                {
                    // Bounty Brawl always pays; Horde pays only if the hitter is not in GameOver.
                    // Both require a positive point value.
                    if (playerWhoHit > -1)
                    {
                        if (Options.CurrentGameMode == Options.GameModes.BountyBrawl && HordePointValue > 0)
                        {
                            PlayerManager.PlayerList[playerWhoHit].PointScore += HordePointValue;
                            ScoreBoardManager.AddEnemyScoreDisplay(Position, HordePointValue.ToString(), HordePointValue, EnemyType, PlayerManager.PlayerList[playerWhoHit].PlayerColor);
                        }
                        else if (Options.CurrentGameMode == Options.GameModes.Horde && HordePointValue > 0 && PlayerManager.PlayerList[playerWhoHit].GameOver == false)
                        {
                            PlayerManager.PlayerList[playerWhoHit].PointScore += HordePointValue;
                            ScoreBoardManager.AddEnemyScoreDisplay(Position, HordePointValue.ToString(), HordePointValue, EnemyType, Color.White);
                        }
                    }
                    if (playerWhoHit > -1)
                    {
                        ScoreBoardManager.StoryScoresArray[playerWhoHit].KillCounts[1]++;
                        // HardpointType indexes the per-type kill tally.
                        ScoreBoardManager.StoryScoresArray[playerWhoHit].HardpointKillCounts[HardpointType]++;
                    }
                    BreakOffHardpoint(destroyer);
                }
            }
            else
            {

                if (Health <= 0)
                {
                    HardpointDead();
                }
            }
        }
        /// <summary>
        /// Plays the destruction effects and sound, then clears Active. Nothing else is reset.
        /// </summary>
        private void HardpointDead()
        {

            ParticleEffectManager.AddEnemyExplosionEffect(Position, Velocity, EnemyType);
            EffectsManager.AddEnemyExplosion(Position, Rotation);
            AudioManager.PlaySound("hardpointDestroyed", false);
            Active = false;
        }








        /// <summary>
        /// Both callers check isAttached first, so this runs at most once per hardpoint. It turns
        /// the module into debris and applies its share of damage to the parent.
        /// </summary>
        private void BreakOffHardpoint(Enemy destroyer)
        {

            //initialize when broken off
            isAttached = false;
            isSteering = false;
            Health = 20;
            // The parent loses 800 split across its starting hardpoint count and scaled by the
            // player health bonus. With 8 hardpoints and one player, that is 100. This also
            // happens when the destroyer is already inactive and Update breaks everything off.
            destroyer.Health -= 800 / destroyer.initialNumOfHardpoints * (1.0f + Options.EnemyHealthBonusPercent * (Options.NumberOfPlayers - 1));
            SpriteType = 1;

            LaserChargeAnimation.Active = false;
            LaserBeamAnimation.Active = false;
            isCannonFiring = false;
            // Losing a shield hardpoint empties the parent's shields and hides its shield
            // animation.
            if (HardpointType == 8 || HardpointType == 9)
            {
                destroyer.Shields = 0;
                destroyer.ShieldAnimation.Active = false;
            }
            // The debris inherits the parent's velocity and is thrown outward along its facing at
            // 5 to 10 units.
            Velocity = destroyer.Velocity + (AngleToVector(Rotation) * (EnemyManager.random.Next(5, 11)));
            // Next(0, 11) − 5 gives −5 to +5 degrees of spin per frame, including 0.
            int degrees = EnemyManager.random.Next(0, 11) - 5; //5 to the left, 5 to the right, or 0
            RotationRate = DegToRad(degrees);
            AudioManager.PlaySound("hardpointBrokeOff", false);
            ParticleEffectManager.AddEnemyExplosionEffect(Position, Velocity, EnemyType);
        }



        /// <summary>
        /// Wall mode 0 uses the wrapping search. Any other mode compares raw positions.
        /// </summary>
        protected Vector2 FindClosestPlayerReticle(out float closestObject, int range, out int playerIndex)
        {
            Vector2 position;
            if ((int)Options.CurrentWallMode == 0)
            {
                position = FindClosestPlayerWrapReticle(out closestObject, range, out playerIndex);
            }
            else
            {
                position = FindClosestPlayerNonWrapReticle(out closestObject, range, out playerIndex);
            }
            return position;
        }

        /// <summary>
        /// Returns the living player nearest the reticle among those within range of the hardpoint.
        /// With none, it returns (−100, −100), index −1 and distance 9999.
        /// </summary>
        protected Vector2 FindClosestPlayerNonWrapReticle(out float closestObject, int range, out int playerIndex)
        {
            closestObject = 9999;  //maybe put them outside the screen 9999,9999?
            playerIndex = -1;
            float currentObject = 0;
            Vector2 bestPosition = new Vector2(-100, -100);

            foreach (Player player in PlayerManager.PlayerList)
            {
                if (player != null && player.Dead == false)
                {
                    currentObject = Vector2.Distance(player.Position, ReticleSprite.Position);
                    float range1 = Vector2.Distance(player.Position, Position);
                    // Strict comparisons: a player exactly at the range limit is excluded, and on
                    // a tie the earlier player in the list wins.
                    if (currentObject < closestObject && range1 < range)
                    {
                        closestObject = currentObject;
                        bestPosition = player.Position;
                        playerIndex = player.PlayerIndex;
                    }
                }
            }
            return bestPosition;
        }


        /// <summary>
        /// Builds two images of each player: one shifted by a screen size to be nearest the
        /// reticle, and one nearest the hardpoint. The reticle image decides the distance and is
        /// returned; the hardpoint image decides the range test.
        /// </summary>
        protected Vector2 FindClosestPlayerWrapReticle(out float closestObject, int range, out int playerIndex)
        {
            closestObject = 9999;  //maybe put them outside the screen 9999,9999?
            playerIndex = -1;
            float currentObject = 0;
            Vector2 bestPosition = new Vector2(-100, -100);
            Vector2 wrapPosition = new Vector2(-100, -100);
            Vector2 wrapPosition2 = new Vector2(-100, -100);

            foreach (Player player in PlayerManager.PlayerList)
            {
                if (player != null && player.Dead == false)
                {
                    wrapPosition = player.Position;
                    wrapPosition2 = player.Position;
                    // For example, with ResolutionX 1920, reticle X 1800 and player X 100, the
                    // 1700 px gap exceeds 960, so the image moves to X 2020 and the reticle heads
                    // right across the edge instead of 1700 px left.
                    if (Math.Abs(ReticleSprite.Position.X - player.Position.X) > GlobalVariables.ResolutionX / 2)
                    {
                        if (ReticleSprite.Position.X > player.Position.X)
                        {
                            wrapPosition.X += GlobalVariables.ResolutionX;
                        }
                        else
                        {
                            wrapPosition.X -= GlobalVariables.ResolutionX;
                        }
                    }
                    if (Math.Abs(ReticleSprite.Position.Y - player.Position.Y) > GlobalVariables.ResolutionY / 2)
                    {
                        if (ReticleSprite.Position.Y > player.Position.Y)
                        {
                            wrapPosition.Y += GlobalVariables.ResolutionY;
                        }
                        else
                        {
                            wrapPosition.Y -= GlobalVariables.ResolutionY;
                        }
                    }

                    if (Math.Abs(Position.X - player.Position.X) > GlobalVariables.ResolutionX / 2)
                    {
                        if (Position.X > player.Position.X)
                        {
                            wrapPosition2.X += GlobalVariables.ResolutionX;
                        }
                        else
                        {
                            wrapPosition2.X -= GlobalVariables.ResolutionX;
                        }
                    }
                    if (Math.Abs(Position.Y - player.Position.Y) > GlobalVariables.ResolutionY / 2)
                    {
                        if (Position.Y > player.Position.Y)
                        {
                            wrapPosition2.Y += GlobalVariables.ResolutionY;
                        }
                        else
                        {
                            wrapPosition2.Y -= GlobalVariables.ResolutionY;
                        }
                    }

                    // The returned position may lie off screen; the reticle chases that image, so
                    // it crosses the edge the short way.
                    currentObject = Vector2.Distance(wrapPosition, ReticleSprite.Position);
                    //compenstate for the edges**
                    float range1 = Vector2.Distance(wrapPosition2, Position);
                    if (currentObject < closestObject && range1 < range)
                    {
                        closestObject = currentObject;
                        bestPosition = wrapPosition;
                        playerIndex = player.PlayerIndex;
                    }
                }
            }
            return bestPosition;
        }



    }
}
