/*
 * An explosion sprite whose constructor sets collision padding, impact power and a class value for
 * its type, and records which screen edges its effect radius crosses. Non-vortex explosions stay
 * active only while their animation is active. The vortex (type 3) scales up, counts down a
 * lifetime, then scales down and deactivates. While alive, each update pulls nearby players,
 * enemies and detached hardpoints toward its centre. The pull uses CalculateVortexWrap, which
 * needs the edge flags set by checkPiercings so objects across a wrapped screen border are pulled
 * the short way.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace World_Destroyers
{
    class Explosion : Sprite
    {
        public int Type;
        /// <summary>
        /// Read outside this class; the constructor sets 2, or 1 for the vortex.
        /// </summary>
        public int Class;
        public float Damage;
        /// <summary>
        /// Compared with each player's PlayerIndex so that, outside coop mode, the vortex never
        /// pulls its owner.
        /// </summary>
        public int PlayerWhoShot;

        /// <summary>
        /// Milliseconds left before a vortex starts closing; only type 3 sets or reads it.
        /// </summary>
        public float Lifetime;
        public float ImpactPower;

        /// <summary>
        /// Set by checkPiercings. Top and bottom are never both true, and neither are left and
        /// right.
        /// </summary>
        public bool piercedTop = false;
        public bool piercedBottom = false;
        public bool piercedLeft = false;
        public bool piercedRight = false;

        /// <summary>
        /// Vortex scale phases. Opening takes priority over closing in UpdateVortex.
        /// </summary>
        bool isOpening = false, isClosing = false;
        /// <summary>
        /// One screen height and width as offsets. They are captured when the explosion is built,
        /// so they use the resolution in effect at that moment.
        /// </summary>
        Vector2 wrapY = new Vector2(0, GlobalVariables.ResolutionY);
        Vector2 wrapX = new Vector2(GlobalVariables.ResolutionX, 0);

        /***************
         *   0: basic
         *   1: nuke
         *   2: poison
         *   3: vortex
         * *************/

        public Explosion(Animation animation, Texture2D texture, Vector2 position, Vector2 velocity, float angle, int explosionType)
            : base(animation, texture, position, velocity, angle)
        {
            this.SpriteType = 2; // explosion
            this.Velocity = Vector2.Zero;
            // Random.Next excludes its upper bound, so the start rotation is a whole degree from 0
            // to 359.
            this.Rotation = this.DegToRad(WeaponsManager.random.Next(0, 360));
            this.Type = explosionType;
            this.Class = 2;

            this.isOpening = false;
            this.isClosing = false;

            // A type outside 0 to 3 leaves ImpactPower at 0 and all edge flags false.
            if (this.Type == 0)
            {
                this.CollisionPadding = 10;
                this.ImpactPower = 4;
                this.checkPiercings(position, CollRadius);
            }

            else if (this.Type == 1)
            {
                this.CollisionPadding = 10;
                this.ImpactPower = 20;
                this.checkPiercings(position, CollRadius);
            }

            else if (this.Type == 2)
            {
                this.CollisionPadding = 10;
                this.ImpactPower = 2;
                this.checkPiercings(position, CollRadius);
            }

            else if (this.Type == 3)
            {
                // The vortex tests edges against VortexRadius rather than CollRadius, so the wrap
                // check matches the reach of its pull.
                this.CollisionPadding = 125;
                this.Lifetime = 15000;
                this.ImpactPower = 0;

                this.isOpening = true;
                this.isClosing = false;
                // Starts invisible; UpdateVortex grows it to full size.
                this.Animations.Scale = 0;
                this.checkPiercings(position, Options.VortexRadius);

                this.Class = 1;
            }
        }

        private void checkPiercings(Vector2 position, float effectRadius)
        {
            this.piercedTop = false;
            this.piercedBottom = false;
            this.piercedLeft = false;
            this.piercedRight = false;

            // Because of the else-if, a radius over half the screen marks only the top. Example:
            // with ResolutionY 720 and radius 100, Y = 50 sets top, and Y = 650 sets bottom
            // because 650 > 620.
            if (position.Y < effectRadius)
            {
                this.piercedTop = true;
            }

            else if (position.Y > GlobalVariables.ResolutionY - effectRadius)
            {
                this.piercedBottom = true;
            }

            if (position.X < effectRadius)
            {
                this.piercedLeft = true;
            }

            else if (position.X > GlobalVariables.ResolutionX - effectRadius)
            {
                this.piercedRight = true;
            }
        }

        public override void Update(GameTime gameTime)
        {
            if (this.Type == 3)
            {
                this.UpdateVortex(gameTime);
            }
            else
            {
                this.Active = this.Animations.Active;
            }

            // Runs after the vortex logic, so a vortex deactivated this frame still gets the base
            // update.
            base.Update(gameTime);
        }

        private void UpdateVortex(GameTime gameTime)
        {
            // Milliseconds is only the millisecond part of the TimeSpan, which equals the full
            // frame time for frames shorter than a second.
            this.Lifetime -= gameTime.ElapsedGameTime.Milliseconds;
            if (this.Lifetime <= 0)
            {
                // Stays set on every later update. The else-if below delays the shrink until the
                // vortex has fully opened.
                this.isClosing = true;
            }

            if (this.isOpening == true)
            {
                // The scale grows by a fixed step per update, not per unit of time, so it reaches
                // 2 after 20 updates whatever the frame rate.
                this.Animations.Scale += 0.1f;

                if (this.Animations.Scale >= 2)
                {
                    this.Animations.Scale = 2f;
                    this.isOpening = false;
                }

            }

            else if (this.isClosing == true)
            {
                // It also takes 20 updates to shrink from 2 to 0.
                this.Animations.Scale -= 0.1f;

                if (this.Animations.Scale <= 0)
                {
                    this.Animations.Scale = 0;
                    // The pull below still runs on this final frame.
                    this.Active = false;
                }
            }

            // A placeholder only; every use first overwrites it with a computed distance.
            float distance = 999999;

            // vortex effect for vortex cannon
            if (!Options.CoopMode)
            {
                foreach (Player player in PlayerManager.PlayerList)
                {
                    if (player != null)
                    {
                        // Only pull enemy players
                        if (player.PlayerIndex != this.PlayerWhoShot)
                        {
                            if (player.Dead == false)
                            {
                                Vector2 wrapAdjustment = new Vector2(0, 0);
                                distance = this.CalculateVortexWrap(player.Position, out wrapAdjustment);

                                if (distance < Options.VortexRadius)
                                {
                                    // Points toward the nearest copy of the vortex, which may be
                                    // shifted by a screen size, so the pull can cross an edge.
                                    Vector2 pullDir = Position + wrapAdjustment - player.Position;
                                    pullDir.Normalize();
                                    // Falloff is 1 - (d/R)^2.5. At d = R/2, 0.5^2.5 ≈ 0.177, so
                                    // pow ≈ 0.823 and velocity gains about 1.65 per update. At the
                                    // radius the pull reaches 0.
                                    float pow = (1 - (float)System.Math.Pow((double)(distance / Options.VortexRadius), 2.5f));
                                    player.Velocity += 2f * pow * pullDir;
                                }
                            }
                        }
                    }
                }
            }

            else if ((int)Options.CurrentDifficulty >= 3)
            {
                foreach (Player player in PlayerManager.PlayerList)
                {
                    if (player != null)
                    {
                        if (player.Dead == false)
                        {
                            Vector2 wrapAdjustment = new Vector2(0, 0);
                            distance = this.CalculateVortexWrap(player.Position, out wrapAdjustment);

                            if (distance < Options.VortexRadius)
                            {
                                Vector2 pullDir = Position + wrapAdjustment - player.Position;
                                pullDir.Normalize();
                                float pow = (1 - (float)System.Math.Pow((double)(distance / Options.VortexRadius), 2.5f));
                                player.Velocity += 2f * pow * pullDir;
                            }
                        }
                    }
                }
            }

            // Enemies are pulled only when active. The hardpoint check below runs whether or not
            // the enemy is active.
            foreach (Enemy e in EnemyManager.EnemyList)
            {
                if (e.Active)
                {
                    Vector2 wrapAdjustment = new Vector2(0, 0);
                    distance = this.CalculateVortexWrap(e.Position, out wrapAdjustment);

                    if (distance < Options.VortexRadius)
                    {
                        Vector2 pullDir = Position + wrapAdjustment - e.Position;
                        pullDir.Normalize();
                        float pow = (1 - (float)System.Math.Pow((double)(distance / Options.VortexRadius), 2.5f));
                        e.Velocity += 2f * pow * pullDir;
                    }
                }

                // Only these two enemy types have their HardpointArray walked. Attached hardpoints
                // are skipped, and only free ones are pulled.
                if (e.EnemyType == 4 || e.EnemyType == 5) // Grav Sucker & Dragon
                {
                    foreach (Hardpoint h in e.HardpointArray)
                    {
                        if (h != null)
                        {
                            if (h.Active)
                            {
                                if (!h.isAttached)
                                {
                                    Vector2 wrapAdjustment = new Vector2(0, 0);
                                    distance = this.CalculateVortexWrap(h.Position, out wrapAdjustment);

                                    if (distance < Options.VortexRadius)
                                    {
                                        Vector2 pullDir = Position + wrapAdjustment - h.Position;
                                        pullDir.Normalize();
                                        float pow = (1 - (float)System.Math.Pow((double)(distance / Options.VortexRadius), 2.5f));
                                        h.Velocity += 2f * pow * pullDir;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only delegates to Sprite.Draw.
        /// </summary>
        public override void Draw(SpriteBatch spritebatch)
        {
            base.Draw(spritebatch);
        }

        /// <summary>
        /// Returns the smallest distance from the object to the vortex or to any copy of it shifted
        /// across a crossed edge. It also returns the shift to add to Position. Example: with
        /// ResolutionX 1280, a vortex at X = 50 that crosses the left edge, and an object at X =
        /// 1250 on the same row, the direct distance is 1200. The copy at X = 1330 is only 80 away,
        /// so the adjustment is (1280, 0).
        /// </summary>
        private float CalculateVortexWrap(Vector2 objectPosition, out Vector2 wrapAdjustment)
        {
            float distance = Vector2.Distance(objectPosition, this.Position);
            wrapAdjustment = new Vector2(0, 0);
            float wrapDistance;

            // Candidates are tried in a fixed order and replace the current one only when strictly
            // closer, so ties keep the earlier choice, starting with the direct distance.
            if (this.piercedTop)
            {
                wrapDistance = Vector2.Distance(objectPosition, this.Position + this.wrapY);

                if (wrapDistance < distance)
                {
                    distance = wrapDistance;
                    wrapAdjustment = this.wrapY;
                }
            }

            if (this.piercedBottom)
            {
                wrapDistance = Vector2.Distance(objectPosition, this.Position - this.wrapY);

                if (wrapDistance < distance)
                {
                    distance = wrapDistance;
                    wrapAdjustment = -this.wrapY;
                }
            }

            if (this.piercedLeft)
            {
                wrapDistance = Vector2.Distance(objectPosition, this.Position + this.wrapX);

                if (wrapDistance < distance)
                {
                    distance = wrapDistance;
                    wrapAdjustment = this.wrapX;
                }
            }

            if (this.piercedRight)
            {
                wrapDistance = Vector2.Distance(objectPosition, this.Position - this.wrapX);

                if (wrapDistance < distance)
                {
                    distance = wrapDistance;
                    wrapAdjustment = -this.wrapX;
                }
            }

            // When the vortex crosses two adjacent edges, the diagonal copy in the opposite corner
            // may be the nearest one.
            if (this.piercedTop && this.piercedLeft)
            {
                wrapDistance = Vector2.Distance(objectPosition, this.Position + this.wrapY + this.wrapX);

                if (wrapDistance < distance)
                {
                    distance = wrapDistance;
                    wrapAdjustment = this.wrapY + this.wrapX;
                }
            }

            if (this.piercedTop && this.piercedRight)
            {
                wrapDistance = Vector2.Distance(objectPosition, this.Position + this.wrapY - this.wrapX);

                if (wrapDistance < distance)
                {
                    distance = wrapDistance;
                    wrapAdjustment = this.wrapY - this.wrapX;
                }
            }

            if (this.piercedBottom && this.piercedLeft)
            {
                wrapDistance = Vector2.Distance(objectPosition, this.Position - this.wrapY + this.wrapX);

                if (wrapDistance < distance)
                {
                    distance = wrapDistance;
                    wrapAdjustment = -this.wrapY + this.wrapX;
                }
            }

            if (this.piercedBottom && this.piercedRight)
            {
                wrapDistance = Vector2.Distance(objectPosition, this.Position - this.wrapY - this.wrapX);

                if (wrapDistance < distance)
                {
                    distance = wrapDistance;
                    wrapAdjustment = -this.wrapY - this.wrapX;
                }
            }

            return distance;
        }
    }
}
