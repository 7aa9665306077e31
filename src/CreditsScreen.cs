/*
 * Shows a scrolling credits roll, then a prompt that leads to the menus or, in demo mode, to the
 * purchase screen. The constructor records whether the player won. Activate loads the font and
 * fills CreditsText, and the victory flag changes the music and two of the lines. Update runs a
 * three-state machine: Starting hands over to Playing, Playing moves creditsPosition by
 * creditsMovementRate on each active update, and GameOver holds still. HandleInput changes the
 * scroll rate or skips ahead. Draw both renders the lines and switches to GameOver once the last
 * line has passed the top.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using GameStateManagement;
using System.Xml.Serialization;

namespace World_Destroyers
{
    class CreditsScreen : GameScreen
    {
        ContentManager content;
        SpriteFont gameFont;

        /// <summary>
        /// Anchor of the first line: x 960 is the centre every line is aligned on, and y 1080 is
        /// where the roll begins; line i is drawn i*80 units below this point.
        /// </summary>
        private Vector2 creditsPosition = new Vector2(960, 1080);
        /// <summary>
        /// Units added to creditsPosition.Y on each active Playing update, not scaled by elapsed
        /// time; a negative value moves the text up. Each input step is 0.5, so from -2 four B
        /// presses reach 0 and stop the roll, and more presses make it run downward.
        /// </summary>
        private float creditsMovementRate = -2;
        /// <summary>
        /// Holds 38 lines, indexes 0 to 37, all assigned by InitializeCreditsText. Draw treats the
        /// last index as the end of the roll, so changing the size needs matching assignments.
        /// </summary>
        private string[] CreditsText = new string[38];

        /// <summary>
        /// Dimming level from 0 to 1. It rises by 1/8 per update while another screen covers this
        /// one and falls by the same step otherwise, so a full change takes eight updates.
        /// </summary>
        float pauseAlpha;

        InputAction pauseAction;

        Random random = new Random();
        /// <summary>
        /// Starting waits on ZoomDelayTimer. Playing scrolls and accepts speed input. GameOver
        /// stops drawing the credits and waits for a confirm press.
        /// </summary>
        public enum GameStates
        {
            Starting,
            Playing,
            GameOver,
        }
        public GameStates CurrentGameState;

        /// <summary>
        /// Counts down in milliseconds during Starting; when it reaches zero or below, Update
        /// switches to Playing.
        /// </summary>
        private float ZoomDelayTimer;
        private const int ZoomDelayInterval = 1000;

        private bool Victory;

        #region Initialization

        public CreditsScreen(bool victory)
        {
            Victory = victory;

            ScreenName = "CreditsScreen";
            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
            
            pauseAction = new InputAction(
                new Buttons[] { Buttons.Start, Buttons.Back },
                new Keys[] { Keys.Escape },
                true);
        }

        public override void Activate(bool instancePreserved)
        {
            // Loading runs only on a fresh activation; a preserved instance keeps its font and
            // text.
            if (!instancePreserved)
            {
                if (content == null)
                    content = new ContentManager(ScreenManager.Game.Services, "Content");

                // All sound is stopped first, so a defeat roll plays with no music and only a
                // victory starts a track.
                AudioManager.StopAllSounds();
                if (Victory)
                {
                    AudioManager.PlayMusic("grave stones", true, false, false);
                }

                Options.overrideMenuMusic = true;
               
                gameFont = content.Load<SpriteFont>("Fonts/menufont");

                // Fills every line before the first Draw reads them; the text depends on Victory,
                // so it is built here rather than in a field initializer.
                InitializeCreditsText();

                CurrentGameState = GameStates.Starting;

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
            // Unloadcontent will be called once per game and is the only place to unload
            // all your non-ContentManager content. 
            AudioManager.ClearCurrentlyPlaying();
            // Frees the font loaded through this ContentManager in Activate, so the screen must
            // not draw after this.
            content.Unload();;
        }

        #endregion


        #region Update and Draw

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            // Passing false for coveredByOtherScreen keeps the base class from transitioning this
            // screen off under a popup; the real covered flag only drives pauseAlpha below.
            base.Update(gameTime, otherScreenHasFocus, false);

            if (coveredByOtherScreen)
            {
                this.pauseAlpha = Math.Min(this.pauseAlpha + 1f / 8, 1);
            }
            else
            {
                this.pauseAlpha = Math.Max(this.pauseAlpha - 1f / 8, 0);
            }

            // IsActive is false while another screen has focus, so scrolling and the Starting
            // countdown both freeze under a menu.
            if (IsActive)
            {
                switch (CurrentGameState)
                {
                    case GameStates.Starting:
                        // Uses the Milliseconds component of the frame time, which equals the
                        // whole frame length only for frames shorter than one second.
                        ZoomDelayTimer -= gameTime.ElapsedGameTime.Milliseconds;
                        if ((this.ZoomDelayTimer <= 0))
                        {
                            CurrentGameState = GameStates.Playing;
                        }
                        break;
                    case GameStates.Playing:
                        // A fixed step per update: at the starting rate of -2 the roll rises 120
                        // units over 60 updates, whatever the frame length.
                        creditsPosition.Y += creditsMovementRate;
                        break;
                    case GameStates.GameOver:
                        break;
                }           
            }   
        }

        /// <summary>
        /// Unlike the Update method, this will only be called when the gameplay screen is active.
        /// </summary>
        public override void HandleInput(GameTime gameTime, InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // Input is ignored in Starting, so no key acts until Update has moved the state to
            // Playing.
            switch (CurrentGameState)
            {
                case GameStates.Playing:
                    // All four pads are polled. A press counts only on the frame where the button
                    // goes from released to pressed, so holding a button changes the rate once.
                    for (int i = 0; i < 4; i++)
                    {
                        // A makes the roll rise faster and B slows it. Because of the else-if, A
                        // wins when both are newly pressed on the same pad in one frame.
                        if (input.CurrentGamePadStates[i].Buttons.A == ButtonState.Pressed && input.LastGamePadStates[i].Buttons.A == ButtonState.Released)
                        {
                            creditsMovementRate-=.5f;
                        }
                        else if (input.CurrentGamePadStates[i].Buttons.B == ButtonState.Pressed && input.LastGamePadStates[i].Buttons.B == ButtonState.Released)
                        {
                            creditsMovementRate+=.5f;
                        }
                        // Y skips to the prompt. It is tested on its own, so the same pad can also
                        // change the speed in that frame.
                        if (input.CurrentGamePadStates[i].Buttons.Y == ButtonState.Pressed && input.LastGamePadStates[i].Buttons.Y == ButtonState.Released)
                        {
                            CurrentGameState = GameStates.GameOver;
                        }
                        // The keyboard is checked only on the first pass, so each key press counts
                        // once rather than four times.
                        if (i == 0)
                        {
                            // Enter, A and Escape speed the roll. Enter and Escape are also in the
                            // skip test below, so the same press ends the roll as well.
                            if ((input.CurrentKeyboardStates[0].IsKeyDown(Keys.Enter) && input.LastKeyboardStates[0].IsKeyUp(Keys.Enter)) ||
                                    (input.CurrentKeyboardStates[0].IsKeyDown(Keys.A) && input.LastKeyboardStates[0].IsKeyUp(Keys.A)) || (input.CurrentKeyboardStates[0].IsKeyDown(Keys.Escape) && input.LastKeyboardStates[0].IsKeyUp(Keys.Escape)))
                            {
                                creditsMovementRate-=.5f;
                            }
                            else if ((input.CurrentKeyboardStates[0].IsKeyDown(Keys.B) && input.LastKeyboardStates[0].IsKeyUp(Keys.B)))
                            {
                                creditsMovementRate+=.5f;
                            }
                            if ((input.CurrentKeyboardStates[0].IsKeyDown(Keys.Enter) && input.LastKeyboardStates[0].IsKeyUp(Keys.Enter)) ||
                                        (input.CurrentKeyboardStates[0].IsKeyDown(Keys.Y) && input.LastKeyboardStates[0].IsKeyUp(Keys.Y)) || (input.CurrentKeyboardStates[0].IsKeyDown(Keys.Escape) && input.LastKeyboardStates[0].IsKeyUp(Keys.Escape)))
                            {
                                CurrentGameState = GameStates.GameOver;
                            }
                        }    
                    }   
                    break;
                case GameStates.GameOver:
                    // Any pad's new A or Y press, or a new Enter, A, Y or Escape on the keyboard,
                    // leaves through LoadingScreen. Demo mode goes to the purchase screen;
                    // otherwise the background menu is loaded followed by the main menu.
                    for (int i = 0; i < 4; i++)
                    {
                        if (input.CurrentGamePadStates[i].Buttons.A == ButtonState.Pressed && input.LastGamePadStates[i].Buttons.A == ButtonState.Released ||
                            input.CurrentGamePadStates[i].Buttons.Y == ButtonState.Pressed && input.LastGamePadStates[i].Buttons.Y == ButtonState.Released)
                        { 
                            if (Options.IsDemoMode)
                            {
                                LoadingScreen.Load(ScreenManager, true, null, new PurchaseMenuScreen());
                            }
                            else
                            {
                                LoadingScreen.Load(ScreenManager, true, null, new BackgroundMenuScreen(), new MainMenuScreen());
                            }   
                        }
                        if (i == 0)
                        {
                            if ((input.CurrentKeyboardStates[0].IsKeyDown(Keys.Enter) && input.LastKeyboardStates[0].IsKeyUp(Keys.Enter)) ||
                                (input.CurrentKeyboardStates[0].IsKeyDown(Keys.A) && input.LastKeyboardStates[0].IsKeyUp(Keys.A)) ||
                                (input.CurrentKeyboardStates[0].IsKeyDown(Keys.Y) && input.LastKeyboardStates[0].IsKeyUp(Keys.Y)) || (input.CurrentKeyboardStates[0].IsKeyDown(Keys.Escape) && input.LastKeyboardStates[0].IsKeyUp(Keys.Escape)))
                            {
                                if (Options.IsDemoMode)
                                {
                                    LoadingScreen.Load(ScreenManager, true, null, new PurchaseMenuScreen());
                                }
                                else
                                {
                                    LoadingScreen.Load(ScreenManager, true, null, new BackgroundMenuScreen(), new MainMenuScreen());
                                }
                            }
                        }
                    }   
                    break;
                case GameStates.Starting:
                    break;
            }                   
        }

        /// <summary>
        /// Draws the gameplay screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            GraphicsDevice graphics = ScreenManager.GraphicsDevice;

            // Clears only the colour target to black each frame, since the roll has no background
            // image.
            graphics.Clear(ClearOptions.Target, Color.Black, 0, 0);

            // ScreenManager.Scale transforms every position passed below, so the coordinates are
            // in the screen's layout space rather than device pixels.
            spriteBatch.Begin(SpriteSortMode.BackToFront, null, null, null, null, null, ScreenManager.Scale);

            // Credits are drawn in both Starting and Playing; in Starting they stay at their start
            // position.
            if (CurrentGameState != GameStates.GameOver)
            {
                for (int i = 0; i < CreditsText.Length; i++)
                {
                    // The origin is half the measured, unscaled width, so each line is centred on
                    // x 960 and the 1.5 scale grows it evenly around that point.
                    spriteBatch.DrawString(gameFont, CreditsText[i], creditsPosition + new Vector2(0, i * 80),
                    Color.White, 0, new Vector2(gameFont.MeasureString(CreditsText[i]).X / 2, 0), 1.5f,
                    SpriteEffects.None, .1f);
                    // End test: the last line's top is at creditsPosition.Y + 2960 and must go
                    // above -40. From a start of 1080 that is 4080 units, or 2040 updates at the
                    // default rate. With a rate of zero or more this never fires and Y is the only
                    // way out. Because the state changes during Draw, the prompt below appears in
                    // the same frame.
                    if (i == (CreditsText.Length - 1) && creditsPosition.Y + (i * 80) < -40)
                    {
                        CurrentGameState = GameStates.GameOver;
                    }
                }
            }
            switch (CurrentGameState)
            {
                case GameStates.GameOver:
                    DrawGameOverMessages(spriteBatch);
                    break;
                case GameStates.Starting:
                    break;
                case GameStates.Playing:
                    break;
            }

            spriteBatch.End();
            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0 || pauseAlpha > 0)
            {
                // pauseAlpha/2 caps the pause dimming at half. With the screen fully on
                // (TransitionAlpha 1) and pauseAlpha 1, Lerp(0, 1, 0.5) gives 0.5.
                float alpha = MathHelper.Lerp(1f - TransitionAlpha, 1f, pauseAlpha / 2);

                ScreenManager.FadeBackBufferToBlack(alpha);
            }
        }

        private void DrawGameOverMessages(SpriteBatch spriteBatch)
        {
            // Centred on x 960 at y 960 with layer depth 0, the front of a BackToFront batch.
            spriteBatch.DrawString(gameFont, Info.ProceedString, new Vector2(960,960),
                Color.White, 0, new Vector2(gameFont.MeasureString(Info.ProceedString).X / 2, 0), 1.5f,
                SpriteEffects.None, 0);
            
        }

        private void InitializeCreditsText()
        {
            if (Victory)
            {
                CreditsText[0] = "Thank You For Playing";
            }
            else
            {
                CreditsText[0] = "Thank You For Trying";
            }
            CreditsText[1] = "World Destroyers";
            CreditsText[2] = "";
            CreditsText[3] = "A Bluepine Games Production";
            CreditsText[4] = "";
            CreditsText[5] = "Development by";
            CreditsText[6] = "Alex Stone and Sam Rivers";
            CreditsText[7] = "";
            CreditsText[8] = "Game Design by";
            CreditsText[9] = "Alex Stone and Sam Rivers";
            CreditsText[10] = "";
            CreditsText[11] = "In-Game Art by";
            CreditsText[12] = "Jordan Blake";
            CreditsText[13] = "";
            CreditsText[14] = "UI and Character Art by";
            CreditsText[15] = "Casey Morgan";
            CreditsText[16] = "";
            CreditsText[17] = "Music by";
            CreditsText[18] = "Taylor 'Skillet' Reed";
            CreditsText[19] = "";
            CreditsText[20] = "Sound by";
            CreditsText[21] = "Jamie 'Zed' Porter";
            CreditsText[22] = "";
            CreditsText[23] = "Special Thanks To";
            CreditsText[24] = "";
            CreditsText[25] = "All Our Playtesters";
            CreditsText[26] = "";
            CreditsText[27] = "Starlight Hub";
            CreditsText[28] = "";
            CreditsText[29] = "Our Friends And Family";
            CreditsText[30] = "";
            CreditsText[31] = "And Everyone Else Who Supported Us";
            CreditsText[32] = "";
            CreditsText[33] = "";
            CreditsText[34] = "This is our first game.";            
            if (Victory)
            {
                CreditsText[35] = "We hope you had as much fun playing it";
            }
            else
            {
                CreditsText[35] = "We hope you have as much fun playing it";
            }
            CreditsText[36] = "As we did making it!";
            CreditsText[37] = "";
        }

        public float DegToRad(float degrees)
        {
            // Multiplies by pi/180 in double precision and narrows to float; for 90 degrees this
            // gives about 1.5708.
            return (float)((degrees * Math.PI) / (180.0));
        }

        #endregion
    }
}
