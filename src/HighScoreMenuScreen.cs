/*
 * Shows the saved high-score tables as a menu screen that pages through eight score categories and
 * a player count from one to four. Activate loads the fonts and background and fills the course
 * and level name arrays. HandleInput turns edge-triggered pad and keyboard presses into a new
 * page, a new player count or an exit request. Update acts on that exit request and keeps the
 * pause fade. Draw reads HighScoreManager's static tables for the chosen page and player count and
 * lays them out as rows. The page and player count are fields shared by HandleInput and Draw, and
 * both wrap around at their ends, so paging never stops at an edge.
 */
#region using statements

using GameStateManagement;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System;
using System.IO.Compression;
using System.IO.IsolatedStorage;

#endregion

namespace World_Destroyers
{
    /// <summary>
    /// A GameScreen run by ScreenManager; the code shown only reads score tables and never writes
    /// them.
    /// </summary>
    public class HighScoreMenuScreen : GameScreen
    {
        /// <summary>
        /// Pages of the screen in display order. HandleInput wraps between the numeric values 0 and
        /// 7, using the literal 7 and Race as the ends, so adding or reordering a value means
        /// changing those bounds too. The three Deaths pages each show one or two difficulty
        /// sections of the death table.
        /// </summary>
        private enum ScoreType { Horde, Survival, Retro, 
            DeathsEasier, DeathsGenuine, DeathsHarder, 
            Timed, Race };

        /// <summary>
        /// Created on the first non-preserved Activate and then kept, so later activations reuse
        /// the same manager.
        /// </summary>
        ContentManager content;
        SpriteFont gameFont;
        SpriteFont symbolFont;

        /// <summary>
        /// Darkening applied while another screen covers this one, from 0 (none) to 1. Update moves
        /// it by 1/8 per update, so a full fade takes eight updates, and Draw halves it before
        /// blending.
        /// </summary>
        float pauseAlpha;

        /// <summary>
        /// Current page. It starts at Horde because an enum field defaults to 0, and HandleInput
        /// keeps it between Horde and Race.
        /// </summary>
        ScoreType CurrentTypeDisplayed;
        /// <summary>
        /// Used directly as the first index into the HighScoreManager tables, so it picks which
        /// player-count table Draw reads; HandleInput keeps it between 1 and 4.
        /// </summary>
        int NumberOfPlayers;
        /// <summary>
        /// Colour of all table text. Activate starts it as opaque black, and Update sets it to
        /// white on every update while the screen is active.
        /// </summary>
        Color ChangingColor;
        /// <summary>
        /// Channel that CrazyColors is sweeping: 'R', 'G' or 'B'.
        /// </summary>
        char RGB;
        /// <summary>
        /// Direction of the CrazyColors sweep: 1 counts up, 0 counts down.
        /// </summary>
        int updown;
        /// <summary>
        /// Set by HandleInput when a back control is pressed; Update then calls ExitScreen on an
        /// active update.
        /// </summary>
        bool tapToExit;

        Texture2D backgroundTexture;
        /// <summary>
        /// Row labels for the Race page, matched to RaceHighScores by position; filled by
        /// InitializeValues.
        /// </summary>
        string[] RaceCourseNames = new string[6];
        /// <summary>
        /// Row labels for the Timed page. Draw indexes this array with the row number, so the Timed
        /// table must have no more than seven rows.
        /// </summary>
        string[] TimedLevelNames = new string[7];

        /// <summary>
        /// Sets how long the screen takes to fade in (1.5 s) and out (0.5 s); the base class uses
        /// these times to drive TransitionAlpha and TransitionPosition.
        /// </summary>
        public HighScoreMenuScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        /// <summary>
        /// Loads assets and resets the display state. When instancePreserved is true, nothing is
        /// reloaded and the previous page and player count stay as they were.
        /// </summary>
        public override void Activate(bool instancePreserved)
        {
            if (!instancePreserved)
            {
                // The screen uses its own content manager, created only if none exists yet.
                if (content == null)
                    content = new ContentManager(ScreenManager.Game.Services, "Content");

                // Asset paths are relative to the "Content" root given to the manager.
                gameFont = content.Load<SpriteFont>("Fonts/menufont");
                symbolFont = content.Load<SpriteFont>("Fonts/arrows");
                backgroundTexture = content.Load<Texture2D>("Textures/Instructions/instructionsBG");

                // The names must be filled before the first Draw, which indexes them on the Race
                // and Timed pages.
                InitializeValues();

                // Starting point for CrazyColors: every channel at 0 with red set to rise first,
                // so a sweep begins from black.
                ChangingColor.R = 0;
                ChangingColor.G = 0;
                ChangingColor.B = 0;
                ChangingColor.A = 255;
                RGB = 'R';
                updown = 1;
                // A zero or negative Options value falls back to one player.
                if (Options.NumberOfPlayers > 0)
                    NumberOfPlayers = Options.NumberOfPlayers;
                else
                    NumberOfPlayers = 1;
                // Cleared so that a back press from an earlier visit does not close the screen at
                // once.
                tapToExit = false;

                // Clear the elapsed time so the screen manager doesn't
                // immediately move us to the Running state.
                ScreenManager.Game.ResetElapsedTime();
            }
        }

