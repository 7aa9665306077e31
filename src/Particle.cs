/*
 * Represents one reusable particle: it is built inactive, and Initialize refills every parameter
 * to revive it. Update runs lifetime, position, rotation, scale and color steps in that order,
 * each once per frame. isActive judges life by Duration alone, not by the Active flag. When wispy
 * particles are enabled, a thrust particle that slows below speed 8 picks a random sideways curl
 * and applies it every frame after that.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace World_Destroyers
{
    class Particle
    {
        /// <summary>
        /// Initialize sets this true and the constructor false. isActive ignores it.
        /// </summary>
        public bool Active;
        public Texture2D Texture;
        public Rectangle SourceRectangle;

        // Lifetime
        public int Duration;
        /// <summary>
        /// Center of the source rectangle, used as the pivot for rotation and scale.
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

        // Rotation
        public float Rotation;
        public float RotVelocity;
        public float RotDampening;

        // Scale
        public float Scale;
        public float ScaleVelocity;
        public float ScaleAccel;
        /// <summary>
        /// Scale is clamped to the range 0 to ScaleMax each frame.
        /// </summary>
        public float ScaleMax;

        // Color
        public Color CurrentColor;
        public Color InitialColor;
        public Color FinalColor;
        /// <summary>
        /// Length, in milliseconds, of the final stretch of life during which the color blends
        /// toward FinalColor.
        /// </summary>
        public int FadeTime;
        public ParticleTypes ParticleType;

        //Wispy Particles
        int wispyThrustDirection;
        /// <summary>
        /// Fraction of the perpendicular velocity added each frame during a curl, from 0 to 0.099.
        /// </summary>
        float wispySpeed;

        /// <summary>
        /// Thrust enables the wispy curl; Other moves in a straight, damped path.
        /// </summary>
        public enum ParticleTypes
        {
            Thrust,
            Other
        }

        /// <summary>
        /// Starts inactive so the particle can sit in a pool until Initialize is called.
        /// </summary>
        public Particle()
        {
            Active = false;
        }

        public void Initialize(Texture2D texture, Rectangle sourceRect, int ageInMS,
            Vector2 pos, Vector2 vel, Vector2 acc, float velDamp,
            float rot, float rotVel, float rotDamp,
            float scale, float scaleVel, float scaleAcc, float maxScale,
            Color initColor, Color finalColor, int fadeAge, float depth, ParticleTypes particleType = ParticleTypes.Other)
        {
            Active = true;
            Texture = texture;
            SourceRectangle = sourceRect;
            // Integer division, so an odd width of 15 gives an origin of 7.
            Origin.X = sourceRect.Width / 2;
            Origin.Y = sourceRect.Height / 2;

            Duration = ageInMS;
            Position = pos;
            Velocity = vel;
            Accel = acc;
            VelDampening = velDamp;
            Rotation = rot;
            RotVelocity = rotVel;
            RotDampening = rotDamp;
            Scale = scale;
            ScaleVelocity = scaleVel;
            ScaleAccel = scaleAcc;
            ScaleMax = maxScale;
            InitialColor = initColor;
            FinalColor = finalColor;
            FadeTime = fadeAge;
            Depth = depth;

            // Thrust behaviour is kept only when the wispy option is on; otherwise it falls back
            // to Other.
            ParticleType = (Options.wispyParticles? particleType: ParticleTypes.Other);
            // -1 marks "no curl chosen yet", so a reused particle picks a fresh curl.
            wispyThrustDirection = -1;
        }

        public bool isActive()
        {
            // True while Duration is positive, regardless of the Active flag.
            if (Duration > 0)
                return true;
            return false;
        }

        public void Update(GameTime gameTime)
        {
            Duration -= gameTime.ElapsedGameTime.Milliseconds;
            UpdatePos(gameTime);
            UpdateRot(gameTime);
            UpdateScale(gameTime);
            UpdateColor(gameTime);
        }

        public void UpdatePos(GameTime gameTime)
        {
            // Dampening is applied before Accel, so the acceleration of this frame is not damped.
            Velocity *= VelDampening;
            Velocity += Accel;
            if (ParticleType == ParticleTypes.Thrust)
            {
                if (wispyThrustDirection >= 0)
                {
                    // Directions 1 and 2 add opposite perpendicular pushes; 0 adds none. Example:
                    // velocity (4,0) with wispySpeed 0.05 gains (0,-0.2) under direction 1.
                    if (wispyThrustDirection == 1)
                        Velocity += new Vector2(Velocity.Y,-Velocity.X)*wispySpeed;
                    else if (wispyThrustDirection == 2)
                        Velocity += new Vector2(-Velocity.Y, Velocity.X) * wispySpeed;
                }
                else if (Vector2.Distance(Velocity, Vector2.Zero) < 8.0)
                {
                    // Next(0,3) yields 0, 1 or 2, and Next(0,100)/1000 yields 0 to 0.099. Both are
                    // chosen once per life.
                    wispyThrustDirection = ParticleEffectManager.random.Next(0, 3);
                    wispySpeed = ParticleEffectManager.random.Next(0, 100)/1000f;
                }
            }
            
            Position += Velocity;
        }

        public void UpdateRot(GameTime gameTime)
        {
            // Spin decays by RotDampening each frame before it is added.
            RotVelocity *= RotDampening;
            Rotation += RotVelocity;
        }

        public void UpdateScale(GameTime gameTime)
        {
            ScaleVelocity += ScaleAccel;
            Scale += ScaleVelocity;
            // Example: with a ScaleMax of 1.5, a computed 1.6 becomes 1.5, and a negative scale
            // becomes 0.
            Scale = MathHelper.Clamp(Scale, 0, ScaleMax);
        }

        public void UpdateColor(GameTime gameTime)
        {
            // The color holds InitialColor until Duration falls to FadeTime, then blends linearly.
            // With FadeTime 500 and Duration 250, the blend is halfway to FinalColor.
            if (Duration > FadeTime && FadeTime != 0)
            {
                CurrentColor = InitialColor;
                return;
            }

            float lerpScale = ((float)FadeTime - (float)Duration) / FadeTime;
            CurrentColor = Color.Lerp(InitialColor, FinalColor, lerpScale);
        }

        public void Draw(SpriteBatch batch)
        {
            // A particle at exactly zero Duration is still drawn; only negative Duration skips
            // drawing.
            if (Duration < 0)
                return;
            batch.Draw(Texture, Position, SourceRectangle, CurrentColor, Rotation, Origin, Scale, SpriteEffects.None, Depth);
        }
    }
}
