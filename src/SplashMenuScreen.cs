/*
 * Runs the startup sequence: a preload screen that reads save data and loads game assets, then
 * splash slides, then the main menu. Activate loads the splash art and save files and picks a tip.
 * In the Preloading state, Update starts LoadContentWorker on its own thread, and the worker's
 * isPreloadingDone flag lets the preload screen time out or be skipped before it fades and the
 * state becomes Intro. There UpdateFade fades each slide in, holds it and fades it out, then sets
 * tapToExit so the next Update loads the menus. HandleInput only speeds these fades up.
 */
using System;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using GameStateManagement;
using Microsoft.Xna.Framework.Input;

namespace World_Destroyers
{
    class SplashMenuScreen : GameScreen
    {
        #region Fields

        /// <summary>
        /// Scenes that this screen can be in.
        /// </summary>
        public enum GameStates
        {
            /// <summary>
            /// Shows the box art, loading progress and a tip while assets load on the worker
            /// thread.
            /// </summary>
            Preloading,
            /// <summary>
            /// Steps through the SplashTexture slides, one fade cycle each.
            /// </summary>
            Intro
        };


  
        Random random = new Random();

      
        /// <summary>
        /// content holds this screen's own splash assets and is released in Unload; contentPreload
        /// is the game's shared ContentManager that the worker loads into, so those assets outlive
        /// this screen.
        /// </summary>
        ContentManager content, contentPreload;
        SpriteFont gameFont;
        float pauseAlpha;
        bool tapToExit;

        //Screen 
        Texture2D[] SplashTexture;
        Texture2D PreLoadTexture;
        /// <summary>
        /// Opacity shared by both states' drawing; the preload fade leaves it at 0, so the first
        /// slide fades in from nothing.
        /// </summary>
        float AlphaChannel = 1f;
        public GameStates CurrentGameState;
        int tipIndex;
        int SplashIndex;
        /// <summary>
        /// Milliseconds counted against screenInterval; both states reuse it, and it is reset
        /// whenever the state or slide changes.
        /// </summary>
        int screenTimer;
        /// <summary>
        /// How long the preload screen waits after loading, and how long a slide lasts from the
        /// start of its fade-in, before fading out.
        /// </summary>
        const int screenInterval = 5000;
        bool fadeIn = true;
        /// <summary>
        /// Set by the timeout or a button press; while true the preload art fades out each update.
        /// </summary>
        bool fadePreloadScreen;
        /// <summary>
        /// Written by the worker thread once all managers have loaded; read by Update, HandleInput
        /// and Draw.
        /// </summary>
        bool isPreloadingDone;
        /// <summary>
        /// Makes a fade-out drop 0.10 per update instead of 0.03; cleared when that fade completes.
        /// </summary>
        bool playerPressedButton;
        /// <summary>
        /// Drives the loading dots: one dot is added each time more than delayInterval (1000 ms)
        /// has passed.
        /// </summary>
        int delayTimer;
        const int delayInterval = 1000;
        /// <summary>
        /// Counts fully transitioned updates while preloading is pending; the worker thread is
        /// started on the update where it equals 2.
        /// </summary>
        int loadingIndex;

        

        string progressString = ".";
        string loadingString = "Loading";
        string loadingCompleteString = "Loading Complete!";
        
        #endregion

        #region Initialization


        public SplashMenuScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(1.0);
            TransitionOffTime = TimeSpan.FromSeconds(.5);
        }

