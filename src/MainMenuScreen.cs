/*
 * Builds the game's top-level menu and routes each choice to a sub-screen. The constructor first
 * refreshes the difficulty, particle and debris settings and sets up the pedia. It then stops all
 * sounds and starts the menu theme unless Options.overrideMenuMusic or Options.LockMusic is set.
 * Exit and cancel both open a confirmation box, and accepting it saves options before the game
 * closes. While Options.NumberOfPlayers is 0, the screen neither takes input nor draws.
 */
using Microsoft.Xna.Framework;
using GameStateManagement;
using Steamworks;
namespace World_Destroyers
{
    class MainMenuScreen : MenuScreen
    {
        public MainMenuScreen() : base("MainMenu")
        {
            InitializeOptionsAndData();
            PediaManager.InitializePedia();
            AudioManager.StopAllSounds();
            // The override flag is cleared right after this check, so it suppresses the theme for
            // this one construction only. LockMusic is not cleared and keeps suppressing it.
            if (!Options.overrideMenuMusic && !Options.LockMusic)
            {
                AudioManager.PlayMusic("themestest", true, true, false);
            }
            Options.overrideMenuMusic = false;
            MenuEntry PurchaseMenuEntry = new MenuEntry("Buy The Game", "Help support Bluefinch Studio.");
            MenuEntry StoryMenuEntry = new MenuEntry("Story", "Fight to defend Earth through a \n40 Level Campaign.");
            MenuEntry ArcadeMenuEntry = new MenuEntry("Arcade", "Compete or Cooperate in a variety \nof Game Modes.");
            MenuEntry InfoMenuEntry = new MenuEntry("Information", "Learn how to play the game and check \nyour high scores.");
            MenuEntry OptionsMenuEntry = new MenuEntry("Options", "Change audio and control settings.");
            MenuEntry ExitMenuEntry = new MenuEntry("Exit", "");
            SetMenuEntryText();

            PurchaseMenuEntry.Selected += PurchaseMenuEntrySelected;
            StoryMenuEntry.Selected += StoryMenuEntrySelected;
            ArcadeMenuEntry.Selected += ArcadeMenuEntrySelected;
            InfoMenuEntry.Selected += InfoMenuEntrySelected;
            OptionsMenuEntry.Selected += OptionsMenuEntrySelected;
            // Exit is wired to OnCancel, so choosing Exit and pressing cancel lead to the same
            // confirmation box.
            ExitMenuEntry.Selected += OnCancel;

            // The purchase entry exists only in demo mode and is added first, so it sits at the
            // top of the list.
            if (Options.IsDemoMode)
            {
                MenuEntries.Add(PurchaseMenuEntry);
            }
            MenuEntries.Add(StoryMenuEntry);
            MenuEntries.Add(ArcadeMenuEntry);
            MenuEntries.Add(InfoMenuEntry);
            MenuEntries.Add(OptionsMenuEntry);
            MenuEntries.Add(ExitMenuEntry);
        }
        private void SetMenuEntryText()
        {
        }

        private void InitializeOptionsAndData()
        {
            Options.UpdateDifficulty();
            Options.updateParticleSetting();
            Options.updateDebrisSetting();
        }

        private void PurchaseMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // The override is set before leaving, so the next MainMenuScreen constructor will not
            // restart the theme.
            Options.overrideMenuMusic = true;
            LoadingScreen.Load(ScreenManager, false, null, new PurchaseMenuScreen());
        }

        private void StoryMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new StoryModeMenuScreen(), null);
        }

        private void ArcadeMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new ArcadeMenuScreen(), null);
        }

        private void InfoMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new InfoMenuScreen(), null);
        }

        private void OptionsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Unlike the other sub-screens, which get null, the options screen is given the player
            // who selected it as its controlling player.
            ScreenManager.AddScreen(new OptionsMenuScreen(), e.PlayerIndex);
        }

        // When the user cancels the main menu, ask if they want to exit the game.
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            MessageBoxScreen confirmExitMessageBox = new MessageBoxScreen("Are you sure you want to exit World Destroyers?");
            confirmExitMessageBox.Accepted += ConfirmExitMessageBoxAccepted;
            ScreenManager.AddScreen(confirmExitMessageBox, playerIndex);
        }
        // Event handler for when the user selects ok on the "are you sure
        // you want to exit" message box.
        void ConfirmExitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            // Options are written before Exit, so settings changed this session are persisted.
            FileIO.SaveOptions();
            ScreenManager.Game.Exit();
        }
        public override void HandleInput(GameTime gameTime, InputState input)
        {
            // With zero players, base input handling is skipped, so the menu cannot be navigated,
            // selected or cancelled until a player is present.
            if (Options.NumberOfPlayers > 0)
            {
                base.HandleInput(gameTime, input);
            }
        }
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            SetMenuEntryText();
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
        }
        public override void Draw(GameTime gameTime)
        {
            // Mirrors HandleInput: with zero players, nothing of the menu is drawn.
            if (Options.NumberOfPlayers > 0)
            {
                base.Draw(gameTime);
            }
        }
        void DifficultyMenuEntryForward(object sender, PlayerIndexEventArgs e)
        {
            // Cycles difficulty upward through values 0..4. For example, 4 becomes 5, which
            // exceeds 4 and wraps to Relaxed. UpdateDifficulty then recomputes the values that
            // depend on it.
            Options.CurrentDifficulty++;
            if ((int)Options.CurrentDifficulty > 4)
            {
                Options.CurrentDifficulty = Options.DifficultyModes.Relaxed;
            }
            Options.UpdateDifficulty();
            SetMenuEntryText();
        }
        void DifficultyMenuEntryBackward(object sender, PlayerIndexEventArgs e)
        {
            // Cycles downward. For example, 0 becomes -1 and wraps to Catastrophic before the
            // dependent values are recomputed.
            Options.CurrentDifficulty--;
            if ((int)Options.CurrentDifficulty < 0)
            {
                Options.CurrentDifficulty = Options.DifficultyModes.Catastrophic;
            }
            Options.UpdateDifficulty();
            SetMenuEntryText();
        }
    }
}
