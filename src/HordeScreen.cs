/*
 * Runs horde mode gameplay as a three-state machine (Starting, Playing, GameOver) that Update,
 * HandleInput and Draw each switch on. The constructor writes global Options before Activate runs.
 * Activate loads content for the static managers and for the screen's own HordeManager and
 * InstructionManager, then initializes them. Playing updates every manager and moves to GameOver
 * when all present players are out of lives or the demo clock runs out. GameOver keeps the world
 * moving without spawning, checks the high score once, and after a delay accepts input to restart,
 * return to the menu or, in demo mode, open the purchase screen.
 */
#region Using Statements
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using GameStateManagement;
#endregion

namespace World_Destroyers
{
    /// <summary>
    /// Gameplay screen for horde mode.
    /// </summary>
    public class HordeScreen : GameScreen
    {
        #region Fields

        /// <summary>
        /// Created on the first non-preserved Activate; Unload releases every asset loaded through
        /// it.
        /// </summary>
        private ContentManager content;
        private SpriteFont gameFont;

        /// <summary>
        /// Runs from 0 to 1 in steps of 1/8 per Update, so a full fade in or out takes eight
        /// updates; Draw uses half of it to darken the screen.
        /// </summary>
        private float pauseAlpha;
        /// <summary>
        /// Start or Back on a gamepad, or Escape, checked every HandleInput call in every state to
        /// push the pause menu.
        /// </summary>
        private InputAction pauseAction;

        /// <summary>
        /// Holds the wave progress; its CurrentWave goes to the pause menu and to the high-score
        /// check.
        /// </summary>
        HordeManager HordeManager1;

        /// <summary>
        /// Only its tip text is updated and drawn on this screen.
        /// </summary>
        InstructionManager InstructionManager1;

        /// <summary>
        /// Defaults to Starting as the enum's first value and is set to Starting again in Activate.
        /// </summary>
        private GameStates CurrentGameState; //tracks current state of game

        /// <summary>
        /// Counts down in GameOver only; at 16 ms per frame the 2000 ms interval lasts 125 frames
        /// before CanQuit turns on.
        /// </summary>
        private float GameOverTimer; //used to delay before CanQuit flag is set
        private const int GameOverInterval = 2000;

        /// <summary>
        /// Once true it stays true for this instance; it gates both the quit input and the
        /// game-over messages.
        /// </summary>
        private bool CanQuit; //flag that tracks when all players lives are gone to quit the game

        private bool isFirstRun;

        /// <summary>
        /// Makes the high-score lookup run on the first GameOver update only, not every frame.
        /// </summary>
        bool checkIfHighScoreSet;
        /// <summary>
        /// Result of that lookup; Draw shows the high-score message while it is true.
        /// </summary>
        bool isNewHighScoreSet;

        string highScoreString = "High-Score Set!";
        /// <summary>
        /// Passed to HordeManager.Initialize, to the pause menu, and to a new HordeScreen on
        /// restart so a replay begins at the same wave set.
        /// </summary>
        int StartingWaveSet;

        /// <summary>
        /// Milliseconds left in demo mode; not reset in Activate, but each restart builds a new
        /// screen, so it starts again at 180000.
        /// </summary>
        int DemoTimeLimit = 180000; //3 minutes

