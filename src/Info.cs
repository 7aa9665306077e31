/*
 * Holds the game's on-screen text and its per-level tables as static fields that InitializeText
 * fills in place. The arrays are allocated by their field initializers before any of them is read,
 * so InitializeText only writes into them. It first has InitializeBriefingTextPC set briefing, tip
 * and control text. It then sets prompts, pause tips, tutorial lines and difficulty blurbs, and
 * for each level the ship count, type, equipment codes, distance and enemy set. Every per-level
 * table shares one index, so level 25 is LivesText[25], LevelTypeText[25], InstructionText[25, n]
 * and EnemySet[25]. Text chosen from Options stays fixed until the next call.
 */
using System;
using Microsoft.Xna.Framework.Graphics;

namespace World_Destroyers
{
 /// <summary>
 /// Static only: there is a single copy of every table, shared by all callers. A write to one of
 /// these public arrays from anywhere is seen by every later reader until InitializeText overwrites
 /// that slot.
 /// </summary>
 public static class Info
    {
     #region THIS SECTION CONTAINS ALL THE TEXT USED IN THE GAME

        /// <summary>
        /// Each prompt field is null until InitializeText assigns it, so a screen drawn before that
        /// call has no prompt text. The button letters in every prompt are fixed text and do not
        /// change with Options.
        /// </summary>
        public static string LaunchString;
        public static string ProceedString;
        public static string PlayAgainString;
        public static string BackToMenuString;
        public static string ContinueToNextMissionString;
        public static string ContinueToEndingString;
        public static string ContinueToLevelSelectString;
        public static string ReplayLevelStringB;
        public static string ReplayLevelStringA;
        public static string RetryMissionString;
        public static string ProceedToBriefingString;
        public static string ThanksForPlayingDemoString;
        public static string NavigationString;
        public static string BuyString;
		 /// <summary>
		 /// Unlike the single-action prompts above it, this one names two buttons in one string: A
		 /// to restart and B to return to level select.
		 /// </summary>
		 public static string CustomLevelOverString;

