/*
 * Runs one story-mode level as a game screen through a four-state machine held in
 * CurrentGameState: Starting, Playing, then LevelBeaten or GameOver. Activate builds a fresh
 * StoryManager and InstructionManager, then loads and initializes the shared static managers
 * through this screen's ContentManager. Update advances the managers that suit the current state
 * and moves between states. HandleInput feeds controller input to players and weapons, and picks
 * the next screen once a countdown allows it. Draw renders the same managers plus the end-of-level
 * overlays. When a story save file is in use, the screen charges a provisional death per player at
 * level start and swaps in the real death count when the level ends, saving each time.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace World_Destroyers
{
    public class StoryScreen : GameStateManagement.GameScreen
    {
        /// <summary>
        /// Created in Activate on first load and unloaded in Unload; every manager's LoadContent
        /// receives it, so their assets share this screen's lifetime.
        /// </summary>
        private ContentManager content;

        /// <summary>
        /// gameFont draws the centred status and prompt messages; textFont draws the ships-lost
        /// panel in DrawDeathCount.
        /// </summary>
        private SpriteFont gameFont;
        private SpriteFont textFont;

        /// <summary>
        /// Frame drawn behind the ships-lost numbers, and only while a story save file is in use.
        /// </summary>
        Texture2D shipsLostFrameTexture;

        // Alpha value for pausing
        float pauseAlpha = 0f;

        // input constants
        GameStateManagement.InputAction pauseAction;

        #region Declarations

        /// <summary>
        /// Created fresh in each full activation; Update and Draw read its level flags (completion,
        /// lives, timer, race and mine hand-off) every frame.
        /// </summary>
        StoryManager StoryManager1;
        InstructionManager InstructionManager1;

        /// <summary>
        /// Level number given to the constructor; custom-level reloads pass -1. The LevelBeaten
        /// input path increments it before building the next briefing screen.
        /// </summary>
        int currentLevel;
        bool customLevelEnabled;

        /// <summary>
        /// A non-null value alone turns on customLevelEnabled in the constructor, whatever level
        /// number is passed.
        /// </summary>
        string requestedLevelFile;

        /// <summary>
        /// Passed to PlayerManager.Initialize; retries and custom reloads construct the screen with
        /// false.
        /// </summary>
        bool isNewGame;

        /// <summary>
        /// Sum of Deaths over the non-null players, filled in only by UpdateSaveStoryFile when a
        /// story file is in use; it stays zero until then.
        /// </summary>
        int numberOfDeathsThisLevel;

        public StoryScreen.GameStates CurrentGameState;

        /// <summary>
        /// Milliseconds left before the end-of-level prompt unlocks. It starts at
        /// MissionClearedInterval, is reset to MissionFailedInterval on failure, and also selects
        /// the fade phase in LevelClearedSequence.
        /// </summary>
        float GameOverTimer;
        const int MissionClearedInterval = 4000;
        const int MissionFailedInterval = 3000;

        /// <summary>
        /// Each flag is set once GameOverTimer reaches zero. CanAdvance gates continue input in
        /// LevelBeaten and CanQuit gates retry and back input in GameOver; each also gates its
        /// prompt in Draw.
        /// </summary>
        bool CanQuit;
        bool CanAdvance;

        string WinningPlayerName;

        /// <summary>
        /// True until the first Starting update that does not hand off to a race or mine screen;
        /// that update starts the level music.
        /// </summary>
        public bool isFirstRun;

        /// <summary>
        /// Latch so the end-of-level save, medal check, record check and achievement pass run once
        /// per level instead of every frame.
        /// </summary>
        bool checkIfMedalOrHighScoreEarnedAndDeaths;
        bool isNewHighScoreSet;

        /// <summary>
        /// Story death total read in Activate before PrepDeathsSaveStoryFile adds its provisional
        /// per-player charge, so this value excludes that charge.
        /// </summary>
        int deathsAtStartOfLevel;

        #endregion

        /// <summary>
        /// Milliseconds spent in Activate, computed from DateTime ticks.
        /// </summary>
        long loadTime;

        /// <summary>
        /// Constructing the screen changes global Options for story play (story mode, coop on,
        /// wrap-around walls), so every manager this screen drives sees those settings.
        /// </summary>
        public StoryScreen(int level, bool isnewgame = true, string requestedLevelFileEntry = null)
        {
            ScreenName = "StoryScreen";
            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            // input constants
            pauseAction = new GameStateManagement.InputAction(
                   new[] { Buttons.Start, Buttons.Back }, new[] { Keys.Escape }, true);

            currentLevel = level;

            requestedLevelFile = requestedLevelFileEntry;

            if (requestedLevelFile != null)
            {
                customLevelEnabled = true;
            }

            isNewGame = isnewgame;

            Options.CurrentGameMode = Options.GameModes.Story;

            Options.CoopMode = true;
            Options.CurrentWallMode = Options.WallModes.WrapAround;
        }


        /// <summary>
        /// Loading is skipped when instancePreserved is true, so a preserved instance keeps its
        /// managers and state; loadTime is measured either way.
        /// </summary>
        public override void Activate(bool instancePreserved)
        {
            long clockStart = DateTime.Now.Ticks;

            if (!instancePreserved)
            {
                // The null check keeps a single ContentManager for this screen across activations.
                if (content == null)
                    content = new ContentManager(ScreenManager.Game.Services, "Content");

                // Stops sounds left over from the previous screen before this level's music starts
                // in Update.
                AudioManager.StopAllSounds();

                gameFont = content.Load<SpriteFont>("Fonts/menufont");
                textFont = content.Load<SpriteFont>("Fonts/textfont");

                shipsLostFrameTexture = content.Load<Texture2D>("Textures/MenuFrames/shipsLostFrame");

                //this works better here than in LoadContent
                StoryManager1 = new StoryManager();
                // This default instance is replaced just below by one keyed to the level, or to
                // set 1 for a custom level.
                InstructionManager1 = new InstructionManager();

                if (customLevelEnabled)
                {
                    InstructionManager1 = new InstructionManager(1);
                }
                else
                {
                    InstructionManager1 = new InstructionManager(currentLevel);
                }

                // Every LoadContent call runs before any Initialize call, and InitializeNextLevel
                // runs only after all managers are initialized.
                PlayerManager.LoadContent(content, true);
                StoryManager1.LoadContent(content);
                InstructionManager1.LoadContent(content, false, false);
                EnemyManager.LoadContent(content);
                WeaponsManager.LoadContent(content);
                ScoreBoardManager.LoadContent(content);
                PowerUpManager.LoadContent(content);
                EffectsManager.LoadContent(content);
                BackgroundManager.LoadContent(content);
                ParticleEffectManager.LoadContent(content);

                // isNewGame reaches PlayerManager here; retries pass false.
                PlayerManager.Initialize(isNewGame);
                StoryManager1.Initialize(currentLevel, requestedLevelFile);
                InstructionManager1.Initialize();
                EnemyManager.Initialize();
                WeaponsManager.Initialize();
                ScoreBoardManager.InitializeStoryMode();
                PowerUpManager.Initialize();
                EffectsManager.Initialize();
                BackgroundManager.Initialize(currentLevel);
                ParticleEffectManager.Initialize();

                StoryManager1.InitializeNextLevel();

                // Starts the countdown at the mission-cleared length; a failure in Update
                // overwrites it with MissionFailedInterval.
                GameOverTimer = MissionClearedInterval;
                CanQuit = false;
                CanAdvance = false;

                // Starting lasts until the next HandleInput pass, which switches to Playing.
                CurrentGameState = GameStates.Starting;

                isFirstRun = true;

                checkIfMedalOrHighScoreEarnedAndDeaths = false;
                isNewHighScoreSet = false;

                // Must be read before PrepDeathsSaveStoryFile adds one death per player; swapping
                // the two steps would count the provisional charge as deaths from earlier levels.
                if (StoryValues.IsPlayingStoryFile == true)
                {
                    deathsAtStartOfLevel = StoryValues.CurrentStoryDeaths;
                }

                PrepDeathsSaveStoryFile();

                // Resets game timing so the time spent loading is not reported as elapsed time on
                // the first update.
                ScreenManager.Game.ResetElapsedTime();
            }

            // Ticks are 100-nanosecond units, so dividing by TicksPerMillisecond gives whole
            // milliseconds; 25,000,000 ticks become 2500.
            loadTime = (DateTime.Now.Ticks - clockStart) / TimeSpan.TicksPerMillisecond;
        }


        public override void Deactivate()
        {
            base.Deactivate();
        }

        /// <summary>
        /// Clears the audio manager's currently-playing record, then releases every asset loaded
        /// through content, including those the static managers loaded in Activate.
        /// </summary>
        public override void Unload()
        {
            AudioManager.ClearCurrentlyPlaying();

            content.Unload();
        }


        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Passing false as coveredByOtherScreen keeps the base screen from transitioning off
            // while the pause menu covers it. The real flag still drives pauseAlpha, which moves
            // by 1/8 per update, so a full fade takes eight updates.
            base.Update(gameTime, otherScreenHasFocus, false);

            // Gradually fade in or out depending on whether we are covered by the pause screen.
            if (coveredByOtherScreen)
                pauseAlpha = Math.Min(pauseAlpha + 1f / 8, 1);
            else
                pauseAlpha = Math.Max(pauseAlpha - 1f / 8, 0);

            // IsActive comes from the base screen, so the level freezes while another screen has
            // focus or while this one transitions off.
            if (IsActive)
            {
                switch (CurrentGameState)
                {
                    // A race or mine level is not played here: LoadingScreen replaces this screen
                    // with RaceScreen or MineScreen. Otherwise the first pass starts the level
                    // music. Managers update with spawn flags of false, and there is no power-up,
                    // collision or particle update in this state.
                    case (GameStates.Starting):

                        if (StoryManager1.LoadRaceLevel == true)
                        {
                            LoadingScreen.Load(ScreenManager, true, PlayerIndex.One, new RaceScreen(StoryManager1.CurrentLevel, StoryManager1.RaceToLoad));
                        }
                        else if (StoryManager1.LoadMineLevel == true)
                        {
                            LoadingScreen.Load(ScreenManager, true, PlayerIndex.One, new MineScreen(StoryManager1.CurrentLevel, StoryManager1.MineToLoad));
                        }
                        else if (isFirstRun == true)
                        {
                            isFirstRun = false;

                            AudioManager.PlayLevelMusic(StoryManager1.CurrentLevel);
                        }

                        StoryManager1.Update(gameTime, false);
                        InstructionManager1.UpdateTipText(gameTime);
                        PlayerManager.Update(gameTime);
                        EnemyManager.Update(gameTime, false);
                        WeaponsManager.Update(gameTime);
                        EffectsManager.Update(gameTime, false);
                        BackgroundManager.Update(gameTime);

                        AudioManager.Update();

                        break;

                    // Options.hasPlayerSpawned gates the story, enemy, power-up and effects
                    // updates, so they hold still until a player is in play.
                    case (GameStates.Playing):

                        StoryManager1.Update(gameTime, Options.hasPlayerSpawned);
                        InstructionManager1.UpdateTipText(gameTime);
                        PlayerManager.Update(gameTime);
                        EnemyManager.Update(gameTime, Options.hasPlayerSpawned);
                        PowerUpManager.Update(gameTime, Options.hasPlayerSpawned);
                        WeaponsManager.Update(gameTime);
                        CollisionManager.Update(gameTime);
                        ParticleEffectManager.Update(gameTime);
                        EffectsManager.Update(gameTime, Options.hasPlayerSpawned);
                        BackgroundManager.Update(gameTime);

                        AudioManager.Update();

                        // Completion is checked before failure. When both hold in the same frame,
                        // the failure branch runs last and the state ends as GameOver.
                        if (StoryManager1.isLevelComplete == true)
                        {
                            AudioManager.PlaySound("missionClearSound1", true);

                            CurrentGameState = GameStates.LevelBeaten;
                        }

                        // Normal levels fail only when no lives remain; timed levels also fail
                        // when the time runs out. Either path sets the shorter 3000 ms countdown.
                        if ((StoryManager1.isNormalLevel == true) && (StoryManager1.NoLivesRemaining == true))
                        {
                            GameOverTimer = MissionFailedInterval;
                            AudioManager.PlaySound("missionFailedSound1", true);

                            CurrentGameState = GameStates.GameOver;
                        }
                        else if ((StoryManager1.isTimedLevel == true) && ((StoryManager1.isTimeUp == true) || (StoryManager1.NoLivesRemaining == true)))
                        {
                            GameOverTimer = MissionFailedInterval;
                            AudioManager.PlaySound("missionFailedSound1", true);

                            CurrentGameState = GameStates.GameOver;
                        }

                        break;

                    // Play keeps running after success, but enemies, power-ups and effects are
                    // updated as if no player has spawned, and tip text is no longer updated.
                    case (GameStates.LevelBeaten):

                        StoryManager1.Update(gameTime, Options.hasPlayerSpawned);
                        PlayerManager.Update(gameTime);
                        EnemyManager.Update(gameTime, false);
                        PowerUpManager.Update(gameTime, false);
                        WeaponsManager.Update(gameTime);
                        CollisionManager.Update(gameTime);
                        ParticleEffectManager.Update(gameTime);
                        EffectsManager.Update(gameTime, false); 
                        BackgroundManager.Update(gameTime);

                        AudioManager.Update();

                        // First LevelBeaten frame only: save deaths and progress, check medals,
                        // check time records, then run achievement tracking.
                        if (checkIfMedalOrHighScoreEarnedAndDeaths == false)
                        {
                            UpdateSaveStoryFile(true);

                            StoryManager1.CheckMedalProgress(currentLevel, -1f, 0);

                            // Time records are checked only for timed levels whose
                            // TimedLevelNumber is below 7; the result decides whether
                            // DrawHighScoreMessage runs.
                            if (StoryManager1.isTimedLevel == true && StoryManager1.TimedLevelNumber < 7)
                            {
                                isNewHighScoreSet = HighScoreManager.FindIfTimeRecordSet(StoryManager1.LevelTimer, StoryManager1.TimedLevelNumber);
                            }

                            checkIfMedalOrHighScoreEarnedAndDeaths = true;

                            AchievementManager.AchievementTracker();
                        }

                        // Counts down from 4000 ms; at 16 ms per frame, CanAdvance turns on after
                        // 250 frames.
                        GameOverTimer -= gameTime.ElapsedGameTime.Milliseconds;

                        if (GameOverTimer <= 0)
                        {
                            CanAdvance = true;
                        }

                        break;

                    // Unlike LevelBeaten, StoryManager1 is not updated here. The save runs with
                    // isLevelBeaten false, so the stored story level does not advance.
                    case (GameStates.GameOver):

                        PlayerManager.Update(gameTime);
                        EnemyManager.Update(gameTime, false);
                        PowerUpManager.Update(gameTime, false);
                        WeaponsManager.Update(gameTime);
                        CollisionManager.Update(gameTime);
                        ParticleEffectManager.Update(gameTime);
                        EffectsManager.Update(gameTime, false);
                        BackgroundManager.Update(gameTime);

                        AudioManager.Update();

                        if (checkIfMedalOrHighScoreEarnedAndDeaths == false)
                        {
                            UpdateSaveStoryFile(false);

                            checkIfMedalOrHighScoreEarnedAndDeaths = true;
                        }

                        // Counts down from MissionFailedInterval, so CanQuit turns on after about
                        // 3000 ms of game time.
                        GameOverTimer -= gameTime.ElapsedGameTime.Milliseconds;
                        
                        if (GameOverTimer <= 0)
                        {
                            CanQuit = true;
                        }

                        break;
                }
            }
        }


        /// <summary>
        /// The pause check runs in every state, then the state switch decides what the rest of the
        /// input means. Only gamepad slot 0 is watched for disconnection.
        /// </summary>
        public override void HandleInput(GameTime gameTime, GameStateManagement.InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // The game pauses either if the user presses the pause button, for story mode customs, 
            //or if they unplug the active gamepad. This requires us to
            // keep track of whether a gamepad was ever plugged in, because
            // we don't want to pause on PC if they are playing with a keyboard.

            PlayerIndex returnedPlayer;

            int playerIndex = 0;

            KeyboardState currentKeyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState currentGamePadState = input.CurrentGamePadStates[playerIndex];

            // True when pad 0 is not connected now but was connected earlier, so keyboard-only
            // play never triggers it.
            bool gamePadDisconnected = !currentGamePadState.IsConnected &&
                                        input.GamePadWasConnected[playerIndex];

            if (pauseAction.Evaluate(input, ControllingPlayer, out returnedPlayer) || gamePadDisconnected)
            {
                bool retry = false;
                bool advance = false;

                // Retry is offered before the player has spawned or after failure; advance is
                // offered after success or failure.
                if (Options.hasPlayerSpawned == false || (CurrentGameState == GameStates.GameOver))
                {
                    retry = true;
                }

                if (CurrentGameState == GameStates.LevelBeaten || (CurrentGameState == GameStates.GameOver))
                {
                    advance = true;
                }

                // The custom-level flag, name and file given to the pause menu come from
                // StoryManager1, not from this screen's own fields.
                ScreenManager.AddScreen(new PauseMenuScreen(currentLevel, -1, false, false, retry, advance, false, StoryManager1.customLevelEnabled, StoryManager1.customLevelName, StoryManager1.requestedLevelFile), ControllingPlayer);
            }

            // This switch still runs on the frame the pause menu is added, so that frame's input
            // also reaches players and weapons.
            switch (CurrentGameState)
            {
                // Any input pass in Starting moves to Playing and clears isLevelComplete, so a
                // completion flag left from initialization cannot end the level at once.
                case (GameStates.Starting):

                    CurrentGameState = GameStates.Playing;
                    StoryManager1.isLevelComplete = false;                    

                    break;

                case (GameStates.Playing):

                    // Players are walked from last to first. Each player's list position doubles
                    // as its gamepad index, while all players share the keyboard and mouse state
                    // from slot 0, so PlayerList must not be longer than the input state's gamepad
                    // arrays.
                    for (int playerIndex2 = (PlayerManager.PlayerList.Count - 1); playerIndex2 >= 0; playerIndex2--)
                    {
                        if (PlayerManager.PlayerList[playerIndex2] != null)
                        {
                            PlayerManager.PlayerList[playerIndex2].HandleControllerInput(input.CurrentGamePadStates[playerIndex2], input.LastGamePadStates[playerIndex2],
                        input.CurrentKeyboardStates[0], input.LastKeyboardStates[0], input.CurrentMouseState, input.LastMouseState, gameTime, Vector2.Zero, -1.0f);

                            WeaponsManager.HandleControllerInput(input.CurrentGamePadStates[playerIndex2], input.LastGamePadStates[playerIndex2],
                        input.CurrentKeyboardStates[0], input.LastKeyboardStates[0], input.CurrentMouseState, input.LastMouseState, PlayerManager.PlayerList[playerIndex2], gameTime);
                        }
                    }
                    break;

                case (GameStates.LevelBeaten):

                    for (int playerIndex2 = (PlayerManager.PlayerList.Count - 1); playerIndex2 >= 0; playerIndex2--)
                    {
                        if (PlayerManager.PlayerList[playerIndex2] != null)
                        {
                            PlayerManager.PlayerList[playerIndex2].HandleControllerInput(input.CurrentGamePadStates[playerIndex2], input.LastGamePadStates[playerIndex2],
                        input.CurrentKeyboardStates[0], input.LastKeyboardStates[0], input.CurrentMouseState, input.LastMouseState, gameTime, Vector2.Zero, -1.0f);

                            WeaponsManager.HandleControllerInput(input.CurrentGamePadStates[playerIndex2], input.LastGamePadStates[playerIndex2],
                        input.CurrentKeyboardStates[0], input.LastKeyboardStates[0], input.CurrentMouseState, input.LastMouseState, PlayerManager.PlayerList[playerIndex2], gameTime);
                        }
                    }

                    // Continue input is ignored until the 4000 ms countdown in Update sets
                    // CanAdvance.
                    if (CanAdvance == true)
                    {
                        for (int playerIndex2 = (PlayerManager.PlayerList.Count - 1); playerIndex2 >= 0; playerIndex2--)
                        {
                            if (PlayerManager.PlayerList[playerIndex2] != null)
                            {
                                if (PlayerManager.PlayerList[playerIndex2].HandleIsAPressed(input.CurrentGamePadStates[playerIndex2],
                                    input.LastGamePadStates[playerIndex2],
                                    input.CurrentKeyboardStates[0],
                                    input.LastKeyboardStates[0]))
                                {
                                    // Destination order: a custom level replays its file; level 40
                                    // goes to EndStoryScreen; 60 and above returns to the
                                    // challenge level select; 7 and above in demo mode shows
                                    // credits; anything else goes to the next briefing. Outside
                                    // demo mode, currentLevel 12 loads BriefingScreen(13).
                                    if (customLevelEnabled == true)
                                    {
                                        LoadingScreen.Load(ScreenManager, true, null, new StoryScreen(-1, false, requestedLevelFile));
                                    }
                                    else if (currentLevel == 40)
                                    {
                                        LoadingScreen.Load(ScreenManager, true, null, new EndStoryScreen());
                                    }
                                    else if (currentLevel >= 60)
                                    {
                                        LoadingScreen.Load(ScreenManager, true, null, new BackgroundMenuScreen(), new MainMenuScreen(), new StoryModeMenuScreen(), new LevelSelectMenuScreen(LevelSelectMenuScreen.Modes.Challenge));
                                    }
                                    else if ((currentLevel >= 7) && (Options.IsDemoMode == true))
                                    {
                                        LoadingScreen.Load(ScreenManager, true, null, new CreditsScreen(false));
                                    }
                                    else
                                    {
                                        currentLevel += 1;

                                        LoadingScreen.Load(ScreenManager, true, null, new BriefingScreen(currentLevel, null));
                                        // Returns at once after the briefing load so no later
                                        // player in the loop is checked; the other branches keep
                                        // looping.
                                        return;
                                    }
                                }
                                else if (PlayerManager.PlayerList[playerIndex2].HandleIsBPressed(input.CurrentGamePadStates[playerIndex2],
                                    input.LastGamePadStates[playerIndex2],
                                    input.CurrentKeyboardStates[0],
                                    input.LastKeyboardStates[0]))
                                {
                                    // B only acts for custom levels, where it returns to the
                                    // custom level select; for story levels it does nothing here.
                                    if (customLevelEnabled == true)
                                    {
                                        LoadingScreen.Load(ScreenManager, true, null, new BackgroundMenuScreen(), new MainMenuScreen(), new StoryModeMenuScreen(), new LevelSelectMenuScreen(LevelSelectMenuScreen.Modes.Custom));
                                    }
                                }
                            }
                        }
                    }

                    break;

                case (GameStates.GameOver):

                    for (int playerIndex2 = (PlayerManager.PlayerList.Count - 1); playerIndex2 >= 0; playerIndex2--)
                    {
                        if (PlayerManager.PlayerList[playerIndex2] != null)
                        {
                            PlayerManager.PlayerList[playerIndex2].HandleControllerInput(input.CurrentGamePadStates[playerIndex2], input.LastGamePadStates[playerIndex2],
                        input.CurrentKeyboardStates[0], input.LastKeyboardStates[0], input.CurrentMouseState, input.LastMouseState, gameTime, Vector2.Zero, -1.0f);

                            WeaponsManager.HandleControllerInput(input.CurrentGamePadStates[playerIndex2], input.LastGamePadStates[playerIndex2],
                        input.CurrentKeyboardStates[0], input.LastKeyboardStates[0], input.CurrentMouseState, input.LastMouseState, PlayerManager.PlayerList[playerIndex2], gameTime);
                        }
                    }

                    // Retry and menu input is ignored until CanQuit is set after the 3000 ms
                    // countdown.
                    if (CanQuit == true)
                    {
                        for (int playerIndex2 = (PlayerManager.PlayerList.Count - 1); playerIndex2 >= 0; playerIndex2--)
                        {
                            if (PlayerManager.PlayerList[playerIndex2] != null)
                            {
                                if (PlayerManager.PlayerList[playerIndex2].HandleIsAPressed(input.CurrentGamePadStates[playerIndex2],
                                    input.LastGamePadStates[playerIndex2],
                                    input.CurrentKeyboardStates[0],
                                    input.LastKeyboardStates[0]))
                                {
                                    // A retries: a custom level reloads its file, and a story
                                    // level rebuilds this same level with isnewgame false.
                                    if (customLevelEnabled == true)
                                    {
                                        LoadingScreen.Load(ScreenManager, true, null, new StoryScreen(-1, false, requestedLevelFile));
                                    }
                                    else
                                    {
                                        LoadingScreen.Load(ScreenManager, true, null, new StoryScreen(currentLevel, false));
                                    }
                                }
                                else if (PlayerManager.PlayerList[playerIndex2].HandleIsBPressed(input.CurrentGamePadStates[playerIndex2],
                                   input.LastGamePadStates[playerIndex2],
                                   input.CurrentKeyboardStates[0],
                                   input.LastKeyboardStates[0]))
                                {
                                    // B leaves: custom levels return to the custom level select,
                                    // and story levels return to the main menu.
                                    if (customLevelEnabled == true)
                                    {
                                        LoadingScreen.Load(ScreenManager, true, null, new BackgroundMenuScreen(), new MainMenuScreen(), new StoryModeMenuScreen(), new LevelSelectMenuScreen(LevelSelectMenuScreen.Modes.Custom));
                                    }
                                    else
                                    {
                                        LoadingScreen.Load(ScreenManager, true, null, new BackgroundMenuScreen(), new MainMenuScreen());
                                    }
                                }
                            }
                        }
                    }

                    break;
            }
        }


        /// <summary>
        /// SpriteSortMode.BackToFront sorts by layer depth, so the call order below does not decide
        /// what ends up on top. Every call goes through one batch scaled by ScreenManager.Scale.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            GraphicsDevice device = ScreenManager.GraphicsDevice;

            // Clears only the colour target to black; depth and stencil are left as they are.
            device.Clear(ClearOptions.Target, Color.Black, 0,0);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;           
            
            spriteBatch.Begin(SpriteSortMode.BackToFront, null, null, null, null, null, ScreenManager.Scale);

            // Achievement pop-ups are drawn in every state.
            AchievementManager.DrawEarnedAchievements(spriteBatch, gameTime);

            switch (CurrentGameState)
            {
                case(GameStates.Starting):

                    // Only achievements are drawn while a race or mine screen is being loaded in
                    // place of this one.
                    if ((StoryManager1.LoadRaceLevel == false) && (StoryManager1.LoadMineLevel == false))
                    {
                        StoryManager1.Draw(spriteBatch, false);
                        InstructionManager1.DrawTipText(spriteBatch);
                        PlayerManager.Draw(spriteBatch);
                        EnemyManager.Draw(spriteBatch);
                        EffectsManager.Draw(spriteBatch);
                        BackgroundManager.Draw(spriteBatch);
                    }

                    break;

                case (GameStates.Playing):

                    PowerUpManager.Draw(spriteBatch);
                    ParticleEffectManager.Draw(spriteBatch);
                    WeaponsManager.Draw(spriteBatch);
                    PlayerManager.Draw(spriteBatch);
                    EnemyManager.Draw(spriteBatch);
                    StoryManager1.Draw(spriteBatch, false);
                    InstructionManager1.DrawTipText(spriteBatch);
                    EffectsManager.Draw(spriteBatch);
                    BackgroundManager.Draw(spriteBatch);

                    break;

                case (GameStates.LevelBeaten):
                    
                    // LevelClearedSequence chooses between the banner and the stats from
                    // GameOverTimer.
                    LevelClearedSequence(spriteBatch);
                    PowerUpManager.Draw(spriteBatch);
                    ParticleEffectManager.Draw(spriteBatch);
                    WeaponsManager.Draw(spriteBatch);
                    PlayerManager.Draw(spriteBatch);
                    EnemyManager.Draw(spriteBatch);
                    StoryManager1.Draw(spriteBatch, true);
                    EffectsManager.Draw(spriteBatch);
                    BackgroundManager.Draw(spriteBatch);

                    // The record message appears as soon as the check in Update finds a record;
                    // the continue prompt waits for CanAdvance.
                    if (isNewHighScoreSet == true)
                    {
                        DrawHighScoreMessage(spriteBatch);
                    }

                    if (CanAdvance == true)
                    {
                        DrawLevelBeatenMessages(spriteBatch);
                    }

                    break;

                case(GameStates.GameOver):

                    LevelFailedSequence(spriteBatch);
                    PowerUpManager.Draw(spriteBatch);
                    ParticleEffectManager.Draw(spriteBatch);
                    WeaponsManager.Draw(spriteBatch);
                    PlayerManager.Draw(spriteBatch);
                    EnemyManager.Draw(spriteBatch);
                    StoryManager1.Draw(spriteBatch, true);
                    EffectsManager.Draw(spriteBatch);
                    BackgroundManager.Draw(spriteBatch);

                    DrawGameOverMessages(spriteBatch);

                    break;
            }

            spriteBatch.End();

            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0 || pauseAlpha > 0)
            {
                // When fully transitioned on (TransitionAlpha 1) and fully paused (pauseAlpha 1),
                // this gives Lerp(0, 1, 0.5) = 0.5, a half darkening. While only transitioning,
                // the darkening is 1 - TransitionAlpha.
                float alpha = MathHelper.Lerp(1f - TransitionAlpha, 1f, pauseAlpha / 2);

                ScreenManager.FadeBackBufferToBlack(alpha);
            }
        }


        /// <summary>
        /// Both fades start at 0 and step once per Draw call rather than by elapsed time, so fade
        /// speed follows the frame rate. The cleared and failed sequences share
        /// missionClearFadeAmount.
        /// </summary>
        float missionClearFadeAmount;
        float statsFadeAmount;

        private void LevelClearedSequence(SpriteBatch spriteBatch)
        {
            // Phases by GameOverTimer, which starts at 4000. At 3000 and above the banner fades in
            // by 0.03 per draw; from 1500 to 3000 it holds; from 1000 to 1500 it fades out by 0.1
            // per draw. Below 1000 the banner is dropped and the stats fade in.
            if (GameOverTimer >= 1000f)
            {
                if (GameOverTimer >= MissionFailedInterval)
                {
                    missionClearFadeAmount += 0.030f;

                    if (missionClearFadeAmount > 1.0f)
                    {
                        missionClearFadeAmount = 1.0f;
                    }
                }
                else if (GameOverTimer < 1500f)
                {
                    missionClearFadeAmount -= 0.100f;

                    if (missionClearFadeAmount < 0.0f)
                    {
                        missionClearFadeAmount = 0.0f;
                    }
                }

                // Centred on (960, 400) by using half the texture size as origin, at layer depth
                // 0.1.
                spriteBatch.Draw(Resources.MissionClearTexture, new Vector2((960), (400)), null, (Color.White * missionClearFadeAmount), 0.0f,
                    new Vector2((Resources.MissionClearTexture.Width / 2), (Resources.MissionClearTexture.Height / 2)), 1, SpriteEffects.None, 0.100f);
            }
            else
            {
                // At 0.05 per draw, the stats reach full opacity after 20 draws.
                statsFadeAmount += 0.05f;

                if (statsFadeAmount > 1.0f)
                {
                    statsFadeAmount = 1.0f;
                }

                DrawDeathCount(spriteBatch, statsFadeAmount);

                ScoreBoardManager.DrawStoryModeStats(spriteBatch, statsFadeAmount);
            }
        }


        /// <summary>
        /// Fades the failure banner and the death count in together by 0.05 per draw, reaching full
        /// opacity after 20 draws; there is no fade-out phase.
        /// </summary>
        private void LevelFailedSequence(SpriteBatch spriteBatch)
        {
            missionClearFadeAmount += 0.05f;

                if (missionClearFadeAmount > 1.0f)
                {
                    missionClearFadeAmount = 1.0f;
                }

                spriteBatch.Draw(Resources.MissionFailedTexture, new Vector2((960), (400)), null, (Color.White * missionClearFadeAmount), 0.0f,
                    new Vector2((Resources.MissionFailedTexture.Width / 2), (Resources.MissionFailedTexture.Height / 2)), 1, SpriteEffects.None, 0.100f);

                DrawDeathCount(spriteBatch, missionClearFadeAmount);
        }

        /// <summary>
        /// Draws only when a story file is in use, as three rows: deaths before this level, deaths
        /// this level, and their sum. With 10 before and 3 this level, it shows 10, "  3" and 13.
        /// </summary>
        private void DrawDeathCount(SpriteBatch spriteBatch, float fadeAmount = 1.0f)
        {
            int deathTotal;

            deathTotal = numberOfDeathsThisLevel + deathsAtStartOfLevel;
            
            if (StoryValues.IsPlayingStoryFile == true)
            {
                //this is to make the number seem more centralized on the counter label
                string viewableNumberOfDeathsThisLevel = numberOfDeathsThisLevel.ToString();

                // Counts of 9 or less get two leading spaces; counts of 10 and up are drawn as
                // they are.
                if (numberOfDeathsThisLevel <= 9)
                {
                    viewableNumberOfDeathsThisLevel = "  " + numberOfDeathsThisLevel.ToString();
                }

                spriteBatch.Draw(shipsLostFrameTexture, 
                    new Vector2(5f, 495f),
                    null,
                    (Color.White * fadeAmount),
                    0.0f,
                    Vector2.Zero,
                    1.0f,
                    SpriteEffects.None,
                    0.001f);

                // The newlines line each number up with one of the three label lines drawn at
                // x=20.
                string numbers = deathsAtStartOfLevel.ToString() + "\n" + viewableNumberOfDeathsThisLevel +"\n" + deathTotal.ToString();

                spriteBatch.DrawString(textFont, "Ships Lost \nThis Mission \nTotal",
                    new Vector2(20f, 500f),
                    (Color.Aqua * fadeAmount), 0, Vector2.Zero, 1.2f, SpriteEffects.None, 0f);

                spriteBatch.DrawString(textFont, numbers,
                    new Vector2(280f, 500f),
                    (Color.Aqua * fadeAmount), 0, Vector2.Zero, 1.2f, SpriteEffects.None, 0f);
            }
        }

        /// <summary>
        /// Drawn only after the LevelBeaten check in Update finds a new time record.
        /// </summary>
        private void DrawHighScoreMessage(SpriteBatch spriteBatch)
        {
            string newHighScoreMessage = "New Time Record Set!";

            spriteBatch.DrawString(gameFont, newHighScoreMessage,
                new Vector2((5f), 740), Color.White, 0, Vector2.Zero, 1.2f, SpriteEffects.None, 0.100f);
        }

        /// <summary>
        /// Chooses the continue prompt that matches a destination HandleInput can load on A: demo
        /// credits, custom replay, ending, level select or next mission. Each prompt is centred at
        /// x=960, y=1000 using half its measured width as origin.
        /// </summary>
        private void DrawLevelBeatenMessages(SpriteBatch spriteBatch)
        {
            if ((currentLevel >= 7) && (Options.IsDemoMode == true))
            {
                spriteBatch.DrawString(gameFont, Info.ThanksForPlayingDemoString,
                    new Vector2((960), (1000)),
                    Color.White, 0, new Vector2((gameFont.MeasureString(Info.ThanksForPlayingDemoString).X / 2), 0),
                    1.5f, SpriteEffects.None, 0.100f);
            }
            else if (customLevelEnabled == true)
            {
                spriteBatch.DrawString(gameFont, Info.CustomLevelOverString,
                    new Vector2((960), (1000)),
                    Color.White, 0, new Vector2((gameFont.MeasureString(Info.CustomLevelOverString).X / 2), 0),
                    1.5f, SpriteEffects.None, 0.100f);
            }
            else if (currentLevel == 40)
            {
                spriteBatch.DrawString(gameFont, Info.ContinueToEndingString,
                    new Vector2((960), (1000)),
                    Color.White, 0, new Vector2((gameFont.MeasureString(Info.ContinueToEndingString).X / 2), 0),
                    1.5f, SpriteEffects.None, 0.100f);
            }
            else if (currentLevel >= 60)
            {
                spriteBatch.DrawString(gameFont, Info.ContinueToLevelSelectString,
                    new Vector2((960), (1000)),
                    Color.White, 0, new Vector2((gameFont.MeasureString(Info.ContinueToLevelSelectString).X / 2), 0),
                    1.5f, SpriteEffects.None, 0.100f);
            }
            else
            {
                spriteBatch.DrawString(gameFont, Info.ContinueToNextMissionString,
                    new Vector2((960), (1000)),
                    Color.White, 0, new Vector2((gameFont.MeasureString(Info.ContinueToNextMissionString).X / 2), 0),
                    1.5f, SpriteEffects.None, 0.100f);
            }
        }

        private void DrawGameOverMessages(SpriteBatch spriteBatch)
        {
            // "Time Expired" appears only when a timed level ran out of time with lives left;
            // every other failure reads "No Ships Remaining".
            if ((StoryManager1.isTimedLevel == true) && (StoryManager1.isTimeUp == true) && (StoryManager1.NoLivesRemaining == false))
            {
                string pressButton = "Time Expired";

                spriteBatch.DrawString(gameFont, pressButton,
                    new Vector2((960), (840)),
                    Color.White, 0, new Vector2((gameFont.MeasureString(pressButton).X / 2), 0),
                    1.5f, SpriteEffects.None, 0f);
            }
            else
            {
                string pressButton = "No Ships Remaining";

                spriteBatch.DrawString(gameFont, pressButton,
                    new Vector2((960), (840)),
                    Color.White, 0, new Vector2((gameFont.MeasureString(pressButton).X / 2), 0),
                    1.5f, SpriteEffects.None, 0f);
            }

            // Custom levels show one line at y=1000; story levels show the retry and back-to-menu
            // lines at y=940 and y=980.
            if (CanQuit == true)
            {
                if (customLevelEnabled == true)
                {
                    spriteBatch.DrawString(gameFont, Info.CustomLevelOverString,
                    new Vector2((960), (1000)),
                    Color.White, 0, new Vector2((gameFont.MeasureString(Info.CustomLevelOverString).X / 2), 0),
                    1.5f, SpriteEffects.None, 0.100f);
                }
                else
                {
                    spriteBatch.DrawString(gameFont, Info.RetryMissionString,
                    new Vector2((960), (940)),
                    Color.White, 0, new Vector2((gameFont.MeasureString(Info.RetryMissionString).X / 2), 0),
                    1.5f, SpriteEffects.None, 0.100f);
                    
                    spriteBatch.DrawString(gameFont, Info.BackToMenuString,
                    new Vector2((960), (980)),
                    Color.White, 0, new Vector2((gameFont.MeasureString(Info.BackToMenuString).X / 2), 0),
                    1.5f, SpriteEffects.None, 0.100f);
                }
            }
        }


        /// <summary>
        /// Charges one provisional death per player and saves at once, but not when the level hands
        /// off to a race or mine screen. With two players and 10 stored deaths, 12 is saved.
        /// </summary>
        private void PrepDeathsSaveStoryFile()
        {
            if (StoryValues.IsPlayingStoryFile == true)
            {
                if ((StoryManager1.LoadRaceLevel == false) && (StoryManager1.LoadMineLevel == false))
                {
                   
                //this is an interesting effect - if you exit mid-level, the deaths are reset and the level can be replayed
                //decided to keep                    
                StoryValues.CurrentStoryDeaths = StoryValues.CurrentStoryDeaths + Options.NumberOfPlayers;

                FileIO.SaveStorySaveFile(StoryValues.CurrentSaveFileUsed, false);
                }
            }
        }

        /// <summary>
        /// Swaps the provisional charge for the real count, so Options.NumberOfPlayers must match
        /// the value used at level start. With two players, a saved 12 (10 plus the charge) and 3
        /// deaths among the players, 12 - 2 + 3 = 13 is saved. Play time is added in both outcomes.
        /// </summary>
        private void UpdateSaveStoryFile(bool isLevelBeaten)
        {
            if (StoryValues.IsPlayingStoryFile == true)
            {               
                StoryValues.CurrentStoryDeaths = StoryValues.CurrentStoryDeaths - Options.NumberOfPlayers;

                numberOfDeathsThisLevel = 0;

                // Null slots in PlayerList add nothing to the count.
                foreach (Player player in PlayerManager.PlayerList)
                {
                    if (player != null)
                    {
                        numberOfDeathsThisLevel = numberOfDeathsThisLevel + player.Deaths;
                    }
                }

                StoryValues.CurrentStoryDeaths = StoryValues.CurrentStoryDeaths + numberOfDeathsThisLevel;

                StoryValues.CurrentStoryPlayTime = StoryValues.CurrentStoryPlayTime + StoryManager1.PlayTimeTimer;

                if (isLevelBeaten == true)
                {
                    // Only a beaten level moves the saved story level past
                    // StoryManager1.CurrentLevel.
                    StoryValues.CurrentStoryLevel = (StoryManager1.CurrentLevel + 1);
                }

                FileIO.SaveStorySaveFile(StoryValues.CurrentSaveFileUsed, false);
            }
        }

        /// <summary>
        /// States run as Starting, then Playing, then either LevelBeaten or GameOver. The screen
        /// leaves them only by loading another screen.
        /// </summary>
        public enum GameStates
        {
            Starting,
            Playing,
            LevelBeaten,
            GameOver
        }
    }
}