        #endregion

        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public HordeScreen(int startingWaveSet)
        {
            ScreenName = "HordeScreen";

            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            pauseAction = new InputAction(
                new Buttons[] { Buttons.Start, Buttons.Back },
                new[] { Keys.Escape }, true);

            StartingWaveSet = startingWaveSet;

            // These global settings are written here, before Activate, so the managers initialized
            // there already see horde mode, co-op, wrap-around walls and Genuine difficulty.
            Options.CurrentGameMode = Options.GameModes.Horde;
            Options.CoopMode = true;
            Options.CurrentWallMode = Options.WallModes.WrapAround;
            Options.CurrentDifficulty = Options.DifficultyModes.Genuine;
            // Called after CurrentDifficulty is assigned, so whatever it derives reads Genuine.
            Options.UpdateDifficulty();
        }


        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        public override void Activate(bool instancePreserved)
        {
            // A preserved instance keeps its loaded state, so loading and resetting happen only
            // when it is not preserved.
            if (!instancePreserved)
            {
                if (content == null)
                    content = new ContentManager(ScreenManager.Game.Services, "Content");

                gameFont = content.Load<SpriteFont>("Fonts/menufont");

                //Setup Horde Manager & Instruction Manager
                HordeManager1 = new HordeManager();
                InstructionManager1 = new InstructionManager(50);

                //load content
                PlayerManager.LoadContent(content, true);
                HordeManager1.LoadContent(content);
                InstructionManager1.LoadContent(content, false, false);

                EnemyManager.LoadContent(content);
                WeaponsManager.LoadContent(content);

                ScoreBoardManager.LoadContent(content);
                PowerUpManager.LoadContent(content);
                EffectsManager.LoadContent(content);
                BackgroundManager.LoadContent(content);
                ParticleEffectManager.LoadContent(content); 

                //initialize
                PlayerManager.Initialize(true);               
                HordeManager1.Initialize(StartingWaveSet);

                EnemyManager.Initialize();
                WeaponsManager.Initialize();
               
                // Both calls run in this order on every new game.
                ScoreBoardManager.InitializeStoryMode();
                ScoreBoardManager.Initialize();     

                PowerUpManager.Initialize();

                EffectsManager.Initialize();
                BackgroundManager.Initialize(25); //25 backgrounds, use arg for random horde map 
                ParticleEffectManager.Initialize();

                InstructionManager1.Initialize();

                // Starting lives depend on CurrentEndlessMode, which this screen does not set:
                // Horde and Fighters use their Options values, Survival gives one life, and any
                // other value leaves ResetPlayerValues uncalled.
                if (Options.CurrentEndlessMode == Options.EndlessModes.Horde)
                {
                    PlayerManager.ResetPlayerValues(Options.HordeStartingLives); //reset player values (not first time)
                }
                else if (Options.CurrentEndlessMode == Options.EndlessModes.Fighters)
                {
                    PlayerManager.ResetPlayerValues(Options.MiniHordeStartingLives); //reset player values (not first time)
                }
                else if (Options.CurrentEndlessMode == Options.EndlessModes.Survival)
                {
                    PlayerManager.ResetPlayerValues(1); //reset player values (not first time)
                }    

                // These resets give each fresh activation a full game-over delay, no quit, and a
                // pending high-score check.
                GameOverTimer = GameOverInterval;

                CanQuit = false;
                CurrentGameState = GameStates.Starting;
                isFirstRun = true;

                checkIfHighScoreSet = false;
                isNewHighScoreSet = false;

                // once the load has finished, we use ResetElapsedTime to tell the game's
                // timing mechanism that we have just finished a very long frame, and that
                // it should not try to catch up.
                ScreenManager.Game.ResetElapsedTime();
            }
        }


        /// <summary>
        /// Adds nothing beyond the base class.
        /// </summary>
        public override void Deactivate()
        {
            base.Deactivate();
        }


        /// <summary>
        /// Unload graphics content used by the game.
        /// </summary>
        public override void Unload()
        {
            // Currently playing audio is cleared before the content that may back it is unloaded.
            AudioManager.ClearCurrentlyPlaying();
            content.Unload();
        }

        #endregion

        #region Update and Draw


        /// <summary>
        /// Updates the state of the game. This method checks the GameScreen.IsActive
        /// property, so the game will stop updating when the pause menu is active,
        /// or if you tab away to a different application.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // The base class is always told the screen is not covered; the real flag only drives
            // pauseAlpha below.
            base.Update(gameTime, otherScreenHasFocus, false);