        /// <summary>
        /// Rebuilds all text and tables. The briefing call comes first. Everything after it writes
        /// fixed values, so calling this again rewrites those slots with the same data and
        /// refreshes only the briefing text that depends on player count and difficulty. Slots it
        /// never assigns keep either the defaults from the loop below or the array's own null or
        /// zero.
        /// </summary>
        public static void InitializeText()
        {
            //Initialize the values that differs between OUYA and PC
            InitializeBriefingTextPC();

            //On-screen navigation text
            LaunchString = "Press A To Launch Mission";
            // Every forward action in these prompts uses A, and every return-to-menu action or
            // alternative replay uses B. Keeping that split when adding a prompt stops one screen
            // from asking for the same button twice.
            ProceedString = "Press A To Proceed";
            PlayAgainString = "Press A To Play Again";
            BackToMenuString = "Press B To Go Back To Main Menu";
            ContinueToNextMissionString = "Press A To Continue To Next Mission";
            ContinueToEndingString = "Press A to Continue To Ending";
            ContinueToLevelSelectString = "Press A To Go Back To Level Select";
            // The two replay prompts differ only in the button letter. A screen that already
            // spends A on another choice can offer replay on B instead.
            ReplayLevelStringB = "Press B To Replay Level";
            ReplayLevelStringA = "Press A To Replay Level";
            RetryMissionString = "Press A To Retry Mission";
            ProceedToBriefingString = "Press A To Proceed To Briefing Room";
            // Combines a closing message and the A prompt in a single string.
            ThanksForPlayingDemoString = "Thank You For Playing The Demo! Press A To Proceed";
            // Describes paging with A for next and B for previous, the same A-forward, B-back
            // split as the other prompts. The run of three spaces is part of the text and
            // separates the two halves on screen.
            NavigationString = "A - Next Page   B - Previous Page";
            BuyString = "Press A To Purchase!";
			CustomLevelOverString= "Press A To Restart.  Press B To Go Back To Level Select";
            
            //What you see when paused - gameplay tips and help to remember the controls
            randomTipText[0] = "Use Shields to protect your ship's hull. Shields regenerate when off, while the hull can only be restored with items.";
            // The ten tips fill indices 0 to 9 of randomTipText, whose declared length is 10. An
            // eleventh tip needs that length raised first, or its assignment throws
            // IndexOutOfRangeException.
            randomTipText[1] = "When facing a World Destroyer, use explosive weapons from long range or try laying mines in its path.";
            randomTipText[2] = "Except in the Battle Modes, player ships will not harm each other. Enemies and Rocks never harm each other.";
            randomTipText[3] = "Enemies will take advantage of the wrap-around screen. You must learn to do this as well!";
            randomTipText[4] = "Swarm and Death Flower Missiles can be rendered ineffective if hit before deploying. Make sure they have some space!";
            randomTipText[5] = "When available, the Repulsor can sometimes save your ship from a badly placed spawn.";
            randomTipText[6] = "Get those Supply Crates! The fewer crates there are on screen, the quicker more will appear.";
            randomTipText[7] = "Having trouble with a Mission? Build up your firepower, and quickly clear some rocks, before focusing on the enemy.";
            randomTipText[8] = "Want to launch a lot of missiles? No need to mash the controls; just hold it down to keep launching.";
            randomTipText[9] = "Keep an eye for Hunter-Seekers after destroying large rocks. They do serious damage if they collide with your ship!";
           
            // tutorialText and tutorialTiming are parallel arrays of twelve entries: timing entry
            // i belongs to line i here. Inserting a line means shifting both arrays together, and
            // both declarations hold exactly 12 slots.
            tutorialText[0] = "A button - Done reading this page"; 
            tutorialText[1] = "Left Stick - Move jump marker";
            tutorialText[2] = "Y - Jump in";
            tutorialText[3] = "Left Stick - Turn left and right";
            tutorialText[4] = "A button - Accelerate";
            tutorialText[5] = "B button - Reverse";
            tutorialText[6] = "X Button - Shields";
            tutorialText[7] = "Shields regenerate when not in use";
            tutorialText[8] = "Left/Right Triggers - Fire Missiles/Guns";
            tutorialText[9] = "Left/Right Bumpers - Switch Missiles/Guns";
            tutorialText[10] = "Collect lettered crates for ammo";
            tutorialText[11] = "Collect white crates to repair ship/shields";

            // Timing values pair with the tutorial lines by index. Only their relative sizes show
            // here: the first line gets 100, while the others get between 2000 and 8000. The
            // largest, 8000, goes to the trigger-firing line at index 8.
            tutorialTiming[0] = 100;
            tutorialTiming[1] = 5000;
            tutorialTiming[2] = 2000;
            tutorialTiming[3] = 6000;
            tutorialTiming[4] = 6000;
            tutorialTiming[5] = 5000;
            tutorialTiming[6] = 6000;
            tutorialTiming[7] = 2000;
            tutorialTiming[8] = 8000;
            tutorialTiming[9] = 7000;
            tutorialTiming[10] = 7000;
            tutorialTiming[11] = 7000;

            // Difficulty descriptions that show up on the briefing room pods too
            difficultyDescriptions[0] = "Good for learning. Gets harder as you go. \nUnlock pins for completing levels.";
            // Each description carries an embedded newline, so it prints as two lines, the second
            // naming what the player unlocks. Only index 2 names medals; the other four name pins.
            difficultyDescriptions[1] = "If you're ready for action, start here. \nUnlock pins for completing levels.";
            difficultyDescriptions[2] = "The unforgiving standard difficulty! \nUnlock medals based on your performance.";
            difficultyDescriptions[3] = "Beaten Genuine and back for more? \nUnlock pins for completing levels.";
            difficultyDescriptions[4] = "Is this even beatable? \nUnlock pins for completing levels.";

            // Below set the text instructions for each level

            // Defaults
            for (int x2 = 0; x2 < LivesText.Length; x2++)
            {
                // All eight per-level string tables are declared with length 90, so
                // LivesText.Length bounds every one of them, and declaring any one shorter would
                // make this loop throw. The defaults keep unlisted indexes, such as 41 to 59 and
                // 66 to 89, from reading null: they show ships "99" and empty type and equipment
                // text.
                LivesText[x2] = "99";
                LevelTypeText[x2] = "";
                AbilitiesText[x2] = "";
                SupersText[x2] = "";
                GunsText[x2] = "";
                LasersText[x2] = "";
                MissilesText[x2] = "";
                BotsText[x2] = "";
            }

            // Ships Needed
            LivesText[0] = "3";
            // Ship counts are stored as display strings, not numbers. In the campaign, the
            // Survival levels 7, 13, 19, 27 and 32 get "1", matching briefings that promise no
            // extra ships.
            LivesText[1] = "3";
            LivesText[2] = "3";
            LivesText[3] = "3";
            LivesText[4] = "3";
            LivesText[5] = "3";
            // The race levels 6, 16, 21, 31, 36 and 65 all get "99", the same value the defaults
            // loop gives unlisted levels. The Mine Sweep levels 11 and 26 get "99" as well.
            LivesText[6] = "99";
            LivesText[7] = "1";
            LivesText[8] = "3";
            LivesText[9] = "3";
            LivesText[10] = "3";
            LivesText[11] = "99";
            LivesText[12] = "3";
            LivesText[13] = "1";
            LivesText[14] = "3";
            LivesText[15] = "3";
            LivesText[16] = "99";
            LivesText[17] = "3";
            LivesText[18] = "3";
            LivesText[19] = "1";
            // Critical Mission ship counts rise through the campaign: levels 5, 10 and 15 get "3";
            // 20, 25 and 30 get "4"; 35 and 39 get "5"; the Mothership level 40 gets "6".
            LivesText[20] = "4";
            LivesText[21] = "99";
            LivesText[22] = "3";
            LivesText[23] = "3";
            LivesText[24] = "3";
            LivesText[25] = "4";
            LivesText[26] = "99";
            LivesText[27] = "1";
            LivesText[28] = "3";
            LivesText[29] = "3";
            LivesText[30] = "4";
            LivesText[31] = "99";
            LivesText[32] = "1";
            LivesText[33] = "3";
            LivesText[34] = "3";
            LivesText[35] = "5";
            LivesText[36] = "99";
            LivesText[37] = "3";
            LivesText[38] = "3";
            LivesText[39] = "5";
            LivesText[40] = "6";

            // The second set of levels starts at 60. Indexes 41 to 59 are never written here and
            // keep the "99" default. The Survival levels 61 and 63 get "1", like the campaign's
            // Survival levels.
            LivesText[60] = "2";
            LivesText[61] = "1";
            LivesText[62] = "2";
            LivesText[63] = "1";
            LivesText[64] = "3";
            // Index 65 gets "99", consistent with its Race - Open type below.
            LivesText[65] = "99";


            // Level Types
            LevelTypeText[0] = "Elimination";
            // Type labels are display text. Timed labels carry their limit inside the string, such
            // as "Timed - 60s" for level 8 or "Timed - 120s" for 23 and 64. Nothing in this class
            // parses those seconds, so a label changes only when its line here is edited.
            LevelTypeText[1] = "Elimination";
            LevelTypeText[2] = "Elimination";
            LevelTypeText[3] = "Elimination";
            LevelTypeText[4] = "Elimination";
            LevelTypeText[5] = "Critical Mission";
            // Race labels name the course shape, and 16 and 36 both use "Race - Figure 8". Each
            // campaign race index also has EnemySet Race, LivesText "99" and empty ability, gun
            // and missile strings.
            LevelTypeText[6] = "Race - Oval";
            LevelTypeText[7] = "Survival";
            LevelTypeText[8] = "Timed - 60s";
            LevelTypeText[9] = "Elimination";
            LevelTypeText[10] = "Critical Mission";
            // Mine Sweep appears at 11 and 26, matching EnemySet Minesweep at the same indexes and
            // the mine sweep tag in their briefings.
            LevelTypeText[11] = "Mine Sweep";
            LevelTypeText[12] = "Elimination";
            LevelTypeText[13] = "Survival";
            LevelTypeText[14] = "Timed - 45s";
            LevelTypeText[15] = "Critical Mission";
            LevelTypeText[16] = "Race - Figure 8";
            LevelTypeText[17] = "Elimination";
            LevelTypeText[18] = "Timed - 60s";
            LevelTypeText[19] = "Survival";
            LevelTypeText[20] = "Critical Mission";
            LevelTypeText[21] = "Race - Omega";
            LevelTypeText[22] = "Elimination";
            LevelTypeText[23] = "Timed - 120s";
            LevelTypeText[24] = "Elimination";
            LevelTypeText[25] = "Critical Mission";
            LevelTypeText[26] = "Mine Sweep";
            LevelTypeText[27] = "Survival";
            LevelTypeText[28] = "Elimination";
            LevelTypeText[29] = "Timed - 35s";
            LevelTypeText[30] = "Critical Mission";
            LevelTypeText[31] = "Race - Zig Zag";
            LevelTypeText[32] = "Survival";
            LevelTypeText[33] = "Elimination";
            LevelTypeText[34] = "Timed - 85s";
            LevelTypeText[35] = "Critical Mission";
            LevelTypeText[36] = "Race - Figure 8";
            LevelTypeText[37] = "Elimination";
            LevelTypeText[38] = "Timed - 100s";
            LevelTypeText[39] = "Critical Mission";
            // Mothership is used only at index 40, the last campaign level. Its EnemySet entry is
            // Mystery, the same set as level 22.
            LevelTypeText[40] = "Mothership";

            // The trailing " +" belongs to this label only; no other Timed entry has it.
            LevelTypeText[60] = "Timed - 40s +";
            LevelTypeText[61] = "Survival";
            LevelTypeText[62] = "Timed - 70s";
            LevelTypeText[63] = "Survival";
            LevelTypeText[64] = "Timed - 120s";
            // Level 65 is the last index given a type. It also gets LivesText "99" and a distance,
            // but no abilities, supers, guns, lasers, missiles or bots line, so those read the
            // empty defaults from the loop.
            LevelTypeText[65] = "Race - Open";

            // Abilities
            AbilitiesText[0] = "Shield\nRepulsor\nAuto-Turret\nWarp";
            // Each ability sits on its own line via \n, so a four-ability entry prints four lines.
            // Where present, the order is always Shield, Repulsor, Auto-Turret, Warp. The set
            // grows through the campaign: Shield from level 3, Repulsor from 12, Auto-Turret from
            // 19 and Warp from 27.
            AbilitiesText[1] = "";
            AbilitiesText[2] = "";
            AbilitiesText[3] = "Shield";
            AbilitiesText[4] = "Shield";
            AbilitiesText[5] = "Shield";
            AbilitiesText[6] = "";
            AbilitiesText[7] = "Shield";
            AbilitiesText[8] = "Shield";
            AbilitiesText[9] = "Shield";
            AbilitiesText[10] = "Shield";
            AbilitiesText[11] = "";     // MINES
            AbilitiesText[12] = "Shield\nRepulsor";
            AbilitiesText[13] = "Shield\nRepulsor";
            AbilitiesText[14] = "Shield\nRepulsor";
            AbilitiesText[15] = "Shield\nRepulsor";
            AbilitiesText[16] = "";
            AbilitiesText[17] = "Shield\nRepulsor";
            AbilitiesText[18] = "Shield\nRepulsor";
            AbilitiesText[19] = "Shield\nRepulsor\nAuto-Turret";
            AbilitiesText[20] = "Shield\nRepulsor\nAuto-Turret";
            AbilitiesText[21] = "";     // RACE
            AbilitiesText[22] = "Shield\nRepulsor\nAuto-Turret";
            AbilitiesText[23] = "Shield\nRepulsor"; // TIMED
            AbilitiesText[24] = "Shield\nRepulsor\nAuto-Turret";
            AbilitiesText[25] = "Shield\nRepulsor\nAuto-Turret";
            AbilitiesText[26] = "";     // MINES
            // Level 27 keeps Shield and adds Warp but has no Repulsor or Auto-Turret, which level
            // 25 had. Its briefing says the new warp module interfered with other ship equipment.
            AbilitiesText[27] = "Shield\nWarp";
            AbilitiesText[28] = "Shield\nRepulsor\nAuto-Turret\nWarp";
            // Level 29 falls back to Shield alone. It is the Disruptor level, whose briefing
            // apologizes for problems with other weapons.
            AbilitiesText[29] = "Shield";
            AbilitiesText[30] = "Shield\nRepulsor\nAuto-Turret\nWarp";
            AbilitiesText[31] = "";     // RACE
            AbilitiesText[32] = "Shield\nRepulsor\nAuto-Turret\nWarp";
            AbilitiesText[33] = "Shield\nRepulsor\nAuto-Turret\nWarp";
            AbilitiesText[34] = "Shield\nRepulsor\nAuto-Turret\nWarp";
            AbilitiesText[35] = "Shield\nRepulsor\nAuto-Turret\nWarp";
            AbilitiesText[36] = "";     // RACE
            AbilitiesText[37] = "Shield\nRepulsor\nAuto-Turret\nWarp";
            AbilitiesText[38] = "Shield\nRepulsor\nAuto-Turret\nWarp";  // TIMED
            AbilitiesText[39] = "Shield\nRepulsor\nAuto-Turret\nWarp";
            AbilitiesText[40] = "Shield\nRepulsor\nAuto-Turret\nWarp";

            // Levels 60 to 64 each set their own abilities; 63 and 64 get all four, in the usual
            // order.
            AbilitiesText[60] = "Shield";
            AbilitiesText[61] = "Shield\nRepulsor\nAuto-Turret";
            AbilitiesText[62] = "Shield\nRepulsor";
            AbilitiesText[63] = "Shield\nRepulsor\nAuto-Turret\nWarp";
            AbilitiesText[64] = "Shield\nRepulsor\nAuto-Turret\nWarp";

            // Supers - n= nukes   df = Death Flower  v = Vortex
            SupersText[0] = "n df v";
            // Supers stay empty for every campaign level from 1 to 29. The nuke first appears at
            // 30, the vortex at 33, both at 34, the nuke again at 35, the death flower at 37 and
            // 38, and all three at 39 and 40.
            SupersText[1] = "";
            SupersText[2] = "";
            SupersText[3] = "";
            SupersText[4] = "";
            SupersText[5] = "";
            SupersText[6] = "";
            SupersText[7] = "";
            SupersText[8] = "";
            SupersText[9] = "";
            SupersText[10] = "";
            SupersText[11] = "";
            SupersText[12] = "";
            SupersText[13] = "";
            SupersText[14] = "";
            SupersText[15] = "";
            SupersText[16] = "";
            SupersText[17] = "";
            SupersText[18] = "";
            SupersText[19] = "";
            SupersText[20] = "";
            SupersText[21] = "";
            SupersText[22] = "";
            SupersText[23] = "";
            SupersText[24] = "";
            SupersText[25] = "";
            SupersText[26] = "";
            SupersText[27] = "";
            SupersText[28] = "";
            SupersText[29] = "";
            // Level 30 grants the nuke alone, matching its briefing, which introduces the weapon
            // and names the Destroyer as its target.
            SupersText[30] = "n";
            SupersText[31] = "";
            SupersText[32] = "";
            SupersText[33] = "v";
            SupersText[34] = "n v";
            SupersText[35] = "n";
            SupersText[36] = "";
            SupersText[37] = "df";
            SupersText[38] = "df";
            SupersText[39] = "n df v";
            SupersText[40] = "n df v";
            SupersText[60] = "";
            SupersText[61] = "";
            SupersText[62] = "";
            SupersText[63] = "";
            // Index 64 is the only entry from 60 up with any super. It has all three, like the
            // test level 0 and the last two campaign levels.
            SupersText[64] = "n df v";

            // Guns - mg = Machine Gun, gg = Gatling Gun, sg = Spread Gun
            GunsText[0] = "mg gg sg";
            // Gun codes are space-separated in the fixed order mg, gg, sg. The machine gun runs
            // alone through level 7; gg joins at 8 and sg at 14. From level 20 on, most levels
            // drop mg.
            GunsText[1] = "mg";
            GunsText[2] = "mg";
            GunsText[3] = "mg";
            GunsText[4] = "mg";
            GunsText[5] = "mg";
            GunsText[6] = "";
            GunsText[7] = "mg";
            GunsText[8] = "mg gg";
            GunsText[9] = "mg gg";
            GunsText[10] = "mg gg";
            GunsText[11] = "";
            GunsText[12] = "mg gg";
            GunsText[13] = "mg";
            GunsText[14] = "mg gg sg";
            GunsText[15] = "mg gg sg";
            GunsText[16] = "";
            GunsText[17] = "mg gg sg";
            GunsText[18] = "mg gg sg";
            GunsText[19] = "mg gg";
            GunsText[20] = "gg sg";
            GunsText[21] = "";
            GunsText[22] = "gg";
            // Level 23 drops back to the machine gun alone, with no missiles or lasers, which
            // leaves the Mag-Mines in BotsText[23] as the other weapon. Its briefing blames the
            // magnetic field for the other systems.
            GunsText[23] = "mg";
            GunsText[24] = "gg sg";
            GunsText[25] = "gg sg";
            GunsText[26] = "";
            GunsText[27] = "mg";
            GunsText[28] = "gg sg";
            // Level 29 pairs gg with the Disruptor code d in LasersText and has no missiles, the
            // loadout its briefing describes.
            GunsText[29] = "gg";
            GunsText[30] = "gg sg";
            GunsText[31] = "";
            GunsText[32] = "gg";
            GunsText[33] = "gg sg";
            GunsText[34] = "gg sg";
            GunsText[35] = "gg sg";
            GunsText[36] = "";
            GunsText[37] = "gg sg";
            GunsText[38] = "gg sg";
            GunsText[39] = "gg sg";
            GunsText[40] = "gg sg";
            GunsText[60] = "mg gg";
            GunsText[61] = "mg gg";
            GunsText[62] = "mg";
            GunsText[63] = "mg";
            GunsText[64] = "gg sg";

            // Lasers - l = Laser  p = Plasma  d = Disruptor
            LasersText[0] = "l p d";
            // Laser codes follow the order l, p, d inside an entry. None appears until l at level
            // 20, whose briefing introduces the shield-draining Laser Gun; d first shows at 29 and
            // p at 35.
            LasersText[1] = "";
            LasersText[2] = "";
            LasersText[3] = "";
            LasersText[4] = "";
            LasersText[5] = "";
            LasersText[6] = "";
            LasersText[7] = ""; 
            LasersText[8] = "";
            LasersText[9] = "";
            LasersText[10] = "";
            LasersText[11] = "";
            LasersText[12] = "";
            LasersText[13] = "";
            LasersText[14] = "";
            LasersText[15] = "";
            LasersText[16] = ""; 
            LasersText[17] = "";
            LasersText[18] = "";
            LasersText[19] = "";
            LasersText[20] = "l";
            LasersText[21] = ""; 
            LasersText[22] = "";
            LasersText[23] = "";
            LasersText[24] = "l";
            LasersText[25] = "l";
            LasersText[26] = ""; 
            LasersText[27] = "l";
            LasersText[28] = "l";
            // Besides the test level, only levels 29 and 38 carry the Disruptor code, and 29 has
            // it alone.
            LasersText[29] = "d";
            LasersText[30] = "l";
            LasersText[31] = ""; 
            LasersText[32] = "";
            LasersText[33] = "l";
            LasersText[34] = "l";
            LasersText[35] = "l p";
            LasersText[36] = ""; 
            LasersText[37] = "l p";
            LasersText[38] = "l d";
            LasersText[39] = "l p";
            LasersText[40] = "l p";

            LasersText[60] = "";
            LasersText[61] = "";
            LasersText[62] = "";
            // Level 63 gets plasma alone, with GunsText "mg" and no missiles, to match its
            // briefing about ships fitted with perfected plasma weapons.
            LasersText[63] = "p";
            LasersText[64] = "l p";

            // Missiles - m = Missile  h = homing   s = Swarm
            MissilesText[0] = "m h s";
            // Missile codes go in the order m, h, s. Level 1 has none; m arrives at 2, h at 4 and
            // s at 17. From level 25 onward the basic m no longer appears, leaving h and s.
            MissilesText[1] = "";
            MissilesText[2] = "m";
            MissilesText[3] = "m";
            MissilesText[4] = "m h";
            MissilesText[5] = "m h";
            MissilesText[6] = ""; 
            // Level 7 has no missiles, in line with its briefing withholding missiles while stocks
            // are rebuilt.
            MissilesText[7] = "";
            MissilesText[8] = "m";
            MissilesText[9] = "m";
            MissilesText[10] = "m h";
            MissilesText[11] = "";
            MissilesText[12] = "m h";
            MissilesText[13] = "";
            MissilesText[14] = "m h";
            MissilesText[15] = "m h";
            MissilesText[16] = ""; 
            // Level 17 introduces s and lists it with m but not h. Its briefing presents the swarm
            // as five homing missiles combined.
            MissilesText[17] = "m s";
            MissilesText[18] = "m h s";
            MissilesText[19] = "m h";
            MissilesText[20] = "m h s";
            MissilesText[21] = ""; 
            MissilesText[22] = "";
            MissilesText[23] = ""; 
            MissilesText[24] = "m h s";
            MissilesText[25] = "h s";
            MissilesText[26] = "";
            MissilesText[27] = ""; 
            MissilesText[28] = "h s";
            MissilesText[29] = "";
            MissilesText[30] = "h s";
            MissilesText[31] = ""; 
            MissilesText[32] = "h";
            MissilesText[33] = "h s";
            MissilesText[34] = "s";
            MissilesText[35] = "h s";
            MissilesText[36] = ""; 
            MissilesText[37] = "h s";
            MissilesText[38] = "h s";
            MissilesText[39] = "h s";
            MissilesText[40] = "h s";

            MissilesText[60] = "m";
            MissilesText[61] = "m h";
            // Level 62 has no missiles and GunsText "mg", in line with its briefing that only
            // machine gun ammo remains.
            MissilesText[62] = "";
            MissilesText[63] = "";
            MissilesText[64] = "h s";

            // Bots - bb = Bomb Bot  mm = Mag Mine  t = Turret
            BotsText[0] = "bb mm t";
            // Bot codes run bb, mm, t. bb first appears at 10, whose briefing introduces
            // Bomb-Bots; mm starts at 23 and t at 25. Once mm arrives, bb no longer appears in the
            // campaign.
            BotsText[1] = "";
            BotsText[2] = "";
            BotsText[3] = "";
            BotsText[4] = "";
            BotsText[5] = "";
            BotsText[6] = "";
            BotsText[7] = "";
            BotsText[8] = "";
            BotsText[9] = "";
            BotsText[10] = "bb";
            BotsText[11] = "";
            BotsText[12] = "";
            BotsText[13] = "";
            BotsText[14] = "";
            BotsText[15] = "bb";
            BotsText[16] = "";
            BotsText[17] = "bb";
            BotsText[18] = "";
            BotsText[19] = "";
            BotsText[20] = "bb";
            BotsText[21] = "";
            BotsText[22] = "bb";
            // Level 23 lists Mag-Mines alone here, and its briefing tells the player to look for
            // green MM crates.
            BotsText[23] = "mm";
            BotsText[24] = "mm";
            BotsText[25] = "mm t";
            BotsText[26] = "";
            BotsText[27] = "";
            BotsText[28] = "mm t";
            BotsText[29] = "";
            BotsText[30] = "t";
            BotsText[31] = "";
            BotsText[32] = "";
            BotsText[33] = "t";
            BotsText[34] = "";
            BotsText[35] = "t";
            BotsText[36] = "";
            BotsText[37] = "mm";
            BotsText[38] = "t";
            BotsText[39] = "t";
            BotsText[40] = "mm t";

            // In the second set, only 60 and 64 get bots, and 64 has mm t like the campaign
            // finale.
            BotsText[60] = "bb";
            BotsText[61] = "";
            BotsText[62] = "";
            BotsText[63] = "";
            BotsText[64] = "mm t";

            #endregion Level Text

            #region HARDCODED LEVEL INFORMATION

            // Set hardcoded values
            int innerLevel = 0;

            // Level 0 is set directly because the first loop starts at 1 and treats level 1 as its
            // base of 0.35.
            distanceFromEarth[0] = 0.25f;

            // Levels 1 to 11 climb from 0.35 in steps of 0.035 using innerLevel = x - 1. Level 3
            // gives 0.35 + 0.035 * 2 = 0.42, and level 10 gives 0.35 + 0.035 * 9 = 0.665.
            for (int x = 1; x < 12; x++)
            {
                innerLevel = x - 1;

                // These adjustments let a level repeat an earlier distance. At x = 6, innerLevel
                // becomes 4, so level 6 sits at 0.49 like level 5. At x = 11, innerLevel becomes
                // 8, so level 11 sits at 0.63 like level 9.
                if (x == 6)
                    innerLevel--;
                else if (x == 11)
                    innerLevel = innerLevel - 2;

                // Float arithmetic makes these values approximate, so a derived value such as
                // level 3's may differ from the literal 0.42f in its last bits.
                distanceFromEarth[x] = 0.35f + (0.035f * innerLevel);
            }

            for (int x = 12; x < 16; x++)
            {
                // innerLevel is shared by all the loops, but each loop sets it before use, so a
                // value left by one loop never reaches the next.
                innerLevel = x - 12;
                // Levels 12 to 15 count back down from 0.64 by 0.035 each: 0.64, 0.605, 0.57,
                // 0.535.
                distanceFromEarth[x] = 0.64f - (0.035f * innerLevel);
            }

            for (int x = 16; x < 20; x++)
            {
                innerLevel = x - 16;
                // Levels 16 to 19 climb from 0.535 by 0.13 each: 0.535, 0.665, 0.795, 0.925. Level
                // 16 starts at the same nominal value where level 15 ended.
                distanceFromEarth[x] = 0.535f + (0.13f * innerLevel);
            }

            // From 20 to 30 each distance is listed by hand. It is 0.95 for 20 and 21, falls to
            // 0.15 at 25 and 26, then rises again to 0.75 at 30.
            distanceFromEarth[20] = 0.95f;
            distanceFromEarth[21] = 0.95f;
            distanceFromEarth[22] = 0.75f;
            distanceFromEarth[23] = 0.49f;
            distanceFromEarth[24] = 0.23f;
            distanceFromEarth[25] = 0.15f;
            distanceFromEarth[26] = 0.15f;
            distanceFromEarth[27] = 0.25f;
            distanceFromEarth[28] = 0.35f;
            distanceFromEarth[29] = 0.5f;
            distanceFromEarth[30] = 0.75f;

            // Levels 31 to 40 climb from 0.75 in much larger steps of 0.4. Level 31 thus repeats
            // level 30's 0.75, and level 35 reaches 0.75 + 0.4 * 4 = 2.35.
            for (int x = 31; x < 41; x++)
            {
                innerLevel = x - 31;
                // From 36 on, innerLevel drops by one. Level 36 therefore also gets 2.35, like
                // level 35, and level 40 ends at 0.75 + 0.4 * 8 = 3.95.
                if (x >= 36)
                    innerLevel--;

                distanceFromEarth[x] = 0.75f + (0.4f * innerLevel);
            }

            // The second set is listed by hand. 64 and 65 share 3.5, below level 40's 3.95.
            // Unlisted indexes keep the array's default of 0.
            distanceFromEarth[60] = 0.49f;
            distanceFromEarth[61] = 0.91f;
            distanceFromEarth[62] = 0.16f;
            distanceFromEarth[63] = 1.75f;
            distanceFromEarth[64] = 3.5f;
            distanceFromEarth[65] = 3.5f;


            // EnemySet uses the same level index as the text tables. Unassigned entries hold the
            // enum's default, Rocks, because it is the first member and so has the value 0.
            EnemySet[0] = enemySetTypes.Rocks;
            EnemySet[1] = enemySetTypes.Rocks;
            EnemySet[2] = enemySetTypes.ShipsAndRocks;
            EnemySet[3] = enemySetTypes.Rocks;
            EnemySet[4] = enemySetTypes.ShipsAndRocks;
            // Destroyer and TwoDestroyers appear on Critical Missions and also on some Timed and
            // Elimination levels, such as 23, 24, 28 and 38. The enemy set cannot be inferred from
            // the type label.
            EnemySet[5] = enemySetTypes.Destroyer;
            EnemySet[6] = enemySetTypes.Race;
            EnemySet[7] = enemySetTypes.Rocks;
            EnemySet[8] = enemySetTypes.ShipsAndRocks;
            EnemySet[9] = enemySetTypes.Rocks;
            EnemySet[10] = enemySetTypes.Rocks;
            EnemySet[11] = enemySetTypes.Minesweep;
            EnemySet[12] = enemySetTypes.ShipsAndRocks;
            EnemySet[13] = enemySetTypes.Rocks;
            EnemySet[14] = enemySetTypes.Rocks;
            EnemySet[15] = enemySetTypes.Destroyer;
            EnemySet[16] = enemySetTypes.Race;
            EnemySet[17] = enemySetTypes.Destroyer;
            EnemySet[18] = enemySetTypes.ShipsAndRocks;
            // Ships without rocks appears only at level 19, the Survival level whose briefing
            // describes a squadron of enemy fighters.
            EnemySet[19] = enemySetTypes.Ships;
            EnemySet[20] = enemySetTypes.Destroyer;
            EnemySet[21] = enemySetTypes.Race;
            // Mystery is used for level 22, whose tip warns of an unidentified flying object, and
            // for the Mothership level 40.
            EnemySet[22] = enemySetTypes.Mystery;
            EnemySet[23] = enemySetTypes.TwoDestroyers;
            EnemySet[24] = enemySetTypes.TwoDestroyers;
            EnemySet[25] = enemySetTypes.TwoDestroyers;
            EnemySet[26] = enemySetTypes.Minesweep;
            EnemySet[27] = enemySetTypes.Rocks;
            EnemySet[28] = enemySetTypes.Destroyer;
            EnemySet[29] = enemySetTypes.Rocks;
            EnemySet[30] = enemySetTypes.Destroyer;
            EnemySet[31] = enemySetTypes.Race;
            EnemySet[32] = enemySetTypes.ShipsAndRocks;
            EnemySet[33] = enemySetTypes.TwoDestroyers;
            EnemySet[34] = enemySetTypes.TwoDestroyers;
            EnemySet[35] = enemySetTypes.Destroyer;
            EnemySet[36] = enemySetTypes.Race;
            EnemySet[37] = enemySetTypes.TwoDestroyers;
            EnemySet[38] = enemySetTypes.Destroyer;
            EnemySet[39] = enemySetTypes.TwoDestroyers;
            EnemySet[40] = enemySetTypes.Mystery;

            // Indexes 60 to 64 of the second set are assigned here, each as its own line.
            EnemySet[60] = enemySetTypes.Rocks;
            EnemySet[61] = enemySetTypes.ShipsAndRocks;
            EnemySet[62] = enemySetTypes.Destroyer;
            EnemySet[63] = enemySetTypes.ShipsAndRocks;
            EnemySet[64] = enemySetTypes.TwoDestroyers;

            #endregion Hardcoded section
        }

