/*
 * Base moving object driven once per frame. While Active, Update wraps Rotation into range, adds
 * thrust along the heading, moves, resolves the screen edges, caps speed and then syncs the
 * animation. Edge handling depends on Options.CurrentWallMode and SpriteType: the sprite wraps
 * around, bounces, or is pushed back with damping, and SpriteType 2 objects are deactivated off
 * screen in Neutral or Damaging-and-above modes. Angles take 0 as up (negative Y) and grow
 * clockwise, through AngleToVector and VectorToAngle.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace World_Destroyers
{
    class Sprite
    {
        public Animation Animations;
        public Texture2D Texture;

        public Vector2 Position = new Vector2(Vector2.Zero.X, Vector2.Zero.Y);
        public Vector2 Velocity = new Vector2(Vector2.Zero.X, Vector2.Zero.Y);

        public int SpriteType;
        public bool disableWallCheck; // to enable to pass thru walls (used in particles)
        public bool hitAWall;

        float neutralDampingAmount = 0.3f; // = 0.3 - the amount of the vel remaining after bashing a wall

        public float Rotation;

        /// <summary>
        /// Accel is added along Rotation on every update. MaxSpeed caps the speed afterwards, so a
        /// sprite that leaves MaxSpeed at 0 has every nonzero velocity cut to zero.
        /// </summary>
        protected float Accel;
        protected float MaxSpeed;
        protected float PreferredSpeed;

        public int CollisionPadding; // -ve makes the drawn sprite bigger than the collision sprite
        public bool Active;
        public bool RotateAnimation;
        public bool UpdateAnimationFrame;

        #region Get Properties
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
        /// Padding is subtracted from half the frame width before scaling, e.g. width 32 gives a
        /// radius of 17 with padding -1 and 15 with padding 1 at Scale 1.
        /// </summary>
        public int CollRadius
        {
            get
            {
                return (int)Math.Round((float)(Animations.FrameWidth / 2 - CollisionPadding) * Animations.Scale,
                    MidpointRounding.AwayFromZero);
            }
        }
        /// <summary>
        /// A unit vector for the heading times Accel; it is zero when Accel is zero.
        /// </summary>
        public Vector2 Acceleration
        {
            get { return AngleToVector(Rotation) * Accel; }
        }
        #endregion

        #region constructors
        public Sprite(Animation animation, Texture2D texture, Vector2 position, Vector2 velocity, float angle)
        {
            Animations = animation;
            Texture = texture;
            Position = position;
            Velocity = velocity;
            Rotation = angle;
            RotateAnimation = true;
            UpdateAnimationFrame = true;
            Active = true;
            disableWallCheck = false;
        }

        /// <summary>
        /// Leaves every field at its default, so Active is false and Animations is null until a
        /// caller sets them.
        /// </summary>
        public Sprite() { }
        #endregion

        #region update methods
        public virtual void Update(GameTime gameTime)
        {
            // This runs even when the sprite is inactive, so a deactivation made during the
            // previous update reaches the animation now.
            Animations.Active = Active;

            if (Active)
            {
                // The speed cap comes after the wall checks, so a bounce or wall damping never
                // leaves the speed above MaxSpeed.
                KeepRotationUnderTwoPI();
                Velocity += Acceleration;
                Position += Velocity;
                CheckWalls();
                CheckSpeedLimit();


                Animations.Position = Position;
                if (RotateAnimation)
                {
                    Animations.Angle = Rotation;
                }
                if (UpdateAnimationFrame)
                {
                    Animations.Update(gameTime);
                }
                else
                {
                    // With frame updates off, the animation follows the sprite but keeps its
                    // current frame.
                    Animations.UpdatePosition();
                }
            }
        }
        #endregion

        #region draw methods
        public virtual void Draw(SpriteBatch spritebatch)
        {
            if (Active)
            {
                Animations.Draw(spritebatch);
            }
        }
        #endregion

        /// <summary>
        /// Rescales only when the speed is above MaxSpeed and keeps the direction, e.g. (30,40) has
        /// length 50 and with MaxSpeed 30 becomes (18,24).
        /// </summary>
        void CheckSpeedLimit()
        {
            float velMag = VectorToSpeed(Velocity);
            Vector2 direction = Vector2.Zero;

            if (velMag != 0)
            {

                if (velMag > MaxSpeed)
                {
                    direction = Vector2.Normalize(Velocity);
                    velMag = MaxSpeed;
                    Velocity = velMag * direction;
                }
            }
        }

        public void RotateTo(Vector2 direction)
        {
            Rotation = VectorToAngle(direction);
        }

        #region get directions
        public float DegToRad(float degrees) { return (float)((degrees * Math.PI) / 180.0); }
        public float RadToDeg(float radians) { return (float)((radians * 180) / Math.PI); }
        public Vector2 AngleToVector(float angle)
        {
            return new Vector2((float)(Math.Sin(angle)), (float)(-Math.Cos(angle)));
        }

        /// <summary>
        /// The inverse of AngleToVector, e.g. (1,0) gives π/2. Results lie in (-π, π], and negative
        /// values are shifted by KeepRotationUnderTwoPI on the next update.
        /// </summary>
        public float VectorToAngle(Vector2 vector)
        {
            return (float)Math.Atan2(vector.X, -vector.Y);
        }
        public float VectorToSpeed(Vector2 vector)
        {
            return vector.Length();
        }
        #endregion

        /// <summary>
        /// Makes a single correction per call, e.g. -0.5 becomes about 5.78. A rotation more than
        /// one full turn out of range needs several updates.
        /// </summary>
        protected void KeepRotationUnderTwoPI()
        {
            if (Rotation > 2 * Math.PI)
            {
                Rotation -= (float)(2 * Math.PI);
            }
            else if (Rotation < 0)
            {
                Rotation += (float)(2 * Math.PI);
            }
        }

        /// <summary>
        /// SpriteType 3 never wraps. In Bouncy and Neutral-like modes, types other than 0, 1 and 2
        /// are left untouched. Every mode at or above Damaging is handled like Neutral.
        /// </summary>
        void CheckWalls()
        {
            if (!disableWallCheck) //important to keep this in here!
            {
                if (Options.CurrentWallMode == Options.WallModes.WrapAround)
                {
                    if (SpriteType != 3) //if is not a particle
                        CheckWallsWrapAround();
                }
                else if (Options.CurrentWallMode == Options.WallModes.Bouncy)
                {
                    if (SpriteType == 0) // player
                        CheckWallsBouncey();
                    else if (SpriteType == 1) // enemy
                        CheckWallsBouncey();
                    else if (SpriteType == 2) // laser
                        CheckWallsBounceyWeapons();
                }
                else if (Options.CurrentWallMode == Options.WallModes.Neutral || Options.CurrentWallMode >= Options.WallModes.Damaging)
                {
                    if (SpriteType == 0) // player
                        CheckWallsNeutral();
                    else if (SpriteType == 1) // enemy
                        CheckWallsNeutral();
                    else if (SpriteType == 2) // laser
                        CheckOffScreen();
                }
            }
        }

        /// <summary>
        /// Tests the centre against half the size, so the sprite is deactivated only once it is
        /// entirely past an edge.
        /// </summary>
        void CheckOffScreen()
        {
            {//X range
                // check if laser is off screen
                if (Position.X + (Width / 2) < 0) // Off the left
                {
                    Active = false;
                }
                else if (Position.X - (Width / 2) > GlobalVariables.ResolutionX) // Off the right
                {
                    Active = false;
                }
            }

            // Y range
            // check if laser is off screen
            if (Position.Y + (Height / 2) < 0) // Off the top
            {
                Active = false;
            }
            else if (Position.Y - (Height / 2) > GlobalVariables.ResolutionY) // Off the bottom
            {
                Active = false;
            }
        }

        /// <summary>
        /// Uses the centre point, not the edges, and shifts by one full screen, so the sprite
        /// reappears on the opposite side at the same overshoot.
        /// </summary>
        void CheckWallsWrapAround()
        {
            // X range
            if (Position.X < 0) // Off the left
            {
                Position.X += GlobalVariables.ResolutionX;
            }
            else if (Position.X > GlobalVariables.ResolutionX) // Off the right
            {
                Position.X -= GlobalVariables.ResolutionX;
            }

            // Y range
            if (Position.Y < 0) // Off the top
            {
                Position.Y += GlobalVariables.ResolutionY;
            }
            else if (Position.Y > GlobalVariables.ResolutionY) // Off the bottom
            {
                Position.Y -= GlobalVariables.ResolutionY;
            }
        }

        /// <summary>
        /// Clamps the centre so the edge rests on the wall and flips one velocity component, which
        /// keeps the speed unchanged.
        /// </summary>
        void CheckWallsBouncey()
        {
            {//X range
                if (Position.X - (Width / 2) < 0) // Off the left
                {
                    Position.X = Width / 2;
                    Velocity.X = -Velocity.X;
                }
                else if (Position.X + (Width / 2) > GlobalVariables.ResolutionX) // Off the right
                {
                    Position.X = GlobalVariables.ResolutionX - Width / 2;
                    Velocity.X = -Velocity.X;
                }
            }

            // Y range
            if (Position.Y - (Height / 2) < 0) // Off the top
            {
                Position.Y = Height / 2;
                Velocity.Y = -Velocity.Y;
            }
            else if (Position.Y + (Height / 2) > GlobalVariables.ResolutionY) // Off the bottom
            {
                Position.Y = GlobalVariables.ResolutionY - (Height / 2);
                Velocity.Y = -Velocity.Y;
            }
        }

        void CheckWallsBounceyWeapons()
        {
            bool hitWall = false;

            // X range
            if (Position.X - (Width / 2) < 0) // Off the left
            {
                Position.X = Width / 2;
                Velocity.X = -Velocity.X;
                hitWall = true;
            }
            else if (Position.X + (Width / 2) > GlobalVariables.ResolutionX) // Off the right
            {
                Position.X = GlobalVariables.ResolutionX - Width / 2;
                Velocity.X = -Velocity.X;
                hitWall = true;
            }

            // Y range
            if (Position.Y - (Height / 2) < 0) // Off the top
            {
                Position.Y = Height / 2;
                Velocity.Y = -Velocity.Y;
                hitWall = true;
            }
            else if (Position.Y + (Height / 2) > GlobalVariables.ResolutionY) // Off the bottom
            {
                Position.Y = GlobalVariables.ResolutionY - (Height / 2);
                Velocity.Y = -Velocity.Y;
                hitWall = true;
            }

            // Realigns the heading to the reflected path, e.g. heading π/2 into the right wall
            // gives velocity (-v,0), whose angle -π/2 becomes 3π/2 on the next update.
            if (hitWall) Rotation = VectorToAngle(Velocity);
        }

        /// <summary>
        /// Keeps 30% of the reversed component, e.g. Velocity.X of -10 at the left wall becomes 3.
        /// A corner contact triggers ApplyHitAWall twice.
        /// </summary>
        void CheckWallsNeutral()
        {
            // X range
            if (Position.X - (Width / 2) < 0) // Off the left
            {
                Position.X = Width / 2;
                Velocity.X = -Velocity.X * neutralDampingAmount;

                ApplyHitAWall();
            }
            else if (Position.X + (Width / 2) > GlobalVariables.ResolutionX) // Off the right
            {
                Position.X = GlobalVariables.ResolutionX - Width / 2;
                Velocity.X = -Velocity.X * neutralDampingAmount;

                ApplyHitAWall();
            }

            // Y range
            if (Position.Y - (Height / 2) < 0) // Off the top
            {
                Position.Y = Height / 2;
                Velocity.Y = -Velocity.Y * neutralDampingAmount;

                ApplyHitAWall();
            }
            else if (Position.Y + (Height / 2) > GlobalVariables.ResolutionY) // Off the bottom
            {
                Position.Y = GlobalVariables.ResolutionY - (Height / 2);
                Velocity.Y = -Velocity.Y * neutralDampingAmount;

                ApplyHitAWall();
            }
        }

        /// <summary>
        /// Only a player in Damaging or Deadly mode sets hitAWall, and it is never cleared here.
        /// </summary>
        void ApplyHitAWall()
        {
            if (SpriteType == 0) // if it is a player
                if (Options.CurrentWallMode >= Options.WallModes.Damaging)
                {
                    hitAWall = true;
                }
        }

    }
}
