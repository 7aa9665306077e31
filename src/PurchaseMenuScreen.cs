using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using GameStateManagement;



namespace World_Destroyers
{
    /// <summary>
    /// Buy prompt. A or Enter opens the store page, and B or Escape returns to the main menu. It
    /// keeps updating while covered, so its fade and exit logic still run.
    /// </summary>
    public class PurchaseMenuScreen : GameScreen
    {
        #region Fields

        
        ContentManager content;
        SpriteFont gameFont;
        Texture2D backgroundTexture;
        float pauseAlpha;
        bool tapToExit;
        public string URLString = "http://store.example/worlddestroyers";
        #endregion

        #region Initialization

        /// <summary>
        /// Constructor.
        /// </summary>
        public PurchaseMenuScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
            
        }
        #endregion
        /// <summary>
        /// Activates the screen: loads its content and starts the menu music
        /// unless it is already playing.
        /// </summary>
        public override void Activate(bool instancePreserved)
        {
            if (!instancePreserved)
            {
                if (content == null)
                    content = new ContentManager(ScreenManager.Game.Services, "Content");

                gameFont = content.Load<SpriteFont>("Fonts/menufontBig");
                backgroundTexture = content.Load<Texture2D>("Textures/Menus/BuyScreen3");

                // The flag is set after the check, so a later activation that reads it does not
                // restart the theme.
                if (!Options.overrideMenuMusic)
                    AudioManager.PlayMusic("themestest", true, true);
                Options.overrideMenuMusic = true;
                // The time spent loading content is not counted as one long frame by the next
                // update.
                ScreenManager.Game.ResetElapsedTime();
            }
        }



        #region Update and Draw

        /// <summary>
        /// Updates the screen. Unlike most screens, this should not
        /// transition off even if it has been covered by another screen.
        /// This overload forces the coveredByOtherScreen parameter to false
        /// in order to stop the base Update method wanting to transition off.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, false);

            // Gradually fade in or out depending on whether we are covered by the pause screen.
            
                if (coveredByOtherScreen)
                    pauseAlpha = Math.Min(pauseAlpha + 1f / 8, 1);
                else
                    pauseAlpha = Math.Max(pauseAlpha - 1f / 8, 0);

            

           
            // tapToExit is only set in HandleInput. The screen change happens here so that it runs
            // inside Update and only while the screen is active.
            if (IsActive)
            {
                if (tapToExit)
                    LoadingScreen.Load(ScreenManager, false, null, new BackgroundMenuScreen(), new MainMenuScreen());
            }
        }

        /// <summary>
        /// Lets the game respond to player input. Unlike the Update method,
        /// this will only be called when the screen is active.
        /// </summary>
        public override void HandleInput(GameTime gameTime, InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");
            
            // Look up inputs for every player.
            for(int x = 0; x < 4; x++)
            {
                // Each press is detected on its edge (pressed now, released last frame), so
                // holding a button fires once. On the gamepad, A opens the store only in demo
                // mode. The keyboard check below has no such condition.
                if(input.CurrentGamePadStates[x].Buttons.A == ButtonState.Pressed
                                                && input.LastGamePadStates[x].Buttons.A == ButtonState.Released
                                                && Options.IsDemoMode)
                {
                    System.Diagnostics.Process.Start(URLString);
                }
                else if (input.CurrentGamePadStates[x].Buttons.B == ButtonState.Pressed
                                                && input.LastGamePadStates[x].Buttons.B == ButtonState.Released)
                {
                    tapToExit = true;
                }

                // Options.IsKeyboardMouseEnabled is compared with a player slot, so the keyboard
                // is read for that one slot only. A value outside 0 to 3 means no keyboard input
                // here.
                if(x == Options.IsKeyboardMouseEnabled)
                {
                    if ((input.CurrentKeyboardStates[x].IsKeyDown(Keys.A) && input.LastKeyboardStates[x].IsKeyUp(Keys.A)) ||
                         input.CurrentKeyboardStates[x].IsKeyDown(Keys.Enter) && input.LastKeyboardStates[x].IsKeyUp(Keys.Enter))
                    {
                        System.Diagnostics.Process.Start(URLString);
                    
                    }
                    else if ((input.CurrentKeyboardStates[x].IsKeyDown(Keys.B) && input.LastKeyboardStates[x].IsKeyUp(Keys.B)) ||
                            input.CurrentKeyboardStates[x].IsKeyDown(Keys.Escape) && input.LastKeyboardStates[x].IsKeyUp(Keys.Escape))
                    {
                        tapToExit = true;
                    }
                }
            }
        }

        //Draw everything
        public override void Draw(GameTime gameTime)
        {
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.Black, 0, 0);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // Begin Sprite Batch
            spriteBatch.Begin(SpriteSortMode.BackToFront, null, null, null, null, null, ScreenManager.Scale);

            //Draw background texture.
            spriteBatch.Draw(backgroundTexture, Vector2.Zero, null, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);

            

            // Using half the measured width as the origin centres the text on x = 600.
            spriteBatch.DrawString(gameFont, Info.BuyString, new Vector2(600, 960), Color.Aqua, 0f,
                                    new Vector2(gameFont.MeasureString(Info.BuyString).X / 2, 0f), .7f, SpriteEffects.None, 0f);

            //Back to Main Menu
            spriteBatch.DrawString(gameFont, Info.BackToMenuString, new Vector2(600, 1020), Color.Aqua, 0f, 
                                    new Vector2(gameFont.MeasureString(Info.BackToMenuString).X / 2, 0f), .6f, SpriteEffects.None, 0f);

            // End Sprite Batch
            spriteBatch.End();

            // If the game is transitioning or covered, darken down.
            if (TransitionPosition > 0 || pauseAlpha > 0)
            {
                // With the screen fully on and uncovered this gives 0. When fully covered
                // (pauseAlpha 1) it gives at least 0.5, for example Lerp(0, 1, 0.5) = 0.5.
                float alpha = MathHelper.Lerp(1f - TransitionAlpha, 1f, pauseAlpha / 2);

                ScreenManager.FadeBackBufferToBlack(alpha);
            }
        }
        #endregion
    }
}