        /// <summary>
        /// Member order fixes the values, with Rocks as 0. Unassigned EnemySet entries default to
        /// 0, so reordering the members would change what those entries read.
        /// </summary>
        public enum enemySetTypes
        {
            Rocks, ShipsAndRocks, Ships, Destroyer, TwoDestroyers, Mystery, Race, Minesweep
        }

        //Level type
        public static string[] LivesText = new string[90];
        /// <summary>
        /// The eight per-level string tables hold 90 entries each, indexes 0 to 89, though the
        /// highest level written in InitializeText is 65. The defaults loop relies on all eight
        /// sharing this length.
        /// </summary>
        public static string[] LevelTypeText = new string[90];
        public static string[] AbilitiesText = new string[90];
        public static string[] SupersText = new string[90];
        public static string[] GunsText = new string[90];
        public static string[] LasersText = new string[90];
        public static string[] MissilesText = new string[90];
        public static string[] BotsText = new string[90];
        /// <summary>
        /// One float per level index, read with the same index as the text tables. Unassigned
        /// entries, including 41 to 59, stay 0. The loops in InitializeText derive most campaign
        /// values, and levels 31 to 40 reach 3.95.
        /// </summary>
        public static float[] distanceFromEarth = new float[90];
        /// <summary>
        /// Five slots, exactly the number of descriptions InitializeText writes; a sixth needs this
        /// length raised.
        /// </summary>
        public static string[] difficultyDescriptions = new string[5];
        // Instruction text 
        public static string[,] InstructionText = new string[120,6];

        // Control text
        public static string[,] ControlText = new string[50, 3];

        /// <summary>
        /// One tip per level index, read alongside the InstructionText row with the same number.
        /// The briefing methods write TipText only for campaign and second-set levels and for 50
        /// and 51, so any other index stays null.
        /// </summary>
        public static string[] TipText = new string[90];

        /// <summary>
        /// Exactly ten slots, all filled by InitializeText.
        /// </summary>
        public static string[] randomTipText = new string[10];

        /// <summary>
        /// Twelve slots, all filled, index-paired with tutorialTiming.
        /// </summary>
        public static string[] tutorialText = new string[12];

        /// <summary>
        /// Same length as tutorialText; entry i is the timing for tutorial line i.
        /// </summary>
        public static int[] tutorialTiming = new int[12];
        
        //Opacity of menus and HUD when enabled.
        public static float ghostItemOpacity = 0.5f;

        /// <summary>
        /// One enemy set per level index, 90 entries like the text tables. The enum's default,
        /// Rocks, fills every index that InitializeText skips.
        /// </summary>
        public static enemySetTypes[] EnemySet= new enemySetTypes[90];

        /// <summary>
        /// Fixed at 1 by its initializer. Neither initializer method writes it, so its value
        /// changes only if other code assigns this public field.
        /// </summary>
        public static float DistanceForOuterSystem = 1f; 