        /// <summary>
        /// Loads the splash content, reads the save data and starts the intro music.
        /// </summary>
        /// 
        public override void Activate(bool instancePreserved)
        {
            if (!instancePreserved)
            {
                if (content == null)
                    content = new ContentManager(ScreenManager.Game.Services, "Content");

                // Random.Next excludes its upper bound, so the tip index is always valid for
                // randomTipText.
                tipIndex = random.Next(0, Info.randomTipText.Length);

                gameFont = content.Load<SpriteFont>("Fonts/textfont");
              
                PreLoadTexture = content.Load<Texture2D>("Textures/Splash/boxArtSplashFinal");
                // Two slides; UpdateFade ends the intro once SplashIndex moves past the last one.
                SplashTexture = new Texture2D[ 2 ];
                SplashTexture[0] = content.Load<Texture2D>("Textures/Splash/ControllerSplash2");
                SplashTexture[1] = content.Load<Texture2D>("Textures/Splash/CyreRiaSplash");
                SplashIndex = 0;
                tapToExit = false;

                //Read save data
                StoryValues.InitializeMedalPinArrays();
                // The pin arrays are set up first, and every load finishes before the music choice
                // below reads StoryPinProgressEasyArray.
                FileIO.Initialize();
                FileIO.LoadOptions();
                FileIO.LoadAchievements();
                FileIO.LoadRetroScores();
                FileIO.LoadHordeScores();           
                FileIO.LoadSurvivalScores();
                FileIO.LoadRaceScores();
                FileIO.LoadTimeScores();
                FileIO.LoadDeathScores();
                FileIO.LoadMedalProgress();
                FileIO.LoadPinProgress();
                FileIO.LoadAllStorySaveFiles();

                // When that saved pin entry equals 1, random.Next(2) picks the alternative track
                // about half the time; otherwise the default track plays.
                if(StoryValues.StoryPinProgressEasyArray[0][40] == 1 && random.Next(2) == 0)
                    AudioManager.PlayMusic("grave stones", true, false);
                else
                    AudioManager.PlayMusic("Steal It", true, false);

                // The worker loads into the game's own ContentManager rather than content, so
                // Unload here does not discard those assets.
                contentPreload = ScreenManager.Game.Content;
                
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
            // Releases only what content loaded: the font and the splash textures.
            content.Unload();
        }


        #endregion


        #region Update and Draw

        /// <summary>
        /// Updates the screen. Unlike most screens, this should not
        /// transition off even if it has been covered by another screen.
        /// This overload forces the coveredByOtherScreen parameter to false
        /// in order to stop the base Update method wanting to transition off.
        /// </summary>
        /// 
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            
            
            base.Update(gameTime, otherScreenHasFocus, false);


            // Gradually fade in or out depending on whether we are covered by the pause screen.

            if (coveredByOtherScreen)
                pauseAlpha = Math.Min(pauseAlpha + 1f / 8, 1);
            else
                pauseAlpha = Math.Max(pauseAlpha - 1f / 8, 0);

           
            // The splash sequence only advances while this screen is active.
            if (IsActive)
            {

                switch (CurrentGameState)
                {
                    case GameStates.Preloading:

                        
                        // At 1000 ms per dot the text cycles through one, two and three dots; a
                        // fourth dot makes the length 4, which resets it to one.
                        delayTimer += gameTime.ElapsedGameTime.Milliseconds;
                        if(delayTimer > delayInterval)
                        {
                            delayTimer = 0;
                            progressString += ".";
                            if(progressString.Length > 3)
                                progressString = ".";
                        }
                        //Start up preloading thread once the screen has fully transitioned on
                        if (!isPreloadingDone && TransitionAlpha == 1f)
                        {
                            // Starts the worker once, on the third update after TransitionAlpha
                            // reaches 1, so the preload art finishes appearing first; loadingIndex
                            // keeps rising afterwards, so this never matches again.
                            if (loadingIndex == 2)
                            {
                                // LoadContentWorker runs off the game thread, so Update and Draw
                                // keep animating the loading text while the managers load.
                                Thread pre = new Thread(new ThreadStart(LoadContentWorker));
                                pre.Start();
                            }
                            loadingIndex++;
                        }
                      
                        //Handle The Preloaded Screen
                        if(isPreloadingDone)
                        {
                            // After loading completes, the preload screen stays for screenInterval
                            // (5000 ms) before fading out on its own.
                            screenTimer += gameTime.ElapsedGameTime.Milliseconds;

                            if(screenTimer >= screenInterval)
                            {
                                AudioManager.FadeOutMusic();
                                screenTimer = 0;
                                fadePreloadScreen = true;
                            }
                        }

                        if(fadePreloadScreen)
                        {
                            AudioManager.Update();
                            // At 0.03 per update a fade from 1 takes about 34 updates; a button
                            // press adds 0.07, for 0.10 per update, or about 10 updates.
                            AlphaChannel -= 0.03f;
                       
                            if(playerPressedButton)
                            {
                                AlphaChannel -= 0.07f;
                            }
                            //Finish preload screen stuff
                            if(AlphaChannel < 0f)
                            {
                                // Alpha is clamped at 0 and the timer cleared, so the first slide
                                // fades in from zero with a fresh 5000 ms count.
                                playerPressedButton = false;
                                AlphaChannel = 0f;
                                CurrentGameState = GameStates.Intro;
                                screenTimer = 0;
                            }
                        }

                        break;
     
                     case GameStates.Intro:

                        //Keep the music updated
                        AudioManager.Update();

                        //Perform Universal Update
                        UpdateFade(gameTime);

                        bool allowInput = false;

                        

                        allowInput = true;

                        // tapToExit is set by UpdateFade after the last slide fades; the loading
                        // screen then loads the background and main menu screens.
                        if (tapToExit && allowInput)
                            LoadingScreen.Load(ScreenManager, false, null, new BackgroundMenuScreen(), new MainMenuScreen());

                        break;

                     default:
                        break;


                 }
               
            }
            
        }

