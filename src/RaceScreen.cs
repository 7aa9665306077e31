/*
 * Runs a checkpoint race for up to four ships. The race moves through three phases: a timed
 * countdown, the race itself, and a results phase. Activate loads content, sets up the static
 * managers and calls InitializeRace, which builds the chosen track's waypoints, lap counts and
 * asteroid obstacles and places the ships at the start. During the race, each Update calls
 * CheckPointCollisions to advance every player's checkpoint and lap count, and the first player to
 * cross the finish with no laps left ends the race. The results phase records the medal and track
 * record once, then after a delay lets players continue, replay or leave according to the level
 * number.
 */
#region using
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using GameStateManagement;
#endregion

namespace World_Destroyers
{
    /// <summary>
    /// race amongst up to four players through a track of checkpoints
    /// </summary>
    public class RaceScreen : GameScreen
    {
        #region Fields

        //basic content
        ContentManager content;
        SpriteFont gameFont;
        SpriteFont textFont;
        /// <summary>
        /// Dimming amount from 0 to 1 while another screen covers this one; Update steps it by 1/8
        /// per update and Draw turns it into extra black fade.
        /// </summary>
        float pauseAlpha;

        //inputs
        InputAction pauseAction;

        //managers
        InstructionManager InstructionManager1;
        StoryManager StoryManager1;

        //gamestates
        public GameStates CurrentGameState;
        /// <summary>
        /// Milliseconds left in the start phase; it counts down from GameStartInterval, and
        /// DrawCountDown uses it to pick which number to show and how large.
        /// </summary>
        public float GameStartTimer;
        /// <summary>
        /// Start-phase length in milliseconds. The race begins once the timer reaches 1000, so the
        /// countdown lasts about four seconds.
        /// </summary>
        const float GameStartInterval = 4999;
        public enum GameStates
        {
            Starting,
            Playing,
            GameOver
        }
        /// <summary>
        /// Milliseconds left before the results phase accepts input; it counts down from
        /// GameOverInterval.
        /// </summary>
        public float GameOverTimer;
        /// <summary>
        /// Length of the input delay after the race ends, set to 2000 ms in Activate.
        /// </summary>
        public float GameOverInterval;
        /// <summary>
        /// Becomes true when GameOverTimer runs out; HandleInput and Draw wait for it before
        /// offering the continue, replay or menu choices.
        /// </summary>
        public bool CanQuit;
        /// <summary>
        /// Milliseconds until the next countdown beep. DrawCountDown resets it to 1000 after each
        /// beep and decrements it on every draw.
        /// </summary>
        float countdownTimer;
        /// <summary>
        /// Countdown images: index 0 holds "1", index 1 holds "2" and index 2 holds "3", as loaded
        /// in Activate.
        /// </summary>
        Texture2D[] countDown = new Texture2D[3];
        Texture2D shipsLostFrameTexture;

        //new game?
        public bool isNewGame;

        //race stuff
        Texture2D PlayerArrowTexture;
        /// <summary>
        /// Ordered checkpoints of the current track; TrackValues fills it, and every per-player
        /// checkpoint index refers into it.
        /// </summary>
        public List<Waypoint> WayPointList = new List<Waypoint>();
        /// <summary>
        /// Index into WayPointList of the checkpoint each player slot must cross next; it is set to
        /// -1 for an instant when the winner finishes.
        /// </summary>
        public int[] currentCheckPoint = new int[4];
        Texture2D CheckPointTexture;
        /// <summary>
        /// Finish-line crossings each slot still needs before the next finish crossing wins;
        /// TrackValues sets it per track, and levels below zero override it from
        /// Options.targetScore.
        /// </summary>
        public int[] lapsRemaining = new int[4];
        /// <summary>
        /// Per-slot start point, replaced by the last credited checkpoint's position and passed to
        /// each ship's input handler.
        /// </summary>
        public Vector2[] StartPosition = new Vector2[4];
        /// <summary>
        /// Per-slot start heading in radians, updated alongside StartPosition whenever a checkpoint
        /// is credited.
        /// </summary>
        public float[] StartRotation = new float[4];
        Color[] StartColor = new Color[4];
        Vector2[] checkpointOffset = new Vector2[4];
        Texture2D PixelTexture;
        /// <summary>
        /// Milliseconds until the checkpoint colour flash; Update decrements it and DrawCheckPoints
        /// adds 428.57 each time it fires.
        /// </summary>
        float colorFlashTimer;
        /// <summary>
        /// Index of the finish checkpoint, which every track sets to the last entry of
        /// WayPointList.
        /// </summary>
        public int FinishCheckPoint;
        /// <summary>
        /// Copy of the last angle difference computed in CheckPointCollisions, overwritten for each
        /// player in turn.
        /// </summary>
        public float angleDifferenceDebug;
        /// <summary>
        /// Medal result from StoryManager1.CheckMedalProgress. It stays -1 until the results phase
        /// computes it, and values 1 to 3 reduce the ships-lost tally.
        /// </summary>
        int medalEarned = -1;

        //last minute hacks
        float raceTimer;
        /// <summary>
        /// Guards the one-time medal, record and achievement checks in the results phase.
        /// </summary>
        bool checkIfHighScoreSet;
        bool isNewHighScoreSet;
        /// <summary>
        /// Slot index of the race winner, or -1 while nobody has finished; InitializeRace sets -1
        /// before the first update.
        /// </summary>
        int winningPlayerIndex;
        int trackToLoad;
        int currentLevel;

        #endregion

        #region Initialization

        /// <summary>
        /// Stores the level and track for later use and sets the static race options that other
        /// screens and managers share. The pause action fires on a new press of Start or Back on a
        /// gamepad, or Escape on the keyboard.
        /// </summary>
        public RaceScreen(int level, int track)
        {
            ScreenName = "RaceScreen";

            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
            pauseAction = new InputAction(new Buttons[] { Buttons.Start, Buttons.Back }, new Keys[] { Keys.Escape }, true);
            trackToLoad = track;
            currentLevel = level;
            
            //options (race mode)
            Options.CurrentGameMode = Options.GameModes.Race;
            Options.CurrentWallMode = Options.WallModes.Neutral;
            Options.CoopMode = true;
        }//end: initialization

        /// <summary>
        /// Loads every asset, sets up the static managers and the race state, and starts the
        /// countdown. The order is fixed: content loads first, then the managers are initialized,
        /// then the track is built.
        /// </summary>
        public override void Activate(bool instancePreserved)
        {
            // All of this runs only on a fresh activation; a preserved instance keeps its loaded
            // content and the race in progress.
            if (!instancePreserved)
            {
                // One ContentManager per screen, so Unload can release everything this screen
                // loaded in one call.
                if (content == null)
                {
                    content = new ContentManager(ScreenManager.Game.Services, "Content");
                }

                //stop all previous sounds (except sound loops)
                AudioManager.StopAllSounds();

                //play level music
                AudioManager.PlayLevelMusic(currentLevel);
              
                //basic content
                gameFont = content.Load<SpriteFont>("Fonts/menufont");
                textFont = content.Load<SpriteFont>("Fonts/textfont");
                shipsLostFrameTexture = content.Load<Texture2D>("Textures/MenuFrames/shipsLostFrame");

                //managers
                InstructionManager1 = new InstructionManager(currentLevel);
                StoryManager1 = new StoryManager();
                
                //race things
                PlayerArrowTexture = content.Load<Texture2D>("Textures/Game/testRaceArrow");
                CheckPointTexture = content.Load<Texture2D>("Textures/Game/testCheckpoint");
                PixelTexture = content.Load<Texture2D>("Textures/OnePixel");

                //game countdown stuff
                countDown[0] = content.Load<Texture2D>("Textures/Game/1");
                countDown[1] = content.Load<Texture2D>("Textures/Game/2");
                countDown[2] = content.Load<Texture2D>("Textures/Game/3");
                // The first countdown beep comes after 1000 ms of drawing.
                countdownTimer = 1000;

                //Load Content
                PlayerManager.LoadContent(content, true);
                InstructionManager1.LoadContent(content, false, false);
                EnemyManager.LoadContent(content);
                WeaponsManager.LoadContent(content);
                ScoreBoardManager.LoadContent(content);
                PowerUpManager.LoadContent(content);
                EffectsManager.LoadContent(content);
                BackgroundManager.LoadContent(content);
                ParticleEffectManager.LoadContent(content);
                StoryManager1.LoadContent(content);

                // Levels above zero count as continuing play; level 0 and negative race levels
                // count as a new game, which PlayerManager.Initialize receives.
                if (currentLevel > 0)
                {
                    isNewGame = false;
                }
                else
                {
                    isNewGame = true;
                }

                //Initialize
                PlayerManager.Initialize(isNewGame);
                PlayerManager.SetPlayerValuesRace();
                // The instruction manager's Initialize runs only for levels above zero; its tip
                // text is updated and drawn in every case.
                if (!isNewGame)
                {
                    InstructionManager1.Initialize();
                }
                EnemyManager.Initialize();
                WeaponsManager.Initialize();
                ScoreBoardManager.Initialize();
                PowerUpManager.Initialize();
                EffectsManager.Initialize();
                BackgroundManager.Initialize(currentLevel);
                ParticleEffectManager.Initialize();
                StoryManager1.Initialize(currentLevel);
                // InitializeRace positions whatever ships PlayerManager.PlayerList holds at that
                // moment and adds the track's asteroids, so it comes after all of the manager
                // setup.
                ScoreBoardManager.InitializeStoryMode();

                //InitializeMisc
                InitializeRace();

                //gamestates
                GameStartTimer = GameStartInterval;
                // The two-second wait after the race ends, before the results phase accepts a
                // choice.
                GameOverInterval = 2000;
                GameOverTimer = GameOverInterval;
                CanQuit = false;
                // Every race begins in the countdown phase, whose timer was just set to
                // GameStartInterval.
                CurrentGameState = GameStates.Starting;

                // The race time starts at zero and only accumulates in the Playing phase.
                raceTimer = 0;

                // Both flags start false so the results phase runs its record check exactly once.
                checkIfHighScoreSet = false;
                isNewHighScoreSet = false;

                //race respawn points
                checkpointOffset[0] = new Vector2(-20, -20);
                checkpointOffset[1] = new Vector2(-20, 20);
                checkpointOffset[2] = new Vector2(20, -20);
                checkpointOffset[3] = new Vector2(20, 20);

                //resets counting down as if we didn't load anything
                this.ScreenManager.Game.ResetElapsedTime();
            }
        }//end: load content