            // Pause or Unpause While Deactivating or Activating.
            if (coveredByOtherScreen)
                pauseAlpha = Math.Min(pauseAlpha + 1f / 8, 1);
            else
                pauseAlpha = Math.Max(pauseAlpha - 1f / 8, 0);

            
            // No game state changes while the screen is inactive, for example while the pause menu
            // has focus.
            if (IsActive)
            {
                switch (CurrentGameState)
                {
                    // Lasts exactly one active update: it runs a partial update with spawning off,
                    // without power-ups, collisions, particles or score, then switches to Playing
                    // in the same frame.
                    case GameStates.Starting:
                        if (isFirstRun)
                        {                         
                            isFirstRun = false;                           
                        }                       

                        HordeManager1.Update(gameTime, false);
                        InstructionManager1.UpdateTipText(gameTime);

                        PlayerManager.Update(gameTime);
                        EnemyManager.Update(gameTime, false);
                        WeaponsManager.Update(gameTime);
                        EffectsManager.Update(gameTime, false);
                        BackgroundManager.Update(gameTime);
                        AudioManager.Update();

                        CurrentGameState = GameStates.Playing;
                        break;
                    case GameStates.Playing:
                        // Options.hasPlayerSpawned is the spawn flag given to the horde, enemy,
                        // power-up and effects managers, so nothing new spawns until it is true.
                        HordeManager1.Update(gameTime, Options.hasPlayerSpawned);
                        InstructionManager1.UpdateTipText(gameTime);

                        PlayerManager.Update(gameTime);
                        EnemyManager.Update(gameTime, Options.hasPlayerSpawned);
                        PowerUpManager.Update(gameTime, Options.hasPlayerSpawned);
                        WeaponsManager.Update(gameTime);
                        // Collision runs after players, enemies, power-ups and weapons have
                        // updated this frame.
                        CollisionManager.Update(gameTime);
                        ParticleEffectManager.Update(gameTime);
                        EffectsManager.Update(gameTime, Options.hasPlayerSpawned);
                        BackgroundManager.Update(gameTime);
                        AudioManager.Update();

                        ScoreBoardManager.Update(gameTime); //update score                        

                        //check for game over
                        if (CheckLivesRemaining()) //false when lives remain, true when they are gone.
                        {
                            CurrentGameState = GameStates.GameOver;
                        }

                        // ElapsedGameTime.Milliseconds is the whole-millisecond part of the frame
                        // time, so a 16.67 ms frame subtracts 16; at that rate 180000 lasts 11250
                        // frames.
                        if (Options.IsDemoMode)
                        {
                            DemoTimeLimit -= gameTime.ElapsedGameTime.Milliseconds;
                            if (DemoTimeLimit <= 0)
                            {
                                CurrentGameState = GameStates.GameOver;
                            }
                        }

                        break;
                    // The world keeps running so the final scene stays animated, but every spawn
                    // flag is false.
                    case GameStates.GameOver:
                        //screen effect manager not called, since screen is not moving.
                        PlayerManager.Update(gameTime);
                        EnemyManager.Update(gameTime, false); //continue updating enemies, but do NOT spawn new ones.                       
                        PowerUpManager.Update(gameTime, false);
                        WeaponsManager.Update(gameTime);
                        CollisionManager.Update(gameTime);
                        ParticleEffectManager.Update(gameTime);
                        EffectsManager.Update(gameTime, false); //continue updating effects manager                        
                        BackgroundManager.Update(gameTime); //continue scrolling background                       
                        AudioManager.Update();

                        ScoreBoardManager.Update(gameTime); //update score

                        // FindIfHordeScoreSet gets the final score and wave; its result is stored
                        // for Draw and the flag stops it from running again.
                        if (!checkIfHighScoreSet)
                        {
                            isNewHighScoreSet = HighScoreManager.FindIfHordeScoreSet(ScoreBoardManager.HordeScore, HordeManager1.CurrentWave);
                            checkIfHighScoreSet = true;
                            // Checked after the record is kept, so this game's record can unlock a
                            // high-score achievement.
                            AchievementManager.AchievementTracker();
                        }

                        // Uses the same whole-millisecond subtraction as the demo timer.
                        GameOverTimer -= gameTime.ElapsedGameTime.Milliseconds;
                        if (GameOverTimer <= 0)
                        {
                            CanQuit = true;
                        }
                        break;
                }
            } //end is active
        } //end update


