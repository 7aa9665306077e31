#region File Description
//-----------------------------------------------------------------------------
// InstructionsMenuScreen.cs
//
//-----------------------------------------------------------------------------
#endregion

#region Using Statements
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
#endregion

namespace World_Destroyers
{
    class InstructionMenuScreen : GameScreen
    {
        #region Fields
        /// <summary>
        /// Screen-owned content manager, used only for the font; the pages load through the game's
        /// shared manager.
        /// </summary>
        ContentManager content;
        #region Texture
        SpriteFont gameFont;

        /// <summary>
        /// 0 when uncovered, rising to 1 while another screen covers this one; drives the extra
        /// fade in Draw.
        /// </summary>
        float pauseAlpha;

        /// <summary>
        /// Set once the player moves past the last page; Update then leaves the screen.
        /// </summary>
        bool tapToExit = false;

        Texture2D[] TutorialTexture;
        /// <summary>
        /// Page shown by Draw; HandleInput keeps it within 0 to TutorialTexture.Length - 1.
        /// </summary>
        int TutorialIndex;
        #region Extra
        /// <summary>
        /// When true, finishing the pages starts TutorialScreen(true) instead of returning to the
        /// previous screen.
        /// </summary>
        bool IsStoryModeStart;
        #endregion
        #endregion
        #region Inputs
        InputAction pauseAction;
        #endregion
        #endregion

        #region Initialization
        public InstructionMenuScreen(bool isStoryMode = false)
        {
            this.TransitionOnTime = TimeSpan.FromSeconds(1.5);
            this.TransitionOffTime = TimeSpan.FromSeconds(0.5);

            pauseAction = new InputAction(
            new Buttons[] { Buttons.Start, Buttons.Back },
            new Keys[] { Keys.Escape },
            true);
            IsStoryModeStart = isStoryMode;
        }

        public override void Activate(bool instancePreserved)
        {
            // Skipped when the instance is preserved, so a restored screen keeps its page and
            // loaded assets.
            if (!instancePreserved)
            {

                if (content == null)
                    content = new ContentManager(ScreenManager.Game.Services, "Content");

                gameFont = content.Load<SpriteFont>(@"Fonts/menufont");

                TutorialTexture = new Texture2D[4];

                TutorialTexture[0] = ScreenManager.Game.Content.Load<Texture2D>("Textures/Instructions/SchematicTotal2");
                TutorialTexture[1] = ScreenManager.Game.Content.Load<Texture2D>("Textures/Instructions/how to play XBOX2");
                TutorialTexture[2] = ScreenManager.Game.Content.Load<Texture2D>("Textures/Instructions/howToPlayKeyboardMouse");
                TutorialTexture[3] = ScreenManager.Game.Content.Load<Texture2D>("Textures/Instructions/HUDInstructions2");
                // Each fresh activation starts at the first page with the exit flag cleared.
                TutorialIndex = 0;

                tapToExit = false;


            }
        }


        public override void Deactivate()
        {
            base.Deactivate();
        }


        public override void Unload()
        {
            // Releases only what this manager loaded, which here is the font.
            content.Unload();
        }
        #endregion

        #region Update and Draw
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            // Passes false for covered, so the base update does not treat this screen as covered;
            // the real cover state only drives pauseAlpha below, which moves 1/8 per update and
            // takes eight updates to go from 0 to 1.
            base.Update(gameTime, otherScreenHasFocus, false);

            // Gradually fade in or out depending on whether we are covered by the pause screen.
            if (coveredByOtherScreen)
                pauseAlpha = Math.Min(pauseAlpha + 1f / 8, 1);
            else
                pauseAlpha = Math.Max(pauseAlpha - 1f / 8, 0);

            // Waits for IsActive, so a pending exit happens only while this screen has focus.
            if (IsActive && tapToExit)
            {
                if (IsStoryModeStart)
                {
                    LoadingScreen.Load(ScreenManager, true, null, new TutorialScreen(true));
                }
                else
                {
                    this.ExitScreen();
                }
            }
        }

        public override void HandleInput(GameTime gameTime, InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // Keyboard input is read from the first slot only; the else-if chain applies at most
            // one keyboard step per frame, and a key counts only on the frame it goes down.
            if (input.CurrentKeyboardStates[0].IsKeyDown(Keys.Enter) && input.LastKeyboardStates[0].IsKeyUp(Keys.Enter))
            {
                TutorialIndex++;
            }
            else if (input.CurrentKeyboardStates[0].IsKeyDown(Keys.A) && input.LastKeyboardStates[0].IsKeyUp(Keys.A))
            {
                TutorialIndex++;
            }
            else if (input.CurrentKeyboardStates[0].IsKeyDown(Keys.Back) && input.LastKeyboardStates[0].IsKeyUp(Keys.Back))
            {
                TutorialIndex--;
            }
            else if (input.CurrentKeyboardStates[0].IsKeyDown(Keys.B) && input.LastKeyboardStates[0].IsKeyUp(Keys.B))
            {
                TutorialIndex--;
            }

            // Every local gamepad can page; several pads pressing in the same frame each add a
            // step, and the clamps below absorb any overshoot.
            for (int i = 0; i < NetworkGamer.MaxLocalGamers; i++)
            {
                if (input.CurrentGamePadStates[i].Buttons.A == ButtonState.Pressed)
                {
                    if (input.LastGamePadStates[i].Buttons.A == ButtonState.Released)
                    {
                        TutorialIndex++;
                        // Skips the B check for this pad, so pressing A and B together advances
                        // rather than cancelling out.
                        continue;
                    }
                }
                if (input.CurrentGamePadStates[i].Buttons.B == ButtonState.Pressed)
                {
                    if (input.LastGamePadStates[i].Buttons.B == ButtonState.Released)
                    {
                        TutorialIndex--;
                    }
                }
            }

            if (TutorialIndex < 0)
            {
                TutorialIndex = 0;
            }
            // Example: on the last of 4 pages (index 3), a press makes the index 4, which sets
            // tapToExit and clamps back to 3 so Draw stays in range.
            if (TutorialIndex > (TutorialTexture.Length - 1))
            {
                tapToExit = true;
                TutorialIndex = (TutorialTexture.Length - 1);
            }
        }


        public override void Draw(GameTime gameTime)
        {
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.Black, 0, 0);
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // Draws with the manager's scale matrix, so the coordinates below are in layout space
            // rather than raw window pixels.
            spriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null, ScreenManager.Scale);

            spriteBatch.Draw(this.TutorialTexture[this.TutorialIndex], Vector2.Zero, Color.White);
            // The origin is half the measured text width, which centres the navigation hint
            // horizontally on x = 960.
            spriteBatch.DrawString(this.gameFont, Info.NavigationString, new Vector2(960, 970), Color.White, 0, new Vector2(gameFont.MeasureString(Info.NavigationString).X / 2, 0), 1.2f, SpriteEffects.None, 0);


            spriteBatch.End();
            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0 || pauseAlpha > 0)
            {
                // Example: fully transitioned on with pauseAlpha 1 gives Lerp(0, 1, 0.5) = 0.5, a
                // half fade; during a transition the starting value is higher, so the screen is
                // darker.
                float alpha = MathHelper.Lerp(1f - TransitionAlpha, 1f, pauseAlpha / 2);

                ScreenManager.FadeBackBufferToBlack(alpha);
            }

        }
        #endregion
    }
}