        public override void Deactivate()
        {
            base.Deactivate();
        }//end: deactivate

        /// <summary>
        /// Stops tracking currently playing sounds, then releases all assets loaded through this
        /// screen's ContentManager.
        /// </summary>
        public override void Unload()
        {
            AudioManager.ClearCurrentlyPlaying();
            content.Unload();
        }//end: unload content

        #endregion

        #region Update and Draw


        /// <summary>
        /// Moves the race phases forward and updates the managers each phase needs. The input side
        /// lives in HandleInput and the pictures in Draw.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                        bool coveredByOtherScreen)
        {
            // The base update always receives false for coveredByOtherScreen, so a pause menu on
            // top does not transition this screen off; the dimming below handles that case
            // instead.
            base.Update(gameTime, otherScreenHasFocus, false);

            // fade transitions
            if (coveredByOtherScreen)
                this.pauseAlpha = Math.Min(this.pauseAlpha + 1f / 8, 1);
            else
                this.pauseAlpha = Math.Max(this.pauseAlpha - 1f / 8, 0);

            // Only the screen with focus advances, so a pause menu freezes the timers and the
            // race.
            if (IsActive)
            {
                switch (CurrentGameState)
                {
                    // Countdown phase: ships and scenery update, but no collisions, power-ups or
                    // scoring run, and HandleInput ignores ship controls.
                    case (GameStates.Starting):
                        //update timer
                        GameStartTimer -= gameTime.ElapsedGameTime.Milliseconds;
                        // Starting at 4999, with 16 ms frames the timer reaches 1000 after about
                        // 250 updates, roughly four seconds, and the race begins.
                        if (GameStartTimer <= 1000)
                        {
                            CurrentGameState = GameStates.Playing;
                        }

                        //Flashing Checkpoint Color
                        colorFlashTimer -= gameTime.ElapsedGameTime.Milliseconds;

                        //Update all the managers
                        InstructionManager1.UpdateTipText(gameTime);
                        // Each manager receives the same frame time; EnemyManager and
                        // EffectsManager also get false as their second argument.
                        PlayerManager.Update(gameTime);
                        EnemyManager.Update(gameTime, false);
                        WeaponsManager.Update(gameTime);
                        EffectsManager.Update(gameTime, false);
                        BackgroundManager.Update(gameTime);

                        break;
                    // Race phase: checkpoints, collisions, power-ups, particles and the scoreboard
                    // all update, and the race clock runs.
                    case (GameStates.Playing):

                        //Flashing Checkpoint Color
                        colorFlashTimer -= gameTime.ElapsedGameTime.Milliseconds;

                        // Checkpoint checks run before the player update, so they test the
                        // positions left by the previous frame.
                        CheckPointCollisions();

                        //Update all the managers
                        InstructionManager1.UpdateTipText(gameTime);
                        PlayerManager.Update(gameTime);
                        EnemyManager.Update(gameTime, false);
                        PowerUpManager.Update(gameTime, false);
                        WeaponsManager.Update(gameTime);
                        CollisionManager.Update(gameTime);
                        ScoreBoardManager.Update(gameTime);
                        ParticleEffectManager.Update(gameTime);
                        EffectsManager.Update(gameTime, false);
                        BackgroundManager.Update(gameTime);

                        //update timer
                        raceTimer += gameTime.ElapsedGameTime.Milliseconds;

                        // CheckPointCollisions sets winningPlayerIndex, and the phase switches on
                        // the next check here, which stops raceTimer at the winner's time.
                        if (winningPlayerIndex != -1)
                        {
                            CurrentGameState = GameStates.GameOver;
                        }

                        break;
                    // Results phase: only the story manager and background keep updating, while
                    // the fixed race time is evaluated.
                    case (GameStates.GameOver):
                        //Update all the managers
                        StoryManager1.isLevelComplete = true;
                        // The level-complete flag is set on every results update, before the story
                        // manager update that follows.
                        StoryManager1.Update(gameTime, false);                      
                        BackgroundManager.Update(gameTime);

                        //update game over timer
                        GameOverTimer -= gameTime.ElapsedGameTime.Milliseconds;

                        //check high score and store high score
                        if (!checkIfHighScoreSet)
                        {
                            //story stuff
                            medalEarned = StoryManager1.CheckMedalProgress(currentLevel, raceTimer, 0);
                            
                            //highscore
                            isNewHighScoreSet = HighScoreManager.FindIfRaceRecordSet(raceTimer, trackToLoad);
                            // Marks the medal, record and achievement checks as done, so later
                            // results frames skip them and isNewHighScoreSet keeps its first
                            // result.
                            checkIfHighScoreSet = true;

                            // Achievement tracking runs once, right after the race result is
                            // known.
                            AchievementManager.AchievementTracker();
                        }//end if
                        
                        //update gameover allow commands
                        if (GameOverTimer <= 0)
                        {
                            // Once the 2000 ms delay has run out, the continue and replay prompts
                            // appear and HandleInput accepts them.
                            CanQuit = true;
                        }//end: countdown
                        break;
                }
            }//end: isactive
        }//end: update

        /// <summary>
        /// Reads pause input for the controlling player, ship controls during the race, and menu
        /// choices after it. The countdown phase has no case, so ships cannot be steered until
        /// Playing begins.
        /// </summary>
        public override void HandleInput(GameTime gameTime, InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // look up inputs for the first player
            int playerIndex = 0;

            // Slot 0's keyboard and pad are read only to detect a gamepad that was connected and
            // then unplugged.
            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

            // The game pauses either if the user presses the pause button, or if
            // they unplug the active gamepad. This requires us to keep track of
            // whether a gamepad was ever plugged in, because we don't want to pause
            // on PC if they are playing with a keyboard and have no gamepad at all!
            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                       input.GamePadWasConnected[playerIndex];

            // Pressing pause or unplugging the pad pushes a pause menu on top of this screen;
            // Update then stops advancing because IsActive turns false.
            PlayerIndex playerIndexMade;
            if (pauseAction.Evaluate(input, ControllingPlayer, out playerIndexMade) || gamePadDisconnected)
            {
                ScreenManager.AddScreen(new PauseMenuScreen(currentLevel, trackToLoad, false, false, false, false, true, false), ControllingPlayer);
            }

            switch (CurrentGameState)
            {
                case (GameStates.Playing):
                    // Players are visited from the last slot to the first, and empty slots are
                    // skipped.
                    for (int k = (PlayerManager.PlayerList.Count - 1); k >= 0; k--)
                    {
                        if (PlayerManager.PlayerList[k] != null)
                        {
                            // Each ship gets its own pad state but slot 0's keyboard and mouse
                            // state. It also receives its latest credited checkpoint position and
                            // heading from StartPosition and StartRotation.
                            PlayerManager.PlayerList[k].HandleControllerInput(input.CurrentGamePadStates[k], input.LastGamePadStates[k], input.CurrentKeyboardStates[0], input.LastKeyboardStates[0], input.CurrentMouseState, input.LastMouseState, gameTime, StartPosition[k], StartRotation[k]);
                            WeaponsManager.HandleControllerInput(input.CurrentGamePadStates[k], input.LastGamePadStates[k], input.CurrentKeyboardStates[0], input.LastKeyboardStates[0], input.CurrentMouseState, input.LastMouseState, PlayerManager.PlayerList[k], gameTime);
                        }//end: player null check
                    }//end: for
                    break;
                // Results choices are read only after CanQuit is set; any player's A or B press
                // acts.
                case (GameStates.GameOver):
                    if (CanQuit)
                    {
                        for (int k = (PlayerManager.PlayerList.Count - 1); k >= 0; k--)
                        {
                            if (PlayerManager.PlayerList[k] != null)
                            {
                                // Levels from 60 up: A returns to the challenge level select
                                // through a rebuilt menu stack, and B reloads this race on the
                                // same level and track.
                                if (currentLevel >= 60)
                                {
                                    if (PlayerManager.PlayerList[k].HandleIsAPressed(input.CurrentGamePadStates[k], input.LastGamePadStates[k], input.CurrentKeyboardStates[0], input.LastKeyboardStates[0]))
                                    {
                                        // LoadingScreen replaces the current screens with
                                        // background, main menu, story menu and level select, in
                                        // that order.
                                        LoadingScreen.Load(ScreenManager, true, null, new BackgroundMenuScreen(), new MainMenuScreen(), new StoryModeMenuScreen(), new LevelSelectMenuScreen(LevelSelectMenuScreen.Modes.Challenge));
                                    }
                                    else if (PlayerManager.PlayerList[k].HandleIsBPressed(input.CurrentGamePadStates[k], input.LastGamePadStates[k], input.CurrentKeyboardStates[0], input.LastKeyboardStates[0]))
                                    {
                                        LoadingScreen.Load(ScreenManager, true, null, new RaceScreen((currentLevel), trackToLoad));
                                    }
                                }
                                else if (currentLevel >= 0)
                                {
                                    // Story levels 0 to 59: A saves progress and moves to the
                                    // briefing of the next level.
                                    if (PlayerManager.PlayerList[k].HandleIsAPressed(input.CurrentGamePadStates[k], input.LastGamePadStates[k], input.CurrentKeyboardStates[0], input.LastKeyboardStates[0]))
                                    {
                                        // The save runs before currentLevel is incremented, so it
                                        // uses the medal and death values of the level just
                                        // finished.
                                        CheckSaveStoryFile();
                                        currentLevel = currentLevel + 1;
                                        LoadingScreen.Load(ScreenManager, true, null, new BriefingScreen(currentLevel));
                                        // Returns at once so no later player slot in this loop can
                                        // start a second load in the same frame.
                                        return;
                                    }
                                    else if (PlayerManager.PlayerList[k].HandleIsBPressed(input.CurrentGamePadStates[k], input.LastGamePadStates[k], input.CurrentKeyboardStates[0], input.LastKeyboardStates[0]))
                                    {
                                        // B replays the same story level and track.
                                        LoadingScreen.Load(ScreenManager, true, null, new RaceScreen((currentLevel), trackToLoad));
                                    }
                                }
                                else
                                {
                                    // Negative levels are free races: A restarts with level -1 on
                                    // the same track, and B goes back to the main menu.
                                    if (PlayerManager.PlayerList[k].HandleIsAPressed(input.CurrentGamePadStates[k], input.LastGamePadStates[k], input.CurrentKeyboardStates[0], input.LastKeyboardStates[0]))
                                    {
                                        LoadingScreen.Load(ScreenManager, true, null, new RaceScreen((-1), trackToLoad));
                                    }
                                    else if (PlayerManager.PlayerList[k].HandleIsBPressed(input.CurrentGamePadStates[k], input.LastGamePadStates[k], input.CurrentKeyboardStates[0], input.LastKeyboardStates[0]))
                                    {
                                        LoadingScreen.Load(ScreenManager, true, null, new BackgroundMenuScreen(), new MainMenuScreen());
                                    }
                                }
                            }//end: player null check
                        }//end: for each player
                    }//end: can quit (gameover)
                    break;
            }
        }//end handle input

