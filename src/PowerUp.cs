/*
 * A collectible pickup sprite that holds either one weapon with starting ammo (types 0–14) or a
 * flat health or shield bonus (types 51 and 52). The constructor fills in the contents and picks
 * an aura colour from the type. Each Update runs four per-frame effects in turn: bobbing, aura
 * pulse, ghost-time countdown and spawn fade-in, then the base animation. Draw paints the sprite,
 * then lays the same texture over it tinted with the current aura colour. Ghost time and the spawn
 * fade both write Animations.Color, so low item modes turn the spawn fade off and only ghost time
 * sets it.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace World_Destroyers
{
    class PowerUp : Sprite
    {
        //variables
        public int PowerUpType;
        /// <summary>
        /// Starts at a very large value so the pickup does not expire on its own; nothing in this
        /// class counts it down.
        /// </summary>
        public float LifetimeCounter;

        //bonuses
        public int HealthBonus = 0;
        public int ShieldBonus = 0;

        //weapon stuff
        public List<Weapon> WeaponsContained = new List<Weapon>();

        //float up and down until time is up
        bool isFloatingUp;
        int floatingCounter;
        public float DeployDelay;

        //aura effect
        bool isAuraFading;
        float auraFadeCounter;
        Color AuraOrigColor;
        Color AuraCurrentColor;

        //ghost time
        public float ghostTime;

        //spawn fading out effect
        bool isSpawnFading;
        float spawnFadeCounter;

        /// <summary>
        /// The base sprite is built with a final argument of 0, and the contents and visual state
        /// are then set from powerUpType. Types 15–50 and anything above 52 get no weapon, no bonus
        /// and no aura colour.
        /// </summary>
        public PowerUp(Animation animation, Texture2D texture, Vector2 position, Vector2 velocity, int powerUpType, float deployDelay)
            : base(animation, texture, position, velocity, 0)
        {
            //set type
            SpriteType = 0;
            LifetimeCounter = 9999999f; //infinity

            //set pu type
            CollisionPadding = 0;
            HealthBonus = 0;
            ShieldBonus = 0;
            PowerUpType = powerUpType;
            DeployDelay = deployDelay;

            //set float effect
            isFloatingUp = true;
            floatingCounter = 0;

            //initialize aura effect
            isAuraFading = true;
            auraFadeCounter = 1;

            //spawn fading out effect
            isSpawnFading = true;
            spawnFadeCounter = 0;

            ghostTime = 0;

            //low item modes use the ghost time and skip the spawn fade effect
            if((int)Options.CurrentGameMode < 3) //low
            {
                // Ghost time is counted in milliseconds, since UpdateGhostTime subtracts
                // ElapsedGameTime.Milliseconds each frame. While it is above zero, the sprite is
                // drawn at the reduced ghost opacity.
                ghostTime = Options.powerUpGhostTime;
                if(ghostTime > 0)
                {
                    Animations.Color = Color.White * Info.ghostItemOpacity;
                }
                // In these modes spawnFadeCounter stays at 0.
                isSpawnFading = false;
            }

            //normal weapon powerup constructor
            if(PowerUpType >= 0 && PowerUpType <= 14)
            {
                // One weapon of the matching type with a second argument of 1; its ammo is then
                // replaced by the weapon's PowerUpAmmo value.
                Weapon weapon = new Weapon(PowerUpType, 1);
                weapon.Ammo = weapon.PowerUpAmmo; //give it a little ammo
                WeaponsContained.Add(weapon);
            }
            //health bonus powerup
            else if (PowerUpType == 51)
            {
                HealthBonus = 50;
            }
            //shield boost powerup
            else if (PowerUpType == 52)
            {
                ShieldBonus = 50;
            }

            //add an aura effect
            AssignAuraColor();
        }

        /// <summary>
        /// Weapon types share colours in groups of three, for example types 6–8 are red. Any type
        /// outside 0–14, 51 and 52 leaves AuraOrigColor at default(Color), which is transparent
        /// black.
        /// </summary>
        private void AssignAuraColor()
        {
            //yellow
            if (PowerUpType >= 0 && PowerUpType <= 2)
            {
                //Weapon(0-2)
                AuraOrigColor = Color.Yellow;
            }
            //cyan
            else if (PowerUpType >= 3 && PowerUpType <= 5)
            {
                //Weapon(3-5)
                AuraOrigColor = Color.Cyan;
            }
            //red
            else if (PowerUpType >= 6 && PowerUpType <= 8)
            {
                //Weapon(6-8)
                AuraOrigColor = Color.Red;
            }
            //green
            else if (PowerUpType >= 9 && PowerUpType <= 11)
            {
                //Weapon(9-11)
                AuraOrigColor = Color.Green;
            }
            //purple
            else if (PowerUpType >= 12 && PowerUpType <= 14)
            {
                //Weapon(12-14)
                AuraOrigColor = Color.Purple;
            }
            //health and shield bonus
            else if (PowerUpType == 51 || PowerUpType == 52)
            {
                //Bonus(51-52)
                AuraOrigColor = Color.White;
            }

        }

        public override void Update(GameTime gameTime)
        {
            //update float effect
            UpdateFloatEffect();

            //update aura effect
            UpdateAuraEffect();

            //update ghost time
            UpdateGhostTime(gameTime);

            //update spawn fade
            updateSpawnFadeEffect();

            //animate
            base.Update(gameTime);
        }

        private void updateSpawnFadeEffect()
        {
            if (isSpawnFading)
            {
                // At 0.02 per update, the fade from transparent to full white takes 50 updates.
                spawnFadeCounter += 0.02f;
                if (spawnFadeCounter >= 1)
                {
                    spawnFadeCounter = 1;
                    isSpawnFading = false;
                }

                Animations.Color = Color.White * spawnFadeCounter;
            }
        }

        /// <summary>
        /// Example: with ghostTime 3000 and 16 ms frames, the value drops below zero after 188
        /// updates. It is then clamped to 0 and the sprite goes back to full white.
        /// </summary>
        private void UpdateGhostTime(GameTime gameTime)
        {
            //ghost time
            if (ghostTime > 0)
            {
                ghostTime -= gameTime.ElapsedGameTime.Milliseconds;
            }

            //ghost time tick down
            if (ghostTime < 0)
            {
                ghostTime = 0;
                Animations.Color = Color.White;
            }
        }

        /// <summary>
        /// The counter moves by 0.01 per update between 1 and 0.5, so a full dim-and-brighten pulse
        /// takes about 100 updates. The lerp is taken before the clamp, so each end is reached with
        /// the value from that step.
        /// </summary>
        private void UpdateAuraEffect()
        {
            if (isAuraFading)
            {
                auraFadeCounter -= 0.01f;
                
                //update the counter
                AuraCurrentColor = Color.Lerp(Color.Transparent, AuraOrigColor, auraFadeCounter);
                if (auraFadeCounter <= 0.5f)
                {
                    auraFadeCounter = 0.5f;
                    isAuraFading = false;
                }
            }
            else //aura brighten
            {
                auraFadeCounter += 0.01f;

                //update the counter
                AuraCurrentColor = Color.Lerp(Color.Transparent, AuraOrigColor, auraFadeCounter);
                if (auraFadeCounter >= 1f)
                {
                    auraFadeCounter = 1f;
                    isAuraFading = true;
                }
            }
        }

        /// <summary>
        /// Each phase lasts 20 updates at 0.25 per update, a 5-pixel swing. The "up" phase adds to
        /// Y, which moves the sprite down in screen coordinates.
        /// </summary>
        private void UpdateFloatEffect()
        {
            if (isFloatingUp)
            {
                Position.Y += 0.25f;

                floatingCounter++;
                if(floatingCounter >= 20)
                {
                    floatingCounter = 0;
                    isFloatingUp = false; //change direction
                }
            }
            else
            {
                Position.Y -= 0.25f;

                floatingCounter++;
                if (floatingCounter >= 20)
                {
                    floatingCounter = 0;
                    isFloatingUp = true; //change direction
                }
            }
        }

        /// <summary>
        /// The overlay uses a fixed (50, 50) origin and sits 0.01 above the sprite's layer depth.
        /// While ghosted, its alpha comes from the ghost opacity instead of the spawn fade.
        /// </summary>
        public override void Draw(SpriteBatch spritebatch)
        {
            //draw powerup then aura overlay
            base.Draw(spritebatch);
            if(ghostTime <= 0)
                spritebatch.Draw(Texture, Position, null, AuraCurrentColor * spawnFadeCounter, 0, new Vector2(50, 50), 1.0f, SpriteEffects.None, Animations.DrawDepth + 0.01f);
            else
                spritebatch.Draw(Texture, Position, null, AuraCurrentColor * Info.ghostItemOpacity, 0, new Vector2(50, 50), 1.0f, SpriteEffects.None, Animations.DrawDepth + 0.01f);

        }

    }
}
