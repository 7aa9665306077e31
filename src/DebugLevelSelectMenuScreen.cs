/*
 * Shows a level-select menu that lists levels 0 to 40 plus a Back entry, and starts the chosen
 * level's briefing through the loading screen. While an entry is highlighted, Update copies its
 * index into CurrentLevel and re-splits that level's weapon lists from the Info tables. Draw then
 * uses CurrentLevel to show the briefing line, lives, level type, abilities and weapon icons, and
 * marks each visible entry with the pin or medal earned at the current difficulty. Pressing left
 * or right cycles the difficulty and rebuilds the entries. Activate must run before the first
 * Draw, since it fills the text, the weapon arrays and the textures.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace World_Destroyers
{
    class DebugLevelSelectMenuScreen : MenuScreen
    {
        #region Fields

        /// <summary>
        /// Index of the highlighted level, kept in 0..40 by Update. It indexes InstructionText and
        /// every Info text table used here.
        /// </summary>
        private int CurrentLevel;

        /// <summary>
        /// Space-separated weapon codes for CurrentLevel, refreshed by UpdateAvailableWeapons. An
        /// empty source string splits into a one-element array holding "", which is why the draw
        /// code tests element 0 against "".
        /// </summary>
        private string[] GunsAvailable;
        private string[] LasersAvailable;
        private string[] MissilesAvailable;
        private string[] BotsAvailable;
        private string[] SupersAvailable;

        /// <summary>
        /// One slot per level, 0 through 40. The array keeps the same 41 slots, but
        /// SetAvailableLevels fills them with new MenuEntry objects on every rebuild.
        /// </summary>
        MenuEntry[] LevelMenuEntries = new MenuEntry[41];
        /// <summary>
        /// Created once and re-added at the end of the list on each rebuild, so its Selected
        /// handler is attached only once, in the constructor.
        /// </summary>
        MenuEntry backMenuEntry = new MenuEntry("Back", "");

        /// <summary>
        /// Briefing line per menu index. InitializeText fills indices 0 to 41, where 41 is the
        /// empty line for the Back position.
        /// </summary>
        string[] InstructionText = new string[51];

        #endregion

        /// <summary>
        /// Looping medal sprites drawn beside entries on Genuine difficulty. They are advanced in
        /// Update and initialised in Activate.
        /// </summary>
        Animation bronzeAnimation  = new Animation();
        Animation silverAnimation = new Animation();
        Animation goldAnimation = new Animation();

        // Weapon Pickup Textures
        static Texture2D MGOverlayTexture;
        /// <summary>
        /// Static, so every instance of the screen shares these icon textures. They are assigned
        /// each time Activate runs with a non-preserved instance.
        /// </summary>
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

        // Pins, Medals, and Gloss
        private Texture2D easyPinTexture;
        private Texture2D normalPinTexture;
        private Texture2D destructPinTexture;
        private Texture2D cataPinTexture;

        private Texture2D bronzeMedalTexture;
        private Texture2D silverMedalTexture;
        private Texture2D goldMedalTexture;

        /// <summary>
        /// Created lazily on the first non-preserved Activate and reused after that, so the
        /// textures come from one manager rooted at "Content".
        /// </summary>
        ContentManager content;

        public override void Activate(bool instancePreserved)
        {
            // Text and weapon arrays are filled before anything else because Draw indexes
            // InstructionText and reads element 0 of each weapon array without checking for null.
            InitializeText();

            // Starts on level 0 so the weapon lists and mission info match the top entry until
            // Update reads the selection.
            CurrentLevel = 0;

            // Initialize some stuff
            UpdateAvailableWeapons();

            // A preserved instance keeps its loaded textures and animations, so loading is skipped
            // and only the text and weapon state above is reset.
            if (!instancePreserved)
            {
                if (content == null)
                {
                    content = new ContentManager(ScreenManager.Game.Services, "Content");
                }

                MGOverlayTexture = content.Load<Texture2D>("Textures/Overlays/mgPowerup3");
                GGOverlayTexture = content.Load<Texture2D>("Textures/Overlays/ggPowerup3");
                SpreadOverlayTexture = content.Load<Texture2D>("Textures/Overlays/spreadPowerup3");
                BasicLaserOverlayTexture = content.Load<Texture2D>("Textures/Overlays/laserPowerup3");
                PlasmaOverlayTexture = content.Load<Texture2D>("Textures/Overlays/plasmaPowerup3");
                DisruptorOverlayTexture = content.Load<Texture2D>("Textures/Overlays/disruptorPowerup3");

                BasicMissileOverlayTexture = content.Load<Texture2D>("Textures/Overlays/missilePowerup3");
                HomingOverlayTexture = content.Load<Texture2D>("Textures/Overlays/homingPowerup3");
                SwarmOverlayTexture = content.Load<Texture2D>("Textures/Overlays/swarmPowerup3");
                NukeOverlayTexture = content.Load<Texture2D>("Textures/Overlays/nukePowerup2");
                DFlowerOverlayTexture = content.Load<Texture2D>("Textures/Overlays/dFlowerPowerup2");
                VortexOverlayTexture = content.Load<Texture2D>("Textures/Overlays/vortexPowerup2");

                MineOverlayTexture = content.Load<Texture2D>("Textures/Overlays/minePowerup3");
                MagMineOverlayTexture = content.Load<Texture2D>("Textures/Overlays/magMinePowerup3");
                TurretOverlayTexture = content.Load<Texture2D>("Textures/Overlays/turretPowerup3");

                easyPinTexture = content.Load<Texture2D>("Textures/Menus/GreenPin");
                normalPinTexture = content.Load<Texture2D>("Textures/Menus/BluePin");
                destructPinTexture = content.Load<Texture2D>("Textures/Menus/GloriousPinGold");
                cataPinTexture = content.Load<Texture2D>("Textures/Menus/GloriousPinPurp");

                bronzeMedalTexture = content.Load<Texture2D>("Textures/Menus/MedalBronze_Sprite1");
                silverMedalTexture = content.Load<Texture2D>("Textures/Menus/MedalSilver_Sprite1");
                goldMedalTexture = content.Load<Texture2D>("Textures/Menus/MedalGold_Sprite1");

                // All three medal animations use the same frame setup and differ only in texture.
                // DrawSimple later places them at a per-entry position, so the initial position
                // passed here is zero.
                bronzeAnimation.Initialize(bronzeMedalTexture, Vector2.Zero, new Vector2(128, 128), 256, 256, 30, 30, -1, -1, Color.White, 0.2f, true, 0.1f, 8);
                silverAnimation.Initialize(silverMedalTexture, Vector2.Zero, new Vector2(128, 128), 256, 256, 30, 30, -1, -1, Color.White, 0.2f, true, 0.1f, 8);
                goldAnimation.Initialize(goldMedalTexture, Vector2.Zero, new Vector2(128, 128), 256, 256, 30, 30, -1, -1, Color.White, 0.2f, true, 0.1f, 8);
            }

            // The base activation runs last, after this screen's content is ready.
            base.Activate(instancePreserved);
        }

        /// <summary>
        /// Passes the menu title to the base screen and builds the level list right away, so the
        /// entries exist before Activate.
        /// </summary>
        public DebugLevelSelectMenuScreen()
            : base("Level Select")
        {
            // Create our menu entries.

            SetAvailableLevels();

            // Selecting Back runs the base screen's cancel handler instead of loading a level.
            backMenuEntry.Selected += OnCancel;
        }


        /// <summary>
        /// Rebuilds the whole entry list: 41 level entries ("Level 0" to "Level 40") followed by
        /// Back, so MenuEntries.Count is 42 and Back sits at index 41. The level entries are new
        /// objects on each call, so level handlers do not pile up when the difficulty changes.
        /// Because the rebuild replaces the list, it is called again after every difficulty change.
        /// </summary>
        void SetAvailableLevels()
        {
            MenuEntries.Clear();

            int maxAvailableLevel = 40;

            // The upper bound is inclusive, so the loop fills all 41 slots of LevelMenuEntries,
            // indices 0 to 40.
            for (int i = 0; i <= maxAvailableLevel; i++)
            {
                LevelMenuEntries[i] = new MenuEntry("Level " + i.ToString(), "");
                LevelMenuEntries[i].Selected += LevelMenuEntrySelected;
                MenuEntries.Add(LevelMenuEntries[i]);
            }

            MenuEntries.Add(backMenuEntry);

            if (selectedEntry >= maxAvailableLevel)
            {
                selectedEntry = maxAvailableLevel - 1;
            }
        }

        /// <summary>
        /// Reads the level number back from the entry's own text, so it relies on the "Level N"
        /// format made in SetAvailableLevels. For example, "Level 12" splits on the space into
        /// "Level" and "12", and the briefing screen gets 12.
        /// </summary>
        void LevelMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Cleared before loading so the level runs as a direct level selection and not as
            // story-file play.
            StoryValues.IsPlayingStoryFile = false;
            int currentLevel = Convert.ToInt32(((MenuEntry)sender).Text.Split(' ')[1]);

            // Switch Screens
            LoadingScreen.Load(ScreenManager, true, null, new BriefingScreen(currentLevel));
        }

        // Update according to what's highlighted
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // With 42 entries, indices 0 to 40 map straight to levels. Index 41 is Back, so
            // CurrentLevel falls back to 0 there and the Info tables are never read at 41.
            if (selectedEntry < MenuEntries.Count - 1) // So that we only access the array properly
            {
                CurrentLevel = selectedEntry;
            }
            else
            {
                CurrentLevel = 0;
            }

            // Update available weapons
            UpdateAvailableWeapons();

            bronzeAnimation.Update(gameTime);
            silverAnimation.Update(gameTime);
            goldAnimation.Update(gameTime);

            // The base update handles menu input. The pressedLeft and pressedRight flags are
            // checked only after it, and each is cleared once handled so one press moves the
            // difficulty only one step.
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            if (pressedLeft == true)
            {
                pressedLeft = false;
                // Decrementing below the first mode gives a negative value, which the check turns
                // into Catastrophic, so left wraps from the lowest difficulty to the highest.
                Options.CurrentDifficulty--;

                if ((int)Options.CurrentDifficulty < 0)
                {
                    Options.CurrentDifficulty = Options.DifficultyModes.Catastrophic;
                }
                // The new difficulty is applied first, and then the entries are rebuilt so the
                // list and its markers match it.
                Options.UpdateDifficulty();
                SetAvailableLevels();

                AudioManager.PlaySound("menuSelect1", true);
            }
            else if (pressedRight == true)
            {
                pressedRight = false;
                // Incrementing past 4 wraps to Relaxed, so right cycles from the highest
                // difficulty back to the lowest.
                Options.CurrentDifficulty++;

                if ((int)Options.CurrentDifficulty > 4)
                {
                    Options.CurrentDifficulty = Options.DifficultyModes.Relaxed;
                }
                Options.UpdateDifficulty();

                SetAvailableLevels();

                AudioManager.PlaySound("menuSelect1", true);
            }
        }

        /// <summary>
        /// Turns each of the five Info text tables for CurrentLevel into arrays of weapon codes by
        /// splitting on spaces. For example, "mg gg" gives {"mg", "gg"}, and "" gives {""}.
        /// </summary>
        void UpdateAvailableWeapons()
        {
            // Outside 0..40 the arrays keep their previous values, so Draw still has something to
            // read.
            if (CurrentLevel <= 40 && CurrentLevel >= 0) // Cuz the last "level" is just back so we don't need to check it.
            {
                GunsAvailable = Info.GunsText[CurrentLevel].Split(' ');
                LasersAvailable = Info.LasersText[CurrentLevel].Split(' ');
                MissilesAvailable = Info.MissilesText[CurrentLevel].Split(' ');
                BotsAvailable = Info.BotsText[CurrentLevel].Split(' ');
                SupersAvailable = Info.SupersText[CurrentLevel].Split(' ');
            }
        }

        /// <summary>
        /// The base draw lays out and draws the menu entries first, so the entry positions used for
        /// markers here are current for this frame.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Make sure our entries are in the right place before we draw them.
            base.Draw(gameTime);

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.MenufontCustom;

            // A separate batch with back-to-front sorting uses each sprite's layer depth. The
            // ScreenManager.Scale matrix puts the fixed coordinates below into the same scaled
            // space as the menu.
            spriteBatch.Begin(SpriteSortMode.BackToFront, null,
                null, null, null, null, ScreenManager.Scale);

            // Markers are drawn for every visible entry whatever the highlighted level is. The
            // mission panel is drawn only for valid level indices.
            DrawMedalsAndPins(spriteBatch);

            if (CurrentLevel <= 40 && CurrentLevel >= 0)
            {
                DrawMissionInfo(spriteBatch);
            }

            spriteBatch.End();
        }

        /// <summary>
        /// Draws one marker to the left of each visible entry, 60 units left and 5 down from its
        /// position. The marker depends on the current difficulty and the player-count row of the
        /// progress tables: a pin on four of the difficulties when that table holds 1, and on
        /// Genuine a bronze, silver or gold medal for values 1, 2 or 3.
        /// </summary>
        private void DrawMedalsAndPins(SpriteBatch spriteBatch)
        {
            // The range runs one past lastMenuOptionToDisplay, and the length check below keeps i
            // inside the progress table, so the Back entry at index 41 gets no marker when that
            // table has 41 slots.
            for (int i = firstMenuOptionToDisplay; i <= lastMenuOptionToDisplay + 1; i++)
            {
                int j = i; // First displayed menu option, so we can work with indices from 0.

                // Only the medal table's length is checked, so each pin table for the same player
                // count must be at least as long for the same index i to stay in range.
                if (i < StoryValues.StoryMedalProgressArray[Options.NumberOfPlayers].Length && j >= firstMenuOptionToDisplay)
                {
                    // If the difficulty matches but the pin value is not 1, the later branches
                    // test other difficulties and fail, so nothing is drawn for that entry.
                    if (Options.CurrentDifficulty == Options.DifficultyModes.Relaxed && StoryValues.StoryPinProgressEasyArray[Options.NumberOfPlayers][i] == 1)
                    {
                        // The origin is the texture centre, so the 0.04 scale shrinks the pin
                        // around the offset point. Layer 0.1 places it in the back-to-front order.
                        spriteBatch.Draw(easyPinTexture, MenuEntries[j].Position + new Vector2(-60, 5), null, Color.White, 0, new Vector2(easyPinTexture.Width / 2, easyPinTexture.Height / 2), 0.04f, 0, 0.1f);
                    }
                    else if (Options.CurrentDifficulty == Options.DifficultyModes.Challenging && StoryValues.StoryPinProgressNormalArray[Options.NumberOfPlayers][i] == 1)
                    {
                        spriteBatch.Draw(normalPinTexture, MenuEntries[j].Position + new Vector2(-60, 5), null, Color.White, 0, new Vector2(normalPinTexture.Width / 2, normalPinTexture.Height / 2), 0.04f, 0, 0.1f);
                    }

                    else if (Options.CurrentDifficulty == Options.DifficultyModes.Genuine)
                    {
                        // Any medal value other than 1, 2 or 3 draws nothing for that entry.
                        if (StoryValues.StoryMedalProgressArray[Options.NumberOfPlayers][i] == 1)
                        {
                            bronzeAnimation.DrawSimple(spriteBatch, MenuEntries[j].Position + new Vector2(-60, 5));
                        }
                        else if (StoryValues.StoryMedalProgressArray[Options.NumberOfPlayers][i] == 2)
                        {
                            silverAnimation.DrawSimple(spriteBatch, MenuEntries[j].Position + new Vector2(-60, 5));
                        }
                        else if (StoryValues.StoryMedalProgressArray[Options.NumberOfPlayers][i] == 3)
                        {
                            goldAnimation.DrawSimple(spriteBatch, MenuEntries[j].Position + new Vector2(-60, 5));
                        }
                    }
                    else if (Options.CurrentDifficulty == Options.DifficultyModes.Destructive && StoryValues.StoryPinProgressDestructArray[Options.NumberOfPlayers][i] == 1)
                    {
                        spriteBatch.Draw(destructPinTexture, MenuEntries[j].Position + new Vector2(-60, 5), null, Color.White, 0, new Vector2(destructPinTexture.Width / 2, destructPinTexture.Height / 2), 0.04f, 0, 0.1f);
                    }
                    else if (Options.CurrentDifficulty == Options.DifficultyModes.Catastrophic && StoryValues.StoryPinProgressCataArray[Options.NumberOfPlayers][i] == 1)
                    {
                        spriteBatch.Draw(cataPinTexture, MenuEntries[j].Position + new Vector2(-60, 5), null, Color.White, 0, new Vector2(cataPinTexture.Width / 2, cataPinTexture.Height / 2), 0.04f, 0, 0.1f);
                    }
                }
            }
        }

        /// <summary>
        /// Lays out the selected level's details in a left column at x 800, with lines going down
        /// from y 440. Special weapons go in a column at x 1250 and guns and lasers in a column at
        /// x 1450. Every text line is faded by TransitionAlpha so the panel follows the screen's
        /// transition.
        /// </summary>
        private void DrawMissionInfo(SpriteBatch spriteBatch)
        {
            // Headings and short values use the custom menu font. The difficulty line, the
            // briefing line and the abilities line use the standard menu font.
            SpriteFont font = ScreenManager.MenufontCustom;

            // Draw Instruction Text
            spriteBatch.DrawString(ScreenManager.Menufont, "Difficulty: " + Options.CurrentDifficulty.ToString(),
                new Vector2(800, 440),
                Color.White * TransitionAlpha,
                0,
                Vector2.Zero,
                1.2f,
                SpriteEffects.None,
                0);

            // The briefing text may contain "\n", so a single DrawString can give several lines
            // below y 480.
            spriteBatch.DrawString(ScreenManager.Menufont, InstructionText[CurrentLevel],
                new Vector2(800, 480),
                Color.White * TransitionAlpha,
                0,
                Vector2.Zero,
                1f,
                SpriteEffects.None,
                0);

            // Draw Number of Lives here if applicable
            if (Info.LivesText[CurrentLevel] != "99")
            {

                spriteBatch.DrawString(font, "Lives:",
                    new Vector2(800, 600),
                    Color.Aqua * TransitionAlpha,
                    0,
                   Vector2.Zero,
                    1.2f,
                    SpriteEffects.None,
                    0);

                spriteBatch.DrawString(font, (Info.LivesText[CurrentLevel]),
                    new Vector2(910, 605),
                    Color.White * TransitionAlpha,
                    0,
                    Vector2.Zero,
                    1f,
                    SpriteEffects.None,
                    0);

            }

            // Draw Level Type
            spriteBatch.DrawString(font, "Type: ",
                new Vector2(800, 640),
                Color.Aqua * TransitionAlpha,
                0,
                Vector2.Zero,
                1.2f,
                SpriteEffects.None,
                0);

            spriteBatch.DrawString(font, (Info.LevelTypeText[CurrentLevel]),
                new Vector2(910, 645),
                Color.White * TransitionAlpha,
                0,
                Vector2.Zero,
                1f,
                SpriteEffects.None,
                0);

            // Draw Special Abilities if applicable
            if (Info.AbilitiesText[CurrentLevel] != "")
            {

                spriteBatch.DrawString(font, "Abilities:",
                    new Vector2(800, 700),
                    Color.Aqua * TransitionAlpha,
                    0,
                   Vector2.Zero,
                    1.2f,
                    SpriteEffects.None,
                    0);

                spriteBatch.DrawString(ScreenManager.Menufont, (Info.AbilitiesText[CurrentLevel]),
                    new Vector2(800, 730),
                    Color.White * TransitionAlpha,
                    0,
                    Vector2.Zero,
                    1f,
                    SpriteEffects.None,
                    0);
            }

            // Draw Special Weapons
            Vector2 currentTextPos = new Vector2(1250, 600);
            // Element 0 is "" exactly when the source text was empty, because splitting an empty
            // string still gives one empty element.
            if (MissilesAvailable[0] != "")
            {
                DrawWeaponCluster(spriteBatch, currentTextPos, "Missiles", MissilesAvailable);

                currentTextPos.Y += 90;
            }
            if (BotsAvailable[0] != "")
            {
                DrawWeaponCluster(spriteBatch, currentTextPos, "Bots", BotsAvailable);

                currentTextPos.Y += 90;
            }
            if (SupersAvailable[0] != "")
            {
                // Supers is the last cluster in this column, so the position is not advanced after
                // it.
                DrawWeaponCluster(spriteBatch, currentTextPos, "Supers", SupersAvailable);
            }
            // Draw Available Weapons
            currentTextPos = new Vector2(1450, 600);
            if (GunsAvailable[0] != "")
            {
                DrawWeaponCluster(spriteBatch, currentTextPos, "Guns", GunsAvailable);

                currentTextPos.Y += 90;
            }

            if (LasersAvailable[0] != "")
            {
                DrawWeaponCluster(spriteBatch, currentTextPos, "Lasers", LasersAvailable);
            }

        }

        /// <summary>
        /// Draws a heading centred on textPosition, then a row of weapon icons 35 units below it.
        /// The heading's origin is half its measured width, so the heading is centred horizontally
        /// on the given point.
        /// </summary>
        private void DrawWeaponCluster(SpriteBatch spriteBatch, Vector2 textPosition, string weaponName, string[] weaponArray)
        {
            SpriteFont font = ScreenManager.MenufontCustom;

            spriteBatch.DrawString(font, weaponName,
              textPosition,
              Color.Aqua * TransitionAlpha,
              0,
              new Vector2(font.MeasureString(weaponName).X / 2, 0),
              1.2f,
              SpriteEffects.None,
              0);

            if (weaponArray != null)
            {
                for (int i = 0; i < weaponArray.Length; i++)
                {
                    // Icons are spaced 60 apart, and the row starts 27 units left of the heading
                    // centre per icon. For three icons the x offsets are -81, -21 and 39. Each
                    // icon is drawn from its top-left corner.
                    Vector2 textPos = textPosition + new Vector2((-27 * weaponArray.Length) + (60 * i), 35);
                    // Every split entry is passed on, including empty strings from repeated
                    // spaces. These leave a gap in the row because the switch draws nothing for
                    // unknown codes.
                    DrawAvailableWeapons(spriteBatch, textPos, weaponArray[i]);
                }
            }
        }

        /// <summary>
        /// Maps a short weapon code to its icon texture and draws it at 0.8 scale with
        /// TransitionAlpha fade and layer 0.1. Any code not listed, including "", falls to the
        /// default case and draws nothing.
        /// </summary>
        private void DrawAvailableWeapons(SpriteBatch spriteBatch, Vector2 position, string weaponToDraw)
        {
            float scale = 0.8f;
            switch (weaponToDraw)
            {
                // Each weapon code is an exact, case-sensitive match against the tokens split from
                // the Info tables, so the spellings there must match these labels.
                case "mg":
                    spriteBatch.Draw(MGOverlayTexture,
                        position,
                        null,
                        Color.White * TransitionAlpha,
                        0,
                        Vector2.Zero,
                        scale,
                        SpriteEffects.None,
                        0.1f);
                    break;
                case "gg":
                    spriteBatch.Draw(GGOverlayTexture,
                        position,
                        null,
                        Color.White * TransitionAlpha,
                        0,
                        Vector2.Zero,
                        scale,
                        SpriteEffects.None,
                        0.1f);
                    break;
                case "sg":
                    spriteBatch.Draw(SpreadOverlayTexture,
                        position,
                        null,
                        Color.White * TransitionAlpha,
                        0,
                        Vector2.Zero,
                        scale,
                        SpriteEffects.None,
                        0.1f);
                    break;
                case "l":
                    spriteBatch.Draw(BasicLaserOverlayTexture,
                        position,
                        null,
                        Color.White * TransitionAlpha,
                        0,
                        Vector2.Zero,
                        scale,
                        SpriteEffects.None,
                        0.1f);
                    break;
                case "p":
                    spriteBatch.Draw(PlasmaOverlayTexture,
                        position,
                        null,
                        Color.White * TransitionAlpha,
                        0,
                        Vector2.Zero,
                        scale,
                        SpriteEffects.None,
                        0.1f);
                    break;
                case "d":
                    spriteBatch.Draw(DisruptorOverlayTexture,
                        position,
                        null,
                        Color.White * TransitionAlpha,
                        0,
                        Vector2.Zero,
                        scale,
                        SpriteEffects.None,
                        0.1f);
                    break;
                case "m":
                    spriteBatch.Draw(BasicMissileOverlayTexture,
                        position,
                        null,
                        Color.White * TransitionAlpha,
                        0,
                        Vector2.Zero,
                        scale,
                        SpriteEffects.None,
                        0.1f);
                    break;
                case "h":
                    spriteBatch.Draw(HomingOverlayTexture,
                        position,
                        null,
                        Color.White * TransitionAlpha,
                        0,
                        Vector2.Zero,
                        scale,
                        SpriteEffects.None,
                        0.1f);
                    break;
                case "s":
                    spriteBatch.Draw(SwarmOverlayTexture,
                        position,
                        null,
                        Color.White * TransitionAlpha,
                        0,
                        Vector2.Zero,
                        scale,
                        SpriteEffects.None,
                        0.1f);
                    break;
                case "bb":
                    spriteBatch.Draw(MineOverlayTexture,
                        position,
                        null,
                        Color.White * TransitionAlpha,
                        0,
                        Vector2.Zero,
                        scale,
                        SpriteEffects.None,
                        0.1f);
                    break;
                case "mm":
                    spriteBatch.Draw(MagMineOverlayTexture,
                        position,
                        null,
                        Color.White * TransitionAlpha,
                        0,
                        Vector2.Zero,
                        scale,
                        SpriteEffects.None,
                        0.1f);
                    break;
                case "t":
                    spriteBatch.Draw(TurretOverlayTexture,
                        position,
                        null,
                        Color.White * TransitionAlpha,
                        0,
                        Vector2.Zero,
                        scale,
                        SpriteEffects.None,
                        0.1f);
                    break;
                case "n":
                    spriteBatch.Draw(NukeOverlayTexture,
                        position,
                        null,
                        Color.White * TransitionAlpha,
                        0,
                        Vector2.Zero,
                        scale,
                        SpriteEffects.None,
                        0.1f);
                    break;
                case "df":
                    spriteBatch.Draw(DFlowerOverlayTexture,
                        position,
                        null,
                        Color.White * TransitionAlpha,
                        0,
                        Vector2.Zero,
                        scale,
                        SpriteEffects.None,
                        0.1f);
                    break;
                case "v":
                    spriteBatch.Draw(VortexOverlayTexture,
                        position,
                        null,
                        Color.White * TransitionAlpha,
                        0,
                        Vector2.Zero,
                        scale,
                        SpriteEffects.None,
                        0.1f);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Fills the briefing line for each menu index. Entries 1 to 40 describe the levels, and a
        /// bracketed tag such as [CRITICAL], [BONUS], [SURVIVAL], [TIMED] or [FINAL] ends many of
        /// them. The embedded "\n" breaks keep long lines inside the panel width at x 800.
        /// </summary>
        private void InitializeText()
        {
            InstructionText[0] = "Test Level.  You shouldn't be here!";
            InstructionText[1] = "Pulverize those rocks with your gun!";
            InstructionText[2] = "Enter the enemy Fighters! Use guns and missiles.";
            InstructionText[3] = "More rocks. Use the shield!";
            InstructionText[4] = "More fighters. Homing Missiles available!";
            InstructionText[5] = "A Destroyer Base approaches! Use those missiles! \n[CRITICAL]";
            InstructionText[6] = "Sarge ain't lookin'. WANNA RACE? [BONUS]";
            InstructionText[7] = "Lots of small rocks. Machine Gun only and \nno extra ships. [SURVIVAL]";
            InstructionText[8] = "Fighters and rocks. Use your new Gatling Gun! [TIMED]";
            InstructionText[9] = "Rocks, some with Hunter-Seeker Drones in them. \nHold B for backwards thrust.";
            InstructionText[10] = "A Destroyer Base with a gun. Use your mines! \nBreaking off the attachment does damage to \nthe Destroyer itself. [CRITICAL]";
            InstructionText[11] = "Sweep as many mines as you can [BONUS]";
            InstructionText[12] = "Rocks, seekers, and fighters. Use your Repulsor.";
            InstructionText[13] = "Lots of rocks. You get the Repulsor, but other \nsystems are malfunctioning. No extra ships. \n[SURVIVAL]";
            InstructionText[14] = "Huge rocks. Use the spread gun to clear out all \nof the rocks and debris in time. [TIMED]";
            InstructionText[15] = "Destroyer with lock-on missiles. [CRITICAL]";
            InstructionText[16] = "A figure-8 race! [BONUS]";
            InstructionText[17] = "Destroyer with a Hangar. Use Swarm Missiles!";
            InstructionText[18] = "Fighters, Elite Fighters, and rocks. Clear the area \nas quickly as possible! [TIMED]";
            InstructionText[19] = "Fighters and Elite Fighters. Use the auto-turret to \nclear them all without extra ships. \n[SURVIVAL]";
            InstructionText[20] = "Shielded Destroyer. Use the laser for extra damage \nagainst the shields. [CRITICAL]";
            InstructionText[21] = "A race with lots of rocks! [BONUS]";
            InstructionText[22] = "Watch out for dangerous UFOs!";
            InstructionText[23] = "Two Destroyers with Hangars. Use magmines to \ntake them out as quickly as possible. Our \nfirepower is limited.[TIMED]";
            InstructionText[24] = "Two tough Destroyers.";
            InstructionText[25] = "Two strong Destroyers. Don't let the Rock \nRockets activate! Drop turrets are\navailable. Clear this to defend Earth! [CRITICAL]";
            InstructionText[26] = "More minesweeping, now with entire fields \nof mines! [BONUS]";
            InstructionText[27] = "UFOs. Warp is available, but most other systems \naren't! No extra ships so use the warp to defend. \n[SURVIVAL]";
            InstructionText[28] = "Destroyer Nukes! No amount of shielding will \nhelp against these, so don't let them connect.";
            InstructionText[29] = "Lots of rocks, to be cleared as quickly as \npossible. You get the Disruptor but many \nsystems don't work. [TIMED]";
            InstructionText[30] = "Destroyer Laser Cannon! Don't let that hit you! \nWe get nukes!";
            InstructionText[31] = "It's a zig-zaggin' race! [BONUS]";
            InstructionText[32] = "We don't have extra ships, but they sure do! \n[SURVIVAL]";
            InstructionText[33] = "Two Destroyers. You get the Vortex Bomb! Use it \naccurately to hold your enemies down!";
            InstructionText[34] = "Master the Vortex Bomb and Nuke Missile to crush \nmultiple Destroyer bases as quickly as possible. \n[TIMED]";
            InstructionText[35] = "A gauntlet of enemies topped off with a \npowerful Destroyer. [CRITICAL]";
            InstructionText[36] = "Revenge of the Figure-8 race! [BONUS]";
            InstructionText[37] = "Elite Destroyers. You get the Death Flower!";
            InstructionText[38] = "Elite Destroyer. Hurry before the Mothership \nescapes![TIMED]";
            InstructionText[39] = "Multiple Destroyers. Their last line of defence! \nGive them everything you've got!";
            InstructionText[40] = "The Mothership! [FINAL]";

            // Index 41 is the Back entry's position. Its line is empty, and Update never sets
            // CurrentLevel to 41.
            InstructionText[41] = "";
        }
    }
}
