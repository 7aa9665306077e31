/*
 * Creates, times, updates and draws short sprite animations such as explosions, projectile
 * impacts, warp-ins and warning arrows, all held in static lists shared by the whole game. Each
 * Add method configures an Animation with one of the loaded textures, wraps it in an
 * AnimationEffect, and puts it in EffectsList to run now or in EffectsToAddList to wait out a
 * delay. Update first moves waiting effects whose delay has run out into EffectsList, then updates
 * each live effect, runs extra logic for warp and test types, and removes inactive ones. Draw
 * renders EffectsList. LoadContent must run before any Add method, because the textures it loads
 * are passed into each animation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace World_Destroyers
{
    /// <summary>
    /// Initialize empties both lists but keeps the loaded textures and the depth counter.
    /// </summary>
    static class EffectsManager
    {
        //Textures are filled during LoadContent.
        //Useful for certain visual effect requests, textures can be seperate for each effect.
        #region Textures & Misc Variables
        static Texture2D playerWarpTexture;
        static Texture2D destroyerWarpTexture;
        static Texture2D bulletImpactTexture;
        static Texture2D laserImpactTexture;
        static Texture2D plasmaImpactTexture;
        static Texture2D basicExplosionTexture;
        static Texture2D arrowTexture;
        static Texture2D fighterExplosionTexture;
        static Random random = new Random();
        /// <summary>
        /// Live effects, updated and drawn each frame; it is public, so other code can add to or
        /// read it directly.
        /// </summary>
        public static List<AnimationEffect> EffectsList = new List<AnimationEffect>();
        /// <summary>
        /// Effects waiting out a DeployDelay; they are neither updated nor drawn until
        /// AddEffectsToList moves them to EffectsList.
        /// </summary>
        public static List<AnimationEffect> EffectsToAddList = new List<AnimationEffect>();
        /// <summary>
        /// Offset added by UniqueDepth; it grows in steps of 0.0000001 and wraps to zero, so it
        /// stays below 0.0001.
        /// </summary>
        static float uniqueDepthCounter = 0.0f;
        #endregion
        #region Test
        /// <summary>
        /// Every type 99 effect reads these shared values, and each AddTEST call overwrites them,
        /// so all live test effects move the same way.
        /// </summary>
        static Texture2D testTexture;
        static float testRotationRate;
        static Vector2 testVelocity;
        #endregion

        static bool isContentLoaded = false;
        #region Methods
        #region Load, Unload, Initialize
        /// <summary>
        /// Later calls do nothing, even if they pass a different ContentManager.
        /// </summary>
        public static void LoadContent(ContentManager content)
        {
            //Prevent LoadContent from getting called more than once unintentionally.
            if (!isContentLoaded)
            {
                //Load Textures
                playerWarpTexture = content.Load<Texture2D>("Textures/Effects/WarpInFullSprite2");
                destroyerWarpTexture = content.Load<Texture2D>("Textures/Effects/EnemyWarpInShortSprite2");
                bulletImpactTexture = content.Load<Texture2D>("Textures/Effects/BulletHitSprite1");
                laserImpactTexture = content.Load<Texture2D>("Textures/Effects/LaserHitSprite1");
                plasmaImpactTexture = content.Load<Texture2D>("Textures/Effects/Plasma_Hit_3");
                arrowTexture = content.Load<Texture2D>("Textures/Effects/Arrows3");
                basicExplosionTexture = content.Load<Texture2D>("Textures/Explosion/ExplosionSheet100_2");
                fighterExplosionTexture = content.Load<Texture2D>("Textures/Explosion/Explosionsprite6");
                testTexture = content.Load<Texture2D>("Textures/Enemy/asteroidHuge9");

                //Toggle IsContentLoaded to prevent LoadContent from being called more than once.
                isContentLoaded = true;
            }
        }
        public static void Initialize()
        {
            ClearSpriteLists();
        }
        /// <summary>
        /// Clear all sprite lists. 
        /// </summary>
        static void ClearSpriteLists()
        {
            EffectsList.Clear();
            EffectsToAddList.Clear();
        }
        #endregion
        /// <summary>
        /// IsPlaying defaults to false, which freezes deploy delays; waiting effects whose delay is
        /// already zero or below are still moved to the live list.
        /// </summary>
        public static void Update(GameTime gameTime, bool IsPlaying = false)
        {
            // Runs before the loop, so effects deployed this frame get their first update in the
            // same frame.
            AddEffectsToList(gameTime, IsPlaying);

            // Going backwards lets RemoveAt drop an effect without skipping the next one.
            for (int i = EffectsList.Count - 1; i >= 0; i--)
            {
                // Activity is checked before Update, so an effect that ends during its own Update
                // stays in the list until the next Update removes it.
                if (EffectsList[i].Animations.Active == true)
                {
                    //Update Current Animations
                    EffectsList[i].Update(gameTime);

                    //different types of updates for different types of animation effects
                    if (EffectsList[i].Type == 1 || EffectsList[i].Type == 2)
                    {
                        UpdateWarping(EffectsList[i]);
                    }
                    else if (EffectsList[i].Type == 99)
                    {
                        UpdateTestEffect(EffectsList[i]);
                    }
                }
                else
                {
                    //If Not active remove from the list
                    EffectsList.RemoveAt(i);
                }
            }
        }
        //Test effect, update
        private static void UpdateTestEffect(AnimationEffect effect)
        {
            // Motion is per update, not per second: about 0.0698 radians (4 degrees) of turn and
            // one unit on each axis every frame.
            effect.Animations.Angle += testRotationRate;
            effect.Animations.Position += testVelocity;
        }
        /// <summary>
        /// The spawn runs on every frame in which Animation reports TriggerPulled as true.
        /// </summary>
        private static void UpdateWarping(AnimationEffect effect)
        {
            //Trigger here, use type in animationeffect definition to determine effects type
            if (effect.Type == 1 &&
                effect.Animations.TriggerPulled == true)
            {
                // -1 means no player to spawn, as set by AddPlayerWarpEffect and AddEnemyWarp.
                if (effect.PlayerToSpawn >= 0)
                {
                    // PlayerToSpawn is used as an index into PlayerList, so it must be in range;
                    // the player reappears at the warp's position and angle.
                    PlayerManager.PlayerList[effect.PlayerToSpawn].PlayerRespawn(effect.Animations.Position, effect.Animations.Angle);
                }
            }
            else if (effect.Type == 2 &&
                     effect.Animations.TriggerPulled == true)
            {
                if (effect.EnemyToSpawn != null)
                {
                    // The enemy built by the caller joins the live enemy list only here, so it
                    // takes no part in the game until the warp animation reaches its trigger.
                    EnemyManager.EnemyList.Add(effect.EnemyToSpawn);
                }
            }
        }

        /// <summary>
        /// Add Effects to the list to be drawn when the deploy time hits zero.
        /// </summary>
        static void AddEffectsToList(GameTime gameTime, bool isPlaying)
        {
            //Deploy effects whose delay has run down
            for (int i = EffectsToAddList.Count - 1; i >= 0; i--)
            {
                // Delays count down only while playing, so frames spent outside play do not use up
                // the delay.
                if (isPlaying == true)
                {
                    // Milliseconds is the 0 to 999 millisecond part of the elapsed TimeSpan, not
                    // its total. With 16 ms frames, a delay of 1000 reaches zero after 63 frames.
                    EffectsToAddList[i].DeployDelay -= gameTime.ElapsedGameTime.Milliseconds;
                }

                // Deployed effects are appended to the end of EffectsList and then updated in the
                // same call.
                if (EffectsToAddList[i].DeployDelay <= 0)
                {
                    EffectsList.Add(EffectsToAddList[i]);
                    EffectsToAddList.RemoveAt(i);
                }
            }
        }
        /// <summary>
        /// Effects are drawn in list order; each animation carries its own layer depth from
        /// UniqueDepth.
        /// </summary>
        public static void Draw(SpriteBatch spriteBatch)
        {
            //Draw any and all effects to the screen
            for (int i = 0; i < EffectsList.Count; i++)
            {
                EffectsList[i].Draw(spriteBatch);
            }
        }

        #region Non-stardate effects
        public static void AddExplosion(Vector2 position, float angle)
        {
            Animation animation = new Animation();
            // Goes straight into the live list with no delay, and its sound plays at once.
            animation.Initialize(basicExplosionTexture, Vector2.Zero, new Vector2(50, 50), 100, 100, 30, 30, -1, 1, Color.White, 1.75f, false, UniqueDepth(0.31f), 15);
            AnimationEffect effect = new AnimationEffect(animation, position, angle);
            EffectsList.Add(effect);
            AudioManager.PlaySound("explosion");
        }
        public static void AddIncomingEnemyArrow(Vector2 position, float angle, float deployDelay, bool isBatchSoundPlayer)
        {
            Animation animation = new Animation();
            animation.Initialize(arrowTexture, Vector2.Zero, new Vector2(38, 0), 77, 91, 4, 100, -1, -1, Color.Red, 1.0f, true, UniqueDepth(0.84f));
            // The 3000 ms display time is taken off the requested delay so the arrow ends when
            // that delay ends. For example, 5000 becomes 2000: the arrow appears after 2000 ms and
            // lasts until 5000 ms. A request of 3000 or less shows it at once.
            deployDelay -= 3000.0f; //Time alive
            //Type 10 effect with an isBatchSoundPlayer boolean at the end of addeffect function must play the appropriate sound.
            AnimationEffect effect = new AnimationEffect(animation, position, angle, 10, 3000, deployDelay, isBatchSoundPlayer);
            if (deployDelay <= 0.0f)
            {
                EffectsList.Add(effect);
            }
            else
            {
                EffectsToAddList.Add(effect);
            }
        }
        //Default explosion used by drones right now
        public static void AddDroneExplosion(Vector2 position, float angle)
        {
            Animation animation = new Animation();
            animation.Initialize(fighterExplosionTexture, Vector2.Zero, new Vector2(64, 64), 128, 128, 12, 60, -1, -1, Color.White, 2.0f, false, UniqueDepth(0.84f));
            // The passed angle is replaced with a random whole number from 0 to 359, since
            // random.Next excludes its upper bound.
            angle = random.Next(0, 360);
            AnimationEffect effect = new AnimationEffect(animation, position, angle);
            EffectsList.Add(effect);
            AudioManager.PlaySound("droneDestroyed");
        }
        //Enemy explosion
        public static void AddEnemyExplosion(Vector2 position, float angle)
        {
            Animation animation = new Animation();
            // Same texture and settings as AddDroneExplosion; only the sound differs.
            animation.Initialize(fighterExplosionTexture, Vector2.Zero, new Vector2(64, 64), 128, 128, 12, 60, -1, -1, Color.White, 2.0f, false, UniqueDepth(0.84f));
            angle = random.Next(0, 360);
            AnimationEffect effect = new AnimationEffect(animation, position, angle);
            EffectsList.Add(effect);
            AudioManager.PlaySound("explosion");
        }
        /// <summary>
        /// type picks the impact: 2 or lower (negative values too) and 113 give a bullet impact, 3
        /// a laser impact and 4 a plasma impact; any other value adds nothing. scale is used only
        /// for plasma.
        /// </summary>
        public static void AddProjectileEffect(Vector2 position, float angle, int type, bool isActive, float scale)
        {
            //Bullet & Basic AI Bullet
            if (type <= 2 || (type == 113))
            {
                AddBulletImpact(position, angle);
            }
            //Laser
            else if (type == 3)
            {
                AddLaserImpact(position, angle);
            }
            //Thundercannon
            else if (type == 4)
            {
                //don't create the Impact Effect if it hasn't spawned yet
                if (isActive == false)
                {
                    AddPlasmaImpact(position, angle, scale);
                }
            }
        }
        static void AddLaserImpact(Vector2 position, float angle)
        {
            Animation animation = new Animation();
            // Laser and bullet impacts share the frame layout and differ only in texture and
            // scale, 1.9 against 1.4.
            animation.Initialize(laserImpactTexture, Vector2.Zero, new Vector2(5.0f, 5.0f), 11, 11, 10, 40, -1, -1, Color.White, 1.9f, false, UniqueDepth(0.0f));
            AnimationEffect effect = new AnimationEffect(animation, position, angle);
            EffectsList.Add(effect);
        }
        static void AddBulletImpact(Vector2 position, float angle)
        {
            Animation animation = new Animation();
            animation.Initialize(bulletImpactTexture, Vector2.Zero, new Vector2(5.0f, 5.0f), 11, 11, 10, 40, -1, -1, Color.White, 1.4f, false, UniqueDepth(0.0f));
            AnimationEffect effect = new AnimationEffect(animation, position, angle);
            EffectsList.Add(effect);
        }
        static void AddPlasmaImpact(Vector2 position, float angle, float scale)
        {
            Animation animation = new Animation();
            // The scale comes from the caller, so the impact size follows the projectile that made
            // it.
            animation.Initialize(plasmaImpactTexture, Vector2.Zero, new Vector2(25.0f, 25.0f), 51, 71, 20, 1, -1, -1, Color.White, scale, false, UniqueDepth(0.0f), 5);
            AnimationEffect effect = new AnimationEffect(animation, position, angle);
            EffectsList.Add(effect);
        }
        public static void AddPlayerWarp(Vector2 position, float rotation, int playerToSpawn)
        {
            Animation animation = new Animation();
            // The player warp uses 256 by 256 frames with the origin at their center, (128, 128).
            animation.Initialize(playerWarpTexture, Vector2.Zero, new Vector2(128, 128), 256, 256, 64, 30, 40, -1, Color.White, 1.2f, false, UniqueDepth(0.84f), 8);
            // Type 1 makes UpdateWarping respawn the player. The constructor gets angle 0, and the
            // rotation written next is the angle later passed to PlayerRespawn.
            AnimationEffect effect = new AnimationEffect(animation, position, 0, 1);
            effect.Animations.Angle = rotation;
            effect.PlayerToSpawn = playerToSpawn;
            effect.EnemyToSpawn = null;
            EffectsList.Add(effect);
            AudioManager.PlayPlayerSound("playerWarpIn", playerToSpawn);
        }
        /// <summary>
        /// Only a visual and a sound: the default type and PlayerToSpawn of -1 mean no respawn
        /// happens.
        /// </summary>
        public static void AddPlayerWarpEffect(Vector2 position, Vector2 velocity, float rotation, int playerIndex)
        {
            Animation animation = new Animation();
            animation.Initialize(playerWarpTexture, Vector2.Zero, new Vector2(128, 128), 256, 256, 64, 30, 40, -1, Color.White, 1.2f, false, UniqueDepth(0.84f), 8);
            // The effect is placed 15 velocity steps ahead, so a velocity of (2, 0) moves it 30
            // units along x.
            position = position + (velocity * 15.0f);
            AnimationEffect effect = new AnimationEffect(animation, position, 0);
            effect.Animations.Angle = rotation;
            effect.PlayerToSpawn = -1;
            effect.EnemyToSpawn = null;
            EffectsList.Add(effect);
            AudioManager.PlayPlayerSound("playerWarpIn", playerIndex);
        }
        //Enemy warping
        public static void AddEnemyWarp(Vector2 position, float rotation, Enemy enemy)
        {
            Animation animation = new Animation();

            //Set sizes for enemy warping
            if (enemy.EnemyType == 5) //Destroyer
            {
                animation.Initialize(destroyerWarpTexture, Vector2.Zero, new Vector2(128, 128), 256, 256, 64, 30, 40, -1, Color.White, 2.5f, false, UniqueDepth(0.84f), 8);
            }
            else //Everything else
            {
                animation.Initialize(destroyerWarpTexture, Vector2.Zero, new Vector2(128, 128), 256, 256, 64, 30, 40, -1, Color.White, 1.5f, false, UniqueDepth(0.84f), 8);
            }

            // Type 2 makes UpdateWarping add the stored enemy to EnemyList when the trigger fires.
            AnimationEffect effect = new AnimationEffect(animation, position, 0, 2);
            effect.Animations.Angle = rotation;
            effect.EnemyToSpawn = enemy;
            effect.PlayerToSpawn = -1;
            EffectsList.Add(effect);
            // Uses the general PlaySound rather than a player-specific sound.
            AudioManager.PlaySound("playerWarpIn");
        }
        //Dummy Spawn Asteroid, useful for testing and reflective code
        public static void AddTEST(Vector2 position)
        {
            Animation animation = new Animation();
            // Depth is a fixed 0.0 and not taken from UniqueDepth.
            animation.Initialize(testTexture, Vector2.Zero, new Vector2(91, 91), 183, 183, 121, 30, -1, -1, Color.White, 1.0f, true, 0.0f, 11);
            testRotationRate = DegToRad(4.0f);
            testVelocity = new Vector2(1.0f, 1.0f);
            // Type 99 routes it to UpdateTestEffect each frame.
            AnimationEffect effect = new AnimationEffect(animation, position, 0, 99, 20000, 0);
            EffectsList.Add(effect);
        }
        #endregion

        #region Helpers
        //Helper Functions
        //Since Multiple effects will often be created at once, say firing with full ammo, this function prevents
        //graphical bugs from affecting multiple images.
        static float UniqueDepth(float depth)
        {
            // Effects made together get slightly different depths, so same-layer sprites keep a
            // stable order. Example: a base of 0.84 with the counter at 0.0000003 returns about
            // 0.8400003.
            uniqueDepthCounter += .0000001f;

            // Wraps after about a thousand calls, so results stay between depth and depth plus
            // 0.0001.
            if (uniqueDepthCounter >= .0000999f)
            {
                uniqueDepthCounter = 0.0f;
            }

            depth += uniqueDepthCounter;
            return depth;
        }
        public static Vector2 AngleToVector(float angle)
        {
            // Angle in radians, where 0 gives (0, -1), pointing up when y grows downward, and π/2
            // gives (1, 0), so angles turn clockwise on screen.
            return new Vector2((float)Math.Sin(angle),
                              -(float)Math.Cos(angle));
        }
        public static float DegToRad(float degrees)
        {
            // Example: 180 degrees gives π, about 3.1416.
            return (float)(((degrees) * Math.PI) / 180.0);
        }
        #endregion
       
        #endregion
    }
}
