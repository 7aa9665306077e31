using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GameStateManagement;

namespace World_Destroyers
{
    /// <summary>
    /// Debug version of the main menu, with direct access to level selection.
    /// </summary>
    class DebugMainMenuScreen : MenuScreen
    {
        /// <summary>
        /// Saved data loads first, so scores, medals, pins and story saves are in memory before any
        /// submenu opens from here.
        /// </summary>
        public DebugMainMenuScreen()
            : base("MainMenu")
        {
            InitializeOptionsAndData();

            // Silences whatever the previous screen left playing before the theme starts, so the
            // two never overlap.
            AudioManager.StopAllSounds();

            // Only start the menu theme when no other screen has taken over the music
            if (!Options.overrideMenuMusic)
            {
                AudioManager.PlayMusic("themestest", true, true, false);
            }
            // The override lasts for one construction only. Clearing it here means the theme
            // starts again the next time this menu is built, unless the flag is set anew.
            Options.overrideMenuMusic = false;

            // Create our menu entries.
            MenuEntry playGameMenuEntry = new MenuEntry("Select Level Debug", "");
            MenuEntry buyGameMenuEntry = new MenuEntry("Buy The Game", "");
            MenuEntry storyMenuEntry = new MenuEntry("Story", "");
            MenuEntry arcadeMenuEntry = new MenuEntry("Arcade", "");
            MenuEntry informationMenuEntry = new MenuEntry("Information", "");
            MenuEntry optionsMenuEntry = new MenuEntry("Options", "");
            MenuEntry exitMenuEntry = new MenuEntry("Exit", "");

            // set the initial text
            SetMenuEntryText();

            // Hook up menu event handlers.
            playGameMenuEntry.Selected += LevelSelectMenuEntrySelected;
            buyGameMenuEntry.Selected += OuyaPurchaseMenuEntrySelected;
            storyMenuEntry.Selected += StoryMenuEntrySelected;
            arcadeMenuEntry.Selected += ArcadeMenuEntrySelected;
            informationMenuEntry.Selected += InfoMenuEntrySelected;
            optionsMenuEntry.Selected += OptionsMenuEntrySelected;
            // Exit shares the cancel path, so choosing it and backing out both go through the
            // confirmation box.
            exitMenuEntry.Selected += OnCancel;

            // Add entries to the menu.
            MenuEntries.Add(playGameMenuEntry);
            MenuEntries.Add(buyGameMenuEntry);
            MenuEntries.Add(storyMenuEntry);
            MenuEntries.Add(arcadeMenuEntry);
            MenuEntries.Add(informationMenuEntry);
            MenuEntries.Add(optionsMenuEntry);
            MenuEntries.Add(exitMenuEntry);
        }

        private void SetMenuEntryText()
        {

        }

        /// <summary>
        /// Loads scores and medals for game statistics
        /// </summary>
        private void InitializeOptionsAndData()
        {
            StoryValues.InitializeMedalPinArrays();
            FileIO.LoadRetroScores();

            FileIO.LoadHordeScores();

            FileIO.LoadSurvivalScores();

            FileIO.LoadRaceScores();

            FileIO.LoadTimeScores();

            FileIO.LoadDeathScores();

            FileIO.LoadMedalProgress();

            FileIO.LoadPinProgress();

            // Load the files and set the text
            FileIO.LoadAllStorySaveFiles();

            // Set the cached vars for difficulty setting and options
            Options.UpdateDifficulty();
        }

        #region Event Handlers

        /// <summary>
        /// Event handler for when the Select Level Debug menu entry is selected.
        /// </summary>
        void LevelSelectMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new DebugLevelSelectMenuScreen(), null);
        }

        void OuyaPurchaseMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // The other entries stack a screen on top of this one, but this goes through
            // LoadingScreen, which replaces the current screens with the purchase screen.
            LoadingScreen.Load(ScreenManager, false, null, new PurchaseMenuScreen());
        }

        void StoryMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new StoryModeMenuScreen(), null);
        }

        void ArcadeMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new ArcadeMenuScreen(), null);
        }

        void InfoMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new InfoMenuScreen(), null);
        }

        void OptionsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Only Options is tied to the player who selected it. The other submenus get null and
            // accept input from any player.
            ScreenManager.AddScreen(new OptionsMenuScreen(false), e.PlayerIndex);
        }

        /// <summary>
        /// When the user cancels the main menu, ask if they want to exit the game.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            MessageBoxScreen confirmExitMessageBox = new MessageBoxScreen("Are you sure you want to exit World Destroyers?");

            confirmExitMessageBox.Accepted += ConfirmExitMessageBoxAccepted;

            ScreenManager.AddScreen(confirmExitMessageBox, playerIndex);
        }

        /// <summary>
        /// Event handler for when the user selects ok on the "are you sure
        /// you want to exit" message box.
        /// </summary>
        void ConfirmExitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            // Reached only when the box is accepted. Dismissing it leaves the main menu open.
            ScreenManager.Game.Exit();
        }

        void DifficultyMenuEntryForward(object sender, PlayerIndexEventArgs e)
        {
            Options.CurrentDifficulty += 1;

            if ((int)Options.CurrentDifficulty > 4)
            {
                Options.CurrentDifficulty = Options.DifficultyModes.Relaxed;
            }

            Options.UpdateDifficulty();

            SetMenuEntryText();
        }

        void DifficultyMenuEntryBackward(object sender, PlayerIndexEventArgs e)
        {
            Options.CurrentDifficulty -= 1;

            if ((int)Options.CurrentDifficulty < 0)
            {
                Options.CurrentDifficulty = Options.DifficultyModes.Catastrophic;
            }

            Options.UpdateDifficulty();

            SetMenuEntryText();
        }

        #endregion
    }
}
