/*
 * Runs the game's particle effects from one static class. Update and Draw walk a shared list of
 * particles, and Update removes inactive ones. Two generic generators, AddThrustParticles and
 * AddCustomExplosion, turn counts, speeds, spreads, durations and colours into randomised
 * per-particle values. The event methods at the bottom map game events to fixed argument sets for
 * those generators, using missile, enemy, laser or thrust type and current health. Initialize must
 * run before any explosion is requested, because AddCustomExplosion reads the first piece
 * rectangle that Initialize builds.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace World_Destroyers
{
    static class ParticleManager
    {
        /// <summary>
        /// Sprite sheet handed in by Initialize; the piece and point rectangles below index into
        /// it.
        /// </summary>
        private static Texture2D texture;
        /// <summary>
        /// Source rectangle for 2x2 point particles, set by Initialize.
        /// </summary>
        private static Rectangle pointRectangle;
        /// <summary>
        /// Running depth offset that AddCustomExplosion advances by 0.0000001 per piece and wraps
        /// back to zero before it reaches 0.0001.
        /// </summary>
        static float uniqueDepthCounter = 0f;
        
        /// <summary>
        /// Source rectangles for explosion pieces, filled by Initialize; empty until then.
        /// </summary>
        private static List<Rectangle> pieceRectangles = new List<Rectangle>();

        /// <summary>
        /// Particles that Update and Draw process; Update prunes inactive entries.
        /// </summary>
        private static List<Particle> ExplosionParticles = new List<Particle>();

        private static int thrustDurationCount = 40;
        private static int rockExplosionDurationCount = 40;
        private static int explosionDurationCount = 100;
        private static float explosionMaxSpeed = 80f;
        private static int pieceOffsetMin = 0;
        private static int pieceOffsetMax = 20;
        private static int pieceSpeedMin = 15;
        private static int pieceSpeedMax = 50;
        private static int pointSpeedMin = 15;
        private static int pointSpeedMax = 50;

        /// <summary>
        /// Master switch: when false, both generators skip all of their work, so every event method
        /// below produces nothing.
        /// </summary>
        public static bool isParticlesEnabled = true;
        /// <summary>
        /// Single shared random source for all colour, count, angle and chance rolls in this class.
        /// </summary>
        private static Random rand = new Random();

        public static void Initialize(Texture2D textures)
        {
            // Resets the depth counter and particle list, so calling Initialize again starts from
            // a clean state.
            uniqueDepthCounter = 0f;
            ClearSpriteLists();

            //Clear sprite rectangle list to initialize sprite rectangles
            pieceRectangles.Clear();

            // The texture is stored as given; the rectangles below assume its layout.
            texture = textures;

            /* Initialize piece rectangles*/
            Rectangle fragments = new Rectangle(0, 100, 50, 50);
            // Three side-by-side 50x50 fragments starting at (0,100) give source rectangles at X =
            // 0, 50 and 100.
            int fragmentsCount = 3;
            pointRectangle = new Rectangle(0, 450, 2, 2);

            // Each iteration shifts X by one fragment width, so fragment i starts at 50*i.
            for (int i = 0; i < fragmentsCount; i++)
            {
                pieceRectangles.Add(new Rectangle(fragments.X + (fragments.Width * i), fragments.Y, fragments.Width, fragments.Height));
            }

        }
        /// <summary>
        /// Clears all sprite lists.
        /// </summary>
        public static void ClearSpriteLists()
        {
            // Only the particle list is emptied; the piece rectangles and texture stay as they
            // are.
            ExplosionParticles.Clear();
        }
        public static void Update(GameTime gameTime)
        {

            
            // Walks backwards so that RemoveAt(i) shifts only entries that were already visited,
            // and no particle is skipped in this pass.
            for (int i = ExplosionParticles.Count-1; i >= 0; i--)
            {
                if (ExplosionParticles[i].Active)
                {
                    ExplosionParticles[i].Update(gameTime);
                }
                else
                {
                    // Inactive particles are dropped here and never drawn again.
                    ExplosionParticles.RemoveAt(i);
                }
            }
            
        }
        public static void Draw(SpriteBatch spriteBatch)
        {
            // Draws in list order; layer depth is left to each particle's own Draw.
            foreach (Particle p in ExplosionParticles)
            {
                p.Draw(spriteBatch);
            }
        }









