/*
 * Lists six story save slots plus a Back entry, and sends the player to a new story, a warning or
 * a confirmed continue depending on the chosen slot's saved data. Activate reloads every save into
 * StoryValues.StoryFiles, which both the selection logic and Draw read by slot index. Selecting a
 * slot stores its zero-based index in fileSelected, and the confirmation handlers reached later
 * through message boxes read it again. Those handlers open NewStoryOptionsMenuScreen for that
 * slot, or load the file and go through LoadingScreen to its briefing.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GameStateManagement;

namespace World_Destroyers
{
    /// <summary>
    /// The continue story menu screen
    /// </summary>
    class ContinueStoryMenuScreen : MenuScreen
    {        
        /// <summary>
        /// One entry per save slot. They are added to MenuEntries before Back, so MenuEntries[i]
        /// and StoryFiles[i] refer to the same slot for i from 0 to 5.
        /// </summary>
        MenuEntry[] FileMenuEntries = new MenuEntry[6];
        /// <summary>
        /// Zero-based slot index chosen most recently; -1 until a slot is picked. The message box
        /// callbacks rely on it still holding the slot they were opened for.
        /// </summary>
        int fileSelected = -1;

        /// <summary>
        /// Constructor. 
        /// Puts the entries on the screen
        /// </summary>
        public ContinueStoryMenuScreen() : base("Continue Story")
        {
            for (int i = 0; i < FileMenuEntries.Length; ++i)
            {
                // The label text is also parsed back in FileMenuEntrySelected to find the slot
                // number, so the "Savefile N" form must stay as it is.
                FileMenuEntries[i] = new MenuEntry("Savefile " + (i + 1), "");
                FileMenuEntries[i].Selected += FileMenuEntrySelected;
                MenuEntries.Add(FileMenuEntries[i]);
            }

            // Create our menu entries.
            MenuEntry backMenuEntry = new MenuEntry("Back", "");            
            // Back reuses the base cancel handler, which closes this screen.
            backMenuEntry.Selected += OnCancel;

            // Add entries to the menu.            
            MenuEntries.Add(backMenuEntry);
        }

        /// <summary>
        /// Loads all story save files and activates the screen
        /// </summary>
        public override void Activate(bool instancePreserved)
        {
            // Loads before base activation so that StoryFiles holds current data before any
            // selection or Draw reads it.
            FileIO.LoadAllStorySaveFiles();
            base.Activate(instancePreserved);
        }

        /// <summary>
        /// Decides what to do when you've selected a file
        /// </summary>
        void FileMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Takes the second word of the label as the one-based slot number. For example,
            // "Savefile 3" splits into "Savefile" and "3", giving num 3 and fileSelected 2.
            int num = Convert.ToInt32(((MenuEntry)sender).Text.Split(' ')[1]);
            fileSelected = num - 1;

            // A CurrentLevel of 41 or more counts as beaten. That check runs first, so a beaten
            // file offers a new story whatever its player count.
            if (StoryValues.StoryFiles[fileSelected].CurrentLevel >= 41)
            {
                AskStartNewBeatenMenuEntrySelected(sender, e);
            }
            else if (StoryValues.StoryFiles[fileSelected].NumberOfPlayers == 0)
            {
                // A player count of zero marks an empty slot, and the player is offered a fresh
                // story in it.
                AskStartNewMenuEntrySelected(sender, e);
            }
            else if (StoryValues.StoryFiles[fileSelected].NumberOfPlayers != Options.NumberOfPlayers)
            {
                MessageBoxScreen messageBox = new MessageBoxScreen("", MessageBoxScreen.Size.Medium);
                // Picks the singular or plural wording of the notice from the saved player count.
                if (StoryValues.StoryFiles[fileSelected].NumberOfPlayers == 1)
                {
                    messageBox = new MessageBoxScreen("To continue this story file, make sure you have exactly " + StoryValues.StoryFiles[fileSelected].NumberOfPlayers + " player signed in.", MessageBoxScreen.Size.Medium);
                }
                else
                {
                    messageBox = new MessageBoxScreen("To continue this story file, make sure you have exactly " + StoryValues.StoryFiles[fileSelected].NumberOfPlayers + " players signed in.", MessageBoxScreen.Size.Medium);
                }

                ScreenManager.AddScreen(messageBox, null);
            }
            else
            {
                ContinueMenuEntrySelected(sender, e);
            }

        }

        /// <summary>
        /// Raises Options.CurrentDifficulty one step above the beaten file's difficulty before
        /// asking. Catastrophic stays at Catastrophic, and a difficulty matching none of the
        /// branches keeps the current setting and the generic prompt.
        /// </summary>
        void AskStartNewBeatenMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {

            MessageBoxScreen confirmStartNewMessageBox = new MessageBoxScreen("This file is completed.  Start new story? ", MessageBoxScreen.Size.Small);

            if (StoryValues.StoryFiles[fileSelected].Difficulty == Options.DifficultyModes.Relaxed)
            {
                Options.CurrentDifficulty = Options.DifficultyModes.Challenging;
                confirmStartNewMessageBox = new MessageBoxScreen("This file is completed.  Start new story on Challenging? ", MessageBoxScreen.Size.Small);
            }
            else if (StoryValues.StoryFiles[fileSelected].Difficulty == Options.DifficultyModes.Challenging)
            {
                Options.CurrentDifficulty = Options.DifficultyModes.Genuine;
                confirmStartNewMessageBox = new MessageBoxScreen("This file is completed.  Start new story on Genuine? ", MessageBoxScreen.Size.Small);
            }
            else if (StoryValues.StoryFiles[fileSelected].Difficulty == Options.DifficultyModes.Genuine)
            {
                Options.CurrentDifficulty = Options.DifficultyModes.Destructive;
                confirmStartNewMessageBox = new MessageBoxScreen("This file is completed.  Start new story on Destructive? ", MessageBoxScreen.Size.Small);
            }
            else if (StoryValues.StoryFiles[fileSelected].Difficulty == Options.DifficultyModes.Destructive)
            {
                Options.CurrentDifficulty = Options.DifficultyModes.Catastrophic;
                confirmStartNewMessageBox = new MessageBoxScreen("This file is completed.  Start new story on Catastrophic? ", MessageBoxScreen.Size.Small);
            }
            else if (StoryValues.StoryFiles[fileSelected].Difficulty == Options.DifficultyModes.Catastrophic)
            {
                Options.CurrentDifficulty = Options.DifficultyModes.Catastrophic;
                confirmStartNewMessageBox = new MessageBoxScreen("You've beaten the hardest difficulty! Back for more? ", MessageBoxScreen.Size.Small);
            }

            // Accepting the prompt opens the new story options for the same slot, and that screen
            // receives the difficulty set above.
            confirmStartNewMessageBox.Accepted += StartNewMenuEntrySelected;

            ScreenManager.AddScreen(confirmStartNewMessageBox, null);
        }
        void AskStartNewMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
                // Reached only for empty slots, so no difficulty change is made here.
                MessageBoxScreen confirmStartNewMessageBox = new MessageBoxScreen("This file is empty.  Start new story? ", MessageBoxScreen.Size.Small);
                confirmStartNewMessageBox.Accepted += StartNewMenuEntrySelected;

                ScreenManager.AddScreen(confirmStartNewMessageBox, null);
        }
        void StartNewMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Passes the stored slot index so that the new story is created in the slot that was
            // selected.
            ScreenManager.AddScreen(new NewStoryOptionsMenuScreen(fileSelected), null);
        }
        void ContinueMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            MessageBoxScreen confirmContinueMessageBox = new MessageBoxScreen("Continue Story?", MessageBoxScreen.Size.Small);
            confirmContinueMessageBox.Accepted += ConfirmContinueMessageBoxAccepted;
            ScreenManager.AddScreen(confirmContinueMessageBox, null);
        }

        void ConfirmContinueMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            // Reloads the selected file itself, and the saved player count is checked again
            // against the current one before the game is entered.
            FileIO.LoadStorySaveFile(fileSelected);
            if (StoryValues.CurrentStoryNumPlayers == Options.NumberOfPlayers)
            {
                // Prepares values, text and difficulty in this order before the briefing screen
                // for the loaded level is built by the loading screen.
                StoryValues.InitializeLoadValues(fileSelected);
                Info.InitializeText();
                Options.UpdateDifficulty();
                LoadingScreen.Load(ScreenManager, true, null, new GameScreen[] { new BriefingScreen(StoryValues.CurrentStoryLevel, null) });
            }
         }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont SpriteFont = ScreenManager.MenufontCustom;


            // Uses the manager's scale matrix so the slot details line up with the scaled menu
            // entries.
            spriteBatch.Begin(SpriteSortMode.BackToFront, null, null, null, null, null, ScreenManager.Scale);

            for (int i = 0; i < FileMenuEntries.Length; ++i)
            {
                // Details are drawn only for slots with at least one player. The rest show
                // "Empty", in line with the emptiness test in FileMenuEntrySelected.
                if (StoryValues.StoryFiles[i].NumberOfPlayers >= 1)
                {
                    //number of players

                    spriteBatch.DrawString(SpriteFont, "Players: " + StoryValues.StoryFiles[i].NumberOfPlayers, MenuEntries[i].Position + new Vector2(300, 0), Color.White, 0, new Vector2(0, SpriteFont.MeasureString("A").Y / 2), 1, SpriteEffects.None, 0);
                    spriteBatch.DrawString(SpriteFont, "Difficulty: " + StoryValues.StoryFiles[i].Difficulty, MenuEntries[i].Position + new Vector2(520, 0), Color.White, 0, new Vector2(0, SpriteFont.MeasureString("A").Y / 2), 1, SpriteEffects.None, 0);

                    // Same threshold as in selection: 41 or more shows "Beaten!" in yellow instead
                    // of the level number.
                    if (StoryValues.StoryFiles[i].CurrentLevel >= 41)
                    {
                        spriteBatch.DrawString(SpriteFont, "Beaten!", MenuEntries[i].Position + new Vector2(300, 35), Color.Yellow, 0, new Vector2(0, SpriteFont.MeasureString("A").Y / 2), 1, SpriteEffects.None, 0);
                    }
                    else
                    {
                        //level
                        spriteBatch.DrawString(SpriteFont, "Level: " + StoryValues.StoryFiles[i].CurrentLevel, MenuEntries[i].Position + new Vector2(300, 35), Color.White, 0, new Vector2(0, SpriteFont.MeasureString("A").Y / 2), 1, SpriteEffects.None, 0);
                    }

                    //death

                    if (StoryValues.StoryFiles[i].DeathTotal > 0)
                    {
                        spriteBatch.DrawString(SpriteFont, "Deaths: " + StoryValues.StoryFiles[i].DeathTotal, MenuEntries[i].Position + new Vector2(520, 35), Color.White, 0, new Vector2(0, SpriteFont.MeasureString("A").Y / 2), 1, SpriteEffects.None, 0);
                    }
                    else
                    {
                        // With no deaths, the label is drawn in white and the count in light green
                        // right after it, offset by the measured width of "Deaths: ".
                        spriteBatch.DrawString(SpriteFont, "Deaths: ", MenuEntries[i].Position + new Vector2(520, 35), Color.White, 0, new Vector2(0, SpriteFont.MeasureString("A").Y / 2), 1, SpriteEffects.None, 0);
                        spriteBatch.DrawString(SpriteFont, "" + StoryValues.StoryFiles[i].DeathTotal, MenuEntries[i].Position + new Vector2(520 + SpriteFont.MeasureString("Deaths: ").X, 35), Color.LightGreen, 0, new Vector2(0, SpriteFont.MeasureString("A").Y / 2), 1, SpriteEffects.None, 0);
                    }

                    //play time
                    spriteBatch.DrawString(SpriteFont, "Play Time: " + TimeSpan.FromMilliseconds(StoryValues.StoryFiles[i].PlayTimeTotal).ToString(@"hh\:mm\:ss"), MenuEntries[i].Position + new Vector2(830, 35), Color.White, 0, new Vector2(0, SpriteFont.MeasureString("A").Y / 2), 1, SpriteEffects.None, 0);
                }
                else
                {
                    spriteBatch.DrawString(SpriteFont, "Empty", MenuEntries[i].Position + new Vector2(300, 0), Color.White, 0, new Vector2(0, SpriteFont.MeasureString("A").Y / 2), 1, SpriteEffects.None, 0);
                }
            }

            spriteBatch.End();

            // While Back is highlighted the base menu drawing is used. When a save slot is
            // highlighted, DrawBig is called with these fixed vectors instead.
            if (MenuEntries[selectedEntry].Text.ToLower() == "back")
            {
                base.Draw(gameTime);
            }
            else
            {
                DrawBig(gameTime, new Vector2(520, 14), new Vector2(4, 2));
            }

        }
    }
}
