/*
 * Shows a pause menu over gameplay, pausing sounds and music when it activates and resuming them
 * when the player resumes or cancels. The constructor's context flags decide three things: which
 * entries appear, which warning text the Restart and Quit confirmation boxes show, and which
 * gameplay screen a confirmed restart loads. Restart, Quit and Skip Tutorial each open a
 * MessageBoxScreen whose Accepted event runs the matching confirm handler. Those handlers may take
 * deaths off the story death count and save before loading the next screens through LoadingScreen.
 * Draw adds a centred frame and a caption naming the current mission, wave or level.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using GameStateManagement;

namespace World_Destroyers
{
    /// <summary>
    /// The pause menu comes up over the top of the game,
    /// giving the player options to resume or quit.
    /// </summary>
    class PauseMenuScreen : MenuScreen
    {
        /// <summary>
        /// Per-player offsets for DrawInventory, indexed by a counter that advances once for each
        /// non-null player, so only four players can be placed.
        /// </summary>
        Vector2[] drawStatsPos = new Vector2[4];

        /// <summary>
        /// Context passed in by the gameplay screen; these fields are read again by the handlers
        /// and Draw, not only in the constructor.
        /// </summary>
        private int CurrentLevel;
        private int LevelToLoad;
        private bool IsTutorial;
        private bool IsBriefing;
        /// <summary>
        /// When set in a story game, a confirmed restart or quit subtracts one death per player
        /// from the story total and saves the file.
        /// </summary>
        private bool TakeOffDeaths;
        private bool IsGameOver;
        private bool IsBonus;

        /// <summary>
        /// When enabled, Restart reloads StoryScreen with customLevelFile and Draw shows
        /// customLevelName as the caption; the constructor overwrites both initializers, with null
        /// when no custom level is given.
        /// </summary>
        private bool isCustomLevelEnabled;
        private string customLevelName = "";
        private string customLevelFile = "";

        #region Initialization
        public override void Activate(bool instancePreserved)
        {
            // The corner positions are set only on a fresh activation; a preserved instance keeps
            // the ones it has.
            if (!instancePreserved)
            {
                // Top-left, top-right, lower-left and lower-right offsets, in the same coordinate
                // space as the ScreenManager.Scale batch.
                drawStatsPos[0] = new Vector2(20, 0);
                drawStatsPos[1] = new Vector2(1360, 0);
                drawStatsPos[2] = new Vector2(20, 600);
                drawStatsPos[3] = new Vector2(1360, 600);
            }
            // Passing false pauses the audio; the Resume handler passes true to bring it back.
            AudioManager.PauseResumeSounds(false);
            AudioManager.PauseResumeMusic(false);
            base.Activate(instancePreserved);
        }
        /// <summary>
        /// Constructor. Both levels default to -1, which the arena screens pass (no level).
        /// </summary>
        public PauseMenuScreen(int currentLevel = -1, int levelToLoad = -1, bool isTutorial = false, bool isBriefing = false, bool reverseDeaths = false, bool isGameOver = false, bool isBonus = true, bool isCustomLevel = false, string theCustomLevelName = null, string theCustomLevelFile = null)
            : base("Paused")
        {
            CurrentLevel = currentLevel;
            LevelToLoad = levelToLoad;
            IsTutorial = isTutorial;
            IsBriefing = isBriefing;
            TakeOffDeaths = reverseDeaths;
            IsGameOver = isGameOver;
            // isBonus defaults to true, so a caller that leaves it out while a story file is
            // playing gets the no-penalty bonus wording from Restart and Quit.
            IsBonus = isBonus;

            isCustomLevelEnabled = isCustomLevel;
            customLevelName = theCustomLevelName;
            customLevelFile = theCustomLevelFile;

            // Create our menu entries.
            MenuEntry ResumeGameMenuEntry = new MenuEntry("Resume Game","");
            MenuEntry skipTutorialGameMenuEntry = new MenuEntry("Skip Tutorial", "");
            MenuEntry restartGameMenuEntry = new MenuEntry("Restart", "");
            MenuEntry optionsGameMenuEntry = new MenuEntry("Options", "");
            MenuEntry quitGameMenuEntry = new MenuEntry("Quit Game", "");

            // Hook up menu event handlers.
            ResumeGameMenuEntry.Selected += ResumeGameMenuEntrySelected;
            skipTutorialGameMenuEntry.Selected += SkipTutorialMenuEntrySelected;
            restartGameMenuEntry.Selected += RestartMenuEntrySelected;
            optionsGameMenuEntry.Selected += OptionsMenuEntrySelected;
            quitGameMenuEntry.Selected += QuitGameMenuEntrySelected;

            // Add entries to the menu.
            MenuEntries.Add(ResumeGameMenuEntry);
            // Skip Tutorial is offered only in the tutorial with CurrentLevel 1; with the default
            // -1 it is hidden, matching the two TutorialScreen branches of the restart handler.
            if (IsTutorial && CurrentLevel == 1) { MenuEntries.Add(skipTutorialGameMenuEntry); }
            // During a briefing or after game over there is nothing to restart, so the menu is
            // Resume, Options, Quit.
            if (!isBriefing && !IsGameOver) { MenuEntries.Add(restartGameMenuEntry); }
            MenuEntries.Add(optionsGameMenuEntry);
            MenuEntries.Add(quitGameMenuEntry);
        }
        #endregion
        #region Handle Input
        /// <summary>
        /// Event handler for when the Resume Game menu entry is selected.
        /// </summary>
        void ResumeGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Audio is resumed before ExitScreen so the game underneath plays again as soon as
            // this screen starts leaving.
            AudioManager.PauseResumeSounds(true);
            AudioManager.PauseResumeMusic(true);
            ExitScreen();
        }
        /// <summary>
        /// Cancelling the menu (Escape, Backspace or pad B) resumes the game as Resume Game does,
        /// so the audio paused in Activate is resumed with it.
        /// </summary>
        protected override void OnCancel(PlayerIndex playerIndex)
        {
            ResumeGameMenuEntrySelected(this, new PlayerIndexEventArgs(playerIndex));
        }
        /// <summary>
        /// Event handler for when the Skip Tutorial menu entry is selected.
        /// </summary>
        void SkipTutorialMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            MessageBoxScreen messageBox = new MessageBoxScreen("Playing the tutorial is highly recommended for beginners.\nAre you sure you want to skip it?");
            messageBox.Accepted += ConfirmSkipMessageBoxAccepted;
            // With LockMusic set, the music paused by Activate is resumed while the confirmation
            // box is up.
            if (Options.LockMusic) { AudioManager.PauseResumeMusic(true); }
            ScreenManager.AddScreen(messageBox, ControllingPlayer);
        }
        /// <summary>
        /// Loads the briefing for CurrentLevel, which is 1 whenever the Skip Tutorial entry exists.
        /// </summary>
        void ConfirmSkipMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            // Skip to the next screen!
            LoadingScreen.Load(ScreenManager, true, null, new BriefingScreen(CurrentLevel));
        }
        /// <summary>
        /// Event handler for when the Restart menu entry is selected.
        /// </summary>
        void RestartMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            MessageBoxScreen messageBox;
            // The wording is picked in order: custom level, then the story death penalty, then the
            // bonus-round note, then plain text. For example, a story file on a non-bonus,
            // non-tutorial mission with reverseDeaths false gets the lost-ship warning.
            if (isCustomLevelEnabled)
            {
                messageBox = new MessageBoxScreen("Are you sure you want to restart?");
            }
            else if (Options.CurrentGameMode == Options.GameModes.Story && StoryValues.IsPlayingStoryFile && !TakeOffDeaths && !IsTutorial && !IsBonus)
            {
                messageBox = new MessageBoxScreen("Are you sure you want to restart?\nOne lost ship per player will be added\nto your total.");
            }
            else if (StoryValues.IsPlayingStoryFile && !IsBriefing && !IsTutorial && IsBonus)
            {
                messageBox = new MessageBoxScreen("Are you sure you want to restart?\nThere is no penalty for restarting bonus rounds.\nYou can try again for a better reward.");
            }
            else
            {
                messageBox = new MessageBoxScreen("Are you sure you want to restart?");
            }
            messageBox.Accepted += ConfirmRestartMessageBoxAccepted;
            ScreenManager.AddScreen(messageBox, ControllingPlayer);
        }
        void ConfirmRestartMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            // Sounds of the current round are cleared and the paused music resumed before the new
            // screen is loaded.
            AudioManager.ClearCurrentlyPlaying();
            AudioManager.PauseResumeMusic(true);
            // Custom levels and the tutorial are tested before the game mode, so a tutorial
            // started in story mode reloads TutorialScreen rather than StoryScreen.
            if (isCustomLevelEnabled)
            {
                LoadingScreen.Load(ScreenManager, true, null, new StoryScreen(CurrentLevel, false, customLevelFile));
            }
            else if (IsTutorial && CurrentLevel == -1)
            {
                LoadingScreen.Load(ScreenManager, true, null, new TutorialScreen(false));
            }
            else if (IsTutorial && CurrentLevel == 1)
            {
                LoadingScreen.Load(ScreenManager, true, null, new TutorialScreen(true));
            }
            else if (Options.CurrentGameMode == Options.GameModes.Story)
            {
                // Example: with two players and 7 story deaths, the total becomes 5 and is written
                // to the current save file before the level reloads.
                if (StoryValues.IsPlayingStoryFile && !IsBriefing && TakeOffDeaths)
                {
                    StoryValues.CurrentStoryDeaths -= Options.NumberOfPlayers;
                    FileIO.SaveStorySaveFile(StoryValues.CurrentSaveFileUsed, false);
                }
                LoadingScreen.Load(ScreenManager, true, null, new StoryScreen(CurrentLevel));
            }
            else if (Options.CurrentGameMode == Options.GameModes.Horde)
            {
                // Horde and Retro restart from LevelToLoad alone, while Race and MineSweep need
                // both CurrentLevel and LevelToLoad.
                LoadingScreen.Load(ScreenManager, true, null, new HordeScreen(LevelToLoad));
            }
            else if (Options.CurrentGameMode == Options.GameModes.Retro)
            {
                LoadingScreen.Load(ScreenManager, true, null, new RetroScreen(LevelToLoad));
            }
            else if (Options.CurrentGameMode == Options.GameModes.Race)
            {
                LoadingScreen.Load(ScreenManager, true, null, new RaceScreen(CurrentLevel, LevelToLoad));
            }
            else if (Options.CurrentGameMode == Options.GameModes.MineSweep)
            {
                LoadingScreen.Load(ScreenManager, true, null, new MineScreen(CurrentLevel, LevelToLoad));
            }
            else if (Options.CurrentGameMode == Options.GameModes.Deathmatch || Options.CurrentGameMode == Options.GameModes.PointMania || Options.CurrentGameMode == Options.GameModes.BountyBrawl)
            {
                // The three arena modes restart with no level argument, which is why they pass no
                // levels to this screen.
                LoadingScreen.Load(ScreenManager, true, null, new DeathmatchScreen());
            }
        }
        /// <summary>
        /// Event handler for when the Options menu entry is selected.
        /// </summary>
        void OptionsMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // A null controlling player lets any player drive the options screen.
            ScreenManager.AddScreen(new OptionsMenuScreen(true), null);
        }
        /// <summary>
        /// Event handler for when the Quit Game menu entry is selected.
        /// </summary>
        void QuitGameMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            MessageBoxScreen messageBox;
            // Unlike the restart text, the death warning does not check the game mode but does
            // skip game-over and bonus pauses.
            if (StoryValues.IsPlayingStoryFile && !IsBriefing && !TakeOffDeaths && !IsTutorial && !IsGameOver && !IsBonus)
            {
                messageBox = new MessageBoxScreen("Are you sure you want to quit this game?\nOne death per player will be added\nto your death total.");
            }
            else if (StoryValues.IsPlayingStoryFile && !IsBriefing && !IsTutorial && IsBonus)
            {
                messageBox = new MessageBoxScreen("Are you sure you want to quit this game?\nWhen you come back, you will be returned to the\nbonus round for another try, without penalty.");
            }
            else
            {
                messageBox = new MessageBoxScreen("Are you sure you want to quit this game?");
            }
            messageBox.Accepted += ConfirmQuitMessageBoxAccepted;
            ScreenManager.AddScreen(messageBox, ControllingPlayer);
        }
        /// <summary>
        /// Event handler for when the user selects ok on the "are you sure
        /// you want to quit" message box. This uses the loading screen to
        /// transition from the game back to the main menu screen.
        /// </summary>
        void ConfirmQuitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            // The death adjustment happens only in story mode, before the audio is touched and the
            // menus are loaded.
            if (Options.CurrentGameMode == Options.GameModes.Story)
            {
                if (StoryValues.IsPlayingStoryFile && !IsBriefing && TakeOffDeaths)
                {
                    StoryValues.CurrentStoryDeaths -= Options.NumberOfPlayers;
                    FileIO.SaveStorySaveFile(StoryValues.CurrentSaveFileUsed, false);
                }
            }
            // Without LockMusic the game's music is stopped outright; with it, the paused track is
            // resumed so it carries on into the menus.
            if (!Options.LockMusic)
            {
                AudioManager.ClearCurrentlyPlaying();
                AudioManager.StopMusic();
            }
            else
            {
                AudioManager.PauseResumeMusic(true);
            }
            
            // Demo builds go to the purchase screen; otherwise the background and main menu
            // screens are loaded together, background first.
            if (Options.IsDemoMode)
            {
                LoadingScreen.Load(ScreenManager, true, null, new PurchaseMenuScreen());
            }
            else
            {
                LoadingScreen.Load(ScreenManager, true, null, new BackgroundMenuScreen(),
                                                       new MainMenuScreen());
            }
        }
        #endregion
        #region Draw
        /// <summary>
        /// Draws the pause menu screen.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.MenufontCustom;

            // BackToFront sorting draws the frame at depth 0.01 behind the text at depth 0, all
            // under the ScreenManager.Scale transform.
            spriteBatch.Begin(SpriteSortMode.BackToFront, null, null, null, null,null, ScreenManager.Scale);

            // The origin is half the texture size, so the frame is centred on (960, 440) and fades
            // with TransitionAlpha.
            spriteBatch.Draw(PauseMenuFrameTexture, new Vector2(960, 440), null, Color.White * TransitionAlpha, 0f, new Vector2(PauseMenuFrameTexture.Width / 2, PauseMenuFrameTexture.Height / 2), 1f, SpriteEffects.None, 0.01f);
           
            string levelNumberMessage = "";
            // The caption stays empty for modes not listed here, such as Race or Deathmatch.
            if (isCustomLevelEnabled)
            {
                levelNumberMessage = customLevelName;
            }
            else if (IsTutorial)
            {
                levelNumberMessage = "Tutorial";
            }
            else if (Options.CurrentGameMode == Options.GameModes.Story)
            {
                if (CurrentLevel <= 40)
                {
                    levelNumberMessage = "Mission " + CurrentLevel;
                }
                else
                {
                    // Story levels above 40 are shown as challenges numbered from CurrentLevel
                    // minus 59; for example, level 61 shows "Challenge 2".
                    levelNumberMessage = "Challenge " + (CurrentLevel - 59);
                }
            }
            else if (Options.CurrentGameMode == Options.GameModes.Horde)
            {
                levelNumberMessage = Options.endlessModeName + " - Wave " + CurrentLevel;
            }
            else if (Options.CurrentGameMode == Options.GameModes.Retro)
            {
                levelNumberMessage = "Level " + CurrentLevel;
            }
            string difficultyMessage = Options.CurrentDifficulty.ToString();

            // The origin's X is half the measured width, so the caption is centred on x = 960.
            spriteBatch.DrawString(font, levelNumberMessage, new Vector2(960, 300), Color.White * TransitionAlpha, 0f, new Vector2(font.MeasureString(levelNumberMessage).X / 2, 0), 1f, SpriteEffects.None, 0f);
            if (Options.CurrentGameMode == Options.GameModes.Story && !IsTutorial)
            {
                // Difficulty is shown only for story missions, one line below the caption.
                spriteBatch.DrawString(font, difficultyMessage, new Vector2(960, 350), Color.White * TransitionAlpha, 0f, new Vector2(font.MeasureString(difficultyMessage).X / 2, 0), 1f, SpriteEffects.None, 0f);
            }
            
            spriteBatch.End();

            // The menu entries are drawn by base.Draw after this batch has ended.
            base.Draw(gameTime);
        }
        /// <summary>
        /// Draws each non-null player's lives, health, shields and score at that player's corner,
        /// then the weapons and ammo in columns. Health and shields use the "##" format, which
        /// rounds to a whole number and prints nothing for zero. The first six weapons fill rows
        /// 1–6 of column 0, 30 pixels apart; after the sixth, z resets and z2 becomes 1, so the
        /// seventh lands in row 1 of the column 270 pixels to the right.
        /// </summary>
        private void DrawInventory(SpriteBatch spriteBatch, SpriteFont font)
        {
            int k = 0;
            if (!IsBriefing)
            {
                foreach (Player p in PlayerManager.PlayerList)
                {
                    if (p != null)
                    {
                        spriteBatch.DrawString(font, p.PlayerName + "  L: " + p.Lives + "  HP: " + p.Health.ToString("##") + "  S: " + p.Shields.ToString("##") + "  Score: " + p.PointScore, new Vector2(10, 10) + drawStatsPos[k], Color.White);
                        int z = 0;
                        int z2 = 0;
                        foreach (InventoryWeapon c in WeaponsManager.WeaponInventory[p.PlayerIndex].weapon)
                        {
                            z++;
                            spriteBatch.DrawString(font, c.Name + " - " + c.Ammo, new Vector2(10 + 270 * z2, 10 + 30 * z) + drawStatsPos[k], Color.White, 0, Vector2.Zero, .8f, SpriteEffects.None, 0);
                            if (z == 6 && z2 == 0)
                            {
                                z = 0;
                                z2 = 1;
                            }
                        }
                        k++;
                    }
                }
            }
        }
        #endregion
    }
}