        /// <summary>
        /// Per-frame logic. It passes false for coveredByOtherScreen so the base class does not
        /// transition this screen off when something covers it; here, being covered only changes
        /// pauseAlpha.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, false);

            // Gradually fade in or out depending on whether we are covered by another screen
            if (coveredByOtherScreen)
                pauseAlpha = Math.Min(pauseAlpha + 1f / 8, 1);
            else
                pauseAlpha = Math.Max(pauseAlpha - 1f / 8, 0);

            // The colour reset and the exit both happen only while IsActive holds.
            if (IsActive)
            {
                ChangingColor = Color.White;
                if (tapToExit)
                {
                    // Starts the 0.5 s off transition set in the constructor.
                    ExitScreen();
                }
            }
        }

        /// <summary>
        /// Reads input from all four controller slots and updates the page, the player count and
        /// the exit flag. Throws if no input state is given.
        /// </summary>
        public override void HandleInput(GameTime gameTime, InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // Cycle through each player to see if any control told us to do something
            for (int i = 0; i < 4; i++)
            {
                // Right moves to the next page and left to the previous one. The else means right
                // wins if both fire for one pad in the same frame. Every pad is checked, so
                // presses on several pads in one frame all add up before the wrap below.
                if (isRightPressed(input, i))
                    CurrentTypeDisplayed++;
                else if (isLeftPressed(input, i))
                    CurrentTypeDisplayed--;
                // Up and down change the player count the same way, separately from the page
                // change.
                if (isUpPressed(input, i))
                    NumberOfPlayers++;
                else if (isDownPressed(input, i))
                    NumberOfPlayers--;
                // If player hit back, then exit to previous screen
                if (isExitPressed(input, i))
                {
                    // Only flags the exit; Update performs it.
                    tapToExit = true;
                }
            }
            // The wrap runs once, after all pads are read. Race (7) plus one gives 8, which
            // becomes Horde; Horde minus one gives -1, which becomes Race. Any value past an end
            // is set to the other end rather than moved on by the amount it overshot.
            if ((int)CurrentTypeDisplayed > 7)
                CurrentTypeDisplayed = ScoreType.Horde;
            if ((int)CurrentTypeDisplayed < 0)
                CurrentTypeDisplayed = ScoreType.Race;
            // Same wrap for players: going up from 4 gives 1, and going down from 1 gives 4.
            if (NumberOfPlayers > 4)
                NumberOfPlayers = 1;
            if (NumberOfPlayers < 1)
                NumberOfPlayers = 4;
            
        }

        /// <summary>
        /// True on the frame that B is first pressed on pad index: pressed now and released in the
        /// previous state, so holding the button fires once. Slot 0 also accepts the B or Escape
        /// key from keyboard state 0. Because &amp;&amp; binds tighter than ||, each key is tested
        /// as its own pressed-now, up-before pair.
        /// </summary>
        bool isExitPressed(InputState input, int index)
        {
            if (input.CurrentGamePadStates[index].Buttons.B == ButtonState.Pressed
                && input.LastGamePadStates[index].Buttons.B == ButtonState.Released)
            {
                    return true;
            }
            else if (index == 0)	// Mouse/Keyboard
                if (input.CurrentKeyboardStates[0].IsKeyDown(Keys.B)
                    && input.LastKeyboardStates[0].IsKeyUp(Keys.B)
                    || input.CurrentKeyboardStates[0].IsKeyDown(Keys.Escape)
                    && input.LastKeyboardStates[0].IsKeyUp(Keys.Escape))
                    return true;
            // Other slots, or no matching key, report no press.
            return false;
        }

