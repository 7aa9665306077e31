/*
 * Runs the story campaign and custom levels. For each level it sets the level kind, starting
 * lives, timer and enemy schedule, either from the story tables keyed by CurrentLevel or from an
 * XML file, and passes them to the static EnemyManager, PlayerManager, WeaponsManager and
 * PowerUpManager. Each frame, Update reads those managers' shared lists to decide when the level
 * is cleared, runs the countdown and detects when every player is out. CheckMedalProgress grades a
 * finished level, saves any improvement and stores the grade that Update and Draw turn into a
 * medal animation. Initialize comes first and LoadContent must run before Draw; then
 * InitializeNextLevel runs once per level.
 */
using System;
using System.Linq;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace World_Destroyers
{
    /// <summary>
    /// Level state lives in public fields that other code reads and sets directly, so Initialize
    /// and both loaders reset each flag they own before filling it in.
    /// </summary>
    class StoryManager
    {
        /// <summary>
        /// Parsed by name from the XML Hardpoint attributes. The cast to int gives the slot value
        /// passed to EnemyManager.AddDestroyer, from 0 for Level1Laser to 10 for Empty. Enum.Parse
        /// is case-sensitive here and throws on any name not listed, so spelling must match
        /// exactly.
        /// </summary>
        public enum HardpointsEnum { Level1Laser, Level2Laser, Level1Missle, Level2Missle, Level3Missle, Level1Hangar, Level2Hangar, Level3Hangar, Level1Sheild, Level2Sheild, Empty};

        /// <summary>
        /// One Animation instance is reused for every level; InitializeMedalAnimation
        /// re-initializes it with the texture for the medal or pin earned.
        /// </summary>
        private Animation medalAnimation = new Animation();
        /// <summary>
        /// Set once the animation has been given a texture for this level and cleared by both
        /// loaders; while it is false, Update keeps trying to initialize it.
        /// </summary>
        private bool isMedalAnimationInitialized = false;
        /// <summary>
        /// Set by Update once the clear condition holds and never cleared by Update itself, so it
        /// stays true until Initialize or a loader resets it. While it is true, PlayTimeTimer and
        /// the countdown stop.
        /// </summary>
        public bool isLevelComplete = false;

        /// <summary>
        /// Path handed to XmlReader.Create; passing a non-null value to Initialize turns on custom
        /// mode.
        /// </summary>
        public string requestedLevelFile = "";
        /// <summary>
        /// Filled from the Name attribute of the LevelInfo element.
        /// </summary>
        public string customLevelName = "";

        /// <summary>
        /// Story level number that drives LoadLevelType, LoadLevelEnemies and the medal tables.
        /// Custom levels use -1, which matches none of their cases and fails the range checks that
        /// guard saving.
        /// </summary>
        public int CurrentLevel;
        /// <summary>
        /// Set by Initialize when a file path is given; InitializeNextLevel then takes the XML path
        /// instead of the story tables.
        /// </summary>
        public bool customLevelEnabled = false;
        /// <summary>
        /// Built fresh by LoadXMLLevelFile and passed to the weapon and power-up setup; the story
        /// path passes null instead.
        /// </summary>
        CustomLevelWeapons customLevelWeapons;


        /// <summary>
        /// Starting lives handed to PlayerManager.ResetPlayerValues, 99 on race and mining stages.
        /// CheckDeathsForMedal also builds its thresholds from it.
        /// </summary>
        public int LivesForLevel = 0;
        /// <summary>
        /// With isTimedLevel, marks a level that InitializeNextLevel sets up in full; race and
        /// mining stages leave both flags false.
        /// </summary>
        public bool isNormalLevel = false;
        /// <summary>
        /// Turns on the countdown in Update, the timer drawing in Draw and elapsed-time grading in
        /// CheckTimeForMedal.
        /// </summary>
        public bool isTimedLevel = false;
        /// <summary>
        /// Countdown start in milliseconds, including any Relaxed or Challenging bonus that
        /// LoadLevelType adds.
        /// </summary>
        public int LevelInitialTime = 0;
        /// <summary>
        /// Remaining milliseconds; counts down from LevelInitialTime and is clamped at zero.
        /// </summary>
        public float LevelTimer = 0;
        /// <summary>
        /// Elapsed-millisecond limits for silver and gold on timed levels. Only the timed cases and
        /// the XML loader assign them, so other levels keep whatever the last assignment left.
        /// </summary>
        public float SilverTime = 0;
        public float GoldTime = 0;
        /// <summary>
        /// Raised once LevelTimer reaches zero; Update does not mark the level complete because of
        /// it.
        /// </summary>
        public bool isTimeUp = false;
        /// <summary>
        /// Milliseconds of play added on every Update until the level completes, whether or not
        /// isPlaying is set.
        /// </summary>
        public int PlayTimeTimer = 0;

        /// <summary>
        /// True only when every non-null player is both dead and in game over; recomputed each
        /// frame until the level completes.
        /// </summary>
        public bool NoLivesRemaining = false;

        /// <summary>
        /// Race and mining flags and indexes. LoadLevelType and the XML loader set RaceToLoad to -1
        /// on every non-race level, and CheckTimeForMedal relies on that to skip race-time grading.
        /// </summary>
        public bool LoadRaceLevel = false;
        public int RaceToLoad = 0;
        public bool LoadMineLevel = false;
        public int MineToLoad = 0;

        /// <summary>
        /// Index into HighScoreManager.TimeHighScores for timed levels. It is -1 when the level is
        /// not timed, and only 0 to 6 get a best time drawn.
        /// </summary>
        public int TimedLevelNumber = 0;

        /// <summary>
        /// Passed to every UFO that SetUpUFOSquad adds; level 63 sets it around a single call, so
        /// only that squad receives it.
        /// </summary>
        string specialCondition = "";
        
        //Number of each asteroid type to spawn;
        private float[] numAsteroidsToSpawn = new float[5];

        /// <summary>
        /// Points 50 pixels inside the middle of each edge of a 1920 by 1080 screen, in side order
        /// 0 top, 1 right, 2 bottom, 3 left.
        /// </summary>
        private Vector2 [] fighterSpawnPos = new Vector2[4];
        /// <summary>
        /// Heading for ships entering from each side, indexed like the positions; through
        /// AngleToVector each one points into the screen.
        /// </summary>
        private float[]  fighterSpawnAngle = new float[4];

        /// <summary>
        /// One generator shared by every spawn helper, so spawn positions vary from call to call.
        /// </summary>
        private Random random = new Random();

        /// <summary>
        /// Fonts and medal and pin textures used by Draw and InitializeMedalAnimation; LoadContent
        /// must run before either of them.
        /// </summary>
        private SpriteFont bigFont;
        private SpriteFont menuFont;
        private Texture2D bronzeMedalTexture;
        private Texture2D silverMedalTexture;
        private Texture2D goldMedalTexture;
        private Texture2D easyPinTexture;
        private Texture2D normalPinTexture;
        private Texture2D destructPinTexture;
        private Texture2D cataPinTexture;

        /// <summary>
        /// Holds 0 for no medal or 1 to 3 as returned by CheckMedalProgress. Genuine mode maps 1, 2
        /// and 3 to bronze, silver and gold, while the other modes show their pin only for 1.
        /// </summary>
        private int MedalEarnedThisLevel = 0;

        /// <summary>
        /// Resets per-run state before the first InitializeNextLevel. A non-null file path switches
        /// to custom mode and forces CurrentLevel to -1, so no story case applies. A null path
        /// leaves customLevelEnabled as it was and keeps the given level number.
        /// </summary>
        public void Initialize(int currentLevel, string requestedLevelFileEntry = null)
        {
            CurrentLevel = currentLevel;

            requestedLevelFile = requestedLevelFileEntry;
            if (requestedLevelFile != null)
            {
                customLevelEnabled = true;
                CurrentLevel = -1;
                customLevelName = "";
            }

            // Clears completion, level kind and timer state so Update does not act on the previous
            // level; the loaders reset medal state themselves.
            isLevelComplete = false;

            isNormalLevel = false;
            isTimedLevel = false;
            LoadRaceLevel = false;
            RaceToLoad = 0;
            LoadMineLevel = false;
            MineToLoad = 0;
            LevelTimer = 0;
            isTimeUp = false;
            PlayTimeTimer = 0;
            NoLivesRemaining = false;

            // Fills the spawn arrays that the fighter helpers index by side; without this every
            // side's angle would be 0.
            InitializeValues();
        }

        private void InitializeValues()
        {
            //Define Enemy Spawn Points and Angles
            fighterSpawnPos[0] = new Vector2(960.0f,50.0f);
            fighterSpawnPos[1] = new Vector2(1870.0f,540.0f);
            fighterSpawnPos[2] = new Vector2(960.0f,1030.0f);
            fighterSpawnPos[3] = new Vector2(50.0f,540.0f);

            // Under AngleToVector, 0 points up the screen and angles turn clockwise. So 180 sends
            // top-side ships down, 270 sends right-side ships left, 0 sends bottom ships up and 90
            // sends left-side ships right.
            fighterSpawnAngle[0] = DegToRad(180.0f);
            fighterSpawnAngle[1] = DegToRad(270.0f);
            fighterSpawnAngle[2] = DegToRad(0.0f);
            fighterSpawnAngle[3] = DegToRad(90.0f);
        }

        /// <summary>
        /// Only the large font goes through the ContentManager. The rest are references copied from
        /// Resources fields, so they take whatever those fields hold at the moment of the call.
        /// </summary>
        public void LoadContent(ContentManager content)
        {
            bigFont = content.Load<SpriteFont>("Fonts/menufontBig");

            menuFont = Resources.menuFontCustom;
            easyPinTexture = Resources.easyPinTexture;
            normalPinTexture = Resources.normalPinTexture;
            destructPinTexture = Resources.destructPinTexture;
            cataPinTexture = Resources.cataPinTexture;
            bronzeMedalTexture = Resources.bronzeMedalTexture;
            silverMedalTexture = Resources.silverMedalTexture;
            goldMedalTexture = Resources.goldMedalTexture;
        }

        /// <summary>
        /// Picks the medal texture from the current difficulty and MedalEarnedThisLevel and
        /// initializes the shared animation with it. Genuine mode maps 3, 2 and 1 to gold, silver
        /// and bronze, while every other mode has one pin texture used only for the value 1. When
        /// no case matches, the flag stays false, so Update calls this again on the next frame.
        /// </summary>
        private void InitializeMedalAnimation()
        {

            if (Options.CurrentDifficulty == Options.DifficultyModes.Relaxed)
            {
                if (MedalEarnedThisLevel == 1)
                {
                    medalAnimation.Initialize(easyPinTexture, Vector2.Zero, new Vector2(540.0f, 540.0f), 1080, 1080, 1, -1, -1, -1, Color.White, 0.2f, true, 0.1f);
                    isMedalAnimationInitialized = true;
                }
            }
            else if (Options.CurrentDifficulty == Options.DifficultyModes.Challenging)
            {
                if (MedalEarnedThisLevel == 1)
                {
                    medalAnimation.Initialize(normalPinTexture, Vector2.Zero, new Vector2(540.0f, 540.0f), 1080, 1080, 1, -1, -1, -1, Color.White, 0.2f, true, 0.1f);
                    isMedalAnimationInitialized = true;
                }
            }
            else if (Options.CurrentDifficulty == Options.DifficultyModes.Genuine)
            {
                if (MedalEarnedThisLevel == 3)
                {
                    medalAnimation.Initialize(goldMedalTexture, Vector2.Zero, new Vector2(128.0f, 128.0f), 256, 256, 30, 30, -1, -1, Color.White, 1.0f, true, 0.1f, 8);
                    isMedalAnimationInitialized = true;
                }
                else if (MedalEarnedThisLevel == 2)
                {
                    medalAnimation.Initialize(silverMedalTexture, Vector2.Zero, new Vector2(128.0f, 128.0f), 256, 256, 30, 30, -1, -1, Color.White, 1.0f, true, 0.1f, 8);
                    isMedalAnimationInitialized = true;
                }
                else if (MedalEarnedThisLevel == 1)
                {
                    medalAnimation.Initialize(bronzeMedalTexture, Vector2.Zero, new Vector2(128.0f, 128.0f), 256, 256, 30, 30, -1, -1, Color.White, 1.0f, true, 0.1f, 8);
                    isMedalAnimationInitialized = true;
                }
            }
            else if (Options.CurrentDifficulty == Options.DifficultyModes.Destructive)
            {
                if (MedalEarnedThisLevel == 1)
                {
                    medalAnimation.Initialize(destructPinTexture, Vector2.Zero, new Vector2(960.0f, 540.0f), 1920, 1080, 1, -1, -1, -1, Color.White, 0.2f, true, 0.1f);
                    isMedalAnimationInitialized = true;
                }
            }
            else if (Options.CurrentDifficulty == Options.DifficultyModes.Catastrophic)
            {
                if (MedalEarnedThisLevel == 1)
                {
                    medalAnimation.Initialize(cataPinTexture, Vector2.Zero, new Vector2(960.0f, 540.0f), 1920, 1080, 1, -1, -1, -1, Color.White, 0.2f, true, 0.1f);
                    isMedalAnimationInitialized = true;
                }
            }
        }

        public void Update(GameTime gameTime, bool isPlaying = false)
        {
            if (isLevelComplete == true)
            {
                // Retried on each frame so the animation appears once CheckMedalProgress has
                // stored a value, even if that happens after the frame on which the level
                // completed.
                if (isMedalAnimationInitialized == false)
                {
                    InitializeMedalAnimation();
                }

                if (isMedalAnimationInitialized == true)
                {
                    medalAnimation.Update(gameTime);
                }
            }

            //clear the level when all enemies are destroyed.
            if (((EnemyManager.EnemyList.Count <= 0 && EnemyManager.EnemiesToAddList.Count<=0 && EffectsManager.EffectsList.Count <= 0 && EffectsManager.EffectsToAddList.Count<=0)
                || (this.checkRocksLeft() == true && this.isTimedLevel == false && this.CurrentLevel >= 12 && EnemyManager.EnemiesToAddList.Count <= 0 && EffectsManager.EffectsList.Count <= 0 && EffectsManager.EffectsToAddList.Count <= 0)))
            {
                // There are two ways to clear a level. Either every enemy and effect list, live
                // and pending, is empty. Or, on story levels from 12 up that are not timed,
                // checkRocksLeft passes while no enemy is pending and no effect is live or
                // pending. Custom levels have CurrentLevel -1, so only the first test applies to
                // them. Example: on level 12 with two players, three live type-1 enemies weigh 12,
                // under the limit of 16, so the level clears once the effects finish.
                isLevelComplete = true;
            }

            if (isLevelComplete == false)
            {
                // Milliseconds is the millisecond component of the TimeSpan, so it equals the
                // frame length only while frames are shorter than one second.
                PlayTimeTimer += gameTime.ElapsedGameTime.Milliseconds;

                if (isTimedLevel == true)
                {
                    // The countdown advances only while the caller reports active play, so it can
                    // pause while PlayTimeTimer keeps counting.
                    if (isPlaying == true)
                        LevelTimer -= gameTime.ElapsedGameTime.Milliseconds;

                    // The timer is clamped at zero and isTimeUp is raised; the level is not marked
                    // complete here, so code that reads isTimeUp decides what time-out means.
                    if (LevelTimer < 0)
                    {
                        LevelTimer = 0;
                        isTimeUp = true;
                    }
                }

                // Starts false and turns true for each finished player; any non-null player still
                // alive or not in game over resets it and stops the loop. Null slots are skipped,
                // so an empty list or one holding only nulls gives false.
                NoLivesRemaining = false;
                foreach (Player player in PlayerManager.PlayerList)
                {
                    if (player != null)
                    {
                        if (player.Dead == true && player.GameOver == true)
                        {
                            NoLivesRemaining = true;
                        }
                        else
                        {
                            NoLivesRemaining = false;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Weighs what is left in EnemyList: type 0 counts 1, type 1 counts 4, and any type of 2 or
        /// more returns false at once. The total must not exceed eight per player, capped at 20.
        /// Example: with three players the limit is 20 rather than 24, so five type-1 enemies (20)
        /// pass, while five type-1 plus one type-0 (21) fail. Negative types add nothing.
        /// </summary>
        private bool checkRocksLeft()
        {
            int enemiesLeft = 0;
            int enemyShips = 0;

            for (int a = EnemyManager.EnemyList.Count - 1; a >= 0; a--)
            {
                if (EnemyManager.EnemyList[a].EnemyType >= 2)
                {
                    return false;
                }
                else if (EnemyManager.EnemyList[a].EnemyType == 1)
                {
                    enemiesLeft += 4;
                }
                else if (EnemyManager.EnemyList[a].EnemyType == 0)
                {
                    enemiesLeft++;
                }
            }

            enemyShips = Options.NumberOfPlayers * 8;
            if (enemyShips > 20)
                enemyShips = 20;

            return (enemiesLeft <= enemyShips);

        }

        /// <summary>
        /// Sets up the level in CurrentLevel, or the custom file, and must run after Initialize.
        /// Sounds stop and the score board and reverse thrust are reset before any loading.
        /// </summary>
        public void InitializeNextLevel()
        {
            AudioManager.StopAllSounds();
            
            ScoreBoardManager.InitializeStoryMode();

            Options.isReverseThrustAllowed = true;

            if (customLevelEnabled == true)
            {
                // The XML must be read first, because it fills LivesForLevel, the weapon list and
                // the asteroid counts that the next calls use.
                LoadXMLLevelFile();
                LoadLevelEnemies();
                PlayerManager.ResetPlayerValues(LivesForLevel);
                WeaponsManager.SetupNextLevelWeapons(CurrentLevel, customLevelWeapons);
                PowerUpManager.SetupLevelPowerUps(CurrentLevel, customLevelWeapons);
            }
            else
            {
                // LoadLevelType sets the flags and lives. For race and mining stages, and for
                // level numbers with no case, this method sets nothing beyond those flags, indexes
                // and lives.
                LoadLevelType();
                if (isNormalLevel == true || isTimedLevel == true)
                {
                    PlayerManager.ResetPlayerValues(LivesForLevel);
                    LoadLevelEnemies();
                    // null tells the weapon and power-up setup that there is no custom weapon list
                    // for this level.
                    WeaponsManager.SetupNextLevelWeapons(CurrentLevel, null);
                    PowerUpManager.SetupLevelPowerUps(CurrentLevel, null);
                }
            }




        }

        /// <summary>
        /// Draws the countdown on timed levels and, once the level is complete, the medal
        /// animation. isGameOver switches the timer to a labelled block at the left with the best
        /// time below it. Otherwise the timer sits near the top centre with the best time to its
        /// right. Best times appear only in Genuine mode and only for TimedLevelNumber 0 to 6.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, bool isGameOver)
        {
            if (isTimedLevel == true)
            {
                Color timeColor = Color.Aqua;

                // Below 11000 ms the timer turns red. The whole-second format rounds, so at 10.999
                // s the red timer still reads 11.
                if (LevelTimer < 11000)
                    timeColor = Color.Red;

                float timerToDisplay = LevelTimer / 1000.0f;

                string timerString = "";
                string timeHighScoreString = "";
                if (isLevelComplete == true)
                {
                    // A finished level shows milliseconds. The # placeholders drop leading zeros,
                    // so 0.5 s reads .500 and 12.25 s reads 12.250.
                    timerString = timerToDisplay.ToString("##.000");
                    // The high-score table is indexed by player count first, then by timed level.
                    // Numbers 7 and above are skipped, which covers levels 60, 62 and 64.
                    if (TimedLevelNumber < 7)
                        timeHighScoreString = (HighScoreManager.TimeHighScores[Options.NumberOfPlayers][TimedLevelNumber].TimeMS / 1000.0f).ToString("##.000");
                }
                else
                {
                    // While the level runs, only whole seconds are shown, rounded, so 45.6 s reads
                    // 46.
                    timerString = timerToDisplay.ToString("#0");
                    if (TimedLevelNumber < 7)
                        timeHighScoreString = (HighScoreManager.TimeHighScores[Options.NumberOfPlayers][TimedLevelNumber].TimeMS / 1000.0f).ToString("#0");
                }

                // Shifts the game-over block up and left, so its text is centred at x 200 with
                // rows at y 55, 80, 185 and 210.
                Vector2 ScreenOffset = new Vector2(-20, -320);

                if (isGameOver == true)
                {
                    // Each origin is half the measured width, so the given position marks the
                    // text's horizontal centre rather than its left edge.
                    spriteBatch.DrawString(menuFont, "Time Left", new Vector2(220, 375) + ScreenOffset, Color.Aqua, 0.0f, new Vector2(menuFont.MeasureString("Time Left").X / 2, 0), 1.0f, SpriteEffects.None, 0.001f);
                    spriteBatch.DrawString(bigFont, timerString, new Vector2(220, 400) + ScreenOffset, Color.Aqua, 0.0f, new Vector2(bigFont.MeasureString(timerString).X / 2, 0), 1.0f, SpriteEffects.None, 0.001f);

                    if (Options.CurrentDifficulty == Options.DifficultyModes.Genuine && TimedLevelNumber < 7)
                    {
                        spriteBatch.DrawString(menuFont, "Best", new Vector2(220, 505) + ScreenOffset, Color.Aqua, 0.0f, new Vector2(menuFont.MeasureString("Best").X / 2, 0), 1.0f, SpriteEffects.None, 0.001f);
                        spriteBatch.DrawString(bigFont, timeHighScoreString, new Vector2(220, 530) + ScreenOffset, Color.Aqua, 0.0f, new Vector2(bigFont.MeasureString(timeHighScoreString).X / 2, 0), 1.0f, SpriteEffects.None, 0.001f);
                    }
                }
                else
                {
                    // No origin here, so the running timer's left edge sits at x 910.
                    spriteBatch.DrawString(bigFont, timerString, new Vector2(910, 50), timeColor, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.001f);

                    if (Options.CurrentDifficulty == Options.DifficultyModes.Genuine && TimedLevelNumber < 7)
                    {
                        spriteBatch.DrawString(menuFont, "Best", new Vector2(1500, 25), Color.Aqua, 0.0f, new Vector2(menuFont.MeasureString("Best").X / 2, 0), 1.0f, SpriteEffects.None, 0.001f);
                        spriteBatch.DrawString(bigFont, timeHighScoreString, new Vector2(1500, 50), Color.Aqua, 0.0f, new Vector2(bigFont.MeasureString(timeHighScoreString).X / 2, 0), 1.0f, SpriteEffects.None, 0.001f);
                    }
                }
            }

            // In every mode the animation is drawn at (200, 900) once the level is complete, a
            // medal value above zero is stored and the animation has a texture.
            if (Options.CurrentDifficulty == Options.DifficultyModes.Genuine)
            {
                if (isLevelComplete == true && MedalEarnedThisLevel > 0 && isMedalAnimationInitialized == true)
                {
                    medalAnimation.DrawSimple(spriteBatch, new Vector2(200, 900));
                }
            }
            else
            {
                if (isLevelComplete == true && MedalEarnedThisLevel > 0 && isMedalAnimationInitialized == true)
                {
                    medalAnimation.DrawSimple(spriteBatch, new Vector2(200, 900));
                }
            }


        }

        /// <summary>
        /// Grades the finished level, saves any improvement and stores the result in
        /// MedalEarnedThisLevel for the medal animation. Outside Genuine mode any finish earns a
        /// pin in each tier up to the current one, and race and mining stages are then regraded
        /// from 1 to 3. In Genuine mode the level's own test decides a value from 0 to 3. Saves
        /// cover only level numbers 0 to 40 and from 60 up, writing both the player-count row and
        /// row 0.
        /// </summary>
        public int CheckMedalProgress(int currentLevel, float timerMS, int minesGathered)
        {
            int MedalEarned = 0;

            if (Options.CurrentDifficulty != Options.DifficultyModes.Genuine)
            {
                // Outside Genuine, any finish counts as 1 before the level-specific checks further
                // down.
                MedalEarned = 1;//for relaxed modes

                // Custom levels (-1) and levels 41 to 59 skip saving. Numbers above 65 also pass
                // this test, so the progress arrays must cover every level number that reaches
                // here.
                if (((currentLevel <= 40 && currentLevel >= 0) || currentLevel >= 60))
                {
                    //save pin progress
                    int numPlayersIndex = Options.NumberOfPlayers;

                    // The tiers compare enum values, so a harder mode also fills the pins of the
                    // easier modes listed before it. Each record only ever grows, and it is
                    // written for the current player count and for row 0, with both saved.
                    if ((int)Options.CurrentDifficulty >= (int)Options.DifficultyModes.Relaxed && StoryValues.StoryPinProgressEasyArray[numPlayersIndex][currentLevel] < MedalEarned)
                    {
                        StoryValues.StoryPinProgressEasyArray[numPlayersIndex][currentLevel] = MedalEarned;
                        StoryValues.StoryPinProgressEasyArray[0][currentLevel] = MedalEarned;
                        FileIO.SavePinProgress(numPlayersIndex, Options.DifficultyModes.Relaxed);
                        FileIO.SavePinProgress(0, Options.DifficultyModes.Relaxed);
                    }

                    if ((int)Options.CurrentDifficulty >= (int)Options.DifficultyModes.Challenging && StoryValues.StoryPinProgressNormalArray[numPlayersIndex][currentLevel] < MedalEarned)
                    {
                        StoryValues.StoryPinProgressNormalArray[numPlayersIndex][currentLevel] = MedalEarned;
                        StoryValues.StoryPinProgressNormalArray[0][currentLevel] = MedalEarned;
                        FileIO.SavePinProgress(numPlayersIndex, Options.DifficultyModes.Challenging);
                        FileIO.SavePinProgress(0, Options.DifficultyModes.Challenging);
                    }
                    if ((int)Options.CurrentDifficulty >= (int)Options.DifficultyModes.Destructive && StoryValues.StoryPinProgressDestructArray[numPlayersIndex][currentLevel] < MedalEarned)
                    {
                        StoryValues.StoryPinProgressDestructArray[numPlayersIndex][currentLevel] = MedalEarned;
                        StoryValues.StoryPinProgressDestructArray[0][currentLevel] = MedalEarned;
                        FileIO.SavePinProgress(numPlayersIndex, Options.DifficultyModes.Destructive);
                        FileIO.SavePinProgress(0, Options.DifficultyModes.Destructive);

                        // A Destructive or harder finish also guarantees at least 1 in the medal
                        // table. Row 0 is raised only when the player-count row was also below 1.
                        if (StoryValues.StoryMedalProgressArray[numPlayersIndex][currentLevel] < 1)
                        {
                            StoryValues.StoryMedalProgressArray[numPlayersIndex][currentLevel] = 1;
                            FileIO.SaveMedalProgress(numPlayersIndex);

                            if (StoryValues.StoryMedalProgressArray[0][currentLevel] < 1)
                            {
                                StoryValues.StoryMedalProgressArray[0][currentLevel] = 1;
                                FileIO.SaveMedalProgress(0);
                            }
                        }
                    }
                    if ((int)Options.CurrentDifficulty >= (int)Options.DifficultyModes.Catastrophic && StoryValues.StoryPinProgressCataArray[numPlayersIndex][currentLevel] < MedalEarned)
                    {
                        StoryValues.StoryPinProgressCataArray[numPlayersIndex][currentLevel] = MedalEarned;
                        StoryValues.StoryPinProgressCataArray[0][currentLevel] = MedalEarned;
                        FileIO.SavePinProgress(numPlayersIndex, Options.DifficultyModes.Catastrophic);
                        FileIO.SavePinProgress(0, Options.DifficultyModes.Catastrophic);
                    }
                }

                // Race and mining stages replace the 1 with a time or mine grade after the pins
                // are saved, so only the returned value and MedalEarnedThisLevel change. In these
                // modes InitializeMedalAnimation shows a pin only for the value 1.
                switch (currentLevel)
                {
                    case 6: MedalEarned = CheckTimeForMedal(25000.0f, 30000.0f, timerMS); break;
                    case 11: MedalEarned = CheckMinesForMedal(10, 6, minesGathered); break;
                    case 16: MedalEarned = CheckTimeForMedal(29000.0f, 36000.0f, timerMS); break;
                    case 21: MedalEarned = CheckTimeForMedal(48000.0f, 55000.0f, timerMS); break;
                    case 26: MedalEarned = CheckMinesForMedal(15, 10, minesGathered); break;
                    case 31: MedalEarned = CheckTimeForMedal(49000.0f, 56000.0f, timerMS); break;
                    case 36: MedalEarned = CheckTimeForMedal(39000.0f, 47000.0f, timerMS); break;
                    case 65: MedalEarned = CheckTimeForMedal(23000.0f, 23500.0f, timerMS); break;
                }
            }

            if (Options.CurrentDifficulty == Options.DifficultyModes.Genuine)
            { //return medal value
                // Levels not listed, such as tutorial level 0 or a custom -1, keep 0 and save
                // nothing. Time checks with literal limits are race stages graded on timerMS.
                // Those passing GoldTime and SilverTime are timed levels graded on the countdown.
                switch (currentLevel)
                {
                    case 1: MedalEarned = CheckDeathsForMedal(); break;
                    case 2: MedalEarned = CheckDeathsForMedal(); break;
                    case 3: MedalEarned = CheckDeathsForMedal(); break;
                    case 4: MedalEarned = CheckDeathsForMedal(); break;
                    case 5: MedalEarned = CheckDeathsForMedal(); break;
                    case 6: MedalEarned = CheckTimeForMedal(25000.0f, 30000.0f, timerMS); break;
                    case 7: MedalEarned = CheckDeathsForMedal(); break;
                    // timerMS keeps its default here, since the timed-level branch of
                    // CheckTimeForMedal does not read it.
                    case 8: MedalEarned = CheckTimeForMedal(GoldTime, SilverTime); break;
                    case 9: MedalEarned = CheckDeathsForMedal(); break;
                    case 10: MedalEarned = CheckDeathsForMedal(); break;
                    case 11: MedalEarned = CheckMinesForMedal(10, 6, minesGathered); break;
                    case 12: MedalEarned = CheckDeathsForMedal(); break;
                    case 13: MedalEarned = CheckDeathsForMedal(); break;
                    case 14: MedalEarned = CheckTimeForMedal(GoldTime, SilverTime); break;
                    case 15: MedalEarned = CheckDeathsForMedal(); break;
                    case 16: MedalEarned = CheckTimeForMedal(29000.0f, 36000.0f, timerMS); break;
                    case 17: MedalEarned = CheckDeathsForMedal(); break;
                    case 18: MedalEarned = CheckTimeForMedal(GoldTime, SilverTime); break;
                    case 19: MedalEarned = CheckDeathsForMedal(); break;
                    case 20: MedalEarned = CheckDeathsForMedal(); break;
                    case 21: MedalEarned = CheckTimeForMedal(48000.0f, 55000.0f, timerMS); break;
                    case 22: MedalEarned = CheckDeathsForMedal(); break;
                    case 23: MedalEarned = CheckTimeForMedal(GoldTime, SilverTime); break;
                    case 24: MedalEarned = CheckDeathsForMedal(); break;
                    case 25: MedalEarned = CheckDeathsForMedal(); break;
                    case 26: MedalEarned = CheckMinesForMedal(15, 10, minesGathered); break;
                    case 27: MedalEarned = CheckDeathsForMedal(); break;
                    case 28: MedalEarned = CheckDeathsForMedal(); break;
                    case 29: MedalEarned = CheckTimeForMedal(GoldTime, SilverTime); break;
                    case 30: MedalEarned = CheckDeathsForMedal(); break;
                    case 31: MedalEarned = CheckTimeForMedal(49000.0f, 56000.0f, timerMS); break;
                    case 32: MedalEarned = CheckDeathsForMedal(); break;
                    case 33: MedalEarned = CheckDeathsForMedal(); break;
                    case 34: MedalEarned = CheckTimeForMedal(GoldTime, SilverTime); break;
                    case 35: MedalEarned = CheckDeathsForMedal(); break;
                    case 36: MedalEarned = CheckTimeForMedal(39000.0f, 47000.0f, timerMS); break;
                    case 37: MedalEarned = CheckDeathsForMedal(); break;
                    case 38: MedalEarned = CheckTimeForMedal(GoldTime, SilverTime); break;
                    case 39: MedalEarned = CheckDeathsForMedal(); break;
                    // The final level uses stricter limits: gold needs lives minus 2 ships per
                    // player and silver lives minus 4, with the extra-ship cut applying from three
                    // players. Example: six lives and three players give 12 and 6, lowered to 11
                    // and 5.
                    case 40: MedalEarned = CheckDeathsForMedal((LivesForLevel - 2) * Options.NumberOfPlayers, (LivesForLevel - 4) * Options.NumberOfPlayers, 3); break;
                    case 60: MedalEarned = CheckTimeForMedal(GoldTime, SilverTime); break;
                    case 61: MedalEarned = CheckDeathsForMedal(); break;
                    case 62: MedalEarned = CheckTimeForMedal(GoldTime, SilverTime); break;
                    case 63: MedalEarned = CheckDeathsForMedal(); break;
                    case 64: MedalEarned = CheckTimeForMedal(GoldTime, SilverTime); break;
                    case 65: MedalEarned = CheckTimeForMedal(23000.0f, 23500.0f, timerMS); break;
                }

                if (((currentLevel <= 40 && currentLevel >= 0) || currentLevel >= 60))
                {
                    //save medal progress
                    int numPlayersIndex = Options.NumberOfPlayers;
                    // Each record is raised only when beaten, so replaying with a worse result
                    // keeps the old value.
                    if (StoryValues.StoryMedalProgressArray[numPlayersIndex][currentLevel] < MedalEarned)
                    {
                        StoryValues.StoryMedalProgressArray[numPlayersIndex][currentLevel] = MedalEarned;
                        FileIO.SaveMedalProgress(numPlayersIndex);
                    }

                    //hack for global medals
                    if (StoryValues.StoryMedalProgressArray[0][currentLevel] < MedalEarned)
                    {
                        // Row 0 holds the best result across all player counts, so it is compared
                        // on its own rather than copied from the player-count row.
                        StoryValues.StoryMedalProgressArray[0][currentLevel] = MedalEarned;
                        FileIO.SaveMedalProgress(0);
                    }


                    //hack for also unlocking story mode Pins (new)
                    if (MedalEarned > 0 )
                    {
                        // Any Genuine medal also unlocks the Relaxed and Challenging pins for this
                        // level, row 0 included; Destructive and Catastrophic pins are not touched
                        // here.
                        if (StoryValues.StoryPinProgressEasyArray[numPlayersIndex][currentLevel] < 1)
                        {
                            StoryValues.StoryPinProgressEasyArray[numPlayersIndex][currentLevel] = 1;
                            StoryValues.StoryPinProgressEasyArray[0][currentLevel] = 1;
                            FileIO.SavePinProgress(numPlayersIndex, Options.DifficultyModes.Relaxed);
                            FileIO.SavePinProgress(0, Options.DifficultyModes.Relaxed);
                        }

                        if (StoryValues.StoryPinProgressNormalArray[numPlayersIndex][currentLevel] < 1)
                        {
                            StoryValues.StoryPinProgressNormalArray[numPlayersIndex][currentLevel] = 1;
                            StoryValues.StoryPinProgressNormalArray[0][currentLevel] = 1;
                            FileIO.SavePinProgress(numPlayersIndex, Options.DifficultyModes.Challenging);
                            FileIO.SavePinProgress(0, Options.DifficultyModes.Challenging);
                        }
                    }

                }
            }



            // Stored even when it is 0, and a 0 keeps Draw from showing the medal animation.
            MedalEarnedThisLevel = MedalEarned;
            return MedalEarned;
        }

        /// <summary>
        /// Grades the mine count per player, rounding up, and never returns less than 1. Example:
        /// 13 mines with two players give ceil(6.5) = 7, which on level 11 (gold 10, silver 6)
        /// earns silver.
        /// </summary>
        private int CheckMinesForMedal(float goldAmount, float silverAmount, int amountCollected)
        {
            int retVal = 0;

            int fractionalAmountCollected = (int)System.Math.Ceiling((double)amountCollected / (double)Options.NumberOfPlayers);

            if (fractionalAmountCollected >= goldAmount)
                retVal = 3;
            else if (fractionalAmountCollected >= silverAmount)
                retVal = 2;
            else
                retVal = 1;


            return retVal;
        }

        /// <summary>
        /// A limit of -1 means half of LevelInitialTime for gold and three quarters for silver,
        /// using integer division. Timed levels grade the time used, LevelInitialTime minus
        /// LevelTimer. Race stages, found by RaceToLoad of 0 or more, grade timerMS. Anything else
        /// returns 0.
        /// </summary>
        private int CheckTimeForMedal(float goldAmount = -1.0f, float silverAmount = -1.0f, float timerMS = -1.0f)
        {
            int retVal = 0;

            if (goldAmount == -1.0f)
            {
                goldAmount = LevelInitialTime / 2;
            }

            if (silverAmount == -1.0f)
            {
                silverAmount = LevelInitialTime * 3 / 4;
            }

            if (isTimedLevel == true)
            {
                // The Relaxed and Challenging bonuses raise LevelInitialTime and the countdown
                // start by the same amount, so they cancel out of the time used. Example: level 8
                // on Relaxed starts at 75000; finishing with 40000 left means 35000 used, within
                // the 38000 gold limit.
                if (LevelInitialTime - LevelTimer <= goldAmount)
                    retVal = 3;
                else if (LevelInitialTime - LevelTimer <= silverAmount)
                    retVal = 2;
                else
                    retVal = 1;
            }
            else if (RaceToLoad >= 0)
            {
                // Limits are inclusive. Example: level 6 with timerMS 27000 misses the 25000 gold
                // limit but meets the 30000 silver limit, giving 2.
                if (timerMS <= goldAmount)
                    retVal = 3;
                else if (timerMS <= silverAmount)
                    retVal = 2;
                else
                    retVal = 1;
            }

            return retVal;
        }

        /// <summary>
        /// Grades the total Lives of all non-null players against thresholds scaled by player
        /// count. By default gold needs LivesForLevel minus 1 per player and silver LivesForLevel
        /// minus 2. With four starting lives and three or more players, or five or more lives and
        /// two or more players, both thresholds drop by one. Anything below silver still earns 1.
        /// </summary>
        private int CheckDeathsForMedal(int goldAmount = -1, int silverAmount = -1, int extraShipThreshold = -1)
        {
            int retVal = 0;

            if (goldAmount == -1)
            {
                goldAmount = (LivesForLevel - 1) * Options.NumberOfPlayers;
            }

            if (silverAmount == -1)
            {
                silverAmount = (LivesForLevel - 2) * Options.NumberOfPlayers;
            }

            if (extraShipThreshold == -1)
            {
                // Example: LivesForLevel 4 and three players give gold 9 and silver 6, lowered to
                // 8 and 5; with three starting lives no lowering applies.
                if (LivesForLevel == 4)
                    extraShipThreshold = 3;
                else if (LivesForLevel >= 5)
                    extraShipThreshold = 2;
                //else extraShipThreshold stays at -1 and we don't take extra ships into account defining medals

            }

            if (extraShipThreshold != -1)
            {
                if (Options.NumberOfPlayers >= extraShipThreshold)
                {
                    goldAmount--;
                    silverAmount--;
                }
            }


            int actualShipsLeft = 0;
            // Example: three lives and two players set gold 4 and silver 2; players holding 2 and
            // 1 lives total 3, which earns silver.
            foreach (Player Ply in PlayerManager.PlayerList)
            {
                if (Ply != null)
                {
                    actualShipsLeft += Ply.Lives;
                }
            }


            if (actualShipsLeft >= goldAmount)
                retVal = 3;
            else if (actualShipsLeft >= silverAmount)
                retVal = 2;
            else
                retVal = 1;

            return retVal;
        }

        /// <summary>
        /// Resets every level flag, the timer and the medal state, then sets the level kind and
        /// lives from CurrentLevel. Normal levels set only lives. Timed levels also set the start
        /// time, medal times and TimedLevelNumber. Race and mining stages set RaceToLoad or
        /// MineToLoad and 99 lives. Numbers with no case leave every flag false, and the difficulty
        /// adjustments run after the switch.
        /// </summary>
        private void LoadLevelType()
        {
            isNormalLevel = false;
            isTimedLevel = false;
            LoadRaceLevel = false;
            // -1 marks the level as not a race, which CheckTimeForMedal tests before grading
            // timerMS.
            RaceToLoad = -1;
            LoadMineLevel = false;
            MineToLoad = 0;

            TimedLevelNumber = -1;

            LevelInitialTime = 0;
            LevelTimer = 0;
            isTimeUp = false;
            LivesForLevel = 0;

            NoLivesRemaining = false;


            // Cleared here so the next completion picks a fresh medal texture instead of keeping
            // the previous level's.
            MedalEarnedThisLevel = 0;
            isMedalAnimationInitialized = false;

            isLevelComplete = false;

            switch (CurrentLevel)
            {
                case 0: isNormalLevel = true;
                    LivesForLevel = 3;
                    break;
                case 1: isNormalLevel = true;
                    LivesForLevel = 3;
                    break;
                case 2: isNormalLevel = true;
                    LivesForLevel = 3;
                    break;
                case 3: isNormalLevel = true;
                    LivesForLevel = 3;
                    break;
                case 4: isNormalLevel = true;
                    LivesForLevel = 3;
                    break;
                case 5: isNormalLevel = true;
                    LivesForLevel = 3;
                    break;
                case 6: LoadRaceLevel = true;
                    RaceToLoad = 0;
                    LivesForLevel = 99;
                    break;
                case 7: isNormalLevel = true;
                    LivesForLevel = 1;
                    break;
                case 8: isTimedLevel = true;
                    LevelInitialTime = 60000;
                    SilverTime = 45000;
                    GoldTime = 38000;
                    LivesForLevel = 3;
                    TimedLevelNumber = 0;
                    break;
                case 9: isNormalLevel = true;
                    LivesForLevel = 3;
                    break;
                case 10: isNormalLevel = true;
                    LivesForLevel = 3;
                    break;
                case 11: LoadMineLevel = true;
                    MineToLoad = 0;
                    LivesForLevel = 99;
                    break;
                case 12: isNormalLevel = true;
                    LivesForLevel = 3;
                    break;
                case 13: isNormalLevel = true;
                    LivesForLevel = 1;
                    break;
                case 14: isTimedLevel = true;
                    LevelInitialTime = 45000;
                    SilverTime = 34000;
                    GoldTime = 28000;
                    LivesForLevel = 3;
                    TimedLevelNumber = 1;
                    break;
                case 15: isNormalLevel = true;
                    LivesForLevel = 3;
                    break;
                case 16: LoadRaceLevel = true;
                    RaceToLoad = 1;
                    LivesForLevel = 99;
                    break;
                case 17: isNormalLevel = true;
                    LivesForLevel = 3;
                    break;
                case 18: isTimedLevel = true;
                    LevelInitialTime = 60000;
                    SilverTime = 45000;
                    GoldTime = 38000;
                    LivesForLevel = 3;
                    TimedLevelNumber = 2;
                    break;
                case 19: isNormalLevel = true;
                    LivesForLevel = 1;
                    break;
                case 20: isNormalLevel = true;
                    LivesForLevel = 4;
                    break;
                case 21: LoadRaceLevel = true;
                    RaceToLoad = 2;
                    LivesForLevel = 99;
                    break;
                case 22: isNormalLevel = true;
                    LivesForLevel = 3;
                    break;
                case 23: isTimedLevel = true;
                    LevelInitialTime = 120000;
                    SilverTime = 80000;
                    GoldTime = 65000;
                    LivesForLevel = 3;
                    TimedLevelNumber = 3;
                    break;
                case 24: isNormalLevel = true;
                    LivesForLevel = 3;
                    break;
                case 25: isNormalLevel = true;
                    LivesForLevel = 4;
                    break;
                case 26: LoadMineLevel = true;
                    MineToLoad = 1;
                    LivesForLevel = 99;
                    break;
                case 27: isNormalLevel = true;
                    LivesForLevel = 1;
                    break;
                case 28: isNormalLevel = true;
                    LivesForLevel = 3;
                    break;
                case 29: isTimedLevel = true;
                    LevelInitialTime = 35000;
                    SilverTime = 30000;
                    GoldTime = 25000;
                    LivesForLevel = 3;
                    TimedLevelNumber = 4;
                    break;
                case 30: isNormalLevel = true;
                    LivesForLevel = 4;
                    break;
                case 31: LoadRaceLevel = true;
                    RaceToLoad = 3;
                    LivesForLevel = 99;
                    break;
                case 32: isNormalLevel = true;
                    LivesForLevel = 1;
                    break;
                case 33: isNormalLevel = true;
                    LivesForLevel = 3;
                    break;
                case 34: isTimedLevel = true;
                    LevelInitialTime = 85000;
                    // Only Destructive is shortened here; Catastrophic keeps 85000.
                    if (Options.CurrentDifficulty == Options.DifficultyModes.Destructive)
                    {
                        LevelInitialTime = 60000;
                    }
                    SilverTime = 65000;
                    GoldTime = 40000;
                    LivesForLevel = 3;
                    TimedLevelNumber = 5;
                    break;
                case 35: isNormalLevel = true;
                    LivesForLevel = 5;
                    break;
                case 36: LoadRaceLevel = true;
                    RaceToLoad = 4;
                    LivesForLevel = 99;
                    break;
                case 37: isNormalLevel = true;
                    LivesForLevel = 3;
                    break;
                case 38: isTimedLevel = true;
                    LevelInitialTime = 100000;
                    SilverTime = 85000;
                    GoldTime = 75000;
                    LivesForLevel = 3;
                    TimedLevelNumber = 6;
                    break;
                case 39: isNormalLevel = true;
                    LivesForLevel = 5;
                    break;
                case 40: isNormalLevel = true;
                    // Relies on the difficulty enum's numeric order: every mode at or below
                    // Genuine gets six lives, Destructive five and the rest four.
                    if (Options.CurrentDifficulty <= Options.DifficultyModes.Genuine)
                    {
                        LivesForLevel = 6;
                    }
                    else if (Options.CurrentDifficulty == Options.DifficultyModes.Destructive)
                    {
                        LivesForLevel = 5;
                    }
                    else
                    {
                        LivesForLevel = 4;
                    }
                    break;
                // Levels 60 and up set their own limits for the harder modes. Their
                // TimedLevelNumber of 7 to 9 keeps them out of the best-time display.
                case 60: isTimedLevel = true;
                    LevelInitialTime = 40000;
                    if (Options.CurrentDifficulty == Options.DifficultyModes.Destructive)
                    {
                        LevelInitialTime = 50000;
                    }
                    else if (Options.CurrentDifficulty == Options.DifficultyModes.Catastrophic)
                    {
                        LevelInitialTime = 65000;
                    }
                    SilverTime = (36000);
                    GoldTime = (32000);
                    LivesForLevel = 2;
                    TimedLevelNumber = 7;
                    break;
                case 61: isNormalLevel = true;
                    LivesForLevel = 1;
                    break;
                case 62: isTimedLevel = true;
                    LevelInitialTime = 70000;
                    if (Options.CurrentDifficulty == Options.DifficultyModes.Destructive)
                    {
                        LevelInitialTime = 75000;
                    }
                    else if (Options.CurrentDifficulty == Options.DifficultyModes.Catastrophic)
                    {
                        LevelInitialTime = 85000;
                    }
                    SilverTime = (65000);
                    GoldTime = (60000);
                    LivesForLevel = 2;
                    TimedLevelNumber = 8;
                    break;
                case 63: isNormalLevel = true;
                    LivesForLevel = 1;
                    break;
                case 64: isTimedLevel = true;
                    LevelInitialTime = 120000;
                    if (Options.CurrentDifficulty == Options.DifficultyModes.Destructive)
                    {
                        LevelInitialTime = 120000;
                    }
                    else if (Options.CurrentDifficulty == Options.DifficultyModes.Catastrophic)
                    {
                        LevelInitialTime = 120000;
                    }
                    SilverTime = (110000);
                    GoldTime = (100000);
                    LivesForLevel = 3;
                    TimedLevelNumber = 9;
                    break;
                case 65: LoadRaceLevel = true;
                    RaceToLoad = 5;
                    LivesForLevel = 99;
                    break;
            }

            // Timed levels get extra time on the two easiest modes, and the countdown then starts
            // from the final value. Example: level 29 on Challenging gives 35000 + 5000 = 40000.
            if (isTimedLevel == true)
            {
                if (Options.CurrentDifficulty == Options.DifficultyModes.Relaxed)
                {
                    LevelInitialTime += 15000;
                }
                else if (Options.CurrentDifficulty == Options.DifficultyModes.Challenging)
                {
                    LevelInitialTime += 5000;
                }
                LevelTimer = LevelInitialTime;
            }

            // Relaxed adds one life to levels that start with four or more, so level 35 gets six.
            if (LivesForLevel >= 4)
            {
                if (Options.CurrentDifficulty == Options.DifficultyModes.Relaxed)
                {
                    LivesForLevel++;
                }
            }

            // Destructive and harder take one life from normal and timed levels up to 19, except
            // level 15 and single-life levels. Example: level 9 drops from 3 to 2, while level 7
            // keeps its one life.
            if (Options.CurrentDifficulty >= Options.DifficultyModes.Destructive && CurrentLevel <= 19 && CurrentLevel != 15 && LivesForLevel > 1 && LoadRaceLevel == false && LoadMineLevel == false)
            {
                LivesForLevel--;
            }





        }

        /// <summary>
        /// Resets the same state as LoadLevelType, then streams the custom level file with
        /// XmlReader. It fills lives, medal times, allowed weapons and abilities, asteroid counts
        /// and enemy spawns. Enemies are queued with EnemyManager while parsing, so they are added
        /// before LoadLevelEnemies spawns the asteroids. A missing file, a missing attribute or a
        /// value that does not parse throws out of this method.
        /// </summary>
        private void LoadXMLLevelFile()
        {
            isNormalLevel = false;
            isTimedLevel = false;
            LoadRaceLevel = false;
            RaceToLoad = -1;
            LoadMineLevel = false;
            MineToLoad = 0;

            TimedLevelNumber = -1;
            LevelInitialTime = 0;
            LevelTimer = 0;
            isTimeUp = false;
            LivesForLevel = 0;

            NoLivesRemaining = false;

            MedalEarnedThisLevel = 0;
            isMedalAnimationInitialized = false;

            isLevelComplete = false;

            // A new weapon list for each load, so entries from a previous file never carry over.
            customLevelWeapons = new CustomLevelWeapons();

            // Zeroed here because LoadLevelEnemies leaves the counts alone in custom mode, so a
            // size with no tag in the file spawns no asteroids.
            for (int i = 0; i < numAsteroidsToSpawn.Length; i++)
            {
                numAsteroidsToSpawn[i] = 0;
            }

            using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(requestedLevelFile))
            {
                while (reader.Read())
                {
                    string NodeName = reader.Name;
                    // Node names are matched whatever the node kind, and only LevelInfo checks for
                    // a start element. The other tags must therefore be empty elements, since a
                    // separate end tag has no attributes and parsing its missing value throws.
                    // Nodes with other names, whitespace included, fall through.
                    switch (NodeName)
                    {
                        case "LevelInfo":
                            if (reader.NodeType == System.Xml.XmlNodeType.Element)
                            {
                                // A custom level is always a normal level: TimeLimit is stored in
                                // LevelInitialTime but isTimedLevel stays false, so the countdown
                                // never runs.
                                customLevelName = reader["Name"];
                                isNormalLevel = true;
                                LivesForLevel = int.Parse(reader["Lives"]);
                                LevelInitialTime = int.Parse(reader["TimeLimit"]);
                                SilverTime = int.Parse(reader["SilverTime"]);
                                GoldTime = int.Parse(reader["GoldTime"]);
                            }
                            break;
                        case "Shield":
                            // The four ability tags set plain flags; a tag that is absent keeps
                            // whatever CustomLevelWeapons starts with.
                            customLevelWeapons.isSheildAllowed = bool.Parse(reader["Enabled"]);
                            break;
                        case "Repulsor":
                            customLevelWeapons.isRepulsorAllowed = bool.Parse(reader["Enabled"]);
                            break;
                        case "AutoTurret":
                            customLevelWeapons.isAutoTurretAllowed = bool.Parse(reader["Enabled"]);
                            break;
                        case "Warp":
                            customLevelWeapons.isWarpAllowed = bool.Parse(reader["Enabled"]);
                            break;
                        case "MachineGun":
                            // Each weapon tag adds an entry only when enabled: a Weapon built from
                            // its type number and 0, plus the MaxAmmo and TopUp flags. The tags
                            // map in order to type numbers 0 to 14, from MachineGun to Vortex. A
                            // disabled weapon's MaxAmmo and TopUp are never read, so those
                            // attributes may be left out.
                            if (bool.Parse(reader["Enabled"]))
                            {
                                //Make this weapon allowed
                                Weapon weaponToAdd = new Weapon(0, 0);
                                bool isMaxAmmoEnabled = bool.Parse(reader["MaxAmmo"]);
                                bool isTopUpEnabled = bool.Parse(reader["TopUp"]);
                                Tuple<Weapon, bool, bool> newTuple = new Tuple<Weapon, bool, bool>(weaponToAdd, isMaxAmmoEnabled, isTopUpEnabled);
                                customLevelWeapons.weaponsList.Add(newTuple);                                
                            }
                            break;
                        case "GatlingGun":
                            if (bool.Parse(reader["Enabled"]))
                            {
                                //Make this weapon allowed
                                Weapon weaponToAdd = new Weapon(1, 0);
                                bool isMaxAmmoEnabled = bool.Parse(reader["MaxAmmo"]);
                                bool isTopUpEnabled = bool.Parse(reader["TopUp"]);
                                Tuple<Weapon, bool, bool> newTuple = new Tuple<Weapon, bool, bool>(weaponToAdd, isMaxAmmoEnabled, isTopUpEnabled);
                                customLevelWeapons.weaponsList.Add(newTuple);
                            }
                            break;
                        case "SpreadGun":
                            if (bool.Parse(reader["Enabled"]))
                            {
                                //Make this weapon allowed
                                Weapon weaponToAdd = new Weapon(2, 0);
                                bool isMaxAmmoEnabled = bool.Parse(reader["MaxAmmo"]);
                                bool isTopUpEnabled = bool.Parse(reader["TopUp"]);
                                Tuple<Weapon, bool, bool> newTuple = new Tuple<Weapon, bool, bool>(weaponToAdd, isMaxAmmoEnabled, isTopUpEnabled);
                                customLevelWeapons.weaponsList.Add(newTuple);
                            }
                            break;
                        case "Laser":
                            if (bool.Parse(reader["Enabled"]))
                            {
                                //Make this weapon allowed
                                Weapon weaponToAdd = new Weapon(3, 0);
                                bool isMaxAmmoEnabled = bool.Parse(reader["MaxAmmo"]);
                                bool isTopUpEnabled = bool.Parse(reader["TopUp"]);
                                Tuple<Weapon, bool, bool> newTuple = new Tuple<Weapon, bool, bool>(weaponToAdd, isMaxAmmoEnabled, isTopUpEnabled);
                                customLevelWeapons.weaponsList.Add(newTuple);
                            }
                            break;
                        case "PlasmaCannon":
                            if (bool.Parse(reader["Enabled"]))
                            {
                                //Make this weapon allowed
                                Weapon weaponToAdd = new Weapon(4, 0);
                                bool isMaxAmmoEnabled = bool.Parse(reader["MaxAmmo"]);
                                bool isTopUpEnabled = bool.Parse(reader["TopUp"]);
                                Tuple<Weapon, bool, bool> newTuple = new Tuple<Weapon, bool, bool>(weaponToAdd, isMaxAmmoEnabled, isTopUpEnabled);
                                customLevelWeapons.weaponsList.Add(newTuple);
                            }
                            break;
                        case "Disruptor":
                            if (bool.Parse(reader["Enabled"]))
                            {
                                //Make this weapon allowed
                                Weapon weaponToAdd = new Weapon(5, 0);
                                bool isMaxAmmoEnabled = bool.Parse(reader["MaxAmmo"]);
                                bool isTopUpEnabled = bool.Parse(reader["TopUp"]);
                                Tuple<Weapon, bool, bool> newTuple = new Tuple<Weapon, bool, bool>(weaponToAdd, isMaxAmmoEnabled, isTopUpEnabled);
                                customLevelWeapons.weaponsList.Add(newTuple);
                            }
                            break;
                        case "BasicMissle":
                            if (bool.Parse(reader["Enabled"]))
                            {
                                //Make this weapon allowed
                                Weapon weaponToAdd = new Weapon(6, 0);
                                bool isMaxAmmoEnabled = bool.Parse(reader["MaxAmmo"]);
                                bool isTopUpEnabled = bool.Parse(reader["TopUp"]);
                                Tuple<Weapon, bool, bool> newTuple = new Tuple<Weapon, bool, bool>(weaponToAdd, isMaxAmmoEnabled, isTopUpEnabled);
                                customLevelWeapons.weaponsList.Add(newTuple);
                            }
                            break;
                        case "HomingMissle":
                            if (bool.Parse(reader["Enabled"]))
                            {
                                //Make this weapon allowed
                                Weapon weaponToAdd = new Weapon(7, 0);
                                bool isMaxAmmoEnabled = bool.Parse(reader["MaxAmmo"]);
                                bool isTopUpEnabled = bool.Parse(reader["TopUp"]);
                                Tuple<Weapon, bool, bool> newTuple = new Tuple<Weapon, bool, bool>(weaponToAdd, isMaxAmmoEnabled, isTopUpEnabled);
                                customLevelWeapons.weaponsList.Add(newTuple);
                            }
                            break;
                        case "SwarmMissle":
                            if (bool.Parse(reader["Enabled"]))
                            {
                                //Make this weapon allowed
                                Weapon weaponToAdd = new Weapon(8, 0);
                                bool isMaxAmmoEnabled = bool.Parse(reader["MaxAmmo"]);
                                bool isTopUpEnabled = bool.Parse(reader["TopUp"]);
                                Tuple<Weapon, bool, bool> newTuple = new Tuple<Weapon, bool, bool>(weaponToAdd, isMaxAmmoEnabled, isTopUpEnabled);
                                customLevelWeapons.weaponsList.Add(newTuple);
                            }
                            break;
                        case "BombBot":
                            if (bool.Parse(reader["Enabled"]))
                            {
                                //Make this weapon allowed
                                Weapon weaponToAdd = new Weapon(9, 0);
                                bool isMaxAmmoEnabled = bool.Parse(reader["MaxAmmo"]);
                                bool isTopUpEnabled = bool.Parse(reader["TopUp"]);
                                Tuple<Weapon, bool, bool> newTuple = new Tuple<Weapon, bool, bool>(weaponToAdd, isMaxAmmoEnabled, isTopUpEnabled);
                                customLevelWeapons.weaponsList.Add(newTuple);
                            }
                            break;
                        case "MagMine":
                            if (bool.Parse(reader["Enabled"]))
                            {
                                //Make this weapon allowed
                                Weapon weaponToAdd = new Weapon(10, 0);
                                bool isMaxAmmoEnabled = bool.Parse(reader["MaxAmmo"]);
                                bool isTopUpEnabled = bool.Parse(reader["TopUp"]);
                                Tuple<Weapon, bool, bool> newTuple = new Tuple<Weapon, bool, bool>(weaponToAdd, isMaxAmmoEnabled, isTopUpEnabled);
                                customLevelWeapons.weaponsList.Add(newTuple);
                            }
                            break;
                        case "Turret":
                            if (bool.Parse(reader["Enabled"]))
                            {
                                //Make this weapon allowed
                                Weapon weaponToAdd = new Weapon(11, 0);
                                bool isMaxAmmoEnabled = bool.Parse(reader["MaxAmmo"]);
                                bool isTopUpEnabled = bool.Parse(reader["TopUp"]);
                                Tuple<Weapon, bool, bool> newTuple = new Tuple<Weapon, bool, bool>(weaponToAdd, isMaxAmmoEnabled, isTopUpEnabled);
                                customLevelWeapons.weaponsList.Add(newTuple);
                            }
                            break;
                        case "Nuke":
                            if (bool.Parse(reader["Enabled"]))
                            {
                                //Make this weapon allowed
                                Weapon weaponToAdd = new Weapon(12, 0);
                                bool isMaxAmmoEnabled = bool.Parse(reader["MaxAmmo"]);
                                bool isTopUpEnabled = bool.Parse(reader["TopUp"]);
                                Tuple<Weapon, bool, bool> newTuple = new Tuple<Weapon, bool, bool>(weaponToAdd, isMaxAmmoEnabled, isTopUpEnabled);
                                customLevelWeapons.weaponsList.Add(newTuple);
                            }
                            break;
                        case "DeathFlower":
                            if (bool.Parse(reader["Enabled"]))
                            {
                                //Make this weapon allowed
                                Weapon weaponToAdd = new Weapon(13, 0);
                                bool isMaxAmmoEnabled = bool.Parse(reader["MaxAmmo"]);
                                bool isTopUpEnabled = bool.Parse(reader["TopUp"]);
                                Tuple<Weapon, bool, bool> newTuple = new Tuple<Weapon, bool, bool>(weaponToAdd, isMaxAmmoEnabled, isTopUpEnabled);
                                customLevelWeapons.weaponsList.Add(newTuple);
                            }
                            break;
                        case "Vortex":
                            if (bool.Parse(reader["Enabled"]))
                            {
                                //Make this weapon allowed
                                Weapon weaponToAdd = new Weapon(14, 0);
                                bool isMaxAmmoEnabled = bool.Parse(reader["MaxAmmo"]);
                                bool isTopUpEnabled = bool.Parse(reader["TopUp"]);
                                Tuple<Weapon, bool, bool> newTuple = new Tuple<Weapon, bool, bool>(weaponToAdd, isMaxAmmoEnabled, isTopUpEnabled);
                                customLevelWeapons.weaponsList.Add(newTuple);
                            }
                            break;

                        case "HugeAsteroids":
                            // Indexes match LoadLevelEnemies: index 4 spawns asteroid type 3,
                            // index 3 spawns type 101, and indexes 2, 1 and 0 spawn types 2, 1 and
                            // 0. Fractional numbers are accepted and resolved there.
                            numAsteroidsToSpawn[4] = float.Parse(reader["Number"]);
                            break;
                        case "LargeSeekerAsteroids":
                            numAsteroidsToSpawn[3] = float.Parse(reader["Number"]);
                            break;
                        case "LargeAsteroids":
                            numAsteroidsToSpawn[2] = float.Parse(reader["Number"]);
                            break;
                        case "MediumAsteroids":
                            numAsteroidsToSpawn[1] = float.Parse(reader["Number"]);
                            break;
                        case "SmallAsteroids":
                            numAsteroidsToSpawn[0] = float.Parse(reader["Number"]);
                            break;

                        case "Enemy":
                            string enemyType = reader["Type"];
                            int start = int.Parse(reader["Start"]);
                            // The file's Start value is offset by 3001 before it reaches any spawn
                            // helper.
                            start += 3001;
                            int numberOfEnemies = int.Parse(reader["Number"]);
                            int interval = int.Parse(reader["Interval"]);
                            // All four hardpoints are read for every enemy, but only the destroyer
                            // types use them.
                            string HardPoint1 = reader["Hardpoint1"];
                            string HardPoint2 = reader["Hardpoint2"];
                            string HardPoint3 = reader["Hardpoint3"];
                            string HardPoint4 = reader["Hardpoint4"];

                            // Fighter types go through SetUpFightersXML with squad types 0 to 3,
                            // so Fighter2 is a single type-12 ship and FighterSquad2 a type-12
                            // lead with two type-11 wings. UFO counts go through SetUpUFOSquad,
                            // including its player-count scaling. Unknown enemy types are skipped
                            // with no error.
                            switch (enemyType)
                            {
                                case "Fighter1": SetUpFightersXML(0, start, interval, numberOfEnemies);
                                    break;
                                case "Fighter2": SetUpFightersXML(3, start, interval, numberOfEnemies);
                                    break;
                                case "FighterSquad1": SetUpFightersXML(1, start, interval, numberOfEnemies);
                                    break;
                                case "FighterSquad2": SetUpFightersXML(2, start, interval, numberOfEnemies);
                                    break;
                                case "UFO": SetUpUFOSquad(interval, start, numberOfEnemies);
                                    break;
                                case "Destroyer1":
                                    // Every destroyer needs all four Hardpoint attributes. The
                                    // names parse to 0 to 10, so an Empty slot is 10 rather than
                                    // the -1 the story tables use.
                                    StoryManager.HardpointsEnum DestroyerHardPoint1 = (StoryManager.HardpointsEnum)Enum.Parse(typeof(StoryManager.HardpointsEnum), HardPoint1);
                                    StoryManager.HardpointsEnum DestroyerHardPoint2 = (StoryManager.HardpointsEnum)Enum.Parse(typeof(StoryManager.HardpointsEnum), HardPoint2);
                                    StoryManager.HardpointsEnum DestroyerHardPoint3 = (StoryManager.HardpointsEnum)Enum.Parse(typeof(StoryManager.HardpointsEnum), HardPoint3);
                                    StoryManager.HardpointsEnum DestroyerHardPoint4 = (StoryManager.HardpointsEnum)Enum.Parse(typeof(StoryManager.HardpointsEnum), HardPoint4);

                                    int[] HardPointArray = { (int)DestroyerHardPoint1, (int)DestroyerHardPoint2, (int)DestroyerHardPoint3, (int)DestroyerHardPoint4 };
                                    // The destroyer kind is the 0, 1 or 2 argument; the other
                                    // arguments match the story destroyers.
                                    EnemyManager.AddDestroyer(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), -100.0f, HardPointArray, 0, start, 10.0f, true, 1);
                                    break;
                                case "Destroyer2":
                                    DestroyerHardPoint1 = (StoryManager.HardpointsEnum)Enum.Parse(typeof(StoryManager.HardpointsEnum), HardPoint1);
                                    DestroyerHardPoint2 = (StoryManager.HardpointsEnum)Enum.Parse(typeof(StoryManager.HardpointsEnum), HardPoint2);
                                    DestroyerHardPoint3 = (StoryManager.HardpointsEnum)Enum.Parse(typeof(StoryManager.HardpointsEnum), HardPoint3);
                                    DestroyerHardPoint4 = (StoryManager.HardpointsEnum)Enum.Parse(typeof(StoryManager.HardpointsEnum), HardPoint4);

                                    HardPointArray = new int[] { (int)DestroyerHardPoint1, (int)DestroyerHardPoint2, (int)DestroyerHardPoint3, (int)DestroyerHardPoint4 };
                                    EnemyManager.AddDestroyer(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), -100.0f, HardPointArray, 1, start, 10.0f, true, 1);
                                    break;
                                case "Destroyer3":
                                    DestroyerHardPoint1 = (StoryManager.HardpointsEnum)Enum.Parse(typeof(StoryManager.HardpointsEnum), HardPoint1);
                                    DestroyerHardPoint2 = (StoryManager.HardpointsEnum)Enum.Parse(typeof(StoryManager.HardpointsEnum), HardPoint2);
                                    DestroyerHardPoint3 = (StoryManager.HardpointsEnum)Enum.Parse(typeof(StoryManager.HardpointsEnum), HardPoint3);
                                    DestroyerHardPoint4 = (StoryManager.HardpointsEnum)Enum.Parse(typeof(StoryManager.HardpointsEnum), HardPoint4);

                                    HardPointArray = new int[] { (int)DestroyerHardPoint1, (int)DestroyerHardPoint2, (int)DestroyerHardPoint3, (int)DestroyerHardPoint4 };
                                    EnemyManager.AddDestroyer(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), -100.0f, HardPointArray, 2, start, 10.0f, true, 1);
                                    break;
                            }
                            break;
                    }

                }


            }

        }

        /// <summary>
        /// Queues the fighters, UFO squads, destroyers and boss for the current story level, then
        /// scales the asteroid counts for player count and difficulty and adds the asteroids. In
        /// custom mode it skips the story tables and only scales and spawns the counts read from
        /// the file. Levels with no case here, including race and mining stages, spawn no story
        /// enemies.
        /// </summary>
        private void LoadLevelEnemies()
        {
            // Cleared so that only level 63, which sets it around one call, passes a special
            // condition to its UFOs.
            specialCondition = "";

            if (customLevelEnabled == false) //custom level handles this in XML,
            {
                // Clears indexes 0 to 3 for story levels; index 4 is set only by the XML loader.
                for (int i = 0; i < numAsteroidsToSpawn.Length - 1; i++)
                {
                    numAsteroidsToSpawn[i] = 0;
                }
            }

            if (customLevelEnabled == false)
            {
                if (CurrentLevel == 0)
                {
                    //This is the tutorial
                    numAsteroidsToSpawn[3] = 0;
                    numAsteroidsToSpawn[2] = 0;
                    numAsteroidsToSpawn[1] = 0;
                    // The tutorial spawns one small-asteroid slot and one type-13 ship at (800,
                    // 800) with a deploy delay of 1000.
                    numAsteroidsToSpawn[0] = 1;

                    EnemyManager.AddEnemyShip(new Vector2(800, 800), Vector2.Zero, 13, -100, 1000, false, false, "");
                }
                else if (CurrentLevel == 1)
                {
                    numAsteroidsToSpawn[2] = 3;
                    numAsteroidsToSpawn[1] = 0;
                    numAsteroidsToSpawn[0] = 0;
                }
                else if (CurrentLevel == 2)
                {
                    numAsteroidsToSpawn[2] = 1;
                    numAsteroidsToSpawn[1] = 2;
                    numAsteroidsToSpawn[0] = 3;

                    // Example without bonuses: interval 6000 from 5000 to 25000 sends waves at
                    // 5000, 11000, 17000 and 23000, one from each side in turn, and stops because
                    // 29000 is past the stop time.
                    SetUpFighterSquadInterval(6000, 5000, 25000, 0);
                }
                else if (CurrentLevel == 3)
                {
                    numAsteroidsToSpawn[2] = 2;
                    numAsteroidsToSpawn[1] = 8;
                    numAsteroidsToSpawn[0] = 5;
                }
                else if (CurrentLevel == 4)
                {
                    numAsteroidsToSpawn[2] = 2;
                    numAsteroidsToSpawn[1] = 3;
                    numAsteroidsToSpawn[0] = 5;

                    SetUpFighterSquadInterval(3000, 5000, 30000, 0);
                }
                else if (CurrentLevel == 5)
                {
                    numAsteroidsToSpawn[2] = 1;
                    numAsteroidsToSpawn[1] = 3;
                    numAsteroidsToSpawn[0] = 5;

                    int[] HardPointArray = { -1, -1, -1, -1 };
                    EnemyManager.AddDestroyer(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), -100.0f, HardPointArray, 0, 4000, 5.0f, false, 1);

                    SetUpFighterSquadInterval(6000, 5000, 25000, 0);
                }
                else if (CurrentLevel == 6)
                {
                    //Race Stage
                }
                else if (CurrentLevel == 7)
                {
                    numAsteroidsToSpawn[2] = 0;
                    numAsteroidsToSpawn[1] = 11;
                    numAsteroidsToSpawn[0] = 22;
                }
                else if (CurrentLevel == 8)
                {
                    numAsteroidsToSpawn[2] = 1;
                    numAsteroidsToSpawn[1] = 2;
                    numAsteroidsToSpawn[0] = 4;

                    SetUpFighterSquadInterval(3000, 5000, 30000, 1);
                }
                else if (CurrentLevel == 9)
                {
                    numAsteroidsToSpawn[3] = 3;
                    numAsteroidsToSpawn[2] = 0;
                    numAsteroidsToSpawn[1] = 3;
                    numAsteroidsToSpawn[0] = 6;
                }
                else if (CurrentLevel == 10)
                {
                    // Fractional counts are kept until the scaling step; with one player and
                    // DifficultyBoost 0, 1.5 rounds away from zero to 2.
                    numAsteroidsToSpawn[3] = 1.5f;
                    numAsteroidsToSpawn[2] = 3;
                    numAsteroidsToSpawn[1] = 4;
                    numAsteroidsToSpawn[0] = 5;

                    int[] HardPointArray = { 0, -1, -1, -1 };
                    EnemyManager.AddDestroyer(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), -100.0f, HardPointArray, 0, 4000, 10.0f, true, 1);

                    SetUpFighterSquadInterval(5000, 5000, 20000, 1);
                }
                else if (CurrentLevel == 11) //Mining Stage
                {

                }
                else if (CurrentLevel == 12)
                {
                    numAsteroidsToSpawn[3] = 1.5f;
                    numAsteroidsToSpawn[2] = 3;
                    numAsteroidsToSpawn[1] = 11;
                    numAsteroidsToSpawn[0] = 9;

                    SetUpFighterSquadInterval(2750, 5000, 20000, 0);
                }
                else if (CurrentLevel == 13)
                {
                    numAsteroidsToSpawn[3] = 1.5f;
                    numAsteroidsToSpawn[2] = 1.4f;
                    numAsteroidsToSpawn[1] = 5;
                    numAsteroidsToSpawn[0] = 30;
                }
                else if (CurrentLevel == 14)
                {
                    numAsteroidsToSpawn[3] = 1;
                    numAsteroidsToSpawn[2] = 3;
                    numAsteroidsToSpawn[1] = 5;
                    numAsteroidsToSpawn[0] = 10;

                    // Level 14 adds one type-3 asteroid plus one per player directly, outside the
                    // scaled counts, so two players get three of them on top of the table.
                    EnemyManager.AddAsteroid(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), 3, -100, 0, true);
                    for (int i = 0; i < Options.NumberOfPlayers; i++)
                    {
                        EnemyManager.AddAsteroid(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), 3, -100, 0, true);
                    }
                }
                else if (CurrentLevel == 15)
                {
                    numAsteroidsToSpawn[3] = 1.5f;
                    numAsteroidsToSpawn[2] = 4;
                    numAsteroidsToSpawn[1] = 6;
                    numAsteroidsToSpawn[0] = 10;

                    SetUpFighterSquadInterval(4000, 5000, 30000, 1);

                    int[] HardPointArray = { 0, 2, -1, -1 };
                    EnemyManager.AddDestroyer(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), -100.0f, HardPointArray, 0, 4000, 10.0f, true, 1);
                }
                else if (CurrentLevel == 16)
                {
                    //Race Level
                }
                else if (CurrentLevel == 17)
                {
                    numAsteroidsToSpawn[3] = 1;
                    numAsteroidsToSpawn[2] = 3;
                    numAsteroidsToSpawn[1] = 5;
                    numAsteroidsToSpawn[0] = 8;

                    SetUpFighterSquadInterval(5000, 5000, 20000, 1);

                    int[] HardPointArray = { 0, -1, -1, 5 };
                    EnemyManager.AddDestroyer(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), -100.0f, HardPointArray, 0, 4000, 10.0f, true, 1);
                }
                else if (CurrentLevel == 18)
                {
                    numAsteroidsToSpawn[3] = 1;
                    numAsteroidsToSpawn[2] = 4;
                    numAsteroidsToSpawn[1] = 5;
                    numAsteroidsToSpawn[0] = 5;

                    SetUpFighterSquadInterval(1750, 5000, 30000, 2);
                }
                else if (CurrentLevel == 19)
                {
                    // Level 19 sets no asteroid counts, so after the clearing above only the
                    // squads spawn.
                    SetUpFighterSquadInterval(2100, 4000, 44000, 2);
                }
                else if (CurrentLevel == 20)
                {
                    numAsteroidsToSpawn[3] = 1;
                    numAsteroidsToSpawn[2] = 10;
                    numAsteroidsToSpawn[1] = 5;
                    numAsteroidsToSpawn[0] = 10;

                    SetUpFighterSquadInterval(7500, 7500, 40000, 2);

                    int[] HardPointArray = { 0, 2, 8, 5 };
                    EnemyManager.AddDestroyer(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), -100.0f, HardPointArray, 1, 4000, 10.0f, true, 1); 
                }
                else if (CurrentLevel == 21)
                {
                    //Race Level
                }
                else if (CurrentLevel == 22)
                {
                    numAsteroidsToSpawn[3] = 1.5f;
                    numAsteroidsToSpawn[2] = 2;
                    numAsteroidsToSpawn[1] = 5;
                    numAsteroidsToSpawn[0] = 10;

                    SetUpFighterSquadInterval(4000, 5000, 40000, 2);
                    // UFO squad arguments are interval, start and count, unlike the fighter
                    // helper's interval, start and stop.
                    SetUpUFOSquad(3000, 7500, 4);
                }
                else if (CurrentLevel == 23)
                {
                    numAsteroidsToSpawn[2] = 0;
                    numAsteroidsToSpawn[1] = 6;
                    numAsteroidsToSpawn[0] = 6;

                    int[] HardPointArray = { 2, 5, -1, -1 };
                    EnemyManager.AddDestroyer(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), -100.0f, HardPointArray, 0, 3000, 10.0f, true, 1);
                    HardPointArray = new int[] { 0, -1, -1, 6 };
                    EnemyManager.AddDestroyer(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), -100.0f, HardPointArray, 0, 3000, 10.0f, true, 1);
                }
                else if (CurrentLevel == 24)
                {
                    numAsteroidsToSpawn[2] = 2;
                    numAsteroidsToSpawn[1] = 3;
                    numAsteroidsToSpawn[0] = 8;

                    SetUpFighterSquadInterval(5000, 10000, 22500, 2);

                    int[] HardPointArray = { 0, 2, -1, 6 };
                    EnemyManager.AddDestroyer(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), -100.0f, HardPointArray, 0, 5000, 10.0f, true, 1);
                    HardPointArray = new int[] { 0, 2, 8, 5 };
                    EnemyManager.AddDestroyer(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), -100.0f, HardPointArray, 0, 15000, 10.0f, true, 1);
                }
                else if (CurrentLevel == 25)
                {
                    numAsteroidsToSpawn[3] = 1;
                    numAsteroidsToSpawn[2] = 2;
                    numAsteroidsToSpawn[1] = 3;
                    numAsteroidsToSpawn[0] = 8;

                    SetUpFighterSquadInterval(10000, 10000, 32500, 2);

                    int[] HardPointArray = { 0, 2, 8, 6 };
                    EnemyManager.AddDestroyer(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), -100.0f, HardPointArray, 1, 7500, 10.0f, true, 1);
                    HardPointArray = new int[] { 0, 3, 8, 6 };
                    EnemyManager.AddDestroyer(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), -100.0f, HardPointArray, 1, 27500, 10.0f, true, 1);
                }
                else if (CurrentLevel == 26)
                {
                    //Mining Level
                }
                else if (CurrentLevel == 27)
                {
                    numAsteroidsToSpawn[2] = 2;
                    numAsteroidsToSpawn[1] = 6;
                    numAsteroidsToSpawn[0] = 8;

                    SetUpUFOSquad(3000, 8000, 2);
                }
                else if (CurrentLevel == 28)
                {
                    numAsteroidsToSpawn[3] = 1;
                    numAsteroidsToSpawn[2] = 4;
                    numAsteroidsToSpawn[1] = 7;
                    numAsteroidsToSpawn[0] = 10;

                    SetUpFighterSquadInterval(7000, 6000, 22500, 1);

                    int[] HardPointArray = { 0, 4, 8, 6 };
                    EnemyManager.AddDestroyer(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), -100.0f, HardPointArray, 1, 4000, 10.0f, true, 1);
                }
                else if (CurrentLevel == 29)
                {
                    numAsteroidsToSpawn[2] = 2;
                    numAsteroidsToSpawn[1] = 12;
                    numAsteroidsToSpawn[0] = 20;
                }
                else if (CurrentLevel == 30)
                {
                    numAsteroidsToSpawn[3] = 1;
                    numAsteroidsToSpawn[2] = 2;
                    numAsteroidsToSpawn[1] = 8;
                    numAsteroidsToSpawn[0] = 10;

                    SetUpUFOSquad(4000, 8000, 2);
                    SetUpFighterSquadInterval(6000, 5000, 25000, 2);

                    int[] HardPointArray = { 1, 4, 8, 6 };
                    EnemyManager.AddDestroyer(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), -100.0f, HardPointArray, 1, 4000, 10.0f, true, 1);
                    HardPointArray = new int[] { 0, 2, 8, 5 };
                    EnemyManager.AddDestroyer(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), -100.0f, HardPointArray, 1, 31000, 10.0f, true, 1);
                }
                else if (CurrentLevel == 31)
                {
                    //Race Level
                }
                else if (CurrentLevel == 32)
                {
                    numAsteroidsToSpawn[3] = 0.5f;
                    numAsteroidsToSpawn[2] = 1;
                    numAsteroidsToSpawn[1] = 10;
                    numAsteroidsToSpawn[0] = 10;

                    SetUpFighterSquadInterval(2500, 4000, 24000, 2);
                    // Three squad streams with shrinking intervals, each starting where the
                    // previous one stops. Without scaling, the first stream lands exactly on
                    // 24000, so that time gets a wave from both of the first two calls.
                    SetUpFighterSquadInterval(2050, 24000, 44000, 2);
                    SetUpFighterSquadInterval(1600, 44000, 64000, 2);
                }
                else if (CurrentLevel == 33)
                {
                    numAsteroidsToSpawn[3] = 1;
                    numAsteroidsToSpawn[2] = 2;
                    numAsteroidsToSpawn[1] = 6;
                    numAsteroidsToSpawn[0] = 6;

                    int[] HardPointArray = { 0, 4, -1, 5 };
                    EnemyManager.AddDestroyer(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), -100.0f, HardPointArray, 0, 4000, 10.0f, true, 1);
                    // More than two players get an extra type-0 destroyer at 14000, which pushes
                    // the type-1 destroyer from 14000 to 24000.
                    if (Options.NumberOfPlayers > 2)
                    {
                        HardPointArray = new int[] { 0, 4, -1, 5 };
                        EnemyManager.AddDestroyer(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), -100.0f, HardPointArray, 0, 14000, 10.0f, true, 1);
                        HardPointArray = new int[] { 1, 4, 9, 6 };
                        EnemyManager.AddDestroyer(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), -100.0f, HardPointArray, 1, 24000, 10.0f, true, 1);
                    }
                    else
                    {
                        HardPointArray = new int[] { 1, 4, 9, 6 };
                        EnemyManager.AddDestroyer(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), -100.0f, HardPointArray, 1, 14000, 10.0f, true, 1);
                    }
                }
                else if (CurrentLevel == 34)
                {
                    numAsteroidsToSpawn[3] = 0;
                    numAsteroidsToSpawn[2] = 2;
                    numAsteroidsToSpawn[1] = 8;
                    numAsteroidsToSpawn[0] = 14;

                    //add these twice for two players
                    for (int i = 0; i < 2; i++)
                    {
                        int[] HardPointArray;
                        // Two destroyers arrive, at 4000 and 8000, and i plus the player count
                        // picks each one's kind and hardpoints. One player gets two type-0
                        // destroyers; two players get a type-0 then a type-1. Three players get
                        // two type-1 destroyers with different hardpoints, and four players get
                        // two of the last set.
                        if (i + Options.NumberOfPlayers > 3)
                        {
                            HardPointArray = new int[] { 1, 4, 9, 6 };
                            EnemyManager.AddDestroyer(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), -100.0f, HardPointArray, 1, 4000 + i * 4000, 10.0f, true, 1);
                        }
                        else if (i + Options.NumberOfPlayers > 2)
                        {
                            HardPointArray = new int[] { 1, 4, 8, 6 };
                            EnemyManager.AddDestroyer(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), -100.0f, HardPointArray, 1, 4000 + i * 4000, 10.0f, true, 1);
                        }
                        else
                        {
                            HardPointArray = new int[] { 1, 4, 8, 5 };
                            EnemyManager.AddDestroyer(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), -100.0f, HardPointArray, 0, 4000 + i * 4000, 10.0f, true, 1);
                        } 
                    }
                }
                else if (CurrentLevel == 35)
                {
                    numAsteroidsToSpawn[3] = 1.5f;
                    numAsteroidsToSpawn[2] = 4;
                    numAsteroidsToSpawn[1] = 12;
                    numAsteroidsToSpawn[0] = 12;

                    int[] HardPointArray = { 1, 4, 9, 7 };
                    // The destroyer comes last, at 60000, after the UFO squad and three squad
                    // streams with widening intervals.
                    EnemyManager.AddDestroyer(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), -100.0f, HardPointArray, 1, 60000, 10.0f, true, 1);

                    SetUpUFOSquad(4000, 25000, 5);
                    SetUpFighterSquadInterval(1500, 4000, 25000, 2);
                    SetUpFighterSquadInterval(2500, 30000, 50000, 2);
                    SetUpFighterSquadInterval(3500, 55000, 80000, 2);
                }
                else if (CurrentLevel == 36) //raiding stage
                {

                }
                else if (CurrentLevel == 37)
                {
                    numAsteroidsToSpawn[3] = 1;
                    numAsteroidsToSpawn[2] = 2;
                    numAsteroidsToSpawn[1] = 12;
                    numAsteroidsToSpawn[0] = 12;

                    int[] HardPointArray = { 0, 3, 8, 6 };
                    EnemyManager.AddDestroyer(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), -100.0f, HardPointArray, 1, 5000, 10.0f, true, 1);
                    HardPointArray = new int[] { 1, 4, 9, 7 };
                    EnemyManager.AddDestroyer(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), -100.0f, HardPointArray, 2, 20000, 10.0f, true, 1);

                }
                else if (CurrentLevel == 38)
                {
                    numAsteroidsToSpawn[3] = 1;
                    numAsteroidsToSpawn[2] = 4;
                    numAsteroidsToSpawn[1] = 12;
                    numAsteroidsToSpawn[0] = 12;

                    int[] HardPointArray = { 7, 5, 9, 6 };
                    EnemyManager.AddDestroyer(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), -100.0f, HardPointArray, 2, 4000, 10.0f, true, 1);
                }
                else if (CurrentLevel == 39)
                {
                    numAsteroidsToSpawn[3] = 1;
                    numAsteroidsToSpawn[2] = 2;
                    numAsteroidsToSpawn[1] = 8;
                    numAsteroidsToSpawn[0] = 8;

                    // startTime spaces the three main destroyers 37500 apart from tstart, at 5000,
                    // 42500 and 80000, and dt staggers the extras. The UFO squads start at 13750
                    // and 51250.
                    int startTime = 37500;
                    int dt = 2500;
                    int tstart = 5000;

                    SetUpFighterSquadInterval(5000, 4000, 80000, 2);
                    SetUpUFOSquad(4000, (int)(tstart + dt * 3.5f), 2);
                    SetUpUFOSquad(4000, (int)(tstart + dt * 3.5f) + startTime, 2);

                    int[] HardPointArray = new int[] { 0, 2, -1, 5 };
                    EnemyManager.AddDestroyer(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), -100.0f, HardPointArray, 0, tstart, 10.0f, true, 1);
                    HardPointArray = new int[] { 0, 3, 8, 6 };
                    EnemyManager.AddDestroyer(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), -100.0f, HardPointArray, 1, tstart + startTime, 10.0f, true, 1);
                    HardPointArray = new int[] { 1, 4, 9, 7 };
                    EnemyManager.AddDestroyer(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), -100.0f, HardPointArray, 2, tstart + startTime * 2, 10.0f, true, 1);

                    int numExtraDestroyers = 0;
                    // Extra destroyers grow with players and difficulty. At DifficultyBoost 0, one
                    // player gives (int)0.5 = 0, two players give (int)1.15 = 1 and four players
                    // give (int)2.45 = 2.
                    numExtraDestroyers = (int)((Options.NumberOfPlayers - 1)*0.65f + Options.DifficultyBoost*1.4f + 0.5f);
                    if (numExtraDestroyers >= 1)
                    {
                        HardPointArray = new int[] { 0, 2, -1, 5 };
                        EnemyManager.AddDestroyer(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), -100.0f, HardPointArray, 0, tstart + startTime + dt, 10.0f, true, 1);
                    }
                    if (numExtraDestroyers >= 2)
                    {
                        HardPointArray = new int[] { 0, 2, -1, 5 };
                        EnemyManager.AddDestroyer(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), -100.0f, HardPointArray, 0, tstart + dt, 10.0f, true, 1);
                    }
                    if (numExtraDestroyers >= 3)
                    {
                        HardPointArray = new int[] { 0, 3, 8, 6 };
                        EnemyManager.AddDestroyer(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), -100.0f, HardPointArray, 1, tstart + startTime * 2 + dt, 10.0f, true, 1);
                    }
                    if (numExtraDestroyers >= 4)
                    {
                        HardPointArray = new int[] { 0, 2, -1, 5 };
                        EnemyManager.AddDestroyer(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), -100.0f, HardPointArray, 0, tstart + startTime + dt * 2, 10.0f, true, 1);
                    }
                    if (numExtraDestroyers >= 5)
                    {
                        HardPointArray = new int[] { 0, 2, -1, 5 };
                        EnemyManager.AddDestroyer(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), -100.0f, HardPointArray, 0, tstart + dt * 2 + startTime, 10.0f, true, 1);
                    }
                    if (numExtraDestroyers >= 6)
                    {
                        HardPointArray = new int[] { 1, 4, 9, 7 };
                        EnemyManager.AddDestroyer(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), -100.0f, HardPointArray, 2, tstart + dt * 3+ startTime*2, 10.0f, true, 1);
                    }
                }
                else if (CurrentLevel == 40)
                {
                    //Final Boss.
                    numAsteroidsToSpawn[2] = 1;
                    numAsteroidsToSpawn[1] = 2;
                    numAsteroidsToSpawn[0] = 4;

                    int[] HardPointArray = { 1, 4, 0, 7, 9, 4, 0, 7 };
                    // The boss takes an eight-entry hardpoint array and is placed at the screen
                    // centre (960, 540).
                    EnemyManager.AddBoss(new Vector2(960.0f, 540.0f), new Vector2(-100.0f, 0.0f), -100.0f, HardPointArray, 4000);

                }
                else if (CurrentLevel == 60) //The Pit Height level
                {
                    numAsteroidsToSpawn[2] = 7;
                    numAsteroidsToSpawn[1] = 10;
                    numAsteroidsToSpawn[0] = 13;
                }
                else if (CurrentLevel == 61) //The Wall Height level
                {
                    numAsteroidsToSpawn[2] = 6;
                    numAsteroidsToSpawn[1] = 9;
                    numAsteroidsToSpawn[0] = 9;

                    // Very short intervals over one-second windows make bursts. Without scaling,
                    // interval 85 from 10000 to 11000 gives 12 waves that rotate through all four
                    // sides.
                    SetUpFighterSquadInterval(85, 10000, 11000, 1);
                    SetUpUFOSquad(333, 30000, 4);
                    SetUpFighterSquadInterval(75, 42000, 43000, 1);
                    SetUpFighterSquadInterval(100, 51000, 52000, 2);
                    SetUpUFOSquad(200, 68000, 6);
                    SetUpFighterSquadInterval(85, 78000, 79000, 2);
                    SetUpUFOSquad(333, 85000, 4);
                }
                else if (CurrentLevel == 62) //Radial Survey Level
                {
                    numAsteroidsToSpawn[3] = 6.4f;
                    SetUpFighterSquadInterval(12000, 5000, 29000, 1);
                    SetUpFighterSquadInterval(12000, 11000, 29000, 2);
                    // A count of 1.5 is scaled and truncated in SetUpUFOSquad, so a single player
                    // gets one UFO.
                    SetUpUFOSquad(200, 30000, 1.5f);
                }

                else if (CurrentLevel == 63) //The Glide Height level
                {
                    numAsteroidsToSpawn[2] = 6.0f;
                    numAsteroidsToSpawn[1] = 8.0f;
                    numAsteroidsToSpawn[0] = 16.0f;

                    // Set only around this call, so these 18 UFOs get the condition and the
                    // fighters that follow do not.
                    specialCondition = "Fixed Health";
                    SetUpUFOSquad(2750, 7000, 18);
                    specialCondition = "";
                    SetUpFighterSquadInterval(2750, 20750, 37500, 1);
                }

                else if (CurrentLevel == 64) //Star Jammer Survey Level
                {
                    numAsteroidsToSpawn[2] = 5.0f;
                    numAsteroidsToSpawn[1] = 4.0f;
                    numAsteroidsToSpawn[0] = 15.0f;

                    SetUpFighterSquadInterval(3000, 4000, 9000, 1);
                    SetUpUFOSquad(100, 10000, 5);
                    SetUpFighterSquadInterval(2500, 11000, 19000, 1);
                    int[] HardPointArray = { 0, -1, -1, -1 };
                    EnemyManager.AddDestroyer(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), -100.0f, HardPointArray, 0, 20000, 10.0f, true, 1);
                    // Destroyers arrive in groups 300 apart at 20000, 40000 and 60000, between the
                    // fighter and UFO bursts.
                    EnemyManager.AddDestroyer(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), -100.0f, HardPointArray, 0, 20300, 10.0f, true, 1);
                    SetUpFighterSquadInterval(3500, 0 + 21000, 8000 + 21000, 2);
                    SetUpUFOSquad(50, 0 + 30000, 7);
                    SetUpFighterSquadInterval(3000, 0 + 31000, 8000 + 31000, 2);

                    HardPointArray = new int[] { 0, -1, -1, -1 };
                    EnemyManager.AddDestroyer(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), -100.0f, HardPointArray, 0, 40000, 10.0f, true, 1);
                    EnemyManager.AddDestroyer(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), -100.0f, HardPointArray, 0, 40300, 10.0f, true, 1);
                    HardPointArray = new int[] { 8, 6, -1, 6 };
                    EnemyManager.AddDestroyer(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), -100.0f, HardPointArray, 0, 40600, 10.0f, true, 1);

                    SetUpFighterSquadInterval(3000, 0 + 41000, 8000 + 41000, 1);
                    SetUpUFOSquad(50, 0 + 50000, 9);
                    SetUpFighterSquadInterval(2000, 0 + 51000, 8000 + 51000, 1);

                    HardPointArray = new int[] { 0, -1, -1, -1 };
                    EnemyManager.AddDestroyer(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), -100.0f, HardPointArray, 0, 60000, 10.0f, true, 1);
                    HardPointArray = new int[] { 9, 6, -1, 6 };
                    EnemyManager.AddDestroyer(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), -100.0f, HardPointArray, 0, 60300, 10.0f, true, 1);

                }

            }

            // Scales indexes 0 to 3. Each count gains count times extra players times that size's
            // bonus, then is multiplied by one plus DifficultyBoost times that size's difficulty
            // bonus, then rounded half away from zero. Example with a bonus of 0.5, two players
            // and no boost: 5 becomes 7.5, rounded to 8. Index 4 is not scaled.
            for (int i = 0; i < 4; i++)
            {
                numAsteroidsToSpawn[i] = (int)System.Math.Round((float)((numAsteroidsToSpawn[i] + ((numAsteroidsToSpawn[i] * (Options.NumberOfPlayers - 1) * Options.AsteroidNumbersBonusPercent[i]))) * (1.0f + (Options.DifficultyBoost * Options.AsteroidNumbersDifficultyBonusPercent[i]))), System.MidpointRounding.AwayFromZero);
            }

            //load asteroids and wait for level completion before next level.
            for (int i = 0; i < numAsteroidsToSpawn[4]; i++)
            {
                // Each loop compares an int against the float count, so an unrounded index-4 value
                // of 2.5 adds three asteroids.
                EnemyManager.AddAsteroid(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), 3, -100, 0, true);
            }
            for (int i = 0; i < numAsteroidsToSpawn[3]; i++)
            {
                // Index 3 spawns asteroid type 101; index 4 is the one that spawns type 3.
                EnemyManager.AddAsteroid(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), 101, -100, 0, true);
            }
            for (int i = 0; i < numAsteroidsToSpawn[2]; i++)
            {
                EnemyManager.AddAsteroid(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), 2, -100, 0, true);
            }
            for (int i = 0; i < numAsteroidsToSpawn[1]; i++)
            {
                EnemyManager.AddAsteroid(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), 1, -100, 0, true);
            }
            for (int i = 0; i < numAsteroidsToSpawn[0]; i++)
            {
                EnemyManager.AddAsteroid(new Vector2(-100.0f, 0.0f), new Vector2(-100.0f, 0.0f), 0, -100, 0, true);
            }
        }

        /// <summary>
        /// Places one ship of the given type just off-screen at a random spot along the chosen
        /// edge. An incoming-arrow effect goes just inside the same edge with the same deploy
        /// delay. Sides are 0 top, 1 right, 2 bottom and 3 left, matching fighterSpawnAngle. Any
        /// other side leaves both positions at zero, and a side outside 0 to 3 throws when the
        /// angle is looked up.
        /// </summary>
        private void AddFighter(int fighterType, int sideToSpawn, int deployDelay, bool isBatchSoundPlayer = false)
        {
            Vector2 localSpawnPos = Vector2.Zero;
            Vector2 incomingArrowPos = Vector2.Zero;

            if (sideToSpawn == 0)
            {
                // Random.Next excludes its upper bound, so x falls in 100 to 1819 and stays at
                // least 100 pixels from the corners. y -50 is 50 pixels above the screen, and the
                // arrow sits at y 10.
                localSpawnPos = new Vector2(random.Next(100, 1820), -50);
                incomingArrowPos = localSpawnPos;
                incomingArrowPos.Y = 10;
            }
            else if (sideToSpawn == 1)
            {
                // 1970 is 50 pixels past the right edge at 1920, and the arrow is placed at x
                // 1910.
                localSpawnPos = new Vector2(1970, random.Next(100, 980));

                incomingArrowPos = localSpawnPos;
                incomingArrowPos.X = 1920 - 10;
            }
            else if (sideToSpawn == 2)
            {
                localSpawnPos = new Vector2(random.Next(100, 1820), 1130);

                incomingArrowPos = localSpawnPos;
                incomingArrowPos.Y = 1080 - 10;
            }
            else if (sideToSpawn == 3)
            {
                localSpawnPos = new Vector2(-50, random.Next(100, 980));

                incomingArrowPos = localSpawnPos;
                incomingArrowPos.X = 10;
            }

            EnemyManager.AddEnemyShip(localSpawnPos, Vector2.Zero, fighterType, fighterSpawnAngle[sideToSpawn], deployDelay);
            // The arrow points opposite the ship's heading, back toward the edge it enters from,
            // and shares the ship's deploy delay.
            EffectsManager.AddIncomingEnemyArrow(incomingArrowPos, fighterSpawnAngle[sideToSpawn] + DegToRad(180), deployDelay, isBatchSoundPlayer);
        }

        /// <summary>
        /// Queues waves from startTime to stopTime inclusive, one per interval, after shrinking the
        /// interval for extra players and difficulty. Sides rotate 0, 1, 2, 3 starting from the
        /// top, and only the first wave's arrow is flagged as the batch sound player. squadType 0
        /// and 3 are single type-11 and type-12 ships, and 1 and 2 are the two three-ship
        /// squadrons. Other values add nothing but still advance the side and the time.
        /// </summary>
        private void SetUpFighterSquadInterval(int interval, int startTime, int stopTime, int squadType)
        {
            int pos = 0;
            bool isBatchSound = true;

            // Example with a bonus of 0.5 for two players and no boost: 6000 / 1.5 = 4000. The
            // result must stay above zero, or i never moves past startTime.
            interval = (int)System.Math.Round((float)(interval / (1.0f + ((Options.NumberOfPlayers - 1) * Options.EnemyShipNumbersBonusPercent)) / (1.0f + (Options.DifficultyBoost * Options.EnemyShipNumbersDifficultyBonusPercent))), System.MidpointRounding.AwayFromZero);
            for (int i = startTime; i <= stopTime; i += interval)
            {
                if (squadType == 0)
                {
                    AddFighter(11, pos, i, isBatchSound);
                }
                else if (squadType == 1)
                {
                    AddFighterSquadron3Type1(pos, i, isBatchSound);
                }
                else if (squadType == 2)
                {
                    AddFighterSquadron3Type2(pos, i, isBatchSound);
                }
                else if (squadType == 3)
                {
                    AddFighter(12, pos, i, isBatchSound);
                }



                pos++;
                if (pos > 3)
                {
                    pos = 0;
                }
                // Later waves pass false, so each call has only one batch sound player.
                isBatchSound = false;
            }
        }

        /// <summary>
        /// Custom-level counterpart of the interval helper. It queues a fixed number of waves
        /// instead of filling a time window, starts on a random side, and does not scale the
        /// interval or count for players or difficulty. Squad type numbers mean the same as in
        /// SetUpFighterSquadInterval.
        /// </summary>
        private void SetUpFightersXML(int type, int startTime, int interval, int number)
        {
            // Next(0, 4) gives 0 to 3; later waves go round the sides clockwise from there.
            int pos = random.Next(0, 4);
            bool isBatchSound = true;

            for (int i = 0; i < number; i++)
            {
                // startTime advances by interval after the first wave, so the gaps are even. With
                // start S, interval 1000 and four waves, they deploy at S, S+1000, S+2000 and S+3000.
                startTime += (i > 0) ? interval : 0;
                if (type == 0)
                {
                    AddFighter(11, pos, startTime, isBatchSound);
                }
                else if (type == 1)
                {
                    AddFighterSquadron3Type1(pos, startTime, isBatchSound);
                }
                else if (type == 2)
                {
                    AddFighterSquadron3Type2(pos, startTime, isBatchSound);
                }
                else if (type == 3)
                {
                    AddFighter(12, pos, startTime, isBatchSound);
                }

                pos++;
                if (pos > 3)
                {
                    pos = 0;
                }
                isBatchSound = false;
            }
        }

        /// <summary>
        /// Three type-11 ships in a V formation. The lead takes a random edge spot as in
        /// AddFighter, and two wings sit 80 pixels away at 135 degrees either side of its heading.
        /// All three share one heading, one delay and one arrow.
        /// </summary>
        public void AddFighterSquadron3Type1(int sideToSpawn, int deployDelay, bool isBatchSoundPlayer)
        {
            Vector2 localSpawnPos = Vector2.Zero;
            Vector2 incomingArrowPos = Vector2.Zero;
            Vector2 leftWingPos = Vector2.Zero;
            Vector2 rightWingPos = Vector2.Zero;
            float leadFighterAngle = fighterSpawnAngle[sideToSpawn];

            if (sideToSpawn == 0)
            {
                localSpawnPos = new Vector2(random.Next(100, 1820), -50);
                incomingArrowPos = localSpawnPos;
                incomingArrowPos.Y = 10;
                // For side 0 the heading is 180, so the wings use 315 and 45 degrees. That gives
                // offsets of about (-56.6, -56.6) and (56.6, -56.6), behind the lead and further
                // off-screen.
                leftWingPos = localSpawnPos + 80 * AngleToVector(leadFighterAngle + DegToRad(135.0f));
                rightWingPos = localSpawnPos + 80 * AngleToVector(leadFighterAngle - DegToRad(135.0f));
            }
            else if (sideToSpawn == 1)
            {
                localSpawnPos = new Vector2(1970, random.Next(100, 980));

                incomingArrowPos = localSpawnPos;
                incomingArrowPos.X = 1920 - 10;
                leftWingPos = localSpawnPos + 80 * AngleToVector(leadFighterAngle + DegToRad(135.0f));
                rightWingPos = localSpawnPos + 80 * AngleToVector(leadFighterAngle - DegToRad(135.0f));
            }
            else if (sideToSpawn == 2)
            {
                localSpawnPos = new Vector2(random.Next(100, 1820), 1130);

                incomingArrowPos = localSpawnPos;
                incomingArrowPos.Y = 1080 - 10;
                leftWingPos = localSpawnPos + 80 * AngleToVector(leadFighterAngle + DegToRad(135.0f));
                rightWingPos = localSpawnPos + 80 * AngleToVector(leadFighterAngle - DegToRad(135.0f));
            }
            else if (sideToSpawn == 3)
            {
                localSpawnPos = new Vector2(-50, random.Next(100, 980));

                incomingArrowPos = localSpawnPos;
                incomingArrowPos.X = 10;
                leftWingPos = localSpawnPos + 80 * AngleToVector(leadFighterAngle + DegToRad(135.0f));
                rightWingPos = localSpawnPos + 80 * AngleToVector(leadFighterAngle - DegToRad(135.0f));
            }

            EnemyManager.AddEnemyShip(localSpawnPos, Vector2.Zero, 11, leadFighterAngle, deployDelay);
            EnemyManager.AddEnemyShip(leftWingPos, Vector2.Zero, 11, leadFighterAngle, deployDelay);
            EnemyManager.AddEnemyShip(rightWingPos, Vector2.Zero, 11, leadFighterAngle, deployDelay);
            EffectsManager.AddIncomingEnemyArrow(incomingArrowPos, leadFighterAngle + DegToRad(180), deployDelay, isBatchSoundPlayer);
        }

        /// <summary>
        /// Same formation as AddFighterSquadron3Type1, except the lead is a type-12 ship.
        /// </summary>
        public void AddFighterSquadron3Type2(int sideToSpawn, int deployDelay, bool isBatchSoundPlayer)
        {
            Vector2 localSpawnPos = Vector2.Zero;
            Vector2 incomingArrowPos = Vector2.Zero;
            Vector2 leftWingPos = Vector2.Zero;
            Vector2 rightWingPos = Vector2.Zero;
            float leadFighterAngle = fighterSpawnAngle[sideToSpawn];

            if (sideToSpawn == 0)
            {
                localSpawnPos = new Vector2(random.Next(100, 1820), -50);
                incomingArrowPos = localSpawnPos;
                incomingArrowPos.Y = 10;
                leftWingPos = localSpawnPos + 80 * AngleToVector(leadFighterAngle + DegToRad(135.0f));
                rightWingPos = localSpawnPos + 80 * AngleToVector(leadFighterAngle - DegToRad(135.0f));
            }
            else if (sideToSpawn == 1)
            {
                localSpawnPos = new Vector2(1970, random.Next(100, 980));

                incomingArrowPos = localSpawnPos;
                incomingArrowPos.X = 1920 - 10;
                leftWingPos = localSpawnPos + 80 * AngleToVector(leadFighterAngle + DegToRad(135.0f));
                rightWingPos = localSpawnPos + 80 * AngleToVector(leadFighterAngle - DegToRad(135.0f));
            }
            else if (sideToSpawn == 2)
            {
                localSpawnPos = new Vector2(random.Next(100, 1820), 1130);

                incomingArrowPos = localSpawnPos;
                incomingArrowPos.Y = 1080 - 10;
                leftWingPos = localSpawnPos + 80 * AngleToVector(leadFighterAngle + DegToRad(135.0f));
                rightWingPos = localSpawnPos + 80 * AngleToVector(leadFighterAngle - DegToRad(135.0f));
            }
            else if (sideToSpawn == 3)
            {
                localSpawnPos = new Vector2(-50, random.Next(100, 980));

                incomingArrowPos = localSpawnPos;
                incomingArrowPos.X = 10;
                leftWingPos = localSpawnPos + 80 * AngleToVector(leadFighterAngle + DegToRad(135.0f));
                rightWingPos = localSpawnPos + 80 * AngleToVector(leadFighterAngle - DegToRad(135.0f));
            }

            EnemyManager.AddEnemyShip(localSpawnPos, Vector2.Zero, 12, leadFighterAngle, deployDelay);
            EnemyManager.AddEnemyShip(leftWingPos, Vector2.Zero, 11, leadFighterAngle, deployDelay);
            EnemyManager.AddEnemyShip(rightWingPos, Vector2.Zero, 11, leadFighterAngle, deployDelay);
            EffectsManager.AddIncomingEnemyArrow(incomingArrowPos, leadFighterAngle + DegToRad(180), deployDelay, isBatchSoundPlayer);
        }

        /// <summary>
        /// Five-ship V at a caller-given position and heading: a type-12 lead, then type-11 wings
        /// at 80 and 160 pixels along 135 degrees either side of the heading. No arrow effect is
        /// added here.
        /// </summary>
        public void AddFighterSquadron5Type1(Vector2 position, float angle, int deployDelay)
        {
            EnemyManager.AddEnemyShip(position, Vector2.Zero, 12, angle, deployDelay);
            Vector2 dirCurrent = AngleToVector(angle + DegToRad(135));
            EnemyManager.AddEnemyShip(position + 80 * dirCurrent, Vector2.Zero, 11, angle, deployDelay);
            Vector2 dirCurrent1 = AngleToVector(angle - DegToRad(135));
            EnemyManager.AddEnemyShip(position + 80 * dirCurrent1, Vector2.Zero, 11, angle, deployDelay);
            Vector2 dirCurrent2 = AngleToVector(angle + DegToRad(135));
            EnemyManager.AddEnemyShip(position + 160 * dirCurrent2, Vector2.Zero, 11, angle, deployDelay);
            Vector2 dirCurrent3 = AngleToVector(angle - DegToRad(135));
            EnemyManager.AddEnemyShip(position + 160 * dirCurrent3, Vector2.Zero, 11, angle, deployDelay);
        }

        /// <summary>
        /// Queues type-13 ships through AddEnemyShip with the current specialCondition, spaced
        /// evenly from startTime. The count grows with extra players and is truncated, while the
        /// spacing shrinks so the squad still spans interval times the base count. Example with a
        /// bonus of 0.5: a base of 4 UFOs, interval 3000 and two players give 6 UFOs 2000 apart,
        /// from start to start + 10000.
        /// </summary>
        private void SetUpUFOSquad(int interval, int startTime, float numberofUFOs)
        {
            int width = (int)(numberofUFOs * (1.0f + (Options.NumberOfPlayers - 1) * Options.UFONumbersBonusPercent));
            // When the count truncates to 0, the loop adds nothing, so this division's result is
            // never used.
            int gap1 = (int)(interval * numberofUFOs / width);

            for (int i = 0; i < width; i++)
            {
                EnemyManager.AddEnemyShip(new Vector2(-100, 0), new Vector2(-100, 0), 13, -100, startTime + gap1 * i, true, false, specialCondition);
            }
        }

        //Math Functions
        public float DegToRad(float degrees)
        {
            // Example: 135 degrees gives about 2.356 radians.
            return (float)(degrees * System.Math.PI / 180.0);
        }

        public float RadToDeg(float radians)
        {
            return (float)(radians * 180.0f / System.Math.PI);
        }

        /// <summary>
        /// Unit vector for a heading where 0 points up the screen (negative y, since screen y grows
        /// downward) and angles turn clockwise; 90 degrees gives (1, 0).
        /// </summary>
        public Vector2 AngleToVector(float angle)
        {
            return new Vector2((float)System.Math.Sin(angle), -(float)System.Math.Cos(angle));
        }

        /// <summary>
        /// Inverse of AngleToVector: Atan2(x, -y) gives 0 for (0, -1) and pi/2 for (1, 0), with
        /// results from -pi to pi.
        /// </summary>
        public float VectorToAngle(Vector2 vector)
        {
            return (float)System.Math.Atan2(vector.X, -vector.Y);
        }

        /// <summary>
        /// Speed here is just the vector's length; (3, 4) gives 5.
        /// </summary>
        public float VectorToSpeed(Vector2 vector)
        {
            return (vector.Length());
        }  
    }
}
