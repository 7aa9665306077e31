#region Using statements

using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using GameStateManagement;

#endregion


namespace World_Destroyers
{
    /// <summary>
    /// The tutorial screen implements tutorial levels
    /// </summary>
    public class TutorialScreen : GameScreen
    {
        #region Fields

        private ContentManager content;
        private SpriteFont gameFont;
        private float pauseAlpha;
        private InputAction pauseAction;
        
        // Game state properties
        private InstructionManager InstructionManager1;
        /// <summary>
        /// Offset by 42 wherever it is passed on, so the movement lesson (0) uses level 42 and the
        /// weapons lesson (1) uses level 43. Only CheckIfDoneTutorial changes it.
        /// </summary>
        private int tutorialToLoad;
        private bool IsStoryModeStart;
        enum GameStates
        {
            Starting,
            Playing,
            GameOver,
        };
        private GameStates CurrentGameState;

        enum TutorialLesson
        {
            Movement,
            Weapons,
        }
        private TutorialLesson CurrentLesson;

        // game properties shared across game states
        int millisecondsToNextTutorialStep = 7500; // 7.5 seconds to start with
        /// <summary>
        /// False while the current step waits for the players to park in the ring. CheckInTimer
        /// only counts down while this is false, and the step timer only runs while it is true.
        /// </summary>
        bool nextStepisTimed = true;
        int tutorialStep;
        Color tutorialTextColour = Color.White;
        string tutorialTextToShow = "Test that Tutorial!";
        /// <summary>
        /// Milliseconds of red and white blinking left on the current prompt. While it is above
        /// zero, checkTutorialStep returns early, so the step timer also stops.
        /// </summary>
        private int flashCounter;
        /// <summary>
        /// Set by the weapons lesson set-up so the first Playing frame swaps the "ready" prompt for
        /// the next one.
        /// </summary>
        private bool loadWarpInstructions;

        // spawning fighters
        private bool[] playerCheckedIn = new bool[4];
        /// <summary>
        /// Indexed by spawn side 0 to 3, as used by AddFighter. Filled in InitializeTutorial.
        /// </summary>
        private float[] fighterSpawnAngle = new float[4];

        // for the game over messages
        private float GameOverTimer;
        /// <summary>
        /// The end-of-lesson message and the quit input wait this long after GameOver is entered.
        /// </summary>
        private const int GameOverInterval = 500; // 1/2 sec
        private bool CanQuit;

        // first run and showing instructions
        private bool isFirstRun;
        private bool isShowInstructions;

        // ring stuff
        private float CheckInTimer;
        /// <summary>
        /// The ring appears 3.5 s after an untimed step starts, because CheckInTimer must fall
        /// below zero first.
        /// </summary>
        private const int CheckInInterval = 3500; // 3.5 sec
        private Texture2D tutorialBackgroundTexture;
        private Texture2D tutorialRingTexture;
        /// <summary>
        /// Centre of the 1920x1080 virtual screen the ScreenManager is created with.
        /// </summary>
        private Vector2 ringPosition = new Vector2(960, 540);
        Random random = new Random();
        private string parkString = "Park To Continue";

        #endregion

        #region Initialization