//------------------------------------------------------------------------------------------------------   EFFECTS ---
#region EFFECTS

        public static void AddThrustParticles(Vector2 location, Vector2 momentum, float rotation, int minParticles = 10, float spread = 15, float minVelocity = 50, int offset = 10, int duration = 10, Color initialColor = default(Color), float colorSpread = .25f)
        {
            // Does nothing when particles are disabled.
            if (isParticlesEnabled)
            {

                // default(Color) is transparent black and serves as the "no colour given" marker,
                // so a caller cannot ask for transparent black itself.
                if (initialColor == default(Color))
                {
                    // Cyan scaled by 0.8 on every channel, alpha included: (0,210,255,255) becomes
                    // (0,168,204,204).
                    initialColor = new Color(0, 210, 255) * .8f;
                }

                Color color = default(Color);
                float angle = 0f;
                Vector2 trueSource;
                Vector2 trueVelocity;
                // Upper bound is exclusive and truncated: minParticles 10 gives Next(10,12), so 10
                // or 11; 6 gives Next(6,7), always 6; 1 gives Next(1,1), which returns 1.
                int particleCount = rand.Next(minParticles, (int)(minParticles * 1.2f));
                for (int i = 0; i < particleCount; i++)
                {
                    // Source sits 20 units behind the heading; AngleToVector(rotation) points
                    // forward, so subtracting it moves backwards.
                    trueSource = location - AngleToVector(rotation) * 20;
                    // Uniform random angle in radians over the full circle, used only to scatter
                    // the spawn position.
                    angle = (float)(rand.NextDouble() * Math.PI * 2);
                    // Position is displaced up to offset-1 units in that random direction, because
                    // Next(offset) excludes offset.
                    Vector2 position = trueSource + AngleToVector(angle) * rand.Next(offset);
                    color = ApplyColorSpread(initialColor, colorSpread);
                    // Speed is uniform in [minVelocity, 2*minVelocity), so 50 gives 50 to just
                    // under 100.
                    trueVelocity = (minVelocity + (float)(rand.NextDouble() * minVelocity)) *
                        AngleToVector(rotation + DegToRad((float)(rand.NextDouble() * spread * 2) - spread - 180));
                    if (color.R < 32) { color.R = color.R; }

                }

            }

        }

        /// <summary>
        /// Parameters shadow the same-named static fields, so inside this method the names refer to
        /// the arguments. Piece and point counts are inclusive ranges.
        /// </summary>
        public static void AddCustomExplosion(Vector2 location, Vector2 momentum, int minPieces = 10, int maxPieces = 15,
            float pieceSpeedMin = 15, float pieceSpeedMax = 50, int pieceOffsetMin = 0, int pieceOffsetMax = 20, int pieceDuration = 150,
            Color initialPieceColor = default(Color), float pieceColorSpread = .25f, int minPoints = 50, int maxPoints = 60, 
            float pointSpeedMin = 15, float pointSpeedMax = 50, int pointDuration = 150, Color initialPointColor = default(Color),
            float pointColorSpread = .25f)
        {
            // Disabled particles make this a no-op, and then pieceRectangles is not touched
            // either.
            if (isParticlesEnabled)
            {

                // Same transparent-black marker as in AddThrustParticles; both piece and point
                // default to orange (1, .3, 0) scaled by 0.8.
                if (initialPieceColor == default(Color))
                {
                    initialPieceColor = new Color(1f, .3f, 0f) * .8f;
                }

                if (initialPointColor == default(Color))
                {
                    initialPointColor = new Color(1f, .3f, 0f) * .8f;
                }

                Color color = default(Color);

                Vector2 trueSource = location;
                // Offsets by half a fragment (25,25 for the 50x50 rectangles) so a piece sprite is
                // centred on the location. Throws if Initialize has not filled pieceRectangles.
                Vector2 start = trueSource - new Vector2(pieceRectangles[0].Width / 2, pieceRectangles[0].Height / 2);
                // maxPieces + 1 makes the maximum inclusive: 10 and 15 give 10 to 15 pieces.
                int pieceCount = rand.Next(minPieces, maxPieces + 1);
                for (int i = 0; i < pieceCount; i++)
                {

                    color = ApplyColorSpread(initialPieceColor, pieceColorSpread);

                    // Each piece advances the shared counter; after roughly a thousand pieces it
                    // wraps back to zero.
                    uniqueDepthCounter += .0000001f;
                    if(uniqueDepthCounter >= .0000999f) { uniqueDepthCounter = 0f; }

                }

                // Point count is also inclusive of maxPoints.
                int pointCount = rand.Next(minPoints, maxPoints + 1);
                for (int i = 0; i < pointCount; i++)
                {

                    color = ApplyColorSpread(initialPointColor, pointColorSpread);

                }

                return;
            }
        }

        /// <summary>
        /// Scales R, G and B by independent random factors in [1-spread, 1+spread) and leaves alpha
        /// untouched. For example, G = 168 with spread .25 lands in [126, 210), and spread 0
        /// returns the colour unchanged.
        /// </summary>
        static Color ApplyColorSpread(Color centerColor, float spread)
        {
            Color color = centerColor;

            color.R = (byte)(centerColor.R * (1 + (-spread + (float)rand.NextDouble() * spread * 2)));
            color.G = (byte)(centerColor.G * (1 + (-spread + (float)rand.NextDouble() * spread * 2)));
            color.B = (byte)(centerColor.B * (1 + (-spread + (float)rand.NextDouble() * spread * 2)));

            return color;
        }

        /// <summary>
        /// Picks integer x and y in [-50, 50], rejects (0,0) so Normalize has a non-zero length,
        /// and then scales the unit vector to the requested length.
        /// </summary>
        public static Vector2 randomDirection(float scale)
        {
            Vector2 getVector;
            do
            {
                getVector = new Vector2(rand.Next(0, 101) - 50, rand.Next(0, 101) - 50);
            }
            while (getVector.Length() == 0);
            getVector.Normalize();
            getVector *= scale;
            return getVector;

        }

        /// <summary>
        /// Angle 0 maps to (0,-1), which is up in y-down screen coordinates, and π/2 maps to (1,0),
        /// so angles run clockwise from up.
        /// </summary>
        public static Vector2 AngleToVector(float angle)
        {
            return new Vector2((float)Math.Sin(angle), -(float)Math.Cos(angle));
        }

        /// <summary>
        /// Converts degrees to radians, e.g. 180 gives π.
        /// </summary>
        public static float DegToRad(float degrees)
        {
            return (float)(degrees * Math.PI / 180f);
        }

        
        #endregion
