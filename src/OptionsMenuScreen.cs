/*
 * Edits audio and control settings stored in the shared Options state. Each change is applied
 * immediately and the entry labels are refreshed. Sound and music volume clamp to
 * 0..Options.highestVolumeLevel, while the music track, the keyboard/mouse player and the toggles
 * wrap around. When opened in-game, the screen swaps the display and keyboard entries for a
 * controls entry and draws a framed title behind the menu. When opened from the main menu, it
 * lists display settings and keyboard assignment instead.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
namespace World_Destroyers
{
    class OptionsMenuScreen : MenuScreen
    {
        MenuEntry soundMenuEntry, musicMenuEntry, toggleLockMusicMenuEntry, musicToPlayMenuEntry, togglePlaceHolderOptionMenuEntry, 
            toggleKeyboardControlsMenuEntry;
        /// <summary>
        /// Holds the constructor's inGameOptions flag. It is read in Draw to decide whether the
        /// frame and title are drawn.
        /// </summary>
        bool IsIsGameOptions;
        /// <summary>
        /// Title text drawn in the in-game frame; it is also measured to center it.
        /// </summary>
        string optionsString = "Options";

        public OptionsMenuScreen(bool inGameOptions = false) : base("Options")
        {
            IsIsGameOptions = inGameOptions;
            soundMenuEntry = new MenuEntry(string.Empty, "");
            musicMenuEntry = new MenuEntry(string.Empty, "");
            // The initial text is replaced by SetMenuEntryText a few lines below.
            musicToPlayMenuEntry = new MenuEntry(Options.stringMusicToPlay, "");
            togglePlaceHolderOptionMenuEntry = new MenuEntry(string.Empty, "");
            toggleLockMusicMenuEntry = new MenuEntry(string.Empty, "");
            toggleKeyboardControlsMenuEntry = new MenuEntry(string.Empty, "Set which player is using the keyboard/mouse.");

            MenuEntry displayMenuEntry = new MenuEntry("Display Settings", "");
            MenuEntry controlsMenuEntry = new MenuEntry("View Controls", "");
            MenuEntry backMenuEntry = new MenuEntry("Back", "");
            // All entry fields are created by this point, so SetMenuEntryText can assign every
            // label without a null entry.
            SetMenuEntryText();

            soundMenuEntry.Selected += SoundMenuEntryForward;
            soundMenuEntry.Forward += SoundMenuEntryForward;
            soundMenuEntry.Backward += SoundMenuEntryBackward;
            musicMenuEntry.Selected += MusicMenuEntryForward;
            musicMenuEntry.Forward += MusicMenuEntryForward;
            musicMenuEntry.Backward += MusicMenuEntryBackward;
            musicToPlayMenuEntry.Selected += MusicToPlayMenuEntryForward;
            musicToPlayMenuEntry.Forward += MusicToPlayMenuEntryForward;
            musicToPlayMenuEntry.Backward += MusicToPlayMenuEntryBackward;
            toggleLockMusicMenuEntry.Selected += ToggleLockMusicMenuEntrySelected;
            toggleLockMusicMenuEntry.Forward += ToggleLockMusicMenuEntrySelected;
            toggleLockMusicMenuEntry.Backward += ToggleLockMusicMenuEntrySelected;
            togglePlaceHolderOptionMenuEntry.Selected += ToggleHUDOnPickupMenuEntrySelected;
            togglePlaceHolderOptionMenuEntry.Forward += ToggleHUDOnPickupMenuEntrySelected;
            togglePlaceHolderOptionMenuEntry.Backward += ToggleHUDOnPickupMenuEntrySelected;
            toggleKeyboardControlsMenuEntry.Selected += ToggleKeyboardControlsMenuEntryForward;
            toggleKeyboardControlsMenuEntry.Forward += ToggleKeyboardControlsMenuEntryForward;
            toggleKeyboardControlsMenuEntry.Backward += ToggleKeyboardControlsMenuEntryBackward;

            displayMenuEntry.Selected += DisplayMenuEntrySelected;
            controlsMenuEntry.Selected += ControlsMenuEntrySelected;
            backMenuEntry.Selected += OnCancel;

            MenuEntries.Add(soundMenuEntry);
            MenuEntries.Add(musicMenuEntry);
            MenuEntries.Add(musicToPlayMenuEntry);
            MenuEntries.Add(toggleLockMusicMenuEntry);
            // The entry list depends on context: in-game adds only the controls viewer, otherwise
            // display settings and keyboard assignment are added.
            if (inGameOptions)
            {
                MenuEntries.Add(controlsMenuEntry);
            }
            else
            {
                MenuEntries.Add(displayMenuEntry);
                MenuEntries.Add(toggleKeyboardControlsMenuEntry);
            }
            MenuEntries.Add(backMenuEntry);
        }
        void SetMenuEntryText()
        {
            soundMenuEntry.Text = "Sound Volume: " + Options.soundVolumeLevel;

            musicMenuEntry.Text = "Music Volume: " + Options.musicVolumeLevel;

            musicToPlayMenuEntry.Text = "Music Track: " + Options.stringMusicToPlay;
            if (Options.LockMusic)
            {
                toggleLockMusicMenuEntry.Text = "Music Lock: On";
            }
            else
            {
                toggleLockMusicMenuEntry.Text = "Music Lock: Off";
            }
            if (Options.PlaceHolderOption)
            {
                togglePlaceHolderOptionMenuEntry.Text = "Awesomeness Detection: On";
            }
            else
            {
                togglePlaceHolderOptionMenuEntry.Text = "Awesomeness Detection: Off";
            }
            // -1 means disabled and 0..3 is a zero-based player index. The label is one-based, so
            // 0 shows "Player1" and 3 shows "Player4".
            if (Options.IsKeyboardMouseEnabled == -1)
            {
                toggleKeyboardControlsMenuEntry.Text = "Keyboard/Mouse: Disabled";
            }
            else if (Options.IsKeyboardMouseEnabled >= 0)
            {
                int Player = Options.IsKeyboardMouseEnabled + 1;
                toggleKeyboardControlsMenuEntry.Text = "Keyboard/Mouse: Player" + Player;
            }
        }
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.MenufontCustom;
            // The frame and title use their own sprite batch, which ends before base.Draw, so the
            // menu entries are drawn over them.
            if (IsIsGameOptions)
            {
                spriteBatch.Begin(SpriteSortMode.BackToFront, null, null, null, null, null, ScreenManager.Scale);
                // The origin is half the texture size, so the frame is centered on (960, 440)
                // rather than placed by its corner.
                spriteBatch.Draw(PauseMenuFrameTexture, new Vector2(960, 440), null, Color.White, 0, new Vector2(PauseMenuFrameTexture.Width / 2, PauseMenuFrameTexture.Height / 2), 1f, SpriteEffects.None, 0.01f);
                // Centered horizontally on x=960 by taking half the measured width as origin. The
                // title fades with TransitionAlpha, while the frame stays fully opaque.
                spriteBatch.DrawString(font, optionsString, new Vector2(960, 330), Color.White * TransitionAlpha, 0, new Vector2(font.MeasureString(optionsString).X / 2, 0), 1.2f, SpriteEffects.None, 0);
                spriteBatch.End();
            }
            base.Draw(gameTime); 
        }
        void SoundMenuEntryForward(object sender, PlayerIndexEventArgs e)
        {
            // Volume clamps at the top instead of wrapping, so repeated presses stay at
            // highestVolumeLevel.
            Options.soundVolumeLevel++;
            if (Options.soundVolumeLevel > Options.highestVolumeLevel)
            {
                Options.soundVolumeLevel = Options.highestVolumeLevel;
            }
            SetMenuEntryText();
        }
        void SoundMenuEntryBackward(object sender, PlayerIndexEventArgs e)
        {
            // Clamps at 0, so backing past silence keeps it at 0.
            Options.soundVolumeLevel--;
            if (Options.soundVolumeLevel < 0)
            {
                Options.soundVolumeLevel = 0;
            }
            SetMenuEntryText();
        }
        void MusicMenuEntryForward(object sender, PlayerIndexEventArgs e)
        {
            // Applies the new music volume immediately, after clamping it to the same
            // 0..highestVolumeLevel range as sound, then calls PauseResumeMusic(true).
            Options.musicVolumeLevel++;
            if (Options.musicVolumeLevel > Options.highestVolumeLevel)
            {
                Options.musicVolumeLevel = Options.highestVolumeLevel;
            }
            AudioManager.SetMusicVolume();
            SetMenuEntryText();
            AudioManager.PauseResumeMusic(true);
        }
        void MusicMenuEntryBackward(object sender, PlayerIndexEventArgs e)
        {
            Options.musicVolumeLevel--;
            if (Options.musicVolumeLevel < 0)
            {
                Options.musicVolumeLevel = 0;
            }
            AudioManager.SetMusicVolume();
            SetMenuEntryText();
            AudioManager.PauseResumeMusic(true);
        }
        void MusicToPlayMenuEntryForward(object sender, PlayerIndexEventArgs e)
        {
            // Cycles the track enum from Themestest through Briefing and wraps back to Themestest.
            // SetMenuEntryText runs after updateMusicPlayingOption, and it reads
            // Options.stringMusicToPlay rather than the enum.
            Options.enumMusicToPlay++;
            if ((int)Options.enumMusicToPlay > (int)(Options.musicName.Briefing))
            {
                Options.enumMusicToPlay = Options.musicName.Themestest;
            }
            AudioManager.updateMusicPlayingOption();
            SetMenuEntryText();
        }
        void MusicToPlayMenuEntryBackward(object sender, PlayerIndexEventArgs e)
        {
            // Going back from the first value, -1 wraps to Briefing.
            Options.enumMusicToPlay--;
            if ((int)Options.enumMusicToPlay < 0)
            {
                Options.enumMusicToPlay = Options.musicName.Briefing;
            }
            AudioManager.updateMusicPlayingOption();
            SetMenuEntryText();
        }
        void ToggleLockMusicMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // MainMenuScreen's constructor reads this flag and skips starting its theme while it
            // is on.
            Options.LockMusic = !Options.LockMusic;
            SetMenuEntryText();
        }
        void ToggleHUDOnPickupMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            Options.PlaceHolderOption = !Options.PlaceHolderOption;
            SetMenuEntryText();
        }
        void ToggleKeyboardControlsMenuEntryForward(object sender, PlayerIndexEventArgs e)
        {
            // Cycles -1, 0, 1, 2, 3 and back to -1. For example, 3 becomes 4, which exceeds 3 and
            // wraps to -1 (disabled).
            Options.IsKeyboardMouseEnabled++;
            if (Options.IsKeyboardMouseEnabled > 3)
            {
                Options.IsKeyboardMouseEnabled = -1;
            }
            SetMenuEntryText();
        }
        void ToggleKeyboardControlsMenuEntryBackward(object sender, PlayerIndexEventArgs e)
        {
            // Reverse cycle: -1 becomes -2, which is below -1 and wraps to 3.
            Options.IsKeyboardMouseEnabled--;
            if (Options.IsKeyboardMouseEnabled < -1)
            {
                Options.IsKeyboardMouseEnabled = 3;
            }
            SetMenuEntryText();
        }
        void ControlsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Reached only from the in-game variant, since the controls entry is added only there.
            ScreenManager.AddScreen(new InstructionMenuScreen(false), null);
        }
        void DisplayMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Reached only outside a game, since the display entry is added only there.
            ScreenManager.AddScreen(new DisplayMenuScreen(), null);
        }
    }
}