        /// <summary>
        /// Constructor.
        /// </summary>
        public TutorialScreen(bool isStoryModeStart)
        {
            this.ScreenName = "TutorialScreen";
            this.TransitionOnTime = TimeSpan.FromSeconds(1.5);
            this.TransitionOffTime = TimeSpan.FromSeconds(0.5);
            pauseAction = new InputAction(new Buttons[] { Buttons.Start, Buttons.Back },
                                          new Keys[] { Keys.Escape }, true);
            IsStoryModeStart = isStoryModeStart;
            // These globals outlive this screen, so later screens see wrap-around walls, story
            // mode and co-op unless they set them again.
            Options.CurrentWallMode = Options.WallModes.WrapAround;
            Options.CurrentGameMode = Options.GameModes.Story;
            Options.CoopMode = true;
        }
        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        public override void Activate(bool instancePreserved)
        {
            // only load content once!
            if (!instancePreserved)
            {
                if (content == null)
                {
                    // Each screen owns its ContentManager, so Unload frees only this screen's
                    // assets.
                    content = new ContentManager(ScreenManager.Game.Services, "Content");
                }
                AudioManager.StopAllSounds();
                AudioManager.PlayMusic("good notes", true, false, false);
                gameFont = content.Load<SpriteFont>("Fonts/menufont");

                // load the tutorial specific content
                tutorialBackgroundTexture = content.Load<Texture2D>("Textures/Background/GridBackground_2");
                tutorialRingTexture = content.Load<Texture2D>("Textures/Game/Hill3");

                // Created before the LoadContent and Initialize calls below, which use it.
                InstructionManager1 = new InstructionManager(tutorialToLoad + 42);

                // load the game manager content
                PlayerManager.LoadContent(content, true);
                InstructionManager1.LoadContent(content, false, true);
                EnemyManager.LoadContent(content);
                WeaponsManager.LoadContent(content);
                ScoreBoardManager.LoadContent(content);
                PowerUpManager.LoadContent(content);
                EffectsManager.LoadContent(content);
                ParticleEffectManager.LoadContent(content);

                // get the game globals setup
                PlayerManager.Initialize(true);
                InstructionManager1.Initialize();
                EnemyManager.Initialize();
                WeaponsManager.Initialize();
                ScoreBoardManager.InitializeStoryMode();
                PowerUpManager.Initialize();
                EffectsManager.Initialize();
                ParticleEffectManager.Initialize();

                PlayerManager.ResetPlayerValues(200); // reset the player's shields and such to normal

                // setup game state booleans
                GameOverTimer = GameOverInterval;
                CanQuit = false;

                // set the tutorial up
                CurrentLesson = TutorialLesson.Movement;
                // Starting runs InitializeTutorial on the first Update through isFirstRun, not
                // here.
                CurrentGameState = GameStates.Starting;
                isFirstRun = true;
                isShowInstructions = true;
                for (int i = 0; i < playerCheckedIn.Length; i++)
                {
                    playerCheckedIn[i] = false;
                }

                // once the load has finished, we use ResetElapsedTime to tell the game's
                // timing mechanism that we have just finished a very long frame, and that
                // it should not try to catch up.
                ScreenManager.Game.ResetElapsedTime();
            }
        }


        public override void Deactivate()
        {
            base.Deactivate();
        }


        public override void Unload()
        {
            AudioManager.ClearCurrentlyPlaying();
            content.Unload();
        }


        #endregion

        #region Update and Draw

        /// <summary>
        /// Updates the tutorial screen: processes open menu situations, and figures out what state we're in on starting
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            // Passing false keeps the base class from transitioning this screen off when the pause
            // menu covers it. The dimming is done with pauseAlpha instead.
            base.Update(gameTime, otherScreenHasFocus, false);

            // Gradually fade in or out depending on whether we are covered by the pause screen.
            if (coveredByOtherScreen)
            {
                // Steps of 1/8 per update. At 30 fps the fade takes 8 frames, about 0.27 s.
                this.pauseAlpha = Math.Min(this.pauseAlpha + 1f / 8, 1);
            }
            else
            {
                this.pauseAlpha = Math.Max(this.pauseAlpha - 1f / 8, 0);
            }