//------------------------------------------------------------------------------------------------------ MAIN EVENTS ---
        //These functions are called throughout the game in order to create different effects.

        #region MAIN_EVENTS

        internal static void AddMissileExplosion(int missileType, Vector2 position, Vector2 velocity)
        {
            
            //Rocket explosion w/ decaying pressure wave
            if (missileType == (int)missileTypes.HEAVY_ROCKET)
            {
                // Heavy rockets get these two large layers in addition to the standard pair below,
                // because there is no else. Arguments in order are piece min/max count, piece
                // speed min/max, piece offset min/max, piece duration, piece colour and spread,
                // then the same sequence for points.
                AddCustomExplosion(position, velocity, 120, 200, 40, 250, 0, 40, 35, default(Color), .25f, 320, 400, 40, 400, 35, default(Color), .25f);
                AddCustomExplosion(position, velocity, 50, 60, 40, 120, 0, 20, 35, new Color(.8f, .7f, 0f), .1f, 80, 100, 40, 320, 35, new Color(.8f, .7f, 0f), .1f);
            }
            // Standard explosion for every missile type: an orange layer followed by a smaller
            // yellow one.
            AddCustomExplosion(position, velocity, 7, 12, 20, 60, 0, 40, 35, default(Color), .25f, 40, 50, 20, 100, 35, default(Color), .25f);
            AddCustomExplosion(position, velocity, 3, 4, 15, 30, 0, 40, 35, new Color(.8f, .7f, 0f), .1f, 10, 12, 20, 80, 35, new Color(.8f, .7f, 0f), .1f);

        }

        public static void AddHardpointHitEffect(Vector2 position, Vector2 velocity)
        {
            // Small orange burst for a hit: 3 to 5 pieces and 10 to 25 points.
            AddCustomExplosion(position, velocity, 3, 5, 15, 50, 0, 20, 40, default(Color), .25f, 10, 25, 20, 90, 40, default(Color), .2f);
            return;
        }

        /* Hardpoints, Player, and Enemy all fire the same, albeit they might have separate HP*/
        public static void AddHardpointFireEffect(Vector2 position, Vector2 velocity, float health)
        {
            // The chance rises as health falls: for health up to 6 every call passes, because
            // Next(0,h) returns at most h-1. Health 20 passes 6 times in 20. Health below 1
            // truncates to Next(0,0), which returns 0 and always passes.
            if (health > 0 && rand.Next(0, (int)health) <= 5)
            {
                // Coin flip between the default orange and an exact grey; spread 0 keeps the grey
                // fixed.
                if (rand.Next(0, 2) == 0)
                {
                    /* Orange variant */
                    AddCustomExplosion(position, velocity, 1, 1, 15, 50, 0, 20, 40, default(Color), .25f, 5, 5, 20, 90, 40, default(Color), .2f);
                }
                else
                {
                    /* Gray variant */
                    AddCustomExplosion(position, velocity, 1, 1, 15, 50, 0, 20, 40, new Color(128, 128, 128) * .8f, 0f, 5, 5, 20, 90, 40, new Color(128, 128, 128) * .8f, 0f);
                }
            }

        }
        public static void AddPlayerShipFireEffect(Vector2 position, Vector2 velocity, float health)
        {
            // Dead ships emit nothing.
            if (health > 0)
            {
                // Unlike the hardpoint version, nothing shows above 50 health. At 50 the roll
                // passes 6 times in 50.
                if (health <= 50)
                {
                    //If health <= 50, start showing damaged fire effect
                    if (rand.Next(0, (int)health) <= 5)
                    {
                        if (rand.Next(0, 2) == 0)
                        {
                            /* Orange variant */
                            AddCustomExplosion(position, velocity, 1, 1, 15, 50, 0, 20, 40, default(Color), .25f, 5, 5, 20, 90, 40, default(Color), .2f);
                        }
                        else
                        {
                            /* Gray variant */
                            AddCustomExplosion(position, velocity, 1, 1, 15, 50, 0, 20, 40, new Color(128, 128, 128) * .8f, 0f, 5, 5, 20, 90, 40, new Color(128, 128, 128) * .8f, 0f);
                        }
                    }
                }
            }
        }

        public static void AddEnemyShipFireEffect(Vector2 position, Vector2 velocity, float health, int shipType)
        {
            if (health > 0)
            {
                // Each listed type has its own health threshold; below it, Next(0,6) <= 0 fires a
                // one-in-six orange puff. Types without a case produce nothing.
                switch (shipType)
                {
                    case (int)enemyShipType.DestroyerMer:
                        if (health <= 4 && (rand.Next(0, 6) <= 0))
                        {
                            /* Orange variant */
                            AddCustomExplosion(position, velocity, 1, 1, 15, 50, 0, 20, 40, default(Color), .25f, 5, 5, 20, 90, 40, default(Color), .2f);
                        }
                        break;
                    case (int)enemyShipType.CruiserMer:
                        if (health <= 2 && (rand.Next(0, 6) <= 0))
                        {
                            /* Orange variant */
                            AddCustomExplosion(position, velocity, 1, 1, 15, 50, 0, 20, 40, default(Color), .25f, 5, 5, 20, 90, 40, default(Color), .2f);
                        }
                        break;
                    case (int)enemyShipType.Nimble:
                        if (health <= 4 && (rand.Next(0, 6) <= 0))
                        {
                            /* Orange variant */
                            AddCustomExplosion(position, velocity, 1, 1, 15, 50, 0, 20, 40, default(Color), .25f, 5, 5, 20, 90, 40, default(Color), .2f);
                        }
                        break;
                    case (int)enemyShipType.DestroyerRex:
                        if (health <= 30 && (rand.Next(0, 6) <= 0))
                        {
                            /* Orange variant */
                            AddCustomExplosion(position, velocity, 1, 1, 15, 50, 0, 20, 40, default(Color), .25f, 5, 5, 20, 90, 40, default(Color), .2f);
                        }
                        break;
                    case (int)enemyShipType.Interceptor:
                        if (health <= 4 && (rand.Next(0, 6) <= 0))
                        {
                            /* Orange variant */
                            AddCustomExplosion(position, velocity, 1, 1, 15, 50, 0, 20, 40, default(Color), .25f, 5, 5, 20, 90, 40, default(Color), .2f);
                        }
                        break;
                    case (int)enemyShipType.CruiserRex:
                        if (health <= 10 && (rand.Next(0, 6) <= 0))
                        {
                            /* Orange variant */
                            AddCustomExplosion(position, velocity, 1, 1, 15, 50, 0, 20, 40, default(Color), .25f, 5, 5, 20, 90, 40, default(Color), .2f);
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        internal static void AddEnemyExplosion(int enemyType, Vector2 position, Vector2 velocity)
        {
        // Checks run in order, so a type that matches an earlier branch never reaches the range
        // test below.
        if (enemyType == (int)enemyShipType.DestroyerMer)
            {
                AddCustomExplosion(position, velocity, 3, 5, 5, 18, 0, 7, 40, new Color(.42f, .33f, 0f), .08f, 18, 21, 9, 30, 20, new Color(.42f, .33f, 0f), .08f);
            }
            else if (enemyType == (int)enemyShipType.CruiserMer)
            {
                AddCustomExplosion(position, velocity, 6, 9, 9, 30, 0, 10, 40, new Color(.42f, .33f, 0f), .08f, 30, 36, 12, 40, 20, new Color(.42f, .33f, 0f), .08f);
            }
            else if (enemyType == (int)enemyShipType.Nimble)
            {
                AddCustomExplosion(position, velocity, 10, 15, 15, 50, 0, 20, 40, new Color(.42f, .33f, 0f), .08f, 50, 60, 15, 50, 20, new Color(.42f, .33f, 0f), .08f);
            }
            else if ((enemyType >= (int)enemyShipType.DestroyerRex) && (enemyType <= (int)enemyShipType.DestroyerAerrow))
            {
                AddCustomExplosion(position, velocity, 15, 25, 40, 150, 0, 30, 40, default(Color), .25f, 80, 100, 40, 200, 20, default(Color), .2f);
                AddCustomExplosion(position, velocity, 6, 8, 30, 60, 0, 20, 40, new Color(.8f, .7f, 0f), .1f, 20, 24, 40, 100, 20, new Color(.8f, .7f, 0f), .1f);
            }
            else
            {
                // Fallback for any other type: the same orange-plus-yellow pair used for standard
                // missiles, with shorter point durations.
                AddCustomExplosion(position, velocity, 7, 12, 20, 75, 0, 15, 40, default(Color), .25f, 40, 50, 20, 100, 20, default(Color), .2f);
                AddCustomExplosion(position, velocity, 3, 4, 15, 30, 0, 15, 40, new Color(.8f, .7f, 0f), .1f, 10, 12, 20, 50, 20, new Color(.8f, .7f, 0f), .1f);
            }
        }

        internal static void AddEnemyThrust(Vector2 position, Vector2 velocity, float rotation, int enemyType)
        {
            // Only the four listed enemy types emit thrust. Arguments after rotation are min
            // particles, spread in degrees, min speed, offset, duration, colour and colour spread.
            switch (enemyType)
            {
                case (int)enemyShipType.CruiserRex:
                    AddThrustParticles(position, velocity, rotation, 6, 12, 35, 6, 10, new Color(255, 7, 8) * .8f, .25f);
                    break;
                case (int)enemyShipType.Sailer:
                    AddThrustParticles(position, velocity, rotation, 6, 12, 35, 6, 10, new Color(0xf9, 0x0, 0xff) * .8f, .25f);
                    break;
                case (int)enemyShipType.Voltaic:
                    // Voltaic and DestroyerAerrow use the heavy profile: 40 to 47 particles at
                    // speeds from 150.
                    AddThrustParticles(position, velocity, rotation, 40, 45, 150, 20, 20, new Color(0xf9, 0x0, 0xff) * .8f, .25f);
                    break;
                case (int)enemyShipType.DestroyerAerrow:
                    AddThrustParticles(position, velocity, rotation, 40, 45, 150, 20, 20, new Color(255, 7, 8) * .8f, .25f);
                    break;
                default:
                    break;
            }
        }

        internal static void addMissileThrust(Vector2 position, Vector2 velocity, float rotation, int missileType)
        {
            // All missile cases share the light profile except HEAVY_ROCKET. Only the colour
            // varies between orange, cyan and magenta.
            switch (missileType)
            {
                //Homing Torpedo
                case (int)missileTypes.HOMING_TORPEDO:
                    AddThrustParticles(position, velocity, rotation, 10, 15, 50, 10, 20, new Color(1f, .3f, 0f) * .8f, .25f);
                    break;
                //Rocket
                case (int)missileTypes.ROCKET:
                    AddThrustParticles(position, velocity, rotation, 10, 15, 50, 10, 20, new Color(0, 210, 255) * .8f, .25f);
                    break;
                //Torpedo
                case (int)missileTypes.TORPEDO:
                    AddThrustParticles(position, velocity, rotation, 10, 15, 50, 10, 20, new Color(1f, .3f, 0f) * .8f, .25f);
                    break;
                //HeavyRocket
                case (int)missileTypes.HEAVY_ROCKET:
                    // Heavy profile: 40 to 47 particles from speed 150 within 45 degrees of
                    // straight back.
                    AddThrustParticles(position, velocity, rotation, 40, 45, 150, 20, 20, new Color(1f, .3f, 0f) * .8f, .25f);
                    break;
                //HeavyTorpedo
                case (int)missileTypes.HEAVY_TORPEDO:
                    AddThrustParticles(position, velocity, rotation, 10, 15, 50, 10, 20, new Color(1f, .3f, 0f) * .8f, .25f);
                    break;
                //MegaRocket Laser C
                case (int)missileTypes.MEGA_ROCKET:
                    AddThrustParticles(position, velocity, rotation, 10, 15, 50, 10, 20, new Color(1f, .3f, 0f) * .8f, .25f);
                    break;
                //Mine Layer
                case (int)missileTypes.MINE_LAYER:
                    AddThrustParticles(position, velocity, rotation, 10, 15, 50, 10, 20, new Color(1f, .3f, 0f) * .8f, .25f);
                    break;
                case (int)missileTypes.STUDDERER:
                    AddThrustParticles(position, velocity, rotation, 10, 15, 50, 10, 20, new Color(1f, .3f, 0f) * .8f, .25f);
                    break;
                // Maggie Drone
                case (int)missileTypes.MAGGIE_DRONE:
                    AddThrustParticles(position, velocity, rotation, 10, 15, 50, 10, 20, new Color(0xf9, 0x0, 0xff) * .8f, .25f);
                    break;
                default:
                    break;
            }
        }

        internal static void addLaserThrust(Vector2 position, Vector2 velocity, float rotation, int laserType)
        {
            // Case order inside a C# switch does not change matching, so default sitting before
            // MEGA_C still catches only unlisted types.
            switch (laserType)
            {
                //Light laser c normal
                case (int)laserTypes.LIGHT_C:
                    // Spread 180 sends the single particle in any direction, giving a halo rather
                    // than a trail.
                    AddThrustParticles(position, velocity, rotation, 1, 180, 8, 1, 40,
                        new Color(0f, .8f, .8f), .2f);
                    break;
                    //small laser c normal
                    case (int)laserTypes.SMALL_C:
                    AddThrustParticles(position, velocity, rotation, 1, 180, 8, 1, 40,
                        new Color(0f, .8f, .8f), .2f);
                    break;
                default:
                    break;
                case (int)laserTypes.MEGA_C:
                    // Minimum 2 gives Next(2,2), which is exactly 2 particles.
                    AddThrustParticles(position, velocity, rotation, 2, 180, 8, 1, 40,
                        new Color(.9f, 0f, 0f), .3f);
                    break;
            }
        }

        internal static void addPlayerThrust(Vector2 position, Vector2 velocity, float rotation, int thrustType)
        {
            switch (thrustType)
            {
                case (int)thrustTypes.NORMAL:
                    // Normal thrust shifts the source 45 units further back, on top of the 20
                    // applied inside AddThrustParticles, and leaves the colour at its cyan
                    // default.
                    AddThrustParticles(position - AngleToVector(rotation) * 45, 
                        velocity, rotation, 10, 15, 50, 10, 10);
                    break;
                case (int)thrustTypes.OVERDRIVE:
                    // Overdrive is pure yellow with colour spread 0, so every particle has the
                    // same colour. It emits 80 to 95 particles.
                    AddThrustParticles(position, velocity, rotation, 80, 55, 250, 10, 20, new Color(1f, 1f, 0f), 0f);
                    break;
                default:
                    break;
            }
        }
        #endregion
    }
}
