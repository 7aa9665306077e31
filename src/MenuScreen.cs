// MenuScreen: the base class of every menu. It reads the menu input, lays the entries out in a
// scrolling column and draws the title, the entries and the selected entry's description.
using System;
using System.Collections.Generic;
using GameStateManagement;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace World_Destroyers
{
    /// <summary>
    /// A vertical list of MenuEntry lines. Up and down move the selection (wrapping, skipping
    /// hidden entries), select raises the entry's Selected, left and right raise its Backward and
    /// Forward, and cancel calls OnCancel. Subclasses add entries in their constructor; the order
    /// of the Add calls is the order on screen.
    /// </summary>
    internal abstract class MenuScreen : GameScreen
    {
        #region Layout

        /// <summary>
        /// Left edge of the entry column, in virtual units. Screens draw pins 60 units to the left
        /// of it and save-slot summaries up to about 1300 units to the right of it.
        /// </summary>
        const float EntryLeft = 200f;

        /// <summary>
        /// Top of the first row.
        /// </summary>
        const float EntriesTop = 280f;

        /// <summary>
        /// Height of one row. Save-slot rows draw a second line 35 units below the entry, so a
        /// row holds two lines.
        /// </summary>
        const float RowHeight = 72f;

        /// <summary>
        /// Rows shown at once; longer lists scroll. Eight rows end at y 856, above the join prompt
        /// (y 870) and the player slots of the title backdrop.
        /// </summary>
        const int VisibleRows = 8;

        /// <summary>
        /// Vertical centre of the title, above the first row.
        /// </summary>
        const float TitleCentreY = 200f;

        const float TitleScale = 1.25f;

        /// <summary>
        /// Top-left corner of the description box, to the right of the entry column.
        /// </summary>
        static readonly Vector2 DescriptionBoxCorner = new Vector2(1000f, 280f);

        const float DescriptionScale = 0.8f;

        /// <summary>
        /// Space between a box's frame and its text.
        /// </summary>
        const float BoxMargin = 16f;

        const int FrameThickness = 3;

        /// <summary>
        /// How far a thumbstick must be pushed to count as a press.
        /// </summary>
        const float StickThreshold = 0.5f;

        #endregion

        #region Fields

        readonly List<MenuEntry> menuEntries = new List<MenuEntry>();
        readonly string menuTitle;

        /// <summary>
        /// Index of the selected entry in MenuEntries. Subclasses may read it and pull it back
        /// after rebuilding the list; the menu moves it onto a valid, visible entry again.
        /// </summary>
        protected int selectedEntry = 0;

        /// <summary>
        /// Set when left or right is pressed on the menu, whatever the selected entry. The menu
        /// never clears them: a subclass that reacts to them clears them itself.
        /// </summary>
        protected bool pressedLeft;
        protected bool pressedRight;

        /// <summary>
        /// Index in MenuEntries of the first entry in the visible (scrolled) window.
        /// </summary>
        protected int firstMenuOptionToDisplay;

        /// <summary>
        /// Index in MenuEntries of the last entry in the visible window; it is itself shown, so
        /// the window is firstMenuOptionToDisplay..lastMenuOptionToDisplay inclusive, and a loop
        /// to lastMenuOptionToDisplay + 1 runs one past the last visible row.
        /// </summary>
        protected int lastMenuOptionToDisplay;

        /// <summary>
        /// The frame the pause and in-game options menus draw behind their entries, loaded in
        /// Activate.
        /// </summary>
        protected Texture2D PauseMenuFrameTexture;

        /// <summary>
        /// How many visible entries are scrolled off above the window.
        /// </summary>
        int scrollRow;

        #endregion

        #region Properties

        /// <summary>
        /// The entries, top to bottom.
        /// </summary>
        protected IList<MenuEntry> MenuEntries
        {
            get { return menuEntries; }
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Creates a menu with the given title.
        /// </summary>
        protected MenuScreen(string menuTitle)
        {
            this.menuTitle = menuTitle;

            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
        }

        /// <summary>
        /// Loads the menu frame on a fresh activation and lays out the entries, so they have
        /// their positions before the first Update.
        /// </summary>
        public override void Activate(bool instancePreserved)
        {
            if (!instancePreserved)
            {
                PauseMenuFrameTexture = ScreenManager.Game.Content.Load<Texture2D>("Textures/MenuFrames/PauseMenuFrame");
            }

            UpdateMenuEntryLocations();
        }

        #endregion

        #region Handle Input

        /// <summary>
        /// The menu commands, each read from keys, the pad's D-pad or buttons, and the left stick.
        /// </summary>
        enum MenuCommand
        {
            Up,
            Down,
            Left,
            Right,
            Select,
            Cancel,
        }

        /// <summary>
        /// Acts on at most one command per frame. Input is read from ControllingPlayer's slot, or
        /// from any slot when there is none, and the player who pressed is passed on to the
        /// entry's events and to OnCancel.
        /// </summary>
        public override void HandleInput(GameTime gameTime, InputState input)
        {
            if (input == null)
            {
                throw new ArgumentNullException("input");
            }

            if (menuEntries.Count == 0)
            {
                return;
            }

            KeepSelectionValid();

            PlayerIndex playerIndex;

            if (IsCommandPressed(input, MenuCommand.Up, out playerIndex))
            {
                MoveSelection(-1);
            }
            else if (IsCommandPressed(input, MenuCommand.Down, out playerIndex))
            {
                MoveSelection(1);
            }
            else if (IsCommandPressed(input, MenuCommand.Left, out playerIndex))
            {
                pressedLeft = true;
                menuEntries[selectedEntry].OnBackward(playerIndex);
            }
            else if (IsCommandPressed(input, MenuCommand.Right, out playerIndex))
            {
                pressedRight = true;
                menuEntries[selectedEntry].OnForward(playerIndex);
            }
            else if (IsCommandPressed(input, MenuCommand.Select, out playerIndex))
            {
                menuEntries[selectedEntry].OnSelectEntry(playerIndex);
            }
            else if (IsCommandPressed(input, MenuCommand.Cancel, out playerIndex))
            {
                OnCancel(playerIndex);
            }
        }

        /// <summary>
        /// Called when a player cancels the menu. By default the menu exits.
        /// </summary>
        protected virtual void OnCancel(PlayerIndex playerIndex)
        {
            ExitScreen();
        }

        /// <summary>
        /// Lets an entry's Selected event cancel the menu (for "Back" entries).
        /// </summary>
        protected void OnCancel(object sender, PlayerIndexEventArgs e)
        {
            OnCancel(e.PlayerIndex);
        }

        /// <summary>
        /// Whether the command was newly pressed by the controlling player, or by any player when
        /// there is none; playerIndex is the one who pressed it.
        /// </summary>
        bool IsCommandPressed(InputState input, MenuCommand command, out PlayerIndex playerIndex)
        {
            if (ControllingPlayer.HasValue)
            {
                playerIndex = ControllingPlayer.Value;
                return IsCommandPressed(input, command, (int)playerIndex);
            }

            for (int i = 0; i < InputState.MaxInputs; i++)
            {
                if (IsCommandPressed(input, command, i))
                {
                    playerIndex = (PlayerIndex)i;
                    return true;
                }
            }

            playerIndex = PlayerIndex.One;
            return false;
        }

        /// <summary>
        /// Whether the command was newly pressed in one slot: down now and up in the last state.
        /// The keyboard arrays are indexed by the same slot as the pads.
        /// </summary>
        static bool IsCommandPressed(InputState input, MenuCommand command, int slot)
        {
            KeyboardState keys = input.CurrentKeyboardStates[slot];
            KeyboardState lastKeys = input.LastKeyboardStates[slot];
            GamePadState pad = input.CurrentGamePadStates[slot];
            GamePadState lastPad = input.LastGamePadStates[slot];

            Vector2 stick = pad.ThumbSticks.Left;
            Vector2 lastStick = lastPad.ThumbSticks.Left;

            switch (command)
            {
                case MenuCommand.Up:
                    return IsNewKeyPress(keys, lastKeys, Keys.Up) ||
                           IsNewButtonPress(pad, lastPad, Buttons.DPadUp) ||
                           (stick.Y > StickThreshold && lastStick.Y <= StickThreshold);

                case MenuCommand.Down:
                    return IsNewKeyPress(keys, lastKeys, Keys.Down) ||
                           IsNewButtonPress(pad, lastPad, Buttons.DPadDown) ||
                           (stick.Y < -StickThreshold && lastStick.Y >= -StickThreshold);

                case MenuCommand.Left:
                    return IsNewKeyPress(keys, lastKeys, Keys.Left) ||
                           IsNewButtonPress(pad, lastPad, Buttons.DPadLeft) ||
                           (stick.X < -StickThreshold && lastStick.X >= -StickThreshold);

                case MenuCommand.Right:
                    return IsNewKeyPress(keys, lastKeys, Keys.Right) ||
                           IsNewButtonPress(pad, lastPad, Buttons.DPadRight) ||
                           (stick.X > StickThreshold && lastStick.X <= StickThreshold);

                case MenuCommand.Select:
                    return IsNewKeyPress(keys, lastKeys, Keys.Enter) ||
                           IsNewKeyPress(keys, lastKeys, Keys.Space) ||
                           IsNewButtonPress(pad, lastPad, Buttons.A);

                case MenuCommand.Cancel:
                    return IsNewKeyPress(keys, lastKeys, Keys.Escape) ||
                           IsNewKeyPress(keys, lastKeys, Keys.Back) ||
                           IsNewButtonPress(pad, lastPad, Buttons.B);
            }

            return false;
        }

        static bool IsNewKeyPress(KeyboardState current, KeyboardState last, Keys key)
        {
            return current.IsKeyDown(key) && last.IsKeyUp(key);
        }

        static bool IsNewButtonPress(GamePadState current, GamePadState last, Buttons button)
        {
            return current.IsButtonDown(button) && last.IsButtonUp(button);
        }

        /// <summary>
        /// Moves the selection one visible entry up (-1) or down (1), wrapping at the ends.
        /// </summary>
        void MoveSelection(int direction)
        {
            int count = menuEntries.Count;
            int next = selectedEntry;

            for (int step = 0; step < count; step++)
            {
                next = (next + direction + count) % count;

                if (menuEntries[next].visible)
                {
                    selectedEntry = next;
                    return;
                }
            }
        }

        /// <summary>
        /// Brings selectedEntry back into the list and onto a visible entry (the next one down,
        /// wrapping) after the list or the visibility changed.
        /// </summary>
        void KeepSelectionValid()
        {
            int count = menuEntries.Count;

            if (count == 0)
            {
                selectedEntry = 0;
                return;
            }

            selectedEntry = MathHelper.Clamp(selectedEntry, 0, count - 1);

            for (int step = 0; step < count; step++)
            {
                int candidate = (selectedEntry + step) % count;

                if (menuEntries[candidate].visible)
                {
                    selectedEntry = candidate;
                    return;
                }
            }
        }

        #endregion

        #region Update and Draw

        /// <summary>
        /// Runs the screen transition, then keeps the selection valid and the layout current.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            UpdateMenuEntryLocations();
        }

        /// <summary>
        /// Scrolls the window so the selected entry is in it, sets firstMenuOptionToDisplay and
        /// lastMenuOptionToDisplay, and gives every entry its Position. Entries outside the
        /// window keep the row spacing above or below it; hidden entries take no row.
        /// </summary>
        void UpdateMenuEntryLocations()
        {
            KeepSelectionValid();

            List<int> visibleEntries = new List<int>();

            for (int i = 0; i < menuEntries.Count; i++)
            {
                if (menuEntries[i].visible)
                {
                    visibleEntries.Add(i);
                }
            }

            if (visibleEntries.Count == 0)
            {
                scrollRow = 0;
                firstMenuOptionToDisplay = 0;
                lastMenuOptionToDisplay = -1;
                return;
            }

            int selectedRow = Math.Max(visibleEntries.IndexOf(selectedEntry), 0);

            if (selectedRow < scrollRow)
            {
                scrollRow = selectedRow;
            }
            else if (selectedRow >= scrollRow + VisibleRows)
            {
                scrollRow = selectedRow - VisibleRows + 1;
            }

            scrollRow = MathHelper.Clamp(scrollRow, 0, Math.Max(visibleEntries.Count - VisibleRows, 0));

            firstMenuOptionToDisplay = visibleEntries[scrollRow];
            lastMenuOptionToDisplay = visibleEntries[Math.Min(scrollRow + VisibleRows, visibleEntries.Count) - 1];

            int row = -scrollRow;

            for (int i = 0; i < menuEntries.Count; i++)
            {
                // A hidden entry sits where the next visible one goes, but is never drawn.
                menuEntries[i].Position = new Vector2(EntryLeft, EntriesTop + row * RowHeight + RowHeight / 2);

                if (menuEntries[i].visible)
                {
                    row++;
                }
            }
        }

        /// <summary>
        /// Draws the title, the entries in the visible window (the selected one highlighted) and
        /// the selected entry's description in a box to the right of the column, all fading with
        /// TransitionAlpha.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            DrawMenu(gameTime, false, Vector2.Zero, Vector2.One);
        }

        /// <summary>
        /// Draws the menu like Draw, but with the selected entry's description box drawn large,
        /// anchored on the entry's own row instead of beside the column, so that it frames the
        /// whole row and whatever the screen draws on it (the save-slot screens draw a two-line
        /// summary there, at up to 830 units right of the entry and 35 units below it). The box
        /// is only framed, not filled, so that summary stays readable; a description, if any, is
        /// drawn in it under the entry text.
        /// boxPadding: width and height, in virtual units, added to the box.
        /// boxScale: how many times the entry text's measured width and height the box spans
        /// before the padding is added.
        /// The callers pass (520, 14) and (4, 2): four text widths plus 520 across, two lines plus
        /// 14 down.
        /// </summary>
        protected void DrawBig(GameTime gameTime, Vector2 boxPadding, Vector2 boxScale)
        {
            DrawMenu(gameTime, true, boxPadding, boxScale);
        }

        /// <summary>
        /// Shared body of Draw and DrawBig.
        /// </summary>
        void DrawMenu(GameTime gameTime, bool bigDescription, Vector2 boxPadding, Vector2 boxScale)
        {
            UpdateMenuEntryLocations();

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.MenufontCustom;
            float alpha = TransitionAlpha;
            float halfLine = font.MeasureString("A").Y / 2;

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, ScreenManager.Scale);

            if (!string.IsNullOrEmpty(menuTitle))
            {
                spriteBatch.DrawString(font, menuTitle, new Vector2(EntryLeft, TitleCentreY), Color.White * alpha,
                    0, new Vector2(0, halfLine), TitleScale, SpriteEffects.None, 0);
            }

            if (menuEntries.Count > 0 && menuEntries[selectedEntry].visible)
            {
                if (bigDescription)
                {
                    DrawBigDescriptionBox(spriteBatch, font, menuEntries[selectedEntry], boxPadding, boxScale, alpha);
                }
                else
                {
                    DrawDescriptionBox(spriteBatch, menuEntries[selectedEntry].Description, alpha);
                }
            }

            // The selected entry pulses gently between scale 1 and 1.05.
            double time = gameTime.TotalGameTime.TotalSeconds;
            float pulse = (float)(Math.Sin(time * 6) + 1) / 2;

            for (int i = firstMenuOptionToDisplay; i <= lastMenuOptionToDisplay && i < menuEntries.Count; i++)
            {
                MenuEntry entry = menuEntries[i];

                if (!entry.visible)
                {
                    continue;
                }

                bool isSelected = IsActive && i == selectedEntry;
                Color color = (i == selectedEntry ? Color.Gold : Color.White) * alpha;
                float scale = isSelected ? 1 + pulse * 0.05f : 1f;

                spriteBatch.DrawString(font, entry.Text ?? string.Empty, entry.Position, color,
                    0, new Vector2(0, halfLine), scale, SpriteEffects.None, 0);
            }

            spriteBatch.End();
        }

        /// <summary>
        /// Draws a description in a filled, framed box at DescriptionBoxCorner. Nothing is drawn
        /// for an empty description.
        /// </summary>
        void DrawDescriptionBox(SpriteBatch spriteBatch, string description, float alpha)
        {
            if (string.IsNullOrEmpty(description))
            {
                return;
            }

            SpriteFont font = ScreenManager.Menufont;
            Vector2 textSize = font.MeasureString(description) * DescriptionScale;

            Rectangle box = new Rectangle((int)DescriptionBoxCorner.X, (int)DescriptionBoxCorner.Y,
                                          (int)(textSize.X + BoxMargin * 2), (int)(textSize.Y + BoxMargin * 2));

            spriteBatch.Draw(ScreenManager.BlankTexture, box, Color.Black * (0.6f * alpha));
            DrawFrame(spriteBatch, box, Color.White * alpha);

            spriteBatch.DrawString(font, description, DescriptionBoxCorner + new Vector2(BoxMargin), Color.White * alpha,
                0, Vector2.Zero, DescriptionScale, SpriteEffects.None, 0);
        }

        /// <summary>
        /// Draws the large description box of DrawBig around the selected entry's row. See
        /// DrawBig for boxPadding and boxScale.
        /// </summary>
        void DrawBigDescriptionBox(SpriteBatch spriteBatch, SpriteFont font, MenuEntry entry, Vector2 boxPadding, Vector2 boxScale, float alpha)
        {
            Vector2 textSize = font.MeasureString(string.IsNullOrEmpty(entry.Text) ? "A" : entry.Text);
            Vector2 boxSize = textSize * boxScale + boxPadding;

            Vector2 descriptionPosition = entry.Position + new Vector2(0, textSize.Y / 2);
            Vector2 descriptionSize = Vector2.Zero;

            if (!string.IsNullOrEmpty(entry.Description))
            {
                descriptionSize = ScreenManager.Menufont.MeasureString(entry.Description) * DescriptionScale;
            }

            // The box starts a margin left of and above the entry text and grows to hold the
            // description below it.
            Vector2 corner = entry.Position - new Vector2(BoxMargin, textSize.Y / 2 + BoxMargin);
            float width = Math.Max(boxSize.X, descriptionSize.X + BoxMargin * 2);
            float height = Math.Max(boxSize.Y, textSize.Y + descriptionSize.Y + BoxMargin * 2);

            Rectangle box = new Rectangle((int)corner.X, (int)corner.Y, (int)width, (int)height);

            DrawFrame(spriteBatch, box, Color.Gold * alpha);

            if (descriptionSize != Vector2.Zero)
            {
                spriteBatch.DrawString(ScreenManager.Menufont, entry.Description, descriptionPosition, Color.White * alpha,
                    0, Vector2.Zero, DescriptionScale, SpriteEffects.None, 0);
            }
        }

        /// <summary>
        /// Draws the outline of a rectangle with the blank texture.
        /// </summary>
        void DrawFrame(SpriteBatch spriteBatch, Rectangle box, Color color)
        {
            Texture2D blank = ScreenManager.BlankTexture;

            spriteBatch.Draw(blank, new Rectangle(box.Left, box.Top, box.Width, FrameThickness), color);
            spriteBatch.Draw(blank, new Rectangle(box.Left, box.Bottom - FrameThickness, box.Width, FrameThickness), color);
            spriteBatch.Draw(blank, new Rectangle(box.Left, box.Top, FrameThickness, box.Height), color);
            spriteBatch.Draw(blank, new Rectangle(box.Right - FrameThickness, box.Top, FrameThickness, box.Height), color);
        }

        #endregion
    }
}