            if (IsActive)
            {
                // what game state are we in now?
                switch (CurrentGameState)
                {
                    case GameStates.Starting: // intro with the briefing display
                        if (isFirstRun)
                        {
                            // isFirstRun is set again by CheckIfDoneTutorial when the movement
                            // lesson ends, so this block runs once per lesson and sets up the
                            // weapons lesson with tutorialToLoad = 1.
                            isFirstRun = false;
                            InitializeTutorial();
                            isShowInstructions = true;
                            // checkTutorialStep holds prompts beyond step 1 until this becomes
                            // true again.
                            Options.hasPlayerSpawned = false; // hack fix for players not spawining in story
                            InstructionManager1.InitializeBriefingDisplay(tutorialToLoad + 42);
                            WeaponsManager.SetupNextLevelWeapons(tutorialToLoad + 42, null);
                            PowerUpManager.SetupLevelPowerUps(tutorialToLoad + 42, null);
                        }
                        
                        InstructionManager1.Update(gameTime);

                        PlayerManager.Update(gameTime);
                        EnemyManager.Update(gameTime, false);
                        WeaponsManager.Update(gameTime);
                        EffectsManager.Update(gameTime, false);

                        AudioManager.Update();
                        break;

                    case GameStates.Playing: // playing the tutorial
                        PlayerManager.Update(gameTime);
                        EnemyManager.Update(gameTime, true);
                        // Power-ups are only updated from step 10 on.
                        if (tutorialStep >= 10)
                        {
                            PowerUpManager.Update(gameTime, true);
                        }
                        WeaponsManager.Update(gameTime);
                        CollisionManager.Update(gameTime);
                        ParticleEffectManager.Update(gameTime);
                        EffectsManager.Update(gameTime, true);

                        AudioManager.Update();
                        // The check-in test runs before the step timer, so a lesson that finishes
                        // this frame changes state before the prompt logic runs.
                        CheckIfDoneTutorial(gameTime);
                        checkTutorialStep(gameTime);
                        break;

                    case GameStates.GameOver: // game over flashing for a bit
                        EnemyManager.Update(gameTime, false);
                        PowerUpManager.Update(gameTime, false);
                        WeaponsManager.Update(gameTime);
                        CollisionManager.Update(gameTime);
                        ParticleEffectManager.Update(gameTime);
                        EffectsManager.Update(gameTime, false);

                        AudioManager.Update();
                        // ElapsedGameTime.Milliseconds is only the millisecond part of the frame
                        // time, about 33 at 30 fps.
                        GameOverTimer -= gameTime.ElapsedGameTime.Milliseconds;
                        if (GameOverTimer <= 0)
                        {
                            CanQuit = true;
                        }
                        break;
                }
            }
        }

        
        public override void HandleInput(GameTime gameTime, InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // The game pauses either if the user presses the pause button, or if
            // they unplug the active gamepad. This requires us to keep track of
            // whether a gamepad was ever plugged in, because we don't want to pause
            // on PC if they are playing with a keyboard and have no gamepad at all!
            int playerIndex = 0;
            // Only the first pad and keyboard are checked for a disconnect. Pausing does not end
            // input handling for this frame.
            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                       input.GamePadWasConnected[playerIndex];

            PlayerIndex player;
            if (pauseAction.Evaluate(input, ControllingPlayer, out player) || gamePadDisconnected)
            {
                if (IsStoryModeStart)
                {
                    // The two pause menus differ only in the first argument: 1 for a story start,
                    // -1 otherwise.
                    ScreenManager.AddScreen(new PauseMenuScreen(1, 0, true, false, false, false, true, false, null, null), ControllingPlayer);
                }
                else
                {
                    ScreenManager.AddScreen(new PauseMenuScreen(-1, 0, true, false, false, false, true, false, null, null), ControllingPlayer);
                }
            }

            // what to do with the input in each game state?
            switch (CurrentGameState)
            {
                case GameStates.Starting:
                    // check both player's intro keys for hide the briefing input
                    for (int i = PlayerManager.PlayerList.Count - 1; i >= 0; i--)
                    {
                        if (PlayerManager.PlayerList[i] != null)
                        {
                            if (InstructionManager1.HandleControllerInput(input.CurrentGamePadStates[i], input.LastGamePadStates[i], input.CurrentKeyboardStates[0], input.LastKeyboardStates[0]))
                            {
                                isShowInstructions = false;
                                CurrentGameState = GameStates.Playing;
                            }
                        }
                    }
                    break;

                case GameStates.Playing:
                    for (int i = PlayerManager.PlayerList.Count - 1; i >= 0; i--)
                    {
                        if (PlayerManager.PlayerList[i] != null)
                        {
                            PlayerManager.PlayerList[i].HandleControllerInput(input.CurrentGamePadStates[i],
                                                                               input.LastGamePadStates[i],
                                                                               input.CurrentKeyboardStates[0],
                                                                               input.LastKeyboardStates[0],
                                                                               input.CurrentMouseState,
                                                                               input.LastMouseState,
                                                                               gameTime, Vector2.Zero, -1);
                            WeaponsManager.HandleControllerInput(input.CurrentGamePadStates[i],
                                                                input.LastGamePadStates[i],
                                                                input.CurrentKeyboardStates[0],
                                                                input.LastKeyboardStates[0],
                                                                input.CurrentMouseState,
                                                                input.LastMouseState,
                                                                PlayerManager.PlayerList[i],
                                                                gameTime);
                        }
                    }
                    break;

                case GameStates.GameOver:
                    for (int i = PlayerManager.PlayerList.Count - 1; i >= 0; i--)
                    {
                        if (PlayerManager.PlayerList[i] != null)
                        {
                            PlayerManager.PlayerList[i].HandleControllerInput(input.CurrentGamePadStates[i],
                                                                               input.LastGamePadStates[i],
                                                                               input.CurrentKeyboardStates[0],
                                                                               input.LastKeyboardStates[0],
                                                                               input.CurrentMouseState,
                                                                               input.LastMouseState,
                                                                               gameTime, Vector2.Zero, -1);
                            WeaponsManager.HandleControllerInput(input.CurrentGamePadStates[i],
                                                                input.LastGamePadStates[i],
                                                                input.CurrentKeyboardStates[0],
                                                                input.LastKeyboardStates[0],
                                                                input.CurrentMouseState, 
                                                                input.LastMouseState,
                                                                PlayerManager.PlayerList[i],
                                                                gameTime);
                        }
                    }

                    // Quit input is ignored until GameOverTimer has run down. Until then players
                    // can still fly and fire.
                    if (CanQuit)
                    {
                        for (int i = PlayerManager.PlayerList.Count - 1; i >= 0; i--)
                        {
                            if (PlayerManager.PlayerList[i] != null)
                            {
                                if (IsStoryModeStart)
                                {
                                    // A story start moves on to the briefing with A. A start from
                                    // the menu goes back to the menu with B.
                                    if (PlayerManager.PlayerList[i].HandleIsAPressed(input.CurrentGamePadStates[i],
                                                                                      input.LastGamePadStates[i],
                                                                                      input.CurrentKeyboardStates[0],
                                                                                      input.LastKeyboardStates[0]))
                                    {
                                        LoadingScreen.Load(ScreenManager, true, null, new BriefingScreen(1, null));
                                    }
                                }
                                else
                                {

                                    if (PlayerManager.PlayerList[i].HandleIsBPressed(input.CurrentGamePadStates[i],
                                                                                      input.LastGamePadStates[i],
                                                                                      input.CurrentKeyboardStates[0],
                                                                                      input.LastKeyboardStates[0]))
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

        public override void Draw(GameTime gameTime)
        {
            // clear to a black background
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target,
                                               Color.Black, 0, 0);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            // BackToFront draws higher depths first: background at 1, ring at 0.99, prompt text at
            // 0.98, end message at 0.
            spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend, null, null, null, null, ScreenManager.Scale);

            // draw the faint tutorial level graphics
            spriteBatch.Draw(tutorialBackgroundTexture, Vector2.Zero, null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 1);
            // The origin is half the measured size, so the prompt is centred on (960, 100) at
            // scale 2.
            spriteBatch.DrawString(gameFont, tutorialTextToShow, new Vector2(960, 100), tutorialTextColour, 0, new Vector2(gameFont.MeasureString(tutorialTextToShow).X / 2, gameFont.MeasureString(tutorialTextToShow).Y / 2), 2, SpriteEffects.None, 0.98f);

            // only draw the ring and text if we should only be checking in
            if (CheckInTimer < 0)
            {
                spriteBatch.DrawString(gameFont, parkString, ringPosition, Color.Aqua, 0, new Vector2(gameFont.MeasureString(parkString).X / 2, gameFont.MeasureString(parkString).Y / 2), 1.2f, SpriteEffects.None, 0.98f);
                spriteBatch.Draw(tutorialRingTexture, ringPosition, null, Color.Aqua, 0, new Vector2(100, 100), 2, SpriteEffects.None, 0.99f);
            }

            switch (CurrentGameState)
            {
                case GameStates.Starting: // intro, don't draw much except for background stuff
                    InstructionManager1.DrawControlText(spriteBatch);
                    InstructionManager1.Draw(spriteBatch, isShowInstructions);
                    PlayerManager.Draw(spriteBatch);
                    EnemyManager.Draw(spriteBatch);
                    EffectsManager.Draw(spriteBatch);
                    break;

                case GameStates.Playing: // playing, draw the player, enemies, etc.
                    InstructionManager1.DrawControlText(spriteBatch);
                    PowerUpManager.Draw(spriteBatch);
                    ParticleEffectManager.Draw(spriteBatch);
                    WeaponsManager.Draw(spriteBatch);
                    PlayerManager.Draw(spriteBatch);
                    EnemyManager.Draw(spriteBatch);
                    EffectsManager.Draw(spriteBatch);
                    break;

                case GameStates.GameOver: // level's done, but might still have some effects to do
                    InstructionManager1.DrawControlText(spriteBatch);
                    PowerUpManager.Draw(spriteBatch);
                    ParticleEffectManager.Draw(spriteBatch);
                    WeaponsManager.Draw(spriteBatch);
                    EnemyManager.Draw(spriteBatch);
                    EffectsManager.Draw(spriteBatch);
                    DrawGameOverMessages(spriteBatch);
                    break;
            }
            spriteBatch.End();

            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0 || pauseAlpha > 0)
            {
                // At full pause and fully transitioned on, this gives Lerp(0, 1, 0.5) = 0.5, so
                // the screen is half darkened.
                float alpha = MathHelper.Lerp(1f - TransitionAlpha, 1f, pauseAlpha / 2);

                ScreenManager.FadeBackBufferToBlack(alpha);
            }
        }

        private void DrawGameOverMessages(SpriteBatch spriteBatch)
        {
            // draw the game over stuff, if ready
            if (CanQuit)
            {
                string playString = "";
                if (IsStoryModeStart)
                {
                    playString = Info.ProceedToBriefingString;
                }
                else
                {
                    playString = Info.BackToMenuString;
                }
                // Only the X origin is set, so the text is centred horizontally and hangs down
                // from y = 250.
                spriteBatch.DrawString(gameFont, playString, new Vector2(960, 250), Color.Aqua, 0, new Vector2(gameFont.MeasureString(playString).X / 2, 0), 1.5f, SpriteEffects.None, 0.0f);
            }
        }

        /// <summary>
        /// Counts down the check-in delay, records parked players and advances the lesson once
        /// every player has checked in.
        /// </summary>
        private void CheckIfDoneTutorial(GameTime gameTime)
        {
            // run a check in timer if we're ready
            if (!nextStepisTimed) // deal with the Check In time stuff if the tutorial is ready to move onto the next level and we're halting all the other tutorial messages coming up
            {
                CheckInTimer -= gameTime.ElapsedGameTime.Milliseconds;
            }

            // see which players have parked in the ring
            if (CheckInTimer < 0)
            {
                foreach (Player player in PlayerManager.PlayerList)
                {
                    if (player != null && player.Active)
                    {
                        // don't let the player reach the respawn point
                        player.RespawnTimer = Options.ForceSpawnDelay;

                        // check the player's position
                        if (Vector2.Distance(player.Position, ringPosition) <= 200 && player.Velocity.Length() < 2)
                        {
                            // Check-ins stay set until InitializeTutorial clears them, so leaving
                            // the ring later does not undo one. PlayerIndex must be 0 to 3 to fit
                            // the array.
                            playerCheckedIn[player.PlayerIndex] = true;
                        }
                    }
                }
            }

            int numChecked = 0;
            foreach (bool playerStatus in playerCheckedIn)
            {
                if (playerStatus)
                {
                    numChecked++;
                }
            }

            bool isDone = false;
            // Equality with the player count. With NumberOfPlayers at zero, this is true on the
            // first call.
            if (numChecked == Options.NumberOfPlayers)
            {
                isDone = true;
            }

            if (isDone)
            {
                if (CurrentLesson == TutorialLesson.Movement)
                {
                    // Returning to Starting with isFirstRun set shows the briefing again and runs
                    // InitializeTutorial for the weapons lesson.
                    isFirstRun = true;
                    tutorialToLoad = 1;
                    CurrentGameState = GameStates.Starting;
                    CurrentLesson = TutorialLesson.Weapons;
                }
                else if (CurrentLesson == TutorialLesson.Weapons)
                {
                    CurrentGameState = GameStates.GameOver;
                }
                
                // reset the player ship values
                PlayerManager.ResetPlayerValues(99);
            }
        }

        /// <summary>
        /// Advances the timed prompts. It blinks each new prompt and stops at the steps that wait
        /// for the ring.
        /// </summary>
        private void checkTutorialStep(GameTime gameTime)
        {
            // load the next instruction
            if (loadWarpInstructions)
            {
                // Shown on the first Playing frame of the weapons lesson. It stays until a player
                // has spawned and the 100 ms step timer moves to step 8.
                tutorialTextToShow = Info.tutorialText[2];
                loadWarpInstructions = false;
            }

            // double blink the next instruction if needed
            if (flashCounter > 0)
            {
                flashCounter -= gameTime.ElapsedGameTime.Milliseconds;
                if (flashCounter <= 0)
                {
                    flashCounter = 0;
                    tutorialTextColour = Color.White;
                }
                else
                {
                    // The blink period is 120 ms. For example, 500 ms left gives 500 % 120 = 20,
                    // which is white, and 590 ms gives 110, which is red.
                    if (flashCounter % 120 <= 60)
                    {
                        tutorialTextColour = Color.White;
                    }
                    else
                    {
                        tutorialTextColour = Color.Red;
                    }
                }
                // skip checking for a new instruction if we're flashing - don't want the next instruction to appear while flashing
                return;
            }

            // check to see if we should move on to showing the next tutorial instruction
            if (tutorialStep > 1 && !Options.hasPlayerSpawned)
            {
                // hack statement to halt the tutorial text until a player spawns (so the text end up on the right part of the screen)
            }
            else
            {
                if (nextStepisTimed && millisecondsToNextTutorialStep > 0)
                {
                    // This can go below zero. It is only reloaded on timed steps, and the "> 0"
                    // test stops further advances until InitializeTutorial sets it again.
                    millisecondsToNextTutorialStep -= gameTime.ElapsedGameTime.Milliseconds;
                    if (millisecondsToNextTutorialStep <= 0)
                    {
                        // add the next instruction, and find out if it needs special handling on what to do for the next one
                        tutorialStep++;
                        flashCounter = Options.tutorialFlashLength;
                        // Info.tutorialText must have an entry for every step reached.
                        // Info.tutorialTiming is read only for timed steps.
                        tutorialTextToShow = Info.tutorialText[tutorialStep];

                        // Steps 7 and 11 end the movement and weapons lessons. They wait for the
                        // ring check-in, which then moves the lesson on.
                        if (tutorialStep == 7 || tutorialStep == 11) // disable timed event for the stop and check in steps
                        {
                            nextStepisTimed = false;
                        }
                        else
                        {
                            nextStepisTimed = true;
                            millisecondsToNextTutorialStep = Info.tutorialTiming[tutorialStep];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs at the start of each lesson. It resets check-ins, the ring countdown and the step
        /// counter before the lesson-specific set-up.
        /// </summary>
        private void InitializeTutorial()
        {
            // set up the booleans
            for (int i = 0; i < playerCheckedIn.Length; i++)
            {
                playerCheckedIn[i] = false;
            }


            // set up the ring and timings
            CheckInTimer = CheckInInterval;

            // set up the tutorial step
            tutorialStep = 0;
            // The first prompt advances 100 ms after play starts, provided no blink is running.
            millisecondsToNextTutorialStep = 100; // setup an initial wait time
            nextStepisTimed = true;
            tutorialTextToShow = Info.tutorialText[tutorialStep];
            tutorialTextColour = Color.White;
            Options.isReverseThrustAllowed = true;

            // figure out if we need to load up the weapons levels
            if (CurrentLesson == TutorialLesson.Movement)
            {
                // nothing extra for the movement lesson
            }
            else if (CurrentLesson == TutorialLesson.Weapons)
            {
                // set up the tutorial a little bit so we're setup for the current level we're starting at
                tutorialStep = 7; // skip movement stuff
                tutorialTextToShow = Info.tutorialText[0]; // "ready to learn weapons"
                loadWarpInstructions = true; // load in the next sec

                // add a couple of random asteroids
                EnemyManager.AddAsteroid(new Vector2(-100, 0), new Vector2(-100, 0), 2, -100, 0, true, false, false);
                EnemyManager.AddAsteroid(new Vector2(-100, 0), new Vector2(-100, 0), 2, -100, 0, true, false, false);
                EnemyManager.AddAsteroid(new Vector2(-100, 0), new Vector2(-100, 0), 2, -100, 0, true, false, false);

                // add an extra asteroid per player for later
                for (int i = 0; i < Options.NumberOfPlayers; i++)
                {
                    EnemyManager.AddAsteroid(new Vector2(-100, 0), new Vector2(-100, 0), 2, -100, 0, true, false, false);
                }
            }

            // setup the fighter spawning angles
            // spawn 1
            fighterSpawnAngle[0] = DegToRad(180);
            fighterSpawnAngle[1] = DegToRad(270);
            fighterSpawnAngle[2] = DegToRad(0);
            fighterSpawnAngle[3] = DegToRad(90);

        }

        // create a fighter to use in the tutorial ring. Only uses simple fighters
        private void AddFighter(int fighterType, int sideToSpawn, int deployDelay, bool isBatchSoundPlayer = false)
        {
            // A side outside 0 to 3 leaves both positions at zero. A side above 3 then fails on
            // the fighterSpawnAngle index.
            Vector2 spawnPosition = Vector2.Zero;
            Vector2 incomingArrowPosition = Vector2.Zero;

            // which side should we spawn it on?
            if (sideToSpawn == 0)
            {
                // Fighters spawn 50 px beyond the 1920x1080 edge, and their arrow sits 10 px
                // inside it. random.Next excludes the upper bound, so X falls in 100 to 1819.
                spawnPosition = new Vector2(random.Next(100, 1820), -50);
                incomingArrowPosition = spawnPosition;
                incomingArrowPosition.Y = 10;
            }
            else if (sideToSpawn == 1)
            {
                spawnPosition = new Vector2(1970, random.Next(100, 980));
                incomingArrowPosition = spawnPosition;
                incomingArrowPosition.X = 1910;
            }
            else if (sideToSpawn == 2)
            {
                spawnPosition = new Vector2(random.Next(100, 1820), 1130);
                incomingArrowPosition = spawnPosition;
                incomingArrowPosition.Y = 1070;
            }
            else if (sideToSpawn == 3)
            {
                spawnPosition = new Vector2(-50, random.Next(100, 980));
                incomingArrowPosition = spawnPosition;
                incomingArrowPosition.X = 10;
            }

            // add the actual enemy and the incoming arrow
            EnemyManager.AddEnemyShip(spawnPosition, Vector2.Zero, fighterType, fighterSpawnAngle[sideToSpawn], deployDelay, false, false, "");
            // The arrow faces opposite the fighter's spawn heading.
            EffectsManager.AddIncomingEnemyArrow(incomingArrowPosition, fighterSpawnAngle[sideToSpawn] + DegToRad(180), deployDelay, isBatchSoundPlayer);
        }

        // helper method to convert heading to radian angles
        public float DegToRad(float degrees)
        {
            // For example, 90° gives π/2, about 1.5708.
            return (float)((degrees * (Math.PI)) / 180.0);
        }

        #endregion
    }
}