        /// <summary>
        /// Writes briefing paragraphs, level tips and the tutorial control tables. InstructionText
        /// is 120 rows by 6 columns: the row is the level or screen index and the column the
        /// paragraph, here at most 0 to 3. Rows 0 to 40 and 60 to 65 follow the level tables, 42 to
        /// 45 hold training pages, 89 to 95 the ending, and 100 to 104 other modes. Where text
        /// depends on Options, the last write to a slot decides what it shows.
        /// </summary>
        public static void InitializeBriefingTextPC()
        {
            // Row 0 is the test level, which the level tables also list with every piece of
            // equipment.
            InstructionText[0, 0] = "Oh... well this is embarrassing. It seems we at Brightforge Studio made some kind of programming mistake. If you contact us with how you got here, we'll try to fix it up ASAP.";
            TipText[0] = "The Test Level!";

            // The single-player wording is written first and replaced only when there is more than
            // one player, so the if below must stay after this line.
            InstructionText[1, 0] = "Pilot, this is Admiral Stryker speaking. It's time to fly! Take out all the rocks we've trapped while our scouts try to get a grasp of our situation.";
            
            if(Options.NumberOfPlayers > 1)
                InstructionText[1, 0] = "All pilots, this is Admiral Stryker speaking. It's time to fly! Take out all the rocks we've trapped while our scouts try to get a grasp of our situation.";
           
            // These paragraphs match level 1's tables: machine gun only in GunsText[1], no shield
            // in AbilitiesText[1] and three ships in LivesText[1].
            InstructionText[1, 1] = "The energy shields aren't ready, so you'll have to rely on skillful maneuvering for now. Break down the rocks with your machine gun, and we'll drop more ammo in the form of yellow MG crates.";
            InstructionText[1, 2] = "If you lose a ship, we'll transport its remaining ammo to the next one. Ships are limited, so keep sharp and avoid the rocks.";
            TipText[1] = "Press Y to Warp In, Fire Guns with Right Trigger!";

            InstructionText[2, 0] = "It seems as though these rocks have been guided towards Earth by something, or someone. Our scanners have detected small, fast objects within the rock cluster and we need you to investigate.";
            InstructionText[2, 1] = "The engineering team is still finalizing the shield energy relays, so shields will still be offline. They have however provided some basic Missiles in time for this mission.";
            // Level 2 brings missiles, which MissilesText[2] lists as m. Shields stay off, so
            // AbilitiesText[2] is empty.
            InstructionText[2, 2] = "Missile ammo is limited, but we'll drop M crates to provide more if need be. Each crate holds five missiles. Don't let anything interfere your task - we're not going to let these rocks get any closer to Earth!";
            TipText[2] = "Fire Missiles with Left Trigger!";

            InstructionText[3, 0] = "We've dispatched more scouts to try and understand the motives of this strange extraterrestrial threat. They've mastered interstellar travel, so they're sure to be very powerful.";
            InstructionText[3, 1] = "The nature of their hostility is still unclear to us, but if war is what they want, they're going to learn that coming here was a mistake! Do your part by clearing this next group of rocks headed our way.";
            InstructionText[3, 2] = "Engineering reports that shields are now operational on all ships! Make sure to engage your shield when in danger. Disengage when possible to let it recharge. Expect further ship upgrades over time.";
            // Level 3 is the only level before 25 with a fourth paragraph in column 3;
            // InstructionText has room for six.
            InstructionText[3, 3] = "Oh... and one more thing. You may have noticed that the number of ships lost during each mission is being tracked. Squads that keep this number low will be rewarded when this is all over, so do your best to stay alive out there.";
            TipText[3] = "Press X For Shields!";

            InstructionText[4, 0] = "Hello there. I'm Dr. Zimmerman, head of the engineering team. Pleased to meet you. I've been instructed to update you on our progress with communications and weaponry.";
            InstructionText[4, 1] = "Firstly, communication. The aliens don't seem to be interested in it at all. They are continuing to attack our scouts and other Daedalus squads unprovoked.";
            InstructionText[4, 2] = "That leads us to weaponry. We've developed a new missile with enemy-homing capabilities. These are much more effective at taking out the small alien craft we've encountered. Test them out on this incoming wave. If you run out, just pick up a red H crate for five more.";
            TipText[4] = "Left Shoulder Button to Switch Missiles!";

            InstructionText[5, 0] = "A new danger is approaching! Our scouts have only been able to identify it as some sort of fortified asteroid base with a large turret on it.";
            // The bracketed tag at the end of a briefing mirrors LevelTypeText at the same index;
            // level 5 is a Critical Mission in both.
            InstructionText[5, 1] = "While engaging this... rock base, try to keep your distance and use your missiles. The turret will fire at you if you get too close. [CRITICAL MISSION]";
            TipText[5] = "A Destroyer Approaches! Fire Missiles with Left Trigger!";

            InstructionText[6, 0] = "Hey, we need a break from all this World Savin'. WANNA RACE? I'm the fastest pilot this side of AW SH... (transmission garbled)";
            InstructionText[6, 1] = "I'm all right! But my ship's in no condition to race now. Try to beat my best time instead!";
            InstructionText[6, 2] = "And don't try to cheat either! No shields or weapons on these ships. So keep away from the rocks... those darn things can creep up on ya. [BONUS MISSION - RACE]";
            TipText[6] = "WANNA RACE?";

            InstructionText[7, 0] = "Excellent work taking out that fortified base! Many other squads weren't so lucky and we've lost quite a few ships fighting them.";
            InstructionText[7, 1] = "Moreover, some small rocks headed for Earth managed to sneak through. Your next mission is to clear them out using your guns. We're not sparing any extra ships or missiles for this as we need to rebuild our stock for future encounters.";
            InstructionText[7, 2] = "Remember to use your shields. We can't afford to sustain any further losses. [SURVIVAL MISSION]";
            TipText[7] = "Press X for Shields";

            InstructionText[8, 0] = "Welcome back. We have some critical missions lined up for you, so we need you to clear this area as quickly as possible and move on.";
            // This Gatling Gun briefing matches GunsText[8] adding gg and the "Timed - 60s" label.
            InstructionText[8, 1] = "To aid you in this, we have equipped all ships with the new Gatling Gun. It fires much more rapidly than the Machine Gun, but this means it also chews through ammo faster. Be sure to pick up yellow GG crates to stay stocked up. [TIMED MISSION]";
            TipText[8] = "Right Shoulder Button to Switch Guns!";

            InstructionText[9, 0] = "More rocks incoming. Scanners show there's something in these ones. We don't know what, so prepare for the worst.";
            InstructionText[9, 1] = "Remember that you can fly backwards by using your reverse thrusters. Turn around and give this maneuver a try against enemies tailing you.";
            TipText[9] = "Press B to Fly Backwards!";

            // Matches BotsText[10], the first campaign entry with bb.
            InstructionText[10, 0] = "A new system has been added - the engineering team calls them Bomb-Bots. These pack four times the power of a missile and act as mines which will track and move towards enemies that get within range. You can pick up more in the form of green BB crates.";
            InstructionText[10, 1] = "We're now seeing a few rock bases with new armaments on them. There's one incoming now, armed with a powerful energy weapon. One of the other pilots took down one like this but with considerable losses.";
            InstructionText[10, 2] = "We have learned that breaking off the weapon will severely weaken the core, so target that first. [CRITICAL MISSION]";
            TipText[10] = "Switch Missiles with Left Bumper!";

            InstructionText[11, 0] = "By analyzing the alien equipment, our scientists are making technological breakthroughs by the hour! They've also fittingly dubbed those rock bases as World Destroyers because it is clear the goal of these aliens is to wipe out Earth.";
            InstructionText[11, 1] = "Command's new strategy is to study the advanced alien technology and apply it to our own to keep up with the growing threat.";
            InstructionText[11, 2] = "To that end, your next mission is to bring these enemy mines to the safe zones so we can disarm and study them. [BONUS MISSION - MINE SWEEP]";
            TipText[11] = "Lure The Mines to Your Zone!";

            // Matches AbilitiesText[12], the first campaign entry to list the Repulsor.
            InstructionText[12, 0] = "Our team has just delivered their newest ship upgrade, the Repulsor! This device sends out a powerful wave that will destroy all nearby small rocks, and push away anything else. This should prove valuable if you find yourself surrounded.";
            InstructionText[12, 1] = "Command has the approval for its use going through some bureaucratic thing, but don't worry, I went ahead and installed it for this mission. We don't have time for all this paper pushing.";
            InstructionText[12, 2] = "Fortunately, they did pass a proposal we made to keep talented pilots like you on the front lines. From now on, outside of timed missions, you can leave behind a few medium and small rocks. Our drones will come in afterwards to clear the last of it.";
            TipText[12] = "Press Y for Repulsor!";

            // Level 13's briefing says other systems are malfunctioning, which the tables reflect
            // with GunsText "mg", no missiles and LivesText "1".
            InstructionText[13, 0] = "Er... it appears the Repulsor's energy field has caused other ship systems to malfunction. Sorry about that. We should have them up and running again after this mission.";
            InstructionText[13, 1] = "Most of the transports were also affected by it, so there are no extra ships available to you. Fortunately, the Repulsor is well-suited for these small rocks. [SURVIVAL MISSION]";
            TipText[13] = "Use the Repulsor Effectively";

            InstructionText[14, 0] = "The enemy is starting to send in bigger rocks now. That's fine, because we're sending in bigger guns!";
            InstructionText[14, 1] = "All ships have been equipped with the new Spread Gun: a high damage weapon that is perfectly suited for taking down rocks, especially the huge ones you're about to be sent to.";
            InstructionText[14, 2] = "We'll be dropping plenty of yellow SG ammo crates your way, so don't be shy - we need this all cleared in a hurry. [TIMED MISSION]";
            TipText[14] = "Switch Guns with Right Bumper!";

            InstructionText[15, 0] = "Attention all pilots. We have incoming World Destroyers outfitted with a new attachment that fires homing missiles. You'll know when you're being tracked. Don't stay in the crosshair for more than a second unless you have an escape plan.";
            InstructionText[15, 1] = "Our scouts see no end to the enemy threat, and the further out they go, the worse it looks. Clear your assigned area so we can increase the buffer from Earth. [CRITICAL MISSION]";
            TipText[15] = "Use All Your Weapons!";

            InstructionText[16, 0] = "Hey, good to see you again. WANNA RACE? Even in times like this, you gotta sneak in a little fun to AW SH... (transmission garbled)";
            InstructionText[16, 1] = "See, that's what happens. I got too excited and now I can't race again. Please race this Figure-8 course I made so it doesn't go waste. [BONUS MISSION - RACE]";
            TipText[16] = "WANNA RACE?";

            InstructionText[17, 0] = "We found a way to combine five homing missiles into one package to make the new Swarm Missile. That should help deal with this upcoming World Destroyer, which manufactures enemy fighters though its hangar attachment.";
            InstructionText[17, 1] = "Based on what we know, we estimate that there are at least a few dozen bases with these hangars. Command assigned you to take this one down now to cut down on the number of fighters patrolling this area.";
            InstructionText[17, 2] = "Be on the lookout for red S crates to replenish your Swarm Missile ammo. With the increase in enemy fighter activity, you'll need as many as you can get your hands on.";
            TipText[17] = "Switch Missiles and Bots with Left Bumper!";

            InstructionText[18, 0] = "We are seeing new elite red fighters incoming. They have more health and firepower than the purple ones we've encountered thus far, and they're faster, too.";
            InstructionText[18, 1] = "You need to scrap them all quickly. Our scouts are reporting trouble everywhere between here and Mars, and we won't be able to hold them back at this rate. [TIMED MISSION]";
            TipText[18] = "Use All Your Weapons!";

            // Matches AbilitiesText[19], the first entry with Auto-Turret, and EnemySet[19], the
            // only Ships entry.
            InstructionText[19, 0] = "This is bad! A World Destroyer with a new shield attachment and rapid-fire turret broke through our lines and destroyed a key strategic resupply carrier.";
            InstructionText[19, 1] = "A huge squadron of enemy fighters is zeroing in on your position, and without that carrier, we can only provide limited ammunition, and no extra ships.";
            InstructionText[19, 2] = "However, there is still hope to win this battle. We've installed an Auto-Turret of our own which automatically fires at nearby enemies. Manage your other systems as before, and let the turret take care of itself. [SURVIVAL MISSION]";
            TipText[19] = "Attack and Defend!";

            // Introduces the laser that LasersText[20] lists as l, and the restored ship supply
            // that LivesText[20] raises to "4".
            InstructionText[20, 0] = "My God! Mars is gone... shielded World Destroyers broke through and destroyed the entire planet before we could retaliate. They're living up to the name we gave them.";
            InstructionText[20, 1] = "While some people have abandoned the war effort, there are still many courageous people manning their posts and doing their best. We're continuing to find ways to improve our equipment, as well.";
            InstructionText[20, 2] = "A new Laser Gun has been designed to drain the enemy shields. Additional ammo for the Laser will be sent in blue L crates. Heavy weapons are also available again, along with a healthy supply of ships. Show them we won't quit! [CRITICAL MISSION]";
            TipText[20] = "Switch Guns with Right Bumper!";

            InstructionText[21, 0] = "Mars is gone. We'll never be able to colonize it, or study its secrets. I can't remember a more depressing time than this moment, right now.";
            InstructionText[21, 1] = "Anyway, WANNA RACE? AW SHUCKS! ... (transmission garbled)";
            InstructionText[21, 2] = "Guess I should have been more wary of all this Mars rubble floating around. Go on ahead and try out this course without me. [BONUS MISSION - RACE]";
            TipText[21] = "WANNA RACE?";

            InstructionText[22, 0] = "This is top secret, but as one of our best pilots, you deserve to know. The Destroyers are pushing forward in such great strength and numbers that... our line of defense will be rapidly pushed back in the coming hours.";
            InstructionText[22, 1] = "Despair may be our worst enemy. More people give up with each piece of bad news, and more of it is on the way. Many that remain building equipment are inspired watching pilots such as yourself. You must give them the hope they need to continue on!";

            // Both team-wording lines replace the single-player pair written just above. Paragraph
            // [22, 2] is shared and written after this block.
            if (Options.NumberOfPlayers > 1)
            {
                InstructionText[22, 0] = "This is top secret, but as one of our best teams, you deserve to know. The Destroyers are pushing forward in such great strength and numbers that... our line of defense will be rapidly pushed back in the coming hours.";
                InstructionText[22, 1] = "Despair may be our worst enemy. More people give up with each piece of bad news, and more of it is on the way. Many that remain building equipment are inspired watching pilots such as yourselves. You must give them the hope they need to continue on!";
            }

            InstructionText[22, 2] = "Forgive my ramblings - your next mission is to clear this area. Unknown energy signatures have been detected. Be on your guard. We have weapons ready to send based on what you run into.";
            TipText[22] = "Unidentified Flying Object Approaching!";

            InstructionText[23, 0] = "By studying the enemy mines, we've developed new Mag-Mines for our ships...";
            InstructionText[23, 1] = "Regrettably, the other weapon systems seem to be reacting poorly to the magnetic field technology. We apologize for any inconvenience this may cause.";
            InstructionText[23, 2] = "Look for green MM crates containing more Mag-Mines. Finish off these enemy bases quickly, then head back for adjustments. [TIMED MISSION]";
            TipText[23] = "Use Mag-Mines with Left Trigger!";

            InstructionText[24, 0] = "To be blunt, we're in a desperate situation. Despite the performance of our campaign, the Destroyers have continued advancing through superior numbers and now stand only a few gigameters from Earth. Their hangars are manufacturing more fighters, including elites, as we speak.";
            InstructionText[24, 1] = "We're receiving fewer weapon supplies through Earth's channels, but thankfully the engineers have fixed the Mag-Mine problem, so you'll have your other weapons back online. Put everything you have into clearing this area!";
            TipText[24] = "Use All Your Weapons!";

            // Unlike level 22, level 25 picks between two complete three-paragraph sets with
            // if/else. The fourth paragraph below is written for both.
            if (Options.NumberOfPlayers > 1)
            {
                InstructionText[25, 0] = "Earth could be destroyed in hours, but because of courageous pilots like yourselves, many of the former deserters are returning to help. Not a moment too soon, either. If the Destroyers get any closer than this, the gravity of them alone will throw the planet into turmoil.";
                InstructionText[25, 1] = "We're providing all available ships and weapons to you. Everything in this area must be cleared before the supply of ships is depleted.";
                InstructionText[25, 2] = "Our new defense Turrets have arrived just in time. Drop them like you would mines, and let them do their work. They do a lot of damage over time, so make sure to use them. Good luck, team. To be candid, I think you are the only ones who can save us now.";
            }
            else
            {
                InstructionText[25, 0] = "Earth could be destroyed in hours, but because of courageous pilots like yourself, many of the former deserters are returning to help. Not a moment too soon, either. If the Destroyers get any closer than this, the gravity of them alone will throw the planet into turmoil.";
                InstructionText[25, 1] = "We're providing all available ships and weapons to you. Everything in this area must be cleared before the supply of ships is depleted.";
                InstructionText[25, 2] = "Our new defense Turrets have arrived just in time. Drop them like you would mines, and let them do their work. They do a lot of damage over time, so make sure to use them. Good luck, pilot. To be candid, I think you are the only one who can save us now.";
            }
            InstructionText[25, 3] = "One last thing before you fly out; a warning from the engineers: if you see a Destroyer launch a large rocket, shoot it down before the purple glow gets too big! It acts as a transporter beacon for their huge rocks. The last thing we need. [CRITICAL MISSION]";
            TipText[25] = "Destroy Rock Rockets and Defend Earth!";

            InstructionText[26, 0] = "Scans show that Earth seems to be safe for now. However, a vast mine field has been left in the wake of the previous battle. Get them to the safe zones so they don't hit Earth or our ships. [BONUS MISSION - MINE SWEEP]";
            TipText[26] = "More Mine Sweeping";

            InstructionText[27, 0] = "After many trials, we've almost perfected a fast charging Warp module and added it to all ships. Use it to evade dangerous situations and stay alive.";
            InstructionText[27, 1] = "... I said almost because despite our comprehensive testing, it appears to have interfered with the other equipment on the ships as well as the resupply carrier's systems. Sorry, we promise this is the last time!";
            InstructionText[27, 2] = "Attack with what you have and use the warp in lieu of your other defenses. You only have one ship so make it count! [SURVIVAL MISSION]";
            TipText[27] = "Press in the Left Stick to Warp! Then aim Warp trajectory with Left Stick.";

            InstructionText[28, 0] = "We're managing to hold the line, and pushing forward is a real possibility. That said, our scouts have just reported some very troubling news.";
            // This comparison with Normal, and the one with Ridiculous below, depend on the
            // declared order of EnumDifficulties, since <= and >= compare underlying values.
            // Reordering that enum changes which text is chosen.
            if(Options.CurrentDifficulty <= EnumDifficulties.Normal)
           InstructionText[28, 1] = "The next fleet of Destroyers seem to be launching nuclear warheads. Avoid them. One hit will severely damage your ship!";
            else
           InstructionText[28, 1] = "The next fleet of Destroyers seem to be launching nuclear warheads. Avoid them. One hit and you'll be done for!";
            TipText[28] = "Avoid Enemy Nukes!";

            InstructionText[29, 0] = "Ok, ok, we've developed the Disruptor. This thing is great, it's an energy weapon that destroys all small rocks in a big area and will damage and stun everything else.";
            InstructionText[29, 1] = "It may have caused some problems with other weapons, but the Disruptor is all you need against these rocks, and we'll send more in blue D crates... [TIMED MISSION]";
            InstructionText[29, 2] = "... sorry.";
            TipText[29] = "The Engineers are Very Sorry!";

            InstructionText[30, 0] = "In a bid to compensate for their earlier bungling, our engineers have analyzed the enemy nukes and made some for us. Wait 'til they get a load of these!";
            InstructionText[30, 1] = "Aim the nukes at the Destroyer in the upcoming mission - don't waste them on fighters or rocks. Beware the massive beam weapon on this one. When you see the red glow, be sure to escape the line of fire immediately.";
            InstructionText[30, 2] = "Needless to say, we don't want bases like these coming to Earth. [CRITICAL MISSION]";
            TipText[30] = "Use Nukes to Blast Destroyers";

            InstructionText[31, 0] = "The people back at home are celebrating! Let's celebrate ourselves with a AW SH... (transmission garbled)";
            InstructionText[31, 1] = "Dang, where do these rocks keep comin' from? Well... bet you can't beat my best time on this course! [BONUS MISSION - RACE]";
            TipText[31] = "WANNA RACE?";
         
            InstructionText[32, 0] = "The people of Earth have rallied behind us. With our recent successes, things are looking promising.";
            InstructionText[32, 1] = "That said, the enemies ahead are even stronger, so we mustn't relax yet. It's evident that if these bases were on the front line earlier, we wouldn't have had the chance we have now.";
            InstructionText[32, 2] = "We have no extra ships to provide, and the latest weapon shipment is late, but our counteroffensive efforts will be stifled if we don't keep the pressure on them. Patrol this area, keep your ship protected, and take down all the enemies that enter. We'll send in some weapons as soon as we get them. [SURVIVAL MISSION]";
            TipText[32] = "Attack and Defend!";
            
            // At Ridiculous or above, level 33 gets two paragraphs warning that the vortex can
            // hurt the player. Below that, three paragraphs say the vortex spares the player's
            // equipment.
            if (Options.CurrentDifficulty >= EnumDifficulties.Ridiculous)
            {
                InstructionText[33, 0] = "Please be very careful with our experimental Vortex Bomb. It's the only weapon that can hurt you too. A few seconds after launching one, it will create a vortex that indiscriminately pulls in and damages anything nearby.";
                InstructionText[33, 1] = "Use the vortexes to pin down enemy bases and make them stationary targets for your other weapons.";
                TipText[33] = "Use the Vortex Bomb... Carefully!";
            }
            else
            {
                InstructionText[33, 0] = "We've finished testing on our new Vortex Bombs. Launch the missile, and after a few seconds the bomb will create a localized black hole that lasts a few seconds, drawing in enemies and doing damage.";
                InstructionText[33, 1] = "Don't look at me like that, they're perfectly safe! The same technology that keeps our weapons from damaging our own equipment applies to the vortex too.";
                InstructionText[33, 2] = "Use the vortexes to pin down enemy bases and make them stationary targets for your other weapons.";
                TipText[33] = "Use the Vortex Bomb!";
            }

            InstructionText[34, 0] = "Lots of Destroyers up ahead, including the most dangerous we've seen so far. If they aren't taken down quickly, the momentum will shift against us.";
            InstructionText[34, 1] = "We're short on most weapons, but have a good supply of Vortex Bombs and Nukes to send during battle to help keep the pressure on them. [TIMED MISSION]";
            if (Options.CurrentDifficulty >= EnumDifficulties.Ridiculous)
                TipText[34] = "Use the Vortex and Nukes!";
            else
                TipText[34] = "Use the Vortex and Nukes!";

            // Introduces the weapon that LasersText[35] lists as p, alongside l.
            InstructionText[35, 0] = "Our engineers have harnessed more of the alien technology and have developed a new Plasma Gun. Hold down your primary weapon trigger to charge it up. Once it's charged, release the trigger to fire.";
            InstructionText[35, 1] = "A charged shot will rip right through smaller rocks and fighters. It will also cause significant damage to Destroyers and their shields.";
            InstructionText[35, 2] = "We've found an enemy base with a hangar that can make the enemy mines that hide in rocks. Destroying this hangar is the first step to ridding our star-system of those awful things. You know what to do. [CRITICAL MISSION]";
            TipText[35] = "Use the Plasma Gun!";

            InstructionText[36, 0] = "WANNA RA-AH SH... (transmission garbled)";
            InstructionText[36, 1] = "...I give up... You know the drill. [BONUS MISSION - RACE]";
            TipText[36] = "WANNA RACE?";

            // Matches SupersText[37], the first campaign entry with df.
            InstructionText[37, 0] = "We're all pretty excited about this one: introducing the Death Flower! Just launch it and it will take care of the rest with a burst of 30 missiles! No Destroyer can stand to this kind of firepower for long! Try them out in this mission.";
            TipText[37] = "Unleash the Death Flower!";

            InstructionText[38, 0] = "Incredible! Against all odds, we've put the aliens into a full retreat. We can't let these villainous creatures build up their resources again. Take out this base as quickly as possible so we can make our way to the Mothership before it escapes! [TIMED MISSION]";
            TipText[38] = "Push Forward!";

            InstructionText[39, 0] = "This is their last line of defense! Look at all of these bases... I'm afraid you'll have to destroy all of them before moving on to the Mothership.";
            InstructionText[39, 1] = "We're sending you everything we've got. Use it all to the best of your ability. Good luck, and Godspeed. [CRITICAL MISSON]";
            TipText[39] = "The Last Line!";

            InstructionText[40, 0] = "God help us! The Mothership is a monstrosity! No doubt if this thing warps to another solar system, it will have no trouble building up a new army and returning for revenge.";
            InstructionText[40, 1] = "There is one more mission before this campaign ends. Destroy the Mothership and save Earth once and for all from this terror. [FINAL MISSION]";
            TipText[40] = "...";


            // Level 60's opening addresses the player or the team by player count; the second
            // paragraph is the same in both branches.
            if (Options.NumberOfPlayers > 1)
            {
                InstructionText[60, 0] = "Corkins and Co.: there are some new ships ready to go, and based on your performance in the battle simulator, we're giving them to you.";
                InstructionText[60, 1] = "If you can clear all the rocks quickly, you will be entrusted with further missions. The ships can take a few hits from smaller rocks and keep flying, so your impulsive style might be just what we need. Just remember those ships take a long time to build. [TIMED MISSION]";
            }
            else
            {
                InstructionText[60, 0] = "Corkins: there are some new ships ready to go, and based on your performance in the battle simulator, we're giving them to you.";
                InstructionText[60, 1] = "If you can clear all the rocks quickly, you will be entrusted with further missions. The ships can take a few hits from smaller rocks and keep flying, so your impulsive style might be just what we need. Just remember those ships take a long time to build. [TIMED MISSION]";    
            }
            TipText[60] = "Clear the Rocks Quickly!";

            InstructionText[61, 0] = "The time for cautious strategy has ended. The Destroyers have taken down one of our key supply carriers, and are pushing back on our main forces around Mars.";
            InstructionText[61, 1] = "We're sending you in to help lure away some of the enemy forces. Be prepared; if we've set this up right, several waves of fighters and UFOs will be coming in for you. [SURVIVAL MISSION]";
            TipText[61] = "Prepare for Ambushes!";

            // This text matches the level's tables: GunsText[62] is "mg" and MissilesText[62] is
            // empty.
            InstructionText[62, 0] = "Cancel your race and take the controls of the Daedalus, Corkins! Our sensors found a second attack on Earth! We contained all the rocks in an emergency trap, but it won't hold for long. We only have machine gun ammo left to provide. Hurry! [TIMED MISSION]";
            TipText[62] = "Defend Earth!";

            if (Options.NumberOfPlayers > 1)
            {
                // The team and single-player variants differ in all three paragraphs, so each
                // branch writes every column.
                InstructionText[63, 0] = "Corkins and Co, I'm afraid there's a bit of bad news to report. You see, we were getting the new Plasma Cannon ready, and due to a mathematical error, most of the weapons and ships docked for your next mission were slightly vapourized.";
                InstructionText[63, 1] = "There is good news too though; there's one ship for each of you that wasn't docked at the time, and we've installed perfected Plasma Cannons on them!";
                InstructionText[63, 2] = "Use the Plasma Gun against this squad of UFOs and Fighters. Our apologies for the incident. Fortunately, these UFOs are weaker than normal, and cannot withstand a charged Plasma shot. [SURVIVAL MISSION]";
            }
            else
            {
                InstructionText[63, 0] = "Corkins, I'm afraid there's a bit of bad news to report. You see, we were getting the new Plasma Gun ready, and due to a mathematical error, most of the weapons and ships docked for your next mission were slightly vapourized.";
                InstructionText[63, 1] = "There is good news too though; there's one ship that wasn't docked at the time, and we've installed a perfected Plasma Gun on it!";
                InstructionText[63, 2] = "Use the Plasma Gun against this squad of UFOs and Fighters. Our apologies for the incident. Fortunately, these UFOs cannot withstand a charged Plasma shot. [SURVIVAL MISSION]";
            }
            TipText[63] = "Plasma Gun vs UFO!";

            // Matches the full loadout in the tables for index 64, including all three supers.
            InstructionText[64, 0] = "It seems every enemy left has responded to our attack on the Mothership by attempting to converge on it. We managed to trap all of them, but now they all need to be defeated before the trap runs out.";
            InstructionText[64, 1] = "The good news is that our munitions are in higher supply than ever before. Take advantage of them, and be sure to pick up the crates as quickly as you can. [TIMED MISSION]";
            TipText[64] = "Use All Your Weapons!";

            InstructionText[65, 0] = "Corkins! There you are. Now that the world has been saved from the Destroyers, I've prepared a special surprise for you. Tell me, Corkins...";
            InstructionText[65, 1] = "WANNA RACE? Ahem. After analysing your previous attempts at racing, I've made this track. Now, it might seem a little patronizing, but it's actually hard to do quickly. I haven't managed to get under 24 seconds, but our computer simulation thinks that under 23 is possible.";

            // Three-way choice on player count: more than two players reads friends, exactly two
            // reads friend, and one or fewer races the clock. The checks run from largest to
            // smallest, so each count lands in exactly one branch.
            if (Options.NumberOfPlayers > 2)
                InstructionText[65, 2] = "Also, reverse thrusters are disabled for this race. Keep in mind that you need to get the center of your ship past the line for it to count. Go ahead Corkins, race against your friends and see who can finish first. [BONUS MISSION - RACE]";

            else if (Options.NumberOfPlayers > 1)
                InstructionText[65, 2] = "Also, reverse thrusters are disabled for this race. Keep in mind that you need to get the center of your ship past the line for it to count. Go ahead Corkins, race against your friend and see who can finish first. [BONUS MISSION - RACE]";

            else
                InstructionText[65, 2] = "Also, reverse thrusters are disabled for this race. Keep in mind that you need to get the center of your ship past the line for it to count. Go ahead Corkins, race against the clock and set a record. [BONUS MISSION - RACE]";
            
            TipText[65] = "WANNA RACE?";

            // Rows 89 to 95 hold the ending sequence, a few short lines per row. They lie beyond
            // every level index that the level tables use.
            InstructionText[89, 0] = "The World Destroyers have been eliminated.";
            InstructionText[89, 1] = "Having overcome the greatest threat ever to their existence, humankind breathes a collective sigh of relief.";

            InstructionText[90, 0] = "Everyone who helped and never quit are regarded as heroes. Most celebrated of all are the skilled pilots who won against all odds.";
            InstructionText[90, 2] = "Humankind celebrates, then turns to the technology left behind...";

            InstructionText[91, 0] = "More united than ever before, mankind sets their eyes for the stars.";

            InstructionText[92, 0] = "Using faster-than-light signals, people on Earth find friendly extra-terrestrial life.";
            InstructionText[92, 1] = "Earth is celebrated for emerging triumphant against the superior technology of the Destroyers.";

            InstructionText[93, 0] = "From what they learned in their fight, Earth becomes a military superpower in the galaxy.";
            InstructionText[93, 1] = "They use their position calmly and wisely, waiting for the next threat...";

            InstructionText[94, 0] = "... Hey wait, you won on Catastrophic? Wow, nicely done. We don't have anything left to say about the future of Earth though.";
            InstructionText[94, 1] = "Maybe Earth uses their technology to make a new Mars or something? Well anyway...";

            InstructionText[95, 0] = "The future for Earth is bright. Congratulations!";
            InstructionText[95, 1] = "Thank you for playing the World Destroyers story mode! Please feel free to drop us a line. Our contact info is at our site: brightforge.example. We're always looking to improve our games!";

            // Rows 100 to 104 each hold one paragraph in column 0 for screens outside the
            // campaign. Row 104 splits into two lines with \n.
            InstructionText[100, 0] = "Hey wanna race? Well, my ship's not in the best way right now, but you can go ahead and play my courses.";
            InstructionText[101, 0] = "Clear as many mines as possible!";
            InstructionText[102, 0] = "First to 15 kills wins!";
            InstructionText[103, 0] = "You shouldn't be here!!!";
            InstructionText[104, 0] = "Nothing gets the blood flowing like a battle... \nTO THE DEATH!!!";
            
            // Row 42 opens the training pages; like other briefings, the cadet wording changes
            // with player count.
            if (Options.NumberOfPlayers > 1)
            {
                InstructionText[42, 0] = "Welcome to the training simulator, cadets. Pay attention to the instructions at the top of the screen to learn the controls. Follow the first instruction now, and continue from there.";
            }
            else {
                InstructionText[42, 0] = "Welcome to the training simulator, cadet. Pay attention to the instructions at the top of the screen to learn the controls. Follow the first instruction now, and continue from there.";
            }
            // ControlText[row, 0] holds action names, [row, 1] gamepad bindings and [row, 2]
            // keyboard bindings. The columns line up by newline count: column 0 starts with \n so
            // its first action sits on the line below the GamePad and Keyboard headings. Row 42
            // lists five actions, so each column is a heading line plus five rows.
            ControlText[42, 0] = "\nWarp In \nRotate \nForward \nBackward \nShield";
            ControlText[42, 1] = "GamePad \nY Button \nLeft Stick \nA Button \nB Button \nX Button";
            ControlText[42, 2] = "Keyboard \nF Key \nA/D Keys \nW Key \nS Key \nShift Key";

            InstructionText[43, 0] = "We're adding in some rocks. First, find a safe location to warp in. Then, try your shields and weapons against them.";
            // Row 43 lists four actions, so each column is five lines long. An added action needs
            // a line in all three strings at the same position.
            ControlText[43, 0] = "\nFire Primary \nCycle Primary \nFire Missiles \nCycle Missiles";
            ControlText[43, 1] = "GamePad \nRight Trigger \nRight Bumper \nLeft Trigger \nLeft Bumper";
            ControlText[43, 2] = "Keyboard \nLeft Mouse Button \nMouse Wheel Up \nRight Mouse Button \nMouse Wheel Down";

            // Rows 44 and 45 hold empty or single-space strings rather than null, so these
            // training pages show no instruction paragraph and a blank control table.
            InstructionText[44, 0] = "";
            ControlText[44, 0] = "";

            InstructionText[45, 0] = "";
            ControlText[45, 0] = " ";
            ControlText[45, 1] = " ";
            ControlText[45, 2] = " ";

            InstructionText[50, 0] = "";
            // Rows 50 and 51 carry only a tip; their instruction text is empty.
            TipText[50] = "Defend Earth From Endless Waves!";
            InstructionText[51, 0] = "";
            TipText[51] = "Lets go back.  Waaayyyyy back, to the golden age of arcade gaming!";
        }

