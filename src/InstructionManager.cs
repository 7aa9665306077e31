/*
 * Runs a level's briefing screen. Each page of Info.InstructionText is word-wrapped, then revealed
 * one character at a time, with pauses that depend on punctuation and with talking sounds.
 * Controller or keyboard presses move between pages until advancing past the last page returns an
 * exit signal. Alongside the text it loops a 48-frame character portrait and shows any weapon or
 * ability the level introduces. For regular levels it also lists lives, level type, abilities and
 * available weapons from the Info tables, and it draws a fading tip and control help. LoadContent
 * must run before Initialize, because wrapping measures with the loaded font and the new-weapon
 * lookup reads the loaded textures; Update, HandleControllerInput and Draw then share currentPage,
 * currentLetter and realText.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using World_Destroyers;
using System.Text;

namespace World_Destroyers
{
    class InstructionManager
    {
        //Pilot animations
        Texture2D IntroScreenFrameTexture;
        enum levelCharacter { General, Doc, Red }
        /// <summary>
        /// Records which of the three portrait sequences LoadAndSetupCharacterTexture chose for the
        /// level.
        /// </summary>
        levelCharacter currentCharacter;
        /// <summary>
        /// Index into CharacterTexture, advanced once every TextureSwitchDelay Update calls and
        /// wrapped back to 0 after the last of the 48 frames.
        /// </summary>
        int characterTextureIndex = 0;
        /// <summary>
        /// Filled by LoadContent with 48 frames whose asset names end in a two-digit index from 00
        /// to 47; entries stay null if no portrait was loaded, which Draw checks before drawing a
        /// frame.
        /// </summary>
        Texture2D[] CharacterTexture = new Texture2D[48];
        int characterFrameDelayCounter;
        const int TextureSwitchDelay = 3;

        //These delays are global for each level
        float instructionDelayInterval = 1000;
        /// <summary>
        /// Milliseconds left before HandleControllerInput reacts; InitializeBriefingDisplay resets
        /// it to instructionDelayInterval (1000) and Update counts it down, so presses in the first
        /// second of a briefing are ignored.
        /// </summary>
        float instructionDelayInput;
        //These delay are for the Page itself
        float delayToNextLetter;
        /// <summary>
        /// Pauses in milliseconds added to delayToNextLetter, picked in Update by how the text
        /// shown so far ends.
        /// </summary>
        const float delayAfterSentence = 500;
        const float delayAfterEllipsesDot = 170;
        const float delayAfterComma = 110;
        const float delayAfterBreak = 275;
        const float delayAfterWord = 10;
        const float delayAfterLetter = 10;
        //This is the raw text that is fed in to the briefing
        string rawText = "";
        //This is the text contains the section inbetween the displayed letter
        string currentTextDisplayed;
        /// <summary>
        /// Page text after word wrapping in generateRealText; Update copies it into
        /// currentTextDisplayed one character at a time.
        /// </summary>
        StringBuilder realText = new StringBuilder();
        Random rand = new Random();
        /// <summary>
        /// Index in realText of the next character to type; typing is finished once it reaches
        /// realText.Length - 1, the same value the skip paths in HandleControllerInput set.
        /// </summary>
        int currentLetter;
        /// <summary>
        /// Second index into Info.InstructionText for CurrentLevel; it also indexes readThisPage,
        /// which has ten slots.
        /// </summary>
        int currentPage = 0;

        /// <summary>
        /// Weapon codes for the level, split on spaces from the Info tables and filled only for
        /// regular levels; an empty table entry splits to a single empty string, which
        /// DrawMissionInfo treats as no weapons in that category.
        /// </summary>
        string[] GunsAvailable;
        string[] LasersAvailable;
        string[] MissilesAvailable;
        string[] BotsAvailable;
        string[] SupersAvailable;

        /// <summary>
        /// Wrap width in pixels; generateRealText compares it with the measured width times 1.2,
        /// the scale Draw uses for the page text.
        /// </summary>
        float maxLengthPerLine = 846;
        /// <summary>
        /// Small icons drawn by DrawAvailableWeapons in the weapon rows, copied from Resources in
        /// LoadContent for briefings only.
        /// </summary>
        Texture2D MGOverlayTexture;
        Texture2D GGOverlayTexture;
        Texture2D SpreadOverlayTexture;
        Texture2D BasicLaserOverlayTexture;
        Texture2D PlasmaOverlayTexture;
        Texture2D DisruptorOverlayTexture;
        Texture2D BasicMissileOverlayTexture;
        Texture2D HomingOverlayTexture;
        Texture2D SwarmOverlayTexture;
        Texture2D MineOverlayTexture;
        Texture2D MagMineOverlayTexture;
        Texture2D TurretOverlayTexture;
        Texture2D NukeOverlayTexture;
        Texture2D DFlowerOverlayTexture;
        Texture2D VortexOverlayTexture;
        /// <summary>
        /// Source sprites for the new-weapon animation picked in SetPowerupTextureAndText.
        /// </summary>
        Texture2D HealthPowerupTexture;
        Texture2D ShieldPowerupTexture;
        Texture2D MGPowerupTexture;
        Texture2D GGPowerupTexture;
        Texture2D SpreadPowerupTexture;
        Texture2D BasicLaserPowerupTexture;
        Texture2D DisruptorPowerupTexture;
        Texture2D PlasmaPowerupTexture;
        Texture2D BasicMissilePowerupTexture;
        Texture2D HomingMissilePowerupTexture;
        Texture2D SwarmMissilePowerupTexture;
        Texture2D NukeMissilePowerupTexture;
        Texture2D DFlowerPowerupTexture;
        Texture2D VortexPowerupTexture;
        Texture2D MinePowerupTexture;
        Texture2D MagMinePowerupTexture;
        Texture2D TurretPowerupTexture;
        /// <summary>
        /// Still pictures for newly introduced abilities, loaded through the content manager for
        /// briefings only.
        /// </summary>
        Texture2D ShieldTexture;
        Texture2D RepulsorTexture;
        Texture2D AutoTurretTexture;
        Texture2D WarpTexture;

        /// <summary>
        /// SetPowerupTextureAndText sets at most one of the ability picture and the powerup
        /// texture; DrawNewWeaponAbility checks the animation first.
        /// </summary>
        Texture2D CurrentAbilityTexture;
        Texture2D CurrentPowerupTexture;
        Animation CurrentPowerupAnimation;
        SpriteFont menuFontCustom;
        SpriteFont menuFont;
        /// <summary>
        /// Used for the page text and for its wrap measurement, so LoadContent must set it before
        /// generateRealText runs.
        /// </summary>
        SpriteFont textFont;

        /* Display logic starts */
        int CurrentLevel;
        /// <summary>
        /// Gates the level heading, the portrait, the mission info and the weapon arrays; it is
        /// only set by the level constructor, so SetCurrentPageSet leaves it unchanged.
        /// </summary>
        bool RegularLevel;
        /// <summary>
        /// Set by LoadContent; lets a non-regular level still show the portrait and its frame.
        /// </summary>
        bool tutorialLevel;

        //The time one tip text is display
        const int tipTextDisplayDuration = 2000;
        /// <summary>
        /// Counts down from tipTextDisplayDuration once the player has spawned; fading starts when
        /// it drops below 1000.
        /// </summary>
        float tipTextTimer;
        /// <summary>
        /// Alpha multiplier for the tip text, going from 1 down to 0 in steps of 0.01 per
        /// UpdateTipText call.
        /// </summary>
        float tipTextFadeAmount;
        /// <summary>
        /// Caption under the new weapon or ability panel; empty when the level introduces neither.
        /// </summary>
        string newWeaponText;

        /// <summary>
        /// A sound plays on one of every talkingSoundFrameDelay calls to UpdateTalkingSound, which
        /// Update makes once per typed character, not once per frame.
        /// </summary>
        const int talkingSoundFrameDelay = 2;
        int talkingSoundDelayCounter = 0;
        /// <summary>
        /// Sounds left in the current burst before switching to the other talking sample.
        /// </summary>
        int repeatCount = 0;
        /// <summary>
        /// Selects which of the two talking samples plays; it toggles between 0 and 1 at the start
        /// of each burst.
        /// </summary>
        int flipFlop = 0;

        /// <summary>
        /// Marks pages already reached by going forward, so that revisiting one shows it complete
        /// at once; sized for pages 0 to 9.
        /// </summary>
        bool[] readThisPage = new bool[10];

        /// <summary>
        /// Layout for DrawControlText on levels 44 and up, with basics on the left and weapons on
        /// the right.
        /// </summary>
        Vector2 basicsTitlePos = new Vector2(410, 680);
        Vector2 basicsTextPos = new Vector2(150, 750);

        Vector2 weaponsTitlePos = new Vector2(1250, 680);
        Vector2 weaponsTextPos = new Vector2(980, 750);

        /// <summary>
        /// Classifies the level: 0 to 40 are missions and 60 to 88 are challenges, both regular,
        /// while anything else (negative, 41 to 59, or 89 and up) is not. &amp;&amp; binds tighter
        /// than ||, so the test reads as those two ranges.
        /// </summary>
        public InstructionManager(int currentLevel)
        {
            CurrentLevel = currentLevel;
            if (CurrentLevel >= 0 && CurrentLevel <= 40 || (CurrentLevel >= 60 && CurrentLevel < 89))
            {
                RegularLevel = true;
            }
            else
            {
                RegularLevel = false;
            }
        }

        /// <summary>
        /// Leaves CurrentLevel at 0 and RegularLevel false, so Initialize still builds the level 0
        /// page text but skips the weapon arrays.
        /// </summary>
        public InstructionManager()
        {

        }

        public void Initialize()
        {
            // Order matters here: DrawMissionInfo reads the weapon arrays, the briefing display
            // needs the font from LoadContent, and SetTipTextDisplay runs last and clears
            // currentTextDisplayed again after generateRealText.
            currentPage = 0;
            rawText = "";
            InitializeAvailableWeapons();
            // A negative level skips the page text entirely, so Info.InstructionText is never
            // indexed with it here.
            if (CurrentLevel >= 0)
            {
                InitializeBriefingDisplay(CurrentLevel);
            }
            SetTipTextDisplay();
        }



        /// <summary>
        /// Fonts and the tutorial flag are always taken. The frame and portrait are loaded for
        /// briefings and tutorials, and the weapon icons and ability pictures only for briefings.
        /// CurrentLevel must already be set, since it selects the portrait.
        /// </summary>
        public void LoadContent(ContentManager content, bool isBriefing, bool isTutorial)
        {
            menuFontCustom = Resources.menuFontCustom;
            menuFont = Resources.menuFont;
            textFont = Resources.textFont;
            tutorialLevel = isTutorial;
            if (isBriefing | isTutorial)
            {
                IntroScreenFrameTexture = content.Load<Texture2D>("Textures/MenuFrames/LevelIntroFrameTrim2");
                LoadAndSetupCharacterTexture(CurrentLevel, content);
                if (isBriefing)
                {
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

                    HealthPowerupTexture = Resources.HealthPowerupTexture;
                    ShieldPowerupTexture = Resources.ShieldPowerupTexture;
                    MGPowerupTexture = Resources.MGPowerupTexture;
                    GGPowerupTexture = Resources.GGPowerupTexture;
                    SpreadPowerupTexture = Resources.SpreadPowerupTexture;
                    BasicLaserPowerupTexture =Resources.BasicLaserPowerupTexture;
                    DisruptorPowerupTexture =Resources.DisruptorPowerupTexture;
                    PlasmaPowerupTexture = Resources.PlasmaPowerupTexture;
                    BasicMissilePowerupTexture = Resources.BasicMissilePowerupTexture;
                    HomingMissilePowerupTexture = Resources.HomingMissilePowerupTexture;
                    SwarmMissilePowerupTexture =Resources.SwarmMissilePowerupTexture;
                    NukeMissilePowerupTexture = Resources.NukeMissilePowerupTexture;
                    DFlowerPowerupTexture = Resources.DFlowerPowerupTexture;
                    VortexPowerupTexture =Resources.VortexPowerupTexture;
                    MinePowerupTexture =Resources.MinePowerupTexture;
                    MagMinePowerupTexture =Resources.MagMinePowerupTexture;
                    TurretPowerupTexture = Resources.TurretPowerupTexture;

                    ShieldTexture = content.Load<Texture2D>("Textures/Background/BriefingScreen/AbilityPics/ShieldSS_2");
                    RepulsorTexture = content.Load<Texture2D>("Textures/Background/BriefingScreen/AbilityPics/RepulsorSS_2");
                    AutoTurretTexture = content.Load<Texture2D>("Textures/Background/BriefingScreen/AbilityPics/AutoTurretSS_2");
                    WarpTexture = content.Load<Texture2D>("Textures/Background/BriefingScreen/AbilityPics/WarpSS_2");
                }
            }
        }

        /// <summary>
        /// Does nothing for non-regular levels and leaves the arrays null; DrawMissionInfo, their
        /// only reader here, runs only when RegularLevel is true.
        /// </summary>
        void InitializeAvailableWeapons()
        {
            if (RegularLevel)
            {
                GunsAvailable = Info.GunsText[CurrentLevel].Split(' ');
                LasersAvailable = Info.LasersText[CurrentLevel].Split(' ');
                MissilesAvailable = Info.MissilesText[CurrentLevel].Split(' ');
                BotsAvailable = Info.BotsText[CurrentLevel].Split(' ');
                SupersAvailable = Info.SupersText[CurrentLevel].Split(' ');
            }
        }

        /// <summary>
        /// Restarts the briefing for a level. The input lock, portrait animation and page go back
        /// to their start, and every page except page 0 is marked unread. Then the first page is
        /// wrapped and the new weapon or ability is chosen.
        /// </summary>
        public void InitializeBriefingDisplay(int currentLevel)
        {
            CurrentLevel = currentLevel;
            instructionDelayInput = instructionDelayInterval;
            characterTextureIndex = 0;
            characterFrameDelayCounter = 0;
            currentPage = 0;
            for (int i = 0; i < 10; i++)
            {
                readThisPage[i] = false;
            }
            readThisPage[0] = true;
            generateRealText();
            SetPowerupTextureAndText(CurrentLevel);
        }

        /// <summary>
        /// Shows the tip fully opaque for tipTextDisplayDuration milliseconds and clears the typed
        /// text.
        /// </summary>
        void SetTipTextDisplay()
        {
            tipTextFadeAmount = 1;
            tipTextTimer = tipTextDisplayDuration;
            currentTextDisplayed = "";
        }

        /// <summary>
        /// Switches to another row of Info.InstructionText by treating the given number as the
        /// level; the weapon arrays and RegularLevel keep the values from the level the object was
        /// built with.
        /// </summary>
        public void SetCurrentPageSet(int currentPageSet)
        {
            currentPage = 0;
            rawText = "";
            CurrentLevel = currentPageSet;
            InitializeBriefingDisplay(CurrentLevel);
        }

        /// <summary>
        /// Maps the level numbers that introduce something new to a powerup sprite or an ability
        /// picture, plus a caption. Other levels leave all three cleared, so no panel is drawn. The
        /// textures must already be loaded by LoadContent, or the fields stay null and nothing
        /// shows.
        /// </summary>
        void SetPowerupTextureAndText(int currentLevel)
        {
            CurrentAbilityTexture = null;
            CurrentPowerupAnimation = null;
            CurrentPowerupTexture = null;
            newWeaponText = "";
            if (currentLevel == 1)
            {
                CurrentPowerupTexture = MGPowerupTexture;
                newWeaponText = "Machine Gun";
            }
            else if (currentLevel == 2)
            {
                CurrentPowerupTexture = BasicMissilePowerupTexture;
                newWeaponText = "Missile";
            }
            else if (currentLevel == 3)
            {
                CurrentAbilityTexture = ShieldTexture;
                newWeaponText = "Shields";
            }
            else if (currentLevel == 4)
            {
                CurrentPowerupTexture = HomingMissilePowerupTexture;
                newWeaponText = "Homing Missile";
            }
            else if (currentLevel == 8)
            {
                CurrentPowerupTexture = GGPowerupTexture;
                newWeaponText = "Gatling Gun";
            }
            else if (currentLevel == 10)
            {
                CurrentPowerupTexture = MinePowerupTexture;
                newWeaponText = "Bomb-Bot";
            }
            else if (currentLevel == 12)
            {
                CurrentAbilityTexture = RepulsorTexture;
                newWeaponText = "Repulsor";
            }
            else if (currentLevel == 14)
            {
                CurrentPowerupTexture = SpreadPowerupTexture;
                newWeaponText = "Spread Gun";
            }
            else if (currentLevel == 17)
            {
                CurrentPowerupTexture = SwarmMissilePowerupTexture;
                newWeaponText = "Swarm Missile";
            }
            else if (currentLevel == 19)
            {
                CurrentAbilityTexture = AutoTurretTexture;
                newWeaponText = "Auto-Turret";
            }
            else if (currentLevel == 20)
            {
                CurrentPowerupTexture = BasicLaserPowerupTexture;
                newWeaponText = "Laser Gun";
            }
            else if (currentLevel == 23)
            {
                CurrentPowerupTexture = MagMinePowerupTexture;
                newWeaponText = "Mag Mine";
            }
            else if (currentLevel == 25)
            {
                CurrentPowerupTexture = TurretPowerupTexture;
                newWeaponText = "Drop-Turret";
            }
            else if (currentLevel == 27)
            {
                CurrentAbilityTexture = WarpTexture;
                newWeaponText = "Warp";
            }
            else if (currentLevel == 29)
            {
                CurrentPowerupTexture = DisruptorPowerupTexture;
                newWeaponText = "Disruptor";
            }
            else if (currentLevel == 30)
            {
                CurrentPowerupTexture = NukeMissilePowerupTexture;
                newWeaponText = "Nuke";
            }
            else if (currentLevel == 33)
            {
                CurrentPowerupTexture = VortexPowerupTexture;
                newWeaponText = "Vortex Missile";
            }
            else if (currentLevel == 35)
            {
                CurrentPowerupTexture = PlasmaPowerupTexture;
                newWeaponText = "Plasma Cannon";
            }
            else if (currentLevel == 37)
            {
                CurrentPowerupTexture = DFlowerPowerupTexture;
                newWeaponText = "Death Flower";
            }
            // Only powerups get an animation, anchored at (1510, 850); abilities are drawn as a
            // still picture near that spot.
            if (CurrentPowerupTexture != null)
            {
                CurrentPowerupAnimation = new Animation();
                CurrentPowerupAnimation.Initialize(CurrentPowerupTexture, new Vector2(1510, 850), new Vector2(40, 40), 81, 81, 60, 30, -1, -1, Color.White, 1.2f, true, 0, 20);
            }
        }


        /// <summary>
        /// Picks one of three 48-frame portrait sequences by level and loads every frame. The index
        /// is formatted with two digits and appended to a prefix ending in _000, so i = 7 gives
        /// ..._00007 and i = 47 gives ..._00047. Levels not listed in the first two branches use
        /// the last sequence.
        /// </summary>
        void LoadAndSetupCharacterTexture(int currentLevel, ContentManager content)
        {
            if (currentLevel == 6 || currentLevel == 16 || currentLevel == 21 || currentLevel == 31 || currentLevel == 36) //Red
            {
                currentCharacter = levelCharacter.Red;
                for (int i = 0; i < CharacterTexture.Length; i++)
                {
                    string texName = "Textures/Characters/Pilot/General Distortion_000";
                    texName += i.ToString("00");
                    CharacterTexture[i] = content.Load<Texture2D>(texName);
                }
            }
            else if (currentLevel == 4 || currentLevel == 12 || currentLevel == 13 || currentLevel == 17 || currentLevel == 23 || currentLevel == 27 || currentLevel == 29 || currentLevel == 33 || currentLevel == 37 || currentLevel == 63 || currentLevel == 65) //Doc
            {
                currentCharacter = levelCharacter.Doc;
                for (int i = 0; i < CharacterTexture.Length; i++)
                {
                    string texName = "Textures/Characters/Doctor/Doc Distortion_000";
                    texName += i.ToString("00");
                    CharacterTexture[i] = content.Load<Texture2D>(texName);
                }
            }
            else //Plain General
            {
                currentCharacter = levelCharacter.General;
                for (int i = 0; i < CharacterTexture.Length; i++)
                {
                    string texName = "Textures/Characters/General/General Distortion_000";
                    texName += i.ToString("00");
                    CharacterTexture[i] = content.Load<Texture2D>(texName);
                }
            }
        }

        /// <summary>
        /// Greedy word wrap of the current page. Words are added to a line until the line plus the
        /// next word, measured at scale 1.2, would pass maxLengthPerLine, and then the line is
        /// flushed. Each word keeps a trailing space, and a word wider than the limit is never
        /// split. Also resets the typing state so Update starts from the first character.
        /// </summary>
        void generateRealText()
        {
            rawText = Info.InstructionText[CurrentLevel, currentPage];
            currentTextDisplayed = "";
            realText.Clear();
            currentLetter = 0;
            string[] words = rawText.Split(' ');

            string temp = "";
            foreach (string word in words)
            {
                // The test measures the line plus the word without its trailing space. Example:
                // 650 px of line plus an 80 px word is 730 px, and 730 × 1.2 = 876 > 846, so the
                // word starts a new line.
                if (textFont.MeasureString(temp + word).X * 1.2f > maxLengthPerLine)
                {
                    realText.AppendLine(temp);
                    temp = "";
                }

                temp += string.Format("{0} ", word);
            }

            // Flushes the last line, then removes the final character, which comes from the line
            // terminator AppendLine added.
            if (temp.Length > 0)
            {
                realText.AppendLine(temp);
                realText.Remove(realText.Length - 1, 1);
            }
        }

        /// <summary>
        /// Advances the powerup animation and the portrait on every call and counts down the input
        /// lock. Once the letter delay has run out, it types at most one character per call.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            if (CurrentPowerupAnimation != null)
            {
                CurrentPowerupAnimation.Update(gameTime);
            }
            UpdateCharacterTexture();

            instructionDelayInput -= gameTime.ElapsedGameTime.Milliseconds;
            // Leftover negative time carries over. With a 10 ms letter pause and 16 ms frames, the
            // delay goes 10, then -6, then 4 after the next letter, so letters appear about every
            // other frame. ElapsedGameTime.Milliseconds is the millisecond part of the TimeSpan,
            // which equals the total for frames under a second.
            if (delayToNextLetter > 0)
            {
                delayToNextLetter -= gameTime.ElapsedGameTime.Milliseconds;
                return;
            }

            //The delay for a letter
            if (currentLetter < realText.Length - 1)
            {
                // The underscore is a cursor added after each character; it is removed first so
                // the ending checks below see the real text.
                if (currentTextDisplayed.EndsWith("_"))
                {
                    currentTextDisplayed = currentTextDisplayed.Remove(currentTextDisplayed.Length - 1);
                }

                // The pause depends on the last character already shown, not on the next one.
                // These abbreviations are tested before the dot rules so they keep the short
                // letter pause instead of a sentence pause. Only letters, spaces and these
                // abbreviations trigger the talking sound; punctuation pauses are silent.
                if (currentTextDisplayed.EndsWith("Dr.") || currentTextDisplayed.EndsWith("Mr.") || currentTextDisplayed.EndsWith("Cmdr.") || currentTextDisplayed.EndsWith("games."))
                {
                    delayToNextLetter += delayAfterLetter;
                    UpdateTalkingSound();
                }
                else if (currentTextDisplayed.EndsWith(".."))
                {
                    // The ellipsis test comes before the single-dot rule, so each dot after the
                    // first in a run pauses 170 ms rather than 500.
                    delayToNextLetter += delayAfterEllipsesDot;
                }
                else if (currentTextDisplayed.EndsWith(".") || currentTextDisplayed.EndsWith("!") || currentTextDisplayed.EndsWith("?"))
                {
                    delayToNextLetter += delayAfterSentence;
                }
                else if (currentTextDisplayed.EndsWith(" -") || currentTextDisplayed.EndsWith(";"))
                {
                    delayToNextLetter += delayAfterBreak;
                }
                else if (currentTextDisplayed.EndsWith(",") || currentTextDisplayed.EndsWith(":"))
                {
                    delayToNextLetter += delayAfterComma;
                }
                else if (currentTextDisplayed.EndsWith(" "))
                {
                    delayToNextLetter += delayAfterWord;
                    UpdateTalkingSound();
                }
                else
                {
                    delayToNextLetter += delayAfterLetter;
                    UpdateTalkingSound();
                }

                // An opening bracket already shown reveals the rest of the page at once.
                // currentLetter is set to Length - 2 and the text to the whole page minus its last
                // character; the increment below then brings currentLetter to Length - 1, which
                // ends the typing.
                if (currentTextDisplayed.EndsWith("(") || currentTextDisplayed.EndsWith("["))
                {
                    currentLetter = realText.Length - 2;
                    currentTextDisplayed = realText.ToString(); //Set text display directly to page
                    currentTextDisplayed = currentTextDisplayed.Remove(currentTextDisplayed.Length - 1);
                }
                else
                {
                    currentTextDisplayed += realText.ToString().Substring(currentLetter, 1);
                }

                // The cursor is re-added after every step, so after the last character it stays on
                // screen until a skip replaces the text.
                currentTextDisplayed += "_";
                currentLetter++;
            }
        }

        /// <summary>
        /// Plays a sound on every second call. A play sets the counter to 2 and the trailing
        /// decrement leaves it at 1, so the next call skips and brings it to 0. Each burst has 3 to
        /// 6 sounds (Random.Next excludes 7) from one sample before flipFlop switches to the other.
        /// flipFlop starts at 0 and is incremented before the first play, so the first burst uses
        /// talkingSound7.
        /// </summary>
        void UpdateTalkingSound()
        {
            if (talkingSoundDelayCounter <= 0)
            {
                if (repeatCount <= 0)
                {
                    repeatCount = rand.Next(3, 7);
                    flipFlop++;
                    if (flipFlop >= 2)
                    {
                        flipFlop = 0;
                    }
                }
                if (flipFlop == 0)
                {
                    AudioManager.PlaySound("talkingSound5", true);
                }
                else if (flipFlop == 1)
                {
                    AudioManager.PlaySound("talkingSound7", true);
                }
                repeatCount--;
                talkingSoundDelayCounter = talkingSoundFrameDelay;
            }
            talkingSoundDelayCounter--;
        }

        /// <summary>
        /// Called once per Update. The counter starts at 0, so the first call moves straight to
        /// frame 1; after that every third call advances, cycling the 48 frames in 144 calls.
        /// </summary>
        void UpdateCharacterTexture()
        {
            characterFrameDelayCounter--;
            if (characterFrameDelayCounter <= 0)
            {
                characterTextureIndex++;
                if (characterTextureIndex > CharacterTexture.Count() - 1)
                {
                    characterTextureIndex = 0;
                }
                characterFrameDelayCounter = TextureSwitchDelay;
            }
        }

        /// <summary>
        /// Fading is counted in calls, not time: once the timer is below 1000 ms, each call removes
        /// 0.01 alpha, so a full fade takes 100 calls whatever the frame length. Nothing changes
        /// until Options.hasPlayerSpawned is true.
        /// </summary>
        public void UpdateTipText(GameTime gameTime)
        {
            if (Options.hasPlayerSpawned)
            {
                tipTextTimer -= gameTime.ElapsedGameTime.Milliseconds;
                if (tipTextTimer < 1000)
                {
                    tipTextFadeAmount -= 0.01f;
                }
                if (tipTextFadeAmount < 0)
                {
                    tipTextFadeAmount = 0;
                }
            }
        }

        /// <summary>
        /// When displayText is true, draws the heading for regular levels and the portrait and
        /// frame for regular or tutorial levels. It then draws the new weapon or ability panel, the
        /// typed text, and the mission details for regular levels.
        /// </summary>
        public void Draw(SpriteBatch spriteBatch, bool displayText)
        {
            if (displayText)
            {
                string levelStringToDisplay = "";
                // Levels above 40 are numbered as challenges counted from 60, so level 60 shows
                // Challenge 1 and 88 shows Challenge 29.
                if (CurrentLevel <= 40)
                {
                    levelStringToDisplay = "Mission " + (CurrentLevel).ToString();
                }
                else
                {
                    levelStringToDisplay = "Challenge " + (CurrentLevel - 59).ToString();
                }
                if (RegularLevel)
                {
                    spriteBatch.DrawString(menuFontCustom, levelStringToDisplay, new Vector2(960, 240), Color.Aqua, 0, new Vector2(textFont.MeasureString(levelStringToDisplay).X / 2, 0), 1.4f, SpriteEffects.None, 0.01f);
                }

                Vector2 screenPos = new Vector2(300, 260);
                // The frame texture is loaded only when LoadContent ran with the briefing or
                // tutorial flag set.
                if (RegularLevel || tutorialLevel)
                {
                    if (CharacterTexture[characterTextureIndex] != null)
                    {
                        spriteBatch.Draw(CharacterTexture[characterTextureIndex], screenPos + new Vector2(27, 30), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.11f);
                    }
                    spriteBatch.Draw(IntroScreenFrameTexture, screenPos, null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.12f);
                }
                DrawNewWeaponAbility(spriteBatch);
                // Levels from 89 up raise the text block by 160 pixels; the (370, 30) offset below
                // keeps the text to the right of the portrait area.
                if (CurrentLevel >= 89)
                {
                    screenPos = new Vector2(300, 100);
                }
                spriteBatch.DrawString(textFont, currentTextDisplayed, screenPos + new Vector2(370, 30), Color.White, 0, Vector2.Zero, 1.2f, SpriteEffects.None, 0.01f);
                if (RegularLevel)
                {
                    DrawMissionInfo(spriteBatch);
                }
            }
        }

        /// <summary>
        /// A powerup animation takes priority over an ability picture. Captions are centred
        /// horizontally by using half their measured width as the origin. For weapons they sit 80
        /// pixels above and 50 below the animation position, and the ability picture is centred on
        /// its own midpoint.
        /// </summary>
        void DrawNewWeaponAbility(SpriteBatch spriteBatch)
        {
            if (CurrentPowerupAnimation != null)
            {
                string newWeaponTextToDisplay = "New Weapon";
                Vector2 powerUpAnimPos=CurrentPowerupAnimation.Position;
                spriteBatch.DrawString(menuFontCustom, newWeaponTextToDisplay, powerUpAnimPos + new Vector2(0, -80), Color.Aqua, 0, new Vector2(menuFontCustom.MeasureString(newWeaponTextToDisplay).X / 2, 0), 1.2f, SpriteEffects.None, 0);
                CurrentPowerupAnimation.Draw(spriteBatch);
                spriteBatch.DrawString(menuFontCustom, newWeaponText, powerUpAnimPos + new Vector2(0, 50), Color.Aqua, 0, new Vector2(menuFontCustom.MeasureString(newWeaponText).X / 2, 0), 1.2f, SpriteEffects.None, 0);
            }
            else if (CurrentAbilityTexture != null)
            {
                string newAbilityTextToDisplay = "New Ability";
                Vector2 pos = new Vector2(1490, 880);
                spriteBatch.DrawString(menuFontCustom, newAbilityTextToDisplay, pos + new Vector2(0, -110), Color.Aqua, 0, new Vector2(menuFontCustom.MeasureString(newAbilityTextToDisplay).X / 2, 0), 1.2f, SpriteEffects.None, 0);
                spriteBatch.Draw(CurrentAbilityTexture, pos + new Vector2(0, 18), null, Color.White, 0, new Vector2(CurrentAbilityTexture.Width/2, CurrentAbilityTexture.Height/2), 1, SpriteEffects.None, 0);
                spriteBatch.DrawString(menuFontCustom, newWeaponText, pos + new Vector2(0, 125), Color.Aqua, 0, new Vector2(menuFontCustom.MeasureString(newWeaponText).X / 2, 0), 1.2f, SpriteEffects.None, 0);
            }
        }

        /// <summary>
        /// Reads the Info tables by CurrentLevel. A category whose first code is empty is skipped,
        /// and each drawn category pushes the next one in its column 90 pixels down. Missiles, bots
        /// and supers share the column at x 1040; guns and lasers share the one at x 1260.
        /// </summary>
        void DrawMissionInfo(SpriteBatch spriteBatch)
        {
            spriteBatch.DrawString(menuFontCustom, "Lives:", new Vector2(265, 770), Color.Aqua, 0, Vector2.Zero, 1.2f, SpriteEffects.None, 0);
            spriteBatch.DrawString(menuFontCustom, Info.LivesText[CurrentLevel], new Vector2(390, 772), Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 0);
            spriteBatch.DrawString(menuFontCustom, "Type: ", new Vector2(265, 810), Color.Aqua, 0, Vector2.Zero, 1.2f, SpriteEffects.None, 0);
            spriteBatch.DrawString(menuFontCustom, Info.LevelTypeText[CurrentLevel], new Vector2(390, 812), Color.White, 0, Vector2.Zero, 1f, SpriteEffects.None, 0);

            // The abilities value uses the plain menu font, unlike the other values in this panel.
            if (Info.AbilitiesText[CurrentLevel] != "")
            {
                spriteBatch.DrawString(menuFontCustom, "Abilities:", new Vector2(710, 770), Color.Aqua, 0, Vector2.Zero, 1.2f, SpriteEffects.None, 0);
                spriteBatch.DrawString(menuFont, Info.AbilitiesText[CurrentLevel], new Vector2(710, 810), Color.White, 0, Vector2.Zero, 1.2f, SpriteEffects.None, 0);
            }

            Vector2 MissileAvailablePosition = new Vector2(1040, 770);
            string MissilesTextToDisplay;
            if (MissilesAvailable[0] != "")
            {
                MissilesTextToDisplay = "Missiles";
                Vector2 TextPosition = MissileAvailablePosition;
                DrawWeaponCluster(spriteBatch, TextPosition, MissilesTextToDisplay, MissilesAvailable);
                MissileAvailablePosition.Y += 90;
            }
            if (BotsAvailable[0] != "")
            {
                string BotTextToDisplay = "Bots";
                Vector2 TextPosition = MissileAvailablePosition;
                DrawWeaponCluster(spriteBatch, TextPosition, BotTextToDisplay, BotsAvailable);
                MissileAvailablePosition.Y += 90;
            }
            if (SupersAvailable[0] != "")
            {
                string SupersTextToDisplay = "Supers";
                Vector2 TextPosition = MissileAvailablePosition;
                DrawWeaponCluster(spriteBatch, TextPosition, SupersTextToDisplay, SupersAvailable);
            }

            Vector2 LaserAvailablePosition = new Vector2(1260, 770);
            if (GunsAvailable[0] != "")
            {
                string GunsTextToDisplay = "Guns";
                Vector2 TextPosition = LaserAvailablePosition;
                DrawWeaponCluster(spriteBatch, TextPosition, GunsTextToDisplay, GunsAvailable);
                LaserAvailablePosition.Y += 90;
            }
            if (LasersAvailable[0] != "")
            {
                string gunsTextToDisplay = "Lasers";
                Vector2 TextPosition = LaserAvailablePosition;
                DrawWeaponCluster(spriteBatch, TextPosition, gunsTextToDisplay, LasersAvailable);
            }
        }

        /// <summary>
        /// Draws a centred category label with a row of icons below it, 60 pixels apart and
        /// starting 27 pixels left per icon. For three codes the x offsets are -81, -21 and 39.
        /// </summary>
        void DrawWeaponCluster(SpriteBatch spriteBatch, Vector2 textPosition, string weaponName, string[] weaponArray)
        {
            spriteBatch.DrawString(menuFontCustom, weaponName, textPosition, Color.Aqua, 0, new Vector2(menuFontCustom.MeasureString(weaponName).X / 2, 0), 1.2f, SpriteEffects.None, 0);
            if (weaponArray != null )
            {
                for (int i = 0; i < weaponArray.Length; i++)
                {
                    Vector2 weaponPosition = textPosition + new Vector2(-27 * weaponArray.Length + 60 * i, 30);
                    DrawAvailableWeapons(spriteBatch, weaponPosition, weaponArray[i]);
                }
            }
        }

        /// <summary>
        /// Maps a short weapon code from the Info tables to its overlay icon at 0.8 scale; any code
        /// not listed, including the empty string, draws nothing.
        /// </summary>
        void DrawAvailableWeapons(SpriteBatch spriteBatch, Vector2 position, string weaponToDraw)
        {
            float overlayTextureScaleFactor = 0.8f;
            string castedweaponString = weaponToDraw;
            switch (castedweaponString)
            {
                case "mg":
                    spriteBatch.Draw(MGOverlayTexture, position, null, Color.White, 0f, Vector2.Zero, overlayTextureScaleFactor, SpriteEffects.None, 0.1f);
                    break;
                case "gg":
                    spriteBatch.Draw(GGOverlayTexture, position, null, Color.White, 0f, Vector2.Zero, overlayTextureScaleFactor, SpriteEffects.None, 0.1f);
                    break;
                case "sg":
                    spriteBatch.Draw(SpreadOverlayTexture, position, null, Color.White, 0f, Vector2.Zero, overlayTextureScaleFactor, SpriteEffects.None, 0.1f);
                    break;
                case "l":
                    spriteBatch.Draw(BasicLaserOverlayTexture, position, null, Color.White, 0f, Vector2.Zero, overlayTextureScaleFactor, SpriteEffects.None, 0.1f);
                    break;
                case "p":
                    spriteBatch.Draw(PlasmaOverlayTexture, position, null, Color.White, 0f, Vector2.Zero, overlayTextureScaleFactor, SpriteEffects.None, 0.1f);
                    break;
                case "d":
                    spriteBatch.Draw(DisruptorOverlayTexture, position, null, Color.White, 0f, Vector2.Zero, overlayTextureScaleFactor, SpriteEffects.None, 0.1f);
                    break;
                case "m":
                    spriteBatch.Draw(BasicMissileOverlayTexture, position, null, Color.White, 0f, Vector2.Zero, overlayTextureScaleFactor, SpriteEffects.None, 0.1f);
                    break;
                case "h":
                    spriteBatch.Draw(HomingOverlayTexture, position, null, Color.White, 0f, Vector2.Zero, overlayTextureScaleFactor, SpriteEffects.None, 0.1f);
                    break;
                case "s":
                    spriteBatch.Draw(SwarmOverlayTexture, position, null, Color.White, 0f, Vector2.Zero, overlayTextureScaleFactor, SpriteEffects.None, 0.1f);
                    break;
                case "bb":
                    spriteBatch.Draw(MineOverlayTexture, position, null, Color.White, 0f, Vector2.Zero, overlayTextureScaleFactor, SpriteEffects.None, 0.1f);
                    break;
                case "mm":
                    spriteBatch.Draw(MagMineOverlayTexture, position, null, Color.White, 0f, Vector2.Zero, overlayTextureScaleFactor, SpriteEffects.None, 0.1f);
                    break;
                case "t":
                    spriteBatch.Draw(TurretOverlayTexture, position, null, Color.White, 0f, Vector2.Zero, overlayTextureScaleFactor, SpriteEffects.None, 0.1f);
                    break;
                case "n":
                    spriteBatch.Draw(NukeOverlayTexture, position, null, Color.White, 0f, Vector2.Zero, overlayTextureScaleFactor, SpriteEffects.None, 0.1f);
                    break;
                case "df":
                    spriteBatch.Draw(DFlowerOverlayTexture, position, null, Color.White, 0f, Vector2.Zero, overlayTextureScaleFactor, SpriteEffects.None, 0.1f);
                    break;
                case "v":
                    spriteBatch.Draw(VortexOverlayTexture, position, null, Color.White, 0f, Vector2.Zero, overlayTextureScaleFactor, SpriteEffects.None, 0.1f);
                    break;
            }
        }
        /// <summary>
        /// Race mode replaces the per-level tip with a fixed line. Otherwise the level's tip, if
        /// any, is centred at y 500 with its alpha scaled by tipTextFadeAmount. Nothing is drawn
        /// for negative levels.
        /// </summary>
        public void DrawTipText(SpriteBatch spriteBatch)
        {
            if (CurrentLevel >= 0)
            {
                if (Options.CurrentGameMode == Options.GameModes.Race)
                {
                    spriteBatch.DrawString(textFont, "Wanna Race?", new Vector2((GlobalVariables.ResolutionX / 2f), 500), Color.AliceBlue * tipTextFadeAmount, 0, new Vector2(textFont.MeasureString("Wanna Race?").X / 2, 0), 1.4f, SpriteEffects.None, 0);
                }
                else
                {
                    if (Info.TipText[CurrentLevel] != null)
                    {
                        spriteBatch.DrawString(textFont, Info.TipText[CurrentLevel], new Vector2((GlobalVariables.ResolutionX / 2f), 500), Color.AliceBlue * tipTextFadeAmount, 0, new Vector2(textFont.MeasureString(Info.TipText[CurrentLevel]).X / 2, 0), 1.4f, SpriteEffects.None, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Draws help text from Info.ControlText, one column per entry of its second dimension.
        /// Levels 42 and 43 show their own row, 265 pixels apart. From 44 up, the current row only
        /// decides which columns are visited; the text comes from rows 43 (basics, 250 pixels
        /// apart) and 44 (weapons, 290 pixels apart), and both titles are drawn again for each
        /// visited column. Levels below 42 draw nothing.
        /// </summary>
        public void DrawControlText(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < Info.ControlText.GetLength(1); i++)
            {
                if (Info.ControlText[CurrentLevel, i] != null)
                {
                    if (CurrentLevel == 42 || CurrentLevel == 43)
                    {
                        spriteBatch.DrawString(textFont, Info.ControlText[CurrentLevel, i], (basicsTextPos) + new Vector2(265 * i, 0), Color.AliceBlue, 0, Vector2.Zero, 1.2f, SpriteEffects.None, 0.9f);
                    }
                    else if (CurrentLevel >= 44)
                    {
                        //Basics
                        spriteBatch.DrawString(textFont, "Basics", basicsTitlePos, Color.AliceBlue, 0, Vector2.Zero, 1.6f, SpriteEffects.None, 0.9f);
                        spriteBatch.DrawString(textFont, Info.ControlText[43, i], basicsTextPos + new Vector2(250 * i, 0), Color.AliceBlue, 0, Vector2.Zero, 1.2f, SpriteEffects.None, 0.9f);

                        //Weapons
                        spriteBatch.DrawString(textFont, "Weapons", weaponsTitlePos, Color.AliceBlue, 0, Vector2.Zero, 1.6f, SpriteEffects.None, 0.9f);
                        spriteBatch.DrawString(textFont, Info.ControlText[44, i], weaponsTextPos + new Vector2(290 * i, 0), Color.AliceBlue, 0, Vector2.Zero, 1.2f, SpriteEffects.None, 0.9f);
                    }
                }
            }
        }
        /// <summary>
        /// Returns true only when advance is pressed on a fully shown last page, and every press is
        /// ignored until instructionDelayInput runs out. Presses are compared with the previous
        /// states, so holding a button acts only once.
        /// </summary>
        public bool HandleControllerInput(GamePadState gamePadState, GamePadState lastGamePadState, KeyboardState keyState, KeyboardState lastKeyState)
        {
            bool exitBriefingPlayState = false;
            if (instructionDelayInput <= 0)
            {
                if ((gamePadState.Buttons.A == ButtonState.Pressed && lastGamePadState.Buttons.A == ButtonState.Released) || (keyState.IsKeyDown(Keys.A) && lastKeyState.IsKeyUp(Keys.A) || (keyState.IsKeyDown(Keys.Enter) && lastKeyState.IsKeyUp(Keys.Enter))))
                {
                    // A press while typing shows the whole page without the cursor and moves
                    // currentLetter to the end, so Update stops typing.
                    if (currentLetter < realText.Length - 1)
                    {
                        currentLetter = realText.Length - 1;
                        currentTextDisplayed = realText.ToString();
                    }
                    else
                    {
                        // The next page exists when its entry is non-empty; otherwise this press
                        // ends the briefing.
                        if (!string.IsNullOrEmpty(Info.InstructionText[CurrentLevel, currentPage + 1]))
                        {
                            currentPage++;
                            generateRealText();
                            // Level 21 starts a music track on reaching its second page.
                            if (currentPage == 1 && CurrentLevel == 21)
                            {
                                AudioManager.PlayMusic("rockin", true, false, false);
                            }
                            // Pages already reached by going forward show complete straight away;
                            // the flag is set after the check, so a first visit types normally.
                            if (readThisPage[currentPage])
                            {
                                currentLetter = realText.Length - 1;
                                currentTextDisplayed = realText.ToString();
                            }
                            readThisPage[currentPage] = true;
                        }
                        else
                        {
                            exitBriefingPlayState = true;
                        }
                    }
                }
                // Back is checked after advance, so both can act in the same call. Going back
                // always shows the previous page complete; on page 0 it only completes the current
                // page.
                if ((gamePadState.Buttons.B == ButtonState.Pressed && lastGamePadState.Buttons.B == ButtonState.Released) || (keyState.IsKeyDown(Keys.B) && lastKeyState.IsKeyUp(Keys.B) || (keyState.IsKeyDown(Keys.Back) && lastKeyState.IsKeyUp(Keys.Back))))
                {
                    if (currentPage > 0)
                    {
                        currentPage--;
                        generateRealText();
                    }
                    currentLetter = realText.Length - 1;
                    currentTextDisplayed = realText.ToString();
                }
            }
            return exitBriefingPlayState;
        }
    }
}
