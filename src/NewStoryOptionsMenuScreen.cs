/*
 * Sets up a new campaign for the save slot passed in. The player chooses a global difficulty and a
 * starting point, where 0 means the tutorial and higher values are levels. Play asks for
 * confirmation, showing the player count and difficulty. On acceptance, story values are
 * initialized, text is initialized, the slot is saved, and then either the tutorial or the
 * briefing for the chosen level loads. Draw shows help text for whichever of the first two entries
 * is selected.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;



namespace World_Destroyers
{
    class NewStoryOptionsMenuScreen : MenuScreen
    {
        MenuEntry startingLevelMenuEntry, difficultyMenuEntry;
        /// <summary>
        /// startingLevel ranges over 0..StoryValues.maxLevelAllowed. fileSelected is the save slot
        /// passed to every story call.
        /// </summary>
        int startingLevel, fileSelected;

        public NewStoryOptionsMenuScreen(int FileSelected) : base("New Story Settings")
        {
            // Refreshes difficulty-derived values before the label and maxLevelAllowed are read.
            Options.UpdateDifficulty();
            difficultyMenuEntry = new MenuEntry(string.Empty, "");
            startingLevelMenuEntry = new MenuEntry(string.Empty, "");
            fileSelected = FileSelected;
            startingLevel = 0;

            MenuEntry playMenuEntry = new MenuEntry("Let's Go", "");
            MenuEntry backMenuEntry = new MenuEntry("Back", "");

            difficultyMenuEntry.Selected += DifficultyMenuEntryForward;
            difficultyMenuEntry.Forward += DifficultyMenuEntryForward;
            difficultyMenuEntry.Backward += DifficultyMenuEntryBackward;
            startingLevelMenuEntry.Selected += StartingLevelMenuEntryForward;
            startingLevelMenuEntry.Forward += StartingLevelMenuEntryForward;
            startingLevelMenuEntry.Backward += StartingLevelMenuEntryBackward;
            playMenuEntry.Selected += PlayMenuEntrySelected;
            backMenuEntry.Selected += OnCancel;

            // The order here matters: Draw treats selectedEntry 0 as difficulty and 1 as starting
            // point.
            MenuEntries.Add(difficultyMenuEntry);
            MenuEntries.Add(startingLevelMenuEntry);
            MenuEntries.Add(playMenuEntry);
            MenuEntries.Add(backMenuEntry);
            SetMenuEntryText();
        }
        void SetMenuEntryText()
        {
            difficultyMenuEntry.Text = "Difficulty: " + Options.CurrentDifficulty.ToString();
            if (startingLevel == 0)
            {
                startingLevelMenuEntry.Text = "Starting Point: Tutorial";
            }
            else
            {
                startingLevelMenuEntry.Text = "Starting Point: Level " + startingLevel;
            }

        }
        void PlayMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            if (Options.NumberOfPlayers > 0)
            {
                // Chooses singular or plural. For example, 1 player gives "1 Player" and 3 gives
                // "3 Players", each followed by a line break before the difficulty name.
                string playersMessage = " Players\n";
                if (Options.NumberOfPlayers == 1)
                {
                    playersMessage = " Player\n";
                }
                MessageBoxScreen confirmStartNewStoryMessage = new MessageBoxScreen("Start a new story with the following settings?\n"
                                                                                    + Options.NumberOfPlayers + playersMessage
                                                                                    + Options.CurrentDifficulty.ToString() + " Difficulty");
                confirmStartNewStoryMessage.Accepted += StartNewStoryConfirmed;

                ScreenManager.AddScreen(confirmStartNewStoryMessage, null);
            }
            else
            {
                MessageBoxScreen zeroPlayerWarning = new MessageBoxScreen("You must have at least 1 player to start!", 1);
                ScreenManager.AddScreen(zeroPlayerWarning, null);
            }
        }

        void StartNewStoryConfirmed(object sender, PlayerIndexEventArgs e)
        {
            // The count is checked again because it is read when the box is accepted, not when it
            // was opened.
            if (Options.NumberOfPlayers > 0)
            {
                // Values are initialized first so that the save written below holds the fresh
                // campaign for this slot, not stale data.
                StoryValues.InitializeNewValues(fileSelected, startingLevel);
                Info.InitializeText();
                FileIO.SaveStorySaveFile(fileSelected);
                // Level 0 is the tutorial. Any other value goes straight to that level's briefing.
                if (startingLevel == 0)
                {
                    LoadingScreen.Load(ScreenManager, true, null, new TutorialScreen(true));
                }
                else
                {
                    LoadingScreen.Load(ScreenManager, true, null, new BriefingScreen(startingLevel));
                }
            }
        }
        void StartingLevelMenuEntryForward(object sender, PlayerIndexEventArgs e)
        {
            // Wraps past StoryValues.maxLevelAllowed back to 0, the tutorial. For example, if the
            // maximum is 5, 5 becomes 6 and then 0.
            startingLevel++;
            if (startingLevel > StoryValues.maxLevelAllowed)
            {
                startingLevel = 0;
            }
            SetMenuEntryText();
        }

        void StartingLevelMenuEntryBackward(object sender, PlayerIndexEventArgs e)
        {
            // From the tutorial, going back wraps to the highest allowed level.
            startingLevel--;
            if (startingLevel < 0)
            {
                startingLevel = StoryValues.maxLevelAllowed;
            }
            SetMenuEntryText();
        }

        void DifficultyMenuEntryForward(object sender, PlayerIndexEventArgs e)
        {
            // Cycles difficulty through 0..4 with the same wrap as elsewhere. The starting level
            // is then re-checked against StoryValues.maxLevelAllowed after UpdateDifficulty, and
            // reset to the tutorial if it now exceeds it.
            Options.CurrentDifficulty++;
            if ((int)Options.CurrentDifficulty > 4)
            {
                Options.CurrentDifficulty = Options.DifficultyModes.Relaxed;
            }
            Options.UpdateDifficulty();
            if (startingLevel > StoryValues.maxLevelAllowed)
            {
                startingLevel = 0;
            }
            SetMenuEntryText();
        }
        void DifficultyMenuEntryBackward(object sender, PlayerIndexEventArgs e)
        {
            // Backward counterpart: -1 wraps to Catastrophic, and the starting level is clamped
            // the same way.
            Options.CurrentDifficulty--;
            if ((int)Options.CurrentDifficulty < 0)
            {
                Options.CurrentDifficulty = Options.DifficultyModes.Catastrophic;
            }
            Options.UpdateDifficulty();
            if (startingLevel > StoryValues.maxLevelAllowed)
            {
                startingLevel = 0;
            }
            SetMenuEntryText();
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            // Uses ScreenManager.Scale as the transform, so the fixed positions such as (1200,
            // 430) are in the same scaled space as the rest of the menu.
            spriteBatch.Begin(SpriteSortMode.BackToFront, null, null, null, null, null, ScreenManager.Scale);

            if (selectedEntry == 0)
            {
                // Difficulty text is looked up by the enum's integer value in
                // Info.difficultyDescriptions.
                spriteBatch.DrawString(ScreenManager.Menufont, Info.difficultyDescriptions[(int)Options.CurrentDifficulty], new Vector2(1200, 430), Color.White);
            }
            else if (selectedEntry == 1)
            {
                spriteBatch.DrawString(ScreenManager.Menufont, "Choose where to start your Campaign. \nTutorial recommended for beginners.", new Vector2(1200, 430), Color.White);
            }
            spriteBatch.End();
        }
    }
}
