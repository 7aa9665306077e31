/*
 * Runs one game of the retro mode as a screen in the game-state-management framework. The
 * constructor sets the shared static Options for this mode, and Activate then loads content and
 * initializes the static managers. Update drives a forward-only state machine from Starting to
 * Playing to GameOver, while HandleInput and Draw branch on the same state. Starting lasts a
 * single update. Playing ends when every non-null player is out of lives or the demo timer runs
 * out. GameOver keeps the world moving, records the high score once and, after a 2000 ms delay,
 * lets a player replay, return to the menu or, in demo mode, go to the purchase screen.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using GameStateManagement;

namespace World_Destroyers
{
    /// <summary>
    /// A fresh instance is built for each game, including "play again", which constructs
    /// RetroScreen(1), so every per-game field starts from its initializer or from Activate.
    /// </summary>
    public class RetroScreen : GameScreen
    {
        /// <summary>
        /// Owned by this screen: it is created in Activate only when null, every manager loads
        /// through it, and Unload releases it.
        /// </summary>
        private ContentManager content;
        private SpriteFont gameFont;
        /// <summary>
        /// Kept between 0 and 1 and moved by 1/8 per update, so a full fade in or out takes 8
        /// updates; Draw uses it to darken the screen while it is covered.
        /// </summary>
        private float pauseAlpha;
        private InputAction pauseAction;

        /// <summary>
        /// Created in Activate; its CurrentWave is read both by the high-score check and by the
        /// pause menu.
        /// </summary>
        RetroManager RetroManager1;
        InstructionManager InstructionManager1;

        /// <summary>
        /// States only ever advance Starting to Playing to GameOver; nothing in this class moves
        /// back, so a new game needs a new screen.
        /// </summary>
        private enum GameStates
        {
            Starting,
            Playing,
            GameOver,
        }

        GameStates CurrentGameState; 

        /// <summary>
        /// Counts down in milliseconds from GameOverInterval, but only while in GameOver; when it
        /// reaches zero it sets CanQuit, which gates both the quit input and the drawn prompts.
        /// </summary>
        private float GameOverTimer;
        private float GameOverInterval;
        private bool CanQuit;
        private string WinningPlayerName;

        private bool isFirstRun;
        private bool isShowInstructions;

        /// <summary>
        /// Makes the high-score lookup and the achievement check run once per game over instead of
        /// every frame; isNewHighScoreSet keeps the result for Draw.
        /// </summary>
        private bool checkIfHighScoreSet;
        private bool isNewHighScoreSet;

        /// <summary>
        /// Set by the field initializer rather than in Activate, so it starts at its full value
        /// only in a new instance. Draw shows it as m:ss, so 180000 appears as 3:00 and 65000 as
        /// 1:05.
        /// </summary>
        private Int32 DemoTimeLimit = 180000; //3:00 minutes rendered in milliseconds
        /// <summary>
        /// Passed to RetroManager1.Initialize and to the pause menu; "play again" does not reuse it
        /// and always starts at wave 1.
        /// </summary>
        private Int32 startingWave;

        /// <summary>
        /// The Options fields are static, so these settings (retro mode, co-op, wrap-around walls,
        /// Genuine difficulty) stay in effect after this screen is gone. UpdateDifficulty is called
        /// last so that it works from the difficulty just set.
        /// </summary>
        public RetroScreen(int startingWaveNumber)
        {
           
            this.ScreenName = "RetroScreen";
            // These times control TransitionPosition and TransitionAlpha, which Draw uses to fade
            // the screen in over 1.5 s and out over 0.5 s.
            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            pauseAction = new InputAction(
        new Buttons[] { Buttons.Start, Buttons.Back }, new Keys[] { Keys.Escape }, true);

            startingWave = startingWaveNumber;
            Options.CurrentGameMode = Options.GameModes.Retro;

            Options.CoopMode = true;
            Options.CurrentWallMode = Options.WallModes.WrapAround;
            Options.CurrentDifficulty = Options.DifficultyModes.Genuine;

            Options.UpdateDifficulty();
        }



        /// <summary>
        /// When instancePreserved is true nothing here runs, so all loaded content and game state
        /// is kept as it was.
        /// </summary>
        public override void Activate(bool instancePreserved)
        {
            if (!instancePreserved)
            {
                // The manager is created only once, so repeated activations reuse the same one.
                if (content == null)
                    content = new ContentManager(ScreenManager.Game.Services, "Content");
                gameFont = content.Load<SpriteFont>("Fonts/menufont");

                RetroManager1 = new RetroManager();
                InstructionManager1 = new InstructionManager(51);

                // Every manager loads its assets through this screen's content manager before any
                // manager is initialized.
                PlayerManager.LoadContent(content, true);
                InstructionManager1.LoadContent(content, false, false);
                RetroManager1.LoadContent(content);
                EnemyManager.LoadContent(content);
                WeaponsManager.LoadContent(content);
                ScoreBoardManager.LoadContent(content);
                PowerUpManager.LoadContent(content);
                EffectsManager.LoadContent(content);
                BackgroundManager.LoadContent(content);
                ParticleEffectManager.LoadContent(content);
                

                PlayerManager.Initialize(true);
                // The wave chosen in the constructor reaches the wave logic here.
                RetroManager1.Initialize(startingWave);
                EnemyManager.Initialize();
                WeaponsManager.Initialize();
                ScoreBoardManager.InitializeStoryMode();
                ScoreBoardManager.Initialize();
                PowerUpManager.Initialize();
                EffectsManager.Initialize();
                BackgroundManager.Initialize(25);
                ParticleEffectManager.Initialize();
                InstructionManager1.Initialize();
                
                PlayerManager.ResetPlayerValues(4); //inits all player variables if new game

                // Sets the delay, in milliseconds, between entering GameOver and accepting quit
                // input.
                GameOverInterval = 2000;
                GameOverTimer = GameOverInterval;

                CanQuit = false;
                CurrentGameState = GameStates.Starting;

                isFirstRun = true;
                isShowInstructions = true;

                checkIfHighScoreSet = false;
                isNewHighScoreSet = false;
                                
                // Resets elapsed time so the time spent loading is not reported as one long frame
                // to the first Update.
                ScreenManager.Game.ResetElapsedTime();
            }
            
        }

        public override void Deactivate()
        {
            base.Deactivate();
        }

        /// <summary>
        /// Stops current audio and unloads everything loaded through this screen's content manager
        /// in Activate.
        /// </summary>
        public override void Unload()
        {
            AudioManager.ClearCurrentlyPlaying();
            content.Unload();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Passing false for coveredByOtherScreen keeps the base class from transitioning this
            // screen off when the pause menu covers it. The real flag still drives the pauseAlpha
            // fade below.
            base.Update(gameTime, otherScreenHasFocus, false);

            // Gradually fade in or out depending on whether we are covered by the pause screen.
            if (coveredByOtherScreen)
                this.pauseAlpha = Math.Min(this.pauseAlpha + 1f / 8, 1);
            else
                this.pauseAlpha = Math.Max(this.pauseAlpha - 1f / 8, 0);
            
            // Game logic advances only while this screen is active, so nothing moves while the
            // pause menu has focus.
            if (this.IsActive)
            {
                switch(CurrentGameState)
                {
                    // Runs a single setup pass with the spawn flag false and no collisions,
                    // power-ups, particles or scoreboard, then switches to Playing on the same
                    // update.
                    case GameStates.Starting:

                        if (isFirstRun)
                        {
                            isFirstRun = false;
                        }

                        RetroManager1.Update(gameTime, false);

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

                        // The managers that take a flag get Options.hasPlayerSpawned, so their
                        // spawn-dependent work follows whether a player has spawned yet.
                        RetroManager1.Update(gameTime, Options.hasPlayerSpawned);

                        InstructionManager1.UpdateTipText(gameTime);
                        
                        PlayerManager.Update(gameTime);
                        EnemyManager.Update(gameTime, Options.hasPlayerSpawned);
                        PowerUpManager.Update(gameTime, Options.hasPlayerSpawned);
                        WeaponsManager.Update(gameTime);

                        // Collisions are checked after players, enemies and weapons have moved, so
                        // they test this frame's positions.
                        CollisionManager.Update(gameTime);
                        ParticleEffectManager.Update(gameTime);
                        EffectsManager.Update(gameTime, Options.hasPlayerSpawned);
                        BackgroundManager.Update(gameTime);

                        AudioManager.Update();
                        ScoreBoardManager.Update(gameTime);

                       

                        // True only when at least one player exists and every non-null player is
                        // both Dead and GameOver.
                        if (CheckLivesRemaining())
                        {
                            //Game Over
                            CurrentGameState = GameStates.GameOver;
                            
                        }



                        // The demo clock runs only during Playing; Starting and GameOver do not
                        // use it up.
                        if (Options.IsDemoMode)
                        {
                            DemoTimeLimit -= gameTime.ElapsedGameTime.Milliseconds;
                            if (DemoTimeLimit <= 0)
                            {
                                // Demo is finished so present game over and allow user to exit if they wish.
                                CurrentGameState = GameStates.GameOver;
                            }
                        }

                        break;
                    
                    // The world keeps running with the spawn flag false so existing objects
                    // settle. RetroManager1 and the tip text are no longer updated.
                    case GameStates.GameOver:

                        PlayerManager.Update(gameTime);
                        EnemyManager.Update(gameTime, false);
                        PowerUpManager.Update(gameTime, false);
                        WeaponsManager.Update(gameTime);
                        CollisionManager.Update(gameTime);
                        ParticleEffectManager.Update(gameTime);
                        EffectsManager.Update(gameTime, false);
                        BackgroundManager.Update(gameTime);
                        AudioManager.Update();
                        ScoreBoardManager.Update(gameTime);

                        if (checkIfHighScoreSet == false)
                        {
                            // Passes both the final score and the wave reached; the result decides
                            // whether the high-score message is drawn.
                            isNewHighScoreSet = HighScoreManager.FindIfRetroScoreSet(ScoreBoardManager.RetroScore, RetroManager1.CurrentWave);

                            checkIfHighScoreSet = true;
                            // Checked after the record is kept, so this game's record can unlock a
                            // high-score achievement.
                            AchievementManager.AchievementTracker();
                        }

                        // With the 2000 ms interval, quitting becomes possible about two seconds
                        // after game over.
                        GameOverTimer -= gameTime.ElapsedGameTime.Milliseconds;

                        if (GameOverTimer <= 0)
                        {
                            CanQuit = true;
                        }

                        break;
                    default:
                        break;
                }

                
            }
        }

        /// <summary>
        /// Pausing is checked in every state; after that, player input is routed according to the
        /// current game state.
        /// </summary>
        public override void HandleInput(GameTime gameTime, InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // Pause and disconnect detection look only at index 0, the first keyboard and gamepad.
            int playerIndex = 0;

            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

            // The game pauses either if the user presses the pause button, or if
            // they unplug the active gamepad. This requires us to keep track of
            // whether a gamepad was ever plugged in, because we don't want to pause
            // on PC if they are playing with a keyboard and have no gamepad at all!
            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                       input.GamePadWasConnected[playerIndex];

            PlayerIndex player;
            // The pause menu receives the current and starting waves. The state switch below still
            // handles input on the same call that opened the menu.
            if (pauseAction.Evaluate(input, ControllingPlayer, out player) || gamePadDisconnected)
            {
                ScreenManager.AddScreen(new PauseMenuScreen(RetroManager1.CurrentWave, startingWave, false, false, false, false, true, false, null, null), ControllingPlayer);
            }

            switch (CurrentGameState)
            {
                // Input is ignored here, since this state lasts only one update.
                case GameStates.Starting:
                    
                    break;
                case GameStates.Playing:

                    // Player i reads gamepad i, but the keyboard at index 0 and the single mouse
                    // state are shared by every player.
                    for (int i = PlayerManager.PlayerList.Count - 1; i >= 0; i--) //ordering is important for input to fire missle on correct screen dimension and projectiles allocated to correct screen
                    {
                        if (PlayerManager.PlayerList[i] != null)
                        {
                            PlayerManager.PlayerList[i].HandleControllerInput(input.CurrentGamePadStates[i], input.LastGamePadStates[i], input.CurrentKeyboardStates[0], input.LastKeyboardStates[0], input.CurrentMouseState, input.LastMouseState, gameTime, Vector2.Zero, -1);
                            WeaponsManager.HandleControllerInput(input.CurrentGamePadStates[i], input.LastGamePadStates[i], input.CurrentKeyboardStates[0], input.LastKeyboardStates[0], input.CurrentMouseState, input.LastMouseState, PlayerManager.PlayerList[i],gameTime);
                        }
                    }
                    
                    break;
                case GameStates.GameOver:

                    // Players can still act after game over, with the same routing as in Playing.
                    for (int i = PlayerManager.PlayerList.Count - 1; i >= 0; i--)
                    {
                        if (PlayerManager.PlayerList[i] != null)
                        {
                            PlayerManager.PlayerList[i].HandleControllerInput(input.CurrentGamePadStates[i], input.LastGamePadStates[i], input.CurrentKeyboardStates[0], input.LastKeyboardStates[0], input.CurrentMouseState, input.LastMouseState, gameTime, Vector2.Zero, -1);
                            WeaponsManager.HandleControllerInput(input.CurrentGamePadStates[i], input.LastGamePadStates[i], input.CurrentKeyboardStates[0], input.LastKeyboardStates[0], input.CurrentMouseState, input.LastMouseState, PlayerManager.PlayerList[i],gameTime);
                        }
                    }

                    

                    // Only after the GameOver delay. Each non-null player is checked in reverse
                    // index order, and an A or B press from any of them triggers a load.
                    if (CanQuit)
                    {
                        for (int i = PlayerManager.PlayerList.Count - 1; i >= 0; i--)
                        {
                            if (PlayerManager.PlayerList[i] != null)
                            {
                                if (Options.IsDemoMode)
                                {
                                    //A button press to advance to purchase screen
                                    if (PlayerManager.PlayerList[i].HandleIsAPressed(input.CurrentGamePadStates[i], input.LastGamePadStates[i], input.CurrentKeyboardStates[0], input.LastKeyboardStates[0]))
                                    {
                                        // Demo mode offers only the purchase screen; B does
                                        // nothing here.
                                        LoadingScreen.Load(ScreenManager, true, null, new PurchaseMenuScreen());
                                    }
                                }
                                else
                                {
                                    //A button press to play again
                                    if (PlayerManager.PlayerList[i].HandleIsAPressed(input.CurrentGamePadStates[i], input.LastGamePadStates[i], input.CurrentKeyboardStates[0], input.LastKeyboardStates[0]))
                                    {                
                                        // A replay is a new screen that starts from wave 1,
                                        // whatever wave this game started on.
                                        LoadingScreen.Load(ScreenManager, true, null, new RetroScreen(1));
                                    }
                    
                                    //B button press to go back to menu
                                    else if (PlayerManager.PlayerList[i].HandleIsBPressed(input.CurrentGamePadStates[i], input.LastGamePadStates[i], input.CurrentKeyboardStates[0], input.LastKeyboardStates[0]))
                                    {
                                        // Loads the background screen together with the main menu
                                        // screen.
                                        LoadingScreen.Load(ScreenManager, true, null, new BackgroundMenuScreen(), new MainMenuScreen());
                                    }
                                }
                            }
                        }
                    }
                    break;
                default:
                    break;


            }
        }

        /// <summary>
        /// Clears to black and draws everything in one sprite batch. Because sorting is
        /// BackToFront, layer depth decides which sprite is on top, not the order of the calls
        /// below.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.Black, 0, 0);

            // ScreenManager.Scale is applied to every sprite, so all positions below are given in
            // the coordinate space this matrix scales.
            spriteBatch.Begin(SpriteSortMode.BackToFront, null, null, null, null, null, ScreenManager.Scale);
                                    
            // Earned achievements are drawn in every state.
            AchievementManager.DrawEarnedAchievements(spriteBatch, gameTime);

            if (Options.IsDemoMode)
            {
                // The countdown is hidden once the game is over, including when the timer itself
                // ended the game.
                if (CurrentGameState != GameStates.GameOver)
                {
                    spriteBatch.DrawString(gameFont, "Demo Timer", new Vector2(880, 900), Color.Red, 0, Vector2.Zero, 1.5f, SpriteEffects.None, 0.5f);

                    TimeSpan value = TimeSpan.FromMilliseconds(DemoTimeLimit);
                    // The backslash escapes the colon for the custom TimeSpan format, so 95000 ms
                    // is shown as 1:35.
                    spriteBatch.DrawString(gameFont, value.ToString("m\\:ss"), new Vector2(950, 950), Color.Red, 0, Vector2.Zero, 1.5f, SpriteEffects.None, 0.5f);
                }
            }

            switch (CurrentGameState)
            {
                case GameStates.Starting:

                    // Starting draws no power-ups, particles, weapons or scoreboard, matching what
                    // its Update pass ran.
                    RetroManager1.Draw(spriteBatch, false);
                    InstructionManager1.DrawTipText(spriteBatch);

                    PlayerManager.Draw(spriteBatch);
                    EnemyManager.Draw(spriteBatch);
                    EffectsManager.Draw(spriteBatch);
                    BackgroundManager.Draw(spriteBatch);

                    break;

                case GameStates.Playing:

                    RetroManager1.Draw(spriteBatch, false);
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
                                        
                    // Passes true to RetroManager1.Draw in this state, and the tip text is no
                    // longer drawn.
                    RetroManager1.Draw(spriteBatch, true);
                    PowerUpManager.Draw(spriteBatch);
                    ParticleEffectManager.Draw(spriteBatch);
                    WeaponsManager.Draw(spriteBatch);
                    PlayerManager.Draw(spriteBatch);
                    EnemyManager.Draw(spriteBatch);
                    EffectsManager.Draw(spriteBatch);
                    BackgroundManager.Draw(spriteBatch);
                    ScoreBoardManager.Draw(spriteBatch, false);

                    // The high-score message appears as soon as the check has run, but the prompts
                    // wait for CanQuit.
                    if (isNewHighScoreSet)
                    {
                        DrawHighScoreMessage(spriteBatch);
                    }
                    
                    if (CanQuit)
                        DrawGameOverMessages(spriteBatch);

                    break;

                default:
                    break;
            }
            

            spriteBatch.End();

            // Darkens while transitioning or paused. Fully on (TransitionAlpha 1) with pauseAlpha
            // 1 gives Lerp(0, 1, 0.5) = 0.5, a half fade; with pauseAlpha 0 the fade is just 1 -
            // TransitionAlpha.
            if (TransitionPosition > 0 || pauseAlpha > 0)
            {
                float alpha = MathHelper.Lerp(1f - TransitionAlpha, 1f, pauseAlpha / 2);

                ScreenManager.FadeBackBufferToBlack(alpha);
            }
        }

        /// <summary>
        /// The origin is set to half the measured width, so the text is centred on x 960. A depth
        /// of 0.1 puts it in front of sprites with greater depth under BackToFront sorting.
        /// </summary>
        void DrawHighScoreMessage(SpriteBatch spriteBatch)
        {	    //function to print new high score messages

		    string PlayerOneHighScoreString;

		    PlayerOneHighScoreString = "New High-Score Set!";

            spriteBatch.DrawString(gameFont, PlayerOneHighScoreString, new Vector2(960, 740), Color.White, 0, new Vector2(gameFont.MeasureString(PlayerOneHighScoreString).X / 2, 0), 1.5f, SpriteEffects.None, 0.1f);
        }

        /// <summary>
        /// Demo mode shows one thanks line; otherwise the replay and back-to-menu prompts are
        /// drawn, centred, at y 940 and 980.
        /// </summary>
        void DrawGameOverMessages(SpriteBatch spriteBatch)
        {
            if (Options.IsDemoMode)
            {
                spriteBatch.DrawString(gameFont, Info.ThanksForPlayingDemoString, new Vector2(960, 940), Color.White, 0, new Vector2(gameFont.MeasureString(Info.ThanksForPlayingDemoString).X / 2, 0), 1.5f, SpriteEffects.None, 0.1f);
            }
            else
            {
                spriteBatch.DrawString(gameFont, Info.PlayAgainString, new Vector2(960, 940), Color.White, 0, new Vector2(gameFont.MeasureString(Info.PlayAgainString).X / 2, 0), 1.5f, SpriteEffects.None, 0.1f);
                spriteBatch.DrawString(gameFont, Info.BackToMenuString, new Vector2(960, 980), Color.White, 0, new Vector2(gameFont.MeasureString(Info.BackToMenuString).X / 2, 0), 1.5f, SpriteEffects.None, 0.1f);
            }
        }

        /// <summary>
        /// Returns false for an empty list or one holding only nulls. It stops at the first
        /// non-null player who is not both Dead and GameOver; for example, one finished player
        /// followed by one still playing gives true, then false, and the loop breaks.
        /// </summary>
        bool CheckLivesRemaining()
        {
            bool allLivesRemoved = false;

            foreach (Player playerP in PlayerManager.PlayerList) //loop through each player
            {
                if (playerP != null)
                {
                    if (playerP.Dead && playerP.GameOver) //lives remaining are zero
                    {
                        allLivesRemoved = true; //only this value gets returned when the highest score is checked for set
                    }
                    else //lives remaining are greater than zero
                    {
                        allLivesRemoved = false; //at least one player still has lives remaining
                        break;
                    }
                }
            }

            return allLivesRemoved;
        }
    }
    
}