        public void LoadContentWorker()
        {
            // Each manager loads into contentPreload in this order; isPreloadingDone is set only
            // after the last one returns.
            Resources.LoadContent(contentPreload);
            PlayerManager.LoadContent(contentPreload,true);
            EnemyManager.LoadContent(contentPreload);
            WeaponsManager.LoadContent(contentPreload);
            ScoreBoardManager.LoadContent(contentPreload);
            PowerUpManager.LoadContent(contentPreload);
            EffectsManager.LoadContent(contentPreload);
            BackgroundManager.LoadContent(contentPreload);
            ParticleEffectManager.LoadContent(contentPreload);
            

            isPreloadingDone = true;
        }


        //Perform a fade for the splash screens /Intro
        private void UpdateFade(GameTime gameTime)
        {
            // A slide's timer runs from the start of its fade-in; after 5000 ms the slide begins
            // fading out.
            screenTimer += gameTime.ElapsedGameTime.Milliseconds;

            if(screenTimer >= screenInterval)
            {
                screenTimer = 0;
                fadeIn = false;
            }

            // When a fade-out reaches 0 the next slide starts fading in; moving past index 1
            // instead sets tapToExit, keeps fading down and pins SplashIndex at 1 so Draw still
            // indexes a loaded texture.
            if(!fadeIn && AlphaChannel <= 0)
            {
                playerPressedButton = false;
                screenTimer = 0;
                SplashIndex++;
                fadeIn = true;
                if (SplashIndex > SplashTexture.Length - 1)
                {     
                    tapToExit = true;
                    fadeIn = false;
                    SplashIndex = SplashTexture.Length - 1;
                }
            }


            // Fade-in adds 0.03 per update and is capped at 1 below, so from 0 it takes about 34
            // updates.
            if(fadeIn)
            {
                AlphaChannel += 0.03f;
            }
            else
            {
                AlphaChannel -= 0.03f;

                //Fade faster if player pressed a button
                if(playerPressedButton)
                {
                    AlphaChannel -= 0.07f;
                }
            }

           if(AlphaChannel > 1f)
           {
               AlphaChannel = 1f;
           }
            
        }



        #endregion