        /// <summary>
        /// Lets the game respond to player input. Unlike the Update method,
        /// this will only be called when the gameplay screen is active.
        /// </summary>
        public override void HandleInput(GameTime gameTime, InputState input)
        {
            // Every state reads input, so a null InputState is rejected up front.
            if (input == null)
            {
                throw new ArgumentNullException("input");
            }

            // Look up inputs for the active player profile.
            int playerIndex = 0;

            var keyboardState = input.CurrentKeyboardStates[playerIndex];
            var gamePadState = input.CurrentGamePadStates[playerIndex];

            // The game pauses either if the user presses the pause button, or if
            // they unplug the active gamepad. This requires us to keep track of
            // whether a gamepad was ever plugged in, because we don't want to pause
            // on PC if they are playing with a keyboard and have no gamepad at all!
            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                       input.GamePadWasConnected[playerIndex];

            // The pause menu receives the current wave and the starting wave set; pausing is
            // checked in every state, including Starting and GameOver.
            PlayerIndex player;
            if (pauseAction.Evaluate(input, ControllingPlayer, out player) || gamePadDisconnected)
            {                
                    ScreenManager.AddScreen(new PauseMenuScreen(HordeManager1.CurrentWave, StartingWaveSet, false, false, false, false, true, false, null, null), ControllingPlayer);                                
            }

            switch (CurrentGameState)
            {
                // Players are walked from the last slot to the first; each uses its own gamepad
                // slot, while keyboard and mouse always come from slot 0, so all players share
                // them. Movement is handled before weapons for each player.
                case GameStates.Playing:
                    for (int i = PlayerManager.PlayerList.Count - 1; i >= 0; i--)
                    {
                        if (PlayerManager.PlayerList[i] != null)
                        {
                            PlayerManager.PlayerList[i].HandleControllerInput(input.CurrentGamePadStates[i], input.LastGamePadStates[i],
                                input.CurrentKeyboardStates[0], input.LastKeyboardStates[0], input.CurrentMouseState, input.LastMouseState, gameTime, Vector2.Zero, -1.0f); //move & turn player

                            WeaponsManager.HandleControllerInput(input.CurrentGamePadStates[i], input.LastGamePadStates[i],
                                input.CurrentKeyboardStates[0], input.LastKeyboardStates[0], input.CurrentMouseState, input.LastMouseState, PlayerManager.PlayerList[i], gameTime);
                        }
                    }
                    break;
                // Movement and firing still respond after game over, matching the world that keeps
                // updating.
                case GameStates.GameOver:                        
                    for (int i = PlayerManager.PlayerList.Count - 1; i >= 0; i--)
                    {
                        if (PlayerManager.PlayerList[i] != null)
                        {
                            PlayerManager.PlayerList[i].HandleControllerInput(input.CurrentGamePadStates[i], input.LastGamePadStates[i],
                                input.CurrentKeyboardStates[0], input.LastKeyboardStates[0], input.CurrentMouseState, input.LastMouseState, gameTime, Vector2.Zero, -1.0f); //move & turn player

                            WeaponsManager.HandleControllerInput(input.CurrentGamePadStates[i], input.LastGamePadStates[i],
                                input.CurrentKeyboardStates[0], input.LastKeyboardStates[0], input.CurrentMouseState, input.LastMouseState, PlayerManager.PlayerList[i], gameTime);
                        }
                    } 

                    // Each player can press A or B; in demo mode A opens the purchase screen and B
                    // does nothing.
                    if (CanQuit)
                    {
                        for (int i = PlayerManager.PlayerList.Count - 1; i >= 0; i--)
                        {
                            if (PlayerManager.PlayerList[i] != null)
                            {
                                if (Options.IsDemoMode)
                                {
                                    if (PlayerManager.PlayerList[i].HandleIsAPressed(input.CurrentGamePadStates[i], input.LastGamePadStates[i],
                                            input.CurrentKeyboardStates[0], input.LastKeyboardStates[0]))
                                    {
                                        LoadingScreen.Load(ScreenManager, true, null, new PurchaseMenuScreen()); //load purchase screen
                                    }
                                }
                                else
                                {
                                    if (PlayerManager.PlayerList[i].HandleIsAPressed(input.CurrentGamePadStates[i], input.LastGamePadStates[i],
                                            input.CurrentKeyboardStates[0], input.LastKeyboardStates[0]))
                                    {
                                        // A new instance reruns field initializers and Activate,
                                        // so all per-game state starts fresh.
                                        LoadingScreen.Load(ScreenManager, true, null, new HordeScreen(StartingWaveSet)); //restart game
                                    }
                                    else if (PlayerManager.PlayerList[i].HandleIsBPressed(input.CurrentGamePadStates[i], input.LastGamePadStates[i],
                                            input.CurrentKeyboardStates[0], input.LastKeyboardStates[0]))
                                    {
                                        // Two screens are loaded, the background with the main
                                        // menu over it.
                                        LoadingScreen.Load(ScreenManager, true, null, new BackgroundMenuScreen(), new MainMenuScreen());
                                    }
                                }                                    
                            }
                        }
                    }

                    break;
                case GameStates.Starting:
                    break; 
            } //end switch                
        }//end input


