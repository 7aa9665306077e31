/*
 * Shows a floating text label that rises and settles, kept inside a fixed on-screen margin. The
 * constructor measures the scaled text, takes half of it as the draw origin and clamps the start
 * position so the text stays 5 units inside bounds of 1915 by 1075. Update counts Duration down in
 * milliseconds and moves the label only while it is rising. Draw renders it in its initial color,
 * unrotated.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace World_Destroyers
{
    class NumberDisplay
    {
        public SpriteFont Font;
        /// <summary>
        /// The text shown; the constructor measures it once.
        /// </summary>
        public string WhatToDisplay;

        // Lifetime
        public int Duration;
        /// <summary>
        /// Half the measured text size times Scale, computed once in the constructor and used as
        /// the draw origin.
        /// </summary>
        public Vector2 Origin;
        public float Depth;

        // Position
        public Vector2 Position;
        public Vector2 Velocity;
        public Vector2 Accel;
        /// <summary>
        /// Per-frame velocity multiplier, applied before Accel.
        /// </summary>
        public float VelDampening;

        // Scale
        public float Scale;
        public float ScaleVelocity;
        public float ScaleAccel;
        public float ScaleMax;

        public Color CurrentColor;
        public Color InitialColor;
        public Color FinalColor;
        public int FadeTime;

        public NumberDisplay(SpriteFont font, string numberToDisplay, int ageInMS,
            Vector2 pos, Vector2 vel, Vector2 acc, float velDamp,
            float scale, float scaleVel, float scaleAcc, float maxScale,
            Color initColor, Color finalColor, int fadeAge, float depth)
        {
            Font = font;
            Duration = ageInMS;

            Position = pos;
            Velocity = vel;
            Accel = acc;
            VelDampening = velDamp;

            WhatToDisplay = numberToDisplay;
            Scale = scale;
            ScaleVelocity = scaleVel;
            ScaleAccel = scaleAcc;
            ScaleMax = maxScale;
            InitialColor = initColor;
            FinalColor = finalColor;
            FadeTime = fadeAge;
            Depth = depth;
            // Example: text measuring 40 by 20 at scale 2 gives an origin of (40, 20), so X is
            // clamped to the range 45 to 1875.
            Origin = font.MeasureString(WhatToDisplay) * 0.5f * Scale;
            if (Position.X > 1915 - Origin.X)
                Position.X = 1915 - Origin.X;
            else if (Position.X < 5 + Origin.X)
                Position.X = 5 + Origin.X;
            if (Position.Y > 1075 - Origin.Y)
                Position.Y = 1075 - Origin.Y;
            else if (Position.Y < 5 + Origin.Y)
                Position.Y = 5 + Origin.Y;
        }

        public void UpdatePos(GameTime gameTime)
        {
            // Moves only while Velocity.Y is negative, meaning rising, and stops at the top
            // margin. Once Y turns positive it is zeroed, and with Y at zero neither branch runs
            // again, so the label rests.
            if (Velocity.Y < 0)
            {
                Velocity *= VelDampening;
                Velocity += Accel;
                Position += Velocity;
                if (Position.Y < 5 + Origin.Y)
                    Position.Y = 5 + Origin.Y;
            }
            if (Velocity.Y > 0)
            {
                Velocity.Y = 0;
            }
        }

        public void Update(GameTime gameTime)
        {
            // A negative Duration freezes the label; removal is left to the caller.
            if (Duration < 0)
                return;

            Duration -= gameTime.ElapsedGameTime.Milliseconds;

            UpdatePos(gameTime);
        }

        internal void Draw(SpriteBatch spriteBatch)
        {
            // InitialColor is always used, with rotation 0, at the layer given by Depth.
            spriteBatch.DrawString(Font, WhatToDisplay, Position, InitialColor, 0, Origin, Scale, SpriteEffects.None, Depth);
        }
    }
}
