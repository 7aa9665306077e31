/*
 * Menu for picking one of six story save slots to start a new campaign in, plus Back. Activating
 * the screen reloads all story saves so StoryValues.StoryFiles is current before drawing. Picking
 * a slot reads its number back out of the entry text, then opens the new-story options at once for
 * an empty slot or asks for confirmation first for an occupied one. Draw writes each slot's
 * summary beside its entry, then draws the menu itself.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace World_Destroyers
{
	class StartNewStoryMenuScreen : MenuScreen
	{
        /// <summary>
        /// Slot entries are added to MenuEntries before Back, so index i here, MenuEntries[i] and
        /// StoryValues.StoryFiles[i] all refer to the same slot.
        /// </summary>
        MenuEntry[] FileMenuEntries = new MenuEntry[6];
        /// <summary>
        /// Zero-based index of the chosen slot; -1 until a slot is picked, and it must still hold
        /// that slot when an overwrite confirmation is accepted.
        /// </summary>
        int fileSelected = -1;

		public StartNewStoryMenuScreen() : base("New Story")
		{
            for(int i = 0; i < FileMenuEntries.Length; i++)
                {
                    // The label doubles as data: FileMenuEntrySelected parses the 1-based number
                    // after the space, so changing this text format breaks slot selection.
                    FileMenuEntries[i] = new MenuEntry("Savefile " + (i + 1), "");
                    FileMenuEntries[i].Selected += new EventHandler<PlayerIndexEventArgs>(FileMenuEntrySelected);
			        MenuEntries.Add(FileMenuEntries[i]);
                }

            MenuEntry back = new MenuEntry("Back", "");
            back.Selected += new EventHandler<PlayerIndexEventArgs>(OnCancel);
			MenuEntries.Add(back);
		}

        public override void Activate(bool instancePreserved)
        {
            FileIO.LoadAllStorySaveFiles();
            base.Activate(instancePreserved);
        }

        void FileMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // For "Savefile 3", splitting on the space gives "Savefile" and "3", so menutype is 3
            // and fileSelected becomes 2.
            int menutype = Convert.ToInt32(((MenuEntry)sender).Text.Split(new char[] { ' ' })[1]);
            fileSelected = menutype - 1;

            // A slot with zero players counts as empty, matching the Empty label drawn for it.
            if (StoryValues.StoryFiles[fileSelected].NumberOfPlayers == 0)
            {
                StartNewMenuEntrySelected(sender, e);
            }
            else
            {
                OverwriteMenuEntrySelected(sender, e);
            }
        }

        void StartNewMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new NewStoryOptionsMenuScreen(fileSelected));
        }

        void OverwriteMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            MessageBoxScreen messagebox = new MessageBoxScreen("Overwrite this file and start a new story? ", MessageBoxScreen.MessageBoxType.Yes_No);
            // Accepting the box reuses the same start handler, which reads fileSelected rather
            // than its sender.
            messagebox.Accepted += new EventHandler<PlayerIndexEventArgs>(StartNewMenuEntrySelected);
            ScreenManager.AddScreen(messagebox);
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.MenufontCustom;

            spriteBatch.Begin(SpriteSortMode.Deferred, null, null, null, null, null, ScreenManager.Scale);

            for (int i = 0; i < FileMenuEntries.Length; i++)
            {
                if (StoryValues.StoryFiles[i].NumberOfPlayers >= 1)
                {
                    // The origin at half the height of "A" centres each line vertically on the
                    // entry's position; the second row of details sits 35 pixels lower.
                    spriteBatch.DrawString(font, "Players: " + StoryValues.StoryFiles[i].NumberOfPlayers, MenuEntries[i].Position + (new Vector2(300, 0 ) ), Color.White, 0, new Vector2(0, font.MeasureString("A").Y / 2), 1, SpriteEffects.None, 0);
                    spriteBatch.DrawString(font, "Difficulty: " + StoryValues.StoryFiles[i].Difficulty, MenuEntries[i].Position + (new Vector2(520, 0)), Color.White, 0, new Vector2(0, font.MeasureString("A").Y / 2), 1, SpriteEffects.None, 0);
                    
                    if (StoryValues.StoryFiles[i].CurrentLevel >= 41)
                    {
                        spriteBatch.DrawString(font, "Beaten!", MenuEntries[i].Position + (new Vector2(300, 35)), Color.Yellow, 0, new Vector2(0, font.MeasureString("A").Y / 2), 1, SpriteEffects.None, 0);
                    }
                    else
                    {
                        spriteBatch.DrawString(font, "Level: " + StoryValues.StoryFiles[i].CurrentLevel, MenuEntries[i].Position + (new Vector2(300, 35)), Color.White, 0, new Vector2(0, font.MeasureString("A").Y / 2), 1, SpriteEffects.None, 0);
                    }

                    if (StoryValues.StoryFiles[i].DeathTotal > 0)
                    {
                        spriteBatch.DrawString(font, "Deaths: " + StoryValues.StoryFiles[i].DeathTotal, MenuEntries[i].Position + (new Vector2(520, 35)), Color.White, 0, new Vector2(0, font.MeasureString("A").Y / 2), 1, SpriteEffects.None, 0);
                    }
                    else
                    {
                        // A death count of zero is split into a white label and a light green
                        // number, placed after the measured width of "Deaths: ".
                        spriteBatch.DrawString(font, "Deaths: ", MenuEntries[i].Position + (new Vector2(520, 35)), Color.White, 0, new Vector2(0, font.MeasureString("A").Y / 2), 1, SpriteEffects.None, 0);
                        spriteBatch.DrawString(font, "" + StoryValues.StoryFiles[i].DeathTotal, MenuEntries[i].Position + (new Vector2(520 + font.MeasureString("Deaths: ").X, 35)), Color.LightGreen, 0, new Vector2(0, font.MeasureString("A").Y / 2), 1, SpriteEffects.None, 0);
                    }

                    // Total play time is stored in milliseconds; for example 3,723,000 ms formats
                    // as 01:02:03.
                    spriteBatch.DrawString(font, "Play Time: " + TimeSpan.FromMilliseconds(StoryValues.StoryFiles[i].PlayTimeTotal).ToString(@"hh\:mm\:ss"), MenuEntries[i].Position + (new Vector2(830, 35)), Color.White, 0, new Vector2(0, font.MeasureString("A").Y / 2), 1, SpriteEffects.None, 0);
                }
                else
                { spriteBatch.DrawString(font, "Empty", MenuEntries[i].Position + (new Vector2(300, 0)), Color.White, 0, new Vector2(0, font.MeasureString("A").Y / 2), 1, SpriteEffects.None, 0); }
            }

            spriteBatch.End();

            // Slot rows use DrawBig with fixed offsets, while the Back entry falls back to the
            // base menu drawing.
            if (MenuEntries[selectedEntry].Text.ToLower() != "back")
            {
                DrawBig(gameTime, new Vector2(520, 14), new Vector2(4,2));
            }
            else
            {
                base.Draw(gameTime);
            }
        }
	}
}
