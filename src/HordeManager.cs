/*
 * Runs the wave sequence for the endless modes. Initialize picks set sizes for the mode and lines
 * the start up with the first wave of a set. After that, Update calls SetupNextWave whenever the
 * enemy and effect lists are all empty or the wave timer has run out. SetupNextWave advances the
 * wave and set numbers and builds an asteroid, fighter or destroyer wave; each sets waveSpawnTimer
 * and queues enemies with EnemyManager, and fighters get deploy delays spread across that timer.
 * Rock and squad patterns rotate wave by wave, and Horde also rotates the wave kind. LoadContent
 * must run before Draw, and Initialize before Update.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace World_Destroyers
{
    class HordeManager
    {

 
        #region Variables

        // Ints
        private int[] asteroidPointsCost = { 1, 3, 7, 15, 15 };
        /// <summary>
        /// Number of the wave now being played. SetupNextWave raises it by one before building each
        /// wave, so it starts at StartingWave and the first wave played is StartingWave + 1.
        /// </summary>
        public int CurrentWave;
        /// <summary>
        /// Set number derived from CurrentWave: (CurrentWave - 1) / wavesPerSet + 1. With three
        /// waves per set, waves 1-3 are set 1 and waves 4-6 are set 2. Enemy counts, timers and
        /// health all scale from this value.
        /// </summary>
        public int CurrentWaveSet;
  
        /// <summary>
        /// Wave number just before the first one played, always a multiple of wavesPerSet.
        /// SetupNewWaveSet compares against StartingWave + 1 to detect the first wave of a run.
        /// </summary>
        public int StartingWave;
        /// <summary>
        /// Set by Initialize from the endless mode: 3 for Horde, 1 for Fighters and Survival.
        /// </summary>
        public int wavesPerSet;
        /// <summary>
        /// Number of sets that share one music track before SetupNewWaveSet asks for the next
        /// track.
        /// </summary>
        public int setsPerSong;
        /// <summary>
        /// Budget for the current asteroid wave. spendPointsOnRocks lowers it by each rock's cost
        /// from asteroidPointsCost, so larger rock types use up more of it.
        /// </summary>
        int asteroidPoints;

        //Enums
        enum WaveTypes
        {
            /// <summary>
            /// Declaration order matters because SetupNextWave steps this enum with ++ in Horde
            /// mode and wraps back to Asteroids after Destroyers.
            /// </summary>
            Asteroids,
            Ships,
            Destroyers,          
        }

        /// <summary>
        /// Order matters: SetupAsteroidsWave steps through these with ++ and wraps from Seekers to
        /// Chunky, and Initialize maps waveCycle % 7 onto the same order.
        /// </summary>
        enum RockWaveTypes
        {
            Chunky, Average, Mixed, Huge, BignSmall, Broken, Seekers
        }

        /// <summary>
        /// Entries that SetUpFighterSquadInterval turns into spawns; Null marks the end of the
        /// filled part of squadCycle.
        /// </summary>
        enum SquadTypes
        {
            Regular,
            Elite,
            RegularSquad,
            EliteSquad,
            BigSquad,
            UFO,
            Null
        }

        /// <summary>
        /// Stepped with ++ after each ships wave and wrapped from Mix back to NormalSquads.
        /// Initialize maps waveCycle % 6 onto this order.
        /// </summary>
        enum SquadWaveTypes
        {
            NormalSquads,
            Singles,
            UFOs,
            BigSquads,
            SingleElites,
            Mix
        }

        /// <summary>
        /// Kind of wave the next SetupNextWave call builds. Only Horde mode changes it after
        /// Initialize.
        /// </summary>
        WaveTypes NextWaveType;
        RockWaveTypes NextRockWaveType;
        SquadWaveTypes NextSquadWaveType;

        /// <summary>
        /// Repeating spawn pattern for one ships wave, filled from index 0 and padded with Null.
        /// The longest pattern fills 8 of the 9 slots, so index 8 is always Null and the wrap check
        /// in SetUpFighterSquadInterval never reads past the end.
        /// </summary>
        SquadTypes[] squadCycle = new SquadTypes[9];

        // Randoms
        System.Random random = new System.Random();

        // Ints / Arrays
        int[] asteroidsToSpawn = new int[5];
        
        /// <summary>
        /// Index into squadCycle for the next spawn. SetupShipsWave resets it to 0 for each wave.
        /// </summary>
        int nextSquad;

        /// <summary>
        /// Side for the next fighter spawn (0 top, 1 right, 2 bottom, 3 left). It is reset only in
        /// Initialize, so the side rotation carries over from wave to wave.
        /// </summary>
        int positionCount;

        // Timer / Floats 
        float waveSpawnTimer;

        /// <summary>
        /// Static value written at the start of each set by SetupNewWaveSet: 50 through set 9, then
        /// one lower per set, never below 10.
        /// </summary>
        public static float healthValue;

        // Float Arrays
        float[] fighterSpawnAngle = new float[4];

        //Flags
        bool isWaveChanging = false;
        /// <summary>
        /// Copy of Update's isPlaying flag. The fades in DrawRedEdgeAndWaveText advance only while
        /// it is true.
        /// </summary>
        bool hasPlayerSpawned = false;

        string gameOver = "GAME OVER";
        string hordeSummary = "Horde Summary";

        //GFX
        float edgeTransparency;
        /// <summary>
        /// Alpha of the "Wave N" banner. SetupNextWave sets it to 1 and each draw during play
        /// lowers it by 0.01, so the banner lasts about 100 draws.
        /// </summary>
        float waveTextTransparency;

        SpriteFont font;
        Texture2D RedEdgeTexture;
        #endregion

        /// <summary>
        /// Must run before Draw: Draw and DrawRedEdgeAndWaveText use font and RedEdgeTexture
        /// without checking for null.
        /// </summary>
        public void LoadContent(ContentManager content)
        {
            font = content.Load<SpriteFont>("Fonts/menufont");
            RedEdgeTexture = content.Load<Texture2D>("Textures/Background/RedOutlineFull");
        }

        /// <summary>
        /// Resets per-run state for a new run. wavesPerSet and setsPerSong are only assigned for
        /// the Horde, Fighters and Survival modes, and the wave arithmetic below divides by
        /// wavesPerSet.
        /// </summary>
        public void Initialize(int startingWave)
        {
            isWaveChanging = true;
            hasPlayerSpawned = false;
            // Turns reverse thrust on in the shared Options for every endless run.
            Options.isReverseThrustAllowed = true;

            if (Options.CurrentEndlessMode == Options.EndlessModes.Horde)
            {
                wavesPerSet = 3;
                setsPerSong = 4;
                NextWaveType = WaveTypes.Asteroids;
            }
            else if (Options.CurrentEndlessMode == Options.EndlessModes.Fighters)
            {
                wavesPerSet = 1;
                setsPerSong = 10;
                NextWaveType = WaveTypes.Ships;
            }
            else if (Options.CurrentEndlessMode == Options.EndlessModes.Survival)
            {
                wavesPerSet = 1;
                setsPerSong = 10;
                NextWaveType = WaveTypes.Ships;
            }


            // Cycle Test
            int waveCycle = (startingWave - 1) / wavesPerSet + 1;

            // Rounds the requested start down to the start of its set. Example with Horde (3 waves
            // per set) and startingWave 7: waveCycle = 6 / 3 + 1 = 3 and StartingWave = 6, so the
            // first SetupNextWave plays wave 7 as set 3. A startingWave of 5 gives waveCycle 2 and
            // starts at wave 4.
            StartingWave = (waveCycle - 1) * wavesPerSet;

            positionCount = 0;

            CurrentWave = StartingWave;

            // Chooses where the squad pattern rotation begins, so a late start lands where the
            // rotation would have reached. Example: waveCycle 3 gives 3 % 6 = 3, which is UFOs;
            // waveCycle 6 gives 0, which is Mix.
            switch (waveCycle % 6)
            {
                case 1:
                    NextSquadWaveType = SquadWaveTypes.NormalSquads;
                    break;
                case 2:
                    NextSquadWaveType = SquadWaveTypes.Singles;
                    break;
                case 3:
                    NextSquadWaveType = SquadWaveTypes.UFOs;
                    break;
                case 4:
                    NextSquadWaveType = SquadWaveTypes.BigSquads;
                    break;
                case 5:
                    NextSquadWaveType = SquadWaveTypes.SingleElites;
                    break;
                case 0:
                    NextSquadWaveType = SquadWaveTypes.Mix;
                    break;                    
            }
            // Same idea for rock patterns, with seven of them. Example: waveCycle 3 gives Mixed
            // and waveCycle 7 gives 0, which is Seekers.
            switch (waveCycle % 7)
            {
                case 1:
                    NextRockWaveType = RockWaveTypes.Chunky;
                    break;
                case 2:
                    NextRockWaveType = RockWaveTypes.Average;
                    break;
                case 3:
                    NextRockWaveType = RockWaveTypes.Mixed;
                    break;
                case 4:
                    NextRockWaveType = RockWaveTypes.Huge;
                    break;
                case 5:
                    NextRockWaveType = RockWaveTypes.BignSmall;
                    break;
                case 6:
                    NextRockWaveType = RockWaveTypes.Broken;
                    break;
                case 0:
                    NextRockWaveType = RockWaveTypes.Seekers;
                    break;
                
            }

            InitializeValues();
        }

        /// <summary>
        /// Resets the edge flash and fills fighterSpawnAngle. Each entry is indexed by spawn side
        /// and holds the heading that points into the play area, as measured by AngleToVector: top
        /// 180 (down), right 270 (left), bottom 0 (up), left 90 (right).
        /// </summary>
        void InitializeValues()
        {
            // GFX
            edgeTransparency = 0;

            // Fighter Spawn Angles

            fighterSpawnAngle[0] = DegToRad(180);
            fighterSpawnAngle[1] = DegToRad(270);
            fighterSpawnAngle[2] = DegToRad(0);
            fighterSpawnAngle[3] = DegToRad(90);
         
        }

        /// <summary>
        /// Called every frame. Nothing resets waveSpawnTimer here, so a new instance, whose timer
        /// starts at 0, builds a wave on its first call even when not playing.
        /// </summary>
        public void Update(GameTime gameTime, bool isPlaying = false)
        {

            // Starts the next wave as soon as the field is clear, meaning no live enemies, no
            // enemies waiting to be added and no effects of either kind, or when the current
            // wave's time has run out, whichever comes first.
            if ((EnemyManager.EnemyList.Count <= 0 && EnemyManager.EnemiesToAddList.Count <= 0 && EffectsManager.EffectsList.Count <= 0 && EffectsManager.EffectsToAddList.Count <= 0) || waveSpawnTimer <= 0)
            {
                SetupNextWave();
            }

            if (isPlaying)
            {
                // The timer only runs during play. Milliseconds is the millisecond part of the
                // TimeSpan, which equals the whole frame time for any frame shorter than one
                // second.
                waveSpawnTimer -= gameTime.ElapsedGameTime.Milliseconds;
            }

            
            // Stored after the wave check so that the next Draw call knows whether to advance the
            // fades.
            hasPlayerSpawned = isPlaying;
        }

        /// <summary>
        /// Game over draws a four-line summary centred on x = 180; otherwise it draws the in-play
        /// overlays.
        /// </summary>
        public void Draw(SpriteBatch batch, bool isGameOver)
        {
            if (isGameOver)
            {
                batch.DrawString(font, gameOver,
                    new Vector2(180, 300), Color.White, 0, new Vector2(font.MeasureString(gameOver).X / 2, 0), 1f, SpriteEffects.None, 0.1f);

                batch.DrawString(font, hordeSummary,
                   new Vector2(180, 400), Color.White, 0, new Vector2(font.MeasureString(hordeSummary).X / 2, 0), 1f, SpriteEffects.None, 0.1f);
                // CurrentWave - 1 because the wave being played when the game ended was not
                // finished.
                string waves = "Waves Complete: " + (CurrentWave - 1);
                batch.DrawString(font, waves,
                   new Vector2(180, 450), Color.White, 0, new Vector2(font.MeasureString(waves).X / 2, 0), 1f, SpriteEffects.None, 0.1f);

                string score = "Score - " + ScoreBoardManager.HordeScore;
                batch.DrawString(font, score,
                   new Vector2(180, 500), Color.White, 0, new Vector2(font.MeasureString(score).X / 2, 0), 1f, SpriteEffects.None, 0.1f);
            }
            else
            {
                DrawRedEdgeAndWaveText(batch);
            }
       
        }

        /// <summary>
        /// Draws the red screen edge and the wave banner while they are visible, and fades both as
        /// it draws. The fade rate is per draw call, not per second.
        /// </summary>
        void DrawRedEdgeAndWaveText(SpriteBatch batch)
        {

            if (edgeTransparency > 0)
            {
                if (hasPlayerSpawned)
                {
                    // From full alpha this takes about 154 draws to reach 0; the clamp below keeps
                    // the alpha from going negative.
                    edgeTransparency -= 0.0065f;
                    if (edgeTransparency < 0)
                    {
                        edgeTransparency = 0;
                    }
                }
                batch.Draw(RedEdgeTexture, Vector2.Zero, null, Color.White * edgeTransparency, 0, Vector2.Zero, 1, SpriteEffects.None, 0.949f);
            }

            if (waveTextTransparency > 0)
            {
                if (hasPlayerSpawned)
                {
                    waveTextTransparency -= 0.01f;
                    if (waveTextTransparency < 0)
                    {
                        waveTextTransparency = 0;
                    }
                }
                string currentWave = "Wave " + CurrentWave;
                // The origin is half the unscaled text width, so the banner stays centred on x =
                // 960 even at scale 1.5.
                batch.DrawString(font, currentWave,
                    new Vector2(960, 400), Color.White * waveTextTransparency, 0, new Vector2(font.MeasureString(currentWave).X / 2,0), 1.5f, SpriteEffects.None, 0.1f);
            }

        }

        /// <summary>
        /// Called from Update to build each wave. Order matters: CurrentWave and CurrentWaveSet are
        /// updated first, because every Setup method below reads them.
        /// </summary>
        void SetupNextWave()
        {
            CurrentWave++;
            CurrentWaveSet = (CurrentWave - 1) / wavesPerSet + 1;

            edgeTransparency = 0;

            // The banner shows for every wave, but the red edge is set to 1 only for asteroid
            // waves, below.
            waveTextTransparency = 1;

            if (NextWaveType == WaveTypes.Asteroids)
            {
                // In Horde mode the asteroid wave is the first wave of each three-wave set, so it
                // also runs the per-set work (music and health).
                SetupNewWaveSet();
                SetupAsteroidsWave();
                edgeTransparency = 1;
            }
            else if (NextWaveType == WaveTypes.Ships)
            {
                // In Fighters and Survival every wave is its own set, so the per-set work runs
                // here. In Horde the set was already started by its asteroid wave.
                if (Options.CurrentEndlessMode == Options.EndlessModes.Fighters || Options.CurrentEndlessMode == Options.EndlessModes.Survival)
                {
                    SetupNewWaveSet();
                }
                
                SetupShipsWave();
            }

            else if (NextWaveType == WaveTypes.Destroyers)
            {
                SetupDestroyersWave();
            }

            // Change WaveType, if not using mixed
            if (Options.CurrentEndlessMode == Options.EndlessModes.Horde)
            {
                // Only Horde mode cycles Asteroids, Ships, Destroyers, so Destroyers waves occur
                // only there.
                NextWaveType++;
                // Wraps the cycle. Initialize lines StartingWave up with a set boundary and starts
                // at Asteroids, so each Horde set plays Asteroids, Ships, Destroyers in that
                // order.
                if (NextWaveType > WaveTypes.Destroyers)
                {
                    NextWaveType = WaveTypes.Asteroids;
                }
            }
            

        }


        /// <summary>
        /// Per-set work: switches music when a new song block starts and sets healthValue.
        /// </summary>
        void SetupNewWaveSet()
        {
            // Song index is (set - 1) / setsPerSong + 1. With 4 sets per song, set 5 gives 2 and
            // set 4 gives 1, so the track changes. For set 1 the previous index is -1 / 4 + 1,
            // which is also 1 because integer division truncates toward zero; the StartingWave + 1
            // test is what starts the music on the first wave of a run.
            if ((CurrentWaveSet - 1) / setsPerSong + 1 != (CurrentWaveSet - 2) / setsPerSong + 1 || CurrentWave == StartingWave +1)
            {
                AudioManager.PlayLevelMusic((CurrentWaveSet - 1) / setsPerSong + 1);
            }
            if (CurrentWaveSet < 10)
            {
                healthValue = 50;
            }
            else
            {

                // Drops one per set from set 10: set 10 gives 49 and set 20 gives 39. The floor of
                // 10 is reached at set 49.
                healthValue = 50 - (CurrentWaveSet + 1 - 10);

                if (healthValue < 10)
                {
                    healthValue = 10;
                }
                
            }
        }


        /// <summary>
        /// Builds an asteroid wave by spending a point budget across rock types in the order the
        /// current pattern gives, then spawns each rock from a random screen side. The wave lasts
        /// up to 10 seconds.
        /// </summary>
        void SetupAsteroidsWave()
        {

            waveSpawnTimer = 10000;

            for (int i = 0; i < 5; i++)
            {
                // The counts must be cleared because most patterns set only some of the five
                // types, and the spawn loop reads all of them.
                asteroidsToSpawn[i] = 0;
            }

            // Set the Asteroid Points for the wave 
            asteroidPoints = (int)((12 + (CurrentWaveSet) * 2) * (1f + (Options.NumberOfPlayers - 1) * Options.AsteroidNumbersBonusPercent[0]));

            // Set up ammounts to spawn
            switch (NextRockWaveType)
            {
                
                // Every pattern ends with type 0, whose cost is 1, at a ratio of 1, so the whole
                // remaining budget is always spent. Earlier calls spend larger types first so they
                // get first claim on the points.
                case RockWaveTypes.Huge:
                    spendPointsOnRocks(3, 1f);
                    spendPointsOnRocks(2, 1f); 
                    spendPointsOnRocks(1, 1f);
                    spendPointsOnRocks(0, 1f);
                    break;

                case RockWaveTypes.Chunky:
                    spendPointsOnRocks(2, 1f);
                    spendPointsOnRocks(1, 1f);
                    spendPointsOnRocks(0, 1f);
                    break;

                case RockWaveTypes.Average:
                    // Type 4 may take up to a quarter of the budget. The type 2 share and its
                    // minimum then depend on whether any type 4 rock was bought.
                    spendPointsOnRocks(4, 0.25f);
                    if (asteroidsToSpawn[4] > 0)
                    {
                        spendPointsOnRocks(2, .33f, 1);

                    }
                    else
                    {
                        // Trace at set 1 (14 points): type 4 gets 14 * 0.25 / 15 = 0, so this
                        // branch runs. 14 * 0.5 / 7 = 1 is below the minimum of 2, so the count
                        // becomes min(14 / 7, 2) = 2 and the budget drops to 0.
                        spendPointsOnRocks(2, .5f, 2);
                    }
                    
                    spendPointsOnRocks(1, 1f);
                    spendPointsOnRocks(0, 1f);
                    break;

                case RockWaveTypes.Mixed:
                    spendPointsOnRocks(2, 1 / 3f, 1);
                    spendPointsOnRocks(1, 3 / 5f);
                    spendPointsOnRocks(0, 1f);

                    break;
                case RockWaveTypes.BignSmall:
                    spendPointsOnRocks(4, 0.25f);
                    if (asteroidsToSpawn[4] > 0)
                    {
                        spendPointsOnRocks(2, .35f, 1);

                    }
                    else
                    {
                        spendPointsOnRocks(2, .55f, 2);
                    }

                    spendPointsOnRocks(0, 1f);
                    break;
                case RockWaveTypes.Broken:
                    // Trace at set 1: 14 * 0.5 / 3 gives 2 rocks of type 1, leaving 8 points,
                    // which become 8 rocks of type 0.
                    spendPointsOnRocks(1, 1 / 2f);
                    spendPointsOnRocks(0, 1f);
                    break;


                case RockWaveTypes.Seekers:
                    spendPointsOnRocks(4, .6f, 1);
                    spendPointsOnRocks (2, 1 / 2f, 1);
                    spendPointsOnRocks(1, 1f);
                    spendPointsOnRocks(0, 1f);
                    break;

            }

            for (int i = 0; i < asteroidsToSpawn.Length; i++)
            {
                    for (int j = 0; j < asteroidsToSpawn[i]; j++)
                    {
                        // Each rock picks its own side (0 top, 1 right, 2 bottom, 3 left). The
                        // same side number chooses both the position and the heading so that they
                        // agree.
                        int sideToSpawn = random.Next(0, 4);
                        Vector2 spawnPos = SetSpawnPositionAsteroid(sideToSpawn);
                        Vector2 spawnVel = SetSpawnVelocityAsteroid(sideToSpawn);
                        if (i<=3)
                        {
                            EnemyManager.AddAsteroid(spawnPos, spawnVel, i, -100f, 3000, false, false);
                        }
                        else
                        {
                            // Index 4 is passed to AddAsteroid as type 101 instead of 4; indices 0
                            // to 3 are passed through unchanged.
                            EnemyManager.AddAsteroid(spawnPos, spawnVel, 101, -100f, 3000, false, false);
                        }
                      
                    }
            }

            // Advances the rock pattern for the next asteroid wave, wrapping after the last entry.
            NextRockWaveType++;
            if (NextRockWaveType > RockWaveTypes.Seekers)
            {
                NextRockWaveType = RockWaveTypes.Chunky;
            }
        }

        /// <summary>
        /// Sets the count for one rock type and charges it to asteroidPoints. The count is
        /// floor(points * ratio / cost). If that is below minimumNumber, the count becomes
        /// floor(points / cost) capped at minimumNumber, so the minimum is met only if the whole
        /// budget allows it. The budget never goes negative.
        /// </summary>
        void spendPointsOnRocks (int typeOfRock, float maxSpendRatio, int minimumNumber = 0)
        {
            asteroidsToSpawn[typeOfRock] = (int) (asteroidPoints*maxSpendRatio / asteroidPointsCost[typeOfRock]);
            if (asteroidsToSpawn[typeOfRock] < minimumNumber)
            {
                asteroidsToSpawn[typeOfRock] = (int)(asteroidPoints / asteroidPointsCost[typeOfRock]);
                if (asteroidsToSpawn[typeOfRock] > minimumNumber)
                {
                    asteroidsToSpawn[typeOfRock] = minimumNumber;
                }
            }
            asteroidPoints -= (asteroidsToSpawn[typeOfRock] * asteroidPointsCost[typeOfRock]);
        }

        /// <summary>
        /// Random.Next excludes its upper bound, so speed is a whole number from 4 to 9. Each
        /// side's 90-degree window is centred on the heading straight into the screen, so rocks
        /// enter within 45 degrees of perpendicular.
        /// </summary>
        Vector2 SetSpawnVelocityAsteroid(int sideToSpawn)
        {
            Vector2 tempVelocity = Vector2.Zero;
            float angle = 0;
            float speed = random.Next(4, 10);
            if (sideToSpawn == 0)
            {
                angle = random.Next(135, 225);
            }
            else if (sideToSpawn == 1)
            {
                angle = random.Next(225, 315);
            }
            else if (sideToSpawn == 2)
            {
                // 315 to 404 degrees spans straight up (360). The sine and cosine in AngleToVector
                // handle angles above 360 without wrapping.
                angle = random.Next(315, 405);
            }
            else if (sideToSpawn == 3)
            {
                angle = random.Next(45, 135);
            }
            angle = DegToRad(angle);
            tempVelocity = AngleToVector(angle) * speed;
            return tempVelocity;
        }

        /// <summary>
        /// Places the rock 100 units beyond the chosen edge; the coordinate along the edge is
        /// random and kept away from the corners.
        /// </summary>
        Vector2 SetSpawnPositionAsteroid(int sideToSpawn)
        {
            Vector2 spawnPos = Vector2.Zero;
            if (sideToSpawn == 0)
            {
                spawnPos = new Vector2(random.Next(200, 1720), -100);
            }
            else if (sideToSpawn == 1)
            {
                spawnPos = new Vector2(2020, random.Next(200, 880));
            }
            else if (sideToSpawn == 2)
            {
                spawnPos = new Vector2(random.Next(200, 1720), 1180);
            }
            else if (sideToSpawn == 3)
            {
                spawnPos = new Vector2(-99, random.Next(200, 880));
            }
            return spawnPos;
        }


        /// <summary>
        /// Builds a fighter wave that lasts 15 seconds. The base gap between spawns shrinks with
        /// the set: 6000 / (1 + (set - 1) * 0.125), so set 1 gives 6000 ms and set 9 gives 3000 ms.
        /// The chosen pattern is loaded into squadCycle, and SetUpFighterSquadInterval then turns
        /// it into timed spawns.
        /// </summary>
        void SetupShipsWave()
        {
            float shipTimerInterval = 6000f / (1 + (CurrentWaveSet-1) * 0.125f) ;

            waveSpawnTimer = 15000;

            for (int i = 0; i< 9; i++)
            {
                // Clears any longer pattern left from the last wave, since the Null entries mark
                // where the cycle wraps.
                squadCycle[i] = SquadTypes.Null;    
            }

            nextSquad =0; 

            if (Options.CurrentEndlessMode == Options.EndlessModes.Survival)
            {
                // Survival ignores the squad wave rotation: it uses only one squad type, with a
                // shorter gap of 2500 ms at set 1.
                squadCycle[0] = SquadTypes.EliteSquad;
                shipTimerInterval = 2500 / (1 + (CurrentWaveSet - 1) * 0.125f);

            }
            else
            {
                switch (NextSquadWaveType)
                {
                    case SquadWaveTypes.NormalSquads:
                        squadCycle[0] = SquadTypes.RegularSquad;
                        break;
                    case SquadWaveTypes.Singles:
                        squadCycle[0] = SquadTypes.Regular;
                        squadCycle[1] = SquadTypes.Regular;
                        squadCycle[2] = SquadTypes.Regular;
                        squadCycle[3] = SquadTypes.Regular;
                        squadCycle[4] = SquadTypes.Regular;
                        squadCycle[5] = SquadTypes.Regular;

                        squadCycle[6] = SquadTypes.Elite;
                        // Six regular singles and then an elite, with a gap a little under half
                        // the base. At set 1 this is 2799 ms, which fits six spawns into 15
                        // seconds, so the elite first appears once the gap has shrunk.
                        shipTimerInterval *= 0.46666f;
                        break;
                    case SquadWaveTypes.UFOs:
                        squadCycle[0] = SquadTypes.UFO;
                        // UFO waves triple the gap here; SetUpFighterSquadInterval then halves
                        // each deploy delay for this wave type.
                        shipTimerInterval *= 3;
                        break;
                    case SquadWaveTypes.BigSquads:
                        squadCycle[0] = SquadTypes.BigSquad;
                        squadCycle[1] = SquadTypes.EliteSquad;
                        squadCycle[2] = SquadTypes.Regular;
                        break;
                    case SquadWaveTypes.SingleElites:
                        squadCycle[0] = SquadTypes.Elite;
                        break;
                    case SquadWaveTypes.Mix:
                        if (CurrentWaveSet <= 12)
                        {
                            squadCycle[0] = SquadTypes.Regular;
                            squadCycle[1] = SquadTypes.Elite;
                            squadCycle[2] = SquadTypes.RegularSquad;
                            squadCycle[3] = SquadTypes.EliteSquad;

                            squadCycle[4] = SquadTypes.Regular;
                            squadCycle[5] = SquadTypes.Elite;
                            squadCycle[6] = SquadTypes.BigSquad;
                            squadCycle[7] = SquadTypes.Elite;
                        }
                        else
                        {
                            squadCycle[0] = SquadTypes.Regular;
                            squadCycle[1] = SquadTypes.Elite;
                            squadCycle[2] = SquadTypes.RegularSquad;
                            squadCycle[3] = SquadTypes.EliteSquad;

                            squadCycle[4] = SquadTypes.Regular;
                            squadCycle[5] = SquadTypes.Elite;
                            squadCycle[6] = SquadTypes.BigSquad;
                            squadCycle[7] = SquadTypes.UFO;
                            // After set 12, Mix ends with a UFO in place of an elite and stretches
                            // the gap by 25%.
                            shipTimerInterval *= 1.25f;
                        }
                break;


                }
            }
            
            // Must run before NextSquadWaveType is advanced below, because
            // SetUpFighterSquadInterval reads it to choose the UFO timing for this wave.
            SetUpFighterSquadInterval((int)shipTimerInterval);
            

            NextSquadWaveType++;
            if (NextSquadWaveType > SquadWaveTypes.Mix)
            {
                NextSquadWaveType = SquadWaveTypes.NormalSquads;
            }

            
        }

        /// <summary>
        /// Queues a single destroyer whose setup scales with the set number. The wave lasts 25
        /// seconds up to set 48. After that the time is divided by 1.05 per extra set (set 58 gives
        /// about 15.3 seconds) and held at 5 seconds from set 81 on.
        /// </summary>
        void SetupDestroyersWave()
        {
            
            int[] positions = {-1, -1, -1, -1};

            waveSpawnTimer = 25000f;

            
            if (CurrentWaveSet > 48)
            {
                waveSpawnTimer = waveSpawnTimer / (float)Math.Pow(1.05f, CurrentWaveSet - 48);
            }

            if (waveSpawnTimer < 5000)
            {
                waveSpawnTimer = 5000;
            }


            // Each array entry serves two sets: sets 1-2 give case 1, sets 3-4 give case 2, and
            // sets 47 and above fall to the default. Each array has four slots, and later cases
            // fill more -1 slots and raise the values.
            switch ((1 + CurrentWaveSet) / 2)
            {
                case 1:
                    positions = new[] {-1, -1, -1, -1};
                    break;
                case 2:
                    positions = new[] { 0, -1, -1, -1 };
                    break;
                case 3:
                    positions = new[] { 0, 2, -1, -1 };
                    break;
                case 4:
                    positions = new[] { 0, -1, -1, 5 };
                    break;
                case 5:
                    positions = new[] { 0, -1, 8, -1 };
                    break;
                case 6:
                    positions = new[] { 0, 2, -1, 5 };
                    break;
                case 7:
                    positions = new[] { 0, 2, 8, -1 };
                    break;
                case 8:
                    positions = new[] { 0, -1, 8, 5 };
                    break;
                case 9:
                    positions = new[] { 0, 3, -1, 5 };
                    break;
                case 10:
                    positions = new[] { 0, 2, -1, 6 };
                    break;
                case 11:
                    positions = new[] { 0, 2, 8, 5 };
                    break;
                case 12:
                    positions = new[] { 0, 3, 8, 5 };
                    break;
                case 13:
                    positions = new[] { 0, 2, 8, 6 };
                    break;
                case 14:
                    positions = new[] { 1, 2, -1, 5 };
                    break;
                case 15:
                    positions = new[] { 0, 3, 8, 6 };
                    break;
                case 16:
                    positions = new[] { 0, 4, 8, 6 };
                    break;
                case 17:
                    positions = new[] { 0, 3, 8, 7 };
                    break;
                case 18:
                    positions = new[] { 1, 3, 8, 6 };
                    break;
                case 19:
                    positions = new[] { 0, 3, 9, 6 };
                    break;
                case 20:
                    positions = new[] { 0, 4, 8, 7 };
                    break;
                case 21:
                    positions = new[] { 1, 3, 9, 6 };
                    break;
                case 22:
                    positions = new[] { 1, 4, 9, 6 };
                    break;
                case 23:
                    positions = new[] { 1, 3, 9, 7 };
                    break;
                default:
                    positions = new[] { 1, 4, 9, 7 };
                    break;

            }
            
            
            int typeOfCrap = 0;

            // Passed to AddDestroyer: 0 before set 20, 1 from set 20 and 2 from set 34.
            if (CurrentWaveSet >= 20)
            {
                typeOfCrap = 1;
            }
            if (CurrentWaveSet >= 34)
            {
                typeOfCrap = 2;
            }


            var accelerationRate = 6.5f;
            // Even-numbered sets get the higher rate.
            if (CurrentWaveSet%2 == 0)
            {
                accelerationRate = 8f;
            }

            EnemyManager.AddDestroyer(new Vector2(-100, 0),
            new Vector2(-100, 0), 
                -100, positions, typeOfCrap, 1000,
            accelerationRate, true, CurrentWaveSet);
        }

        /// <summary>
        /// Turns squadCycle into spawns by stepping deploy delays from 0 up to and including
        /// waveSpawnTimer. Example: set 1, normal squads, one player gives a gap of 6000 against a
        /// timer of 15000, so squads deploy at 0, 6000 and 12000. The gap is divided by the
        /// extra-player bonus first, so more players means more spawns.
        /// </summary>
        void SetUpFighterSquadInterval(int interval)
        {
            // True only for the first spawn of the wave, so only the first incoming arrow is
            // marked as the batch's sound player.
            bool isBatchSoundPlayer = true;

            interval = (int)(interval / (1 + (Options.NumberOfPlayers - 1) * Options.EnemyShipNumbersBonusPercent));

            for (int i = 0; i <= waveSpawnTimer; i += interval)
            {
                // Add Regular
                if (squadCycle[nextSquad] == SquadTypes.Regular)
                {
                    // Type 11 is the code used for regular fighters and type 12 for elites,
                    // matching the squad helpers below.
                    AddFighter(11, positionCount, i, isBatchSoundPlayer);
                }
                    // Add Elite
                else if (squadCycle[nextSquad] == SquadTypes.Elite)
                {
                    AddFighter(12, positionCount, i, isBatchSoundPlayer);
                }
                // Add Regular x 3
                else if (squadCycle[nextSquad] == SquadTypes.RegularSquad)
                {
                    AddFighterSquadron3Type1(positionCount, i, isBatchSoundPlayer);
                }
                //  Add 1 Elite and 2 Regaulars
                else if (squadCycle[nextSquad] == SquadTypes.EliteSquad)
                {
                    AddFighterSquadron3Type2(positionCount, i, isBatchSoundPlayer);
                }
                else if (squadCycle[nextSquad] == SquadTypes.BigSquad)
                {
                    AddFighterSquadron3Type2(positionCount, i, isBatchSoundPlayer);
                }
                //Add UFO
                else if (squadCycle[nextSquad] == SquadTypes.UFO && Options.CurrentEndlessMode == Options.EndlessModes.Fighters)
                {
                    AddFighterSquadron3Type2(positionCount, i, isBatchSoundPlayer);
                    // In Fighters mode a UFO slot becomes two squads on opposite sides. Adding 2
                    // twice brings positionCount back to where it started, and the normal step
                    // below then advances it.
                    positionCount = (positionCount + 2)%4;
                    AddFighterSquadron3Type2(positionCount, i, isBatchSoundPlayer);
                    positionCount = (positionCount + 2)%4;
                }
                else if (squadCycle[nextSquad] == SquadTypes.UFO && NextSquadWaveType == SquadWaveTypes.UFOs)
                {
                    // Only reached when this wave's type is UFOs. The gap was tripled in
                    // SetupShipsWave, so halving the delay spaces UFOs 1.5 times the base gap
                    // apart.
                    AddUFO((int) (i*0.5f));
                }
                else if (squadCycle[nextSquad] == SquadTypes.UFO)
                {
                    AddUFO(i);
                }


                // Rotates sides in the order top, right, bottom, left for consecutive spawns.
                positionCount++;
                if (positionCount > 3)
                {
                    positionCount = 0;
                }

                nextSquad ++;
                // Restarts the pattern at the first Null. The always-Null last slot ensures this
                // check stays inside the array.
                if (squadCycle[nextSquad] == SquadTypes.Null)
                {
                    nextSquad = 0;
                }

                isBatchSoundPlayer = false;
            }

        }

        // SideToSpawn: 0 = Top, 1 = Right, 2 = Bottom, 3 = Left
        void AddFighter(int fighterType, int sideToSpawn, int deployDelay, bool isBatchSoundPlayer = false)
        {
            // Spawns one fighter 50 units beyond the chosen edge, facing into the play area, and
            // places its warning arrow just inside that edge. The arrow is turned half a turn from
            // the fighter's heading and shares its deploy delay.
            Vector2 spawnPos = Vector2.Zero;
            Vector2 spawnArrowPos = Vector2.Zero;

            if (sideToSpawn == 0)
            {
                spawnPos = new Vector2(random.Next(100, 1820), -50);
                spawnArrowPos = spawnPos;
                spawnArrowPos.Y = 10;
            }
            else if (sideToSpawn == 1)
            {
                spawnPos = new Vector2(1970, random.Next(100, 980));
                spawnArrowPos = spawnPos;
                spawnArrowPos.X = 1910;

            }
            else if (sideToSpawn == 2)
            {
                spawnPos = new Vector2(random.Next(100, 1820), 1130);
                spawnArrowPos = spawnPos;
                spawnArrowPos.Y = 1070; 
            }
            else if (sideToSpawn == 3)
            {
                spawnPos = new Vector2(-50, random.Next(100, 980));
                spawnArrowPos = spawnPos;
                spawnArrowPos.X = 10;
            }
            EnemyManager.AddEnemyShip(spawnPos, Vector2.Zero, fighterType, fighterSpawnAngle[sideToSpawn], deployDelay, false, false);
            EffectsManager.AddIncomingEnemyArrow(spawnArrowPos, fighterSpawnAngle[sideToSpawn] + DegToRad(180), deployDelay, isBatchSoundPlayer);


        }


        /// <summary>
        /// Spawns a V of three type 11 fighters. The leader is at the edge point and two wingmen
        /// sit 80 units back at 135 degrees either side of the heading. Example for the top side
        /// (heading 180): the offsets are at 315 and 45 degrees, about (-57, -57) and (57, -57), so
        /// both wingmen are further off screen than the leader.
        /// </summary>
        public void AddFighterSquadron3Type1(int sideToSpawn, int deployDelay, bool isBatchSoundPlayer)
        {
            Vector2 spawnPos = Vector2.Zero;
            Vector2 secondSquaddiePos = Vector2.Zero;
            Vector2 thirdSquaddiePos = Vector2.Zero;

            Vector2 spawnArrowPos = Vector2.Zero;

            float angle = fighterSpawnAngle[sideToSpawn];

            if (sideToSpawn == 0)
            {
                spawnPos = new Vector2(random.Next(100, 1820), -50);
                spawnArrowPos = spawnPos;
                spawnArrowPos.Y = 10;
                secondSquaddiePos = spawnPos + 80*AngleToVector(angle + DegToRad(135));
                thirdSquaddiePos = spawnPos + 80*AngleToVector(angle - DegToRad(135));
            }
            else if (sideToSpawn == 1)
            {
                spawnPos = new Vector2(1970, random.Next(100, 980));
                spawnArrowPos = spawnPos;
                spawnArrowPos.X = 1910;

                secondSquaddiePos = spawnPos + 80 * AngleToVector(angle + DegToRad(135));
                thirdSquaddiePos = spawnPos + 80 * AngleToVector(angle - DegToRad(135));
            }
            else if (sideToSpawn == 2)
            {
                spawnPos = new Vector2(random.Next(100, 1820), 1130);
                spawnArrowPos = spawnPos;
                spawnArrowPos.Y = 1070;

                secondSquaddiePos = spawnPos + 80 * AngleToVector(angle + DegToRad(135));
                thirdSquaddiePos = spawnPos + 80 * AngleToVector(angle - DegToRad(135));
            }
            else if (sideToSpawn == 3)
            {
                spawnPos = new Vector2(-50, random.Next(100, 980));
                spawnArrowPos = spawnPos;
                spawnArrowPos.X = 10;

                secondSquaddiePos = spawnPos + 80 * AngleToVector(angle + DegToRad(135));
                thirdSquaddiePos = spawnPos + 80 * AngleToVector(angle - DegToRad(135));
            }

            
            EnemyManager.AddEnemyShip(spawnPos, Vector2.Zero, 11, angle, deployDelay, false, false);
            EnemyManager.AddEnemyShip(secondSquaddiePos, Vector2.Zero, 11, angle, deployDelay, false, false);
            EnemyManager.AddEnemyShip(thirdSquaddiePos, Vector2.Zero, 11, angle, deployDelay, false, false);
            EffectsManager.AddIncomingEnemyArrow(spawnArrowPos, angle + DegToRad(180), deployDelay, isBatchSoundPlayer);

        }

        /// <summary>
        /// Same V formation and arrow as AddFighterSquadron3Type1, but the leader is type 12 and
        /// the wingmen are type 11.
        /// </summary>
        public void AddFighterSquadron3Type2(int sideToSpawn, int deployDelay, bool isBatchSoundPlayer)
        {
            Vector2 spawnPos = Vector2.Zero;
            Vector2 secondSquaddiePos = Vector2.Zero;
            Vector2 thirdSquaddiePos = Vector2.Zero;

            Vector2 spawnArrowPos = Vector2.Zero;

            float angle = fighterSpawnAngle[sideToSpawn];

            

            if (sideToSpawn == 0)
            {
                spawnPos = new Vector2(random.Next(100, 1820), -50);
                spawnArrowPos = spawnPos;
                spawnArrowPos.Y = 10;
                secondSquaddiePos = spawnPos + 80 * AngleToVector(angle + DegToRad(135));
                thirdSquaddiePos = spawnPos + 80 * AngleToVector(angle - DegToRad(135));
            }
            else if (sideToSpawn == 1)
            {
                spawnPos = new Vector2(1970, random.Next(100, 980));
                spawnArrowPos = spawnPos;
                spawnArrowPos.X = 1910;

                secondSquaddiePos = spawnPos + 80 * AngleToVector(angle + DegToRad(135));
                thirdSquaddiePos = spawnPos + 80 * AngleToVector(angle - DegToRad(135));
            }
            else if (sideToSpawn == 2)
            {
                spawnPos = new Vector2(random.Next(100, 1820), 1130);
                spawnArrowPos = spawnPos;
                spawnArrowPos.Y = 1070;

                secondSquaddiePos = spawnPos + 80 * AngleToVector(angle + DegToRad(135));
                thirdSquaddiePos = spawnPos + 80 * AngleToVector(angle - DegToRad(135));
            }
            else if (sideToSpawn == 3)
            {
                spawnPos = new Vector2(-50, random.Next(100, 980));
                spawnArrowPos = spawnPos;
                spawnArrowPos.X = 10;

                secondSquaddiePos = spawnPos + 80 * AngleToVector(angle + DegToRad(135));
                thirdSquaddiePos = spawnPos + 80 * AngleToVector(angle - DegToRad(135));
            }


            EnemyManager.AddEnemyShip(spawnPos, Vector2.Zero, 12, angle, deployDelay, false, false);
            EnemyManager.AddEnemyShip(secondSquaddiePos, Vector2.Zero, 11, angle, deployDelay, false, false);
            EnemyManager.AddEnemyShip(thirdSquaddiePos, Vector2.Zero, 11, angle, deployDelay, false, false);
            EffectsManager.AddIncomingEnemyArrow(spawnArrowPos, angle + DegToRad(180), deployDelay, isBatchSoundPlayer);

        }

        /// <summary>
        /// Five-ship arrowhead around a given point and heading: a type 12 leader with type 11
        /// wingmen 80 and 160 units back along both diagonals. Unlike the other helpers, it places
        /// no incoming arrow.
        /// </summary>
        public void AddFighterSquadron5Type1(Vector2 position, float angle, int deployDelay)
        {
            EnemyManager.AddEnemyShip(position, Vector2.Zero, 12, angle, deployDelay, false, false);
            Vector2 backRight = AngleToVector(angle + DegToRad(135));
            EnemyManager.AddEnemyShip(position + 80*backRight, Vector2.Zero, 11, angle, deployDelay, false, false);
            Vector2 backLeft = AngleToVector(angle - DegToRad(135));
            EnemyManager.AddEnemyShip(position + 80 * backLeft, Vector2.Zero, 11, angle, deployDelay, false, false);
            EnemyManager.AddEnemyShip(position + 160 * backRight, Vector2.Zero, 11, angle, deployDelay, false, false);
            EnemyManager.AddEnemyShip(position + 160*backLeft, Vector2.Zero, 11, angle, deployDelay, false, false);
        }

        /// <summary>
        /// Queues a type 13 ship with the given delay. The position, velocity and angle values of
        /// -100 match the ones SetupDestroyersWave passes to AddDestroyer.
        /// </summary>
        public void AddUFO(int deployDelay)
        {
            EnemyManager.AddEnemyShip(new Vector2(-100, 0), new Vector2(-100, 0), 13, -100, deployDelay, false, false);
        }

        #region Conversion Methods

        public float DegToRad(float degrees)
        {
            // Degrees to radians in double precision, then narrowed to float: 180 gives pi.
            return (float)((degrees * Math.PI) / 180);
        }

        /// <summary>
        /// Unit vector for an angle measured clockwise from straight up on a y-down screen: 0 gives
        /// (0, -1), 90 degrees gives (1, 0) and 180 degrees gives (0, 1). All spawn headings and
        /// formation offsets in this class use this convention.
        /// </summary>
        public Vector2 AngleToVector(float angle)
        {
            return new Vector2((float)(Math.Sin(angle)), -(float)(Math.Cos(angle)));
        }

        #endregion

    }
}