        /// <summary>
        /// Lets the game respond to player input. Unlike the Update method,
        /// this will only be called when the screen is active.
        /// </summary>
        /// 
        public override void HandleInput(GameTime gameTime, InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // Preloading ignores input until the worker finishes; Intro accepts it at any time.
            switch (CurrentGameState)
            {

                case GameStates.Preloading:
                    if (isPreloadingDone)
                    {
                        // Keyboard input is read only from index 0, while the gamepad loop below
                        // checks all four; a fresh press of Enter, A or Escape counts.
                        if (input.CurrentKeyboardStates[0].IsKeyDown(Keys.Enter) && input.LastKeyboardStates[0].IsKeyUp(Keys.Enter) ||
                      (input.CurrentKeyboardStates[0].IsKeyDown(Keys.A) && input.LastKeyboardStates[0].IsKeyUp(Keys.A) ||
                       input.CurrentKeyboardStates[0].IsKeyDown(Keys.Escape) && input.LastKeyboardStates[0].IsKeyUp(Keys.Escape)))
                        {
                            //Go to the next part of menu
                            AudioManager.FadeOutMusic();
                            // Skips the rest of the wait by starting the same fade-out the timeout
                            // would, and makes it faster.
                            fadePreloadScreen = true;
                            playerPressedButton = true;
                        }


                        //Check for all players
                        for(int x = 0; x < 4; x++)
                        {
                            if (input.CurrentGamePadStates[x].Buttons.A == ButtonState.Pressed
                                                    && input.LastGamePadStates[x].Buttons.A == ButtonState.Released
                                  || input.CurrentGamePadStates[x].Buttons.B == ButtonState.Pressed
                                                    && input.LastGamePadStates[x].Buttons.B == ButtonState.Released)
                            {
                                //Go to the next part of menu
                                AudioManager.FadeOutMusic();
                                fadePreloadScreen = true;
                                playerPressedButton = true;

                            }
                        }
                    }
                
                    break;
                case GameStates.Intro:

                        // A fresh press of Enter, A or Escape, or of gamepad A or B, cuts the
                        // current slide short.
                        if (input.CurrentKeyboardStates[0].IsKeyDown(Keys.Enter) && input.LastKeyboardStates[0].IsKeyUp(Keys.Enter) ||
                      (input.CurrentKeyboardStates[0].IsKeyDown(Keys.A) && input.LastKeyboardStates[0].IsKeyUp(Keys.A) ||
                       input.CurrentKeyboardStates[0].IsKeyDown(Keys.Escape) && input.LastKeyboardStates[0].IsKeyUp(Keys.Escape)))
                    {
                        //Go to the next part of menu
                        ChangeSlide();
                    }


                    //Check for all players
                    for (int x = 0; x < 4; x++)
                    {
                        if (input.CurrentGamePadStates[x].Buttons.A == ButtonState.Pressed
                                                && input.LastGamePadStates[x].Buttons.A == ButtonState.Released
                              || input.CurrentGamePadStates[x].Buttons.B == ButtonState.Pressed
                                                && input.LastGamePadStates[x].Buttons.B == ButtonState.Released)
                        {
                            //Go to the next part of menu
                            ChangeSlide();
                        }
                    }
                    break;

            }

            
        }

        private void ChangeSlide()
        {
            // Starts the fade-out at once at 0.10 per update; UpdateFade moves to the next slide
            // when alpha reaches 0 and clears the flag.
            fadeIn = false;
            playerPressedButton = true;
            if(SplashIndex < 0)
            {
                SplashIndex = 0;
            }
            
        }

        
        //Draw everything
        public override void Draw(GameTime gameTime)
        {
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.Black, 0, 0);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // Begin Sprite Batch
            spriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null, ScreenManager.Scale);

            // AlphaChannel scales every colour drawn, so whichever state is current fades as a
            // whole.
            switch (CurrentGameState)
            {
                 case GameStates.Preloading:

                    spriteBatch.Draw(PreLoadTexture, Vector2.Zero, null, Color.White * AlphaChannel, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
                    //Draw Loading Content
                    if(isPreloadingDone)
                        spriteBatch.DrawString(gameFont, loadingCompleteString, new Vector2(1480, 900), Color.White * AlphaChannel, 0f,
                                Vector2.Zero, 1.2f,  SpriteEffects.None, 0f);
                    else
                        spriteBatch.DrawString(gameFont, loadingString + progressString, new Vector2(1480, 900), Color.White * AlphaChannel, 0f,
                                Vector2.Zero, 1.2f,  SpriteEffects.None, 0f);

                    // The origin at half the measured width centres the tip horizontally on x =
                    // 960.
                    spriteBatch.DrawString(gameFont, Info.randomTipText[tipIndex], new Vector2(960, 1008), Color.White * AlphaChannel, 0f,
                                            new Vector2(gameFont.MeasureString(Info.randomTipText[tipIndex]).X / 2, 0f), 1f, SpriteEffects.None, 0f);


                    break;
                   

                 case GameStates.Intro:

                    // Guards the texture lookup; UpdateFade pins SplashIndex at the last slide
                    // once the sequence ends.
                    if(SplashIndex < SplashTexture.Length)
                        spriteBatch.Draw(SplashTexture[SplashIndex], Vector2.Zero, null, Color.White * AlphaChannel, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);
                    break;
                  

                 default:
                     break;

            }



            // End Sprite Batch
            spriteBatch.End();

            // If the game is transitioning or covered, darken down.
            if (TransitionPosition > 0 || pauseAlpha > 0)
            {
                // pauseAlpha rises or falls by 1/8 each update; fully transitioned on
                // (TransitionAlpha 1) and fully covered (pauseAlpha 1), this lerp gives 0.5, so a
                // covering screen darkens this one by half.
                float alpha = MathHelper.Lerp(1f - TransitionAlpha, 1f, pauseAlpha / 2);

                ScreenManager.FadeBackBufferToBlack(alpha);
            }
        }
    
    }
}
