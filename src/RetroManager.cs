/*
 * Runs the retro game mode's wave cycle. Update starts a new wave once the live and pending enemy
 * and effect lists are all empty. Each wave spawns asteroids from the screen edges and sets how
 * many large and small UFOs it will release on countdown timers. Draw shows either the game-over
 * summary or the fading red edge with the level banner. Initialize must run before Update so that
 * the first wave setup lands on the requested starting wave.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System;

namespace World_Destroyers
{
    class RetroManager
    {
        /// <summary>
        /// Values index asteroidsToSpawn, and the loop index in SetupNextAsteroidsWave is passed on
        /// as the asteroid type.
        /// </summary>
        enum RockWaveTypes { Classic, Mediums, Mixed, BignSmall, Broken };

        #region  Variables

        public int CurrentWave = 0;
        Random random = new Random();

        // rock spawn
        int[] asteroidsToSpawn = new int[4];
        /// <summary>
        /// Passed to every asteroid added for a wave.
        /// </summary>
        const int waveSpawnDelay = 3000;

        // fade text
        private float edgeTransparency;

        // wave change
        bool isWaveChanging = false;

        // fighters
        float[] fighterSpawnAngle = new float[4];

        // player
        bool hasPlayerSpawned = false;

        // enemy spawn
        int numberOfLargeUFOPerWave;
        /// <summary>
        /// Countdown in milliseconds; Update subtracts frame time and spawns when it reaches zero
        /// while UFOs remain for the wave.
        /// </summary>
        int largeUFOSpawnTimer;
        /// <summary>
        /// Shrinks by 1000 after each spawn and is reset only by InitializeValues, so across waves
        /// UFOs come faster until the 5000 floor.
        /// </summary>
        int largeUFOSpawnInterval;
        const int largeUFOTimerMin = 5000;

        int numberOfSmallUFOPerWave;
        int smallUFOSpawnTimer;
        int smallUFOSpawnInterval;
        const int smallUFOTimerMin = 8000;

        // fonts
        private SpriteFont font;
        // Textures
        private Texture2D RedEdgeTexture;
        #endregion

        #region Load Content
        public void LoadContent(ContentManager content)
        {
            font = content.Load<SpriteFont>("Fonts/menufont");
            RedEdgeTexture = content.Load<Texture2D>("Textures/Background/RedOutlineFull");
        }
        #endregion

        #region Main Methods

        public void Initialize(int startingWave)
        {
            // Stored one below the target because SetupNextAsteroidsWave increments before use, so
            // starting wave 1 becomes 0 here and 1 once the wave is set up.
            CurrentWave = startingWave - 1;
            isWaveChanging = true;
            hasPlayerSpawned = false;

            InitializeValues();
        }

        private void InitializeValues()
        {
            // Retro mode turns reverse thrust off in the shared options.
            Options.isReverseThrustAllowed = false;

            edgeTransparency = 0f;

            // large UFO
            numberOfLargeUFOPerWave = 0;
            largeUFOSpawnInterval = 20000;
            largeUFOSpawnTimer = largeUFOSpawnInterval;

            // small UFO
            numberOfSmallUFOPerWave = 0;
            smallUFOSpawnInterval = 30000;
            smallUFOSpawnTimer = smallUFOSpawnInterval;

            // spawn fighters
            fighterSpawnAngle[0] = DegToRad(180);
            fighterSpawnAngle[1] = DegToRad(270);
            fighterSpawnAngle[2] = DegToRad(0);
            fighterSpawnAngle[3] = DegToRad(90);
        }

        public void Update(GameTime gameTime, bool isPlaying = false)
        {
            // when no more enemies & effects -> setup new wave of asteroids
            if (EnemyManager.EnemyList.Count <= 0 &&
                EnemyManager.EnemiesToAddList.Count <= 0 &&
                EffectsManager.EffectsList.Count <= 0 &&
                EffectsManager.EffectsToAddList.Count <= 0)
            {
                // The pending add lists are checked too, so queued asteroids count as an
                // unfinished wave and a second setup is not triggered.
                SetupNextAsteroidsWave();
            }

            // large UFO spawn timer
            largeUFOSpawnTimer -= gameTime.ElapsedGameTime.Milliseconds;
            if (largeUFOSpawnTimer <= 0 && numberOfLargeUFOPerWave > 0)
            {
                SpawnLargeUFO();
            }

            // small UFO spawn timer
            smallUFOSpawnTimer -= gameTime.ElapsedGameTime.Milliseconds;
            if (smallUFOSpawnTimer <= 0 && numberOfSmallUFOPerWave > 0)
            {
                SpawnSmallUFO();
            }


            // Assigned after spawning, and read by the red edge fade in Draw, so the fade waits
            // until the caller reports active play.
            hasPlayerSpawned = isPlaying;
        }


        public void Draw(SpriteBatch batch, bool isGameOver)
        {
            if (isGameOver)
            {
                // Draw "Game Over" text
                string gameOver = "GAME OVER";
                Vector2 position = new Vector2(960, 300);
                // An origin of half the text width centres each line on x = 960.
                Vector2 origin = new Vector2(font.MeasureString(gameOver).X / 2, 0);
                batch.DrawString(font, gameOver, position, Color.White, 0f, origin, 1f,
                    SpriteEffects.None, 0.1f);

                // Draw "Retro Summary" text
                string retroText = "Retro Summary";
                position = new Vector2(960, 400);
                origin = new Vector2(font.MeasureString(retroText).X / 2, 0);
                batch.DrawString(font, retroText, position, Color.White, 0f, origin, 1f,
                    SpriteEffects.None, 0.1f);

                // Draw "Levels Complete" text
                string levelsCompeleted = "Levels Complete: " + (CurrentWave - 1);
                position = new Vector2(960, 450);
                origin = new Vector2(font.MeasureString(levelsCompeleted).X / 2, 0);
                batch.DrawString(font, levelsCompeleted, position, Color.White, 0f, origin, 1f,
                    SpriteEffects.None, 0.1f);

                // Draw "Score" text
                string retroscore = "Score: " + ScoreBoardManager.RetroScore;
                position = new Vector2(960, 500);
                origin = new Vector2(font.MeasureString(retroscore).X / 2, 0);
                batch.DrawString(font, retroscore, position, Color.White, 0f, origin, 1f,
                    SpriteEffects.None, 0.1f);
            }
            else
            {
                DrawRedEdgeAndWaveText(batch);
            }

        }

        #endregion

        #region Spawn Waves
        private void SpawnSmallUFO()
        {
            // Decremented first, so the count check in Update stops spawning at zero.
            numberOfSmallUFOPerWave--;

            Vector2 spawnPos = Vector2.Zero;
            // Next(0, 2) returns 0 or 1, choosing the left or right column.
            if (random.Next(0, 2) == 0)
                spawnPos.X = 100;
            else
                spawnPos.X = 1820;
            spawnPos.Y = random.Next(200, 880);
            EnemyManager.AddEnemyShip(spawnPos, Vector2.Zero, 104, 0f, 1, true, false, "");

            // increase spawn rate --> shorter timer
            smallUFOSpawnInterval -= 1000;
            if (smallUFOSpawnInterval < smallUFOTimerMin)
                smallUFOSpawnInterval = smallUFOTimerMin;

            // reset timer
            smallUFOSpawnTimer = smallUFOSpawnInterval;
        }

        private void SpawnLargeUFO()
        {
            numberOfLargeUFOPerWave--;

            Vector2 spawnPos = Vector2.Zero;
            if (random.Next(0, 2) == 0)
                spawnPos.X = 100;
            else
                spawnPos.X = 1820;
            spawnPos.Y = random.Next(100, 980);
            EnemyManager.AddEnemyShip(spawnPos, Vector2.Zero, 103, 0f, 1, true, false, "");

            // increase spawn rate --> shorter timer
            largeUFOSpawnInterval -= 1000;
            if (largeUFOSpawnInterval < largeUFOTimerMin)
                largeUFOSpawnInterval = largeUFOTimerMin;

            // reset timer
            largeUFOSpawnTimer = largeUFOSpawnInterval;
        }
        #endregion

        #region Draw Methods
        private void DrawRedEdgeAndWaveText(SpriteBatch batch)
        {
            // Once fully faded, neither the edge nor the level text is drawn until the next wave
            // sets the transparency back to 1.
            if (edgeTransparency > 0f)
            {
                // fade out red edge
                if (hasPlayerSpawned)
                {
                    // The step is per Draw call, so a fade from 1.0 takes about 154 calls and is
                    // clamped at zero.
                    edgeTransparency -= 0.0065f;
                    if (edgeTransparency < 0)
                        edgeTransparency = 0;
                }

                batch.Draw(RedEdgeTexture, Vector2.Zero, null, Color.White * edgeTransparency,
                0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.949f);

                // Draw the serving wave text.
                string servingWaveText = "Level " + CurrentWave;

                Vector2 textPosition = new Vector2(960, 400);
                Vector2 textOrigin = new Vector2(font.MeasureString(servingWaveText).X / 2, 0);

                // The level text shares the edge's transparency and is drawn at 1.5 scale.
                batch.DrawString(font, servingWaveText, textPosition, Color.White * edgeTransparency, 0f, textOrigin, 1.5f
                        , SpriteEffects.None, 0.1f);
            }
        }
        #endregion

        #region Other Methods
        private void SetupNextAsteroidsWave()
        {
            CurrentWave++;
            // Two waves share each track: waves 1 and 2 give track 1, waves 3 and 4 give track 2.
            AudioManager.PlayLevelMusic(((CurrentWave - 1) / 2) + 1);
            // reset red flash
            edgeTransparency = 1.0f;

            // reset asteroids to spawn value
            asteroidsToSpawn[(int)RockWaveTypes.Classic] = 0;
            asteroidsToSpawn[(int)RockWaveTypes.Mediums] = 0;
            // Only this type has a count, growing with the wave: wave 1 spawns 4 asteroids and
            // wave 7 spawns 10.
            asteroidsToSpawn[(int)RockWaveTypes.Mixed] = (3 + CurrentWave);
            asteroidsToSpawn[(int)RockWaveTypes.BignSmall] = 0;

            // cycle through all waves
            for (int i = 0; i < asteroidsToSpawn.Length; i++)
            {
                for (int j = 0; j < asteroidsToSpawn[i]; j++)
                {
                    // Get a location to spawn the new asteroid at.
                    int sideToSpawn = random.Next(0, 4);
                    // The same side drives both position and velocity, so each rock heads inward
                    // from where it appears.
                    Vector2 newPosition = SetSpawnPositionAsteroid(sideToSpawn);

                    // Get the velocity of the new asteroid.
                    Vector2 newVelocity = SetSpawnVelocityAsteroid(sideToSpawn);

                    // add asteroid
                    EnemyManager.AddAsteroid(newPosition, newVelocity, i, -100, waveSpawnDelay, false, false, false);
                }
            }

            // larger UFO spawn value
            largeUFOSpawnTimer = largeUFOSpawnInterval;

            // smaller UFO spawn value
            smallUFOSpawnTimer = smallUFOSpawnInterval;

            // Checked highest first. Example: wave 5 falls to the ">= 4" branch and gets 2 large
            // UFOs and 1 small one; waves 0 and 1 get none.
            if (CurrentWave >= 10)
            {
                numberOfLargeUFOPerWave = 4;
                numberOfSmallUFOPerWave = 4;
            }
            else if (CurrentWave >= 8)
            {
                numberOfLargeUFOPerWave = 4;
                numberOfSmallUFOPerWave = 3;
            }
            else if (CurrentWave >= 6)
            {
                numberOfLargeUFOPerWave = 3;
                numberOfSmallUFOPerWave = 2;
            }
            else if (CurrentWave >= 4)
            {
                numberOfLargeUFOPerWave = 2;
                numberOfSmallUFOPerWave = 1;
            }
            else if (CurrentWave >= 3)
            {
                numberOfLargeUFOPerWave = 1;
                numberOfSmallUFOPerWave = 1;
            }
            else if (CurrentWave >= 2)
            {
                numberOfLargeUFOPerWave = 1;
                numberOfSmallUFOPerWave = 0;
            }
            else
            {
                numberOfLargeUFOPerWave = 0;
                numberOfSmallUFOPerWave = 0;
            }
        }

        private Vector2 SetSpawnVelocityAsteroid(int sideToSpawn)
        {
            Vector2 newVelocity = Vector2.Zero;
            float newAngle = 0;
            // Integer speed from 4 to 9, since the upper bound is exclusive.
            float speed = random.Next(4, 10);
            // Each side gets a 90 degree spread centred on the inward direction: 180 degrees for
            // side 0, 270 for 1, 360 for 2 and 90 for 3.
            if (sideToSpawn == 0)
            {
                newAngle = random.Next(135, 225);
            }
            else if (sideToSpawn == 1)
            {
                newAngle = random.Next(225, 315);
            }
            else if (sideToSpawn == 2)
            {
                // The range passes 360, and the sine and cosine in AngleToVector treat 400 the
                // same as 40.
                newAngle = random.Next(315, 405);
            }
            else if (sideToSpawn == 3)
            {
                newAngle = random.Next(45, 135);
            }

            newAngle = DegToRad(newAngle);
            newVelocity = AngleToVector(newAngle) * speed;

            return newVelocity;
        }

        private Vector2 SetSpawnPositionAsteroid(int sideToSpawn)
        {
            Vector2 newPosition = Vector2.Zero;
            // Side 0 is above the top (y = -100), 1 is right (x = 2020), 2 is below (y = 1180) and
            // 3 is left (x = -99), each with a random offset along that edge.
            if (sideToSpawn == 0)
            {
                newPosition = new Vector2(random.Next(200, 1720), -100);
            }
            else if (sideToSpawn == 1)
            {
                newPosition = new Vector2(2020, random.Next(200, 880));
            }
            else if (sideToSpawn == 2)
            {
                newPosition = new Vector2(random.Next(200, 1720), 1180);
            }
            else if (sideToSpawn == 3)
            {
                newPosition = new Vector2(-99, random.Next(200, 880));
            }
            return newPosition;
        }

        public float DegToRad(float degrees)
        {
            // Example: 180 degrees gives about 3.1416 radians.
            return (float)((degrees * Math.PI) / 180.0);
        }

        public Vector2 AngleToVector(float angle)
        {
            // Angle 0 points to (0, -1), which is up in screen coordinates, and angles turn
            // clockwise: 90 degrees gives (1, 0) and 180 gives (0, 1).
            return new Vector2((float)Math.Sin(angle), -(float)Math.Cos(angle));
        }
        #endregion
    }
}