        /// <summary>
        /// Draws the race clock, best time, guidance arrows and the phase-specific layers in one
        /// sprite batch, then fades the back buffer during transitions or pauses.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            GraphicsDevice graphics = ScreenManager.GraphicsDevice;
            // Clears only the colour target, to black, before any sprite is drawn.
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.Black, 0, 0);
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            
            // FrontToBack sorting makes each sprite's layer depth decide its order rather than
            // call order, and ScreenManager.Scale maps the 1920x1080 layout used throughout to the
            // actual screen.
            spriteBatch.Begin(SpriteSortMode.FrontToBack, null, null, null, null, null, ScreenManager.Scale);

            //draw achievements
            AchievementManager.DrawEarnedAchievements(spriteBatch, gameTime);

            //Draw Scoreboards
            TimeSpan timeCounter = TimeSpan.FromMilliseconds(raceTimer);
            // The elapsed race time is shown as minutes, seconds and milliseconds: 83456 ms is
            // shown as "1:23.456".
            spriteBatch.DrawString(gameFont, timeCounter.ToString(@"m\:ss\.fff"), new Vector2(900, 150), Color.Aqua, 0, Vector2.Zero, 1.2f, SpriteEffects.None, .05F);

            //draw high score time
            TimeSpan currentHighScoreTime = TimeSpan.FromMilliseconds(HighScoreManager.RaceHighScores[trackToLoad].TimeMS);
            // The stored record for the current track is formatted the same way, so 65000 ms reads
            // "Best: 1:05.000".
            string highscoreTimeString = "Best: " + currentHighScoreTime.ToString(@"m\:ss\.fff");
            spriteBatch.DrawString(gameFont, highscoreTimeString, new Vector2(1500, 50), Color.Aqua, 0, Vector2.Zero, 1.2f, SpriteEffects.None, .05F);
            
            //draw arrows
            DrawArrows(spriteBatch);

            //game screen managers
            switch (CurrentGameState)
            {
                // The countdown graphic and checkpoints are drawn over the ships, enemies, effects
                // and background.
                case (GameStates.Starting):
                    DrawCountDown(spriteBatch, gameTime);
                    InstructionManager1.DrawTipText(spriteBatch);
                    DrawCheckPoints(spriteBatch, gameTime);
                    PlayerManager.Draw(spriteBatch);
                    EnemyManager.Draw(spriteBatch);
                    EffectsManager.Draw(spriteBatch);
                    BackgroundManager.Draw(spriteBatch);
                    break;
                // During the race, power-ups, particles, weapons and the scoreboard are drawn as
                // well.
                case (GameStates.Playing):
                    InstructionManager1.DrawTipText(spriteBatch);
                    DrawCheckPoints(spriteBatch, gameTime);
                    PowerUpManager.Draw(spriteBatch);
                    ParticleEffectManager.Draw(spriteBatch);
                    WeaponsManager.Draw(spriteBatch);
                    PlayerManager.Draw(spriteBatch);
                    EnemyManager.Draw(spriteBatch);
                    EffectsManager.Draw(spriteBatch);
                    BackgroundManager.Draw(spriteBatch);                    
                    ScoreBoardManager.Draw(spriteBatch, false);
                    break;
                // The results view adds the ships-lost tally, story text, the winner's name, and
                // the record and prompt messages once their flags are set.
                case (GameStates.GameOver):
                    DrawDeathCount(spriteBatch);
                    DrawCheckPoints(spriteBatch, gameTime);
                    StoryManager1.Draw(spriteBatch, true);
                    ParticleEffectManager.Draw(spriteBatch);
                    PlayerManager.Draw(spriteBatch);
                    EnemyManager.Draw(spriteBatch);
                    EffectsManager.Draw(spriteBatch);
                    BackgroundManager.Draw(spriteBatch); 
                    // isNewHighScoreSet is set by the single record check in Update.
                    if (isNewHighScoreSet)
                    {
                        DrawHighScoreMessage(spriteBatch);
                    }
                    if (CanQuit)
                    {
                        DrawGameOverMessages(spriteBatch);
                    }
                    // This case is only reached after Update saw a winner, so winningPlayerIndex
                    // is a valid slot here.
                    DrawWhoWonRace(spriteBatch);
                    break;
            }//end: draw switch

