/*
 * Shows a full-screen encyclopedia that pages through unlocked entries and shows each entry's
 * picture, title, wrapped text and unlocking achievement. Activate loads fonts, the background and
 * the numbered page textures, and may switch the music. HandleInput polls four gamepads, with the
 * keyboard for the first only. Left and right move through PediaManager.PediaListOrder, and B or
 * Escape only raises tapToExit; Update then restores the music if it was switched and exits. Two
 * indexes are kept in step: currentPage is a position in the order list, and currentPedia is the
 * entry it names. currentPedia indexes PediaList, pediaTexture and
 * UnlockValues.PediaPageUnlockArray.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework;
using GameStateManagement;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;


namespace World_Destroyers
{
    public class PediaMenuScreen : GameScreen
    {
        private ContentManager content;
        private SpriteFont gameFont;
        private SpriteFont textFont;
        private SpriteFont symbolFont;
        private Texture2D backgroundTexture;
        /// <summary>
        /// 43 slots hold indexes 0–42; Draw indexes this array directly with currentPedia, so entry
        /// indexes must stay within that range.
        /// </summary>
        private Texture2D[] pediaTexture = new Texture2D[43];

        const string ChapeauFontPath = "Fonts/menufont";
        const string TextFontPath = "Fonts/textfont";
        const string ArrowFontPath = "Fonts/arrows";
        const string BackgroundTexturePath = "Textures/Instructions/pediaBG";

        const string PediaTexturesPath = "Textures/Pedia/Pedia";

        private float pauseAlpha;

        /// <summary>
        /// Entry index into PediaList and pediaTexture; currentPage is its position in
        /// PediaListOrder and ChangePage updates both together.
        /// </summary>
        private int currentPedia = 1;
        private int currentPage;

        private bool switchedMusic;

        private Color ChangingColor;
        /// <summary>
        /// Channel ('R', 'G' or 'B') that CrazyColors is currently moving; updown is 1 while it
        /// rises and 0 while it falls.
        /// </summary>
        private char RGB;
        private int updown;

        /// <summary>
        /// Set by HandleInput and acted on in the next Update, which performs the exit.
        /// </summary>
        private bool tapToExit;

        /// <summary>
        /// Constructor.
        /// </summary>
        public PediaMenuScreen()
        {
            // Fades in over 1.5 seconds and out over 0.5 seconds.
            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }
        public override void Activate(bool instancePreserved)
        {
            if (!instancePreserved)
            {
                // The content manager is created once and kept, and assets are loaded only on a
                // fresh activation.
                if (content == null)
                    content = new ContentManager(ScreenManager.Game.Services, "Content");

                gameFont = content.Load<SpriteFont>(ChapeauFontPath);
                textFont = content.Load<SpriteFont>(TextFontPath);
                symbolFont = content.Load<SpriteFont>(ArrowFontPath);
                backgroundTexture = content.Load<Texture2D>(BackgroundTexturePath);

                // Slot 0 also gets the first page texture; the loop loads Pedia001 to Pedia042
                // into slots 1–42, with "000" padding turning 7 into "Textures/Pedia/Pedia007".
                pediaTexture[0] = content.Load<Texture2D>(PediaTexturesPath + "001");
                for (int i = 1; i <= 42; i++)
                {
                    pediaTexture[i] = content.Load<Texture2D>(PediaTexturesPath + i.ToString("000"));
                }

                // Start the music track.
                this.InitializeValues();
                // The track is switched only when "Main Theme" is selected; switchedMusic records
                // this so Update plays "themestest" again on exit.
                if (Options.stringMusicToPlay == "Main Theme")
                {
                    AudioManager.PlayMusic("pin leaks", true, false, false);
                    switchedMusic = true;
                }

                // Color stuff
                ChangingColor.R = 000;
                ChangingColor.G = 000;
                ChangingColor.B = 00;
                ChangingColor.A = 255;
                RGB = 'R';
                updown = 1;

                tapToExit = false;

                // flush gamecomponents.
                ScreenManager.Game.ResetElapsedTime();
            }
        }
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Passing false for coveredByOtherScreen keeps the base class from transitioning this
            // screen off when covered; the real flag only drives pauseAlpha below.
            base.Update(gameTime, otherScreenHasFocus, false);
            if (coveredByOtherScreen)
            {
                // pauseAlpha moves by 1/8 each update, clamped to 0–1, so a full fade in or out
                // takes eight updates.
                this.pauseAlpha = Math.Min(this.pauseAlpha + 1f / 8, 1);
            }
            else
            {
                this.pauseAlpha = Math.Max(this.pauseAlpha - 1f / 8, 0);
            }
            if (IsActive)
            {
                this.ChangingColor = Color.Black;
                // The exit happens here rather than in HandleInput, with the music restored first.
                if (this.tapToExit)
                {
                    if (this.switchedMusic)
                    {
                        AudioManager.PlayMusic("themestest", true, false, false);
                    }
                    this.ExitScreen();
                }
            }

        }
        public override void HandleInput(GameTime gameTime, InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // Right is tested before left, so one pad pressing both pages right. Separate pads
            // each count, so two players pressing right in the same frame advance two entries.
            for (int i = 0; i < 4; i++)
            {
                if (isRightPressed(input,i))
                {
                    ChangePage(1);
                }
                else if (isLeftPressed(input,i))
                {
                    ChangePage(-1);
                }
                if (isExitPressed(input,i))
                {
                    tapToExit = true;
                }
            }
        }

        /// <summary>
        /// Steps through PediaListOrder positions in the given direction, wrapping from the last
        /// position to 0 and from 0 to the last. It stops at the first unlocked entry or on
        /// reaching currentPedia again. Example: order [3, 1, 5] at position 1, going right:
        /// position 2 names entry 5; if that is locked it wraps to position 0 (entry 3); if that is
        /// locked too, position 1 names entry 1 again and the loop stops there.
        /// </summary>
        private void ChangePage(int direction)
        {
            int oldPage = currentPage;
            int newPage = currentPedia;
            do
            {
                oldPage += direction;
                if (oldPage > PediaManager.PediaListOrder.Count() - 1)
                {
                    oldPage = 0;
                }
                else if (oldPage < 0)
                {
                    oldPage = PediaManager.PediaListOrder.Count() - 1;
                }
                newPage = PediaManager.PediaListOrder[oldPage];
            } while (!PediaManager.PediaList[newPage].PediaUnlocked && newPage != currentPedia);
            currentPedia = newPage;
            currentPage = oldPage;
        }

        /// <summary>
        /// Edge-triggered, so only the frame on which the button goes from released to pressed
        /// counts and holding it does not repeat. Keyboard B and Escape are checked only for index
        /// 0.
        /// </summary>
        private bool isExitPressed(InputState input, int index)
        {
            if (input.CurrentGamePadStates[index].Buttons.B == ButtonState.Pressed &&
                input.LastGamePadStates[index].Buttons.B == ButtonState.Released)
            {
                return true;
            }
            if (index == 0)
            {
                if (input.CurrentKeyboardStates[0].IsKeyDown(Keys.B) && input.LastKeyboardStates[0].IsKeyUp(Keys.B) ||
                    (input.CurrentKeyboardStates[0].IsKeyDown(Keys.Escape) && input.LastKeyboardStates[0].IsKeyUp(Keys.Escape)))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// The stick counts when X crosses above 0.5 this frame: 0.3 to 0.7 fires, but 0.7 to 0.8
        /// does not, and neither does 0.5 to 0.9, because the last value must be below 0.5.
        /// </summary>
        private bool isRightPressed(InputState input, int index)
        {
            if ((input.CurrentGamePadStates[index].DPad.Right == ButtonState.Pressed &&
                input.LastGamePadStates[index].DPad.Right == ButtonState.Released) ||
                (input.CurrentGamePadStates[index].ThumbSticks.Left.X > 0.5f &&
                input.LastGamePadStates[index].ThumbSticks.Left.X < 0.5f))
            {
                return true;
            }
            if (index == 0)
            {
                if (input.CurrentKeyboardStates[0].IsKeyDown(Keys.D) && input.LastKeyboardStates[0].IsKeyUp(Keys.D) ||
                    (input.CurrentKeyboardStates[0].IsKeyDown(Keys.Right) && input.LastKeyboardStates[0].IsKeyUp(Keys.Right)))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Mirror of isRightPressed, using a crossing below -0.5 and the A and Left keys.
        /// </summary>
        private bool isLeftPressed(InputState input, int index)
        {
            if ((input.CurrentGamePadStates[index].DPad.Left == ButtonState.Pressed &&
                input.LastGamePadStates[index].DPad.Left == ButtonState.Released) ||
                (input.CurrentGamePadStates[index].ThumbSticks.Left.X < -0.5f &&
                input.LastGamePadStates[index].ThumbSticks.Left.X > -0.5f))
            {
                return true;
            }
            if (index == 0)
            {
                if (input.CurrentKeyboardStates[0].IsKeyDown(Keys.A) && input.LastKeyboardStates[0].IsKeyUp(Keys.A) ||
                    (input.CurrentKeyboardStates[0].IsKeyDown(Keys.Left) && input.LastKeyboardStates[0].IsKeyUp(Keys.Left)))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Same crossing test on the stick's Y axis, with W and Up on the keyboard; isDownPressed
        /// mirrors it with -0.5 and S and Down.
        /// </summary>
        private bool isUpPressed(InputState input, int index)
        {
            if ((input.CurrentGamePadStates[index].DPad.Up == ButtonState.Pressed &&
                input.LastGamePadStates[index].DPad.Up == ButtonState.Released) ||
                (input.CurrentGamePadStates[index].ThumbSticks.Left.Y > 0.5f &&
                input.LastGamePadStates[index].ThumbSticks.Left.Y < 0.5f))
            {
                return true;
            }
            if (index == 0)
            {
                if (input.CurrentKeyboardStates[0].IsKeyDown(Keys.W) && input.LastKeyboardStates[0].IsKeyUp(Keys.W) ||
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
                (input.CurrentGamePadStates[index].ThumbSticks.Left.Y < -0.5f &&
                input.LastGamePadStates[index].ThumbSticks.Left.Y > -0.5f))
            {
                return true;
            }
            if (index == 0)
            {
                if (input.CurrentKeyboardStates[0].IsKeyDown(Keys.S) && input.LastKeyboardStates[0].IsKeyUp(Keys.S) ||
                    (input.CurrentKeyboardStates[0].IsKeyDown(Keys.Down) && input.LastKeyboardStates[0].IsKeyUp(Keys.Down)))
                {
                    return true;
                }
            }
            return false;
        }

        public override void Draw(GameTime gameTime)
        {
            // Just specify the depths
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.Black, 0f, 0);
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            spriteBatch.Begin(SpriteSortMode.BackToFront, null, null, null, null, null, ScreenManager.Scale);

            // Under BackToFront sorting the background at depth 1 is drawn first, the picture at
            // 0.9 next, and the text at 0.1 and the arrows at 0 on top.
            spriteBatch.Draw(backgroundTexture, Vector2.Zero, null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 1);

            // The picture's right edge sits at x = 590 and it is centred vertically on 540; a
            // 400×300 texture is drawn at (190, 390).
            spriteBatch.Draw(pediaTexture[currentPedia], new Vector2(590 - pediaTexture[currentPedia].Width, 540 - pediaTexture[currentPedia].Height / 2f), null, Color.White, 0f, Vector2.Zero, 1, SpriteEffects.None, 0.9f);

            spriteBatch.DrawString(symbolFont, "< >", new Vector2(950, 110), Color.Black * TransitionAlpha, 0f, new Vector2(symbolFont.MeasureString("< >").X / 2, 0), 1f, SpriteEffects.None, 0f);

            string message = "";
            string realMessage = "";
            Vector2 offset = new Vector2(300, 300);

            offset = new Vector2(270, 200);
            message = PediaManager.PediaList[currentPedia].PediaName;
            spriteBatch.DrawString(gameFont, message, new Vector2(960, 100), ChangingColor, 0f, new Vector2(gameFont.MeasureString(message).X / 2, 0), 1.65f, SpriteEffects.None, .1f);
            Color color = Color.Black;

            realMessage = PediaManager.PediaList[currentPedia].PediaText;
            // generateRealText refills the shared realText builder, so each DrawString must be
            // issued before the next call overwrites it.
            generateRealText(realMessage, 820);
            spriteBatch.DrawString(textFont, realText, offset + new Vector2(400, 0), color, 0f, new Vector2(0, 0), 1, SpriteEffects.None, 0.1f);
            // PediaPageUnlockArray maps the entry index to the index of the achievement that
            // unlocks it, whose name and description are shown in green.
            realMessage = AchievementManager.AchievementList[UnlockValues.PediaPageUnlockArray[currentPedia]].achievementName + " - " + AchievementManager.AchievementList[UnlockValues.PediaPageUnlockArray[currentPedia]].achievementDescription;
            color = Color.DarkGreen;
            generateRealText(realMessage, 820);
            spriteBatch.DrawString(textFont, realText, offset + new Vector2(400, 720), color, 0f, new Vector2(0, 0), 1, SpriteEffects.None, 0.1f);
            
            spriteBatch.End();

            if (TransitionPosition > 0 || pauseAlpha > 0)
            {
                // Example: fully transitioned on (TransitionAlpha 1) and fully covered (pauseAlpha
                // 1), alpha is Lerp(0, 1, 0.5) = 0.5, half darkened.
                float alpha = MathHelper.Lerp(1f - TransitionAlpha, 1f, this.pauseAlpha / 2);
                ScreenManager.FadeBackBufferToBlack(alpha);
            }
        }
        /// <summary>
        /// Shared output of generateRealText, cleared and refilled on each call rather than
        /// allocated anew.
        /// </summary>
        StringBuilder realText = new StringBuilder();
        /// <summary>
        /// Greedy word wrap: before adding each word, the width of the current line plus that word,
        /// times 0.85, is compared with MaxLength. If it is over, the line so far is emitted and a
        /// new one begun, so a word wider than the limit still goes on a line by itself. Each line
        /// keeps a trailing space.
        /// </summary>
        private void generateRealText(string rawText, int MaxLength)
        {
            realText.Clear();
            string[] words = rawText.Split(' ');
            string line = "";
            foreach (string w in words)
            {
                if (textFont.MeasureString(line + w).X * 0.85f > MaxLength)
                {
                    realText.AppendLine(line);
                    line = "";
                }

                line += string.Format("{0} ", w);
            }
            if (line.Length > 0)
                realText.AppendLine(line);
        }
        /// <summary>
        /// Moves one channel by 10 per call, rising to 250 and then falling to 0, after which it
        /// moves on to the next channel (R, G, B, then R again). Starting from 0, values stay
        /// multiples of 10, so rising hits 250 exactly (240 to 250) and falling reaches exactly 0.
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
                    color.R = 000;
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
                    color.G = 000;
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
                    color.B = 000;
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