        /// <summary>
        /// Fills the same kind of rows and columns as InitializeBriefingTextPC with different
        /// wording and button names, such as U for shields and O or U for thrust. InitializeText
        /// calls only the PC method. This one writes no rows 61 to 65, and its row 60 and
        /// TipText[60] hold the plasma-gun text that the PC method puts at 63. After a call here,
        /// rows 61 to 65 keep whatever they held before.
        /// </summary>
        public static void InitializeBriefingTextOUYA()
        {
            // Row 0 is the test level here too, with shorter text than the PC method gives it.
            InstructionText[0, 0] = "This is a test level, you shouldn't be here!!!";
            TipText[0] = "The Test Level!";

            // As in the PC method, the single-player line is written first and the team line
            // replaces it when NumberOfPlayers exceeds 1.
            InstructionText[1, 0] = "Pilot, this is Admiral Stryker speaking. It's time to fly! We've detected a large group of asteroids that are mysteriously heading directly towards Earth. It's up to you to take them out.";
            
            if(Options.NumberOfPlayers > 1)
                InstructionText[1, 0] = "All Pilots, this is Admiral Stryker speaking. It's time to fly! We've detected a large group of asteroids that are mysteriously heading directly towards Earth. It's up to your squad to take them out.";
           
            InstructionText[1, 1] = "The energy shields aren't ready, so you'll have to rely on your Machine Gun and some skillful maneuvering for now. We'll be dropping yellow MG crates to replenish your Machine Gun ammo.";
            InstructionText[1, 2] = "If you lose a ship, we'll transport its remaining ammo to the next one. Ships are limited so be sharp and avoid the rocks.";
            TipText[1] = "Press Y to Warp In, Fire Guns with Right Trigger!";

            InstructionText[2, 0] = "It seems as though these asteroids have been guided towards Earth by something, or someone. Our scanners have detected small fast moving objects within the rock cluster and we need you to investigate.";
            InstructionText[2, 1] = "The engineering team is still finalizing the energy shield power relays so shields will still be offline. They have however provided some basic Missiles for this mission.";
            InstructionText[2, 2] = "Missile ammo is limited but we'll be dropping red M crates to try and keep you stocked up in case you run into anything unexpected. Each crate will provide five missiles. We're not going to allow the rocks to get any closer to Earth!";
            TipText[2] = "Fire Missiles with Left Trigger!";

            InstructionText[3, 0] = "We've dispatched some scout drones to try and understand the motives of this extraterrestrial threat. They seem to have mastered interstellar travel, chances are they have some formidable weapons as well.";
            InstructionText[3, 1] = "The nature of their hostility is still unclear to us, but if war is what they want, we'll show them that coming here was a mistake! Do your part by clearing this next group of rocks headed our way.";
            InstructionText[3, 2] = "Engineering reports that shields are operational on all ships! Make sure to engage your shield when in danger, and disengage it when you aren't so it can recharge. Expect further ship upgrades over time.";
            InstructionText[3, 3] = "Oh... and one more thing. You may have noticed that the number of ships lost during each mission is being tracked. Squads that keep this number low will be rewarded when this is all over, so do your best to stay alive out there.";
            // Button names in this method's tips can differ from the PC tip at the same index;
            // here U is named for shields where the PC tip says X.
            TipText[3] = "Press U For Shields!";

            InstructionText[4, 0] = "Hello there. I'm Dr. Zimmerman, head of the engineering team. Pleased to meet you. I've been instructed to update you on our progress with communications and weaponry.";
            InstructionText[4, 1] = "Firstly, communication. The aliens don't seem to be interested in it. All attempts at establishing a dialogue with them have failed. They are continuing to attack our scout drones and other Daedalus squads unprovoked.";
            InstructionText[4, 2] = "Which leads us to weaponry! We've made some upgrades to our basic missiles. You now have Homing Missiles at your disposal. These are much more effective at taking out the small alien craft we've encountered. Test them out on this incoming wave. If you run out of them, just pick up a red H crate to acquire five more.";
            TipText[4] = "Left Shoulder Button to Switch Missiles!";

            InstructionText[5, 0] = "A new danger is approaching! Our scouts have identified it as some sort of fortified asteroid base. These bases are equipped with a turret and can take quite a bit of punishment.";
            InstructionText[5, 1] = "While engaging this... rock base, try to keep your distance and use your missiles. The turret will fire at you if you get too close. [CRITICAL MISSION]";
            TipText[5] = "A Destroyer Approaches!";

            InstructionText[6, 0] = "Hey, we need a break from all this World Savin'. WANNA RACE? I'm the fastest pilot this side of AW SH... (transmission garbled)";
            InstructionText[6, 1] = "I'm all right! But my ship's in no condition to race now. Try to beat my best time instead!";
            InstructionText[6, 2] = "And don't try to cheat either! No shields or weapons on these ships. So keep away from the rocks... those darn things can creep up on ya. [BONUS MISSION - RACE]";
            TipText[6] = "WANNA RACE?";

            InstructionText[7, 0] = "Excellent work taking out that fortified base! Many other squads weren't so lucky and we've lost quite a few ships. Unfortunately this means you'll have no extra ships for this mission while we rebuild our fleet.";
            InstructionText[7, 1] = "These small rocks heading for Earth managed to sneak past our scanners while we were dealing with those bases. Clear them out using your guns only. Our missile supplies were severely depleted after running up against those fortified bases.";
            InstructionText[7, 2] = "Remember to use your shields. We can't afford to sustain any further loses. [SURVIVAL MISSION]";
            TipText[7] = "Press U for Shields";

            InstructionText[8, 0] = "Welcome back. We have some critical missions lined up for you so we need you to clear this area as quickly as possible to move on.";
            InstructionText[8, 1] = "To aid you in clearing this area quickly we've equipped all ships with the new Gatling Gun weapon. It fires significantly faster than the Machine Gun but it also goes through ammo much faster so be sure to pick up yellow GG crates to stay stocked up. [TIMED MISSION]";
            TipText[8] = "Right Shoulder Button to Switch Guns!";

            InstructionText[9, 0] = "More rocks are heading for Earth. Scanners show there's something in these ones, but we don't know what, so stay sharp.";
            InstructionText[9, 1] = "Remember that you can fly backwards by using your reverse thrusters. This maneuver will come in handy if you have enemies on your tail.";
            // Reverse is named A here, against B in the PC tip for level 9.
            TipText[9] = "Press A to Fly Backwards!";

            InstructionText[10, 0] = "A new system has been added to your ship that allows you to drop what the engineering team are calling Bomb-Bots. These pack four times the power of a missile and act as mines which will track and move towards enemies that get within range. You can pickup more by recovering green BB crates.";
            InstructionText[10, 1] = "We're now seeing a few rock bases with new armaments on them. There's one incoming now which is armed with a powerful energy weapon. One of the other pilots took down one like this but with considerable losses.";
            InstructionText[10, 2] = "It seems that breaking off the weapon will severely weaken the core so it's best to target that first. [CRITICAL MISSION]";
            TipText[10] = "Switch Missiles with Left Bumper!";

            InstructionText[11, 0] = "Our scientists are making technological breakthroughs by analyzing the alien equipment.  They've also fittingly dubbed those rock bases as World Destroyers because it is clear the goal of these aliens is to wipe out Earth.";
            InstructionText[11, 1] = "Command's new strategy is to study the advanced alien technology and innovate rapidly enough to keep up with the growing threat.";
            InstructionText[11, 2] = "Bring these enemy mines to the safe zones so we can disarm and study them. [BONUS MISSION - MINE SWEEP]";
            TipText[11] = "Lure The Mines to Your Zone!";

            InstructionText[12, 0] = "Our engineering team has just delivered their newest ship upgrade, the Repulsor! This device sends out a powerful wave that will destroy all nearby small rocks, and push away anything else.";
            InstructionText[12, 1] = "Command has the approval for its use going through some bureaucratic thing, but don't worry, I went ahead and installed it for this mission. We don't have time for paper pushing.";
            InstructionText[12, 2] = "Fortunately, they did pass a proposal we made to keep talented pilots like you on the front lines. From now on, outside of timed missions, you can leave behind a few medium and small rocks. Our drones will come in afterwards to clear the last of it.";
            TipText[12] = "Press Y for Repulsor!";

            InstructionText[13, 0] = "Er... it appears the Repulsor's energy field has caused other ship systems to malfunction. Sorry about that. We should have them up and running again after this mission.";
            InstructionText[13, 1] = "Most of the transports were also affected by it, so there are no extra ships available to you. Fortunately, the repulsor is well-suited for these small rocks. [SURVIVAL MISSION]";
            TipText[13] = "Use the Repulsor Effectively";

            InstructionText[14, 0] = "The enemy is starting to send in bigger rocks now. That's fine, because we're sending in bigger guns!";
            InstructionText[14, 1] = "All ships have been equipped with the new Spread Gun. A high damage weapon that is perfectly suited for taking down asteroids, especially these incoming huge ones. We'll be sending out plenty of yellow SG ammo crates for you.";
            InstructionText[14, 2] = "It's important you take these huge rocks out as quickly as possible.  If one were to make it to Earth it would cause untold devastation. [TIMED MISSION]";
            TipText[14] = "Switch Guns with Right Bumper!";

            InstructionText[15, 0] = "Attention all pilots. We have incoming World Destroyers outfitted with a new attachment that fires homing missiles. You can see when you're being tracked so don't stay in the crosshair for more than a second unless you have an escape plan.";
            InstructionText[15, 1] = "Our scouts see no end to the enemy threat, and the further out they go, the worse it looks. Clear this area so we can increase the buffer from Earth. [CRITICAL MISSION]";
            TipText[15] = "Use All Your Weapons!";

            InstructionText[16, 0] = "Hey, good to see you again. WANNA RACE? Even in times like this, you gotta sneak in a little fun to AW SH... (transmission garbled)";
            InstructionText[16, 1] = "See, that's what happens. I got too excited and now I can't race again. Please race on the Figure-8 course I made so it doesn't go waste. [BONUS MISSION - RACE]";
            TipText[16] = "WANNA RACE?";

            InstructionText[17, 0] = "The engineers have combined five homing missiles into one to make the new Swarm Missile. Just in time to deal with this World Destroyer packing a hangar attachment that manufactures and releases enemy fighters.";
            InstructionText[17, 1] = "We estimate that there are at least a few dozen bases with these hangars. Command wants you to take down this one so there will be a few less enemy fighters patrolling around.";
            InstructionText[17, 2] = "Be on the look out for red S crates to replenish your Swarm Missile ammo. With the increase in enemy fighters you'll need as many as you can get your hands on.";
            TipText[17] = "Switch Missiles and Bots with Left Bumper!";

            InstructionText[18, 0] = "We're now seeing new elite red fighters incoming. They've got more health and firepower than the purple ones we've encountered thus far. They're also a bit faster too.";
            InstructionText[18, 1] = "You need to scrap them all quickly. Our scouts are reporting trouble everywhere and we won't be able to hold them back at this rate. [TIMED MISSION]";
            TipText[18] = "Use All Your Weapons!";

            InstructionText[19, 0] = "This is bad! A World Destroyer with a new shield attachment and a rapid-fire turret broke through our lines and destroyed a key strategic resupply carrier.";
            InstructionText[19, 1] = "There's a huge squadron of enemy fighters zeroing in on your position and because we lost that carrier you don't have any extra ships available and weapons are somewhat limited.";
            InstructionText[19, 2] = "However there's still hope. To help you on your mission, we've installed an Auto-Turret of our own which automatically fires at nearby enemies. Manage your other weapons and abilities and let the turret take care of itself. [SURVIVAL MISSION]";
            TipText[19] = "Attack and Defend!";

            InstructionText[20, 0] = "My God! Mars is gone... shielded World Destroyers broke through and destroyed the entire planet before we could retaliate. They seem to be living up to the nickname they've been given.";
            InstructionText[20, 1] = "While some people have abandoned the war effort, there are still many courageous people manning their posts and doing their best. We're continuing to find ways to improve our equipment.";
            InstructionText[20, 2] = "A new Laser Gun has been designed to drain the enemy shields. Additional ammo for the Laser will be sent in blue L crates. Heavy weapons are also available again, along with a healthy supply of ships. Show them we won't quit! [CRITICAL MISSION]";
            TipText[20] = "Switch Guns with Right Bumper!";

            InstructionText[21, 0] = "It's so depressing that Mars is gone. We'll never be able to colonize it, or further study its rich secrets.";
            InstructionText[21, 1] = "Anyway, WANNA RACE? AW SHUCKS... (transmission garbled)";
            InstructionText[21, 2] = "Guess I should have been more wary of all this Mars rubble floating around. Go ahead and try out this course without me. [BONUS MISSION - RACE]";
            TipText[21] = "WANNA RACE?";

            InstructionText[22, 0] = "This is top secret, but as one of our best pilots you deserve to know. The Destroyers are pushing forward in such great strength and numbers that our line of defense will be rapidly pushed back in the coming hours.";
            
            if(Options.NumberOfPlayers > 1)
                InstructionText[22, 0] = "This is top secret, but as one of our best teams you deserve to know. The Destroyers are pushing forward in such great strength and numbers that our line of defense will be rapidly pushed back in the coming hours.";
            
            // Unlike the PC method, level 22's second paragraph has no team variant here; only
            // column 0 changes with player count.
            InstructionText[22, 1] = "Human negativity may be our own worst enemy. So many have already given up the cause and I don't see that changing when the Destroyers knock on our door. We need great pilots like yourself to give our people hope!";
            InstructionText[22, 2] = "Forgive my ramblings, and clear this area. Unknown energy signatures have been detected. Be on your guard, and we will send weapons if a dangerous threat appears.";
            TipText[22] = "Unidentified Flying Object Approaching!";

            InstructionText[23, 0] = "By studying the enemy mines we've developed new Mag-Mines for our ships...";
            InstructionText[23, 1] = "Regrettably, the other weapon systems seem to be reacting poorly to the magnetic field technology. We apologize for any inconvenience this may cause.";
            InstructionText[23, 2] = "Look for green MM crates containing more Mag-Mines. Finish off these enemy bases quickly, then head back for adjustments. [TIMED MISSION]";
            TipText[23] = "Use Mag-Mines with Left Trigger!";

            InstructionText[24, 0] = "This is a nightmare. Despite the performance of our campaign, the Destroyers have continued advancing through superior numbers and are now only a few gigametres from Earth. Their hangars are manufacturing Fighters, even elite ones, as we speak. Smash them here to hold the line.";
            InstructionText[24, 1] = "We're receiving fewer weapon supplies through Earth's channels, but thankfully the engineers have fixed the Mag-Mine problem, so you'll have your other weapons back online. Put everything you have into clearing this area!";
            TipText[24] = "Use All Your Weapons!";

            InstructionText[25, 0] = "Earth could be destroyed in hours, but because of courageous pilots like yourself many of the former deserters are returning to help. About time too, we need everything we have to stop the World Destroyers from reaching our planet.";
            InstructionText[25, 1] = "We'll provide all available ships to you. Everything in this area must be cleared before the supply of ships is depleted.";
            InstructionText[25, 2] = "I've arranged for our new defense Turrets to be sent here. They do great damage over their lifetimes, so be sure to place them and have them ready. Good luck pilot. To be candid, I think you are the only one who can save us now.";
            // The fourth paragraph of level 25 is shorter than the PC wording. It is written for
            // every player count, since this method has no player branch for row 25.
            InstructionText[25, 3] = "One last thing, if this Destroyer launches a large rocket, destroy it immediately. It acts as a transporter beacon for their huge rocks. [CRITICAL MISSION]";
            TipText[25] = "Destroy Rock Rockets and Defend Earth!";

            InstructionText[26, 0] = "Scans show that Earth seems to be safe for now. However a vast mine field has been left in the wake of the previous battle. Get them to the safe zones so they don't hit Earth or our ships. [BONUS MISSION - MINE SWEEP]";
            TipText[26] = "More Mine Sweeping";

            InstructionText[27, 0] = "After many trials, we've almost perfected a fast charging Warp module and added it to all ships. Use it to evade dangerous situations and stay alive.";
            InstructionText[27, 1] = "... I said almost because despite our comprehensive testing, it appears to have interfered with the other equipment on the ships as well as the resupply carriers systems. Sorry, we promise this is the last time!";
            InstructionText[27, 2] = "Attack with what you have and use the warp in lieu of your other defenses. You've only got one ship so make it count! [SURVIVAL MISSION]";
            TipText[27] = "Press in the Left Stick to Warp! Then aim Warp trajectory with Left Stick.";

            InstructionText[28, 0] = "We're managing to hold the line, and pushing forward is a real possibility. However, our scouts have just reported some very troubling news.";
            // Same difficulty split as the PC method, so it also depends on the declared order of
            // EnumDifficulties.
            if(Options.CurrentDifficulty <= EnumDifficulties.Normal)
                InstructionText[28, 1] = "These destroyers seem to be launching nuclear warheads. Avoid them. One hit severely damage your ship!";
            else
                InstructionText[28, 1] = "These destroyers seem to be launching nuclear warheads. Avoid them. One hit and you'll be done for!";
            TipText[28] = "Avoid Enemy Nukes!";

            InstructionText[29, 0] = "Ok, ok, we've developed the Disruptor. This thing is great, it's an energy weapon that destroys all small rocks in a big area and will damage and stun everything else.";
            InstructionText[29, 1] = "It may have caused some problems with other weapons, but the Disruptor is really good so these rocks should be no problem, and we'll send more in blue D crates... [TIMED MISSION]";
            InstructionText[29, 2] = "... sorry.";
            TipText[29] = "The Engineers are Very Sorry!";

            InstructionText[30, 0] = "In a bid to compensate for their earlier bungling, our engineers have analyzed the enemy nukes and made some for us. Wait 'til they get a load of these!";
            InstructionText[30, 1] = "Just in time too, this incoming Destroyer has a giant beam weapon. When you see the red glow coming from it escape the line of fire immediately. One well placed nuke shot should cripple the base so aim carefully.";
            InstructionText[30, 2] = "Needless to say, we don't want bases like these coming to Earth. [CRITICAL MISSION]";
            TipText[30] = "Use Nukes to Blast Destroyers";

            InstructionText[31, 0] = "The people back at home are celebrating! Let's celebrate ourselves with a AW SH... (transmission garbled)";
            InstructionText[31, 1] = "Dang, where do these rocks keep comin' from? Bet you can't beat my best time on this course! [BONUS MISSION - RACE]";
            TipText[31] = "WANNA RACE?";
         
            InstructionText[32, 0] = "The people of Earth have rallied behind us. With our recent successes things are looking promising.";
            InstructionText[32, 1] = "It's true that we're pushing back the enemy effectively, but it's also true that the enemies ahead are even stronger. It's evident that if these were on the front line earlier, we wouldn't have had the chance we have now.";
            InstructionText[32, 2] = "We have no extra ships to provide, and the last weapon shipment is late, but our counter offensive efforts will be stifled if we don't act now. Patrol this area, keep your ship protected, and take down all the enemies that enter. We'll send in some weapons as soon as we get them. [SURVIVAL MISSION]";
            TipText[32] = "Attack and Defend!";

            // Same Ridiculous split as the PC method: two paragraphs at Ridiculous or above, three
            // below, with matching tips.
            if (Options.CurrentDifficulty >= EnumDifficulties.Ridiculous)
            {
                InstructionText[33, 0] = "Please be very careful with our experimental Vortex Bomb. It's the only weapon that can hurt you too. A few seconds after launching one, it will create a vortex that indiscriminately pulls in and damages anything nearby.";
                InstructionText[33, 1] = "Use the vortexes to pin down enemy bases and make them stationary targets for your other weapons.";
                TipText[33] = "Use the Vortex Bomb... Carefully!";
            }
            else
            {
                InstructionText[33, 0] = "We've finished testing on our new Vortex Bombs. Launch the missile, and after a few seconds the bomb will create a localized black hole that lasts a few seconds, drawing in enemies and doing damage.";
                InstructionText[33, 1] = "Don't look at me like that, they're perfectly safe! The same technology that keeps our weapons from damaging our own equipment applies to the vortex too.";
                InstructionText[33, 2] = "Use the vortexes to pin down enemy bases and make them stationary targets for your other weapons.";
                TipText[33] = "Use the Vortex Bomb!";
            }

            InstructionText[34, 0] = "Lots of Destroyers up ahead, and more dangerous than we've seen. If they aren't taken down before time runs out the momentum will shift against us.";
            InstructionText[34, 1] = "We're short on most weapons, but have a good supply of Vortex Bombs and Nukes to send during battle to help keep the pressure on them. [TIMED MISSION]";
            if (Options.CurrentDifficulty >= EnumDifficulties.Ridiculous)
                TipText[34] = "Use the Vortex and Nukes!";
            else
                TipText[34] = "Use the Vortex and Nukes!";

            InstructionText[35, 0] = "Our engineers have harnessed more of the alien technology and have developed a new Plasma Gun. Hold down your primary weapon trigger to charge it up. Once it's charged release the trigger to fire.";
            InstructionText[35, 1] = "A charged shot will rip right through small and medium rocks, as well as enemy fighters. It will also cause significant damage to Destroyers and their shields.";
            InstructionText[35, 2] = "We've found an enemy base with a hangar that can make the enemy mines that sometimes hide in rocks. Destroying this hangar is the first step to ridding our star-system of those things. You know what to do. [CRITICAL MISSION]";
            TipText[35] = "Use the Plasma Gun!";

            InstructionText[36, 0] = "WANNA RACE AH SH... (transmission garbled)";
            InstructionText[36, 1] = "...I give up... You know the drill. [BONUS MISSION - RACE]";
            TipText[36] = "WANNA RACE?";

            InstructionText[37, 0] = "We're all pretty excited about this one, introducing the Death Flower. Just launch it and it will take care of the rest with a burst of 30 missiles! We just might be able to take on these heavily armed Destroyers with this kind of firepower!";
            TipText[37] = "Unleash the Death Flower!";

            InstructionText[38, 0] = "Incredible! Despite having the odds against us, we've put the aliens into a full retreat. We can't let these villainous creatures build up their resources again. Take out this base right away so we can make our way to the Mothership! [TIMED MISSION]";
            TipText[38] = "Push Forward!";

            InstructionText[39, 0] = "This is their last line of defense! Look at all of these bases... I'm afraid you'll have to destroy all of them to make it to the Mothership before it escapes.";
            InstructionText[39, 1] = "We're sending you everything we've got. Use it all to the best of your ability. Good luck, and Godspeed.";
            TipText[39] = "The Last Line!";

            InstructionText[40, 0] = "God help us! Look at this monstrosity! No doubt if this thing warps to another solar system, it will have no trouble building up a new army and returning for revenge.";
            InstructionText[40, 1] = "There is one more mission before this campaign ends. Destroy the Mothership and save Earth once and for all from this terror. [FINAL MISSION]";
            TipText[40] = "...";

            // Row 60 here carries the plasma-gun briefing with a team variant, and each branch
            // writes all three paragraphs.
            if (Options.NumberOfPlayers > 1)
            {
                InstructionText[60, 0] = "Corkins and Co, I'm afraid there's a bit of bad news to report. You see, we were getting the new Plasma Cannon ready, and due to a mathematical error, most of the weapons and ships docked for your next mission were slightly vapourized";
                InstructionText[60, 1] = "There's good news too though; there's one ship for each of you that wasn't docked at the time, and we've installed perfected Plasma Cannons on them!";
                InstructionText[60, 2] = "Use the Plasma Cannon against this squad of UFOs and Fighters. Our apologies for the incident.";
            }
            else
            {
                InstructionText[60, 0] = "Corkins, I'm afraid there's a bit of bad news to report. You see, we were getting the new Plasma Gun ready, and due to a mathematical error, most of the weapons and ships docked for your next mission were slightly vapourized";
                InstructionText[60, 1] = "There's good news too though; there's one ship that wasn't docked at the time, and we've installed a perfected Plasma Gun on it!";
                InstructionText[60, 2] = "Use the Plasma Gun against this squad of UFOs and Fighters, and our apologies for the incident.";    
            }
            // TipText[60] gets the plasma tip here, the text the PC method gives TipText[63].
            TipText[60] = "Plasma Gun vs UFO!";

            InstructionText[89, 0] = "The World Destroyers have been eliminated.";
            InstructionText[89, 1] = "Having overcome the greatest threat ever to their existence, humankind breathes a collective sigh of relief.";

            InstructionText[90, 0] = "Everyone who helped and never quit are regarded as heroes. Most celebrated of all are the skilled pilots who won against all odds.";
            InstructionText[90, 2] = "Humankind celebrates, then turns to the technology left behind...";

            // The ending rows 89 to 95 match the PC rows in number and layout; the wording changes
            // in rows 91 to 93.
            InstructionText[91, 0] = "With a stronger world society than ever before, and no further planets in the system that can be lived on, mankind sets their eyes for the stars.";

            InstructionText[92, 0] = "Using faster-than-light signals, people of Earth manage to make communication with friendly extra-terrestrial life.";
            InstructionText[92, 1] = "Word of the Destroyers had spread and Earth is celebrated across the Galaxy for being able to defeat them with less advanced technology.";

            InstructionText[93, 0] = "From what they learned fighting the World Destroyers, Earth becomes a military superpower in the galaxy.";
            InstructionText[93, 1] = "They use their position calmly and wisely, waiting for the next threat...";

            InstructionText[94, 0] = "... Hey wait, you won on Catastrophic? Wow, nicely done. We don't have anything left to say about the future of Earth though.";
            InstructionText[94, 1] = "Maybe Earth uses their technology to make a new Mars or something? Well anyway...";

            InstructionText[95, 0] = "The future for Earth is bright. Congratulations!";
            InstructionText[95, 1] = "Thank you for playing the World Destroyers story mode! Please feel free to drop us a line. Our contact info is at our site: brightforge.example. We're always looking to improve our games!";

            InstructionText[100, 0] = "Hey wanna race? Well, my ship's not in the best way right now, but you can go ahead and play my courses.";
            InstructionText[101, 0] = "Clear as many mines as possible!";
            InstructionText[102, 0] = "First to 15 kills wins!";
            InstructionText[103, 0] = "You shouldn't be here!!!";
            InstructionText[104, 0] = "Nothing gets the blood flowing like a battle... \nTO THE DEATH!!!";

            // Training here spreads over rows 42 to 45 with several paragraphs each, where the PC
            // method gives each of these rows at most one paragraph.
            InstructionText[42, 0] = "Welcome to the training simulator cadet. We don't have much time for this crash course on operating the Daedalus Mach II so pay attention.";
            InstructionText[42, 1] = "First up, the warp reticule.  Use it to designate your ships initial position and orientation.  The number on the bottom right of the reticule indicates how many ships you have in reserve for each mission.";
            InstructionText[42, 1] = "Be sure to find an area free of any objects and debris so that you can warp in safely.  Once you've found a safe area initiate the warp.";
            InstructionText[42, 2] = "Once your ship has appeared you can rotate left and right and use your thrusters to accelerate forward and backward.  These maneuvers are key to your survival";
            InstructionText[42, 3] = "Park your ship in the blue ring once your comfortable with these basics to continue to the next phase of the tutorial.";
            // This table follows the same three-column, newline-aligned layout. The bindings
            // column has a single space as its heading, and the keyboard column is empty.
            ControlText[42, 0] = "\nWarp In \nRotate \nForward \nBackward";
            ControlText[42, 1] = " \nY Button \nLeft Stick \nO Button \nU Button";
            ControlText[42, 2] = "";
            
            InstructionText[43, 0] = "Now as you can imagine producing one of these ships isn't cheap, so keeping yours in one piece is of upmost importance.";
            InstructionText[43, 1] = "You can tell what condition your ship's hull is in by the color of the bar on the top.  Green indicates good condition.  The bar will change from green, to yellow, and finally red as you take damage.";
            InstructionText[43, 2] = "Your ship is equipped with an energy shield and using it effectively will be crucial to your success.  When you're about to collide with an object engage the shield and it will absorb the damage and spare your hull.";
            InstructionText[43, 3] = "Make sure to disengage your shield when it isn't needed so its energy can recharge.  You can tell how your shield is doing by how opaque it is when engaged.";
            InstructionText[43, 4] = "Be on the look out for hull repairing and shield recharging crates.  We'll send you these when we can to help keep your ship in good shape.";
            // Row 43 repeats row 42's actions with Shield added first, so columns 0 and 1 each run
            // six lines.
            ControlText[43, 0] = "\nShield \nWarp In \nRotate \nForward \nBackward";
            ControlText[43, 1] = " \nU Button \nY Button \nLeft Stick \nO Button \nU Button";
            ControlText[43, 2] = "";

            // Row 44 describes primary and secondary weapons; its bindings column uses a GamePad
            // heading like the PC rows.
            InstructionText[44, 0] = "And now, what you grunts have been waiting for.  Weapon systems.  The weapons initially available on your ship are limited, but we've got a team of engineers working on improvements as we speak.  We'll send you these as soon as they're ready.";
            InstructionText[44, 1] = "Your primary weapons will be comprised of small projectile type weapons like machine guns, whereas your secondary weapons will be comprised of things like missiles that pack more of a punch.";
            InstructionText[44, 2] = "The trigger on the right fires your primary weapons and the button on the right cycles through your selected primary weapon.  Similarly the trigger and button on the left control your secondary weapons.";
            InstructionText[44, 3] = "Your primary weapons should be sufficient to handle the asteroids we expect to encounter.  If however, you run up against something more threatening you may have to resort to using your missiles.";
            InstructionText[44, 4] = "Ammo for all weapons is limited, missiles more so, but we'll be supplying you with weapon specific ammo crates often to keep you stocked up.";
            ControlText[44, 0] = "\nFire Primary \nCycle Primary \nFire Missiles \nCycle Missiles";
            ControlText[44, 1] = "GamePad \nRight Trigger \nRight Bumper \nLeft Trigger \nLeft Bumper";
            ControlText[44, 2] = "";

            // Row 45 closes the training with two paragraphs and single-space control columns, the
            // same blank table the PC method writes.
            InstructionText[45, 0] = "This concludes your crash course.  You can continue practicing your skills, or if you feel ready, proceed to the first mission.";
            InstructionText[45, 1] = "Good luck out there cadet.  The people of earth are counting on you to investigate and deal with what could be a very serious threat.";
            ControlText[45, 0] = " ";
            ControlText[45, 1] = " ";
            ControlText[45, 2] = " ";

            InstructionText[50, 0] = "";
            TipText[50] = "Defend Earth From Endless Waves!";
            InstructionText[51, 0] = "";
            // TipText[51] differs from the PC tip at the same index; row 50's tip is the same in
            // both methods.
            TipText[51] = "Lets go back.  Waaayyyyy back, to 1979!";
        }
    }
}
