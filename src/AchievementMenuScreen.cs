/*
 * Shows the achievement list one page at a time over a background texture. HandleInput checks four
 * gamepads and the keyboard for left, right and exit presses, and moves currentPage with
 * wrap-around over AchievementManager.AchievementPageName. Update acts on the exit flag only while
 * the screen is active. Draw renders the page title and up to nine entries chosen through
 * AchievementManager.AchievementListOrder, tinting achieved ones green. Each name and description
 * is word-wrapped into the shared realText buffer, which is filled again for every string, so each
 * DrawString must follow its own generateRealText call.
 */
using System;
using System.Linq;
using System.Text;
using GameStateManagement;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace World_Destroyers
{
    public class AchievementMenuScreen : GameScreen
    {
        ContentManager content;
      
        SpriteFont gameFont;
        SpriteFont textFont;
        SpriteFont symbolFont;

        /// <summary>
        /// Darkening applied while another screen covers this one, from 0 to 1, stepped in Update
        /// and used in Draw's fade.
        /// </summary>
        float pauseAlpha;

        /// <summary>
        /// Index into AchievementPageName and the first dimension of AchievementListOrder;
        /// HandleInput keeps it in range.
        /// </summary>
        int currentPage;

        Color ChangingColor;
        /// <summary>
        /// Reused wrap buffer: generateRealText clears and refills it, so it holds only the most
        /// recent string.
        /// </summary>
        StringBuilder realText = new StringBuilder();
        /// <summary>
        /// R, G or B: the channel CrazyColors is ramping; updown is 1 while that channel rises and
        /// 0 while it falls.
        /// </summary>
        char RGB;
        int updown;

        /// <summary>
        /// Set in HandleInput and read in Update, so the exit happens on the next update rather
        /// than during input handling.
        /// </summary>
        bool tapToExit;

        Texture2D backgroundTexture;

        

        public AchievementMenuScreen()
        {
            this.TransitionOnTime = TimeSpan.FromSeconds(1.5);
            this.TransitionOffTime = TimeSpan.FromSeconds(.5);

        }

        /// <summary>
        /// Loads fonts and the background only on a fresh activation. The ContentManager is created
        /// once and kept for later activations.
        /// </summary>
        public override void Activate(bool instancePreserved)
        {
            if (!instancePreserved)
            {
                if (content == null)
                {
                    content = new ContentManager(ScreenManager.Game.Services, "Content");
                }
                gameFont = content.Load<SpriteFont>("Fonts/menufont");
                textFont = content.Load<SpriteFont>("Fonts/textfont");
                symbolFont = content.Load<SpriteFont>("Fonts/arrows");

                backgroundTexture = content.Load<Texture2D>("Textures/Instructions/instructionsBG");
                InitializeValues();

                ChangingColor.R = 0;
                ChangingColor.G = 0;
                ChangingColor.B = 0;
                ChangingColor.A = 255;

                RGB = 'R';
                updown = 1;

                tapToExit = false;

                // Loading can take a while, so the game clock is reset to keep that time from
                // counting as one long frame.
                ScreenManager.Game.ResetElapsedTime();
            }
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // false is passed as coveredByOtherScreen, so the base transition logic does not move
            // this screen off when it is covered. The covered state is shown through pauseAlpha
            // instead.
            base.Update(gameTime, otherScreenHasFocus, false);

            // Each update moves pauseAlpha by 1/8, so a full fade in or out takes eight updates.
            if (coveredByOtherScreen)
                pauseAlpha = Math.Min(pauseAlpha + 1f / 8, 1);
            else
                pauseAlpha = Math.Max(pauseAlpha - 1f / 8, 0);

            if (IsActive)
            {
                ChangingColor = Color.White;
                if (tapToExit)
                {
                    ExitScreen();
                }
                
            }
        }

        public override void HandleInput(GameTime gameTime, InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // All four gamepad slots are scanned, and each one can change the page. Presses from
            // several pads in the same frame add up.
            for (int index = 0; index < 4; index++)
            {
                if (isRightPressed(input, index))
                {
                    currentPage += 1;
                }
                else if (isLeftPressed(input, index))
                {
                    currentPage -= 1;
                }
                if (isExitPressed(input, index))
                {
                    tapToExit = true;
                }
            }

            // Wrap is a single step. With 3 pages on page 2, two pads pressing right in one frame
            // give 4, which becomes 0.
            if (currentPage < 0)
            {
                currentPage = AchievementManager.AchievementPageName.Count() - 1;
            }
            else if (currentPage > AchievementManager.AchievementPageName.Count() - 1)
            {
                currentPage = 0;
            }
        }

        /// <summary>
        /// A press counts only on the frame the button goes down: down now and up in the last
        /// state. Holding B does not fire again.
        /// </summary>
        private bool isExitPressed(InputState input, int index)
        {
            if (input.CurrentGamePadStates[index].Buttons.B == ButtonState.Pressed)
            {
                if (input.LastGamePadStates[index].Buttons.B == ButtonState.Released)
                {
                    return true;
                }
            }

            // The keyboard is read only for index 0, so one key press is not counted once per
            // gamepad slot.
            if (index == 0)
            {
                if ((input.CurrentKeyboardStates[0].IsKeyDown(Keys.B) && input.LastKeyboardStates[0].IsKeyUp(Keys.B)) ||
                    (input.CurrentKeyboardStates[0].IsKeyDown(Keys.Escape) && input.LastKeyboardStates[0].IsKeyUp(Keys.Escape)))
                {
                    return true;
                }
            }

            return false;
        }

        private bool isRightPressed(InputState input, int index)
        {
            // A thumbstick counts when it crosses 0.5 between frames. With last X at exactly 0.5
            // and current at 0.6 nothing fires, because the last value must be strictly below 0.5.
            if ((input.CurrentGamePadStates[index].DPad.Right == ButtonState.Pressed &&
                    input.LastGamePadStates[index].DPad.Right == ButtonState.Released) ||
                    (input.CurrentGamePadStates[index].ThumbSticks.Left.X > .5f &&
                        input.LastGamePadStates[index].ThumbSticks.Left.X < .5f))
            {
                return true;
            }

            if (index == 0)
            {
                if ((input.CurrentKeyboardStates[0].IsKeyDown(Keys.D) && input.LastKeyboardStates[0].IsKeyUp(Keys.D)) ||
                    (input.CurrentKeyboardStates[0].IsKeyDown(Keys.Right) && input.LastKeyboardStates[0].IsKeyUp(Keys.Right)))
                {
                    return true;
                }
            }

            return false;
        }

        private bool isLeftPressed(InputState input, int index)
        {
            if ((input.CurrentGamePadStates[index].DPad.Left == ButtonState.Pressed &&
                    input.LastGamePadStates[index].DPad.Left == ButtonState.Released) ||
                    (input.CurrentGamePadStates[index].ThumbSticks.Left.X < -.5f &&
                        input.LastGamePadStates[index].ThumbSticks.Left.X > -.5f))
            {
                return true;
            }

            if (index == 0)
            {
                if ((input.CurrentKeyboardStates[0].IsKeyDown(Keys.A) && input.LastKeyboardStates[0].IsKeyUp(Keys.A)) ||
                    (input.CurrentKeyboardStates[0].IsKeyDown(Keys.Left) && input.LastKeyboardStates[0].IsKeyUp(Keys.Left)))
                {
                    return true;
                }
            }

            return false;
        }

        private bool isUpPressed(InputState input, int index)
        {
            if ((input.CurrentGamePadStates[index].DPad.Up == ButtonState.Pressed &&
                    input.LastGamePadStates[index].DPad.Up == ButtonState.Released) ||
                    (input.CurrentGamePadStates[index].ThumbSticks.Left.Y > .5f &&
                        input.LastGamePadStates[index].ThumbSticks.Left.Y < .5f))
            {
                return true;
            }

            if (index == 0)
            {
                if ((input.CurrentKeyboardStates[0].IsKeyDown(Keys.W) && input.LastKeyboardStates[0].IsKeyUp(Keys.W)) ||
                    (input.CurrentKeyboardStates[0].IsKeyDown(Keys.Up) && input.LastKeyboardStates[0].IsKeyUp(Keys.Up)))
                {
                    return true;
                }
            }

            return false;
        }

        private bool isDownPressed(InputState input, int index)
        {
            if ((input.CurrentGamePadStates[index].DPad.Down == ButtonState.Pressed &&
                    input.LastGamePadStates[index].DPad.Down == ButtonState.Released) ||
                    (input.CurrentGamePadStates[index].ThumbSticks.Left.Y < -.5f &&
                        input.LastGamePadStates[index].ThumbSticks.Left.Y > -.5f))
            {
                return true;
            }

            if (index == 0)
            {
                if ((input.CurrentKeyboardStates[0].IsKeyDown(Keys.S) && input.LastKeyboardStates[0].IsKeyUp(Keys.S)) ||
                    (input.CurrentKeyboardStates[0].IsKeyDown(Keys.Down) && input.LastKeyboardStates[0].IsKeyUp(Keys.Down)))
                {
                    return true;
                }
            }

            return false;
        }


        public override void Draw(GameTime gameTime)
        {
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.Black, 0, 0);
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // With BackToFront sorting, larger layer depths are drawn first. The background at 1
            // sits behind the text at 0.1 and the arrows at 0.
            spriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend, null, null, null, null, ScreenManager.Scale);

            spriteBatch.Draw(backgroundTexture, Vector2.Zero, null, Color.White, 0f, Vector2.Zero, 1f, SpriteEffects.None, 1f);

            // The origin is half the measured width, so the arrows are centred on x 950.
            spriteBatch.DrawString(symbolFont, "< >", new Vector2(950, 110), Color.White * TransitionAlpha, 0f, new Vector2(symbolFont.MeasureString("< >").X/2,0f), 1f, SpriteEffects.None, 0f);

            string currentText = "";
            Vector2 pos = new Vector2(300, 300);
            pos = new Vector2(270, 200);
            currentText = AchievementManager.AchievementPageName[currentPage];
            // The title is centred on x 960 by the same half-width origin and drawn at 1.5 scale.
            spriteBatch.DrawString(gameFont, currentText, new Vector2(960, 100), ChangingColor, 0f, new Vector2(gameFont.MeasureString(currentText).X / 2f, 0f), 1.5f, SpriteEffects.None, .1f);

            // Each page has nine slots. Slot values outside 0..AchievementList.Count-1 are
            // skipped, leaving that row blank.
            for (int i = 0; i < 9; i++)
            {
                int index = AchievementManager.AchievementListOrder[currentPage,i];
                if (index >= 0 && index < AchievementManager.AchievementList.Count())
                {
                    Color achievementColor = Color.White;
                    if (AchievementManager.AchievementList[index].isAcheived)
                    {
                        achievementColor = Color.LightGreen;
                    }

                    string name = AchievementManager.AchievementList[index].achievementName;
                    string description = AchievementManager.AchievementList[index].achievementDescription;

                    // The wrap limit of 390 fits the name column at x 270. The description starts
                    // 420 to the right, at x 690, with a limit of 1010. Rows are 85 apart starting
                    // at y 200.
                    generateRealText(name, 390);
                    spriteBatch.DrawString(textFont, realText, pos + new Vector2(0, i * 85), achievementColor, 0f, Vector2.Zero, .85f, SpriteEffects.None, .1f);
                    
                    generateRealText(description, 1010);
                    spriteBatch.DrawString(textFont, realText, pos + new Vector2(420, i * 85), achievementColor, 0f, Vector2.Zero, .85f, SpriteEffects.None, .1f);
                }
            }

            spriteBatch.End();

            // alpha = Lerp(1 - TransitionAlpha, 1, pauseAlpha / 2). For example, fully
            // transitioned in and fully covered gives Lerp(0, 1, 0.5) = 0.5, so the screen is half
            // darkened.
            if (TransitionPosition > 0 || pauseAlpha > 0)
            {
                float alpha = MathHelper.Lerp(1f - TransitionAlpha, 1f, pauseAlpha / 2);

                ScreenManager.FadeBackBufferToBlack(alpha);
            }
        }

        /// <summary>
        /// Greedy wrap on spaces. The width of the current line plus the next word is measured at
        /// the 0.85 draw scale. When it exceeds MaxLength, the current line is emitted and the word
        /// starts a new one. Each line keeps a trailing space and ends with a newline.
        /// </summary>
        private void generateRealText(string rawText, int MaxLength)
        {
            realText.Clear();
            string[] words = rawText.Split(' ');

            String line = "";

            foreach (string word in words)
            {
                if ((textFont.MeasureString(line + word).X * .85f) > MaxLength)
                {
                    realText.AppendLine(line);
                    line = "";
                }

                line += string.Format("{0} ", word);
            }

            if (line.Length > 0)
                realText.AppendLine(line);
        }

        /// <summary>
        /// Ramps one channel at a time by 10, up to 250 and then back to 0, and then moves to the
        /// next channel in the order R, G, B, R. A channel going from 0 reaches 250 in 25 calls,
        /// and 240 + 10 stays within a byte.
        /// </summary>
        private Color CrazyColors(Color color)
        {
            if (RGB == 'R')
            {
                if (updown == 1)
                {
                    color.R += 10;
                }
                else if (updown == 0)
                {
                    color.R -= 10;
                }
                if (color.R >= 250)
                {
                    color.R = 250;
                    updown = 0;
                }
                else if (color.R <= 0)
                {
                    color.R = 0;
                    updown = 1;
                    RGB = 'G';
                }
            }
            else if (RGB == 'G')
            {
                if (updown == 1)
                {
                    color.G += 10;
                }
                else if (updown == 0)
                {
                    color.G -= 10;
                }
                if (color.G >= 250)
                {
                    color.G = 250;
                    updown = 0;
                }
                else if (color.G <= 0)
                {
                    color.G = 0;
                    updown = 1;
                    RGB = 'B';
                }
            }
            else if (RGB == 'B')
            {
                if (updown == 1)
                {
                    color.B += 10;
                }
                else if (updown == 0)
                {
                    color.B -= 10;
                }
                if (color.B >= 250)
                {
                    color.B = 250;
                    updown = 0;
                }
                else if (color.B <= 0)
                {
                    color.B = 0;
                    updown = 1;
                    RGB = 'R';
                }
            }

            return color;
        }

        private void InitializeValues()
        {
        }
        


    }
}
