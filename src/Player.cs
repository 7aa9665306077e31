/*
 * Models one player's ship: its health, shields, lives and score tallies, the overlay animations
 * drawn with the hull, and how gamepad or keyboard-and-mouse input becomes rotation, thrust,
 * shields and warps. HandleControllerInput applies one frame of input and also drives
 * UpdateShield. Update ages timers and repositions every overlay, and Draw renders either the live
 * ship or the respawn marker with its countdown text. PlayerHit turns incoming damage into shield
 * and hull loss and score changes, then calls PlayerKilled once health reaches zero. The flags
 * IsWarping, Shrink and Grow form a state machine that UpdateWarping advances, scaling the ship,
 * its overlays and the WeaponsManager turret and repulsor animations down and back up together.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace World_Destroyers
{
    /// <summary>
    /// Builds on Sprite, whose Animations, Position, Velocity, Rotation and Active members carry
    /// the hull; the fields below add overlays and gameplay state. Every fixed-size array here is
    /// reached through literal indices in many methods, so changing a length means visiting each of
    /// those places.
    /// </summary>
    class Player : Sprite
    {
        /// <summary>
        /// Recoloured every frame by UpdateHealthBar from Health and kept on the ship's position
        /// and heading.
        /// </summary>
        public Animation HealthBarAnimation1;
        /// <summary>
        /// Both entries are positioned, faded and updated together in UpdateShield, and Draw shows
        /// them only while IsShieldOn is set.
        /// </summary>
        public Animation[] ShieldAnimation = new Animation[2];
        /// <summary>
        /// Index 0 sits 45 units behind the ship and lights for forward thrust; indices 1 and 2 sit
        /// 33 units out at plus and minus 45 degrees, face backward, and light for reverse thrust.
        /// </summary>
        public Animation[] ExhaustAnimation = new Animation[3];
        /// <summary>
        /// Both entries are switched on only while the warp cooldown has run out and WeaponsManager
        /// allows warping, so they act as a ready signal.
        /// </summary>
        public Animation[] WarpIndicatorAnimation = new Animation[2];
        /// <summary>
        /// Drawn under the hull in PlayerColor, and shifted toward red and shaken by
        /// UpdateImpactEffect after hull hits.
        /// </summary>
        public Animation UnderlayAnimation;
          
        /// <summary>
        /// Used only by Draw for the respawn countdown, lives count or "+" beside the spawn marker.
        /// </summary>
        public SpriteFont font;
        /// <summary>
        /// Two markers moved as a pair during respawn and warp aiming; entry 1 also carries the
        /// rotation, and its position and rotation become the ship's destination when a warp ends.
        /// </summary>
        public Sprite[] SpawnAimSprite = new Sprite[2];
        /// <summary>
        /// Overwritten from SpawnAimSprite[0] at the end of every Update, so Draw's respawn text
        /// follows that marker.
        /// </summary>
        private Vector2 SpawnTextPosition;

        /// <summary>
        /// Last aim angle taken from mouse movement while respawning, reused on frames when the
        /// mouse did not move on both axes.
        /// </summary>
        private float SpawnRotation;
        private Vector2 SpawnRotVector;
        private Vector2 NewSpawnRotVector;
        private int SpawnRotVectorCounter;

        
        /// <summary>
        /// Milliseconds counted down in Update; gamepad thrust hands it to
        /// AudioManager.PlayPlayerSound and stores whatever that call returns.
        /// </summary>
        private int ThrustSoundTimer;

        // Score variables
        public string PlayerName;
        /// <summary>
        /// Tints the underlay, the resting colour UpdateImpactEffect restores, the respawn text and
        /// the death explosion.
        /// </summary>
        public Color PlayerColor;
        /// <summary>
        /// Indexes the per-player arrays in WeaponsManager, PlayerManager and ScoreBoardManager, is
        /// compared with Options.IsKeyboardMouseEnabled to choose keyboard control, and is cast to
        /// the XNA PlayerIndex to read this player's gamepad.
        /// </summary>
        public int PlayerIndex;
        /// <summary>
        /// Starts at 100 on each spawn. UpdateShipTexture switches hull frames at 75, 50 and 25,
        /// and UpdateHealthBar treats any value above 100 as full lime.
        /// </summary>
        public float Health;
        /// <summary>
        /// Kept within 0 to 100 by UpdateShield; PlayerHit may push it below zero briefly before
        /// the overflow is turned into hull damage.
        /// </summary>
        public float Shields;
        public bool IsShieldOn;
        /// <summary>
        /// Spent by PlayerRespawn in Story, Horde, Retro and Deathmatch, and checked before
        /// respawns; a dead player with no lives left is flagged GameOver by Update.
        /// </summary>
        public int Lives;
        /// <summary>
        /// Starts true, so a new player begins dead and waiting to spawn rather than on the field.
        /// </summary>
        public bool Dead;
        public bool GameOver;
        /// <summary>
        /// Milliseconds left before a forced respawn; reset on each spawn and death and counted
        /// down in Update while dead.
        /// </summary>
        public float RespawnTimer;
        public bool isRespawning;
        public bool approachingCheckpointCorrectly;
        /// <summary>
        /// Frames of hull-hit shake still to play. PlayerHit adds 10 per hit and UpdateImpactEffect
        /// clamps it to 0 to 10, so quick repeated hits do not stack past ten frames.
        /// </summary>
        private int HullImpactCounter;
        /// <summary>
        /// Same as the hull counter but for the shield shake.
        /// </summary>
        private int ShieldImpactCounter;
        /// <summary>
        /// Set when shields run dry and cleared again only once they recharge to 20, which keeps
        /// the shield from being raised in between.
        /// </summary>
        private bool isShieldCoolingDown;
        /// <summary>
        /// Makes the looping low-health sound start once per low-health spell; cleared when health
        /// rises back above 25 and on respawn.
        /// </summary>
        private bool isLowHpSoundPlayed;
        /// <summary>
        /// Same guard for the low-shields sound, cleared when shields rise above 20.
        /// </summary>
        private bool isLowShieldsSoundPlayed;
        /// <summary>
        /// Damage passed to WeaponsManager.AddExplosion when this ship explodes in PlayerKilled.
        /// </summary>
        public int ExplodeDamage;
        public int BumpDamage;
        public int PointScore;
        public int KillScore;
        /// <summary>
        /// KillNumerator and KillDenominator build up fractional kills from shared non-player
        /// deaths in Deathmatch.
        /// </summary>
        public int KillNumerator;
        /// <summary>
        /// Set to NumberOfPlayers minus one each time a shared kill is credited in PlayerHit.
        /// </summary>
        public int KillDenominator;
        /// <summary>
        /// Incremented once per PlayerKilled call.
        /// </summary>
        public int Deaths;
        public int TimeScore;
        public int MineScore;

        // Constants for the player hp
        private const float hpForFlashingColor = 25f;
        /// <summary>
        /// Bar colour bands: above 62.5 health it blends yellow to lime, between 25 and 62.5 it
        /// blends red to yellow, and at 25 or less it flashes between red and black.
        /// </summary>
        private Color hpInitialColor = Color.Lime;
        private Color hpMiddleColor = Color.Yellow;
        private Color hpFinalColor = Color.Red;
        private Color hpFlashColor = Color.Black;
        private float hpForMiddleColor = 62.5f;
        /// <summary>
        /// Lerp weight between red and black while flashing; 0 is red and 1 is black.
        /// </summary>
        private float flashCounter;
        /// <summary>
        /// Frames counted between hard red/black toggles once health is 6 or less.
        /// </summary>
        private float flashSubCounter;
        
        // Hyperdrive Variables
        private float WarpCooldownTimer = 0;
        /// <summary>
        /// Ten seconds in milliseconds, loaded into WarpCooldownTimer each time a warp starts.
        /// </summary>
        private const int WarpCooldownInterval = 10000;
        /// <summary>
        /// Warp state machine: IsWarping with Shrink means the ship is shrinking out, with Grow it
        /// is growing in. Input is ignored while IsWarping is set, and PlayerKilled clears all
        /// three flags.
        /// </summary>
        private bool IsWarping = false;
        private bool Shrink = false;
        private bool Grow = false;
        /// <summary>
        /// Radians per frame at full turn input, 9 degrees, set once in the constructor.
        /// </summary>
        private float RotationRate;

        /// <summary>
        /// Read-only view of IsWarping for other classes.
        /// </summary>
        public bool IsPlayerWarping
        {
            get
            {
                return IsWarping;
            }
        }

        /// <summary>
        /// Collision radius in pixels. With the shield up and charged it is half the shield frame
        /// width times the shield scale; otherwise half the hull frame width less CollisionPadding,
        /// times the hull scale. For a 64-pixel hull at scale 1 that is (32 - 5) * 1 = 27. Both
        /// branches use the current Scale, so the radius shrinks to 0 during a warp.
        /// </summary>
        public int CollRadius
        {
            get
            {
                if (this.IsShieldOn && this.Shields > 0)
                {
                    // Rounding goes away from zero, so a radius of 24.5 becomes 25 rather than 24.
                    return (int)(Math.Round((ShieldAnimation[0].FrameWidth / 2) * ShieldAnimation[0].Scale, MidpointRounding.AwayFromZero));
                }
                else
                {
                    return (int)(Math.Round(((Animations.FrameWidth / 2) - CollisionPadding) * Animations.Scale, MidpointRounding.AwayFromZero));
                }
            }
        }

        // Constructor
        public Player(Animation animation, Texture2D texture, Vector2 position, Vector2 velocity, float angle)
            : base(animation, texture, position, velocity, angle)
        {
            // A new player starts dead, respawning, with no lives and RespawnTimer at the forced
            // spawn delay; lives are expected to be given elsewhere before a life-based respawn is
            // possible.
            SpriteType = (int)GlobalVariables.SpriteTypes.PLAYER;
            this.Health = 100;
            this.Shields = 100;
            this.IsShieldOn = false;
            this.Lives = 0;
            this.GameOver = false;
            this.PointScore = 0;
            this.KillScore = 0;
            this.Deaths = 0;
            this.TimeScore = 0;
            this.Dead = true;
            this.isRespawning = true;
            this.RespawnTimer = Options.ForceSpawnDelay;
            this.ExplodeDamage = 25;
            this.BumpDamage = 10;
            this.approachingCheckpointCorrectly = false;
            this.MaxSpeed = 15;
            this.IsWarping = false;
            this.Shrink = false;
            this.Grow = false;
            // Subtracted from the hull half-width in CollRadius, so the hull hitbox is a little
            // smaller than its frame.
            this.CollisionPadding = 5;

            this.Rotation = angle;
            // The rotation speed is fixed here at 9 degrees per frame; Rotation itself is in
            // radians.
            this.RotationRate = DegToRad(9f);
        }

        /// <summary>
        /// Resets only health, shields and the respawn timer; Dead, Lives, scores and animation
        /// state are left untouched.
        /// </summary>
        public void Initialize()
        {
            this.Health = 100;
            this.Shields = 100;
            this.RespawnTimer = Options.ForceSpawnDelay;
        }

        /// <summary>
        /// Brings the ship back to life at spawnPosition facing spawnRotation (radians, default 0):
        /// full health and shields, cleared impact and cooldown state, every overlay active and the
        /// spawn markers hidden. How it appears then depends on the game mode, as below.
        /// </summary>
        public void PlayerRespawn(Vector2 spawnPosition, float spawnRotation = 0)
        {
            this.isRespawning = false;
            this.Active = true;
            this.Dead = false;
            this.Health = 100;
            this.Shields = 100;
            this.IsShieldOn = false;
            this.isShieldCoolingDown = false;
            this.HullImpactCounter = 0;
            this.ShieldImpactCounter = 0;
            // Restarting the timer here gives the next death a full countdown, whatever was left
            // of the last one.
            this.RespawnTimer = Options.ForceSpawnDelay;

            this.Animations.Active = true;
            this.ShieldAnimation[0].Active = true; //Shields
            this.ShieldAnimation[1].Active = true; //Shield flash
            this.HealthBarAnimation1.Active = true;
            this.UnderlayAnimation.Active = true;
            this.WarpIndicatorAnimation[0].Active = true;
            this.WarpIndicatorAnimation[1].Active = true;

            this.SpawnAimSprite[0].Active = false;
            this.SpawnAimSprite[1].Active = false;

            // Cleared so the low-health and low-shield warning sounds can trigger afresh in this
            // life.
            this.isLowHpSoundPlayed = false;
            this.isLowShieldsSoundPlayed = false;

            WeaponsManager.TurnOnAutoTurretAnimation(PlayerIndex);

            this.IsWarping = false;
            this.Shrink = false;
            this.Grow = false;
            // Position and rotation are set before the mode branch because
            // SetupRespawnWarpingVariables derives the entry velocity from this Rotation.
            this.Position = spawnPosition;
            this.Rotation = spawnRotation;
            this.WarpCooldownTimer = 0;

            // Weapon state is reset only after the warp flags and position are in place.
            WeaponsManager.SetPlayerRespawnValues(PlayerIndex);

            // Life-based modes spend a life and enter by growing from scale 0. PointMania also
            // grows in but costs no life. Any other mode appears at full size at once.
            if (Options.CurrentGameMode == Options.GameModes.Story || Options.CurrentGameMode == Options.GameModes.Horde
            || Options.CurrentGameMode == Options.GameModes.Retro)
            {
                this.Lives--;
                SetupRespawnWarpingVariables();
            }
            else if (Options.CurrentGameMode == Options.GameModes.Deathmatch)
            {
                this.Lives--;
                SetupRespawnWarpingVariables();
            }
            else if (Options.CurrentGameMode == Options.GameModes.PointMania)
            {
                SetupRespawnWarpingVariables();
            }
            else
            {
                // Scales are forced back to 1 because PlayerKilled ends a warp without restoring
                // scale, so a ship that died mid-shrink would otherwise respawn partly shrunk.
                this.Animations.Scale = 1;
                this.ShieldAnimation[0].Scale = 1;
                this.ShieldAnimation[1].Scale = 1;
                this.HealthBarAnimation1.Scale = 1;
                this.WarpIndicatorAnimation[0].Scale = 1;
                this.WarpIndicatorAnimation[1].Scale = 1;
                this.UnderlayAnimation.Scale = 1;
                WeaponsManager.AutoTurretAnimation[PlayerIndex].Scale = 1;
                WeaponsManager.RepulsorLightAnimation[PlayerIndex][0].Scale = 1;
                WeaponsManager.RepulsorLightAnimation[PlayerIndex][1].Scale = 1;
            }
        }

        /// <summary>
        /// Starts a grow-in: velocity 3 along the current heading, every overlay at scale 0 and
        /// exhaust hidden, then Grow set so UpdateWarping adds 0.05 per frame and the ship reaches
        /// full size after 20 frames.
        /// </summary>
        private void SetupRespawnWarpingVariables()
        {
            Velocity = AngleToVector(this.Rotation) * 3;
            IsWarping = true;
            this.Animations.Scale = 0;
            this.ShieldAnimation[0].Scale = 0;
            this.ShieldAnimation[1].Scale = 0;
            this.HealthBarAnimation1.Scale = 0;
            this.WarpIndicatorAnimation[0].Scale = 0;
            this.WarpIndicatorAnimation[1].Scale = 0;
            this.UnderlayAnimation.Scale = 0;
            this.ExhaustAnimation[0].Active = false;
            this.ExhaustAnimation[1].Active = false;
            this.ExhaustAnimation[2].Active = false;
            WeaponsManager.AutoTurretAnimation[PlayerIndex].Scale = 0;
            WeaponsManager.RepulsorLightAnimation[PlayerIndex][0].Scale = 0;
            WeaponsManager.RepulsorLightAnimation[PlayerIndex][1].Scale = 0;
            Shrink = false;
            // Shrink is cleared explicitly because UpdateWarping checks it before Grow.
            Grow = true;
        }

        /// <summary>
        /// Advances one frame. A live ship takes wall damage, picks its hull frame, runs the base
        /// update, then refreshes every overlay and the warp machine; a dead ship only counts its
        /// respawn timer and checks for game over. The spawn markers are updated in both cases.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            // Handling Audio
            if (ThrustSoundTimer > 0)
            {
                // ElapsedGameTime.Milliseconds is only the millisecond component of the elapsed
                // time, which for a normal frame is the whole frame duration.
                ThrustSoundTimer -= gameTime.ElapsedGameTime.Milliseconds;
            }
            

            if (this.Dead == false)
            {
                GameOver = false;
                // Once any player is alive this shared flag starts respawn countdowns for dead
                // players.
                Options.hasPlayerSpawned = true;
                UpdateWallDamage();

                UpdateShipTexture();

                // Call the parent update method
                base.Update(gameTime);
                // The overlays copy Position and Rotation after base.Update, so they use whatever
                // base.Update left for this frame.
                UpdateUnderlayAnimation(gameTime);
                UpdateHealthBar(gameTime);
                UpdateExhaustAnimations(gameTime);
                UpdateImpactEffect();
                UpdateWarping(gameTime);
                // The current health goes along with the pose so the fire effect can depend on
                // damage.
                ParticleEffectManager.CheckPlayerFireEffect(this.Position, this.Velocity, this.Rotation, this.Health);

                SpawnTextPosition = this.Position;
            }
            else
            {
                if (Options.hasPlayerSpawned)
                {
                    // In PointMania with more than two players the countdown is frozen, so
                    // respawning there waits for the respawn button unless the timer had already
                    // run out.
                    if (!(Options.CurrentGameMode == Options.GameModes.PointMania && Options.NumberOfPlayers > 2))
                    {
                        RespawnTimer -= gameTime.ElapsedGameTime.Milliseconds;
                    }

                    // With no lives left a dead player is flagged game over every frame; the same
                    // check runs before any player has spawned.
                    if (Lives <= 0)
                    {
                        GameOver = true;
                    }
                }
                else
                {
                    if (Lives <= 0)
                    {
                        GameOver = true;
                    }
                }
            }
            // Markers are updated even while alive because UpdateWarping also moves them during a
            // warp; SpawnTextPosition then follows marker 0.
            SpawnAimSprite[0].Update(gameTime);
            SpawnAimSprite[1].Update(gameTime);
            SpawnTextPosition = SpawnAimSprite[0].Position;
        }

        /// <summary>
        /// Applies the wall mode's penalty once per wall contact through PlayerHit, so shields,
        /// DamageTakenModifier and kill crediting all work as for any hit.
        /// </summary>
        private void UpdateWallDamage()
        {
            if (this.hitAWall == true)
            {
                // Damaging walls deal 20 before the damage modifier; Deadly walls deal 10000, far
                // beyond the 100 health plus 100 shields.
                if (Options.CurrentWallMode == Options.WallModes.Damaging)
                {
                    // An attacker of -1 means no one is credited. In Deathmatch the kill is shared
                    // among the others.
                    PlayerHit(20f, -1, -1, Vector2.Zero);
                }
                else if (Options.CurrentWallMode == Options.WallModes.Deadly)
                {
                    PlayerHit(10000f, -1, -1, Vector2.Zero);
                }
                // Clearing the flag here makes one contact cost damage once rather than on every
                // later frame.
                hitAWall = false;
            }
        }

        /// <summary>
        /// Plays the hit feedback that PlayerHit queues through the two counters. Each hull frame
        /// tints the ship from white toward red by counter/10 and jitters the hull and overlays by
        /// the same random offset, then counts down, so a full hit fades over ten frames. At zero
        /// all colours and offsets are reset. The shield gets its own shake without a tint.
        /// </summary>
        private void UpdateImpactEffect()
        {
            // Update the hull impact effect
            if (HullImpactCounter > 10)
            {
                // Clamping to 10 caps the effect at ten frames however many hits arrived together;
                // the floor at 0 keeps the fade weight in range.
                HullImpactCounter = 10;
            }
            if (HullImpactCounter < 0)
            {
                HullImpactCounter = 0;
            }

            if (HullImpactCounter > 0)
            {
                // Counter 10 gives pure red, 5 a halfway blend, 1 almost white.
                Color tempColor = Color.Lerp(Color.White, Color.Red, HullImpactCounter / 10f);
                Color tempUnderlayColor = Color.Lerp(PlayerColor, Color.Red, HullImpactCounter / 10f);

                Animations.Color = tempColor;
                UnderlayAnimation.Color = tempUnderlayColor;
                // Random.Next(0, 5) returns 0 to 4, so subtracting 2 gives a jitter of -2 to +2
                // pixels.
                Animations.offsetRect.X = PlayerManager.random.Next(0, 5) - 2;
                Animations.offsetRect.Y = PlayerManager.random.Next(0, 5) - 2;
                // Every overlay reuses the hull's offset so the whole ship shakes as one piece.
                UnderlayAnimation.offsetRect.X = Animations.offsetRect.X;
                UnderlayAnimation.offsetRect.Y = Animations.offsetRect.Y;
                HealthBarAnimation1.offsetRect.X = Animations.offsetRect.X;
                HealthBarAnimation1.offsetRect.Y = Animations.offsetRect.Y;
                WarpIndicatorAnimation[0].offsetRect.X = Animations.offsetRect.X;
                WarpIndicatorAnimation[0].offsetRect.Y = Animations.offsetRect.Y;
                WarpIndicatorAnimation[1].offsetRect.X = Animations.offsetRect.X;
                WarpIndicatorAnimation[1].offsetRect.Y = Animations.offsetRect.Y;
                WeaponsManager.RepulsorLightAnimation[PlayerIndex][0].offsetRect.X = Animations.offsetRect.X;
                WeaponsManager.RepulsorLightAnimation[PlayerIndex][0].offsetRect.Y = Animations.offsetRect.Y;
                WeaponsManager.RepulsorLightAnimation[PlayerIndex][1].offsetRect.X = Animations.offsetRect.X;
                WeaponsManager.RepulsorLightAnimation[PlayerIndex][1].offsetRect.Y = Animations.offsetRect.Y;

                HullImpactCounter--;
            }
            else
            {
                // Resetting every frame while the counter is 0 ensures no tint or offset is left
                // over from the last hit.
                Animations.Color = Color.White;
                UnderlayAnimation.Color = PlayerColor;
                Animations.offsetRect = new Rectangle(0, 0, 0, 0);
                UnderlayAnimation.offsetRect = new Rectangle(0, 0, 0, 0);
                HealthBarAnimation1.offsetRect = new Rectangle(0, 0, 0, 0);
                WarpIndicatorAnimation[0].offsetRect = new Rectangle(0, 0, 0, 0);
                WarpIndicatorAnimation[1].offsetRect = new Rectangle(0, 0, 0, 0);
                WeaponsManager.RepulsorLightAnimation[PlayerIndex][0].offsetRect = new Rectangle(0, 0, 0, 0);
                WeaponsManager.RepulsorLightAnimation[PlayerIndex][1].offsetRect = new Rectangle(0, 0, 0, 0);
            }

            // Update the shield impact effect
            if (ShieldImpactCounter > 10)
            {
                ShieldImpactCounter = 10;
            }
            if (ShieldImpactCounter < 0)
            {
                ShieldImpactCounter = 0;
            }

            if (ShieldImpactCounter > 0)
            {
                // Shield shake uses the same -2 to +2 jitter, shared by both shield layers, with
                // no colour change.
                ShieldAnimation[0].offsetRect.X = PlayerManager.random.Next(0, 5) - 2;
                ShieldAnimation[0].offsetRect.Y = PlayerManager.random.Next(0, 5) - 2;
                ShieldAnimation[1].offsetRect.X = ShieldAnimation[0].offsetRect.X;
                ShieldAnimation[1].offsetRect.Y = ShieldAnimation[0].offsetRect.Y;

                ShieldImpactCounter--;
            }
            else
            {
                ShieldAnimation[0].offsetRect = new Rectangle(0, 0, 0, 0);
                ShieldAnimation[1].offsetRect = new Rectangle(0, 0, 0, 0);
            }
        }

        /// <summary>
        /// Chooses the hull frame from health: above 75 uses frame 3, 50 to 75 frame 0, 25 to 50
        /// frame 1, and 25 or less frame 2. For example 60 health shows frame 0. The lowest band
        /// shares hpForFlashingColor, so the worst hull image appears as the health bar starts
        /// flashing.
        /// </summary>
        private void UpdateShipTexture()
        {
            // Choose the correct ship texture according to damage state.
            if (this.Health <= hpForFlashingColor)
            {
                this.Animations.SetNextFrame(2);
            }
            else if (this.Health <= 50)
            {
                this.Animations.SetNextFrame(1);
            }
            else if (this.Health <= 75)
            {
                this.Animations.SetNextFrame(0);
            }
            else
            {
                this.Animations.SetNextFrame(3);
            }
        }

        /// <summary>
        /// Keeps the underlay on the ship's position and heading before advancing it.
        /// </summary>
        private void UpdateUnderlayAnimation(GameTime gameTime)
        {
            UnderlayAnimation.Position = this.Position;
            UnderlayAnimation.Angle = this.Rotation;
            UnderlayAnimation.Update(gameTime);
        }

        /// <summary>
        /// Places the three exhausts relative to the ship each frame, then only advances those that
        /// are lit.
        /// </summary>
        private void UpdateExhaustAnimations(GameTime gameTime)
        {
            // The main exhaust points the same way as the ship and sits 45 units back along the
            // heading.
            ExhaustAnimation[0].Position = this.Position - (AngleToVector(this.Rotation) * 45);
            ExhaustAnimation[0].Angle = this.Rotation;
            // The reverse-thrust exhausts sit 33 units out at 45 degrees either side of the nose
            // and are turned 180 degrees to face backward.
            ExhaustAnimation[1].Position = this.Position + (AngleToVector(this.Rotation + DegToRad(45)) * 33);
            ExhaustAnimation[1].Angle = this.Rotation + DegToRad(180);
            ExhaustAnimation[2].Position = this.Position + (AngleToVector(this.Rotation + DegToRad(-45)) * 33);
            ExhaustAnimation[2].Angle = this.Rotation + DegToRad(180);

            for (int i = 0; i < ExhaustAnimation.Length; i++)
            {
                if (ExhaustAnimation[i].Active)
                {
                    ExhaustAnimation[i].Update(gameTime);
                }
                else
                {
                    // Unlit exhausts still follow the ship and are held on frame 0, so each lights
                    // from the start of its animation.
                    ExhaustAnimation[i].UpdatePosition();
                    ExhaustAnimation[i].SetNextFrame(0);
                }
            }
        }

        /// <summary>
        /// Colours the health bar from Health and plays or stops the low-health sound. At 81.25
        /// health the blend weight is (81.25 - 62.5) / 37.5 = 0.5, halfway between yellow and lime;
        /// at 43.75 it is (43.75 - 25) / 37.5 = 0.5, halfway between red and yellow. At 25 or less
        /// the bar flashes faster the lower health falls.
        /// </summary>
        private void UpdateHealthBar(GameTime gameTime)
        {
            if (this.Health > 100)
            {
                HealthBarAnimation1.Color = hpInitialColor;
            }
            else if (this.Health > hpForMiddleColor)
            {
                HealthBarAnimation1.Color = Color.Lerp(hpMiddleColor, hpInitialColor, (this.Health - hpForMiddleColor) / (100 - hpForMiddleColor));
            }
            else if (this.Health > hpForFlashingColor)
            {
                HealthBarAnimation1.Color = Color.Lerp(hpFinalColor, hpMiddleColor, (this.Health - hpForFlashingColor) / (hpForMiddleColor - hpForFlashingColor));
                // Recovering above 25 clears the flash state and the sound guard, so a later drop
                // restarts both cleanly.
                this.flashCounter = 0;
                this.flashSubCounter = 0;
                this.isLowHpSoundPlayed = false;
                AudioManager.StopPlayerSound("playerLowHp", PlayerIndex);
            }
            else
            {
                if (!isLowHpSoundPlayed)
                {
                    AudioManager.PlayPlayerSound("playerLowHp", PlayerIndex, 0);
                    isLowHpSoundPlayed = true;
                }
                // Above 6 health the weight ramps from red toward black and wraps back to 0,
                // adding 1.05/Health per frame: at 21 health that is 0.05, about 20 frames per
                // pulse, and at 10.5 it is 0.1, about 10 frames.
                if (this.Health > 6)
                {
                    if (this.flashCounter >= 1)
                    {
                        this.flashCounter = 0;
                    }
                    this.flashCounter += (1.05f / this.Health);
                }
                else if (this.Health > 2)
                {
                    // Between 2 and 6 health the bar switches hard between red and black every 3
                    // frames.
                    this.flashSubCounter++;
                    if (this.flashSubCounter >= 3)
                    {
                        // A weight left part-way by the ramp above compares unequal to 0 and so
                        // snaps to red first.
                        if (this.flashCounter == 0)
                        {
                            this.flashCounter = 1;
                        }
                        else
                        {
                            this.flashCounter = 0;
                        }
                        this.flashSubCounter = 0;
                    }
                }
                else
                {
                    // At 2 health or less the toggle speeds up to every 2 frames.
                    this.flashSubCounter++;
                    if (this.flashSubCounter >= 2)
                    {
                        if (this.flashCounter == 0)
                        {
                            this.flashCounter = 1;
                        }
                        else
                        {
                            this.flashCounter = 0;
                        }
                        this.flashSubCounter = 0;
                    }
                }
                HealthBarAnimation1.Color = Color.Lerp(hpFinalColor, hpFlashColor, flashCounter);
            }
            // Position and heading are copied after the colour is chosen, before the bar animation
            // is advanced.
            HealthBarAnimation1.Position = this.Position;
            HealthBarAnimation1.Angle = this.Rotation;
            HealthBarAnimation1.Update(gameTime);
        }

        /// <summary>
        /// Counts down the warp cooldown, shows the ready indicator, and runs the warp itself.
        /// Shrinking takes 0.03 scale per frame, about 33 frames from full size; meanwhile the aim
        /// markers sit 500 units from the ship in the chosen direction. When the hull scale reaches
        /// 0.03 or less the ship jumps to marker 1, takes its heading with speed 3, and grows back
        /// at 0.05 per frame.
        /// </summary>
        private void UpdateWarping(GameTime gameTime)
        {
            // Runs only while the ship is alive, so the cooldown pauses while dead; PlayerRespawn
            // zeroes it anyway.
            WarpCooldownTimer -= gameTime.ElapsedGameTime.Milliseconds;
            if (WarpCooldownTimer <= 0 && WeaponsManager.isWarpAllowed)
            {
                WarpIndicatorAnimation[0].Active = true;
                WarpIndicatorAnimation[1].Active = true;
            }
            else
            {
                WarpIndicatorAnimation[0].Active = false;
                WarpIndicatorAnimation[1].Active = false;
            }

            WarpIndicatorAnimation[0].Position = this.Position;
            WarpIndicatorAnimation[0].Angle = this.Rotation;
            WarpIndicatorAnimation[0].Update(gameTime);

            WarpIndicatorAnimation[1].Position = this.Position;
            WarpIndicatorAnimation[1].Angle = this.Rotation;
            WarpIndicatorAnimation[1].Update(gameTime);

            if (IsWarping)
            {
                if (Shrink)
                {
                    float shrinkRate = 0.03f;
                    Animations.Scale -= shrinkRate;
                    this.ShieldAnimation[0].Scale -= shrinkRate;
                    this.ShieldAnimation[1].Scale -= shrinkRate;
                    this.HealthBarAnimation1.Scale -= shrinkRate;
                    this.WarpIndicatorAnimation[0].Scale -= shrinkRate;
                    this.WarpIndicatorAnimation[1].Scale -= shrinkRate;
                    this.UnderlayAnimation.Scale -= shrinkRate;
                    this.ExhaustAnimation[0].Active = false;
                    this.ExhaustAnimation[1].Active = false;
                    this.ExhaustAnimation[2].Active = false;
                    WeaponsManager.AutoTurretAnimation[PlayerIndex].Scale -= shrinkRate;
                    WeaponsManager.RepulsorLightAnimation[PlayerIndex][0].Scale -= shrinkRate;
                    WeaponsManager.RepulsorLightAnimation[PlayerIndex][1].Scale -= shrinkRate;
                    if (Options.IsKeyboardMouseEnabled == PlayerIndex)
                    {
                        KeyboardState keyState = Keyboard.GetState();
                        Vector2 SpawnPositionRepositionVector = Vector2.Zero;
                        // Each axis is -1, 0 or +1, and S wins over W and D over A when both are
                        // held. A diagonal gives 500 on each axis, about 707 units away; no keys
                        // leave the marker on the ship.
                        if (keyState.IsKeyDown(Keys.W))
                        {
                            SpawnPositionRepositionVector.Y = -1;
                        }
                        if (keyState.IsKeyDown(Keys.S))
                        {
                            SpawnPositionRepositionVector.Y = 1;
                        }
                        if (keyState.IsKeyDown(Keys.A))
                        {
                            SpawnPositionRepositionVector.X = -1;
                        }
                        if (keyState.IsKeyDown(Keys.D))
                        {
                            SpawnPositionRepositionVector.X = 1;
                        }
                        SpawnPositionRepositionVector = SpawnPositionRepositionVector * 500;
                        SpawnAimSprite[0].Position = Position + SpawnPositionRepositionVector;
                        SpawnAimSprite[1].Position = Position + SpawnPositionRepositionVector;
                        SpawnAimSprite[1].Rotation = VectorToAngle(SpawnPositionRepositionVector);
                    }
                    else
                    {
                        // The left stick's Y is flipped because stick-up is positive while screen
                        // Y grows downward; a half-tilted stick puts the marker 250 units away.
                        Vector2 SpawnPositionRepositionVector = GamePad.GetState((PlayerIndex)PlayerIndex).ThumbSticks.Left;
                        SpawnPositionRepositionVector *= new Vector2(1, -1);
                        SpawnPositionRepositionVector = SpawnPositionRepositionVector * 500;
                        SpawnAimSprite[0].Position = Position + SpawnPositionRepositionVector;
                        SpawnAimSprite[1].Position = Position + SpawnPositionRepositionVector;
                        SpawnAimSprite[1].Rotation = VectorToAngle(GamePad.GetState((PlayerIndex)PlayerIndex).ThumbSticks.Left * new Vector2(1, -1));
                    }

                    // Marker 0 appears only while still respawning; an ordinary warp shows marker
                    // 1 alone.
                    if (isRespawning)
                    {
                        SpawnAimSprite[0].Active = true;
                        SpawnAimSprite[1].Active = true;
                    }
                    else
                    {
                        SpawnAimSprite[1].Active = true;
                    }

                    SpawnAimSprite[0].Update(gameTime);
                    SpawnAimSprite[1].Update(gameTime);

                    // Stopping at the last shrink step rather than at 0 avoids a negative scale
                    // from float steps; every scale is then set to exactly 0.
                    if (Animations.Scale <= shrinkRate)
                    {
                        // The jump takes whatever position and rotation the markers were given on
                        // this same frame.
                        this.Position = SpawnAimSprite[1].Position;
                        this.Rotation = SpawnAimSprite[1].Rotation;
                        Velocity = AngleToVector(this.Rotation) * 3;
                        Animations.Scale = 0;
                        this.ShieldAnimation[0].Scale = 0;
                        this.ShieldAnimation[1].Scale = 0;
                        this.HealthBarAnimation1.Scale = 0;
                        this.WarpIndicatorAnimation[0].Scale = 0;
                        this.WarpIndicatorAnimation[1].Scale = 0;
                        this.UnderlayAnimation.Scale = 0;
                        this.ExhaustAnimation[0].Active = false;
                        this.ExhaustAnimation[1].Active = false;
                        this.ExhaustAnimation[2].Active = false;
                        WeaponsManager.AutoTurretAnimation[PlayerIndex].Scale = 0;
                        WeaponsManager.RepulsorLightAnimation[PlayerIndex][0].Scale = 0;
                        WeaponsManager.RepulsorLightAnimation[PlayerIndex][1].Scale = 0;
                        Shrink = false;
                        Grow = true;
                        // The warp effect is added a second time here at the arrival point, after
                        // the new position and velocity are set.
                        EffectsManager.AddPlayerWarpEffect(this.Position, this.Velocity, this.Rotation, PlayerIndex);
                    }
                }
                else if (Grow)
                {
                    float growRate = 0.05f;
                    Animations.Scale += growRate;
                    this.ShieldAnimation[0].Scale += growRate;
                    this.ShieldAnimation[1].Scale += growRate;
                    this.HealthBarAnimation1.Scale += growRate;
                    this.WarpIndicatorAnimation[0].Scale += growRate;
                    this.WarpIndicatorAnimation[1].Scale += growRate;
                    this.UnderlayAnimation.Scale += growRate;

                    this.ExhaustAnimation[0].Active = false;
                    this.ExhaustAnimation[1].Active = false;
                    this.ExhaustAnimation[2].Active = false;
                    WeaponsManager.AutoTurretAnimation[PlayerIndex].Scale += growRate;
                    WeaponsManager.RepulsorLightAnimation[PlayerIndex][0].Scale += growRate;
                    WeaponsManager.RepulsorLightAnimation[PlayerIndex][1].Scale += growRate;
                    // Markers are hidden as soon as growing starts, since the destination is
                    // already reached.
                    SpawnAimSprite[0].Active = false;
                    SpawnAimSprite[1].Active = false;

                    // 20 steps of 0.05 may not land exactly on 1 in floating point, so every scale
                    // is snapped to 1 once the hull reaches or passes it.
                    if (Animations.Scale >= 1)
                    {
                        Animations.Scale = 1;
                        this.ShieldAnimation[0].Scale = 1;
                        this.ShieldAnimation[1].Scale = 1;
                        this.HealthBarAnimation1.Scale = 1;
                        this.WarpIndicatorAnimation[0].Scale = 1;
                        this.WarpIndicatorAnimation[1].Scale = 1;
                        this.UnderlayAnimation.Scale = 1;
                        // All three exhausts are relit at the end; on the next input frame the
                        // thrust handling sets each one to match the buttons held.
                        this.ExhaustAnimation[0].Active = true;
                        this.ExhaustAnimation[1].Active = true;
                        this.ExhaustAnimation[2].Active = true;
                        WeaponsManager.AutoTurretAnimation[PlayerIndex].Scale = 1;
                        WeaponsManager.RepulsorLightAnimation[PlayerIndex][0].Scale = 1;
                        WeaponsManager.RepulsorLightAnimation[PlayerIndex][1].Scale = 1;
                        Shrink = false;
                        Grow = false;
                        IsWarping = false;
                    }
                }
            }
        }

        /// <summary>
        /// Runs once per input frame while alive and not warping, whether the shield is up or not.
        /// Raised, the shield drains 0.5 per frame, 200 frames from full, and fades as it drains.
        /// Lowered, it recharges, more slowly at or above 50 and more slowly again under the
        /// difficulty penalty. Running dry starts a cooldown that lasts until 20 is reached again.
        /// </summary>
        private void UpdateShield(GameTime gameTime)
        {
            // The low-shields warning sounds once when shields fall to 20 or below and is stopped
            // when they rise above 20.
            if (Shields > 20)
            {
                AudioManager.StopPlayerSound("playerLowShields", PlayerIndex);
                isLowShieldsSoundPlayed = false;
            }
            else
            {
                if (!this.isLowShieldsSoundPlayed)
                {
                    AudioManager.PlayPlayerSound("playerLowShields", PlayerIndex, 0);
                    isLowShieldsSoundPlayed = true;
                }
            }

            if (IsShieldOn == true)
            {
                Shields -= 0.5f;
                foreach (Animation anim in ShieldAnimation)
                {
                    anim.Position = this.Position;
                    anim.Angle = this.Rotation;
                    // Brightness is Shields/100 + 0.4 capped at 1: 60 or more shields gives full
                    // brightness, 30 gives 0.7, and empty still shows 0.4.
                    anim.ColorMultiplier = ((float)Shields / 100f) + 0.4f;
                    if (anim.ColorMultiplier > 1)
                    {
                        anim.ColorMultiplier = 1;
                    }
                    anim.Update(gameTime);
                }
            }
            else
            {
                // The penalty only applies while the player has lives left. With a penalty of
                // 0.25, the lower-band recharge becomes 0.5 / 1.25 = 0.4 per frame.
                float difficultyRechargePenalty = 0;
                if (Lives > 0)
                {
                    difficultyRechargePenalty = Options.shieldRechargeDifficultyPenaltyPercent * Options.DifficultyBoost;
                }
                // Below 50 the shield refills at 0.5 per frame, then halves to 0.25, so 0 to 50
                // takes 100 frames and 50 to 100 another 200 with no penalty.
                if (Shields < 50)
                {
                    Shields += (0.5f / (1 + difficultyRechargePenalty));
                }
                else if (Shields >= 50)
                {
                    Shields += (0.25f / (1 + difficultyRechargePenalty));
                }
            }

            // Clamping runs after the drain or recharge, so Shields always ends the frame within 0
            // to 100.
            if (Shields <= 0)
            {
                Shields = 0;
                isShieldCoolingDown = true;
            }
            else if (Shields > 100)
            {
                Shields = 100;
            }
            // Shields exactly at 20 already clear the cooldown; from empty that takes 40 frames at
            // the unpenalised rate.
            if (Shields >= 20)
            {
                isShieldCoolingDown = false;
            }
        }

        /// <summary>
        /// While alive, draws the health bar, warp indicators, exhausts and underlay, then the hull
        /// through base.Draw, then the shield layers if raised, then any active aim markers during
        /// a warp. While dead and respawning it draws the marker text and both markers.
        /// </summary>
        public override void Draw(SpriteBatch spritebatch)
        {
            if (!this.Dead)
            {
                HealthBarAnimation1.Draw(spritebatch);
                foreach (Animation anim in WarpIndicatorAnimation)
                {
                    anim.Draw(spritebatch);
                }
                foreach (Animation anim in ExhaustAnimation)
                {
                    anim.Draw(spritebatch);
                }
                UnderlayAnimation.Draw(spritebatch);
                base.Draw(spritebatch);
                if (IsShieldOn)
                {
                    foreach (Animation anim in ShieldAnimation)
                    {
                        anim.Draw(spritebatch);
                    }
                }
                if (IsWarping)
                {
                    foreach (Sprite spr in SpawnAimSprite)
                    {
                        if (spr.Active)
                        {
                            spr.Animations.Draw(spritebatch);
                        }
                    }
                }
            }
            else if (Dead && isRespawning == true)
            {
                // "GO" is checked first, so the last 2.5 seconds of the countdown always show it
                // whatever the lives count.
                if (SpawnAimSprite[0].Active == true && RespawnTimer < 2500)
                {
                    DrawStringWrap(spritebatch, font, "GO", SpawnTextPosition + new Vector2(24, 26), PlayerColor, 0f, Vector2.Zero, 1, SpriteEffects.None, 0.1868f);

                }
                else if (SpawnAimSprite[0].Active == true && Lives < 10)
                {
                    Vector2 textRepositionVector = new Vector2(32, 16);
                    // A single "1" is shifted right by 8 more units than other counts.
                    if (Lives == 1)
                    {
                        textRepositionVector = new Vector2(40, 16);
                    }
                    // Lives from 0 to 9 are shown as a digit at 1.5 times size next to the marker.
                    DrawStringWrap(spritebatch, font, Lives.ToString(), SpawnTextPosition + textRepositionVector, PlayerColor, 0f, Vector2.Zero, 1.5f, SpriteEffects.None, 0.1868f);
                }
                else if (SpawnAimSprite[0].Active == true && Lives >= 10)
                {
                    Vector2 textRepositionVector = new Vector2(32, 14);
                    // Ten or more lives are shown as a "+" instead of a two-digit count.
                    DrawStringWrap(spritebatch, font, "+", SpawnTextPosition + textRepositionVector, PlayerColor, 0f, Vector2.Zero, 1.5f, SpriteEffects.None, 0.1868f);
                }

                // Unlike the warp case above, both markers are drawn here whether or not they are
                // active.
                foreach (Sprite spr in SpawnAimSprite)
                {
                    spr.Animations.Draw(spritebatch);

                }
            }
        }

        /// <summary>
        /// Draws text once, and in WrapAround wall mode draws extra copies shifted by one screen
        /// width or height wherever the text crosses an edge, so it continues on the far side. With
        /// ResolutionX 1280, text at X = -10 gets a copy at X = 1270. Width and height come from
        /// MeasureString times scale. A text over a corner gets up to four copies: the original, a
        /// horizontal copy, a vertical copy and a diagonal copy.
        /// </summary>
        public void DrawStringWrap(SpriteBatch spritebatch, SpriteFont font, String text, Vector2 position, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            spritebatch.DrawString(font, text, position, color, 0f, origin, scale, effects, layerDepth);
            if (Options.CurrentWallMode == Options.WallModes.WrapAround)
            {
                // Left and right edges are handled separately from top and bottom; the diagonal
                // copies are drawn inside these horizontal branches.
                if (position.X < 0)
                {
                    spritebatch.DrawString(font, text, new Vector2(position.X + GlobalVariables.ResolutionX, position.Y), color, 0f, origin, scale, effects, layerDepth);
                    if (position.Y < 0)
                    {
                        spritebatch.DrawString(font, text, new Vector2(position.X + GlobalVariables.ResolutionX, position.Y + GlobalVariables.ResolutionY), color, 0f, origin, scale, effects, layerDepth);
                    }
                    else if (position.Y + (font.MeasureString(text).Y * scale) > GlobalVariables.ResolutionY)
                    {
                        spritebatch.DrawString(font, text, new Vector2(position.X + GlobalVariables.ResolutionX, position.Y - GlobalVariables.ResolutionY), color, 0f, origin, scale, effects, layerDepth);
                    }
                }
                else if (position.X + (font.MeasureString(text).X * scale) > GlobalVariables.ResolutionX)
                {
                    spritebatch.DrawString(font, text, new Vector2(position.X - GlobalVariables.ResolutionX, position.Y), color, 0f, origin, scale, effects, layerDepth);
                    if (position.Y < 0)
                    {
                        spritebatch.DrawString(font, text, new Vector2(position.X - GlobalVariables.ResolutionX, position.Y + GlobalVariables.ResolutionY), color, 0f, origin, scale, effects, layerDepth);
                    }
                    else if (position.Y + (font.MeasureString(text).Y * scale) > GlobalVariables.ResolutionY)
                    {
                        spritebatch.DrawString(font, text, new Vector2(position.X - GlobalVariables.ResolutionX, position.Y - GlobalVariables.ResolutionY), color, 0f, origin, scale, effects, layerDepth);
                    }
                }

                // This vertical check runs regardless of the horizontal result, supplying the
                // straight up or down copy.
                if (position.Y < 0)
                {
                    spritebatch.DrawString(font, text, new Vector2(position.X, position.Y + GlobalVariables.ResolutionY), color, 0f, origin, scale, effects, layerDepth);
                }
                else if (position.Y + (font.MeasureString(text).Y * scale) > GlobalVariables.ResolutionY)
                {
                    spritebatch.DrawString(font, text, new Vector2(position.X, position.Y - GlobalVariables.ResolutionY), color, 0f, origin, scale, effects, layerDepth);
                }
            }
        }

        /// <summary>
        /// Applies one hit. Damage is first scaled by DamageTakenModifier. A raised shield absorbs
        /// it with weapon-specific multipliers and passes any overflow to the hull; otherwise the
        /// hull takes it directly. Damage is tallied for the scoreboard, PointMania points go to
        /// the attacker, and impact shake is queued. If health ends at zero or below, kill credit
        /// and mode penalties are settled before PlayerKilled is called. playerWhoHit is a player
        /// index, or -1 for no attacker.
        /// </summary>
        public void PlayerHit(float damage, int weaponClass, int playerWhoHit, Vector2 hitVelocity)
        {
            float tempDmg = damage * Options.DamageTakenModifier;
            float modifier = 1f;

            if (IsShieldOn)
            {
                AudioManager.PlaySound("playerShieldHit", true);
                // Against the shield lasers count half and torpedoes double; other classes keep a
                // multiplier of 1.
                if (weaponClass == (int)GlobalVariables.WeaponClasses.LASER)
                {
                    modifier = modifier * 0.5f;
                }
                if (weaponClass == (int)GlobalVariables.WeaponClasses.TORPEDO)
                {
                    modifier = modifier * 2f;
                }
                else if (weaponClass == (int)GlobalVariables.WeaponClasses.MINE)
                {
                    // Mines also knock the ship back: the hit velocity is subtracted, and the
                    // resulting speed is capped at the larger of 7.5 and the old speed divided by
                    // 0.4. At old speed 2 the cap is 7.5; at old speed 4 it is 10.
                    float minSpeed = (Velocity.Length() / 0.4f);
                    if (minSpeed < 7.5f)
                    {
                        minSpeed = 7.5f;
                    }
                    Velocity = Velocity - hitVelocity;
                    if (Velocity.Length() > minSpeed)
                    {
                        Velocity.Normalize();
                        Velocity = Velocity * minSpeed;
                    }
                }
                // Only shielded hits are scaled by the class multiplier; unshielded hits keep the
                // modifier-scaled damage.
                tempDmg = tempDmg * modifier;
                if (Health < tempDmg)
                {
                    // DamageCounts[1] is credited on shielded hits, with the amount capped by
                    // current Health.
                    ScoreBoardManager.StoryScoresArray[PlayerIndex].DamageCounts[1] += (int)Health;
                }
                else
                {
                    ScoreBoardManager.StoryScoresArray[PlayerIndex].DamageCounts[1] += (int)tempDmg;
                }
                Shields = Shields - tempDmg;
                // Each shielded hit queues ten frames of shield shake.
                ShieldImpactCounter = ShieldImpactCounter + 10;

                if (Shields < 0)
                {
                    // Overflow below zero shields is divided by the class multiplier, so the hull
                    // takes the unmultiplied remainder. A 30-point laser becomes 15 against the
                    // shield; with 10 shields left that leaves -5, and 5 / 0.5 = 10 hull damage.
                    float hpDmg = 1 * -Shields / modifier;
                    if (Health < hpDmg)
                    {
                        ScoreBoardManager.StoryScoresArray[PlayerIndex].DamageCounts[2] += (int)Health;
                    }
                    else
                    {
                        ScoreBoardManager.StoryScoresArray[PlayerIndex].DamageCounts[2] += (int)hpDmg;
                    }
                    // The hull loss is truncated to a whole number here, unlike the unshielded
                    // branch.
                    Health = Health - (int)hpDmg;
                    HullImpactCounter = HullImpactCounter + 10;
                }
            }
            else
            {
                AudioManager.PlaySound("playerHullHit", true);
                if (Health < tempDmg)
                {
                    // DamageCounts[2] tallies hull damage, capped at remaining health so overkill
                    // is not counted.
                    ScoreBoardManager.StoryScoresArray[PlayerIndex].DamageCounts[2] += (int)Health;
                }
                else
                {
                    ScoreBoardManager.StoryScoresArray[PlayerIndex].DamageCounts[2] += (int)tempDmg;
                }
                // In PointMania the attacker scores for the hull damage dealt, capped at the
                // victim's remaining health, times PointManiaDamageValue; shield hits give no
                // points here.
                if (Options.CurrentGameMode == Options.GameModes.PointMania && playerWhoHit >= 0)
                {
                    if (Health < tempDmg)
                    {
                        PlayerManager.PlayerList[playerWhoHit].PointScore += (int)(Health * Options.PointManiaDamageValue);
                    }
                    else
                    {
                        PlayerManager.PlayerList[playerWhoHit].PointScore += (int)(tempDmg * Options.PointManiaDamageValue);
                    }
                }
                Health = Health - tempDmg;
                HullImpactCounter = HullImpactCounter + 10;
                // Unshielded mine hits push the ship back by the full hit velocity with no speed
                // cap.
                if (weaponClass == (int)GlobalVariables.WeaponClasses.MINE)
                {
                    Velocity = Velocity - hitVelocity;
                }
            }
            // Kill credit is settled before PlayerKilled, so the death is counted once however the
            // hit was split.
            if (Health <= 0)
            {
                if (playerWhoHit >= 0)
                {
                    // A named attacker always gains a kill; BountyBrawl also moves points, +7500
                    // to the attacker and -2500 to the victim.
                    PlayerManager.PlayerList[playerWhoHit].KillScore++;
                    if (Options.CurrentGameMode == Options.GameModes.PointMania)
                    {
                        PlayerManager.PlayerList[playerWhoHit].PointScore += (int)Options.PointManiaKillValue;
                    }
                    else if (Options.CurrentGameMode == Options.GameModes.BountyBrawl)
                    {
                        PlayerManager.PlayerList[playerWhoHit].PointScore += 7500;
                        PointScore = PointScore - 2500;
                    }

                }
                else if (playerWhoHit == -1)
                {
                    // In Deathmatch a death with no attacker is shared among every other player
                    // still in the game. With two players or fewer each gets a whole kill.
                    if (Options.CurrentGameMode == Options.GameModes.Deathmatch)
                    {
                        foreach (Player ply in PlayerManager.PlayerList)
                        {
                            if (ply != null && ply.PlayerIndex != this.PlayerIndex && !ply.GameOver)
                            {
                                if (Options.NumberOfPlayers <= 2)
                                {
                                    ply.KillScore++;
                                }
                                else
                                {
                                    // With more players each gets a fraction. With four players
                                    // the denominator is 3, so each survivor adds 1/3; after three
                                    // such deaths the numerator reaches 3, a kill is scored and
                                    // the numerator returns to 0.
                                    ply.KillNumerator++;
                                    ply.KillDenominator = (Options.NumberOfPlayers - 1);
                                    if (ply.KillNumerator >= ply.KillDenominator)
                                    {
                                        ply.KillScore++;
                                        ply.KillNumerator = ply.KillNumerator - ply.KillDenominator;
                                    }
                                }
                            }
                        }
                    }
                    // With no attacker, PointMania and BountyBrawl charge the victim the same
                    // amount an attacker would otherwise have been paid or taken.
                    if (Options.CurrentGameMode == Options.GameModes.PointMania)
                    {
                        PointScore = PointScore - (int)Options.PointManiaKillValue;
                    }
                    else if (Options.CurrentGameMode == Options.GameModes.BountyBrawl)
                    {
                        PointScore = PointScore - 2500;
                    }
                }
                PlayerKilled(true);
            }
        }

        /// <summary>
        /// Ends this life: optional explosion, death count, zero health and shields, a fresh
        /// respawn timer, every overlay hidden, warp state cleared, velocity zeroed and player
        /// sounds stopped. Each game mode then sets up how respawning works. Pass false to remove
        /// the ship without an explosion.
        /// </summary>
        public void PlayerKilled(bool addExplosion = true)
        {
            if (addExplosion)
            {
                WeaponsManager.AddExplosion(PlayerIndex, this.Position, this.Velocity, this.Rotation, (int)GlobalVariables.ExplosionTypeEnum.PLAYER_EXPLOSION, this.ExplodeDamage, this.PlayerColor);
            }
            this.Active = false;
            Dead = true;
            this.Deaths++;
            this.Health = 0;
            this.Shields = 0;
            // Race and MineSweep use their own respawn delay; every other mode uses the forced
            // spawn delay.
            if (Options.CurrentGameMode == Options.GameModes.Race || Options.CurrentGameMode == Options.GameModes.MineSweep)
            {
                RespawnTimer = Options.RespawnDelay;
            }
            else
            {
                RespawnTimer = Options.ForceSpawnDelay;
            }
            this.IsShieldOn = false;

            this.Animations.Active = false;
            this.ExhaustAnimation[0].Active = false;
            this.ExhaustAnimation[1].Active = false;
            this.ExhaustAnimation[2].Active = false;
            this.ShieldAnimation[0].Active = false; //Shields
            this.ShieldAnimation[1].Active = false; //Shield flash
            this.HealthBarAnimation1.Active = false;
            this.WarpIndicatorAnimation[0].Active = false;
            this.WarpIndicatorAnimation[1].Active = false;
            this.UnderlayAnimation.Active = false;
            // Ending the warp here leaves the overlay scales wherever the shrink or grow had
            // reached; PlayerRespawn and the grow-in reset them.
            IsWarping = false;
            Shrink = false;
            Grow = false;
            Velocity = Vector2.Zero;

            AudioManager.StopAllPlayerSounds(PlayerIndex);

            // In life-based and arena modes, a player with lives left is set respawning with both
            // markers placed where the ship died and facing its last heading, so aiming starts
            // from there.
            if (Options.CurrentGameMode == Options.GameModes.Story)
            {
                if (Lives > 0)
                {
                    isRespawning = true;
                    SpawnAimSprite[0].Active = true;
                    SpawnAimSprite[1].Active = true;
                    SpawnAimSprite[0].Position = this.Position;
                    SpawnAimSprite[1].Position = this.Position;
                    SpawnAimSprite[1].Rotation = this.Rotation;
                }
                // Story and Horde top up weapons before the killed-state reset and then pick the
                // best weapon.
                WeaponsManager.TopUpWeapons(PlayerIndex);
                WeaponsManager.SetPlayerKilledValues(PlayerIndex);
                WeaponsManager.SelectBestWeapon(PlayerIndex);
            }
            else if (Options.CurrentGameMode == Options.GameModes.Horde)
            {
                if (Lives > 0)
                {
                    isRespawning = true;
                    SpawnAimSprite[0].Active = true;
                    SpawnAimSprite[1].Active = true;
                    SpawnAimSprite[0].Position = this.Position;
                    SpawnAimSprite[1].Position = this.Position;
                    SpawnAimSprite[1].Rotation = this.Rotation;
                }
                WeaponsManager.TopUpWeapons(PlayerIndex);
                WeaponsManager.SetPlayerKilledValues(PlayerIndex);
                WeaponsManager.SelectBestWeapon(PlayerIndex);
            }
            else if (Options.CurrentGameMode == Options.GameModes.Retro)
            {
                if (Lives > 0)
                {
                    isRespawning = true;
                    SpawnAimSprite[0].Active = true;
                    SpawnAimSprite[1].Active = true;
                    SpawnAimSprite[0].Position = this.Position;
                    SpawnAimSprite[1].Position = this.Position;
                    SpawnAimSprite[1].Rotation = this.Rotation;
                }
                // Retro only applies the killed-state reset, without a top-up or weapon pick.
                WeaponsManager.SetPlayerKilledValues(PlayerIndex);
            }
            else if (Options.CurrentGameMode == Options.GameModes.Deathmatch || Options.CurrentGameMode == Options.GameModes.BountyBrawl || Options.CurrentGameMode == Options.GameModes.PointMania)
            {
                if (Lives > 0)
                {
                    isRespawning = true;
                    SpawnAimSprite[0].Active = true;
                    SpawnAimSprite[1].Active = true;
                    SpawnAimSprite[0].Position = this.Position;
                    SpawnAimSprite[1].Position = this.Position;
                    SpawnAimSprite[1].Rotation = this.Rotation;
                }
                // Deathmatch, BountyBrawl and PointMania reload the arena loadout before the reset
                // and pick.
                WeaponsManager.GivePlayerWeaponsDM(PlayerIndex);
                WeaponsManager.SetPlayerKilledValues(PlayerIndex);
                WeaponsManager.SelectBestWeapon(PlayerIndex);
            }
            else if (Options.CurrentGameMode == Options.GameModes.MineSweep)
            {
                // MineSweep and Race respawn automatically at a fixed spawn point, so respawning
                // is set with the markers hidden. Any other mode leaves isRespawning as it was.
                isRespawning = true;
                SpawnAimSprite[0].Active = false;
                SpawnAimSprite[1].Active = false;
            }
            else if (Options.CurrentGameMode == Options.GameModes.Race)
            {
                isRespawning = true;
                SpawnAimSprite[0].Active = false;
                SpawnAimSprite[1].Active = false;
            }
        }

        /// <summary>
        /// Turns one frame of input into ship control. The player who owns keyboard and mouse is
        /// handed to HandleKeyboardMouseInput instead. A live, non-warping ship reads the gamepad
        /// for turning, thrust, drag, reverse thrust, shield and warp. A respawning player either
        /// aims the markers and triggers the respawn warp, or in Race and MineSweep waits for the
        /// timer before PlayerRespawn at the given spawn point.
        /// </summary>
        public void HandleControllerInput(GamePadState gamePadState, GamePadState lastGamePadState, KeyboardState keyState, KeyboardState lastKeyState, MouseState mouseState, MouseState lastMouseState, GameTime gameTime, Vector2 spawnPosition, float spawnRotation)
        {
            if (Options.IsKeyboardMouseEnabled == this.PlayerIndex)
            {
                HandleKeyboardMouseInput(keyState, lastKeyState, mouseState, lastMouseState, gameTime, spawnPosition, spawnRotation);
                return;
            }
            if (Dead == false && IsWarping == false)
            {
                // A stick beyond 0.3 on X turns in proportion to tilt: full tilt turns 9 degrees
                // per frame, half tilt 4.5.
                if (gamePadState.ThumbSticks.Left.X > 0.3 || gamePadState.ThumbSticks.Left.X < -0.3)
                {
                    this.Rotation += (this.RotationRate * gamePadState.ThumbSticks.Left.X);
                }

                // Holding A adds 0.8 along the heading each frame; the returned sound timer is
                // kept in ThrustSoundTimer for the next call.
                if (gamePadState.Buttons.A == ButtonState.Pressed)
                {
                    Velocity += (0.8f * AngleToVector(Rotation));
                    this.ExhaustAnimation[0].Active = true;
                    ParticleEffectManager.AddPlayerThrustParticles(Position, Velocity, Rotation);
                    ThrustSoundTimer = AudioManager.PlayPlayerSound("playerThrust", PlayerIndex, ThrustSoundTimer);
                }
                else
                {
                    // Without thrust, drag opposes the motion.
                    this.ExhaustAnimation[0].Active = false;
                    // Normalize needs a nonzero vector. Drag is skipped while the velocity is
                    // exactly zero.
                    if (Velocity.X != 0 || Velocity.Y != 0)
                    {
                        Vector2 RelativeVelocity = -1 * Vector2.Normalize(Velocity);
                        // Above speed 5 drag takes 0.14 per frame, so 6 becomes 5.86; at 5 or
                        // below it takes only 0.01, a long glide.
                        if (Velocity.Length() > 5)
                        {
                            Velocity += (0.14f * RelativeVelocity);
                        }
                        else
                        {
                            Velocity += (0.01f * RelativeVelocity);
                        }
                        // Speeds below 0.05 on both axes snap to zero so drag does not oscillate
                        // around rest.
                        if (Math.Abs(Velocity.X) < 0.05 && Math.Abs(Velocity.Y) < 0.05)
                        {
                            Velocity = Vector2.Zero;
                        }
                    }
                    AudioManager.StopPlayerSound("playerThrust", PlayerIndex);
                }

                // Reverse thrust also pushes 0.8 per frame, opposite the heading, and needs the
                // option to allow it.
                if (gamePadState.Buttons.B == ButtonState.Pressed && Options.isReverseThrustAllowed)
                {
                    Velocity -= (0.8f * AngleToVector(Rotation));
                    ParticleEffectManager.AddPlayerReverseThrustParticles(Position, Velocity, Rotation);
                    this.ExhaustAnimation[1].Active = true;
                    this.ExhaustAnimation[2].Active = true;
                    ThrustSoundTimer = AudioManager.PlayPlayerSound("playerReverseThrust", PlayerIndex, ThrustSoundTimer);
                }
                else
                {
                    this.ExhaustAnimation[1].Active = false;
                    this.ExhaustAnimation[2].Active = false;
                    AudioManager.StopPlayerSound("playerReverseThrust", PlayerIndex);
                }

                // Holding X raises the shield only when shields are left, the weapons rules allow
                // shields and no cooldown is running. UpdateShield runs in both branches so drain
                // or recharge happens every frame.
                if ((gamePadState.Buttons.X == ButtonState.Pressed) && Shields > 0 && WeaponsManager.isSheildAllowed && !isShieldCoolingDown)
                {
                    IsShieldOn = true;
                    UpdateShield(gameTime);
                }
                else
                {
                    IsShieldOn = false;
                    UpdateShield(gameTime);
                }

                if (gamePadState.Buttons.LeftStick == ButtonState.Pressed)
                {
                    // Warp fires on the press edge of the left stick click, and only when allowed
                    // and off cooldown. It drops the shield, starts the shrink phase and loads the
                    // 10-second cooldown.
                    if (lastGamePadState.Buttons.LeftStick == ButtonState.Released
                      && !IsWarping && WeaponsManager.isWarpAllowed && WarpCooldownTimer <= 0)
                    {
                        IsShieldOn = false;
                        IsWarping = true;
                        Shrink = true;
                        Grow = false;
                        WarpCooldownTimer = WarpCooldownInterval;
                        EffectsManager.AddPlayerWarpEffect(Position, Velocity, Rotation, PlayerIndex);
                    }
                }
            }
            else if (isRespawning == true)
            {
                // While respawning, a stick beyond 0.3 on either axis moves both markers up to 20
                // units per frame with Y flipped for the screen, and marker 1 turns toward the
                // stick.
                if (Options.CurrentGameMode == Options.GameModes.Story || Options.CurrentGameMode == Options.GameModes.Horde
                  || Options.CurrentGameMode == Options.GameModes.Retro)
                {

                    if (gamePadState.ThumbSticks.Left.X > 0.3 || gamePadState.ThumbSticks.Left.X < -0.3 || gamePadState.ThumbSticks.Left.Y > 0.3 || gamePadState.ThumbSticks.Left.Y < -0.3)
                    {
                        SpawnAimSprite[0].Position += gamePadState.ThumbSticks.Left * new Vector2(20, -20);
                        SpawnAimSprite[1].Position += gamePadState.ThumbSticks.Left * new Vector2(20, -20);
                        SpawnAimSprite[1].Rotation = VectorToAngle(gamePadState.ThumbSticks.Left * new Vector2(1, -1));
                    }
                    // A fresh Y press, or an expired timer, starts the respawn warp at marker 1,
                    // provided a life remains. Dead stays true, so the live-ship input branch is
                    // skipped from here on.
                    if ((gamePadState.Buttons.Y == ButtonState.Pressed && lastGamePadState.Buttons.Y == ButtonState.Released && Lives > 0) || (RespawnTimer <= 0 && Lives > 0))
                    {
                        EffectsManager.AddPlayerWarp(SpawnAimSprite[1].Position, SpawnAimSprite[1].Rotation, PlayerIndex);
                        this.isRespawning = false;
                        IsWarping = true;
                    }
                }
                else if (Options.CurrentGameMode == Options.GameModes.Race)
                {
                    // Race and MineSweep skip aiming: once the timer runs out the ship reappears
                    // at the spawn point passed in.
                    if (RespawnTimer <= 0)
                    {
                        this.PlayerRespawn(spawnPosition, spawnRotation);
                    }
                }
                else if (Options.CurrentGameMode == Options.GameModes.MineSweep)
                {
                    if (RespawnTimer <= 0)
                    {
                        this.PlayerRespawn(spawnPosition, spawnRotation);
                    }
                }
                else if (Options.CurrentGameMode == Options.GameModes.KingOfTheHill)
                {
                }
                else if (Options.CurrentGameMode == Options.GameModes.Deathmatch || Options.CurrentGameMode == Options.GameModes.BountyBrawl
                    || Options.CurrentGameMode == Options.GameModes.PointMania)
                {
                    if (gamePadState.ThumbSticks.Left.X > 0.3 || gamePadState.ThumbSticks.Left.X < -0.3 || gamePadState.ThumbSticks.Left.Y > 0.3 || gamePadState.ThumbSticks.Left.Y < -0.3)
                    {
                        SpawnAimSprite[0].Position += gamePadState.ThumbSticks.Left * new Vector2(20, -20);
                        SpawnAimSprite[1].Position += gamePadState.ThumbSticks.Left * new Vector2(20, -20);
                        SpawnAimSprite[1].Rotation = VectorToAngle(gamePadState.ThumbSticks.Left * new Vector2(1, -1));
                    }
                    if ((gamePadState.Buttons.Y == ButtonState.Pressed && lastGamePadState.Buttons.Y == ButtonState.Released && Lives > 0) || (RespawnTimer <= 0 && Lives > 0))
                    {
                        EffectsManager.AddPlayerWarp(SpawnAimSprite[1].Position, SpawnAimSprite[1].Rotation, PlayerIndex);
                        this.isRespawning = false;
                        IsWarping = true;
                    }
                }
            }
        }

        /// <summary>
        /// The keyboard-and-mouse equivalent of the gamepad handler. A and D turn at the full rate
        /// with no analogue scaling, W and S thrust, Left Shift holds the shield and F starts a
        /// warp on its press edge. S is refused only in Retro rather than by the reverse-thrust
        /// option. While respawning, the markers follow the absolute mouse position.
        /// </summary>
        public void HandleKeyboardMouseInput(KeyboardState keyState, KeyboardState lastKeyState, MouseState mouseState, MouseState lastMousestate, GameTime gameTime, Vector2 spawnPosition, float spawnRotation)
        {
            if (Dead == false && IsWarping == false)
            {
                if (keyState.IsKeyDown(Keys.A))
                {
                    this.Rotation -= this.RotationRate;
                }
                if (keyState.IsKeyDown(Keys.D))
                {
                    this.Rotation += this.RotationRate;
                }

                if (keyState.IsKeyDown(Keys.W))
                {
                    Velocity += (0.8f * AngleToVector(Rotation));
                    this.ExhaustAnimation[0].Active = true;
                    ParticleEffectManager.AddPlayerThrustParticles(Position, Velocity, Rotation);
                    // The thrust sounds are always played with 0 here, where the gamepad path
                    // passes ThrustSoundTimer.
                    AudioManager.PlayPlayerSound("playerThrust", PlayerIndex, 0);
                }
                else
                {
                    this.ExhaustAnimation[0].Active = false;
                    // Same drag as the gamepad: 0.14 per frame above speed 5, 0.01 below, snapping
                    // to rest under 0.05 per axis.
                    if (Velocity.X != 0 || Velocity.Y != 0)
                    {
                        Vector2 RelativeVelocity = -1 * Vector2.Normalize(Velocity);
                        if (Velocity.Length() > 5)
                        {
                            Velocity += (0.14f * RelativeVelocity);
                        }
                        else
                        {
                            Velocity += (0.01f * RelativeVelocity);
                        }
                        if (Math.Abs(Velocity.X) < 0.05 && Math.Abs(Velocity.Y) < 0.05)
                        {
                            Velocity = Vector2.Zero;
                        }
                    }
                    AudioManager.StopPlayerSound("playerThrust", PlayerIndex);
                }

                if (keyState.IsKeyDown(Keys.S) && Options.CurrentGameMode != Options.GameModes.Retro)
                {
                    Velocity -= (0.8f * AngleToVector(Rotation));
                    ParticleEffectManager.AddPlayerReverseThrustParticles(Position, Velocity, Rotation);
                    this.ExhaustAnimation[1].Active = true;
                    this.ExhaustAnimation[2].Active = true;
                    AudioManager.PlayPlayerSound("playerReverseThrust", PlayerIndex, 0);
                }
                else
                {
                    this.ExhaustAnimation[1].Active = false;
                    this.ExhaustAnimation[2].Active = false;
                    AudioManager.StopPlayerSound("playerReverseThrust", PlayerIndex);
                }

                // Left Shift raises the shield under the same conditions as the gamepad X button,
                // and UpdateShield still runs every frame.
                if ((keyState.IsKeyDown(Keys.LeftShift)) && Shields > 0 && WeaponsManager.isSheildAllowed && !isShieldCoolingDown)
                {
                    IsShieldOn = true;
                    UpdateShield(gameTime);
                }
                else
                {
                    IsShieldOn = false;
                    UpdateShield(gameTime);
                }

                // F must go from up to down; holding it does not warp again once the cooldown
                // ends.
                if (keyState.IsKeyDown(Keys.F) && lastKeyState.IsKeyUp(Keys.F)
                    && !IsWarping && WeaponsManager.isWarpAllowed && WarpCooldownTimer <= 0)
                {
                    IsShieldOn = false;
                    IsWarping = true;
                    Shrink = true;
                    Grow = false;
                    WarpCooldownTimer = WarpCooldownInterval;
                    EffectsManager.AddPlayerWarpEffect(Position, Velocity, Rotation, PlayerIndex);
                }
            }
            else if (isRespawning == true)
            {
                if (Options.CurrentGameMode == Options.GameModes.Story || Options.CurrentGameMode == Options.GameModes.Horde
                  || Options.CurrentGameMode == Options.GameModes.Retro)
                {
                    // Markers sit directly at the mouse cursor in screen coordinates.
                    Vector2 currentMouseVector = new Vector2(mouseState.X, mouseState.Y);
                    Vector2 lastMouseVector = new Vector2(lastMousestate.X, lastMousestate.Y);
                    SpawnAimSprite[0].Position = currentMouseVector;
                    SpawnAimSprite[1].Position = currentMouseVector;
                    // The aim angle follows the direction of mouse movement only when both X and Y
                    // changed. Moving from (100,100) to (110,100) changes only X, so the stored
                    // SpawnRotation is kept.
                    if (currentMouseVector.X != lastMouseVector.X && currentMouseVector.Y != lastMouseVector.Y)
                    {
                        SpawnAimSprite[1].Rotation = VectorToAngle(currentMouseVector - lastMouseVector);
                        SpawnRotation = SpawnAimSprite[1].Rotation;
                    }
                    else
                    {
                        SpawnAimSprite[1].Rotation = SpawnRotation;
                    }

                    // A fresh F press, or an expired timer, starts the respawn warp at marker 1
                    // while a life remains.
                    if ((keyState.IsKeyDown(Keys.F) && lastKeyState.IsKeyUp(Keys.F) && Lives > 0) || (RespawnTimer <= 0 && Lives > 0))
                    {
                        EffectsManager.AddPlayerWarp(SpawnAimSprite[1].Position, SpawnAimSprite[1].Rotation, PlayerIndex);
                        this.isRespawning = false;
                        IsWarping = true;
                    }
                }
                else if (Options.CurrentGameMode == Options.GameModes.Race)
                {
                    // Race and MineSweep ignore the mouse and respawn at the fixed point once the
                    // timer runs out.
                    if (RespawnTimer <= 0)
                    {
                        this.PlayerRespawn(spawnPosition, spawnRotation);
                    }
                }
                else if (Options.CurrentGameMode == Options.GameModes.MineSweep)
                {
                    if (RespawnTimer <= 0)
                    {
                        this.PlayerRespawn(spawnPosition, spawnRotation);
                    }
                }
                else if (Options.CurrentGameMode == Options.GameModes.KingOfTheHill)
                {
                }
                else if (Options.CurrentGameMode == Options.GameModes.Deathmatch || Options.CurrentGameMode == Options.GameModes.BountyBrawl
                    || Options.CurrentGameMode == Options.GameModes.PointMania)
                {
                    // Arena modes aim with the mouse exactly as the life-based modes above.
                    Vector2 currentMouseVector = new Vector2(mouseState.X, mouseState.Y);
                    Vector2 lastMouseVector = new Vector2(lastMousestate.X, lastMousestate.Y);
                    SpawnAimSprite[0].Position = currentMouseVector;
                    SpawnAimSprite[1].Position = currentMouseVector;
                    if (currentMouseVector.X != lastMouseVector.X && currentMouseVector.Y != lastMouseVector.Y)
                    {
                        SpawnAimSprite[1].Rotation = VectorToAngle(currentMouseVector - lastMouseVector);
                        SpawnRotation = SpawnAimSprite[1].Rotation;
                    }
                    else
                    {
                        SpawnAimSprite[1].Rotation = SpawnRotation;
                    }

                    if ((keyState.IsKeyDown(Keys.F) && lastKeyState.IsKeyUp(Keys.F) && Lives > 0) || (RespawnTimer <= 0 && Lives > 0))
                    {
                        EffectsManager.AddPlayerWarp(SpawnAimSprite[1].Position, SpawnAimSprite[1].Rotation, PlayerIndex);
                        this.isRespawning = false;
                        IsWarping = true;
                    }
                }
            }
        }

        /// <summary>
        /// True on the frame when the gamepad B button, the B key or Backspace goes from released
        /// to pressed; any one of them is enough, and holding does not repeat.
        /// </summary>
        public bool HandleIsBPressed(GamePadState gamePadState, GamePadState lastGamePadState, KeyboardState keyState, KeyboardState lastKeyState)
        {
            bool isBPressed = false;
            if (gamePadState.Buttons.B == ButtonState.Pressed)
            {
                if (lastGamePadState.Buttons.B == ButtonState.Released)
                {
                    isBPressed = true;
                }
            }
            if (keyState.IsKeyDown(Keys.B) && lastKeyState.IsKeyUp(Keys.B))
            {
                isBPressed = true;
            }
            if (keyState.IsKeyDown(Keys.Back) && lastKeyState.IsKeyUp(Keys.Back))
            {
                isBPressed = true;
            }
            return isBPressed;
        }

        /// <summary>
        /// True on the frame when the gamepad A button, the A key or Enter goes from released to
        /// pressed. The A key also turns the ship in HandleKeyboardMouseInput.
        /// </summary>
        public bool HandleIsAPressed(GamePadState gamePadState, GamePadState lastGamePadState, KeyboardState keyState, KeyboardState lastKeyState)
        {
            bool isAPressed = false;
            if (gamePadState.Buttons.A == ButtonState.Pressed)
            {
                if (lastGamePadState.Buttons.A == ButtonState.Released)
                {
                    isAPressed = true;
                }
            }
            if (keyState.IsKeyDown(Keys.A) && lastKeyState.IsKeyUp(Keys.A))
            {
                isAPressed = true;
            }
            if (keyState.IsKeyDown(Keys.Enter) && lastKeyState.IsKeyUp(Keys.Enter))
            {
                isAPressed = true;
            }
            return isAPressed;
        }
    }
}
