/*
 * Builds the level-select menu and fills its entries from the static mode, which is story levels,
 * challenges or custom levels. It marks each visible entry with the pin or medal earned on the
 * current difficulty. It also shows a mission panel for the highlighted entry: the difficulty,
 * instruction text, lives, type, abilities and weapon icons. Each frame, Update turns the
 * highlighted entry index into CurrentLevel and CurrentMarker; CurrentMarker is the shared index
 * into InstructionText and the Info tables, offset by 59 for challenges. Left and right presses
 * cycle the difficulty and rebuild the entries. Choosing an entry launches a BriefingScreen
 * through LoadingScreen.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using GameStateManagement;

namespace World_Destroyers
{
    /// <summary>
    /// Field initializers run before the constructor body, so backMenuEntry and the arrays already
    /// exist when the constructor calls SetAvailableLevels, which happens before Activate.
    /// </summary>
    class LevelSelectMenuScreen : MenuScreen
    {
        /// <summary>
        /// Static, so every instance shares one mode, and the constructor overwrites it each time a
        /// screen is built. The initializer value only matters until the first construction.
        /// </summary>
        public static Modes currentMode = Modes.Challenge;
        public enum Modes { Story, Challenge, Custom};

        /// <summary>
        /// 1-based position of the highlighted level entry, or 0 while Back is highlighted; mission
        /// info is drawn only when it is 1 or more.
        /// </summary>
        int CurrentLevel = 0;
        /// <summary>
        /// Index into InstructionText and the Info text tables: the level number for story, and 59
        /// plus the challenge number for challenges, e.g. Challenge 2 gives 61.
        /// </summary>
        int CurrentMarker = 0;
        /// <summary>
        /// Offset from a challenge number to its marker slot, so challenges 1 to 6 use slots 60 to
        /// 65.
        /// </summary>
        const int challengeMarker = 59;

        /// <summary>
        /// Weapon codes for the current marker, split on spaces by UpdateAvailableWeapons; each
        /// stays null until a level entry has been highlighted once.
        /// </summary>
        string[] GunsAvailable;
        string[] LasersAvailable;
        string[] MissilesAvailable;
        string[] BotsAvailable;
        string[] SupersAvailable;

        /// <summary>
        /// Static, so they are shared by all instances; Activate reassigns them from Resources each
        /// time a screen is activated without a preserved instance.
        /// </summary>
        static Texture2D MGOverlayTexture;
        static Texture2D GGOverlayTexture;
        static Texture2D SpreadOverlayTexture;
        static Texture2D BasicLaserOverlayTexture;
        static Texture2D PlasmaOverlayTexture;
        static Texture2D DisruptorOverlayTexture;
        static Texture2D BasicMissileOverlayTexture;
        static Texture2D HomingOverlayTexture;
        static Texture2D SwarmOverlayTexture;
        static Texture2D MineOverlayTexture;
        static Texture2D MagMineOverlayTexture;
        static Texture2D TurretOverlayTexture;
        static Texture2D NukeOverlayTexture;
        static Texture2D DFlowerOverlayTexture;
        static Texture2D VortexOverlayTexture;

        /// <summary>
        /// Pin textures mark cleared levels on the pin-based difficulties; the three medal textures
        /// feed the animations drawn on Genuine.
        /// </summary>
        Texture2D easyPinTexture;
        Texture2D normalPinTexture;
        Texture2D destructPinTexture;
        Texture2D cataPinTexture;
        Texture2D bronzeMedalTexture;
        Texture2D silverMedalTexture;
        Texture2D goldMedalTexture;

        ContentManager content;

        /// <summary>
        /// Runs on every activation: it resets the text and selection state, and only loads
        /// textures and starts the medal animations when the instance was not preserved.
        /// </summary>
        public override void Activate(bool instancePreserved)
        {
            // Instruction text is rebuilt from scratch each time, so no edits to InstructionText
            // survive reactivation.
            InitializeText();

            // Both indices start at 0 (the Back state) until the next Update reads the highlighted
            // entry, so UpdateAvailableWeapons does nothing here.
            CurrentLevel = 0;
            CurrentMarker = 0;
            UpdateAvailableWeapons();
            // Textures and animations are set only on a fresh instance; a preserved one keeps what
            // it already holds.
            if (!instancePreserved)
            {
                
                // Creates the ContentManager only once per instance; the textures themselves come
                // from the shared Resources fields, not from this manager.
                if (content == null)
                {
                    content = new ContentManager(ScreenManager.Game.Services, "Content");

                }


                MGOverlayTexture = Resources.MGOverlayTexture;
                GGOverlayTexture = Resources.GGOverlayTexture;

                SpreadOverlayTexture = Resources.SpreadOverlayTexture;

                BasicLaserOverlayTexture = Resources.BasicLaserOverlayTexture;
                PlasmaOverlayTexture = Resources.PlasmaOverlayTexture;
                DisruptorOverlayTexture = Resources.DisruptorOverlayTexture;

                BasicMissileOverlayTexture = Resources.BasicMissileOverlayTexture;
                HomingOverlayTexture = Resources.HomingOverlayTexture;
                SwarmOverlayTexture = Resources.SwarmOverlayTexture;
                NukeOverlayTexture = Resources.NukeOverlayTexture;
                DFlowerOverlayTexture = Resources.DFlowerOverlayTexture;
                VortexOverlayTexture = Resources.VortexOverlayTexture;

                MineOverlayTexture = Resources.MineOverlayTexture;
                MagMineOverlayTexture = Resources.MagMineOverlayTexture;
                TurretOverlayTexture = Resources.TurretOverlayTexture;
                

                easyPinTexture = Resources.easyPinTexture;
                normalPinTexture = Resources.normalPinTexture;
                destructPinTexture = Resources.destructPinTexture;
                cataPinTexture = Resources.cataPinTexture;
                bronzeMedalTexture = Resources.bronzeMedalTexture;
                silverMedalTexture = Resources.silverMedalTexture;
                goldMedalTexture = Resources.goldMedalTexture;

                // All three medal animations get the same settings and differ only in texture;
                // Update advances them each frame and DrawMedalsAndPins draws them.
                bronzeAnimation.Initialize(bronzeMedalTexture, (Vector2.Zero),
                    new Vector2(128, 128), 256, 256, 30, 30, -1, -1, Color.White, 0.2f, true, 0.1f, 8);

                silverAnimation.Initialize(silverMedalTexture, (Vector2.Zero),
                    new Vector2(128, 128), 256, 256, 30, 30, -1, -1, Color.White, 0.2f, true, 0.1f, 8);

                goldAnimation.Initialize(goldMedalTexture, (Vector2.Zero),
                    new Vector2(128, 128), 256, 256, 30, 30, -1, -1, Color.White, 0.2f, true, 0.1f, 8);

            }
            
            // The base activation runs after this screen has set up its own state.
            base.Activate(instancePreserved);
        }

        /// <summary>
        /// Slots 1 to 40 hold story entries and slots 1 to 6 hold challenge entries; slot 0 is
        /// never filled. Custom entries are not stored here.
        /// </summary>
        private MenuEntry[] LevelMenuEntries = new MenuEntry[89];
        /// <summary>
        /// Always appended last by SetAvailableLevels, so the last index of MenuEntries is Back;
        /// Update relies on this to spot it.
        /// </summary>
        private MenuEntry backMenuEntry = new MenuEntry("Back", "");


        /// <summary>
        /// Indexed by CurrentMarker, so it needs slots up to 65 for the last challenge.
        /// </summary>
        private string[] InstructionText = new string[89];

        Animation bronzeAnimation = new Animation();
        Animation silverAnimation = new Animation();
        Animation goldAnimation = new Animation();

        /// <summary>
        /// The mode must be set before SetAvailableLevels runs, because the entry list depends on
        /// it.
        /// </summary>
        public LevelSelectMenuScreen(Modes modeToApply = Modes.Story) : base("Level Select")
        {
            currentMode = modeToApply;
            SetAvailableLevels();
            // Back is wired once here; it is not recreated when the list is rebuilt, so it keeps
            // this one handler.
            backMenuEntry.Selected += OnCancel;
        }

        /// <summary>
        /// Holds 1 or 0 per challenge number, filled for indices 1 to 6 each time the challenge
        /// list is built.
        /// </summary>
        int[] levelUnlocked = new int[20];


        /// <summary>
        /// Rebuilds MenuEntries for the current mode and, in story mode, the current difficulty. It
        /// is called from the constructor and again after each difficulty change.
        /// </summary>
        private void SetAvailableLevels()
        {
            // Clearing first lets repeated calls replace the list instead of adding to it.
            MenuEntries.Clear();

            // Stays 40 unless a story scan finds an unplayed slot; challenge and custom modes
            // never change it, so the selection clamp below only matters for them at index 40 or
            // above.
            int numberOfLevels = 40;

            if (currentMode == Modes.Story)
            {
                // Each difficulty reads row 0 of its own progress array. The first slot holding 0
                // becomes the level count, so every cleared level plus the first uncleared one is
                // listed. For example, slots 1 to 5 nonzero and slot 6 zero gives Levels 1 to 6.
                switch (Options.CurrentDifficulty)
                {

                    case Options.DifficultyModes.Relaxed:
                        for (int i = 1; i < 40; i++)
                        {
                            if (StoryValues.StoryPinProgressEasyArray[0][i] == 0)
                            {
                                numberOfLevels = i;
                                break;
                            }
                        }

                        break;
                    case Options.DifficultyModes.Challenging:
                        for (int i = 1; i < 40; i++)
                        {
                            if (StoryValues.StoryPinProgressNormalArray[0][i] == 0)
                            {
                                numberOfLevels = i;
                                break;
                            }
                        }
                        break;
                        case Options.DifficultyModes.Genuine:
                        // Genuine is the only difficulty that reads the medal array instead of a
                        // pin array; any nonzero medal value counts as cleared.
                        for (int i = 1; i < 40; i++)
                        {
                            if (StoryValues.StoryMedalProgressArray[0][i] == 0)
                            {
                                numberOfLevels = i;
                                break;
                            }
                        }
                        break;
                        case Options.DifficultyModes.Destructive:
                        for (int i = 1; i < 40; i++)
                        {
                            if (StoryValues.StoryPinProgressDestructArray[0][i] == 0)
                            {
                                numberOfLevels = i;
                                break;
                            }
                        }
                        break;
                        case Options.DifficultyModes.Catastrophic:
                        for (int i = 1; i < 40; i++)
                        {
                            if (StoryValues.StoryPinProgressCataArray[0][i] == 0)
                            {
                                numberOfLevels = i;
                                break;
                            }
                        }
                        break;
                }

                // Demo mode caps the list at Level 7, even if more progress is recorded.
                if (numberOfLevels > 7 && Options.IsDemoMode)
                {
                    numberOfLevels = 7;
                }

                // Entry text must stay "Level n", because LevelMenuEntrySelected parses the number
                // after the space.
                for (int i = 1; i <= numberOfLevels; i++)
                {
                    LevelMenuEntries[i] = new MenuEntry("Level " + i, "");
                    LevelMenuEntries[i].Selected += LevelMenuEntrySelected;
                    MenuEntries.Add(LevelMenuEntries[i]);
                }
            }
            else if (currentMode == Modes.Challenge)
            {
                // All six challenges are always listed; a locked one is still selectable but shows
                // a warning instead of starting.
                for (int i = 1; i <= 6; i++)
                {
                    // A negative unlock value means the challenge needs no achievement.
                    // Short-circuit evaluation keeps that negative value from ever being used as
                    // an AchievementList index.
                    if (UnlockValues.ChallengeUnlockArray[i] < 0 || AchievementManager.AchievementList[UnlockValues.ChallengeUnlockArray[i]].isAcheived)
                    {
                        levelUnlocked[i] = 1;
                    }
                    else
                    {
                        levelUnlocked[i] = 0;
                    }
                    // The "Challenge n" text is parsed the same way as "Level n" when the entry is
                    // chosen.
                    LevelMenuEntries[i] = new MenuEntry("Challenge " + i, "");
                    LevelMenuEntries[i].Selected += LevelMenuEntrySelected;
                    MenuEntries.Add(LevelMenuEntries[i]);
                }
            }
            else if (currentMode == Modes.Custom)
            {
                foreach (LevelEntry item in CustomLevelManager.LevelEntryList)
                {
                    // The file path goes in the description, which LevelMenuEntrySelected reads
                    // back as the path to load.
                    MenuEntry newCustomLevel = new MenuEntry(item.LevelName, item.FilePath);
                    
                    newCustomLevel.Selected += LevelMenuEntrySelected;
                    MenuEntries.Add(newCustomLevel);
                }
            }
            // Back goes last in every mode; Update treats the last index as Back.
            MenuEntries.Add(backMenuEntry);
            // Keeps the selection valid after a rebuild shrinks the list. In story mode an index
            // at or past numberOfLevels, which includes Back, moves to the last level entry: with
            // 6 levels, index 6 becomes 5.
            if (selectedEntry >= numberOfLevels)
            {
                selectedEntry = numberOfLevels - 1;
            }
        }

        /// <summary>
        /// Handles every level, challenge and custom entry. Challenge locking depends on
        /// CurrentMarker, so this relies on Update having already matched it to the chosen entry.
        /// </summary>
        void LevelMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // CurrentMarker minus 59 gives the challenge number back, e.g. marker 62 checks
            // levelUnlocked[3].
            if (currentMode == Modes.Challenge && levelUnlocked[CurrentMarker - challengeMarker] == 0)
            {
                MessageBoxScreen messagebox = new MessageBoxScreen("This challenge is currently locked.", MessageBoxScreen.AlertLevel.Warning);
                ScreenManager.AddScreen(messagebox, null);
            }
            else if (currentMode == Modes.Custom)
            {
                // The description holds the custom level's file path; the -1 level number passed
                // below goes with that path.
                var levelPath = ((MenuEntry)sender).Description;
                // A custom mission belongs to no story file, so it must not update one.
                StoryValues.IsPlayingStoryFile = false;
                LoadingScreen.Load(ScreenManager, true, null, new BriefingScreen(-1, levelPath));
            }
            else
            {
                // Story and challenge levels need at least one player; otherwise a warning box is
                // shown and nothing loads.
                if (Options.NumberOfPlayers > 0)
                {
                    StoryValues.IsPlayingStoryFile = false;
                    // Takes the word after the first space, so "Level 12" gives 12 and "Challenge
                    // 3" gives 3.
                    int playLevel = Convert.ToInt32(((MenuEntry)sender).Text.Split(' ')[1]);
                    // Challenges are loaded by marker number, so Challenge 3 becomes level 62.
                    if (currentMode == Modes.Challenge)
                    {
                        playLevel += challengeMarker;
                    }
                    // Info text is reinitialized before the briefing is built for the chosen
                    // level.
                    Info.InitializeText();

                    LoadingScreen.Load(ScreenManager, true, null, new BriefingScreen(playLevel));
                }
                else
                {
                    MessageBoxScreen noPlayers = new MessageBoxScreen("You must have at least 1 player to start!", MessageBoxScreen.AlertLevel.Warning);
                    ScreenManager.AddScreen(noPlayers,null);

                }
            }
        }
        /// <summary>
        /// Updates the selection-derived state, the weapon lists and the medal animations, then
        /// lets the base menu handle input before acting on left or right presses.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {

            // The last entry is always Back, so any lower index is a level entry.
            if (selectedEntry < MenuEntries.Count - 1)
            {
                // Entries are 0-based and levels 1-based: index 0 is Level 1 or Challenge 1.
                CurrentLevel = selectedEntry + 1;
                if (currentMode == Modes.Story)
                {
                    CurrentMarker = 0;
                }
                else if (currentMode == Modes.Challenge)
                {
                    CurrentMarker = challengeMarker;
                }
                else if (currentMode == Modes.Custom)
                {
                    CurrentMarker = 0;
                }
                // Adds the mode offset: story Level 4 gives marker 4 and Challenge 4 gives 63.
                // Custom entries use their plain position, but their mission info is never drawn.
                CurrentMarker += CurrentLevel;
            }
            else
            {
                // Zero on Back makes Draw skip the mission panel and leaves the weapon arrays as
                // they were.
                CurrentLevel = 0;
                CurrentMarker = 0;
            }

            // Runs every frame, so the weapon lists always follow the current marker before Draw
            // uses them.
            UpdateAvailableWeapons();
            bronzeAnimation.Update(gameTime);
            silverAnimation.Update(gameTime);
            goldAnimation.Update(gameTime);
            // The base menu runs after the selection state has been computed; the pressedLeft and
            // pressedRight flags handled below come from the inherited MenuScreen.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);
            // Each flag is cleared as soon as it is handled, so one press changes the difficulty
            // by exactly one step.
            if (pressedLeft)
            {
                pressedLeft = false;
                Options.CurrentDifficulty--;
                // Wraps around, so going left from Relaxed lands on Catastrophic and going right
                // from Catastrophic lands on Relaxed. The wrapped difficulty is the one applied.
                if (Options.CurrentDifficulty < Options.DifficultyModes.Relaxed)
                {
                    Options.CurrentDifficulty = Options.DifficultyModes.Catastrophic;
                }
                // The new difficulty is applied before the list is rebuilt, because the story scan
                // reads the progress array for that difficulty.
                Options.UpdateDifficulty();
                SetAvailableLevels();
                AudioManager.PlaySound("menuSelect1", true);
            }
            else if (pressedRight)
            {
                // Same as the left press in the other direction, wrapping from Catastrophic back
                // to Relaxed.
                pressedRight = false;
                Options.CurrentDifficulty++;
                if (Options.CurrentDifficulty > Options.DifficultyModes.Catastrophic)
                {
                    Options.CurrentDifficulty = Options.DifficultyModes.Relaxed;
                }
                Options.UpdateDifficulty();
                SetAvailableLevels();
                AudioManager.PlaySound("menuSelect1", true);
            }




        }

        /// <summary>
        /// Splits each space-separated Info entry for the current marker into weapon codes. An
        /// empty entry splits into one empty string, which DrawMissionInfo checks through element
        /// 0.
        /// </summary>
        private void UpdateAvailableWeapons()
        {
            // Skipped on Back, so the arrays keep their last values instead of reading marker 0.
            if (CurrentLevel >= 1)
            {
                GunsAvailable = Info.GunsText[CurrentMarker].Split(' ');
                LasersAvailable = Info.LasersText[CurrentMarker].Split(' ');
                MissilesAvailable = Info.MissilesText[CurrentMarker].Split(' ');
                BotsAvailable = Info.BotsText[CurrentMarker].Split(' ');
                SupersAvailable = Info.SupersText[CurrentMarker].Split(' ');
            }
        }

        /// <summary>
        /// Draws the base menu first, then a second batch of extras under the screen scale: symbol
        /// hints, pins and medals, and the mission panel.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
            SpriteFont font = ScreenManager.SymbolFont;
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // FrontToBack sorting orders sprites by their layer depth values, 0.1 for pins and
            // icons, instead of by the order of the calls.
            spriteBatch.Begin(SpriteSortMode.FrontToBack, null,null,
                null,null,null,ScreenManager.Scale);

            
            // These strings use the symbol font at fixed positions, faded with the screen
            // transition.
            spriteBatch.DrawString(font, "< >", new Vector2(750, 380),
                Color.White * TransitionAlpha);
            spriteBatch.DrawString(font, "- \n/", new Vector2(385, 570),
                Color.White * TransitionAlpha);

            DrawMedalsAndPins(spriteBatch);

            // The mission panel needs a highlighted level (not Back) and is never drawn for custom
            // levels.
            if (CurrentLevel >= 1 && currentMode != Modes.Custom)
            {
                DrawMissionInfo(spriteBatch);
            }


            


            spriteBatch.End();
        }

        /// <summary>
        /// Draws a pin or medal beside each visible entry whose progress slot on the current
        /// difficulty is set, reading the row for the current number of players.
        /// </summary>
        private void DrawMedalsAndPins(SpriteBatch spriteBatch)
        {
            // j is the level number and i is its entry index. Because i must also be at least
            // firstMenuOptionToDisplay, the first pass is skipped and entries first to last get
            // marks. With first 0 and last 4, j runs 1 to 5 and marks entries 0 to 4.
            for (int j = firstMenuOptionToDisplay; j <= (lastMenuOptionToDisplay +1); j++)
            {
                int i = j - 1;
                // Challenge progress sits at slot 59 plus the challenge number, so Challenge 1
                // reads slot 60.
                int showChallenge = 0;
                if (currentMode == Modes.Challenge)
                {
                    showChallenge = challengeMarker;
                }
                // The medal row length bounds j for every difficulty, and j greater than 0 keeps i
                // from going below 0.
                if (j > 0 && j < StoryValues.StoryMedalProgressArray[Options.NumberOfPlayers].Length && i >= firstMenuOptionToDisplay)
                {
                    switch (Options.CurrentDifficulty)
                    {
                        case Options.DifficultyModes.Relaxed:
                            if (StoryValues.StoryPinProgressEasyArray[Options.NumberOfPlayers][j + showChallenge] == 1)
                            {
                                // Each pin sits 60 pixels left of its entry and 5 down, centred on
                                // its origin and drawn at 4% of its size.
                                spriteBatch.Draw(easyPinTexture, (MenuEntries[i].Position + new Vector2(-60, 5)),
                                    null, Color.White, 0f, new Vector2(easyPinTexture.Width / 2, easyPinTexture.Height / 2), .04f, SpriteEffects.None, 0.1f);
                            }
                            break;
                        case Options.DifficultyModes.Challenging:
                            if (StoryValues.StoryPinProgressNormalArray[Options.NumberOfPlayers][j + showChallenge] == 1)
                            {
                                spriteBatch.Draw(normalPinTexture, (MenuEntries[i].Position + new Vector2(-60, 5)),
                                    null, Color.White, 0f, new Vector2(normalPinTexture.Width / 2, normalPinTexture.Height / 2), .04f, SpriteEffects.None, 0.1f);
                            }
                            break;
                        case Options.DifficultyModes.Genuine:
                            // On Genuine the medal value picks the animation: 1 is bronze, 2
                            // silver, 3 gold. Any other value draws nothing.
                            if (StoryValues.StoryMedalProgressArray[Options.NumberOfPlayers][j + showChallenge] == 1)
                            {
                                bronzeAnimation.DrawSimple(spriteBatch, MenuEntries[i].Position + new Vector2(-60, 5));
                            }
                            else if (StoryValues.StoryMedalProgressArray[Options.NumberOfPlayers][j + showChallenge] == 2)
                            {
                                silverAnimation.DrawSimple(spriteBatch, MenuEntries[i].Position + new Vector2(-60, 5));
                            }
                            else if (StoryValues.StoryMedalProgressArray[Options.NumberOfPlayers][j + showChallenge] == 3)
                            {
                                goldAnimation.DrawSimple(spriteBatch, MenuEntries[i].Position + new Vector2(-60, 5));
                            }
                            break;
                        case Options.DifficultyModes.Destructive:
                            if (StoryValues.StoryPinProgressDestructArray[Options.NumberOfPlayers][j + showChallenge] == 1)
                            {
                                spriteBatch.Draw(destructPinTexture, (MenuEntries[i].Position + new Vector2(-60, 5)),
                                    null, Color.White, 0f, new Vector2(destructPinTexture.Width / 2, destructPinTexture.Height / 2), .04f, SpriteEffects.None, 0.1f);
                            }
                            break;
                        case Options.DifficultyModes.Catastrophic:
                            if (StoryValues.StoryPinProgressCataArray[Options.NumberOfPlayers][j + showChallenge] == 1)
                            {
                                spriteBatch.Draw(cataPinTexture, (MenuEntries[i].Position + new Vector2(-60, 5)),
                                    null, Color.White, 0f, new Vector2(cataPinTexture.Width / 2, cataPinTexture.Height / 2), .04f, SpriteEffects.None, 0.1f);
                            }
                            break;
                    }
                }
            }
        }


        /// <summary>
        /// Lays out the mission panel for CurrentMarker: the difficulty line, instruction or lock
        /// text, lives, type, abilities, and two columns of weapon icons.
        /// </summary>
        private void DrawMissionInfo(SpriteBatch spriteBatch)
        {
            SpriteFont font = ScreenManager.MenufontCustom;
            // The difficulty description is looked up by the enum's integer value, so
            // difficultyDescriptions must follow the enum order.
            spriteBatch.DrawString(ScreenManager.Menufont, "Difficulty: " + Options.CurrentDifficulty.ToString() + " - " +
                Info.difficultyDescriptions[(int)Options.CurrentDifficulty], new Vector2(880, 400),
                Color.White * TransitionAlpha);


            // A challenge is locked only when its unlock value is 0 or more, so the achievement
            // index used below is never negative.
            if (currentMode == Modes.Challenge && levelUnlocked[CurrentMarker - challengeMarker] == 0)
            {
                spriteBatch.DrawString(ScreenManager.Menufont, "Complete this achievement to unlock this challenge: \n" +
                AchievementManager.AchievementList[
                    UnlockValues.ChallengeUnlockArray[CurrentMarker - challengeMarker]
                    ].achievementName
                   , new Vector2(800, 480),
                Color.LightPink * TransitionAlpha);
            }
            else if (currentMode != Modes.Custom)
            {
                // Markers without text show an empty string, since InitializeText fills every slot
                // with "" first.
                spriteBatch.DrawString(ScreenManager.Menufont, InstructionText[CurrentMarker], new Vector2(800, 480),
                  Color.White * TransitionAlpha);
            }

            // A lives value of "99" hides the lives line.
            if (Info.LivesText[CurrentMarker] != "99")
            {
                spriteBatch.DrawString(font, "Lives:", new Vector2(800, 600), Color.Aqua * TransitionAlpha,
                    0, Vector2.Zero, 1.2f, SpriteEffects.None, 0);
                spriteBatch.DrawString(font, Info.LivesText[CurrentMarker], new Vector2(923, 603),
                    Color.White * TransitionAlpha);
            }


            // The type line is always shown, unlike lives and abilities.
            spriteBatch.DrawString(font, "Type: ", new Vector2(800, 640), Color.Aqua * TransitionAlpha,
                0, Vector2.Zero, 1.2f, SpriteEffects.None, 0);
            spriteBatch.DrawString(font, Info.LevelTypeText[CurrentMarker], new Vector2(923, 643),
                Color.White * TransitionAlpha);

            // The abilities block only appears when there is text for this marker.
            if (Info.AbilitiesText[CurrentMarker] != "")
            {
                spriteBatch.DrawString(font, "Abilities:", new Vector2(800, 700), Color.Aqua * TransitionAlpha,
                    0, Vector2.Zero, 1.2f, SpriteEffects.None, 0);
                spriteBatch.DrawString(ScreenManager.Menufont, Info.AbilitiesText[CurrentMarker],
                    new Vector2(800, 735), Color.White * TransitionAlpha, 0, Vector2.Zero, 1.2f, SpriteEffects.None, 0);
            }




            // The left column stacks Missiles, Bots and Supers at x 1350 and drops 90 pixels only
            // after a group it actually drew. With no missiles, Bots starts at y 600.
            Vector2 col1Position = new Vector2(1350, 600);
            // Element 0 is empty only when the Info text was empty, because splitting "" yields a
            // single empty string.
            if (MissilesAvailable[0] != "")
            {
                string weaponName = "Missiles";
                Vector2 textPosition = col1Position;
                DrawWeaponCluster(spriteBatch, textPosition, weaponName, MissilesAvailable);
                
                col1Position.Y += 90;
            }
            if (BotsAvailable[0] != "")
            {
                string weaponName = "Bots";
                Vector2 textPosition = col1Position;
                DrawWeaponCluster(spriteBatch, textPosition, weaponName, BotsAvailable);
                col1Position.Y += 90;
            }

            if (SupersAvailable[0] != "")
            {
                string weaponName = "Supers";
                Vector2 textPosition = col1Position;
                DrawWeaponCluster(spriteBatch, textPosition, weaponName, SupersAvailable);
            }



            // The right column stacks Guns then Lasers at x 1550 in the same way.
            Vector2 col2Position = new Vector2(1550, 600);
            if (GunsAvailable[0] != "")
            {
                string weaponName = "Guns";
                Vector2 textPosition = col2Position;
                DrawWeaponCluster(spriteBatch, textPosition, weaponName, GunsAvailable);
                
                col2Position.Y += 90;
            }

            if (LasersAvailable[0] != "")
            {
                string weaponName = "Lasers";
                Vector2 textPosition = col2Position;
                DrawWeaponCluster(spriteBatch, textPosition, weaponName, LasersAvailable);
            }
        }

        /// <summary>
        /// Draws a heading centred on textPosition with a row of weapon icons under it.
        /// </summary>
        private void DrawWeaponCluster(SpriteBatch spriteBatch, Vector2 textPosition, 
            string weaponName, string[] weaponArray)
        {
            SpriteFont font = ScreenManager.MenufontCustom;
            // Using half the measured width as the origin centres the heading on textPosition.X.
            spriteBatch.DrawString(font, weaponName, textPosition, Color.Aqua * TransitionAlpha,
                    0, new Vector2(font.MeasureString(weaponName).X / 2, 0), 1.2f, SpriteEffects.None, 0);
            if (weaponArray != null)
            {
                for (int i = 0; i < weaponArray.Length; i++)
                {
                    // Icons are 60 pixels apart, starting 27 per icon to the left of centre and 35
                    // pixels down. Three icons sit at x offsets -81, -21 and 39.
                    Vector2 iconPosition = textPosition + new Vector2(-27 * (weaponArray.Length) + (60 * i), 35);
                    DrawAvailableWeapons(spriteBatch, iconPosition, weaponArray[i]);
                }
            }
        }

        /// <summary>
        /// Maps one weapon code to its overlay texture and draws it with its top-left at position.
        /// Codes not listed, including an empty string, draw nothing.
        /// </summary>
        private void DrawAvailableWeapons(SpriteBatch spriteBatch, Vector2 position, string weaponToDraw)
        {
            // Each overlay is drawn at 80% of its texture size.
            float overlaySize = 0.8f;
            switch (weaponToDraw)
            {
                case "mg":
                    spriteBatch.Draw(MGOverlayTexture, position,
                        null, Color.White * TransitionAlpha, 0, Vector2.Zero, overlaySize, SpriteEffects.None, 0.1f);
                    break;

                case "gg":
                    spriteBatch.Draw(GGOverlayTexture, position,
                        null, Color.White * TransitionAlpha, 0, Vector2.Zero, overlaySize, SpriteEffects.None, 0.1f);
                    break;

                case "sg":
                    spriteBatch.Draw(SpreadOverlayTexture, position,
                        null, Color.White * TransitionAlpha, 0, Vector2.Zero, overlaySize, SpriteEffects.None, 0.1f);
                    break;

                case "l":
                    spriteBatch.Draw(BasicLaserOverlayTexture, position,
                        null, Color.White * TransitionAlpha, 0, Vector2.Zero, overlaySize, SpriteEffects.None, 0.1f);
                    break;
                case "p":
                    spriteBatch.Draw(PlasmaOverlayTexture, position,
                        null, Color.White * TransitionAlpha, 0, Vector2.Zero, overlaySize, SpriteEffects.None, 0.1f);
                    break;
                case "d":
                    spriteBatch.Draw(DisruptorOverlayTexture, position,
                        null, Color.White * TransitionAlpha, 0, Vector2.Zero, overlaySize, SpriteEffects.None, 0.1f);
                    break;

                case "m":
                    spriteBatch.Draw(BasicMissileOverlayTexture, position,
                        null, Color.White * TransitionAlpha, 0, Vector2.Zero, overlaySize, SpriteEffects.None, 0.1f);
                    break;

                case "h":
                    spriteBatch.Draw(HomingOverlayTexture, position,
                        null, Color.White * TransitionAlpha, 0, Vector2.Zero, overlaySize, SpriteEffects.None, 0.1f);
                    break;

                case "s":
                    spriteBatch.Draw(SwarmOverlayTexture, position,
                        null, Color.White * TransitionAlpha, 0, Vector2.Zero, overlaySize, SpriteEffects.None, 0.1f);
                    break;

                case "bb":
                    spriteBatch.Draw(MineOverlayTexture, position,
                        null, Color.White * TransitionAlpha, 0, Vector2.Zero, overlaySize, SpriteEffects.None, 0.1f);
                    break;

                case "mm":
                    spriteBatch.Draw(MagMineOverlayTexture, position,
                        null, Color.White * TransitionAlpha, 0, Vector2.Zero, overlaySize, SpriteEffects.None, 0.1f);
                    break;

                case "t":
                    spriteBatch.Draw(TurretOverlayTexture, position,
                        null, Color.White * TransitionAlpha, 0, Vector2.Zero, overlaySize, SpriteEffects.None, 0.1f);
                    break;

                case "n":
                    spriteBatch.Draw(NukeOverlayTexture, position,
                        null, Color.White * TransitionAlpha, 0, Vector2.Zero, overlaySize, SpriteEffects.None, 0.1f);

                    break;

                case "df":
                    spriteBatch.Draw(DFlowerOverlayTexture, position,
                        null, Color.White * TransitionAlpha, 0, Vector2.Zero, overlaySize, SpriteEffects.None, 0.1f);

                    break;

                case "v":
                    spriteBatch.Draw(VortexOverlayTexture, position,
                        null, Color.White * TransitionAlpha, 0, Vector2.Zero, overlaySize, SpriteEffects.None, 0.1f);

                    break;
            }
        }

        /// <summary>
        /// Fills InstructionText, which is indexed by marker: story levels use slots 0 to 41 and
        /// challenges 1 to 6 use slots 60 to 65.
        /// </summary>
        private void InitializeText()
        {

            // Every slot starts empty so markers without text, and the slots between the two
            // ranges, draw an empty string instead of null.
            for (int i = 0; i < InstructionText.Length; i++)
            {
                InstructionText[i] = "";
            }

            // Slot 0 is never shown through the menu, because a marker is only drawn when
            // CurrentLevel is 1 or more.
            InstructionText[0] = "Test Level. That's not supposed to show up. Oops.";
            InstructionText[1] = "Pulverize those rocks with your gun!";
            InstructionText[2] = "Enter the enemy Fighters! Use guns and missiles.";
            InstructionText[3] = "More rocks. Use those shields!";
            InstructionText[4] = "More fighters. Homing Missiles available!";
            InstructionText[5] = "A Destroyer Base approaches! Use those missiles! \n[CRITICAL]";
            InstructionText[6] = "Sarge ain't lookin'. WANNA RACE?\n" +
                "Silver 25s, Gold 30s. [BONUS]";
            InstructionText[7] = "Lots of small rocks. Machine Gun only and \n" +
                "no extra ships. [SURVIVAL]";
            InstructionText[8] = "Fighters and rocks. Use your new Gatling Gun!\n" +
                "Silver 15s left, Gold 22s. [TIMED]";
            InstructionText[9] = "Rocks, some with Hunter-Seeker Drones in them. \n" +
                "Hold B for backwards thrust.";
            InstructionText[10] = "A Destroyer Base with a gun. Use your mines! \n" +
                "Breaking off the attachment does damage to \n" +
                "the Destroyer itself. [CRITICAL]";
            InstructionText[11] = "Sweep as many mines as you can!\n" +
                "Silver 6, Gold 10. [BONUS]";
            InstructionText[12] = "Rocks, seekers, and fighters. Use your Repulsor.";
            InstructionText[13] = "Lots of rocks. You get the Repulsor, but other \n" +
                "systems are malfunctioning. No extra ships. \n" +
                "[SURVIVAL]";
            InstructionText[14] = "Huge rocks. Use the spread gun to clear out all \n" +
                "of the rocks and debris in time.\n" +
                "Silver 11s left, Gold 17s. [TIMED]";
            InstructionText[15] = "Destroyer with lock-on missiles. [CRITICAL]";
            InstructionText[16] = "A figure-8 race!\n" +
                "Silver 36s, Gold 29s. [BONUS]";
            InstructionText[17] = "Destroyer with a Hangar. Use Swarm Missiles!";
            InstructionText[18] = "Fighters, Elite Fighters, and rocks. Clear the area \n" +
                "as quickly as possible!\n" +
                "Silver 15s left, Gold 22s. [TIMED]";
            InstructionText[19] = "Fighters and Elite Fighters. Use the auto-turret to \n" +
                "clear them all without extra ships. \n[SURVIVAL]";
            InstructionText[20] = "Shielded Destroyer. Use the laser for extra damage \n" +
                "against the shields. [CRITICAL]";
            InstructionText[21] = "A race with lots of rocks!\n" +
                "Silver 55s, Gold 48s. [BONUS]";
            InstructionText[22] = "Watch out for dangerous UFOs!";
            InstructionText[23] = "Two Destroyers with Hangars. Use magmines to take\n" +
                "them out as quickly as possible.\n" +
                "Silver 40s left, Gold 55s. [TIMED]";
            InstructionText[24] = "Two tough Destroyers.";
            InstructionText[25] = "Two strong Destroyers. Don't let the Rock \n" +
                "Rockets activate! Drop turrets are\n" +
                "available. Clear this to defend Earth! [CRITICAL]";
            InstructionText[26] = "More minesweeping, now with entire fields of\n" +
                "mines!\n" +
                "Silver 10, Gold 15. [BONUS]";
            InstructionText[27] = "UFOs. Warp is available, but most other systems \n" +
                "aren't! No extra ships so use the warp to defend. \n" +
                "[SURVIVAL]";
            InstructionText[28] = "Destroyer Nukes! No amount of shielding will \n" +
                "help against these, so don't let them connect.";
            InstructionText[29] = "Lots of rocks, and not much time. You get the\n" +
                "Disruptor but many systems don't work.\n" +
                "Silver 10s left, Gold 5s. [TIMED]";
            InstructionText[30] = "Destroyer Laser Cannon! Don't let that hit you! \n" +
                "We get nukes!";
            InstructionText[31] = "It's a zig-zaggin' race!\n" +
                "Silver 56s, Gold 49s. [BONUS]";
            InstructionText[32] = "We don't have extra ships, but they sure do! \n[SURVIVAL]";
            InstructionText[33] = "Two Destroyers. You get the Vortex Bomb! Use it \n" +
                "accurately to hold your enemies down!";
            InstructionText[34] = "Master the Vortex Bomb and Nuke Missile to crush \n" +
                "multiple Destroyer bases as quickly as possible. \n" +
                "Silver 20s left, Gold 45s. Destructive 60s. [TIMED]";
            InstructionText[35] = "A gauntlet of enemies topped off with a \n" +
                "powerful Destroyer. [CRITICAL]";
            InstructionText[36] = "Revenge of the Figure-8 race!\n" +
                "Silver 47s, Gold 39s. [BONUS]";
            InstructionText[37] = "Elite Destroyers. You get the Death Flower!";
            InstructionText[38] = "Elite Destroyer. Hurry before the Mothership \n" +
                "escapes!\n" +
                "Silver 15s left, Gold 25s. [TIMED]";
            InstructionText[39] = "Multiple Destroyers. Their last line of defence! \n" +
                "Give them everything you've got! [CRITICAL]";
            InstructionText[40] = "The Mothership! [FINAL]";
            InstructionText[41] = "";

            // Challenge texts begin at slot 60, matching the 59 offset plus challenge number 1.
            InstructionText[60] = "Relive Corkins' earliest key mission and destroy all the\n" +
                "rocks as fast as you can!\n" +
                "Silver 4s left, Gold 8s. More time in Dest+.[TIMED]";
            InstructionText[61] = "Outlast all of the enemy ambushes! [SURVIVAL]";
            InstructionText[62] = "Help Defend Earth with only Machine Guns! Beware \n" +
                "Hunter-Seekers! No Health Pickups will appear.\n" +
                "Silver 5s left, Gold 10s. More time in Dest+ [TIMED]";
            InstructionText[63] = "Your Plasma Cannon against their UFOs! [SURVIVAL]";
            InstructionText[64] = "A high-powered super battle! Take 'em all down, \n" +
                "Corkins!\n" +
                "Silver 10s left, Gold 20s. [TIMED]";
            InstructionText[65] = "Can it be? Corkins gets to race on a track designed\n" +
                "just for him! No reverse thrusters allowed.\n" +
                "Silver 23.5s, Gold 23s. [BONUS]";

        }
    }
}