        /// <summary>
        /// Edge-triggered right. It fires when the D-pad right is newly pressed, or when the left
        /// stick's X value crosses 0.5, for example 0.3 last frame and 0.8 now; a value of exactly
        /// 0.5 on either side never counts. For slot 0 the D key or the Right arrow also counts,
        /// each as its own pressed-now, up-before pair.
        /// </summary>
        bool isRightPressed(InputState input, int index)
        {
            // Player used right movment control
            if ((input.CurrentGamePadStates[index].DPad.Right == ButtonState.Pressed
                && input.LastGamePadStates[index].DPad.Right == ButtonState.Released)
                || (input.CurrentGamePadStates[index].ThumbSticks.Left.X > .5
                && input.LastGamePadStates[index].ThumbSticks.Left.X < .5))
            {
                return true;
            }
            else if (index == 0)	// Mouse/Keyboard
                if (input.CurrentKeyboardStates[0].IsKeyDown(Keys.D)
                    && input.LastKeyboardStates[0].IsKeyUp(Keys.D)
                    || input.CurrentKeyboardStates[0].IsKeyDown(Keys.Right)
                    && input.LastKeyboardStates[0].IsKeyUp(Keys.Right))
                    return true;
            return false;
        }

        /// <summary>
        /// Mirror of isRightPressed for left: the D-pad left, the stick X dropping from above -0.5
        /// to below it, or for slot 0 the A key or the Left arrow.
        /// </summary>
        bool isLeftPressed(InputState input, int index)
        {
            // Player used left movment control
            if ((input.CurrentGamePadStates[index].DPad.Left == ButtonState.Pressed
                && input.LastGamePadStates[index].DPad.Left == ButtonState.Released)
                || (input.CurrentGamePadStates[index].ThumbSticks.Left.X < -.5
                && input.LastGamePadStates[index].ThumbSticks.Left.X > -.5))
            {
                    return true;
            }
            else if (index == 0)	// Mouse/Keyboard
                if (input.CurrentKeyboardStates[0].IsKeyDown(Keys.A)
                    && input.LastKeyboardStates[0].IsKeyUp(Keys.A)
                    || input.CurrentKeyboardStates[0].IsKeyDown(Keys.Left)
                    && input.LastKeyboardStates[0].IsKeyUp(Keys.Left))
                    return true;
            return false;
        }

        /// <summary>
        /// Same pattern on the vertical axis: the D-pad up, the stick Y rising from below 0.5 to
        /// above it, or for slot 0 the W key or the Up arrow.
        /// </summary>
        bool isUpPressed(InputState input, int index)
        {
            // Player used up menu control
            if ((input.CurrentGamePadStates[index].DPad.Up == ButtonState.Pressed
                && input.LastGamePadStates[index].DPad.Up == ButtonState.Released)
                || (input.CurrentGamePadStates[index].ThumbSticks.Left.Y > .5
                && input.LastGamePadStates[index].ThumbSticks.Left.Y < .5))
            {
                return true;
            }
            else if (index == 0)	// Mouse/Keyboard
                if (input.CurrentKeyboardStates[0].IsKeyDown(Keys.W)
                    && input.LastKeyboardStates[0].IsKeyUp(Keys.W)
                    || input.CurrentKeyboardStates[0].IsKeyDown(Keys.Up)
                    && input.LastKeyboardStates[0].IsKeyUp(Keys.Up))
                    return true;
            return false;
        }

        /// <summary>
        /// Vertical mirror of isUpPressed: the D-pad down, the stick Y dropping past -0.5, or for
        /// slot 0 the S key or the Down arrow.
        /// </summary>
        bool isDownPressed(InputState input, int index)
        {
            // Player used down menu control
            if ((input.CurrentGamePadStates[index].DPad.Down == ButtonState.Pressed
                && input.LastGamePadStates[index].DPad.Down == ButtonState.Released)
                || (input.CurrentGamePadStates[index].ThumbSticks.Left.Y < -.5
                && input.LastGamePadStates[index].ThumbSticks.Left.Y > -.5))
            {
                return true;
            }
            else if (index == 0)	// Mouse/Keyboard
                if (input.CurrentKeyboardStates[0].IsKeyDown(Keys.S)
                    && input.LastKeyboardStates[0].IsKeyUp(Keys.S)
                    || input.CurrentKeyboardStates[0].IsKeyDown(Keys.Down)
                    && input.LastKeyboardStates[0].IsKeyUp(Keys.Down))
                    return true;
            return false;
        }

