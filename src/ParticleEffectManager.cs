using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace World_Destroyers
{
    /// <summary>
    /// Static, so one pool and one Random serve every caller. LoadContent must have run before Draw
    /// uses the texture.
    /// </summary>
    static class ParticleEffectManager
    {
        // Stores rectangles of particle spritesheet
        static Microsoft.Xna.Framework.Rectangle[] particleRectangles = new Microsoft.Xna.Framework.Rectangle[5];

        // Object pool for particles
        static CircularParticleArray ParticleList;

        // Random object
        public static System.Random random = new System.Random();

        // The unique depth counter; used to prevent flashing when particles are rapidly created from the same location
        static float uniqueDepthCounter = 0;

        // Particle spritesheet
        public static Texture2D particleSheetTexture;

        // For offscreen particles
        static Vector2 offscreen = new Vector2(-2000, -2000);

        // Whether or not content is loaded
        static bool isContentLoaded = false;

        /// <summary>
        /// Must run before any spawn, Update or Draw. The pool capacity is read from Options only
        /// here, so a later change to particlePoolSize needs another call.
        /// </summary>
        public static void Initialize()
        {
            // Initialize the rectangles of the particle spritesheet, using the index of the spritesheet mapping

            for (int i = 0; i < (int)Enums.ParticleSheetImages.ThrustEffectDot; i++)
            {
                // Each sheet image before ThrustEffectDot is a 50x50 cell along the top row,
                // placed by its enum index: index 2 maps to (100, 0, 50, 50). The array holds 5
                // entries, so the enum indices must stay below 5.
                particleRectangles[i] = new Microsoft.Xna.Framework.Rectangle(50*i, 0, 50, 50);
            }

            // The dot is a 2x2 patch just below the first cell and off the 50-pixel grid, so it is
            // set apart from the loop.
            particleRectangles[(int)Enums.ParticleSheetImages.ThrustEffectDot] = new Microsoft.Xna.Framework.Rectangle(0, 50, 2, 2);
            
            // Initialize the particle object pool to the size specified in options
            ParticleList = new CircularParticleArray(Options.particlePoolSize);

            // Fill the particle pool with Particle objects
            for (int i = 0; i < Options.particlePoolSize; i++)
            {
               // Every slot gets a particle now, so spawning only reinitializes existing objects;
               // an empty slot would fail when claimed at index Count.
               ParticleList[i] = new Particle();
            }
        }

        public static void LoadContent(ContentManager content)
        {
            // Loads once, and every particle shares this one texture.
            if (!isContentLoaded)
            {
                particleSheetTexture = content.Load<Texture2D>("Textures/Particles/particlesSheet2");
                isContentLoaded = true;
            }
        }

        /// <summary>
        /// Advances every live particle and keeps indices 0 to Count-1 all live, which the spawners
        /// and Draw both rely on.
        /// </summary>
        public static void Update(GameTime gameTime)
        {
            // Track how many particles have deactivated
            int deactiveCounter = 0;

            // One pass compacts the list. Each particle is swapped back by the number of inactive
            // ones seen so far, so live particles stay packed at the front in their original order
            // and dead ones move past Count. Example [A, X, B] with X expiring: at n=1 X swaps
            // with itself and is counted, and at n=2 slots 1 and 2 swap, giving [A, B, X] and
            // Count 2. The swap runs before the check, so a dying particle sits in the first free
            // slot until the next live one takes it.
            for(int n = 0; n < ParticleList.Count; n++)
            {
                Particle p = ParticleList[n];
                p.Update(gameTime);

                // Swap a newly deactivated particle to the end of the list
                Swap(ParticleList, n - deactiveCounter, n);

                // If the particle has deactivated, deactivate it, and increment the counter
                if (!p.isActive())
                {
                    // Slots at or above Count are later treated as free by the spawners, and the
                    // flag lets Draw skip this one until then.
                    p.Active = false;
                    deactiveCounter++;
                }
            }
            
            // Reduce the count by the number of particles that have deactivated
            ParticleList.Count -= deactiveCounter;
        }

        // Swap elements in the list, for moving deactivated particles to the end of the list
        static void Swap(CircularParticleArray list, int index1, int index2)
        {
            Particle temp = list[index1];
            list[index1] = list[index2];
            list[index2] = temp;
        }

        public static void Draw(SpriteBatch batch)
        {
            // Only indices below Count are drawn, and the Active check also skips anything marked
            // dead since the last Update.
            for(int i = 0; i < ParticleList.Count; i++)
            {
                if(ParticleList[i].Active == true)
                {
                    Particle p = ParticleList[i];
                    // layerDepth only changes draw order when SpriteBatch.Begin was given a
                    // depth-sorting SpriteSortMode.
                    batch.Draw(particleSheetTexture, p.Position, p.SourceRectangle, p.CurrentColor, p.Rotation, p.Origin, p.Scale, SpriteEffects.None, p.Depth);
                }
            }
        }
        
        //---------------------------------------------------------------------------------------------------
        // Particle effects from thrust

        // Player's thruster
        public static void AddPlayerThrustExhaust(Vector2 position, Vector2 velocity, float rotation)
        {
            int duration = 300; // MS
            int fade = duration - 100; // MS
            Vector2 offset = position - 30 * AngleToVector(rotation); //Exhaust comes from the exact back of the ship
            // innerOffset and outerOffset fill the slots the other spawners use for initial
            // velocity and trajectory change, so the exhaust starts moving backward by 5 and is
            // pushed forward by 1.
            Vector2 innerOffset = -5 * AngleToVector(rotation);
            Vector2 outerOffset = 1 * AngleToVector(rotation);

            // Fills the slot the other spawners set to 0.95, the share of velocity kept per frame,
            // so this exhaust slows far faster.
            float particlePower = 0.5f;
            float initialRotation = rotation; // Rotate to face the same direction that ship is facing
            float rotationVelocity = 0;
            float initialScale = 1;
            float finalScale = 1;
            float scaleVelocity = -0.05f;
            float scaleVelocityVelocity = -0.01f;
            float scaleMax = 1;

            Color initialColor = Color.Aqua;
            Color finalColor = Color.Aqua * 0.6f;
            float layerDepth = UniqueDepthMaker(0.85f);

            // Create a new particle, or reuse a deactivated one
            Particle particle;

            // If pool is full, reuse first active one
            if (ParticleList.Count == ParticleList.Capacity)
            {
                // When the pool is full, the particle at index 0 is overwritten even if it is
                // still alive. Start advances so the next full-pool spawn takes a different one,
                // and Count stays equal to Capacity.
                particle = ParticleList[0];
                ParticleList.Start++; // Increment start index
            }
            // Else, use the next one in the pool
            else
            {
                // Below capacity, the slot at Count is free because Update packs live particles in
                // front of it. Claiming it and raising Count makes it live for Update and Draw.
                particle = ParticleList[ParticleList.Count];
                ParticleList.Count++;
            }

            particle.Initialize(particleSheetTexture, particleRectangles[(int)Enums.ParticleSheetImages.ThickSquare],
                duration, offset, innerOffset, outerOffset, particlePower, initialRotation, rotationVelocity, 
                initialScale, finalScale, scaleVelocity, scaleVelocityVelocity, scaleMax, 
                initialColor, finalColor, fade, layerDepth, Particle.ParticleTypes.Other);
        }

        // Checks and adds a particle effect to simulate the player burning (on fire after taking damage)
        public static void CheckPlayerFireEffect(Vector2 position, Vector2 velocity, float rotation, float health)
        {
            // Particles will only spawn if the force is on, health exists and is equal or less than 50 health
            if (health > 0 && (int)Options.debrisSetting > 0 && health <= 50)
            {
                // random.Next(0, (int)health) returns 0 to health-1, so lower health spawns more
                // often. At multiplier 1, health 50 gives 6 in 50 and health 10 gives 6 in 10.
                // Health below 1 truncates to 0, Next(0, 0) returns 0, and fire always spawns.
                if (random.Next(0, (int)health) <= 5*Options.damageFireParticleMultiplier)
                {
                    AddFireParticles(position, velocity, rotation, 800, 15, 1, (int)(5 * Options.damageFireMaxVelocity));
                }
                // Same draw with a threshold of 2 per multiplier step: health 50 gives 3 in 50 at
                // multiplier 1.
                if (random.Next(0, (int)health) <= 2*Options.damageSmokeParticleMultiplier)
                {
                    AddSmokeParticles(position, velocity, rotation, 1000, 15, 1, (int)(5 * Options.damageSmokeMaxVelocity));
                }
            }
        }

        // Explosion effect sized by the explosion type
        public static void AddExplosionEffect(Vector2 position, Vector2 velocity, float rotation, int explosionType)
        {
            // Particles will only spawn if the force is on
            if ((int)Options.debrisSetting > 0)
            {
                // An explosionType outside these three cases spawns nothing.
                switch (explosionType)
                {
                    // Each explosion has its own particle type ranges
                    
                    // Immense
                    case (int)Enums.ExplosionType.Immense:
                        {
                            // Arguments after rotation: fire duration, smoke duration, spawn
                            // radius, min speed, max speed, fire count and smoke count.
                            AddExplosionEffectLoop(position, velocity, rotation, 800, 1000, 20, 5, 10, 8, 8);
                        }
                        break;

                    // Grand
                    case (int)Enums.ExplosionType.Grand:
                        {
                            AddExplosionEffectLoop(position, velocity, rotation, 800, 1000, 30, 6, 10, 12, 12);
                        }
                        break;

                    // None, normal spawn
                    case (int)Enums.ExplosionType.None:
                        {
                            AddExplosionEffectLoop(position, velocity, rotation, 800, 1000, 1, 1, 3, 3, 3);
                        }
                        break;
                }
            }
        }

        // Uniquified explosion effects based on enemy type
        public static void AddEnemyExplosionEffect(Vector2 position, Vector2 velocity, int enemyType)
        {
            // Particles will only spawn if the force is on
            if ((int)Options.debrisSetting > 0)
            {
                // Enemy types without a case get the default explosion, and BasicBoss gets none.
                switch (enemyType)
                {
                    // Standard enemies use an abundance of dust and less explosions
                    case (int)Enums.EnemyType.GreenTriangle:
                        {
                            // Arguments after rotation: duration, spawn radius, min speed, max
                            // speed and the dust count before the multiplier.
                            AddDustEffectLoop(position, velocity, 0, 800, 1, 1, 5, 3);
                        }
                        break;
                    case (int)Enums.EnemyType.GreenSquare:
                        {
                            AddDustEffectLoop(position, velocity, 0, 800, 5, 1, 5, 6);
                        }
                        break;
                    case (int)Enums.EnemyType.GreenPentagon:
                        {
                            AddDustEffectLoop(position, velocity, 0, 800, 10, 1, 5, 9);
                        }
                        break;
                    case (int)Enums.EnemyType.GreenFlower:
                        {
                            AddDustEffectLoop(position, velocity, 0, 800, 20, 1, 5, 12);
                        }
                        break;

                    // Special enemies (besides 5) generate explosions more commonly
                    case (int)Enums.EnemyType.Seeker:
                        {
                            AddExplosionEffectLoop(position, velocity, 0, 800, 1000, 15, 5, 10, 10, 10);
                        }
                        break;

                    // No effect for this type
                    case (int)Enums.EnemyType.BasicBoss:
                        break;

                    // Standard explosion
                    default:
                        {
                            AddExplosionEffectLoop(position, velocity, 0, 800, 1000, 5, 5, 10, 5, 5);
                        }
                        break;
                }
            }
        }
        
        // Dust loop which multiplies the desired number of particles of each type by the user set multipliers
        static void AddDustEffectLoop(Vector2 position, Vector2 velocity, float rotation, int duration, int posRadius, int minVelocity, int maxVelocity, int numDustParticles){
            
            // Particles will only spawn if the force is on
            if ((int)Options.debrisSetting > 0)
            {
                // Adjust the number of particles
                numDustParticles = random.Next((int)(numDustParticles * Options.explosionDustParticleMultiplier), (int)(numDustParticles * Options.explosionDustParticleMultiplier * 1.5f));

                // Explosions
                for (int i = 0; i < numDustParticles; i++)
                {
                    // Every dust count is randomized, even small ones: at multiplier 1 a count of
                    // 3 stays 3 because Next(3, 4) returns 3, and 12 becomes 12 to 17. Dust gets
                    // Vector2.Zero instead of the caller's velocity. maxVelocity times
                    // explosionDustMaxVelocity must stay at or above minVelocity, or Random.Next
                    // throws inside randomDirection.
                    AddDustParticles(position, Vector2.Zero, rotation, duration, posRadius, minVelocity, (int)(maxVelocity * Options.explosionDustMaxVelocity));
                }
            }
        }

        // Visual effect for hardpoint damage
        public static void AddHardpointHitEffect(Vector2 position, Vector2 velocity)
        {
            // Particles will only spawn if the force is on
            if ((int)Options.debrisSetting > 0)
            {
                // Explosions
                AddExplosionEffectLoop(position, velocity, 0, 600, 800, 5, 2, 5, 3, 3);
            }
        }

        // Visual effect for burning hardpoints
        public static void AddHardpointFireEffect(Vector2 position, Vector2 velocity, float health)
        {
           // Particles will only spawn if the force is on and health exists; lower health burns more often
            if ((health > 0) && ((int)Options.debrisSetting > 0) && (random.Next(0, (int)health) <= 5))
            {
                // The same style of chance with a fixed threshold of 5: health 20 gives 6 in 20,
                // and health below 1 always spawns.
                AddExplosionEffectLoop(position, velocity, 0, 600, 800, 5, 2, 5, 3, 3);
            }
        }

        // Visual effect for burning enemy ships, using a health threshold per ship type
        public static void AddEnemyShipFireEffect(Vector2 position, Vector2 velocity, int shipType, float health)
        {
            // Particles will only spawn if the force is on and health exists
            if (( (int)Options.debrisSetting > 0 ) && ( health > 0 ) )
            {
                // Ship types without a case never burn.
                switch (shipType)
                {
                    // Ships below their health threshold occasionally burn
                    case (int)Enums.ShipType.GreenTriangle:
                        {
                            // random.Next(0, 6) <= 0 holds only for 0, a 1 in 6 chance per call
                            // once health is at or below this type's threshold.
                            if(health <= 4 && random.Next(0, 6) <= 0)
                            {
                                AddExplosionEffectLoop(position, velocity, 0, 600, 800, 5, 2, 5, 1, 1);
                            }
                        }
                        break;
                    case (int)Enums.ShipType.GreenSquare:
                        {
                            if (health <= 2 && random.Next(0, 6) <= 0)
                            {
                                AddExplosionEffectLoop(position, velocity, 0, 600, 800, 5, 2, 5, 1, 1);
                            }
                        }
                        break;
                    case (int)Enums.ShipType.GreenPentagon:
                        {
                            if (health <= 4 && random.Next(0, 6) <= 0)
                            {
                                AddExplosionEffectLoop(position, velocity, 0, 600, 800, 5, 2, 5, 1, 1);
                            }
                        }
                        break;
                    case (int)Enums.ShipType.GreenFlower:
                        {
                            if (health <= 30 && random.Next(0, 6) <= 0)
                            {
                                AddExplosionEffectLoop(position, velocity, 0, 600, 800, 5, 2, 5, 1, 1);
                            }
                        }
                        break;
                    case (int)Enums.ShipType.Seeker:
                        {
                            if (health <= 4 && random.Next(0, 6) <= 0)
                            {
                                AddExplosionEffectLoop(position, velocity, 0, 600, 800, 5, 2, 5, 1, 1);
                            }
                        }
                        break;
                    case (int)Enums.ShipType.BasicBoss:
                        {
                            if (health <= 10 && random.Next(0, 6) <= 0)
                            {
                                AddExplosionEffectLoop(position, velocity, 0, 600, 800, 5, 2, 5, 1, 1);
                            }
                        }
                        break;
                }
            }
        }

        // Explosion loop which multiplies the desired number of fire and smoke particles by the user set multipliers
        static void AddExplosionEffectLoop(Vector2 position, Vector2 velocity, float rotation, int durationFire, int durationSmoke, int posRadius, int minVelocity, int maxVelocity, int numFireParticles, int numSmokeParticles)
        {
            // Particles will only spawn if the force is on
            if ((int)Options.debrisSetting > 0)
            {
                // Adjust the number of particles
                if (numFireParticles > 1)
                {
                    // Counts above 1 are scaled and randomized into [n*m, n*m*1.5): 8 at
                    // multiplier 1 becomes 8 to 11. A count of 1 skips this, so single particles
                    // ignore the multiplier. A multiplier of 0 yields Next(0, 0), which returns 0.
                    numFireParticles = random.Next((int)(numFireParticles * Options.explosionFireParticleMultiplier), (int)(numFireParticles * Options.explosionFireParticleMultiplier * 1.5f));
                }
                if (numSmokeParticles > 1)
                {
                    numSmokeParticles = random.Next((int)(numSmokeParticles * Options.explosionSmokeParticleMultiplier), (int)(numSmokeParticles * Options.explosionSmokeParticleMultiplier * 1.5f));
                }

                // Explosions
                for (int i = 0; i < numFireParticles; i++)
                {
                    // Fire and smoke start from Vector2.Zero rather than the source velocity. The
                    // scaled max speed must stay at or above minVelocity or Random.Next throws, so
                    // 5 and 10 need explosionFireMaxVelocity of at least 0.5.
                    AddFireParticles(position, Vector2.Zero, rotation, durationFire, posRadius, minVelocity, (int)(maxVelocity * Options.explosionFireMaxVelocity));
                }
                for (int i = 0; i < numSmokeParticles; i++)
                {
                    AddSmokeParticles(position, Vector2.Zero, rotation, durationSmoke, posRadius, minVelocity, (int)(maxVelocity * Options.explosionSmokeMaxVelocity));
                }
            }
        }

        // Adding dust for most effects
        static void AddDustParticles(Vector2 position, Vector2 velocity, float rotation, int durationMS, int posRadius, int minVelocity, int maxVelocity)
        {
            // Duration of particle life in MS
            int duration = durationMS;
            // When the particle should begin fading out
            int fade = duration - 200;

            // Radius of spread for particle on initiation
            int positionRadius = posRadius;
            // Apply random offset within radius
            Vector2 offset = position;
            // random.Next(positionRadius) returns 0 to radius-1, drawn separately per axis. A
            // radius of 0 or 1 gives no spread, and a negative one throws.
            offset.X += (float)(random.Next(positionRadius) * Math.Cos(random.Next(360)));
            offset.Y += (float)(random.Next(positionRadius) * Math.Sin(random.Next(360)));
            
            // Initial velocity in random direction with random power
            Vector2 powerOffset = randomDirection(minVelocity, maxVelocity, velocity);

            // Set other particle properties
            // Velocity of change in trajectory of particle
            Vector2 trajectoryDelta = Vector2.Zero;
            
            // Percentage of velocity carried from frame to frame (downward percentage, natural loss of movement)
            float power = 0.95f;

            // Set rotation properties
            float initialRotation = DegToRad(random.Next(0, 360));
            // 8 degrees per step, with the spin direction picked at random.
            float rotationVelocity = DegToRad(8) * randomNegative();

            // Set scale properties
            float initialScale = 0.9f;
            float finalScale = 0.4f;
            float scaleVelocity = 0.015f;
            float scaleVelocityVelocity = 0.001f;
            float scaleMax = 1f;
            
            // Set color properties, using a dimmed brown dust color
            Color initialColor = new Color(0.38f, 0.25f, 0);
            // Multiplying a MonoGame Color scales alpha too, so the dust starts at 80 percent
            // opacity as well as darker.
            initialColor *= 0.8f;
            // Final color is transparent, so just mix black and zero out alpha
            Color finalColor = new Color(0, 0, 0, 0);
            
            // Pump up the layer depth
            float layerDepth = UniqueDepthMaker(0.85f);

            // Create a new particle, or reuse a deactivated one
            Particle particle;
            
            // If pool is full, reuse first active one
            if (ParticleList.Count == ParticleList.Capacity)
            {
                // Same claim rule as the other spawners: overwrite index 0 and advance Start when
                // full, otherwise take the slot at Count.
                particle = ParticleList[0];
                ParticleList.Start++; // Increment start index
            }
            // Else, use the next one in the pool
            else
            {
                particle = ParticleList[ParticleList.Count];
                ParticleList.Count++;
            }

            // With duration 800 fading starts at 600; a duration of 200 or less puts the fade
            // point at or below 0.
            particle.Initialize(particleSheetTexture, particleRectangles[(int)Enums.ParticleSheetImages.JaggedSquare],
                duration, offset, powerOffset, trajectoryDelta, power, initialRotation, rotationVelocity,
                initialScale, finalScale, scaleVelocity, scaleVelocityVelocity, scaleMax,
                initialColor, finalColor, fade, layerDepth, Particle.ParticleTypes.Other);
        }

        // Fire particles
        static void AddFireParticles(Vector2 position, Vector2 velocity, float rotation, int durationMS, int posRadius, int minVelocity, int maxVelocity)
        {
            // Duration of particle life in MS
            int duration = durationMS;
            // When the particle should begin fading out
            int fade = duration - 200;

            // Radius of spread for particle on initiation
            int positionRadius = posRadius;
            // Apply random offset within radius
            Vector2 offset = position;
            offset.X += (float)(random.Next(positionRadius) * Math.Cos(random.Next(360)));
            offset.Y += (float)(random.Next(positionRadius) * Math.Sin(random.Next(360)));
           
            // Initial velocity in random direction with random power
            Vector2 powerOffset = randomDirection(minVelocity, maxVelocity, velocity);

            // Set other particle properties
            // Velocity of change in trajectory of particle
            Vector2 trajectoryDelta = Vector2.Zero;
            
            // Percentage of velocity carried from frame to frame (downward percentage, natural loss of movement)
            float power = 0.95f;

            // Set rotation properties
            float initialRotation = DegToRad(random.Next(0, 360));
            float rotationVelocity = DegToRad(8) * randomNegative();

            // Set scale properties
            float initialScale = 0.9f;
            float finalScale = 0.4f;
            float scaleVelocity = 0.015f;
            float scaleVelocityVelocity = 0.001f;
            float scaleMax = 1f;
            
            // Set color properties, using a dimmed orange with random color variation
            Color initialColor = applyColorSpread(new Color(1, 0.3f, 0) * 0.8f);
            // Final color is transparent, so just mix black and zero out alpha
            Color finalColor = new Color(0, 0, 0, 0);

            // Pump up the layer depth
            float layerDepth = UniqueDepthMaker(0.85f);

            // Create a new particle, or reuse a deactivated one
            Particle particle;

            // If pool is full, reuse first active one
            if (ParticleList.Count == ParticleList.Capacity)
            {
                particle = ParticleList[0];
                ParticleList.Start++; // Increment start index
            }
            // Else, use the next one in the pool
            else
            {
                particle = ParticleList[ParticleList.Count];
                ParticleList.Count++;
            }

            particle.Initialize(particleSheetTexture, particleRectangles[(int)Enums.ParticleSheetImages.ThinSquare],
                duration, offset, powerOffset, trajectoryDelta, power, initialRotation, rotationVelocity,
                initialScale, finalScale, scaleVelocity, scaleVelocityVelocity, scaleMax,
                initialColor, finalColor, fade, layerDepth, Particle.ParticleTypes.Other);
        }

        // Smoke particles
        static void AddSmokeParticles(Vector2 position, Vector2 velocity, float rotation, int durationMS, int posRadius, int minVelocity, int maxVelocity)
        {
            // Duration of particle life in MS
            int duration = durationMS;
            // When the particle should begin fading out
            int fade = duration - 200;

            // Radius of spread for particle on initiation
            int positionRadius = posRadius;
            // Apply random offset within radius
            Vector2 offset = position;
            offset.X += (float)(random.Next(positionRadius) * Math.Cos(random.Next(360)));
            offset.Y += (float)(random.Next(positionRadius) * Math.Sin(random.Next(360)));
            
            // Initial velocity in random direction with random power
            Vector2 powerOffset = randomDirection(minVelocity, maxVelocity, velocity);

            // Set other particle properties
            Vector2 trajectoryDelta = Vector2.Zero;
            
            // Percentage of velocity carried from frame to frame (downward percentage, natural loss of movement)
            float power = 0.95f;

            // Set rotation properties
            float initialRotation = DegToRad(random.Next(0, 360));
            float rotationVelocity = DegToRad(8) * randomNegative();

            // Set scale properties
            float initialScale = 0.9f;
            float finalScale = 0.4f;
            float scaleVelocity = 0.015f;
            float scaleVelocityVelocity = 0.001f;
            float scaleMax = 1f;
            
            // Set color properties, using a faint white
            Color initialColor = Color.White * 0.4f;
            // Final color is transparent, so just mix black and zero out alpha
            Color finalColor = new Color(0, 0, 0, 0);

            // Pump up the layer depth
            float layerDepth = UniqueDepthMaker(0.85f);

            // Create a new particle, or reuse a deactivated one
            Particle particle;

            // If pool is full, reuse first active one
            if (ParticleList.Count == ParticleList.Capacity)
            {
                particle = ParticleList[0];
                ParticleList.Start++; // Increment start index
            }
            // Else, use the next one in the pool
            else
            {
                particle = ParticleList[ParticleList.Count];
                ParticleList.Count++;
            }

            particle.Initialize(particleSheetTexture, particleRectangles[(int)Enums.ParticleSheetImages.JaggedSquare],
                duration, offset, powerOffset, trajectoryDelta, power, initialRotation, rotationVelocity, 
                initialScale, finalScale, scaleVelocity, scaleVelocityVelocity, scaleMax,
                initialColor, finalColor, fade, layerDepth, Particle.ParticleTypes.Other);
        }

        //---------------------------------------------------------------------------------------------------
        // Thrust effects

        // Burst of thrust particles in reverse thrust
        public static void AddPlayerReverseThrustParticles(Vector2 position, Vector2 velocity, float rotation)
        {
            // Particles will only spawn if the force is on
            if ((int)Options.particleSetting > 0)
            {
                // Add thrust in an arc away from forward momentum--angle positions and rotations hardcoded
                AddThrustParticlesLoop(5, position + 40 * AngleToVector(rotation - DegToRad(35)), velocity, rotation - DegToRad(180), 350, 10, 15, new Color(0, 210, 255) * 0.8f, new Color(0, 0, 0, 0), 1, 1);
                // This call and the one above place two emitters 40 units from the centre, 35
                // degrees either side of the nose. The rotation is turned 180 degrees because
                // AddThrustParticle sends particles opposite the rotation it gets, so these flow
                // forward.
                AddThrustParticlesLoop(5, position + 40 * AngleToVector(rotation + DegToRad(35)), velocity, rotation - DegToRad(180), 350, 10, 15, new Color(0, 210, 255) * 0.8f, new Color(0, 0, 0, 0), 1, 1);
            }
        }

        // Player thrust effect
        public static void AddPlayerThrustParticles(Vector2 position, Vector2 velocity, float rotation)
        {
            // Particles will only spawn if the force is on
            if ((int)Options.particleSetting > 0)
            {
                // 55 units behind the nose, at least 10 particles, spawn radius 15 and a spread of
                // 20 degrees either way.
                AddThrustParticlesLoop(10, position - 55*AngleToVector(rotation), velocity, rotation, 350, 15, 20, new Color(0, 210, 255) * 0.8f, new Color(0, 0, 0, 0), 1, 1);
            }
        }

        // Enemy ship thrust effects
        public static void AddEnemyThrustParticles(Vector2 position, Vector2 velocity, float rotation, int enemyType)
        {
            // ShipType and HardpointType values share this int switch, and C# rejects duplicate
            // case constants, so the two enums' numbers must not overlap. Only the
            // AddThrustParticlesLoop cases check particleSetting; AddSeekerThrust and AddUFOThrust
            // spawn without it.
            switch (enemyType)
            {

                // Enemy ships only have engine thrust trails
                case (int)Enums.ShipType.GreenTriangle:
                    AddSeekerThrust(position, velocity, rotation);
                    break;
                case (int)Enums.ShipType.GreenSquare:
                    AddThrustParticlesLoop(6, position - 20 * AngleToVector(rotation), velocity, rotation, 350, 4, 8, new Color(255, 7, 8) * 0.8f, new Color(0, 0, 0, 0), 1, 1);
                    break;
                case (int)Enums.ShipType.GreenPentagon:
                    AddThrustParticlesLoop(6, position - 20 * AngleToVector(rotation), velocity, rotation, 350, 4, 8, new Color(249, 0, 255) * 0.8f, new Color(0, 0, 0, 0), 1, 1);
                    break;
                case (int)Enums.ShipType.GreenFlower:
                    // The scale argument multiplies the glow's final and max scale: 1 gives 3.2,
                    // 1.1 gives 3.52 and 0.8 gives 2.56.
                    AddUFOThrust(position, velocity, rotation, 1f);
                    break;
                case (int)Enums.ShipType.Seeker:
                    AddThrustParticlesLoop(30, position - 60 * AngleToVector(rotation), velocity, rotation, 700, 15, 35, new Color(249, 0, 255) * 0.8f, new Color(0, 0, 0, 0), 1, 1);
                    break;
                case (int)Enums.ShipType.BasicBoss:
                    AddThrustParticlesLoop(30, position - 60 * AngleToVector(rotation), velocity, rotation, 700, 15, 35, new Color(255, 7, 8) * 0.8f, new Color(0, 0, 0, 0), 1, 1);
                    break;

                // Moving hardpoint types
                case (int)Enums.HardpointType.BasicOrbiterRed:
                    AddUFOThrust(position, velocity, rotation, 1.1f);
                    break;
                case (int)Enums.HardpointType.BasicOrbiterBlue:
                    AddUFOThrust(position, velocity, rotation, 0.8f);
                    break;
            }
        }

        // Missile thrust effects
        public static void AddMissileThrustParticles(Vector2 position, Vector2 velocity, float rotation, int missileType, float remainingLifetime, float initialLifetime)
        {
            // Particles will only spawn if the force is on
            if ((int)Options.particleSetting > 0)
            {
                // MineType and HardpointType share this switch, so their int values must stay
                // distinct. Missiles pass their lifetimes so the trail thins as they run out, down
                // to 30 percent.
                switch (missileType)
                {
                    // Missiles will use the appropriate color schemes
                    case (int)Enums.MineType.Standard:
                        // Offset behind the missile
                        AddThrustParticlesLoop(10, position - 20*AngleToVector(rotation), velocity, rotation, 700, 8, 10, new Color(1, 0.3f, 0) * 0.8f, new Color(0, 0, 0, 0), remainingLifetime, initialLifetime);
                        break;
                    case (int)Enums.MineType.Misfire:
                        AddThrustParticlesLoop(10, position, velocity, rotation, 700, 8, 10, new Color(0, 210, 255) * 0.8f, new Color(0, 0, 0, 0), remainingLifetime, initialLifetime);
                        break;
                    case (int)Enums.MineType.SpaceBomb:
                        AddThrustParticlesLoop(10, position, velocity, rotation, 700, 8, 10, new Color(1, 0.3f, 0) * 0.8f, new Color(0, 0, 0, 0), remainingLifetime, initialLifetime);
                        break;
                    case (int)Enums.MineType.Smart:
                        AddThrustParticlesLoop(30, position - 60 * AngleToVector(rotation), velocity, rotation, 700, 15, 35, new Color(1, 0.3f, 0) * 0.8f, new Color(0, 0, 0, 0), remainingLifetime, initialLifetime);
                        break;
                    case (int)Enums.MineType.Cluster:
                        AddThrustParticlesLoop(10, position, velocity, rotation, 700, 8, 10, new Color(1, 0.3f, 0) * 0.8f, new Color(0, 0, 0, 0), remainingLifetime, initialLifetime);
                        break;
                    case (int)Enums.MineType.Cruise:
                        AddThrustParticlesLoop(10, position, velocity, rotation, 700, 8, 10, new Color(1, 0.3f, 0) * 0.8f, new Color(0, 0, 0, 0), remainingLifetime, initialLifetime);
                        break;
                    case (int)Enums.MineType.Cruise2:
                        AddThrustParticlesLoop(10, position, velocity, rotation, 700, 8, 10, new Color(1, 0.3f, 0) * 0.8f, new Color(0, 0, 0, 0), remainingLifetime, initialLifetime);
                        break;

                    // Missiles from missile launcher and blue orbiters
                    case (int)Enums.HardpointType.MissileLauncher:
                        AddThrustParticlesLoop(10, position, velocity, rotation, 700, 8, 10, new Color(1, 0.3f, 0) * 0.8f, new Color(0, 0, 0, 0), remainingLifetime, initialLifetime);
                        break;
                    case (int)Enums.HardpointType.BasicOrbiterBlue:
                        AddThrustParticlesLoop(10, position, velocity, rotation, 700, 8, 10, new Color(249, 0, 255) * 0.8f, new Color(0, 0, 0, 0), remainingLifetime, initialLifetime);
                        break;
                }
            }
        }

        // Beam thrust: particles along lasers, colored by laser type
        public static void AddLaserThrustParticles(Vector2 position, Vector2 velocity, float rotation, int laserType)
        {
            // Particles will only spawn if the force is on
            if ((int)Options.particleSetting > 0)
            {
                // LaserTypes and HardpointType share this switch under the same distinct-value
                // rule. minParticles 1 with lifetimes 1 and 1 gives exactly one particle per call
                // at multiplier 1.
                switch (laserType)
                {
                    // Base length leaving the ship/barrel
                    case (int)Enums.LaserTypes.Barrel:
                        AddThrustParticlesLoop(1, position, velocity, rotation, 700, 1, 5, new Color(0, 0.8f, 0.8f) * 0.8f, new Color(0, 0, 0, 0), 1, 1);
                        break;

                    // Orbital lasers and their spin and charge variants
                    case (int)Enums.HardpointType.SpinningOrbiterBlue:
                        AddThrustParticlesLoop(1, position, velocity, rotation, 700, 1, 5, new Color(249, 0, 255) * 0.8f, new Color(0, 0, 0, 0), 1, 1);
                        break;
                    case (int)Enums.HardpointType.SpinningOrbiterRed:
                        AddThrustParticlesLoop(1, position, velocity, rotation, 700, 1, 5, new Color(255, 7, 8) * 0.8f, new Color(0, 0, 0, 0), 1, 1);
                        break;
                    case (int)Enums.HardpointType.ChargeSpinner:
                        AddThrustParticlesLoop(1, position, velocity, rotation, 700, 1, 5, new Color(255, 7, 8) * 0.8f, new Color(0, 0, 0, 0), 1, 1);
                        break;
                    case (int)Enums.HardpointType.BasicOrbiterRed:
                        AddThrustParticlesLoop(1, position, velocity, rotation, 700, 1, 5, new Color(255, 7, 8) * 0.8f, new Color(0, 0, 0, 0), 1, 1);
                        break;
                }
            }
        }

        // Generate thrust particles
        static void AddThrustParticlesLoop(int minParticles, Vector2 position, Vector2 velocity, float rotation, int durationMS, int posRadius, int velRadius, Color initialColor, Color finalColor, float lifetimeRemaining, float initialLifetime)
        {
            // Particles will only spawn if the force is on
            if ((int)Options.particleSetting > 0)
            {
                // How many particles did we want: Base thrust--we apply a random multiplier
                int numParticles = random.Next((int)(minParticles*Options.thrustDotsParticleMultiplier), (int)(minParticles*Options.thrustDotsParticleMultiplier*1.2f));
                // How much lifetime does the source have remaining, expressed as a percentage
                float remainingProportion = lifetimeRemaining / initialLifetime;
                
                // Clamp the proportion float to not completely mute the effect
                remainingProportion = MathHelper.Clamp(remainingProportion, 0.3f, 1.0f);

                // Apply proportion to number of particles spawned
                numParticles = (int)(numParticles * remainingProportion);

                // Count example: minParticles 10 at multiplier 1 draws Next(10, 12), so 10 or 11.
                // With 200 of 1000 lifetime left, the 0.2 is clamped to 0.3, giving 3 particles
                // from 11. Callers that pass 1 and 1 always get the full count.
                for (int i = 0; i < numParticles; i++)
                {
                    AddThrustParticle(position, velocity, rotation, durationMS, posRadius, velRadius, initialColor, finalColor);
                }
            }
        }

        // Thrust generation method
        static void AddThrustParticle(Vector2 position, Vector2 velocity, float rotation, int durationMS, int posRadius, int velRadius, Color initialColor, Color finalColor)
        {
            // Duration of particle life in MS
            int duration = durationMS;
            // When the particle should begin fading out
            int fade = 350;

            // Randomize position of particle around supplied position
            int positionRadius = (int)(posRadius * Options.thrustDotsSpread);
            // Apply random offset within radius
            Vector2 offset = position;
            // Spread is posRadius scaled by thrustDotsSpread, so a product below 1 puts every dot
            // on position.
            offset.X += (float)(random.Next(positionRadius) * Math.Cos(random.Next(360)));
            offset.Y += (float)(random.Next(positionRadius) * Math.Sin(random.Next(360)));

            // Direction opposite the rotation, spread randomly within velRadius degrees
            Vector2 powerOffset = -1 * AngleToVector(rotation - DegToRad(velRadius) + DegToRad(random.Next(0, velRadius * 2)));
            // Velocity of the particle is set as a random power along that direction
            powerOffset = random.Next(5, (int)(10 * Options.thrustDotsMaxVelocity)) * powerOffset;
            
            // Set other particle properties
            // Velocity of change in trajectory of particle
            Vector2 trajectoryDelta = Vector2.Zero;

            // Percentage of velocity carried from frame to frame (downward percentage, natural loss of movement)
            float power = 0.95f;

            // No rotation
            float initialRotation = 0;
            float rotationVelocity = 0;

            // Scale properties
            float initialScale = 1;
            float finalScale = 1;
            float scaleVelocity = 0;
            float scaleVelocityVelocity = 0;
            float scaleMax = 1;

            // Layer depth to apply variable drawing depth; uses base method
            float layerDepth = UniqueDepthMaker(0.85f);

            // Create a new particle, or reuse a deactivated one
            Particle particle;

            // If pool is full, reuse first active one
            if (ParticleList.Count == ParticleList.Capacity)
            {
                particle = ParticleList[0];
                ParticleList.Start++; // Increment start index
            }
            // Else, use the next one in the pool
            else
            {
                particle = ParticleList[ParticleList.Count];
                ParticleList.Count++;
            }

            // Velocity points opposite rotation, within velRadius degrees either way. velRadius 15
            // gives angles from rotation-15 to rotation+14 degrees, since Next excludes its upper
            // bound. Speed is 5 to 9 at thrustDotsMaxVelocity 1; below 0.5 the upper bound drops
            // under 5 and Random.Next throws. Fade is a fixed 350 ms whatever the duration.
            particle.Initialize(particleSheetTexture, particleRectangles[(int)Enums.ParticleSheetImages.ThrustEffectDot],
                duration, offset, powerOffset, trajectoryDelta, power, initialRotation, rotationVelocity,
                initialScale, finalScale, scaleVelocity, scaleVelocityVelocity, scaleMax, 
                initialColor, finalColor, fade, layerDepth, Particle.ParticleTypes.Thrust);
        }

        // Standard enemy UFO
        static void AddUFOThrust(Vector2 position, Vector2 velocity, float rotation, float scale = 1)
        {
            // Duration of particle life in MS
            int duration = 400;
            // When the particle should begin fading out
            int fade = 400;

            // Particle starts at the supplied position
            Vector2 offset = position;

            // No change in trajectory (0,0), base particle power, initial rotation and no rotation velocity
            Vector2 trajectoryDelta = Vector2.Zero;
            // The two Vector2 zeros land in the velocity and trajectory-change slots of
            // Initialize, and offsetPower in the kept-velocity slot, so the glow spawns without
            // motion.
            Vector2 power = Vector2.Zero;
            float offsetPower = 0.95f;
            float initialRotation = 0;
            float rotationVelocity = 0;

            // Scale properties
            float initialScale = 1f;
            float finalScale = 3.2f * scale;
            float scaleVelocity = -0.05f;
            float scaleVelocity2 = -0.01f;
            float scaleMax = 3.2f * scale;

            // Colors
            Color initialColor = Color.Red;
            Color finalColor = Color.Red * 0.5f;

            // Pump up the layer depth
            float layerDepth = UniqueDepthMaker(0.85f);


            // Create a new particle, or reuse a deactivated one
            Particle particle;

            // If pool is full, reuse first active one
            if (ParticleList.Count == ParticleList.Capacity)
            {
                particle = ParticleList[0];
                ParticleList.Start++; // Increment start index
            }
            // Else, use the next one in the pool
            else
            {
                particle = ParticleList[ParticleList.Count];
                ParticleList.Count++;
            }

            particle.Initialize(particleSheetTexture, particleRectangles[(int)Enums.ParticleSheetImages.ThickSquare],
                duration, offset, trajectoryDelta, power, offsetPower, initialRotation, rotationVelocity,
                initialScale, finalScale, scaleVelocity, scaleVelocity2, scaleMax, 
                initialColor, finalColor, fade, layerDepth, Particle.ParticleTypes.Other);
        }

        // Seeker enemy
        static void AddSeekerThrust(Vector2 position, Vector2 velocity, float rotation)
        {
            // Duration of particle life in MS
            int duration = 200;
            // When the particle should begin fading out
            int fade = 200;

            // Particle starts at the supplied position
            Vector2 offset = position;

            // No change in trajectory (0,0), base particle power, initial rotation and no rotation velocity
            Vector2 trajectoryDelta = Vector2.Zero;
            // Same slot order as the UFO glow: zero velocity and zero trajectory change, so it
            // stays at position while it grows from 1 to 1.3.
            Vector2 power = Vector2.Zero;
            float offsetPower = 0.95f;
            float initialRotation = 0;
            float rotationVelocity = 0;

            // Scale multiplier & grow
            float initialScale = 1f;
            float finalScale = 1.3f;
            float scaleVelocity = -0.05f;
            float scaleVelocity2 = -0.01f;
            float scaleMax = 1f;

            // Color
            Color initialColor = Color.Red;
            Color finalColor = Color.Red * 0.5f;

            // Pump up the layer depth
            float layerDepth = UniqueDepthMaker(0.85f);

            // Create a new particle, or reuse a deactivated one
            Particle particle;

            // If pool is full, reuse first active one
            if (ParticleList.Count == ParticleList.Capacity)
            {
                particle = ParticleList[0];
                ParticleList.Start++; // Increment start index
            }
            // Else, use the next one in the pool
            else
            {
                particle = ParticleList[ParticleList.Count];
                ParticleList.Count++;
            }

            particle.Initialize(particleSheetTexture, particleRectangles[(int)Enums.ParticleSheetImages.ThickSquare],
                 duration, offset, trajectoryDelta, power, offsetPower, initialRotation, rotationVelocity,
                 initialScale, finalScale, scaleVelocity, scaleVelocity2, scaleMax, 
                 initialColor, finalColor, fade, layerDepth, Particle.ParticleTypes.Other);
        }

        //----------------------------------------
        // Extra functions

        // Color complexity based on a center color
        static Color applyColorSpread(Color centerColor, float spread = 0.25f)
        {
            // Randomize the colors a bit by multiplying them by a random number in the range [1-spread, 1+spread]
            // Values chosen for a subtle effect
            Color color = centerColor;
            // Each channel is scaled by a factor in [1-spread, 1+spread), and alpha is left as is.
            // The byte cast needs channel times (1+spread) to stay within 255: the fire center's
            // red of 204 tops out just under 255 at spread 0.25.
            color.R = (byte)(centerColor.R * (1 + (-spread + (((float)random.NextDouble()) * spread * 2))));
            color.G = (byte)(centerColor.G * (1 + (-spread + (((float)random.NextDouble()) * spread * 2))));
            color.B = (byte)(centerColor.B * (1 + (-spread + (((float)random.NextDouble()) * spread * 2))));

            return color;
        }

        // Random +-1
        static int randomNegative()
        {
            // Next(0, 2) returns 0 or 1, and mapping 0 to -1 gives plus or minus 1 at even odds.
            int sign = random.Next(0, 2);
            if (sign == 0)
            {
                sign = -1;
            }

            return sign;
        }

        // Random direction anywhere in 360 degrees
        static Vector2 randomDirection(int minSpeed, int maxSpeed, Vector2 velocity)
        {
            Vector2 dir = Vector2.Zero;
            // Rejects the zero vector so Normalize never divides by zero; each draw hits it with a
            // chance of 1 in 10201.
            while (dir.Length() == 0)
            {
                dir = new Vector2(random.Next(0, 101) - 50, random.Next(0, 101) - 50);
            }
            dir.Normalize();
            // Next excludes maxSpeed, so min 2 and max 5 give speeds 2 to 4, and min must not
            // exceed max. The caller's velocity is added after scaling, so it keeps its full size.
            dir = (dir * random.Next(minSpeed, maxSpeed)) + velocity;

            return dir;
        }

        // Increments the uniqueDepthCounter by a tiny amount and adds it to the depth
        // Creates a depth that is unique to the particle, ensuring more controlled layering
        static float UniqueDepthMaker(float depth)
        {
            // Incrementor
            uniqueDepthCounter += .0000001f;

            // Reset the uniqueness after about 1000 increments
            if (uniqueDepthCounter >= .0000999f)
            {
                // 1000 steps of 0.0000001 sum to 0.0001. The threshold sits just below that, so
                // float error in the running sum still hits the reset near step 1000. For base
                // 0.85 the depths cycle from about 0.8500001 to 0.8500999, and a float near 0.85
                // has a spacing of about 0.00000006, fine enough to keep them apart.
                uniqueDepthCounter = 0;
            }

            // Apply the new depth to the depth
            depth += uniqueDepthCounter;

            return depth;
        }

        // Util functions
        public static Vector2 AngleToVector(float angle)
        {
            // Angle 0 points up the screen (negative Y) and positive angles turn clockwise,
            // matching SpriteBatch rotation: pi/2 gives (1, 0).
            return new Vector2((float)Math.Sin(angle), -(float)Math.Cos(angle));
        }

        public static float DegToRad(float degrees)
        {
            // 180 degrees gives pi, and 35 gives about 0.611.
            return (float)(degrees * (Math.PI) / 180);
        }
    }
}