        /// <summary>
        /// Draws the gameplay screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            GraphicsDevice device = ScreenManager.GraphicsDevice;            
            // Only the color target is cleared, to black.
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.Black, 0, 0);            

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // With BackToFront sorting, a lower layerDepth lands in front, so the 0.1 game-over
            // texts sit above the 0.5 demo timer; ScreenManager.Scale scales all positions below.
            spriteBatch.Begin(SpriteSortMode.BackToFront, null, null, null, null, null, ScreenManager.Scale);

            //display text & animations       
            AchievementManager.DrawEarnedAchievements(spriteBatch, gameTime);


            // The timer is hidden once the game is over. The format prints minutes and two-digit
            // seconds, e.g. 95000 ms shows as 1:35.
            if (Options.IsDemoMode && CurrentGameState != GameStates.GameOver)
            {          
                spriteBatch.DrawString(gameFont, "Demo Timer", new Vector2(880, 900),
                    Color.Red, 0.0f, Vector2.Zero, 1.5f, SpriteEffects.None, 0.5f);

                TimeSpan timeSpan = TimeSpan.FromMilliseconds(DemoTimeLimit);
                spriteBatch.DrawString(gameFont, timeSpan.ToString("m\\:ss"), new Vector2(950, 950),
                    Color.Red, 0.0f, Vector2.Zero, 1.5f, SpriteEffects.None, 0.5f);
            }

            // Starting draws a reduced set matching what it updated; GameOver adds the stats and
            // final-wave view, then the messages its flags allow.
            switch (CurrentGameState)
            {
                case GameStates.Starting:
                    HordeManager1.Draw(spriteBatch, false);
                    InstructionManager1.DrawTipText(spriteBatch);
                    PlayerManager.Draw(spriteBatch);                    
                    EnemyManager.Draw(spriteBatch);
                    EffectsManager.Draw(spriteBatch);
                    BackgroundManager.Draw(spriteBatch);                   
                    break;
                case GameStates.Playing:
                    HordeManager1.Draw(spriteBatch, false);
                    InstructionManager1.DrawTipText(spriteBatch);
                    PowerUpManager.Draw(spriteBatch);
                    ParticleEffectManager.Draw(spriteBatch);
                    WeaponsManager.Draw(spriteBatch);
                    PlayerManager.Draw(spriteBatch);                    
                    EnemyManager.Draw(spriteBatch);                    
                    EffectsManager.Draw(spriteBatch);
                    BackgroundManager.Draw(spriteBatch);
                    ScoreBoardManager.Draw(spriteBatch, false);                                        
                    break;
                case GameStates.GameOver:
                    HordeManager1.Draw(spriteBatch, true); //display final wave set reached                   
                    ScoreBoardManager.DrawStoryModeStats(spriteBatch, 1.0f);
                    ScoreBoardManager.Draw(spriteBatch, true);
                    PowerUpManager.Draw(spriteBatch);      
                    ParticleEffectManager.Draw(spriteBatch);
                    ParticleEffectManager.Draw(spriteBatch);
                    WeaponsManager.Draw(spriteBatch);
                    PlayerManager.Draw(spriteBatch);                   
                    EnemyManager.Draw(spriteBatch);                 
                    EffectsManager.Draw(spriteBatch);
                    BackgroundManager.Draw(spriteBatch);
                    
                    // Shown from the first GameOver frame; the quit prompts wait for CanQuit.
                    if (isNewHighScoreSet)
                    {
                        DrawHighScoreMessage(spriteBatch);
                    }

                    if (CanQuit)
                    {
                        DrawGameOverMessages(spriteBatch);
                    }
                    break;               
            }

            spriteBatch.End();

            // If the game is transitioning between screens, fade it.
            if (TransitionPosition > 0 || pauseAlpha > 0)
            {
                // When fully on screen, TransitionAlpha is 1, so alpha is pauseAlpha / 2: a full
                // pause gives Lerp(0, 1, 0.5) = 0.5, half black; with no pause it is 1 -
                // TransitionAlpha.
                float alpha = MathHelper.Lerp(1f - TransitionAlpha, 1f, pauseAlpha / 2);

                ScreenManager.FadeBackBufferToBlack(alpha);
            }
        }


        /// <summary>
        /// The origin is half the text width, so the string is centered on x = 180 even at scale
        /// 1.5, because scaling is applied around the origin.
        /// </summary>
        private void DrawHighScoreMessage(SpriteBatch spriteBatch)
        {
            Vector2 origin = new Vector2(gameFont.MeasureString(highScoreString).X / 2, 0);
            spriteBatch.DrawString(gameFont, highScoreString, new Vector2(180, 740), Color.White, 0.0f, origin, 1.5f, SpriteEffects.None, 0.1f);
        }


        /// <summary>
        /// Demo mode shows one thanks line at y = 1000; otherwise the play-again and back-to-menu
        /// lines sit at y = 980 and 1020, each centered on x = 960.
        /// </summary>
        private void DrawGameOverMessages(SpriteBatch spriteBatch)
        {
            if (Options.IsDemoMode)
            {               
                Vector2 origin = new Vector2(gameFont.MeasureString(Info.ThanksForPlayingDemoString).X / 2, 0);
                spriteBatch.DrawString(gameFont, Info.ThanksForPlayingDemoString, new Vector2(960, 1000),
                    Color.White, 0.0f, origin, 1.5f, SpriteEffects.None, 0.1f);
            }
            else
            {
                spriteBatch.DrawString(gameFont, Info.PlayAgainString, new Vector2(960, 980),
                    Color.White, 0.0f, new Vector2(gameFont.MeasureString(Info.PlayAgainString).X / 2, 0), 1.5f, SpriteEffects.None, 0.1f);

                spriteBatch.DrawString(gameFont, Info.BackToMenuString, new Vector2(960, 1020),
                    Color.White, 0.0f, new Vector2(gameFont.MeasureString(Info.BackToMenuString).X / 2, 0), 1.5f, SpriteEffects.None, 0.1f);
            }            
        }

        /// <summary>
        /// Returns true only when every non-null player is both Dead and GameOver; it stops at the
        /// first player still in, e.g. [out, alive] gives true, then false and break. An empty or
        /// all-null list returns false.
        /// </summary>
        private bool CheckLivesRemaining()
        {
            bool dead = false;

            foreach (Player player in PlayerManager.PlayerList)
            {
                if (player != null)
                {
                    if (player.Dead && player.GameOver)
                    {
                        dead = true;
                    }
                    else
                    {
                        dead = false;
                        break;
                    }
                }
            }
            return dead;
        }

        #endregion


        /// <summary>
        /// Private to this screen; Starting lasts one update, as Update shows.
        /// </summary>
        private enum GameStates
        {
            Starting,
            Playing, //map is active
            GameOver //all players lives were lost            
        }
    } //end class
} //end namespace