        /// <summary>
        /// Draws the background, the symbols, the player count and the back hint, then the table
        /// for CurrentTypeDisplayed, and finally darkens the frame while it is transitioning or
        /// covered.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Clear the screen
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.Black, 0, 0);

            // Draw the background image
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            // Immediate mode draws each call in order and ignores the layer depth values passed
            // below, so the background must be drawn first to stay behind the text.
            // ScreenManager.Scale is passed as the transform matrix, so every position here is in
            // the space that matrix maps from.
            spriteBatch.Begin(SpriteSortMode.Immediate, null, null, null, null, null, ScreenManager.Scale);
            spriteBatch.Draw(backgroundTexture, Vector2.Zero, null, Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 1.0f);
            
            // Draw symbols
            spriteBatch.DrawString(symbolFont, "< >", new Vector2(950, 110), Color.White * TransitionAlpha,
                                    0, new Vector2(symbolFont.MeasureString("< >").X / 2, 0), 1.0f, SpriteEffects.None, 0);
            // The symbol strings fade with TransitionAlpha. The table text uses ChangingColor
            // without that factor and relies on the back-buffer fade at the end instead.
            spriteBatch.DrawString(symbolFont, "- \n/", new Vector2(270, 32), Color.White * TransitionAlpha, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);

            // Reused by every case for its centred page title.
            string header = "";
            spriteBatch.DrawString(gameFont, "Players: " + NumberOfPlayers, new Vector2(200, 100), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
            // Centred on x 960 because the origin is half the measured width. The origin is scaled
            // with the text, so a string that measures 400 is drawn 600 wide at scale 1.5, with an
            // offset of 300, and spans 660 to 1260.
            spriteBatch.DrawString(gameFont, Info.BackToMenuString, new Vector2(960, 980), ChangingColor, 0, new Vector2(gameFont.MeasureString(Info.BackToMenuString).X / 2, 0), 1.5f, SpriteEffects.None, .1f);
            // Default table origin. Each case sets its own value, and the column and row offsets
            // below are added to it.
            Vector2 ContentStart = new Vector2(300, 300);
            // Horde, Survival and Retro share one layout: rank, points, wave reached, then the
            // time and the date from DateTimeScoreSet in separate columns. There is one row every
            // 80 units, and as many rows as the table for that player count holds.
            switch (CurrentTypeDisplayed)
            {
                case ScoreType.Horde:
                    ContentStart = new Vector2(550, 300);
                    header = "Horde High Scores";
                    spriteBatch.DrawString(gameFont, header, new Vector2(960, 100), ChangingColor, 0, new Vector2(gameFont.MeasureString(header).X / 2, 0), 1.5f, SpriteEffects.None, .1f);
                    spriteBatch.DrawString(gameFont, "Score", ContentStart + new Vector2(50, -80), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                    spriteBatch.DrawString(gameFont, "Wave", ContentStart + new Vector2(260, -80), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                    spriteBatch.DrawString(gameFont, "Date", ContentStart + new Vector2(550, -80), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                    // Rows come from HordeHighScores[NumberOfPlayers], so this table needs an
                    // entry at each index from 1 to 4.
                    for (int i = 0; i < HighScoreManager.HordeHighScores[NumberOfPlayers].Length; i++)
                    {
                        spriteBatch.DrawString(gameFont, (i + 1) + ".", ContentStart + new Vector2(0, i * 80), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                        spriteBatch.DrawString(gameFont, HighScoreManager.HordeHighScores[NumberOfPlayers][i].Points.ToString(), ContentStart + new Vector2(50, i * 80), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                        spriteBatch.DrawString(gameFont, HighScoreManager.HordeHighScores[NumberOfPlayers][i].LevelReached.ToString(), ContentStart + new Vector2(300, i * 80), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                        // The time and the date of the same timestamp go in separate columns,
                        // using the current culture's short formats.
                        spriteBatch.DrawString(gameFont, HighScoreManager.HordeHighScores[NumberOfPlayers][i].DateTimeScoreSet.ToShortTimeString(), ContentStart + new Vector2(450, i * 80), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                        spriteBatch.DrawString(gameFont, HighScoreManager.HordeHighScores[NumberOfPlayers][i].DateTimeScoreSet.ToShortDateString(), ContentStart + new Vector2(650, i * 80), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                    }
                    break;
                case ScoreType.Survival:
                    ContentStart = new Vector2(550, 300);
                    header = "Survival Horde High Scores";
                    spriteBatch.DrawString(gameFont, header, new Vector2(960, 100), ChangingColor, 0, new Vector2(gameFont.MeasureString(header).X / 2, 0), 1.5f, SpriteEffects.None, .1f);
                    spriteBatch.DrawString(gameFont, "Score", ContentStart + new Vector2(50, -80), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                    spriteBatch.DrawString(gameFont, "Wave", ContentStart + new Vector2(260, -80), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                    spriteBatch.DrawString(gameFont, "Date", ContentStart + new Vector2(550, -80), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                    // Same rows as Horde, read from the survival table for this player count.
                    for (int i = 0; i < HighScoreManager.SurvivalHighScores[NumberOfPlayers].Length; i++)
                    {
                        spriteBatch.DrawString(gameFont, (i + 1) + ".", ContentStart + new Vector2(0, i * 80), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                        spriteBatch.DrawString(gameFont, HighScoreManager.SurvivalHighScores[NumberOfPlayers][i].Points.ToString(), ContentStart + new Vector2(50, i * 80), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                        spriteBatch.DrawString(gameFont, HighScoreManager.SurvivalHighScores[NumberOfPlayers][i].LevelReached.ToString(), ContentStart + new Vector2(300, i * 80), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                        spriteBatch.DrawString(gameFont, HighScoreManager.SurvivalHighScores[NumberOfPlayers][i].DateTimeScoreSet.ToShortTimeString(), ContentStart + new Vector2(450, i * 80), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                        spriteBatch.DrawString(gameFont, HighScoreManager.SurvivalHighScores[NumberOfPlayers][i].DateTimeScoreSet.ToShortDateString(), ContentStart + new Vector2(650, i * 80), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                    }
                    break;
                case ScoreType.Retro:
                    ContentStart = new Vector2(550, 300);
                    header = "Retro High Scores";
                    spriteBatch.DrawString(gameFont, header, new Vector2(960, 100), ChangingColor, 0, new Vector2(gameFont.MeasureString(header).X / 2, 0), 1.5f, SpriteEffects.None, .1f);
                    spriteBatch.DrawString(gameFont, "Score", ContentStart + new Vector2(50, -80), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                    spriteBatch.DrawString(gameFont, "Wave", ContentStart + new Vector2(260, -80), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                    spriteBatch.DrawString(gameFont, "Date", ContentStart + new Vector2(550, -80), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                    // Same rows again, read from the retro table.
                    for (int i = 0; i < HighScoreManager.RetroHighScores[NumberOfPlayers].Length; i++)
                    {
                        spriteBatch.DrawString(gameFont, (i + 1) + ".", ContentStart + new Vector2(0, i * 80), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                        spriteBatch.DrawString(gameFont, HighScoreManager.RetroHighScores[NumberOfPlayers][i].Points.ToString(), ContentStart + new Vector2(50, i * 80), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                        spriteBatch.DrawString(gameFont, HighScoreManager.RetroHighScores[NumberOfPlayers][i].LevelReached.ToString(), ContentStart + new Vector2(300, i * 80), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                        spriteBatch.DrawString(gameFont, HighScoreManager.RetroHighScores[NumberOfPlayers][i].DateTimeScoreSet.ToShortTimeString(), ContentStart + new Vector2(450, i * 80), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                        spriteBatch.DrawString(gameFont, HighScoreManager.RetroHighScores[NumberOfPlayers][i].DateTimeScoreSet.ToShortDateString(), ContentStart + new Vector2(650, i * 80), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                    }
                    break;
                // The death pages read DeathHighScores[NumberOfPlayers, section], with the second
                // index running from 0 to 4 across three pages: 0 and 1 here, 2 on page 2, and 3
                // and 4 on page 3.
                case ScoreType.DeathsEasier:
                    ContentStart = new Vector2(550, 300);
                    header = "Lowest Ships Lost - Page 1";
                    spriteBatch.DrawString(gameFont, header, new Vector2(960, 100), ChangingColor, 0, new Vector2(gameFont.MeasureString(header).X / 2, 0), 1.5f, SpriteEffects.None, .1f);
                    spriteBatch.DrawString(gameFont, "Ships Lost", ContentStart + new Vector2(50, -80), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                    spriteBatch.DrawString(gameFont, "Date", ContentStart + new Vector2(500, -80), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);

                    // First section: its label is at y 300, with three rows at 380, 460 and 540
                    // (ContentStart plus 80 + i * 80). It always shows exactly three entries.
                    spriteBatch.DrawString(gameFont, "Relaxed", ContentStart + new Vector2(300, 0), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                    for (int i = 0; i < 3; i++)
                    {
                        spriteBatch.DrawString(gameFont, (i + 1) + ".", ContentStart + new Vector2(0, 80 + (i * 80)), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                        spriteBatch.DrawString(gameFont, HighScoreManager.DeathHighScores[NumberOfPlayers, 0][i].Deaths.ToString(), ContentStart + new Vector2(50, 80 + (i * 80)), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                        spriteBatch.DrawString(gameFont, HighScoreManager.DeathHighScores[NumberOfPlayers, 0][i].DateTimeScoreSet.ToShortTimeString(), ContentStart + new Vector2(400, 80 + (i * 80)), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                        spriteBatch.DrawString(gameFont, HighScoreManager.DeathHighScores[NumberOfPlayers, 0][i].DateTimeScoreSet.ToShortDateString(), ContentStart + new Vector2(600, 80 + (i * 80)), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                    }
                    // Second section starts 320 below the first label: its label is at y 620, with
                    // rows at 700, 780 and 860.
                    spriteBatch.DrawString(gameFont, "Challenging", ContentStart + new Vector2(300, 320), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                    for (int i = 0; i < 3; i++)
                    {
                        spriteBatch.DrawString(gameFont, (i + 1) + ".", ContentStart + new Vector2(0, 400 + (i * 80)), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                        spriteBatch.DrawString(gameFont, HighScoreManager.DeathHighScores[NumberOfPlayers, 1][i].Deaths.ToString(), ContentStart + new Vector2(50, 400 + (i * 80)), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                        spriteBatch.DrawString(gameFont, HighScoreManager.DeathHighScores[NumberOfPlayers, 1][i].DateTimeScoreSet.ToShortTimeString(), ContentStart + new Vector2(400, 400 + (i * 80)), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                        spriteBatch.DrawString(gameFont, HighScoreManager.DeathHighScores[NumberOfPlayers, 1][i].DateTimeScoreSet.ToShortDateString(), ContentStart + new Vector2(600, 400 + (i * 80)), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                    }
                    break;
                case ScoreType.DeathsGenuine:
                    ContentStart = new Vector2(550, 300);
                    header = "Lowest Ships Lost - Page 2";
                    spriteBatch.DrawString(gameFont, header, new Vector2(960, 100), ChangingColor, 0, new Vector2(gameFont.MeasureString(header).X / 2, 0), 1.5f, SpriteEffects.None, .1f);
                    spriteBatch.DrawString(gameFont, "Ships Lost", ContentStart + new Vector2(50, -80), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                    spriteBatch.DrawString(gameFont, "Date", ContentStart + new Vector2(500, -80), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                    spriteBatch.DrawString(gameFont, "Genuine", ContentStart + new Vector2(300, 0), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                    for (int i = 0; i < HighScoreManager.DeathHighScores[NumberOfPlayers, 0].Length; i++)
                    {
                        spriteBatch.DrawString(gameFont, (i + 1) + ".", ContentStart + new Vector2(0, 80 + (i * 80)), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                        spriteBatch.DrawString(gameFont, HighScoreManager.DeathHighScores[NumberOfPlayers, 2][i].Deaths.ToString(), ContentStart + new Vector2(50, 80 + (i * 80)), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                        spriteBatch.DrawString(gameFont, HighScoreManager.DeathHighScores[NumberOfPlayers, 2][i].DateTimeScoreSet.ToShortTimeString(), ContentStart + new Vector2(400, 80 + (i * 80)), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                        spriteBatch.DrawString(gameFont, HighScoreManager.DeathHighScores[NumberOfPlayers, 2][i].DateTimeScoreSet.ToShortDateString(), ContentStart + new Vector2(600, 80 + (i * 80)), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                    }
                    break;
                case ScoreType.DeathsHarder:
                    ContentStart = new Vector2(550, 300);
                    header = "Lowest Ships Lost - Page 3";
                    spriteBatch.DrawString(gameFont, header, new Vector2(960, 100), ChangingColor, 0, new Vector2(gameFont.MeasureString(header).X / 2, 0), 1.5f, SpriteEffects.None, .1f);
                    spriteBatch.DrawString(gameFont, "Ships Lost", ContentStart + new Vector2(50, -80), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                    spriteBatch.DrawString(gameFont, "Date", ContentStart + new Vector2(500, -80), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                        
                    // Page 3 uses the same two-section layout as page 1, with sections 3 and 4.
                    spriteBatch.DrawString(gameFont, "Destructive", ContentStart + new Vector2(300, 0), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                    for (int i = 0; i < 3; i++)
                    {
                        spriteBatch.DrawString(gameFont, (i + 1) + ".", ContentStart + new Vector2(0, 80 + (i * 80)), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                        spriteBatch.DrawString(gameFont, HighScoreManager.DeathHighScores[NumberOfPlayers, 3][i].Deaths.ToString(), ContentStart + new Vector2(50, 80 + (i * 80)), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                        spriteBatch.DrawString(gameFont, HighScoreManager.DeathHighScores[NumberOfPlayers, 3][i].DateTimeScoreSet.ToShortTimeString(), ContentStart + new Vector2(400, 80 + (i * 80)), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                        spriteBatch.DrawString(gameFont, HighScoreManager.DeathHighScores[NumberOfPlayers, 3][i].DateTimeScoreSet.ToShortDateString(), ContentStart + new Vector2(600, 80 + (i * 80)), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                    }
                    spriteBatch.DrawString(gameFont, "Catastrophic", ContentStart + new Vector2(300, 320), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                    for (int i = 0; i < 3; i++)
                    {
                        spriteBatch.DrawString(gameFont, (i + 1) + ".", ContentStart + new Vector2(0, 400 + (i * 80)), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                        spriteBatch.DrawString(gameFont, HighScoreManager.DeathHighScores[NumberOfPlayers, 4][i].Deaths.ToString(), ContentStart + new Vector2(50, 400 + (i * 80)), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                        spriteBatch.DrawString(gameFont, HighScoreManager.DeathHighScores[NumberOfPlayers, 4][i].DateTimeScoreSet.ToShortTimeString(), ContentStart + new Vector2(400, 400 + (i * 80)), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                        spriteBatch.DrawString(gameFont, HighScoreManager.DeathHighScores[NumberOfPlayers, 4][i].DateTimeScoreSet.ToShortDateString(), ContentStart + new Vector2(600, 400 + (i * 80)), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                    }
                    break;
                // The Timed page starts further left, at x 450, to fit the wider Time Remaining
                // column.
                case ScoreType.Timed:
                    ContentStart = new Vector2(450, 300);
                    header = "Timed Level Best Times";
                    spriteBatch.DrawString(gameFont, header, new Vector2(960, 100), ChangingColor, 0, new Vector2(gameFont.MeasureString(header).X / 2, 0), 1.5f, SpriteEffects.None, .1f);
                    spriteBatch.DrawString(gameFont, "Mission", ContentStart + new Vector2(60, -80), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                    spriteBatch.DrawString(gameFont, "Time Remaining", ContentStart + new Vector2(360, -80), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                    spriteBatch.DrawString(gameFont, "Date", ContentStart + new Vector2(800, -80), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                    for (int i = 0; i < HighScoreManager.TimeHighScores[NumberOfPlayers].Length; i++)
                    {
                        spriteBatch.DrawString(gameFont, TimedLevelNames[i], ContentStart + new Vector2(0, i * 80), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                        // TimeMS holds milliseconds. The custom format shows unpadded minutes,
                        // then seconds and milliseconds, so 83456 ms gives 1:23.456. The m
                        // specifier is only the minutes component, so a time of an hour or more
                        // shows just its minutes part.
                        TimeSpan time = TimeSpan.FromMilliseconds(HighScoreManager.TimeHighScores[NumberOfPlayers][i].TimeMS);
                        spriteBatch.DrawString(gameFont, time.ToString(@"m\:ss\.fff"), ContentStart + new Vector2(450, i * 80), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                        spriteBatch.DrawString(gameFont, HighScoreManager.TimeHighScores[NumberOfPlayers][i].DateTimeScoreSet.ToShortTimeString(), ContentStart + new Vector2(700, i * 80), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                        spriteBatch.DrawString(gameFont, HighScoreManager.TimeHighScores[NumberOfPlayers][i].DateTimeScoreSet.ToShortDateString(), ContentStart + new Vector2(900, i * 80), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                    }
                    break;
                case ScoreType.Race:
                    ContentStart = new Vector2(550, 300);
                    header = "Race Best Times";
                    spriteBatch.DrawString(gameFont, header, new Vector2(960, 100), ChangingColor, 0, new Vector2(gameFont.MeasureString(header).X / 2, 0), 1.5f, SpriteEffects.None, .1f);
                    spriteBatch.DrawString(gameFont, "Track", ContentStart + new Vector2(0, -80), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                    spriteBatch.DrawString(gameFont, "Time", ContentStart + new Vector2(250, -80), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                    spriteBatch.DrawString(gameFont, "Date", ContentStart + new Vector2(600, -80), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                    // The race table is a single list for all player counts, read by course index
                    // 0 to 5 in step with RaceCourseNames, so NumberOfPlayers does not change this
                    // page.
                    for (int i = 0; i < 6; i++)
                    {
                        spriteBatch.DrawString(gameFont, RaceCourseNames[i], ContentStart + new Vector2(0, i * 80), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                        TimeSpan time = TimeSpan.FromMilliseconds(HighScoreManager.RaceHighScores[i].TimeMS);
                        spriteBatch.DrawString(gameFont, time.ToString(@"m\:ss\.fff"), ContentStart + new Vector2(250, i * 80), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                        spriteBatch.DrawString(gameFont, HighScoreManager.RaceHighScores[i].DateTimeScoreSet.ToShortTimeString(), ContentStart + new Vector2(500, i * 80), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                        spriteBatch.DrawString(gameFont, HighScoreManager.RaceHighScores[i].DateTimeScoreSet.ToShortDateString(), ContentStart + new Vector2(700, i * 80), ChangingColor, 0, Vector2.Zero, 1.5f, SpriteEffects.None, .1f);
                    }
                    break;
                // Not reached while HandleInput keeps the page within the enum's range.
                default:
                    break;

            }
            // Closes this batch before the fade step draws its overlay.
            spriteBatch.End();

            // If the game is transitioning on or off, or is covered, fade it out to black
            if (TransitionPosition > 0 || pauseAlpha > 0)
            {
                // Blends the transition fade with half the pause fade. Fully transitioned on
                // (TransitionAlpha 1) and fully covered (pauseAlpha 1) gives Lerp(0, 1, 0.5) =
                // 0.5, a half-dark overlay. Halfway through transitioning on while uncovered also
                // gives 0.5.
                float alpha = MathHelper.Lerp(1f - TransitionAlpha, 1f, pauseAlpha / 2);

                ScreenManager.FadeBackBufferToBlack(alpha);
            }
        }
        
        /// <summary>
        /// Advances a colour by one step of a sweep. The sweep raises one channel by 10 up to 250,
        /// lowers it back to 0, then moves on to the next channel in R, G, B order and wraps back
        /// to R. The sweep state lives in RGB and updown, so each returned colour must be passed
        /// back in on the next call. Starting from black, each channel takes 25 steps up and 25
        /// down, so a full cycle is 150 calls.
        /// </summary>
        Color CrazyColors(Color color)
        {
            if (RGB == 'R')
            {
                if (updown == 1)
                    color.R += 10;
                else if (updown == 0)
                    color.R -= 10;
                // Channels are bytes. From a multiple of 10, the sweep lands exactly on 250 going
                // up and exactly on 0 going down, and those are where the direction or channel
                // switches.
                if (color.R >= 250)
                {
                    color.R = 250;
                    updown = 0;
                }
                else if (color.R <= 0)
                {
                    color.R = 0;
                    updown = 1;
                    // The channel is left at 0, and the next call starts raising green.
                    RGB = 'G';
                }
            }
            else if (RGB == 'G')
            {
                if (updown == 1)
                    color.G += 10;
                else if (updown == 0)
                    color.G -= 10;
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
                    color.B += 10;
                else if (updown == 0)
                    color.B -= 10;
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

        /// <summary>
        /// Fills the fixed label arrays used by Draw. The names are display text only, and Draw
        /// matches them to score rows purely by array position.
        /// </summary>
        void InitializeValues()
        {
            RaceCourseNames[0] = "Oval";
            RaceCourseNames[1] = "Figure 8";
            RaceCourseNames[2] = "Omega";
            RaceCourseNames[3] = "Zig Zag";
            RaceCourseNames[4] = "Tight 8";
            RaceCourseNames[5] = "Laps";

            TimedLevelNames[0] = "Level 8 - 60s";
            TimedLevelNames[1] = "Level 14 - 45s";
            TimedLevelNames[2] = "Level 18 - 60s";
            TimedLevelNames[3] = "Level 23 - 120s";
            TimedLevelNames[4] = "Level 29 - 35s";
            TimedLevelNames[5] = "Level 34 - 85s";
            TimedLevelNames[6] = "Level 38 - 100s";
        }
    }
}
