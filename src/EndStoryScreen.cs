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
    /// Screen shown at the end of story mode.
    /// </summary>
    internal class EndStoryScreen : GameScreen
    {
        #region Fields

        private ContentManager content;
        private SpriteFont gameFont;
        private Random random = new Random();

        private float pauseAlpha;

        private InputAction pauseAction;

        InstructionManager InstructionManager1;

        public GameStates CurrentGameState = GameStates.Starting; //tracks current state of game

        float ZoomDelayTimer;
        private const int ZoomDelayInterval = 3000;

        float GameOverTimer;
        float GameOverInterval;

        bool CanAdvance;

        bool isShowInstructions;
        int currentPageSet;

        bool isDeathScoreSet;

        Texture2D backgroundTexture;

        #endregion

        #region Initialization


        /// <summary>
        /// Constructor.
        /// </summary>
        public EndStoryScreen()
        {
            ScreenName = "EndStoryScreen";

            TransitionOnTime = TimeSpan.FromSeconds(2.5);
            TransitionOffTime = TimeSpan.FromSeconds(1.5);

            pauseAction = new InputAction(
                new Buttons[] { Buttons.Start, Buttons.Back },
                new[] { Keys.Escape }, true);

            // Sets the shared game mode as soon as the screen is built, before Activate runs.
            // Anything that reads Options.CurrentGameMode from then on sees Story.
            Options.CurrentGameMode = Options.GameModes.Story;
        }


        /// <summary>
        /// Load graphics content for the game.
        /// </summary>
        public override void Activate(bool instancePreserved)
        {
            // Setup runs only on a fresh activation. A preserved instance keeps its page, timers
            // and state as they were.
            if (!instancePreserved)
            {
                if (content == null)
                    content = new ContentManager(ScreenManager.Game.Services, "Content");

                AudioManager.StopAllSounds(); //stop all sounds
                AudioManager.PlayMusic("grave stones", true, false, true);

                // Page sets run 89 (opening), then 90 up to 90 + (int)CurrentDifficulty, then 95,
                // then game over. With a difficulty value of 2 the pages are 89, 90, 91, 92, 95.
                currentPageSet = 89;

                InstructionManager1 = new InstructionManager(currentPageSet);      
                InstructionManager1.LoadContent(content, false, false);
                InstructionManager1.Initialize();
                isShowInstructions = true;

                PlayerManager.LoadContent(content, true);
                PlayerManager.Initialize(true);

                gameFont = content.Load<SpriteFont>("Fonts/menufont");               
                backgroundTexture = content.Load<Texture2D>("Textures/Background/FinalScreen");

                // After game over, 500 ms must pass before A is accepted to move on to the
                // credits.
                GameOverInterval = 500;
                GameOverTimer = GameOverInterval;

                CanAdvance = false;

                // The screen stays blank for 3000 ms before the ending text starts.
                ZoomDelayTimer = ZoomDelayInterval;
                CurrentGameState = GameStates.Starting;                

                // The record check runs only for a story file. Otherwise isDeathScoreSet keeps its
                // earlier value, which is false on a new screen.
                if (StoryValues.IsPlayingStoryFile)
                {
                    isDeathScoreSet = HighScoreManager.FindIfDeathScoreSet(StoryValues.CurrentStoryDeaths);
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


        /// <summary>
        /// Unload graphics content used by the game.
        /// </summary>
        public override void Unload()
        {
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
            // Passes false so the base screen never sees itself as covered. The real
            // coveredByOtherScreen still drives pauseAlpha below.
            base.Update(gameTime, otherScreenHasFocus, false);


            // Pause or Unpause While Deactivating or Activating.
            if (coveredByOtherScreen)
                pauseAlpha = Math.Min(pauseAlpha + 1f / 8, 1);
            else
                pauseAlpha = Math.Max(pauseAlpha - 1f / 8, 0);


            if (IsActive)
            {
                switch (CurrentGameState)
                {
                    case GameStates.Starting:
                        // Milliseconds is only the 0–999 part of the frame time, not
                        // TotalMilliseconds.
                        ZoomDelayTimer -= gameTime.ElapsedGameTime.Milliseconds;
                        if (ZoomDelayTimer <= 0) //don't start game, until delay timer has finished
                        {
                            CurrentGameState = GameStates.Playing;
                            return;
                        } //continue normal updating, until beginning delay timer has finished and game can begin 
                        break;
                    case GameStates.Playing:                       
                        InstructionManager1.Update(gameTime);
                        break;
                    case GameStates.GameOver:
                        //screen effect manager not called, since screen is not moving.                        
                        InstructionManager1.Update(gameTime);

                        GameOverTimer -= gameTime.ElapsedGameTime.Milliseconds;
                        if (GameOverTimer <= 0)
                        {
                            CanAdvance = true;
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


            switch (CurrentGameState)
            {
                case GameStates.Playing:
                    // Gamepad i belongs to player i, but the keyboard is always read from slot 0,
                    // so the loop stops at the first player whose input advances the page set.
                    for (int i = PlayerManager.PlayerList.Count - 1; i >= 0; i--)
                    {
                        if (PlayerManager.PlayerList[i] != null)
                        {
                            if (InstructionManager1.HandleControllerInput(input.CurrentGamePadStates[i], input.LastGamePadStates[i],
                                input.CurrentKeyboardStates[0], input.LastKeyboardStates[0]))
                            {
                                // 89 always leads to 90. The difficulty-dependent pages follow,
                                // then 95 closes the sequence.
                                if (currentPageSet == 89)
                                {                                    
                                    currentPageSet = 90;
                                    InstructionManager1.SetCurrentPageSet(currentPageSet);
                                }
                                else if (currentPageSet < (90 + (int)Options.CurrentDifficulty))
                                {
                                    currentPageSet += 1;
                                    InstructionManager1.SetCurrentPageSet(currentPageSet);
                                }
                                else if (currentPageSet < 95)
                                {
                                    currentPageSet = 95;
                                    InstructionManager1.SetCurrentPageSet(currentPageSet);
                                }
                                else
                                {
                                    // Reached only when currentPageSet is at least 95 and at least
                                    // 90 + the difficulty value.
                                    CurrentGameState = GameStates.GameOver;
                                }
                                break;
                            }//end advance instructions or starting introduction
                        }
                    }//end update                    
                    break;
                case GameStates.GameOver:
                    if (CanAdvance)
                    {
                        for (int i = PlayerManager.PlayerList.Count - 1; i >= 0; i--)
                        {
                            if (PlayerManager.PlayerList[i] != null)
                            {
                                if (PlayerManager.PlayerList[i].HandleIsAPressed(input.CurrentGamePadStates[i], input.LastGamePadStates[i],
                                    input.CurrentKeyboardStates[0], input.LastKeyboardStates[0]))
                                {
                                    LoadingScreen.Load(ScreenManager, true, null, new CreditsScreen(true)); //load credits screen
                                    break;
                                }                               
                            }
                        }//end loop through players
                    } //end can advance
                    break;
                case GameStates.Starting:
                    break;
            }//end switch
        }//end input


        /// <summary>
        /// Draws the gameplay screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            GraphicsDevice device = ScreenManager.GraphicsDevice;            
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.Black, 0, 0);  

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // BackToFront draws higher layer depths first. The background at 0.5 stays behind the
            // text, which is drawn at 0.0.
            spriteBatch.Begin(SpriteSortMode.BackToFront, null, null, null, null, null, ScreenManager.Scale);
            spriteBatch.Draw(backgroundTexture, Vector2.Zero, null, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.5f);

            //display text & animations       
            AchievementManager.DrawEarnedAchievements(spriteBatch, gameTime);

            switch (CurrentGameState)
            {
                case GameStates.Playing:
                    InstructionManager1.Draw(spriteBatch, isShowInstructions); //instructions
                    break;
                case GameStates.GameOver:
                    DrawGameOverMessages(spriteBatch);
                    break;
                case GameStates.Starting:
                    break;
            }

            spriteBatch.End();

            // If the game is transitioning between screens, fade it.
            if (TransitionPosition > 0 || pauseAlpha > 0)
            {
                // pauseAlpha / 2 caps the pause dimming at half. A fully shown, fully covered
                // screen gets Lerp(0, 1, 0.5) = 0.5.
                float alpha = MathHelper.Lerp(1f - TransitionAlpha, 1f, pauseAlpha / 2);

                ScreenManager.FadeBackBufferToBlack(alpha);
            }
        }


        private void DrawGameOverMessages(SpriteBatch spriteBatch)
        {            
            // The record line stays up for the whole game-over state. The difficulty line waits
            // for CanAdvance.
            if (isDeathScoreSet)
            {
                string textString = "Congratulations, you set a record for least ships lost!";
                // The origin is half the unscaled text width, so the 1.5 scale still centres the
                // text on x = 960.
                Vector2 origin = new Vector2(gameFont.MeasureString(textString).X / 2, 0);
                spriteBatch.DrawString(gameFont, textString, new Vector2(960, 760), Color.Aqua, 0.0f, origin, 1.5f, SpriteEffects.None, 0.0f);
            }

            if (CanAdvance)
            {
                string textString = "";

                if (Options.CurrentDifficulty == Options.DifficultyModes.Relaxed)
                {
                    textString = "A Greater Challenge Awaits For You On Challenging!";
                }
                else if (Options.CurrentDifficulty == Options.DifficultyModes.Challenging)
                {
                    textString = "A Greater Challenge Awaits For You On Genuine!";
                }
                else if (Options.CurrentDifficulty == Options.DifficultyModes.Genuine)
                {
                    textString = "An Even Greater Challenge Awaits For You On Destructive!";
                }
                else if (Options.CurrentDifficulty == Options.DifficultyModes.Destructive)
                {
                    textString = "Now Try Catasprophic, If You DARE!!!";
                }
                else if (Options.CurrentDifficulty == Options.DifficultyModes.Catastrophic)
                {
                    textString = "Well Done!  You've Completed The Hardest Difficulty!";
                }               

                Vector2 origin = new Vector2(gameFont.MeasureString(textString).X / 2, 0);
                spriteBatch.DrawString(gameFont, textString, new Vector2(960, 860), Color.Aqua, 0.0f, origin, 1.5f, SpriteEffects.None, 0.0f);
                spriteBatch.DrawString(gameFont, Info.ProceedString, new Vector2(960, 960),
                    Color.White, 0.0f, new Vector2(gameFont.MeasureString(Info.ProceedString).X / 2, 0), 1.5f, SpriteEffects.None, 0.0f);
            }
        }

        public float DegToRad(float degrees)
        {
            // For example, 180 gives π and 90 gives about 1.5708.
            return (float)((degrees * Math.PI) / 180.0);
        }

        #endregion


        /// <summary>
        /// The state only moves forward: Starting, then Playing, then GameOver.
        /// </summary>
        public enum GameStates
        {
            Starting,
            Playing,
            GameOver
        }
    } //end class
} //end namespace
