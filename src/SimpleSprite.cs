/*
 * A lightweight moving image with no walls, acceleration or speed cap: while Active, Update adds
 * Velocity to Position and copies position and rotation into the animation before advancing it,
 * and Draw renders only while Active.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace World_Destroyers
{
    class SimpleSprite
    {
        public Animation Animations;
        public Texture2D Texture;
        public float Rotation;
        public Vector2 Position;
        public Vector2 Velocity;

        public bool Active;

        public int Width
        {
            get { return Animations.FrameWidth; }
        }
        public int Height
        {
            get { return Animations.FrameHeight; }
        }
        public Vector2 Origin
        {
            get { return Animations.Origin; }
        }
        /// <summary>
        /// Half the frame width (integer division) times scale, rounded away from zero, e.g. width
        /// 21 at Scale 1.25 gives 10 * 1.25 = 12.5, which rounds to 13.
        /// </summary>
        public int CollRadius
        {
            get 
            {
                return (int)Math.Round((Animations.FrameWidth / 2) * Animations.Scale,
                    MidpointRounding.AwayFromZero);
            }
        }

        public SimpleSprite(Animation animation, Texture2D texture, Vector2 position, Vector2 velocity, float angle)
        {
            Animations = animation;
            Texture = texture;
            Position = position;
            Velocity = velocity;
            Rotation = angle;
            Active = true;
        }

        public void Update(GameTime gameTime)
        {
            if (Active)
            {
                // Velocity is applied once per call and is not scaled by elapsed time.
                Position += Velocity;
                Animations.Position = Position;
                Animations.Angle = Rotation;
                Animations.Update(gameTime);
            }
        }

        public void Draw(SpriteBatch spritebatch)
        {
            if (Active)
            {
                Animations.Draw(spritebatch);
            }
        }
    }
}
