/*
 * Wraps one Animation as a placed, typed effect: the constructor sets the passed animation's
 * position and angle, Update runs any type-specific step before advancing the animation, and Draw
 * hands off to it. Only type 10 has an extra step, which plays the incoming-wave sound once and
 * counts Duration down until it switches the animation off.
 */
using System;
using Microsoft.Xna.Framework;	   
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace World_Destroyers
{
    class AnimationEffect
    {
        public Animation Animations;
        public int PlayerToSpawn;
        public Enemy EnemyToSpawn;
        
        public int Type;

        public float Duration;
        public float DeployDelay;

        int fadeCounter = 0;

        bool isbatchSoundPlayer;
        bool isSoundPlayedYet;

        public AnimationEffect(Animation animation, Vector2 position, float angle, int type = 0, float duration = 0, float deployDelay = 0, bool isSoundPlayer = false)
        {
            Animations = animation;
            Animations.Position = position;
            Animations.Angle = angle;
            Type = type;
            Duration = duration;
            DeployDelay = deployDelay;
            isbatchSoundPlayer = isSoundPlayer;
            isSoundPlayedYet = false;
            fadeCounter = 0;
        }

        public void Update(GameTime gameTime)
        {
            if (Type == 10)
            {
                UpdateArrow(gameTime);
            }
            Animations.Update(gameTime);
        }

        void UpdateArrow(GameTime gameTime)
        {
            if (isSoundPlayedYet == false)
            {
                AudioManager.PlaySound("incomingEnemyWave", false);
                isSoundPlayedYet = true;
            }
            // Subtracts the milliseconds component of the frame time; with Duration 3000 and 16 ms
            // frames, it reaches -8 on the 188th update and the animation is deactivated.
            Duration -= gameTime.ElapsedGameTime.Milliseconds;
            if (Duration <= 0)
            {
                Animations.Active = false;
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            Animations.Draw(spriteBatch);
        }

    }
}
