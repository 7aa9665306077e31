/*
 * Builds and animates a scrolling space background for each level. LoadContent must run before
 * Initialize, because Initialize clears the three sprite lists and SetupBackground fills them with
 * sprites built from the loaded textures: a planet picked and scaled from the level's entry in
 * Info.distanceFromEarth, a random nebula, and a three-by-three grid of starfield tiles, all
 * drifting along one shared direction. Update moves the sprites, wraps planets and starfields back
 * into view and drops inactive ones, and Draw renders them. Level 40 gets no sprites; its stacked
 * rotating layers are spun and drawn instead.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace World_Destroyers
{
    static class BackgroundManager
    {
        //all necessary lists
        static List<SimpleSprite> PlanetsList = new List<SimpleSprite>();
        static List<SimpleSprite> NebulaList = new List<SimpleSprite>();
        static List<SimpleSprite> StarfieldList = new List<SimpleSprite>();

        //texture arrays
        static Texture2D[] planetTexture = new Texture2D[5];
        static Texture2D[] nebulaTexture = new Texture2D[6];
        static Texture2D[] starfieldTexture = new Texture2D[4];
        /// <summary>
        /// Eight layers drawn only on level 40; DrawBossLevel indexes this array and layerAngle
        /// with the same counter, so both must keep the same length.
        /// </summary>
        static Texture2D[] bossLevelTexture = new Texture2D[8];

        /// <summary>
        /// Rotation in radians of each boss layer, advanced by UpdateBossLevel; index 7 is never
        /// advanced and stays at zero.
        /// </summary>
        static float[] layerAngle = new float[8];

        static Random random = new Random();
        /// <summary>
        /// Offset that UniqueDepth adds to starfield depths; it is static and Initialize does not
        /// reset it, so it carries over from level to level until it wraps.
        /// </summary>
        static float uniqueDepthCounter = 0;
        static bool isContentLoaded = false;
        /// <summary>
        /// Set by Initialize; Update and Draw compare it with 40 to decide whether to spin and draw
        /// the boss layers.
        /// </summary>
        static int CurrentLevel;

        #region Initialization
        public static void LoadContent(ContentManager content)
        {
            // Textures load only once for the life of the static class; later calls return at
            // once, so passing a different ContentManager has no effect.
            if (!isContentLoaded)
            {
                //Planets directions: 0 - left, 1 - right, 2 - up, 3 - down

                //load textures for planets const//
                planetTexture[0] = content.Load<Texture2D>("Textures/Background/earth_2");
                planetTexture[1] = content.Load<Texture2D>("Textures/Background/Mars_2");
                planetTexture[2] = content.Load<Texture2D>("Textures/Background/Mars_2");
                planetTexture[3] = content.Load<Texture2D>("Textures/Background/Jupiter_1");
                planetTexture[4] = content.Load<Texture2D>("Textures/Background/SaturnSkew");

                //load nebula textures
                nebulaTexture[0] = content.Load<Texture2D>("Textures/Background/Nebula1");
                nebulaTexture[1] = content.Load<Texture2D>("Textures/Background/Nebula2");
                nebulaTexture[2] = content.Load<Texture2D>("Textures/Background/Nebula3");
                nebulaTexture[3] = content.Load<Texture2D>("Textures/Background/Nebula4");
                nebulaTexture[4] = content.Load<Texture2D>("Textures/Background/Nebula5");
                nebulaTexture[5] = content.Load<Texture2D>("Textures/Background/Nebula6");

                //load starfield textures
                starfieldTexture[0] = content.Load<Texture2D>("Textures/Background/TESTBackgroundStar3");
                starfieldTexture[1] = content.Load<Texture2D>("Textures/Background/TESTBackgroundStar3");
                starfieldTexture[2] = content.Load<Texture2D>("Textures/Background/TESTBackgroundStar3");
                starfieldTexture[3] = content.Load<Texture2D>("Textures/Background/TESTBackgroundStar3");

                //load bossLevel textures
                bossLevelTexture[0] = content.Load<Texture2D>("Textures/Background/BossLevel/BossBottom");
                bossLevelTexture[1] = content.Load<Texture2D>("Textures/Background/BossLevel/BossLvl_1");
                bossLevelTexture[2] = content.Load<Texture2D>("Textures/Background/BossLevel/BossLvl_2");
                bossLevelTexture[3] = content.Load<Texture2D>("Textures/Background/BossLevel/BossLvl_3");
                bossLevelTexture[4] = content.Load<Texture2D>("Textures/Background/BossLevel/BossLvl_4");
                bossLevelTexture[5] = content.Load<Texture2D>("Textures/Background/BossLevel/BossLvl_5");
                bossLevelTexture[6] = content.Load<Texture2D>("Textures/Background/BossLevel/BossLvl_6");
                bossLevelTexture[7] = content.Load<Texture2D>("Textures/Background/BossLevel/BossLvl_7");

                // Set only after every load has returned, so an exception from content.Load leaves
                // the flag false and the next call tries all loads again.
                isContentLoaded = true;
            }
        }

        /// <summary>
        /// Must follow LoadContent, since the Add methods read the texture arrays. Stores the level
        /// for Update and Draw, empties every sprite list so nothing from the previous level
        /// remains, then builds the new background.
        /// </summary>
        public static void Initialize(int currentLevel)
        {
            CurrentLevel = currentLevel;
            ClearSpriteLists();

            //setup the background appropriately for the current level
            SetupBackground(currentLevel);
        }

        /// <summary>
        /// Three cases: levels above zero other than 40 get a planet, a nebula and starfields;
        /// levels at or below zero get a nebula and starfields only; level 40 gets no sprites,
        /// because its boss layers are drawn separately.
        /// </summary>
        static void SetupBackground(int currentLevel)
        {
            //level 1 - 39
            #region Below Level 40 Code
            if (currentLevel > 0 && currentLevel != 40)
            {
                // These speeds multiply a unit direction vector, so planets move fastest and
                // starfields slowest, giving layers that drift at different rates.
                float planetSpeed = 1.5f;
                float nebulaSpeed = 1.0f;
                float starfieldSpeed = 0.25f;

                // -1 means no planet; any other value is an index into planetTexture.
                int type = -1;
                float planetScale = 1.0f;

                // random.Next excludes its upper bound, so this is 0 to 3, the four cases that
                // findBgDirectionVector and GeneratePosition handle.
                int planetDirection = random.Next(0, 4);

                Vector2 directionVector = new Vector2();

                //-1: no planet on the background.
                #region Planets
                if (currentLevel == 40)
                {
                    type = -1;
                }

                //earth for 0 - 0.5
                else if (Info.distanceFromEarth[currentLevel] < 0.5f)
                {
                    // Earth band. The scale shrinks as distance grows past 0.15: at 0.35 it is 1 /
                    // (1 + 0.2 * 5) = 0.5; below 0.15 it comes out above 1 and the clamp further
                    // down cuts it back to 1.
                    type = 0;
                    planetScale = 1f / (1f + ((Info.distanceFromEarth[currentLevel] - 0.15f) * 5f)); //slope and wideness are 5,
                }

                //Mars for 0.5 - 1.55
                else if (Info.distanceFromEarth[currentLevel] < 1.55f)
                {
                    // Mars shows only on levels below 20 or from 60 up; on other levels in this
                    // band no planet appears, though a scale is still worked out.
                    if (currentLevel < 20 || currentLevel >= 60)
                    {
                        type = 1;
                    }
                    else
                    {
                        type = -1;
                    }
                    // Scale rises toward 1 as distance nears 0.85 (0.65 gives 1 / (1 + 0.2 * 5) =
                    // 0.5), stays at 1 up to 1.15, then falls more gently (1.45 gives 1 / (1 + 0.3
                    // * 3.5), about 0.49).
                    if (Info.distanceFromEarth[currentLevel] < 0.85f)
                    {
                        planetScale = 1f / (1f + ((-Info.distanceFromEarth[currentLevel] + 0.85f) * 5f));
                    }
                    else if (Info.distanceFromEarth[currentLevel] < 1.15f)
                    {
                        planetScale = 1f;
                    }
                    else
                    {
                        planetScale = 1f / (1f + ((Info.distanceFromEarth[currentLevel] - 1.15f) * 3.5f));
                    }
                }
                //Jupiter for 1.55 - 3.10
                else if (Info.distanceFromEarth[currentLevel] < 3.1f)
                {
                    type = 3;
                    // Peaks at distance 2.3, where the formula gives 1.25 and the clamp below cuts
                    // it to 1; at 3.0 it gives 1.25 / (0.7 * 2.1 + 1), about 0.51.
                    planetScale = 1.25f / (((Math.Abs((2.3f - Info.distanceFromEarth[currentLevel]) * 2.1f))) + 1f); //pos and wideness are 2.3, slope of these mults makes it slow down at 0.85

                }

                //Saturn for 3.1 - 5.5
                else if (Info.distanceFromEarth[currentLevel] < 5.5f)
                {
                    type = 4;
                    // Same shape as Jupiter but centred on 3.95: at 5.0 it gives 1.25 / (1.05 *
                    // 2.1 + 1), about 0.39.
                    planetScale = 1.25f / ((System.Math.Abs((3.95f - Info.distanceFromEarth[currentLevel]) * 2.1f)) + 1f);
                }

                //Not in range
                else
                {
                    // Distances of 5.5 or more show no planet.
                    type = -1;
                }

                //make sure it doesn't get too small / big
                if (planetScale > 1)
                {
                    // Keeps the scale between 0.2 and 1 whichever band produced it.
                    planetScale = 1f;
                }
                else if (planetScale < 0.2f)
                {
                    planetScale = 0.2f;
                }

                //if a planet is on the background, add it to the list of planet sprites 
                if (type != -1)
                {
                    // Velocity and start position both come from planetDirection, so the planet
                    // starts near the edge it moves away from and crosses the screen.
                    directionVector = findBgDirectionVector(planetDirection);
                    AddPlanet(GeneratePosition(planetDirection),
                        planetSpeed * directionVector, type, planetScale);
                }
                #endregion

                #region Nebula
                //NOW DO THE NEBULA CODE
                directionVector = findBgDirectionVector(planetDirection); // send direction again. Otherwise, planets and nebula will move in different directions.
                // Six nebula textures, so 0 to 5.
                int nebulaType = random.Next(0, 6);

                AddNebula(GeneratePosition(planetDirection),
                    nebulaSpeed * directionVector, nebulaType);
                #endregion

                #region Starfield
                //direction does not have to be same as planet direction.
                //this will be easier if it is, however

                //moving left
                AddStarfield(new Vector2(-1, -539),
                    starfieldSpeed * directionVector, random.Next(0, 4));
                // The nine tiles sit at x -1, 960, 1921 and y -539, 0, 541, a three-by-three grid
                // over and around the 1920 by 1080 area the code uses. All share the nebula's
                // direction vector, which lets CheckStarfieldOffscreen wrap them together.
                AddStarfield(new Vector2(-1, 0f),
                    starfieldSpeed * directionVector, random.Next(0, 4));
                AddStarfield(new Vector2(-1, 541),
                    starfieldSpeed * directionVector, random.Next(0, 4));

                //middle
                AddStarfield(new Vector2(960, -539),
                    starfieldSpeed * directionVector, random.Next(0, 4));
                AddStarfield(new Vector2(960, 0f),
                    starfieldSpeed * directionVector, random.Next(0, 4));
                AddStarfield(new Vector2(960, 541),
                    starfieldSpeed * directionVector, random.Next(0, 4));

                //to the right
                AddStarfield(new Vector2(1921, -539),
                    starfieldSpeed * directionVector, random.Next(0, 4));
                AddStarfield(new Vector2(1921, 0f),
                    starfieldSpeed * directionVector, random.Next(0, 4));
                AddStarfield(new Vector2(1921, 541),
                    starfieldSpeed * directionVector, random.Next(0, 4));
                #endregion
            }

            #endregion

            //Level 0 or below
            else if (currentLevel != 40)
            {
                // Levels at or below zero: type stays -1, so the clamp and the planet block below
                // never add a planet, and the nebula gets its own random direction.
                float planetSpeed = 1.5f;
                float nebulaSpeed = 1.0f;
                float starfieldSpeed = 0.25f;

                int type = -1;
                float planetScale = 1.0f;

                int planetDirection = 0;

                Vector2 directionVector = new Vector2();

                #region Planets
                //make sure it doesn't get too small / big
                if (planetScale > 1)
                {
                    planetScale = 1f;
                }
                else if (planetScale < 0.2f)
                {
                    planetScale = 0.2f;
                }

                //if a planet is on the background, add it to the list of planet sprites 
                if (type != -1)
                {
                    directionVector = findBgDirectionVector(planetDirection);
                    AddPlanet(GeneratePosition(planetDirection),
                        planetSpeed * directionVector, type, planetScale);
                }
                #endregion

                #region Nebula
                //NOW DO THE NEBULA CODE
                planetDirection = random.Next(0, 4); // no planets on this level, so completely random.
                directionVector = findBgDirectionVector(planetDirection); // send direction again. Otherwise, planets and nebula will move in different directions.
                int nebulaType = random.Next(0, 6);

                AddNebula(GeneratePosition(planetDirection),
                    nebulaSpeed * directionVector, nebulaType);
                #endregion

                #region Starfield
                //direction does not have to be same as planet direction.
                //this will be easier if it is, however

                //moving left
                AddStarfield(new Vector2(-1, -539),
                    starfieldSpeed * directionVector, random.Next(0, 4));
                AddStarfield(new Vector2(-1, 0f),
                    starfieldSpeed * directionVector, random.Next(0, 4));
                AddStarfield(new Vector2(-1, 541),
                    starfieldSpeed * directionVector, random.Next(0, 4));

                //middle
                AddStarfield(new Vector2(960, -539),
                    starfieldSpeed * directionVector, random.Next(0, 4));
                AddStarfield(new Vector2(960, 0f),
                    starfieldSpeed * directionVector, random.Next(0, 4));
                AddStarfield(new Vector2(960, 541),
                    starfieldSpeed * directionVector, random.Next(0, 4));

                //to the right
                AddStarfield(new Vector2(1921, -539),
                    starfieldSpeed * directionVector, random.Next(0, 4));
                AddStarfield(new Vector2(1921, 0f),
                    starfieldSpeed * directionVector, random.Next(0, 4));
                AddStarfield(new Vector2(1921, 541),
                    starfieldSpeed * directionVector, random.Next(0, 4));
                #endregion
            }
        }

        /// <summary>
        /// Maps 0 to +X (rightward), 1 to -X, 2 to -Y (up in screen coordinates) and 3 to +Y; any
        /// other value returns the zero vector, which leaves sprites standing still.
        /// </summary>
        static Vector2 findBgDirectionVector(int bgDirection)
        {
            Vector2 directionVector = new Vector2();
            if (bgDirection == 0)
            {
                directionVector = new Vector2(1f, 0f);
            }
            else if (bgDirection == 1)
            {
                directionVector = new Vector2(-1f, 0f);
            }
            else if (bgDirection == 2)
            {
                directionVector = new Vector2(0f, -1f);
            }
            else if (bgDirection == 3)
            {
                directionVector = new Vector2(0f, 1f);
            }
            return directionVector;
        }
        /// <summary>
        /// Start position near the edge the sprite moves away from: 0 gives x in -50..49 with y in
        /// -300..779, 1 gives x in 1870..1969 with the same y range, 2 gives y in 1030..1229 with x
        /// in -300..1619, 3 gives y in -50..149 with that x range. Other values give (0, 0).
        /// </summary>
        static Vector2 GeneratePosition(int direction)
        {
            Vector2 position = new Vector2();
            if (direction == 0)
            {
                position = new Vector2(random.Next(0, 100) - 50, random.Next(0, 1080) - 300);
            }
            else if (direction == 1)
            {
                position = new Vector2(random.Next(1920, 2020) - 50, random.Next(0, 1080) - 300);
            }
            else if (direction == 2)
            {
                position = new Vector2(random.Next(0, 1920) - 300, random.Next(1080, 1280) - 50);
            }
            else if (direction == 3)
            {
                position = new Vector2(random.Next(0, 1920) - 300, random.Next(0, 200) - 50);
            }
            return position;
        }
        /// <summary>
        /// Runs on every Initialize, so each level starts from empty lists.
        /// </summary>
        static void ClearSpriteLists()
        {
            PlanetsList.Clear();
            NebulaList.Clear();
            StarfieldList.Clear();
        }
        #endregion

        #region Update & Draws
        /// <summary>
        /// Each loop runs from the end, so RemoveAt never shifts an unvisited sprite into the
        /// current index. Inactive sprites are removed; active planets and starfields are wrapped,
        /// then moved. Nebulae get no wrap check here.
        /// </summary>
        public static void Update(GameTime gameTime)
        {
            //update planets
            for (int i = (PlanetsList.Count - 1); i >= 0; i--)
            {
                if (PlanetsList[i].Active)
                {
                    CheckPlanetsOffscreen(PlanetsList[i]);
                    // The wrap check comes first, so a sprite that was just repositioned is moved
                    // from its new place in the same call.
                    PlanetsList[i].Update(gameTime);
                }
                else
                {
                    PlanetsList.RemoveAt(i);
                }
            }

            //update nebula
            for (int i = (NebulaList.Count - 1); i >= 0; i--)
            {
                if (NebulaList[i].Active)
                {
                    NebulaList[i].Update(gameTime);
                }
                else
                {
                    NebulaList.RemoveAt(i);
                }
            }

            //update starfields
            for (int i = (StarfieldList.Count - 1); i >= 0; i--)
            {
                if (StarfieldList[i].Active)
                {
                    CheckStarfieldOffscreen(StarfieldList[i]);
                    StarfieldList[i].Update(gameTime);
                }
                else
                {
                    StarfieldList.RemoveAt(i);
                }
            }

            // Boss layer angles advance by a fixed amount per call, not scaled by gameTime.
            if (CurrentLevel == 40)
            {
                UpdateBossLevel();
            }
        }
        /// <summary>
        /// Acts only on a planet that has left the screen in its direction of travel. Leaving left
        /// sends it to x = 3840 + width, far past the right edge, so it takes a while to come back;
        /// leaving right sends it to -1920 - width. Y is then chosen at random, letting up to half
        /// the planet's height overhang the top edge.
        /// </summary>
        static void CheckPlanetsOffscreen(SimpleSprite planet)
        {
            if (planet.Velocity.X < 0 && planet.Position.X < -planet.Width)
            {
                //moving left
                planet.Position.X = 1920 * 2 + planet.Width;
                planet.Position.Y = random.Next((int)(-0.5f * planet.Height),
                    (int)(-0.5 * planet.Height + 1080));
            }
            else if (planet.Velocity.X > 0 && planet.Position.X > 1920)
            {
                //moving right
                planet.Position.X = -1920 - planet.Width;
                planet.Position.Y = random.Next((int)(-0.5f * planet.Height),
                    (int)(-0.5 * planet.Height + 1080));
            }

            // Same rule vertically: leaving the top moves it to 2160 + height, leaving the bottom
            // to -1080 - height, with X chosen at random across the screen width.
            if (planet.Velocity.Y < 0 && planet.Position.Y < -planet.Height)
            {
                //moving up
                planet.Position.Y = 1080 * 2 + planet.Height;
                planet.Position.X = random.Next((int)(-0.5f * planet.Width),
                    (int)(-0.5 * planet.Width + 1920));
            }
            else if (planet.Velocity.Y > 0 && planet.Position.Y > 1080)
            {
                planet.Position.Y = -1080 - planet.Height;
                planet.Position.X = random.Next((int)(-0.5f * planet.Width),
                    (int)(-0.5 * planet.Width + 1920));
            }
        }
        /// <summary>
        /// Seven layers spin at rising speeds, from 0.005 to 0.03 radians per call; layer 7 keeps
        /// an angle of 0.
        /// </summary>
        static void UpdateBossLevel()
        {
            layerAngle[0] += 0.005f;
            layerAngle[1] += 0.008f;
            layerAngle[2] += 0.010f;
            layerAngle[3] += 0.012f;
            layerAngle[4] += 0.016f;
            layerAngle[5] += 0.020f;
            layerAngle[6] += 0.030f;
        }
        /// <summary>
        /// Each sprite carries a layer depth (planets 0.95, nebulae 0.96, starfields just above
        /// 0.99), so with a depth-sorted SpriteBatch those values, not this loop order, decide
        /// which is in front. Boss layers are drawn last on level 40.
        /// </summary>
        public static void Draw(SpriteBatch spriteBatch)
        {
            //draw starfields
            foreach (SimpleSprite starfield in StarfieldList)
            {
                starfield.Draw(spriteBatch);
            }
            //draw nebulas
            foreach (SimpleSprite nebula in NebulaList)
            {
                nebula.Draw(spriteBatch);
            }
            //draw planets
            foreach (SimpleSprite planet in PlanetsList)
            {
                planet.Draw(spriteBatch);
            }
            if (CurrentLevel == 40)
            {
                DrawBossLevel(spriteBatch);
            }
        }
        static void DrawBossLevel(SpriteBatch spriteBatch)
        {
            // Depth starts at 0.999 and drops by 0.001 before each draw, so layer 0 gets 0.998 and
            // layer 7 gets 0.991. Each texture is centred at (960, 540) and rotated about its own
            // centre, found by integer division of its size.
            float layerDepth = .999f;
            for (int i = 0; i < bossLevelTexture.Length; i++)
            {
                layerDepth -= .001f;
                spriteBatch.Draw(bossLevelTexture[i], new Vector2(960, 540), null, Color.White, layerAngle[i],
                    new Vector2(bossLevelTexture[i].Width / 2, bossLevelTexture[i].Height / 2),
                    1.0f, SpriteEffects.None, layerDepth);
            }
        }
        /// <summary>
        /// Moves a tile that has left the screen over to the far side. The else-if chain checks
        /// only the first nonzero axis, X before Y, which is enough because findBgDirectionVector
        /// gives axis-aligned vectors; a tile standing still is left alone. Moving right, a tile at
        /// x 1920 or more jumps to -959.
        /// </summary>
        static void CheckStarfieldOffscreen(SimpleSprite starfield)
        {
            //this is for wraparound loop only. There are 9 starfields, so this should work well.
            if (starfield.Velocity.X > 0)
            {
                //moving right
                if (starfield.Position.X >= 1920)
                {
                    starfield.Position.X = -959;
                }
            }
            else if (starfield.Velocity.X < 0)
            {
                //moving left
                if (starfield.Position.X + starfield.Width <= 0)
                {
                    // Moving left, the whole tile must be off screen, judged by its right edge,
                    // before it jumps to 1921.
                    starfield.Position.X = 1921;
                }
            }
            else if (starfield.Velocity.Y < 0)
            {
                //moving up
                if (starfield.Position.Y + starfield.Height <= 0)
                {
                    // Upward tiles wrap once their bottom edge passes 0, to just below 1080;
                    // downward tiles wrap at 1080 to -539.
                    starfield.Position.Y = 1081;
                }
            }
            else if (starfield.Velocity.Y > 0)
            {
                //moving down
                if (starfield.Position.Y >= 1080)
                {
                    starfield.Position.Y = -539;
                }
            }
        }
        #endregion

        #region AddElements
        /// <summary>
        /// Wraps planetTexture[type] in a one-frame Animation at full texture size, scaled by
        /// planetScale, with depth 0.95, then in a SimpleSprite carrying the start position and
        /// velocity. type must be 0 to 4.
        /// </summary>
        static void AddPlanet(Vector2 position, Vector2 velocity, int type, float planetScale)
        {
            Animation planetAnimation = new Animation();
            planetAnimation.Initialize(planetTexture[type], Vector2.Zero, Vector2.Zero,
                                      planetTexture[type].Width, planetTexture[type].Height, 1, -1, -1, -1, Color.White,
                                      planetScale, true, 0.95f);
            planetAnimation.WrapAroundDraw = false;

            SimpleSprite containsAnimation = new SimpleSprite(planetAnimation, null,
                                            position, velocity, 0f);

            PlanetsList.Add(containsAnimation);
        }
        /// <summary>
        /// Built the same way as a planet, but at scale 1 and depth 0.96; type must be 0 to 5.
        /// </summary>
        static void AddNebula(Vector2 position, Vector2 velocity, int type)
        {
            Animation nebulaAnimation = new Animation();
            nebulaAnimation.Initialize(nebulaTexture[type], Vector2.Zero, Vector2.Zero,
                                      nebulaTexture[type].Width, nebulaTexture[type].Height, 1, -1, -1, -1, Color.White,
                                      1f, true, 0.96f);
            nebulaAnimation.WrapAroundDraw = false;

            SimpleSprite containsAnimation = new SimpleSprite(nebulaAnimation, null,
                                            position, velocity, 0f);

            NebulaList.Add(containsAnimation);
        }
        /// <summary>
        /// Built the same way again at scale 1, with a depth from UniqueDepth so the nine
        /// overlapping tiles each get their own value just above 0.99; type must be 0 to 3.
        /// </summary>
        static void AddStarfield(Vector2 position, Vector2 velocity, int type)
        {
            Animation starfieldAnimation = new Animation();
            starfieldAnimation.Initialize(starfieldTexture[type], Vector2.Zero, Vector2.Zero,
                                      starfieldTexture[type].Width, starfieldTexture[type].Height, 1, -1, -1, -1, Color.White,
                                      1f, true, UniqueDepth(.99f));
            starfieldAnimation.WrapAroundDraw = false;

            SimpleSprite containsAnimation = new SimpleSprite(starfieldAnimation, null,
                                            position, velocity, 0f);

            StarfieldList.Add(containsAnimation);
        }
        #endregion

        /// <summary>
        /// Adds a shared counter that grows by 0.0000001 per call and returns to 0 once it reaches
        /// 0.0000999, so the offset cycles through about a thousand steps; the first call after
        /// startup, with .99, returns about 0.9900001.
        /// </summary>
        static float UniqueDepth(float depth)
        {
            uniqueDepthCounter += 0.0000001f;
            if (uniqueDepthCounter >= 0.0000999f) { uniqueDepthCounter = 0f; }
            depth += uniqueDepthCounter;
            //chance of two identical depths is slim to none.
            return depth;
        }
    }
}