            // The batch must end before FadeBackBufferToBlack draws its own overlay.
            spriteBatch.End();

            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0 || pauseAlpha > 0)
            {
                // With no transition and a full pause, the alpha is Lerp(0, 1, 0.5) = 0.5, so a
                // paused race shows at half brightness; transitioning in raises it toward 1.
                float alpha = MathHelper.Lerp(1f - TransitionAlpha, 1f, pauseAlpha / 2);
                ScreenManager.FadeBackBufferToBlack(alpha);
            }
        }//end: draw

        /// <summary>
        /// Draws an arrow on each living ship that points at the checkpoint that ship must cross
        /// next, and fades it out as the ship gets close.
        /// </summary>
        private void DrawArrows(SpriteBatch spriteBatch)
        {
            for (int k = 0; k < PlayerManager.PlayerList.Count; k++)
            {
                // Empty slots and dead ships get no arrow.
                if (PlayerManager.PlayerList[k] != null && !PlayerManager.PlayerList[k].Dead)
                {
                    //arrow stuff
                    Vector2 direction = WayPointList[currentCheckPoint[k]].Position - PlayerManager.PlayerList[k].Position;
                    float angle = VectorToAngle(direction);

                    // Full arrow strength of 0.8 applies from 350 pixels away.
                    float scale = .8f;
                    float distance = Vector2.Distance(WayPointList[currentCheckPoint[k]].Position, PlayerManager.PlayerList[k].Position);
                    // Within 175 pixels the arrow vanishes completely.
                    if (distance <= 175)
                    {
                        scale = 0;
                    }
                    else if (distance < 350)
                    {
                        // Between 175 and 350 pixels the strength grows linearly: at 262.5 pixels
                        // it is 0.8 * 87.5 / 175 = 0.4.
                        scale = .8f * (distance - 175) / (175f);
                    }

                    //draw
                    spriteBatch.Draw(PlayerArrowTexture, PlayerManager.PlayerList[k].Position, null, PlayerManager.PlayerList[k].PlayerColor * scale, angle, new Vector2(PlayerArrowTexture.Width / 2, PlayerArrowTexture.Height / 2), 1, SpriteEffects.None, .1f + 0.000001F * k);
                }//end: player is alive check
            }//end: for
        }//end: draw arrow

        /// <summary>
        /// Turns a direction into a rotation measured clockwise from straight up on screen, where y
        /// grows downward: (0,-1) gives 0 and (1,0) gives π/2.
        /// </summary>
        private float VectorToAngle(Vector2 vector)
        {
            return (float)Math.Atan2(vector.X, -vector.Y);
        }//end vectortoangle

        /// <summary>
        /// Draws Gameoverscreen to show current ships lost 
        /// </summary>
        /// <param name="spriteBatch"></param>
        private void DrawDeathCount(SpriteBatch spriteBatch)
        {
            // Nothing is drawn unless a story save file is in play.
            if (StoryValues.IsPlayingStoryFile)
            {
                int deductionFromDeaths = 0;
                if ((medalEarned == 3)) { deductionFromDeaths = 3; }
                else if ((medalEarned == 2)) { deductionFromDeaths = 2; }
                else if ((medalEarned == 1)) { deductionFromDeaths = 1; }

                // The medal deduction scales with the player count: medal 2 with 3 players gives
                // 6.
                deductionFromDeaths = deductionFromDeaths * Options.NumberOfPlayers;

                // With 10 ships lost and a deduction of 6, the total shown is 4. The stored count
                // itself changes only in CheckSaveStoryFile.
                int totalShipsLeft = StoryValues.CurrentStoryDeaths - deductionFromDeaths;

                //draw background frame
                spriteBatch.Draw(shipsLostFrameTexture, new Vector2(5, 495), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, .001f);

                //draw ship tally
                string tallyString = StoryValues.CurrentStoryDeaths.ToString() + "\n -" + deductionFromDeaths.ToString() + "\n" + totalShipsLeft.ToString();
                // The labels and the numbers are two separate strings aligned line by line, at x =
                // 20 and x = 280.
                spriteBatch.DrawString(textFont, "Ships Lost: " + "\nThis Mission: " + "\nTotal:", new Vector2(20, 500), Color.Aqua, 0, Vector2.Zero, 1.2f, SpriteEffects.None, 0);
                spriteBatch.DrawString(textFont, tallyString, new Vector2(280, 500), Color.Aqua, 0, Vector2.Zero, 1.2f, SpriteEffects.None, 0);

            }//end: story checker
        }//end: draw death count

        /// <summary>
        /// draw game over information
        /// </summary>
        /// <param name="spriteBatch"></param>
        private void DrawWhoWonRace(SpriteBatch spriteBatch)
        {
            // Writes the winner's name in that player's colour with the caption below it, each
            // centred on x = 960 by using half the measured text width as the origin.
            string playerWon = PlayerManager.PlayerList[winningPlayerIndex].PlayerName;
            string winString = "Won The Race!";

            //draw text
            spriteBatch.DrawString(gameFont, playerWon,
                                    new Vector2(960, 300), PlayerManager.PlayerList[winningPlayerIndex].PlayerColor,
                                    0, new Vector2(gameFont.MeasureString(playerWon).X / 2, 0), 2,
                                    SpriteEffects.None, .1f);

            spriteBatch.DrawString(gameFont, winString,
                                    new Vector2(960, 350), Color.White,
                                    0, new Vector2(gameFont.MeasureString(winString).X / 2, 0), 1.5f,
                                    SpriteEffects.None, .1f);
        }
        /// <summary>
        /// Draws the record message centred on x = 960, below the winner caption.
        /// </summary>
        private void DrawHighScoreMessage(SpriteBatch spriteBatch)
        {
            string highScoreString = "New Time Record Set!";
            spriteBatch.DrawString(gameFont, highScoreString,
                                    new Vector2(960, 400), Color.White,
                                    0, new Vector2(gameFont.MeasureString(highScoreString).X / 2, 0), 1.5f,
                                    SpriteEffects.None, .1f);
        }
        /// <summary>
        /// Draws two prompt lines, each centred on x = 960 with half its measured width as the
        /// origin.
        /// </summary>
        private void DrawGameOverMessages(SpriteBatch spriteBatch)
        {
            // Prompt text by level range: above 60, 0 to 60, and below 0.
            if (currentLevel > 60)
            {
                spriteBatch.DrawString(gameFont, Info.ContinueToLevelSelectString,
                        new Vector2(960, 940), Color.White,
                        0, new Vector2(gameFont.MeasureString(Info.ContinueToNextMissionString).X / 2, 0), 1.5f,
                        SpriteEffects.None, .1f);
                spriteBatch.DrawString(gameFont, Info.ReplayLevelStringB,
                        new Vector2(960, 980), Color.White,
                        0, new Vector2(gameFont.MeasureString(Info.ReplayLevelStringB).X / 2, 0), 1.5f,
                        SpriteEffects.None, .1f);
            }
            else if (currentLevel >= 0)
            {
                spriteBatch.DrawString(gameFont, Info.ContinueToNextMissionString,
                        new Vector2(960, 940), Color.White,
                        0, new Vector2(gameFont.MeasureString(Info.ContinueToNextMissionString).X / 2, 0), 1.5f,
                        SpriteEffects.None, .1f);
                spriteBatch.DrawString(gameFont, Info.ReplayLevelStringB,
                        new Vector2(960, 980), Color.White,
                        0, new Vector2(gameFont.MeasureString(Info.ReplayLevelStringB).X / 2, 0), 1.5f,
                        SpriteEffects.None, .1f);
            }
            else
            {
                spriteBatch.DrawString(gameFont, Info.ReplayLevelStringA,
                        new Vector2(960, 940), Color.White,
                        0, new Vector2(gameFont.MeasureString(Info.ReplayLevelStringA).X / 2, 0), 1.5f,
                        SpriteEffects.None, .1f);
                spriteBatch.DrawString(gameFont, Info.BackToMenuString,
                        new Vector2(960, 980), Color.White,
                        0, new Vector2(gameFont.MeasureString(Info.BackToMenuString).X / 2, 0), 1.5f,
                        SpriteEffects.None, .1f);
            }
        }

        /// <summary>
        /// Draws Checkpoints
        /// </summary>
        private void DrawCheckPoints(SpriteBatch spriteBatch, GameTime gameTime)
        {
            // Every checkpoint line is 4 pixels thick, drawn by stretching the one-pixel texture.
            float width = 4f;
            bool flash = false;
            // While more than one player heads for the same checkpoint, the line's colour changes
            // each time the flash timer runs out, about every 429 ms.
            if (colorFlashTimer <= 0)
            {
                flash = true;
                // The interval is added rather than assigned, so time that overshoots one frame
                // carries into the next period.
                colorFlashTimer += 428.57f;
            }
            // Each waypoint collects the colours of the players whose next checkpoint it is,
            // filling slots from index 0, with unused slots left white.
            for (int k = WayPointList.Count - 1; k >= 0; k--)
            {
                //find number of checkers
                int numOfPlayersAtCheckPoint = 0;
                // Four slots are enough because there are four player slots.
                Color[] currentColors = new Color[4];
                //check matches
                for (int j = 0; j < 4; j++)
                {
                    currentColors[j] = Color.White;
                }
                for (int j = 0; j < PlayerManager.PlayerList.Count; j++)
                {
                    if (PlayerManager.PlayerList[j] != null && k == currentCheckPoint[j])
                    {
                        // Players heading here fill consecutive entries, so two players give
                        // [their colour, their colour, White, White].
                        currentColors[numOfPlayersAtCheckPoint] = PlayerManager.PlayerList[j].PlayerColor;
                        numOfPlayersAtCheckPoint += 1;
                    }//end: null and match check
                }//end: for each player
                //position final checkpoint rock
                Vector2 checkpointVector = WayPointList[k].SecondRockPosition - WayPointList[k].FirstRockPosition;
                // The line runs from the first rock to the second; its angle comes from their
                // difference, and the length has 1 added.
                float checkpointVectorAngle = (float)Math.Atan2(checkpointVector.Y, checkpointVector.X);
                float checkpointVectorLength = checkpointVector.Length() + 1;

                //draw for 0 or 1
                if (numOfPlayersAtCheckPoint <= 1)
                {
                    // With zero or one player the colour is entry 0, which is white when nobody is
                    // heading here, at 70% strength.
                    spriteBatch.Draw(PixelTexture, WayPointList[k].FirstRockPosition, null, currentColors[0] * .7f, checkpointVectorAngle, new Vector2(0, .5f), new Vector2(checkpointVectorLength, width), SpriteEffects.None, 0.9495f);
                }
                else
                {
                   //flash and choose first color that's not white
                    if (flash || currentColors[WayPointList[k].currentColorEntry] == Color.White)
                    {
                        // The colour index is stored on the Waypoint, so it survives between
                        // frames.
                        WayPointList[k].currentColorEntry = WayPointList[k].currentColorEntry + 1;

                        //loop over entry
                        if (WayPointList[k].currentColorEntry > 3)
                        {
                            // Wrapping past index 3 returns to the first colour.
                            WayPointList[k].currentColorEntry = 0;
                        }//end b if
                        //say to not use white
                        else if (currentColors[WayPointList[k].currentColorEntry] == Color.White)
                        {
                            // Landing on a white slot also returns to 0. With two players the
                            // index cycles 0, 1, 0, and white is skipped.
                            WayPointList[k].currentColorEntry = 0;
                        }//end b else if
                    }//end a if

                    // Same origin and scale as the single-colour line, only the chosen colour
                    // differs.
                    spriteBatch.Draw(PixelTexture, WayPointList[k].FirstRockPosition, null, currentColors[WayPointList[k].currentColorEntry] * .7f, checkpointVectorAngle, new Vector2(0, .5f), new Vector2(checkpointVectorLength, width), SpriteEffects.None, 0.9495f);           
                }//end not 0 or 1
            }//end: for each waypoint
        }//end draw waypoints

        /// <summary>
        /// draw countdown during starting phase
        /// </summary>
        private void DrawCountDown(SpriteBatch spriteBatch, GameTime gameTime)
        {
            // The countdown images are centred on the middle of the 1920x1080 layout.
            Vector2 countDownPosition = new Vector2((1920 / 2), (1080 / 2));

            //alarms
            if (countdownTimer <= 0 && IsActive)
            {
                // Beeps play only while this screen has focus. Beeps in the early part of the
                // countdown use the normal sound, and once the timer is at 2000 or below the
                // higher sound plays.
                if (GameStartTimer > 2000)
                {
                    AudioManager.PlaySound("countdownAlarm", false);
                }
                else
                {
                    AudioManager.PlaySound("countdownAlarmHigh", false);
                }
                

                // With steady frames the beeps fall near 4000, 3000 and 2000 on the start timer:
                // two normal and one high.
                countdownTimer = 1000;
            }
            // This timer is decremented in Draw, so it follows drawn frames rather than updates.
            countdownTimer -= gameTime.ElapsedGameTime.Milliseconds;

            //drawing
            float currentScale;
            //draw 1
            if (GameStartTimer < 2000)
            {
                // The "1" grows from scale 0 at 2000 to 2 at 1000, the moment the race begins.
                currentScale = (2000 - GameStartTimer) / 500;
                spriteBatch.Draw(countDown[0], countDownPosition, null, Color.White, 0, new Vector2(150, 150), currentScale, SpriteEffects.None, .05f);
            }
            //draw 2
            else if (GameStartTimer < 3000)
            {
                // The "2" is shown between 3000 and 2000; at 2500 its scale is (3000 - 2500) / 500
                // = 1.
                currentScale = (3000 - GameStartTimer) / 500;
                spriteBatch.Draw(countDown[1], countDownPosition, null, Color.White, 0, new Vector2(150, 150), currentScale, SpriteEffects.None, .05f);
            }
            //draw 3
            else if (GameStartTimer < 4000)
            {
                // The "3" is shown between 4000 and 3000. Above 4000, during the first second,
                // nothing is drawn.
                currentScale = (4000 - GameStartTimer) / 500;
                spriteBatch.Draw(countDown[2], countDownPosition, null, Color.White, 0, new Vector2(150, 150), currentScale, SpriteEffects.None, .05f);
            }
        }//end draw countdown
        #endregion

        #region Methods


        /// <summary>
        /// Applies the medal deduction to the stored story death count, advances the saved story
        /// level, and writes the save file; it does nothing outside a story save.
        /// </summary>
        private void CheckSaveStoryFile()
        {
            if (StoryValues.IsPlayingStoryFile)
            {
                //determine the compensation for challenge if any
                int deductionFromDeaths = 0;
                if ((medalEarned == 3)) { deductionFromDeaths = 3; }
                else if ((medalEarned == 2)) { deductionFromDeaths = 2; }
                else if ((medalEarned == 1)) { deductionFromDeaths = 1; }

                deductionFromDeaths = deductionFromDeaths * Options.NumberOfPlayers;
                int previousDeathValue = StoryValues.CurrentStoryDeaths;
                // The deduction is the medal level times the player count, the same figure
                // DrawDeathCount showed.
                StoryValues.CurrentStoryDeaths -= deductionFromDeaths;

                //update level value
                StoryValues.CurrentStoryLevel = StoryManager1.CurrentLevel + 1;


                // The updated values are written to the save slot currently in use.
                FileIO.SaveStorySaveFile(StoryValues.CurrentSaveFileUsed);
            }//end: story case
        }//end: checksavefile

        /// <summary>
        /// For each player, checks whether the ship has just crossed its next checkpoint in the
        /// right direction and, if so, credits it, counts laps and detects the winner. A crossing
        /// needs two frames: one frame inside the approach sector to arm it, then the next frame
        /// inside the exit sector.
        /// </summary>
        public void CheckPointCollisions()
        {
            foreach (Player P in PlayerManager.PlayerList)
            {
                if (P != null)
                {
                    float distance = 0;
                    float angleDifference = 0;
                    int cPoint = 0;

                    //store cpoint
                    cPoint = currentCheckPoint[P.PlayerIndex];

                    //calculate angle difference
                    float angleBetween = FindAngleBetweenTwoVectors(P.Position, WayPointList[currentCheckPoint[P.PlayerIndex]].FirstRockPosition);
                    // Both the crossing test and the range test are measured from the checkpoint's
                    // first rock, and the ship must be closer than the waypoint's RockDistance.
                    distance = Vector2.Distance(P.Position, WayPointList[cPoint].FirstRockPosition);
                    // Adding 3π shifts the bearing difference by π, so 0/2π lies where the ship
                    // sits straight out from the first rock along RockAngle. With RockAngle 0, a
                    // ship at rock + (100,-10) gives about 6.18 (armed), and at rock + (100,10)
                    // about 0.10 (credited).
                    angleDifference = (angleBetween - WayPointList[cPoint].RockAngle + (float)((Math.PI) * 3)) % ((float)Math.PI * 2);
                    // Only the last player checked leaves their value here.
                    angleDifferenceDebug = angleDifference;
                    //if angle is good
                    if ((angleDifference <= (Math.PI / 2)) && P.approachingCheckpointCorrectly && (distance < WayPointList[cPoint].RockDistance))
                    {
                        // A credited checkpoint becomes this player's new start point and heading.
                        StartPosition[P.PlayerIndex] = WayPointList[cPoint].Position;
                        StartRotation[P.PlayerIndex] = WayPointList[cPoint].Rotation;

                        //check if we just finished
                        if (cPoint == FinishCheckPoint && lapsRemaining[P.PlayerIndex] == 0 && winningPlayerIndex == -1)
                        {
                            // Only the first finisher is recorded; later ones fail the
                            // winningPlayerIndex == -1 test.
                            winningPlayerIndex = P.PlayerIndex;
                            // The -1 becomes 0 after the increment below, so the winner's arrow
                            // points to the first checkpoint again.
                            currentCheckPoint[P.PlayerIndex] = -1;
                        }
                        else if (cPoint == FinishCheckPoint && lapsRemaining[P.PlayerIndex] > 1)
                        {
                            // With 2 laps set, the first finish crossing shows "2 laps left" and
                            // leaves 1, the second shows "final lap" and leaves 0, and the third
                            // wins.
                            ScoreBoardManager.AddPlayerMessageDisplay(P.Position, "" + lapsRemaining[P.PlayerIndex] + " laps left", P.PlayerColor);
                            // The lap count drops only on finish crossings.
                            lapsRemaining[P.PlayerIndex] -= 1;
                        }
                        else if (cPoint == FinishCheckPoint && lapsRemaining[P.PlayerIndex] == 1)
                        {
                            // This branch brings the count to 0, so the next finish crossing can
                            // win.
                            ScoreBoardManager.AddPlayerMessageDisplay(P.Position, "final lap", P.PlayerColor);
                            lapsRemaining[P.PlayerIndex] -= 1;
                        }

                        
                        //move to next checkpoint
                        currentCheckPoint[P.PlayerIndex] = currentCheckPoint[P.PlayerIndex] + 1;

                        //loop to zero checkpoint
                        if (currentCheckPoint[P.PlayerIndex] >= WayPointList.Count)
                        {
                            // After the last checkpoint the target wraps to index 0, starting the
                            // next lap.
                            currentCheckPoint[P.PlayerIndex] = 0;
                        }

                        //set approaching to false
                        P.approachingCheckpointCorrectly = false;                                                                       
                    }
                    //if player can be credited next time
                    else if ((angleDifference >= (3 * Math.PI / 2.0f)) && (distance < WayPointList[cPoint].RockDistance))
                    {
                        // The ship is in the approach sector within range, so a move into the exit
                        // sector next frame counts as a crossing.
                        P.approachingCheckpointCorrectly = true;


                    }
                    else
                    {
                        // Any other position disarms the approach, so circling back into the exit
                        // sector from the side or from behind earns nothing.
                        P.approachingCheckpointCorrectly = false;
                    }
                }//end: player null
            }//end: foreach
        }//end: checkpointvollsion

        /// <summary>
        /// Returns the bearing from v1 to v2 shifted into [0, 2π); from (0,0) to (0,-10), atan2
        /// gives -π/2, which becomes 3π/2 ≈ 4.712.
        /// </summary>
        private float FindAngleBetweenTwoVectors(Vector2 v1, Vector2 v2)
        {
            return ((float)Math.Atan2(v2.Y - v1.Y, v2.X - v1.X) + 2 * (float)Math.PI) % (2 * (float)Math.PI);
        }//end find angle

        public void InitializeRace()
        {
            // No winner yet, and reverse thrust is allowed unless the chosen track turns it off.
            winningPlayerIndex = -1;
            Options.isReverseThrustAllowed = true;

            // The track data has to come first: InitializePlayers reads the StartPosition and
            // StartRotation it fills.
            TrackValues();

            
            // Ships are placed on the start point before the race begins.
            InitializePlayers();

            //initial race values
            colorFlashTimer = 500;

            //checkpoints
            for (int k = 0; k < PlayerManager.PlayerList.Count; k++)
            {
                // Every existing player slot targets the first checkpoint.
                this.currentCheckPoint[k] = 0;
            }//end: for
        }//end: initialize race

        private void InitializePlayers()
        {
            // The four slot colours are copied from PlayerManager.
            StartColor[0] = PlayerManager.StartColor[0];
            StartColor[1] = PlayerManager.StartColor[1];
            StartColor[2] = PlayerManager.StartColor[2];
            StartColor[3] = PlayerManager.StartColor[3];
            for (int k = 0; k < PlayerManager.PlayerList.Count; k++)
            {
                if (PlayerManager.PlayerList[k] != null)
                {
                    // Each existing ship is moved to its slot's start point and heading; empty
                    // slots are skipped.
                    PlayerManager.PlayerList[k].Position = StartPosition[k];
                    PlayerManager.PlayerList[k].Rotation = StartRotation[k];            
                }//end: null checker

            }//end: for
        }//end: initialize players

        private void TrackValues()
        {
            int track = this.trackToLoad;
            // Each track number has its own block, which sets laps, start poses, checkpoints,
            // obstacles and the finish index; only the block for trackToLoad runs. All tracks are
            // laid out on the 1920x1080 screen.
            if (track == 0)
            {
                //oval top Map
                Vector2 offSet = new Vector2(270, 270);
                Vector2 offSet2 = new Vector2(200, 200);
                // Two laps means the race is won on the third finish crossing, as traced in
                // CheckPointCollisions.
                lapsRemaining[0] = 2;
                lapsRemaining[1] = 2;
                lapsRemaining[2] = 2;
                lapsRemaining[3] = 2;
                // All four ships start on the same point, (270,270), which is also the position of
                // the last waypoint.
                StartPosition[0] = offSet + new Vector2(0, 0);
                StartPosition[1] = offSet + new Vector2(0, 0);
                StartPosition[2] = offSet + new Vector2(0, 0);
                StartPosition[3] = offSet + new Vector2(0, 0);
                StartRotation[0] = DegToRad(90);
                StartRotation[1] = DegToRad(90);
                StartRotation[2] = DegToRad(90);
                StartRotation[3] = DegToRad(90);

                // Four corner checkpoints around the screen. The first is at (1650,270) with rocks
                // at (1450,470) and (1850,270), and both rocks get asteroids below.
                WayPointList.Add(new Waypoint(new Vector2(1920f - offSet.X, offSet.Y), DegToRad(180), new Vector2(1920f - offSet.X - offSet2.X, offSet.Y + offSet2.Y), new Vector2(1920f - offSet.X + offSet2.X, offSet.Y)));
                WayPointList.Add(new Waypoint(new Vector2(1920f - offSet.X, 1080f - offSet.Y), DegToRad(270), new Vector2(1920f - offSet.X - offSet2.X, 1080f - offSet.Y - offSet2.Y), new Vector2(1920f - offSet.X, 1080f - offSet.Y + offSet2.Y)));
                WayPointList.Add(new Waypoint(new Vector2(offSet.X, 1080f - offSet.Y), DegToRad(0), new Vector2(offSet.X + offSet2.X, 1080f - offSet.Y - offSet2.Y), new Vector2(offSet.X - offSet2.X, 1080f - offSet.Y)));
                WayPointList.Add(new Waypoint(offSet + new Vector2(0, 0), DegToRad(90), new Vector2(offSet.X + offSet2.X, offSet.Y + offSet2.Y), new Vector2(offSet.X, offSet.Y - offSet2.Y)));


                // The finish is the last waypoint, the top-left corner where the ships start.
                FinishCheckPoint = WayPointList.Count - 1;

                // Twelve asteroids sit at the corners, and their positions match the checkpoints'
                // two trailing points.
                EnemyManager.AddAsteroid(new Vector2(1920f - offSet.X - offSet2.X, offSet.Y + offSet2.Y), Vector2.Zero, 100, 0, 0, true);
                EnemyManager.AddAsteroid(new Vector2(1920f - offSet.X + offSet2.X, offSet.Y), Vector2.Zero, 100, 0, 0, true);
                EnemyManager.AddAsteroid(new Vector2(1920f - offSet.X, offSet.Y - offSet2.Y), Vector2.Zero, 100, 0, 0, true);
                EnemyManager.AddAsteroid(new Vector2(1920f - offSet.X - offSet2.X, 1080f - offSet.Y - offSet2.Y), Vector2.Zero, 100, 0, 0, true);
                EnemyManager.AddAsteroid(new Vector2(1920f - offSet.X, 1080f - offSet.Y + offSet2.Y), Vector2.Zero, 100, 0, 0, true);
                EnemyManager.AddAsteroid(new Vector2(1920f - offSet.X + offSet2.X, 1080f - offSet.Y), Vector2.Zero, 100, 0, 0, true);
                EnemyManager.AddAsteroid(new Vector2(offSet.X + offSet2.X, 1080f - offSet.Y - offSet2.Y), Vector2.Zero, 100, 0, 0, true);
                EnemyManager.AddAsteroid(new Vector2(offSet.X - offSet2.X, 1080f - offSet.Y), Vector2.Zero, 100, 0, 0, true);
                EnemyManager.AddAsteroid(new Vector2(offSet.X, 1080f - offSet.Y + offSet2.Y), Vector2.Zero, 100, 0, 0, true);
                EnemyManager.AddAsteroid(new Vector2(offSet.X + offSet2.X, offSet.Y + offSet2.Y), Vector2.Zero, 100, 0, 0, true);
                EnemyManager.AddAsteroid(new Vector2(offSet.X, offSet.Y - offSet2.Y), Vector2.Zero, 100, 0, 0, true);
                EnemyManager.AddAsteroid(new Vector2(offSet.X - offSet2.X, offSet.Y), Vector2.Zero, 100, 0, 0, true);
            }

            // Figure-eight layout: two checkpoints share the screen centre, one for each direction
            // through it.
            if (track == 1)
            {
                //New Map
                Vector2 offSet = new Vector2(250, 250);
                Vector2 offSet2 = new Vector2(200, 200);
                lapsRemaining[0] = 2;
                lapsRemaining[1] = 2;
                lapsRemaining[2] = 2;
                lapsRemaining[3] = 2;
                // The start point is (605,250), halfway between the left edge margin and the
                // centre, on the top row.
                StartPosition[0] = new Vector2((offSet.X + 1920 / 2f) / 2, offSet.Y);
                StartPosition[1] = new Vector2((offSet.X + 1920 / 2f) / 2, offSet.Y);
                StartPosition[2] = new Vector2((offSet.X + 1920 / 2f) / 2, offSet.Y);
                StartPosition[3] = new Vector2((offSet.X + 1920 / 2f) / 2, offSet.Y);
                StartRotation[0] = DegToRad(130);
                StartRotation[1] = DegToRad(130);
                StartRotation[2] = DegToRad(130);
                StartRotation[3] = DegToRad(130);

                // The centre checkpoint's trailing points sit 5 pixels left of centre, while its
                // twin added later sits 5 pixels right; they are 200 pixels above and below.
                WayPointList.Add(new Waypoint(new Vector2(1920f / 2, 1080f / 2), DegToRad(130), new Vector2(1920f / 2 - 5, 1080f / 2 + offSet2.Y), new Vector2(1920f / 2 - 5, 1080f / 2 - offSet2.Y)));
                WayPointList.Add(new Waypoint(new Vector2((1920f - offSet.X + 1920 / 2f) / 2, 1080f - offSet.Y), DegToRad(50), new Vector2((1920f - offSet.X + 1920f / 2) / 2, 1080f - offSet.Y + offSet2.Y), new Vector2((1920f - offSet.X + 1920 / 2f) / 2, 1080f - offSet.Y - offSet2.Y)));
                WayPointList.Add(new Waypoint(new Vector2(1920f - offSet.X, 1080f / 2), DegToRad(310), new Vector2(1920f - offSet.X + offSet2.X, 1080f / 2), new Vector2(1920f - offSet.X - offSet2.X, 1080f / 2)));
                WayPointList.Add(new Waypoint(new Vector2((1920f - offSet.X + 1920 / 2f) / 2, offSet.Y), DegToRad(230), new Vector2((1920f - offSet.X + 1920 / 2f) / 2, offSet.Y - offSet2.Y), new Vector2((1920f - offSet.X + 1920 / 2f) / 2, offSet.Y + offSet2.Y)));
                WayPointList.Add(new Waypoint(new Vector2(1920f / 2, 1080f / 2), DegToRad(230), new Vector2(1920f / 2 + 5, 1080f / 2 - offSet2.Y), new Vector2(1920f / 2 + 5, 1080f / 2 + offSet2.Y)));
                WayPointList.Add(new Waypoint(new Vector2((offSet.X + 1920 / 2f) / 2, 1080f - offSet.Y), DegToRad(310), new Vector2((offSet.X + 1920 / 2f) / 2, 1080f - offSet.Y - offSet2.Y), new Vector2((offSet.X + 1920 / 2f) / 2, 1080f - offSet.Y + offSet2.Y)));
                WayPointList.Add(new Waypoint(new Vector2(offSet.X, 1080f / 2), DegToRad(50), new Vector2(offSet.X + offSet2.X, 1080f / 2), new Vector2(offSet.X - offSet2.X, 1080f / 2)));
                WayPointList.Add(new Waypoint(new Vector2((offSet.X + 1920f / 2) / 2, offSet.Y), DegToRad(130), new Vector2((offSet.X + 1920f / 2) / 2, offSet.Y + offSet2.Y), new Vector2((offSet.X + 1920f / 2) / 2, offSet.Y - offSet2.Y)));

                // Fourteen asteroids, two per checkpoint pair plus the centre column at (960,740)
                // and (960,340).
                EnemyManager.AddAsteroid(new Vector2(1920 / 2f, 1080f / 2 + offSet2.Y), Vector2.Zero, 100, 0, 0, true);
                EnemyManager.AddAsteroid(new Vector2(1920 / 2f, 1080f / 2 - offSet2.Y), Vector2.Zero, 100, 0, 0, true);
                EnemyManager.AddAsteroid(new Vector2((1920f - offSet.X + 1920 / 2) / 2, 1080f - offSet.Y + offSet2.Y), Vector2.Zero, 100, 0, 0, true);
                EnemyManager.AddAsteroid(new Vector2((1920f - offSet.X + 1920 / 2) / 2, 1080f - offSet.Y - offSet2.Y), Vector2.Zero, 100, 0, 0, true);
                EnemyManager.AddAsteroid(new Vector2(1920f - offSet.X + offSet2.X, 1080f / 2), Vector2.Zero, 100, 0, 0, true);
                EnemyManager.AddAsteroid(new Vector2(1920f - offSet.X - offSet2.X, 1080f / 2), Vector2.Zero, 100, 0, 0, true);
                EnemyManager.AddAsteroid(new Vector2((1920f - offSet.X + 1920 / 2f) / 2, offSet.Y + offSet2.Y), Vector2.Zero, 100, 0, 0, true);
                EnemyManager.AddAsteroid(new Vector2((1920f - offSet.X + 1920 / 2f) / 2, offSet.Y - offSet2.Y), Vector2.Zero, 100, 0, 0, true);
                EnemyManager.AddAsteroid(new Vector2((1920 / 2f + offSet.X) / 2, 1080f - offSet.Y + offSet2.Y), Vector2.Zero, 100, 0, 0, true);
                EnemyManager.AddAsteroid(new Vector2((1920 / 2f + offSet.X) / 2, 1080f - offSet.Y - offSet2.Y), Vector2.Zero, 100, 0, 0, true);
                EnemyManager.AddAsteroid(new Vector2(offSet.X + offSet2.X, 1080f / 2), Vector2.Zero, 100, 0, 0, true);
                EnemyManager.AddAsteroid(new Vector2(offSet.X - offSet2.X, 1080f / 2), Vector2.Zero, 100, 0, 0, true);
                EnemyManager.AddAsteroid(new Vector2((offSet.X + 1920 / 2f) / 2, offSet.Y + offSet2.Y), Vector2.Zero, 100, 0, 0, true);
                EnemyManager.AddAsteroid(new Vector2((offSet.X + 1920 / 2f) / 2, offSet.Y - offSet2.Y), Vector2.Zero, 100, 0, 0, true);
                FinishCheckPoint = WayPointList.Count - 1;
            }

            // Closed circuit with inner walls: one lap, a start at the top middle, and nine
            // checkpoints.
            if (track == 2)
            {
                lapsRemaining[0] = 1;
                lapsRemaining[1] = 1;
                lapsRemaining[2] = 1;
                lapsRemaining[3] = 1;
                StartPosition[0] = new Vector2(1920 / 2f, 100);
                StartPosition[1] = new Vector2(1920 / 2f, 100);
                StartPosition[2] = new Vector2(1920 / 2f, 100);
                StartPosition[3] = new Vector2(1920 / 2f, 100);
                StartRotation[0] = DegToRad(90);
                StartRotation[1] = DegToRad(90);
                StartRotation[2] = DegToRad(90);
                StartRotation[3] = DegToRad(90);

                // The first checkpoint sits near the top-right corner.
                WayPointList.Add(new Waypoint(new Vector2(1920 - 150, 150), DegToRad(180), new Vector2(1920 - 300, 300), new Vector2(1920, 100)));
                WayPointList.Add(new Waypoint(new Vector2(1920 - 200, 880), DegToRad(180), new Vector2(1920 - 300, 1080 - 240), new Vector2(1920, 1080 - 100)));
                WayPointList.Add(new Waypoint(new Vector2(1920 / 2 + 200, 880 - 30), DegToRad(45), new Vector2(1920 / 2 + 370, 1080 - 240), new Vector2(1920 / 2, 540 + 200)));
                WayPointList.Add(new Waypoint(new Vector2(1920 / 2 + 560, 400), DegToRad(270), new Vector2(1920 / 2 + 560, 300), new Vector2(1920 / 2 + 380, 1080 / 2 + 20)));
                WayPointList.Add(new Waypoint(new Vector2(1920 / 2 - 560, 400), DegToRad(160), new Vector2(1920 / 2 - 560, 300), new Vector2(1920 / 2 - 380, 1080 / 2 + 20)));
                WayPointList.Add(new Waypoint(new Vector2(1920 / 2 - 200, 880 - 30), DegToRad(200), new Vector2(1920 / 2 - 370, 1080 - 240), new Vector2(1920 / 2, 540 + 200)));
                WayPointList.Add(new Waypoint(new Vector2(200, 880), DegToRad(0), new Vector2(300, 1080 - 240), new Vector2(0, 1080 - 100)));
                WayPointList.Add(new Waypoint(new Vector2(150, 150), DegToRad(90), new Vector2(300, 300), new Vector2(0, 100)));
                // The last checkpoint is the start point itself at (960,100), which is also the
                // finish.
                WayPointList.Add(new Waypoint(new Vector2(1920 / 2f, 100), DegToRad(90), new Vector2(1920 / 2f, 300), new Vector2(1920 / 2f, -5)));

                // Walls are lines of asteroids. Passing true skips the first asteroid where a wall
                // starts on an existing end point.
                makeAWall(new Vector2(300, 300), new Vector2(1920 - 300, 300));
                makeAWall(new Vector2(1920 - 300, 300), new Vector2(1920 - 300, 1080 - 240), true);
                makeAWall(new Vector2(300, 300), new Vector2(300, 1080 - 240), true);
                makeAWall(new Vector2(1920 / 2 - 380, 560), new Vector2(1920 - 580, 560));
                makeAWall(new Vector2(960, 540), new Vector2(960, 1080 - 50), true);
                makeAWall(new Vector2(1920 - 300, 1080 - 240), new Vector2(1920 / 2 + 370, 1080 - 240), true);
                makeAWall(new Vector2(300, 1080 - 240), new Vector2(1920 / 2 - 370, 1080 - 240), true);

                // The finish is the ninth checkpoint, the start point.
                FinishCheckPoint = WayPointList.Count - 1;
            }//end: if

            // Slalom layout: one lap, with six gates along y = 320 from left to right and six
            // along y = 760 from right to left.
            if (track == 3)
            {
                lapsRemaining[0] = 1;
                lapsRemaining[1] = 1;
                lapsRemaining[2] = 1;
                lapsRemaining[3] = 1;
                StartPosition[0] = new Vector2(160, 760);
                StartPosition[1] = new Vector2(160, 760);
                StartPosition[2] = new Vector2(160, 760);
                StartPosition[3] = new Vector2(160, 760);
                StartRotation[0] = DegToRad(0);
                StartRotation[1] = DegToRad(0);
                StartRotation[2] = DegToRad(0);
                StartRotation[3] = DegToRad(0);

                // The top row's gate centres are at x = 160, 480, ... 1760. Even gates point one
                // way and odd gates the other, so ships weave around the asteroids between them.
                for (int k = 0; k < 6; k++)
                {
                    if (k % 2 == 0)
                    {
                        // For k = 0 the gate is at (160,320) with trailing points (320,320) and
                        // (0,320).
                        WayPointList.Add(new Waypoint(new Vector2(160 + k * 320, 320), DegToRad(0), new Vector2(320 + k * 320, 320), new Vector2(k * 320, 320)));
                    }

                    if (k % 2 == 1)
                    {
                        WayPointList.Add(new Waypoint(new Vector2(160 + k * 320, 320), DegToRad(180), new Vector2(k * 320, 320), new Vector2(320 + k * 320, 320)));
                    }

                    if (k < 5)
                    {
                        // Top-row asteroids at x = 320, 640, 960, 1280 and 1600 split the gates
                        // apart.
                        EnemyManager.AddAsteroid(new Vector2(320 + 320 * k, 320), Vector2.Zero, 100, 0, 0, true);
                    }
                }
                for (int k = 0; k < 6; k++)
                {
                    if (k % 2 == 0)
                    {
                        // Bottom-row gates run right to left, starting at (1760,760).
                        WayPointList.Add(new Waypoint(new Vector2(1920 - 160 - k * 320, 760), DegToRad(180), new Vector2(1600 - k * 320, 760), new Vector2(1920 - k * 320, 760)));
                    }

                    if (k % 2 == 1)
                    {
                        WayPointList.Add(new Waypoint(new Vector2(1920 - 160 - k * 320, 760), DegToRad(0), new Vector2(1920 - k * 320, 760), new Vector2(1600 - k * 320, 760)));
                    }

                    if (k > 0)
                    {
                        // Bottom-row asteroids at x = 1600 down to 320.
                        EnemyManager.AddAsteroid(new Vector2(1920 - 320 * k, 760), Vector2.Zero, 100, 0, 0, true);
                    }
                }

                // Two vertical columns at x = 320 and 1600, at y = 408, 496, 584 and 672, separate
                // the two rows.
                for (int k = 408; k < 760; k += 88)
                {
                    EnemyManager.AddAsteroid(new Vector2(320, k), Vector2.Zero, 100, 0, 0, true);
                    EnemyManager.AddAsteroid(new Vector2(1600, k), Vector2.Zero, 100, 0, 0, true);
                }

                FinishCheckPoint = WayPointList.Count - 1;
            }//end: if

            // Same figure-eight plan as track 1, with rocks at 145 instead of 200 and different
            // angles on the side checkpoints.
            if (track == 4)
            {
                //New Map 2
                Vector2 offSet = new Vector2(250, 250);
                // The smaller offset brings the rocks, and so the gate width, closer to each
                // checkpoint.
                Vector2 offSet2 = new Vector2(145, 145);
                lapsRemaining[0] = 2;
                lapsRemaining[1] = 2;
                lapsRemaining[2] = 2;
                lapsRemaining[3] = 2;
                StartPosition[0] = new Vector2((offSet.X + 1920 / 2f) / 2, offSet.Y);
                StartPosition[1] = new Vector2((offSet.X + 1920 / 2f) / 2, offSet.Y);
                StartPosition[2] = new Vector2((offSet.X + 1920 / 2f) / 2, offSet.Y);
                StartPosition[3] = new Vector2((offSet.X + 1920 / 2f) / 2, offSet.Y);
                StartRotation[0] = DegToRad(130);
                StartRotation[1] = DegToRad(130);
                StartRotation[2] = DegToRad(130);
                StartRotation[3] = DegToRad(130);

                WayPointList.Add(new Waypoint(new Vector2(1920f / 2, 1080f / 2), DegToRad(130), new Vector2(1920f / 2 - 5, 1080f / 2 + offSet2.Y), new Vector2(1920f / 2 - 5, 1080f / 2 - offSet2.Y)));
                WayPointList.Add(new Waypoint(new Vector2((1920f - offSet.X + 1920f / 2) / 2, 1080f - offSet.Y), DegToRad(50), new Vector2((1920f - offSet.X + 1920f / 2) / 2, 1080f - offSet.Y + offSet2.Y), new Vector2((1920f - offSet.X + 1920f / 2) / 2, 1080f - offSet.Y - offSet2.Y)));
                WayPointList.Add(new Waypoint(new Vector2(1920f - offSet.X, 1080f / 2), DegToRad(330), new Vector2(1920f - offSet.X + offSet2.X, 1080f / 2), new Vector2(1920f - offSet.X - offSet2.X, 1080f / 2)));
                WayPointList.Add(new Waypoint(new Vector2((1920f - offSet.X + 1920f / 2) / 2, offSet.Y), DegToRad(230), new Vector2((1920f - offSet.X + 1920f / 2) / 2, offSet.Y - offSet2.Y), new Vector2((1920f - offSet.X + 1920f / 2) / 2, offSet.Y + offSet2.Y)));
                WayPointList.Add(new Waypoint(new Vector2(1920f / 2, 1080f / 2), DegToRad(230), new Vector2(1920f / 2 + 5, 1080f / 2 - offSet2.Y), new Vector2(1920f / 2 + 5, 1080f / 2 + offSet2.Y)));
                WayPointList.Add(new Waypoint(new Vector2((offSet.X + 1920f / 2) / 2, 1080f - offSet.Y), DegToRad(310), new Vector2((offSet.X + 1920f / 2) / 2, 1080f - offSet.Y - offSet2.Y), new Vector2((offSet.X + 1920f / 2) / 2, 1080f - offSet.Y + offSet2.Y)));
                WayPointList.Add(new Waypoint(new Vector2(offSet.X, 1080f / 2), DegToRad(30), new Vector2(offSet.X + offSet2.X, 1080f / 2), new Vector2(offSet.X - offSet2.X, 1080f / 2)));
                WayPointList.Add(new Waypoint(new Vector2((offSet.X + 1920f / 2) / 2, offSet.Y), DegToRad(130), new Vector2((offSet.X + 1920f / 2) / 2, offSet.Y + offSet2.Y), new Vector2((offSet.X + 1920f / 2) / 2, offSet.Y - offSet2.Y)));

                EnemyManager.AddAsteroid(new Vector2(1920 / 2f, 1080f / 2 + offSet2.Y), Vector2.Zero, 100, 0, 0, true);
                EnemyManager.AddAsteroid(new Vector2(1920 / 2f, 1080f / 2 - offSet2.Y), Vector2.Zero, 100, 0, 0, true);
                EnemyManager.AddAsteroid(new Vector2((1920f - offSet.X + 1920f / 2) / 2, 1080f - offSet.Y + offSet2.Y), Vector2.Zero, 100, 0, 0, true);
                EnemyManager.AddAsteroid(new Vector2((1920f - offSet.X + 1920f / 2) / 2, 1080f - offSet.Y - offSet2.Y), Vector2.Zero, 100, 0, 0, true);
                EnemyManager.AddAsteroid(new Vector2(1920f - offSet.X + offSet2.X, 1080f / 2), Vector2.Zero, 100, 0, 0, true);
                EnemyManager.AddAsteroid(new Vector2(1920f - offSet.X - offSet2.X, 1080f / 2), Vector2.Zero, 100, 0, 0, true);
                EnemyManager.AddAsteroid(new Vector2((1920f - offSet.X + 1920f / 2) / 2, offSet.Y + offSet2.Y), Vector2.Zero, 100, 0, 0, true);
                EnemyManager.AddAsteroid(new Vector2((1920f - offSet.X + 1920f / 2) / 2, offSet.Y - offSet2.Y), Vector2.Zero, 100, 0, 0, true);
                EnemyManager.AddAsteroid(new Vector2((1920 / 2f + offSet.X) / 2, 1080f - offSet.Y + offSet2.Y), Vector2.Zero, 100, 0, 0, true);
                EnemyManager.AddAsteroid(new Vector2((1920 / 2f + offSet.X) / 2, 1080f - offSet.Y - offSet2.Y), Vector2.Zero, 100, 0, 0, true);
                EnemyManager.AddAsteroid(new Vector2(offSet.X + offSet2.X, 1080f / 2), Vector2.Zero, 100, 0, 0, true);
                EnemyManager.AddAsteroid(new Vector2(offSet.X - offSet2.X, 1080f / 2), Vector2.Zero, 100, 0, 0, true);
                EnemyManager.AddAsteroid(new Vector2((offSet.X + 1920f / 2) / 2, offSet.Y + offSet2.Y), Vector2.Zero, 100, 0, 0, true);
                EnemyManager.AddAsteroid(new Vector2((offSet.X + 1920f / 2) / 2, offSet.Y - offSet2.Y), Vector2.Zero, 100, 0, 0, true);
                FinishCheckPoint = WayPointList.Count - 1;
            }

            if (track == 5)
            {
                //donut map
                Options.isReverseThrustAllowed = false;
                // Four laps of the ring: the race is won on the fifth finish crossing.
                lapsRemaining[0] = 4;
                lapsRemaining[1] = 4;
                lapsRemaining[2] = 4;
                lapsRemaining[3] = 4;
                // Ships start at (600,540), left of centre, facing down the screen by this file's
                // angle convention.
                StartPosition[0] = new Vector2(1920 / 2 - 360, 1080 / 2);
                StartPosition[1] = new Vector2(1920 / 2 - 360, 1080 / 2);
                StartPosition[2] = new Vector2(1920 / 2 - 360, 1080 / 2);
                StartPosition[3] = new Vector2(1920 / 2 - 360, 1080 / 2);
                StartRotation[0] = DegToRad(90);
                StartRotation[1] = DegToRad(90);
                StartRotation[2] = DegToRad(90);
                StartRotation[3] = DegToRad(90);

                // Only two checkpoints, at the right and left edges, with trailing points just
                // beyond the top and bottom of the screen.
                WayPointList.Add(new Waypoint(new Vector2(1920 - 100, 1080 / 2), DegToRad(270), new Vector2(1920 - 600, 1080 + 20), new Vector2(1920 - 600, -20)));
                WayPointList.Add(new Waypoint(new Vector2(100, 1080 / 2), DegToRad(90), new Vector2(600, -20), new Vector2(600, 1080 + 20)));

                FinishCheckPoint = WayPointList.Count - 1;
            }//end: if

            // Free races (negative level) replace every slot's lap count with the chosen target
            // minus one.
            if (currentLevel < 0)
            {
                // A target of 3 gives 2 laps, so the race is won on the third finish crossing.
                int laps = (int)Options.targetScore - 1;
                for (int lapValue = 0; lapValue < lapsRemaining.Length; lapValue++)
                    lapsRemaining[lapValue] = laps;
                
            }//end: if-else
        }//end: tracke values

        /// <summary>
        /// make an asteroid wall
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="dontPlaceFirstOne"></param>
        private void makeAWall(Vector2 start, Vector2 end, bool dontPlaceFirstOne = false)
        {
            // The wall is split into whole 90-pixel spaces, rounded down: from (300,300) to
            // (1620,300), 1320 / 90 gives 14 spaces.
            int numSpaces = (int)(Vector2.Distance(start, end) / 90f);
            // One more asteroid than spaces, so both end points are covered: 15 asteroids about
            // 94.3 pixels apart in the example.
            for (int k = 0; k < numSpaces + 1; k++)
            {
                // k == 0 is the start point, skipped when requested so walls that meet at a corner
                // don't stack two asteroids.
                if (!(k == 0 & dontPlaceFirstOne))
                {
                    // Linear interpolation: k = 0 gives start and k = numSpaces gives end.
                    EnemyManager.AddAsteroid((end * k / (float)numSpaces) + (start * (numSpaces - k) / (float)numSpaces), Vector2.Zero, 100, 0, 0, true);
                }
            }//end forloop for horizontal track
        }//end: make wall

        /// <summary>
        /// Internal mapping uses radians, this converts from degrees for 
        /// easier human understanding
        /// </summary>
        /// <param name="degrees"></param>
        /// <returns></returns>
        public float DegToRad(float degrees)
        {
            // 90 degrees becomes π/2, about 1.5708.
            return (float)((degrees * Math.PI) / 180.0f);
        }
        #endregion
    }
}
