/*
 * Defines 106 achievements, decides from the saved story progress and high-score tables which of
 * them are earned, and shows an on-screen notice for each newly earned one. InitializeAchievements
 * builds every entry with a type, mode, target and player count, which tell AchievementTracker
 * which StoryValues or HighScoreManager array to read and what to compare, and fills the page
 * tables that group the entries. AchievementTracker marks newly met entries, queues their indices
 * in AchievementsToDisplay, reports them to Steam and saves once at the end of any pass that
 * earned something. DrawEarnedAchievements, run each frame, shows the front of that queue for five
 * seconds with a fade in and out, then removes it. InitializeAchievements must run first, because
 * every slot starts null.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using System.Linq;

namespace World_Destroyers
{
    /// <summary>
    /// Static state shared by the setup, tracking and drawing methods; the notice fields below are
    /// changed only by DrawEarnedAchievements, and the queue is filled by AchievementTracker.
    /// </summary>
    static class AchievementManager
    {
        /// <summary>
        /// Holds one entry per achievement, and the array index is the achievement's identity for
        /// AchievementsToDisplay and AchievementListOrder. Every slot is null until
        /// InitializeAchievements runs. AchievementTracker and the draw code dereference slots
        /// without a null check, so initialization must come first.
        /// </summary>
        public static Achievement[] AchievementList = new Achievement[106];

        /// <summary>
        /// Queue of AchievementList indices waiting for their on-screen notice. AchievementTracker
        /// appends to the end, and DrawEarnedAchievements shows only element 0 and removes it when
        /// its time runs out, so notices appear one at a time in the order the achievements were
        /// earned.
        /// </summary>
        public static List<int> AchievementsToDisplay = new List<int>();
        /// <summary>
        /// Length of one notice in milliseconds. The draw code fades in while more than 4000 remain
        /// and fades out below 1000, so those two thresholds assume this value stays at 5000.
        /// </summary>
        const int displayInterval = 5000;
        /// <summary>
        /// Milliseconds left for the notice at the front of the queue. It starts at displayInterval
        /// and drops by each frame's elapsed time.
        /// </summary>
        static int displayTimer = 0;
        /// <summary>
        /// True while the front notice is running. False means the next draw call must start a
        /// fresh notice and reset the timer and alpha first.
        /// </summary>
        static bool isCurrentlyDisplaying = false;
        /// <summary>
        /// Opacity multiplier for the notice text. It is clamped to 0 to 1 and moves by 0.05 per
        /// drawn frame, not per millisecond.
        /// </summary>
        static float alpha = 0.0f;
        /// <summary>
        /// Heading drawn above the achievement name in every notice.
        /// </summary>
        static string achievementString = "Achievement Unlocked";

        /// <summary>
        /// Page layout: row r lists, in display order, the AchievementList indices shown on page r,
        /// padded with -1 after the last one. InitializeAchievements replaces this zero-filled
        /// allocation with a table in which all 106 indices appear exactly once. The last row uses
        /// all nine slots and has no -1, so readers must stop at the row width as well as at -1.
        /// </summary>
        public static int[,] AchievementListOrder = new int[15, 9];

        /// <summary>
        /// Titles for the 15 pages, matched by index to the rows of AchievementListOrder. For
        /// example, title 8 names the horde page, whose row holds 54 to 59 plus 101 and 102.
        /// </summary>
        public static string[] AchievementPageName = new string[15];

        /// <summary>
        /// Called on start, loads in the list of achievements
        /// </summary>
        public static void InitializeAchievements()
        {
            //set all achievement able to be collected by all player counts, and on all story modes
            for (int i = 0; i < AchievementList.Count(); i++)
            {
                // A new object is created for every slot on each call, so calling this again
                // replaces the old entries together with their earned flags.
                AchievementList[i] = new Achievement();
                // numPlayers 0 has three effects. The story checks read row 0 of the progress
                // arrays, death targets are scaled across one to four players, and high scores are
                // searched in all four team-size tables. Entries meant for one team size override
                // this value below.
                AchievementList[i].numPlayers = 0;
                // minLevel and maxLevel bound the inclusive mission loop used by the medal-count
                // checks. The default of 1 to 40 covers the story missions, and only entries 104
                // and 105 change it.
                AchievementList[i].minLevel = 1;
                AchievementList[i].maxLevel = 40;
            }

            // Emptying the notice queue stops indices queued by an earlier tracker pass from being
            // shown against the rebuilt list.
            AchievementsToDisplay.Clear();

            //Beat the game on each mode
            AchievementList[0].achievementName = "A Winner Is You";
            // A LevelMedal entry passes when one mission, indexed by target, holds a qualifying
            // value in the array chosen by mode: 0 for easy pins, 1 for normal pins, 2 to 4 for
            // the medal array at thresholds 1, 2 and 3, 5 for destructive pins and 6 for
            // catastrophic pins.
            AchievementList[0].achievementDescription = "Complete the story on any difficulty setting.";
            AchievementList[0].type = Achievement.AchievementTypes.LevelMedal;
            // With mode 0 and numPlayers 0, the tracker reads StoryPinProgressEasyArray[0][40] and
            // needs exactly 1 there.
            AchievementList[0].mode = 0; //Easy Story
            // target is used directly as the column index, so 40 reads slot 40, and each row must
            // therefore have at least 41 slots.
            AchievementList[0].target = 40; //mission 40

            AchievementList[1].achievementName = "Consider Yourself a Hero";
            AchievementList[1].achievementDescription = "Complete the story on the Challenging setting.";
            AchievementList[1].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[1].mode = 1; //Normal Story
            AchievementList[1].target = 40; //mission 40

            AchievementList[2].achievementName = "This Story Is Happy End";
            AchievementList[2].achievementDescription = "Complete the story on the Genuine setting.";
            AchievementList[2].type = Achievement.AchievementTypes.LevelMedal;
            // Mode 2 checks the medal array with a threshold of 1, so any value from 1 upward on
            // mission 40 earns this entry.
            AchievementList[2].mode = 2; //Genuine, at least bronze
            AchievementList[2].target = 40; //mission 40

            AchievementList[3].achievementName = "Now Go and Rest Our Heroes";
            AchievementList[3].achievementDescription = "Complete the story on the Destructive setting!";
            AchievementList[3].type = Achievement.AchievementTypes.LevelMedal;
            // Here mode 5 selects the destructive pin array. In LowDeathRun entries the same
            // setting is mode 3, so a mode number only has meaning together with the type.
            AchievementList[3].mode = 5; //destructive story
            AchievementList[3].target = 40; //mission 40

            AchievementList[4].achievementName = "You're Winner!";
            AchievementList[4].achievementDescription = "Complete the story on the Catastrophic setting!!";
            AchievementList[4].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[4].mode = 6; //catastrophic story
            AchievementList[4].target = 40; //mission 40

            //Beat specific levels on easy
            AchievementList[5].achievementName = "Rock Smashing 101";
            AchievementList[5].achievementDescription = "Complete the first mission in the story on any difficulty setting. Achievement might be a strong word for this one.";
            AchievementList[5].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[5].mode = 0; //Easy Story
            AchievementList[5].target = 1; //mission 1

            AchievementList[6].achievementName = "Destroyer Destroyer";
            AchievementList[6].achievementDescription = "Complete mission five in the story on any difficulty setting, by wrecking a Destroyer Base.";
            AchievementList[6].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[6].mode = 0; //Easy Story
            AchievementList[6].target = 5; //mission 5

            AchievementList[7].achievementName = "Shred with Spread";
            AchievementList[7].achievementDescription = "Complete mission 14 in the story on any difficulty setting, by clearing huge rocks with the Spread Gun.";
            AchievementList[7].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[7].mode = 0; //Easy Story
            AchievementList[7].target = 14; //mission 14

            AchievementList[8].achievementName = "Annoying Pests";
            AchievementList[8].achievementDescription = "Complete mission 18 in the story on any difficulty setting. So many fighters, but the right weapons can take them all down in time.";
            AchievementList[8].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[8].mode = 0; //Easy Story
            AchievementList[8].target = 18; //mission 18

            AchievementList[9].achievementName = "Earth Defense";
            AchievementList[9].achievementDescription = "Complete mission 25 in the story on any difficulty setting. Defend Earth!";
            AchievementList[9].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[9].mode = 0; //Easy Story
            AchievementList[9].target = 25; //mission 25

            //Beat certain levels on challenging
            AchievementList[10].achievementName = "Rock Smashing 201";
            AchievementList[10].achievementDescription = "Complete mission three in the story on the challenging setting, and show them it takes more than rocks to stop Earth!";
            AchievementList[10].type = Achievement.AchievementTypes.LevelMedal;
            // Mode 1 reads StoryPinProgressNormalArray. Like the other pin checks, it needs the
            // value to equal 1 rather than be at least 1.
            AchievementList[10].mode = 1; //Normal Story
            AchievementList[10].target = 3; //mission 3

            AchievementList[11].achievementName = "Through the Front Line";
            AchievementList[11].achievementDescription = "Complete mission 15 in the story on the challenging setting, by taking down a Destroyer Base with both Missile and Laser hardpoints.";
            AchievementList[11].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[11].mode = 1; //Normal Story
            AchievementList[11].target = 15; //mission 15

            AchievementList[12].achievementName = "Challenging Earth Defense";
            AchievementList[12].achievementDescription = "Complete mission 25 in the story on the challenging setting. Defend Earth with gusto!";
            AchievementList[12].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[12].mode = 1; //Normal Story
            AchievementList[12].target = 25; //mission 25

            AchievementList[13].achievementName = "After That Mothership!";
            AchievementList[13].achievementDescription = "Complete mission 38 in the story on the challenging setting, and continue your chase to the enemy mothership.";
            AchievementList[13].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[13].mode = 1; //Normal Story
            AchievementList[13].target = 38; //mission 38

            //Beat certain levels with at least bronze on Genuine
            AchievementList[14].achievementName = "They're Going to Miss That";
            AchievementList[14].achievementDescription = "Complete mission 19 in the story on the genuine setting, and prepare for bad news.";
            AchievementList[14].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[14].mode = 2; //Genuine
            AchievementList[14].target = 19; // mission 19

            AchievementList[15].achievementName = "Genuine Earth Defense";
            AchievementList[15].achievementDescription = "Complete mission 25 in the story on the genuine setting. Defend Earth with all you have!";
            AchievementList[15].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[15].mode = 2; //Genuine
            AchievementList[15].target = 25; //mission 25

            AchievementList[16].achievementName = "Mission (Nearly) Accomplished";
            AchievementList[16].achievementDescription = "Complete mission 35 in the story on the genuine setting. With superweapons at hand, it's nearly over...";
            AchievementList[16].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[16].mode = 2; //Genuine
            AchievementList[16].target = 35; //mission 35

            //Beat certain levels with silver on Genuine
            AchievementList[17].achievementName = "Bombs Away";
            AchievementList[17].achievementDescription = "Earn a silver medal in mission ten in the story, by completing it with a spare unused ship.";
            AchievementList[17].type = Achievement.AchievementTypes.LevelMedal;
            // Mode 3 raises the medal threshold to 2: a value of 1 on mission 10 fails, and 2 or 3
            // passes.
            AchievementList[17].mode = 3; //Genuine, at least silver
            AchievementList[17].target = 10; //mission 10

            AchievementList[18].achievementName = "Hit 'Em Heavy";
            AchievementList[18].achievementDescription = "Earn a silver medal in mission 17 in the story. Use missiles including the Swarm to attack from a safe distance.";
            AchievementList[18].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[18].mode = 3; //Genuine, at least silver
            AchievementList[18].target = 17; //mission 17

            AchievementList[19].achievementName = "Just Dropping By";
            AchievementList[19].achievementDescription = "Earn a silver medal in mission 23 in the story. Magnetic mines will help tear apart the Destroyer Base with time to spare.";
            AchievementList[19].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[19].mode = 3; //Genuine, at least silver
            AchievementList[19].target = 23; //mission 23

            AchievementList[20].achievementName = "This Weapon Sucks";
            AchievementList[20].achievementDescription = "Earn a silver medal in mission 33 in the story, by using the Vortex Missiles to hold Destroyers in place.";
            AchievementList[20].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[20].mode = 3; //Genuine, at least silver
            AchievementList[20].target = 33; //mission 33

            AchievementList[21].achievementName = "With More to Spare";
            AchievementList[21].achievementDescription = "Earn a silver medal in mission 40 in the story, leaving the Destroyers eradicated with Earth ships to spare.";
            AchievementList[21].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[21].mode = 3; //Genuine, at least silver
            AchievementList[21].target = 40; //mission 40

            //Beat certain levels with gold on Genuine
            AchievementList[22].achievementName = "Low-Hanging Fruit";
            AchievementList[22].achievementDescription = "Earn a gold medal in the first story mission. Not much trouble compared to what's ahead...";
            AchievementList[22].type = Achievement.AchievementTypes.LevelMedal;
            // Mode 4 needs a medal value of at least 3, the highest threshold any LevelMedal check
            // uses.
            AchievementList[22].mode = 4; //Genuine, gold
            AchievementList[22].target = 1; //mission 1

            AchievementList[23].achievementName = "Rock Smashing 301";
            AchievementList[23].achievementDescription = "Earn a gold medal in mission seven in the story by clearing out a storm of rocks with no spare ships.";
            AchievementList[23].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[23].mode = 4; //Genuine, gold
            AchievementList[23].target = 7; //mission 7

            AchievementList[24].achievementName = "Sweet Revenge";
            AchievementList[24].achievementDescription = "Earn a gold medal in mission 20 in the story to retaliate for what the Destroyers have done.";
            AchievementList[24].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[24].mode = 4; //Genuine, gold
            AchievementList[24].target = 20; //mission 20

            AchievementList[25].achievementName = "Don't Let That Hit You!";
            AchievementList[25].achievementDescription = "Earn a gold medal in mission 28 in the story. One enemy nuke is all it takes to blemish your record.";
            AchievementList[25].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[25].mode = 4; //Genuine, gold
            AchievementList[25].target = 28; //mission 28

            AchievementList[26].achievementName = "Survival Expert";
            AchievementList[26].achievementDescription = "Complete all of the survival missions on the genuine setting. With no extra ships, these missions can be among the hardest.";
            AchievementList[26].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[26].mode = 4; //Genuine, gold
            // The check reads a single slot, so this entry passes when mission 32's medal value is
            // 3 or more.
            AchievementList[26].target = 32; //mission 32

            AchievementList[27].achievementName = "That's Gotta Hurt";
            AchievementList[27].achievementDescription = "Earn a gold medal in mission 34 in the story. Use those heavy weapons right and even those tough bases will be taken down in no time.";
            AchievementList[27].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[27].mode = 4; //Genuine, gold
            AchievementList[27].target = 34; //mission 34

            AchievementList[28].achievementName = "High-Hanging Fruit";
            AchievementList[28].achievementDescription = "Earn a gold medal in mission 39 in the story, turning what should be an epic last-breath battle into a one-sided crushing.";
            AchievementList[28].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[28].mode = 4; //Genuine, gold
            AchievementList[28].target = 39; //mission 39

            //Beat specific levels on Destructive
            AchievementList[29].achievementName = "Rock Smashing 401";
            AchievementList[29].achievementDescription = "Complete mission 14 in the story on the destructive setting to set a textbook example of rock crushing for the ages.";
            AchievementList[29].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[29].mode = 5; //Destructive Story
            AchievementList[29].target = 14; //mission 14

            AchievementList[30].achievementName = "Destructive Earth Defense";
            AchievementList[30].achievementDescription = "Complete mission 25 in the story on the destructive setting. Defend Earth... if you can!";
            AchievementList[30].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[30].mode = 5; //Destructive Story
            AchievementList[30].target = 25; //mission 25

            AchievementList[31].achievementName = "Destructive Endgame";
            AchievementList[31].achievementDescription = "Complete mission 37 in the story on the destructive setting. Can you make it?";
            AchievementList[31].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[31].mode = 5; //Destructive Story
            AchievementList[31].target = 37; //mission 37

            //Beat specific levels on Catastrophic
            AchievementList[32].achievementName = "And That Was Just the Warmup";
            AchievementList[32].achievementDescription = "Complete mission ten in the story on the catastrophic setting.";
            AchievementList[32].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[32].mode = 6; //Catastrophic Story
            AchievementList[32].target = 10; //mission 10

            AchievementList[33].achievementName = "Catastrophic Earth Defense";
            AchievementList[33].achievementDescription = "Complete mission 25 in the story on the catastrophic setting. Defend Earth, if at all possible.";
            AchievementList[33].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[33].mode = 6; //Catastrophic Story
            AchievementList[33].target = 25; //mission 25

            AchievementList[34].achievementName = "Catastrophic Endgame";
            AchievementList[34].achievementDescription = "Complete mission 37 in the story on the catastrophic setting. Getting this far is a rare feat indeed.";
            AchievementList[34].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[34].mode = 6; //Catastrophic Story
            AchievementList[34].target = 37; //mission 37

            //Total medal amounts on story mode
            AchievementList[35].achievementName = "Better Than Needed";
            AchievementList[35].achievementDescription = "Earn ten silver medals in the story by completing missions on genuine with ships or time to spare.";
            // TotalMedals entries build a count across missions and compare it with target. Mode 3
            // counts missions from minLevel to maxLevel (1 to 40 by default) whose medal value is
            // at least 2. With ten such missions, howMany reaches 10 and this entry passes.
            AchievementList[35].type = Achievement.AchievementTypes.TotalMedals;
            AchievementList[35].mode = 3; //silver medals
            AchievementList[35].target = 10; //number of medals needed

            AchievementList[36].achievementName = "Sterling Reputation";
            AchievementList[36].achievementDescription = "Earn 25 silver medals in the story to earn this poorly named achievement.";
            AchievementList[36].type = Achievement.AchievementTypes.TotalMedals;
            AchievementList[36].mode = 3; //Silver medals
            AchievementList[36].target = 25; //number of medals needed

            AchievementList[37].achievementName = "Need Space To Hang All These";
            AchievementList[37].achievementDescription = "Earn 80 combined bronze, silver, and gold medals in the story by out-classing the World Destroyers on the genuine setting.";
            AchievementList[37].type = Achievement.AchievementTypes.TotalMedals;
            // Mode 10 adds the raw medal values instead of counting missions, so a value of 3 adds
            // 3. Forty missions all at 3 give 120, and 80 could come from, for example, 20
            // missions at 3 plus 10 at 2 (60 + 20).
            AchievementList[37].mode = 10; //Bronze, sillver, and Gold medals combined
            AchievementList[37].target = 80; //number of medals needed

            AchievementList[38].achievementName = "WD Pure Silver Story";
            AchievementList[38].achievementDescription = "Earn every silver medal in the story to prove your well-rounded proficiency against the World Destroyers on the genuine setting.";
            AchievementList[38].type = Achievement.AchievementTypes.TotalMedals;
            AchievementList[38].mode = 3; //Silver medals
            // Target 40 equals the size of the default 1 to 40 range, so every story mission must
            // have a value of 2 or more.
            AchievementList[38].target = 40; //number of medals needed

            AchievementList[39].achievementName = "Tactician";
            AchievementList[39].achievementDescription = "Earn 18 gold medals in the story by completing missions on genuine optimally.";
            AchievementList[39].type = Achievement.AchievementTypes.TotalMedals;
            AchievementList[39].mode = 4; //Gold medals
            // Mode 4 counts missions at value 3 or more, so 18 of the 40 story slots must reach
            // it.
            AchievementList[39].target = 18; //number of medals needed

            AchievementList[40].achievementName = "Almost Perfect";
            AchievementList[40].achievementDescription = "Earn 39 gold medals in the story. One more to go!";
            AchievementList[40].type = Achievement.AchievementTypes.TotalMedals;
            AchievementList[40].mode = 4; //Gold medals
            // Target 39 leaves exactly one story mission that may stay below 3.
            AchievementList[40].target = 39; //number of medals needed

            AchievementList[41].achievementName = "WD Solid Gold Story";
            AchievementList[41].achievementDescription = "Earn every gold medal in the story to prove mastery over every mission on the genuine setting.";
            AchievementList[41].type = Achievement.AchievementTypes.TotalMedals;
            AchievementList[41].mode = 4; //Gold medals
            AchievementList[41].target = 40; //number of medals needed

            //Clearing story later with less death
            AchievementList[42].achievementName = "Relaxed Master";
            AchievementList[42].achievementDescription = "Clear the story with 50 or fewer ships lost per player. Now you're ready for the harder settings!";
            // A LowDeathRun entry compares entry 0 of HighScoreManager.DeathHighScores for a team
            // size and mode with target. Its mode numbering is its own: according to the comments
            // on these entries, 0 is easy, 1 challenging, 2 genuine, 3 destructive and 4
            // catastrophic.
            AchievementList[42].type = Achievement.AchievementTypes.LowDeathRun;
            AchievementList[42].mode = 0; //Easy Story
            // target is a per-player count. With numPlayers 0, the tracker allows 50 in the
            // one-player table, 100 in the two-player table, 150 in the three-player table and 200
            // in the four-player table.
            AchievementList[42].target = 50; //num deaths

            AchievementList[43].achievementName = "Challenging Master";
            AchievementList[43].achievementDescription = "Clear the story on Challenging with 50 or fewer ships lost per player. It takes some consistent piloting to get through all those missions.";
            AchievementList[43].type = Achievement.AchievementTypes.LowDeathRun;
            AchievementList[43].mode = 1; //Normal Story
            AchievementList[43].target = 50; //num deaths

            AchievementList[44].achievementName = "These Numbers Look Right";
            AchievementList[44].achievementDescription = "Clear the story on Challenging with zero or fewer ships lost per player. Play well in the bonus stages to get into the negatives!";
            AchievementList[44].type = Achievement.AchievementTypes.LowDeathRun;
            AchievementList[44].mode = 1; //Normal Story
            // A target of 0 stays 0 after scaling, so each team-size table needs a recorded total
            // of zero or below.
            AchievementList[44].target = 0; //num deaths

            AchievementList[45].achievementName = "Genuine Contender";
            AchievementList[45].achievementDescription = "Clear the story on Genuine with 100 or fewer ships lost per player. One hundred sounds like a lot, but those destroyers are tough.";
            AchievementList[45].type = Achievement.AchievementTypes.LowDeathRun;
            AchievementList[45].mode = 2; //Genuine Story
            AchievementList[45].target = 100; //num deaths

            AchievementList[46].achievementName = "Genuine Master";
            AchievementList[46].achievementDescription = "Clear the story on Genuine with 50 or fewer ships lost per player. Practice those tough levels before trying this one.";
            AchievementList[46].type = Achievement.AchievementTypes.LowDeathRun;
            AchievementList[46].mode = 2; //Genuine Story
            AchievementList[46].target = 50; //num deaths

            AchievementList[47].achievementName = "Silver Road";
            AchievementList[47].achievementDescription = "Clear the story on Genuine with 25 or fewer ships lost per player. Getting silvers is hard enough, but can you do it consistently?";
            AchievementList[47].type = Achievement.AchievementTypes.LowDeathRun;
            AchievementList[47].mode = 2; //Genuine Story
            AchievementList[47].target = 25; //num deaths

            AchievementList[48].achievementName = "Golden Road";
            AchievementList[48].achievementDescription = "Clear the story on Genuine with zero or fewer ships lost per player. Even with the bonus stages, there's very little room for error.";
            AchievementList[48].type = Achievement.AchievementTypes.LowDeathRun;
            AchievementList[48].mode = 2; //Genuine Story
            AchievementList[48].target = 0; //num deaths

            AchievementList[49].achievementName = "Diamond Road";
            AchievementList[49].achievementDescription = "Clear the story on Genuine with minus 19 or fewer ships lost per player! Only two ships per player can be lost or missed in this one!";
            AchievementList[49].type = Achievement.AchievementTypes.LowDeathRun;
            AchievementList[49].mode = 2; //Genuine Story
            // Negative targets scale the same way, giving limits of -19, -38, -57 and -76 for one
            // to four players.
            AchievementList[49].target = -19; //num deaths

            AchievementList[50].achievementName = "Destructive Contender";
            AchievementList[50].achievementDescription = "Clear the story on Destructive with 100 or fewer ships lost per player. Those restarts add up pretty fast on this setting!";
            AchievementList[50].type = Achievement.AchievementTypes.LowDeathRun;
            // Mode 3 here selects the destructive death table, while in LevelMedal and TotalMedals
            // entries mode 3 means a medal threshold of 2.
            AchievementList[50].mode = 3; //Destructive Story
            AchievementList[50].target = 100; //num deaths

            AchievementList[51].achievementName = "Destructive Master";
            AchievementList[51].achievementDescription = "Clear the story on Destructive with 50 or fewer ships lost per player. This one takes true mastery to pull off.";
            AchievementList[51].type = Achievement.AchievementTypes.LowDeathRun;
            AchievementList[51].mode = 3; //Destructive Story
            AchievementList[51].target = 50; //num deaths

            AchievementList[52].achievementName = "World Destroyers Run of Champions";
            AchievementList[52].achievementDescription = "Clear the story on Destructive with zero or fewer ships lost per player! If you get this one, let us know.";
            AchievementList[52].type = Achievement.AchievementTypes.LowDeathRun;
            AchievementList[52].mode = 3; //Destructive Story
            AchievementList[52].target = 0; //num deaths

            AchievementList[53].achievementName = "Catastrophic Master";
            AchievementList[53].achievementDescription = "Clear the story on Catastrophic with 50 or fewer ships lost per player. Isn't clearing Catastrophic hard enough?";
            AchievementList[53].type = Achievement.AchievementTypes.LowDeathRun;
            // Mode 4 is the highest LowDeathRun mode among these entries and selects the
            // catastrophic table.
            AchievementList[53].mode = 4; //Catastrophic Story
            AchievementList[53].target = 50; //num deaths

            //Horde High Scores
            AchievementList[54].achievementName = "We Fought the Horde and the Horde Won";
            AchievementList[54].achievementDescription = "Score 35 000 points in the Horde Mode with any number of players.";
            // A HighScore entry reads entry 0 of the horde, retro or survival table for one or
            // more team sizes. The mode picks the table and whether Points or LevelReached is
            // compared with target.
            AchievementList[54].type = Achievement.AchievementTypes.HighScore;
            AchievementList[54].mode = 0; //point high score
            AchievementList[54].target = 35000; //beastly bosses galore!

            AchievementList[55].achievementName = "Six Figure Horde";
            AchievementList[55].achievementDescription = "Score 100 000 points in the Horde Mode with any number of players.";
            AchievementList[55].type = Achievement.AchievementTypes.HighScore;
            AchievementList[55].mode = 0; //point high score
            AchievementList[55].target = 100000; //give yourself a pat on the back for this!

            AchievementList[56].achievementName = "250K Horde";
            AchievementList[56].achievementDescription = "Score 250 000 points in the Horde Mode with any number of players.";
            AchievementList[56].type = Achievement.AchievementTypes.HighScore;
            AchievementList[56].mode = 0; //point high score
            AchievementList[56].target = 250000; //numbers are getting crazy this far

            AchievementList[57].achievementName = "500K Horde";
            AchievementList[57].achievementDescription = "Score 500 000 points in the Horde Mode with any number of players.";
            AchievementList[57].type = Achievement.AchievementTypes.HighScore;
            AchievementList[57].mode = 0; //point high score
            AchievementList[57].target = 500000; //four horsemen in one horde!

            AchievementList[58].achievementName = "Million Point Horde";
            AchievementList[58].achievementDescription = "Score 1 000 000 points in the Horde Mode with any number of players.";
            AchievementList[58].type = Achievement.AchievementTypes.HighScore;
            AchievementList[58].mode = 0; //point high score
            AchievementList[58].target = 1000000; //Horde master mode!

            AchievementList[59].achievementName = "Epic Last Stand";
            AchievementList[59].achievementDescription = "See a Perfect Destroyer in Horde Mode by reaching Wave 144. Nothing less will keep you down!";
            AchievementList[59].type = Achievement.AchievementTypes.HighScore;
            // Mode 1 compares LevelReached instead of Points. The entries pair target 143 with
            // wave 144 and target 6 with wave 7, treating LevelReached as one below the wave
            // number shown.
            AchievementList[59].mode = 1; //horde mode wave score
            AchievementList[59].target = 143; //wave 144

            AchievementList[101].achievementName = "Lucky 7 Survival";
            AchievementList[101].achievementDescription = "Reach Wave 7 in Survival Horde mode.";
            AchievementList[101].type = Achievement.AchievementTypes.HighScore;
            // These two entries are stored at indices 101 and 102 but set up here with the horde
            // group, and AchievementListOrder places them on the same page as 54 to 59. Mode 5
            // compares LevelReached in the survival table.
            AchievementList[101].mode = 5; //Survival Horde mode high score
            AchievementList[101].target = 6; //wave 7

            AchievementList[102].achievementName = "Ultimate 12 Survival";
            AchievementList[102].achievementDescription = "Reach Wave 12 in Survival Horde mode.";
            AchievementList[102].type = Achievement.AchievementTypes.HighScore;
            AchievementList[102].mode = 5; //Survival Horde mode high score
            AchievementList[102].target = 11; //wave 12

            //Retro High Scores
            AchievementList[60].achievementName = "Back To Basics";
            AchievementList[60].achievementDescription = "Score over 20 000 points in Retro Mode with any number of players to get the high score. That's what it was all about in those days.";
            AchievementList[60].type = Achievement.AchievementTypes.HighScore;
            // Mode 2 compares Points in the retro table. With numPlayers 0, any of the four
            // team-size tables reaching 20000 passes.
            AchievementList[60].mode = 2; //retro mode high score
            AchievementList[60].target = 20000; //20000+ points

            AchievementList[61].achievementName = "50K Retro";
            AchievementList[61].achievementDescription = "Score 50 000 points in the Retro Mode. The controls may be simple, but getting this far isn't easy.";
            AchievementList[61].type = Achievement.AchievementTypes.HighScore;
            AchievementList[61].mode = 2; //retro mode high score
            AchievementList[61].target = 50000; //points total

            AchievementList[62].achievementName = "Six Figure Retro";
            AchievementList[62].achievementDescription = "Score 100 000 points in the Retro Mode. We'll use modern tech to keep it from resetting to zero, but the rest is up to you!";
            AchievementList[62].type = Achievement.AchievementTypes.HighScore;
            AchievementList[62].mode = 2; //retro mode high score
            AchievementList[62].target = 100000; //points total

            //Total medals, race and minesweep missions
            AchievementList[63].achievementName = "WANNA RACE?";
            AchievementList[63].achievementDescription = "Earn a medal in any race mission.";
            AchievementList[63].type = Achievement.AchievementTypes.TotalMedals;
            // Mode 11 ignores minLevel and maxLevel and adds the medal values of missions 6, 16,
            // 21, 31 and 36, so the sum ranges from 0 to 15.
            AchievementList[63].mode = 11; //race mission medals (06, 16, 21, 31, 36)
            AchievementList[63].target = 1; //number of race pins earned

            AchievementList[64].achievementName = "Space Truckin'";
            AchievementList[64].achievementDescription = "Earn eight out of fifteen combined bronze, silver, and gold medals available from race missions.";
            AchievementList[64].type = Achievement.AchievementTypes.TotalMedals;
            AchievementList[64].mode = 11; //race mission medals
            // Eight can come from any mix of values, for example 3 + 3 + 2 across three of the
            // five missions.
            AchievementList[64].target = 8; //number of medals

            AchievementList[65].achievementName = "Race Ace (In Space)";
            AchievementList[65].achievementDescription = "Earn a gold medal in all five race missions.";
            AchievementList[65].type = Achievement.AchievementTypes.TotalMedals;
            AchievementList[65].mode = 11; //race mission medals
            // 15 is the sum of five values of 3, so only a value of 3 on all five missions passes.
            AchievementList[65].target = 15; //number of medals

            AchievementList[66].achievementName = "Lead 'em and Sweep";
            AchievementList[66].achievementDescription = "Earn a medal in either of the minesweep missions.";
            AchievementList[66].type = Achievement.AchievementTypes.TotalMedals;
            // Mode 12 adds the medal values of missions 11 and 26 only, giving a sum from 0 to 6.
            AchievementList[66].mode = 12; //minesweep mission medals (11 and 26)
            AchievementList[66].target = 1; //# of pins earned

            AchievementList[67].achievementName = "Deep Sweep";
            AchievementList[67].achievementDescription = "Earn a gold medal in both minesweep missions.";
            AchievementList[67].type = Achievement.AchievementTypes.TotalMedals;
            AchievementList[67].mode = 12; //minesweep mission medals
            // 6 can only be reached with a value of 3 on both missions.
            AchievementList[67].target = 6; //# of medals earned

            //Numbered achievements, 68 and up. Starting at 103 for tabs with an uneven numnber of achievements

            //Number of players one: levels beaten
            AchievementList[68].numPlayers = 1;
            // From here on, numPlayers is set per entry. A positive value makes LevelMedal and
            // TotalMedals read that row of the story arrays, and makes LowDeathRun read that team
            // size's table without scaling. HighScore instead checks every table from 1 up to that
            // value.
            AchievementList[68].achievementName = "One and Done";
            AchievementList[68].achievementDescription = "Complete the story on any difficulty setting with just one player. ";
            AchievementList[68].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[68].mode = 0; //Easy Story
            AchievementList[68].target = 40; //mission 40

            AchievementList[69].numPlayers = 1;
            AchievementList[69].achievementName = "The Me in Team";
            AchievementList[69].achievementDescription = "Complete the story on Challenging with just one player. ";
            AchievementList[69].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[69].mode = 1; //Normal Story
            AchievementList[69].target = 40; //mission 40

            AchievementList[70].numPlayers = 1;
            AchievementList[70].achievementName = "Power of One";
            AchievementList[70].achievementDescription = "Complete the story on Genuine with just one player.";
            AchievementList[70].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[70].mode = 2; //Genuine
            AchievementList[70].target = 40; //mission 40

            AchievementList[71].numPlayers = 1;
            AchievementList[71].achievementName = "Champion Player";
            AchievementList[71].achievementDescription = "Complete the story on Destructive with just one player.";
            AchievementList[71].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[71].mode = 5; //Destructive
            AchievementList[71].target = 40; //mission 40

            AchievementList[72].numPlayers = 1;
            AchievementList[72].achievementName = "Where No One Has Gone Before";
            AchievementList[72].achievementDescription = "Complete the story on Catastrophic with just one player.";
            AchievementList[72].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[72].mode = 6; //Catastrophic
            AchievementList[72].target = 40; //mission 40

            //Number of players one: Medals
            AchievementList[73].numPlayers = 1;
            AchievementList[73].achievementName = "Mine, All Mine!";
            AchievementList[73].achievementDescription = "Earn 60 (half) of the combined bronze, silver, and gold medals in the story with just one player.";
            AchievementList[73].type = Achievement.AchievementTypes.TotalMedals;
            AchievementList[73].mode = 10; //combined
            // With numPlayers 1, mode 10 sums row 1 of the medal array over missions 1 to 40, and
            // 60 is half of the 120 maximum.
            AchievementList[73].target = 60; //60 medals

            AchievementList[74].numPlayers = 1;
            AchievementList[74].achievementName = "Solo Perfection";
            AchievementList[74].achievementDescription = "Earn every gold medal in the story with just one player. You can't lose any ships except for the final mission, which allows one.";
            AchievementList[74].type = Achievement.AchievementTypes.TotalMedals;
            // This needs all 40 slots of row 1 in the medal array to hold 3 or more.
            AchievementList[74].mode = 4; //Gold medals
            AchievementList[74].target = 40; //40 medals

            //Number of players one: high scores
            AchievementList[75].numPlayers = 1;
            AchievementList[75].achievementName = "One vs Infinite";
            AchievementList[75].achievementDescription = "Score 750 000 points in the Horde Mode with just one player.";
            AchievementList[75].type = Achievement.AchievementTypes.HighScore;
            AchievementList[75].mode = 0; //point high score
            // numPlayers 1 limits the HighScore loop to the one-player horde table.
            AchievementList[75].target = 750000; //750K!

            //Number of players two: levels beaten
            AchievementList[76].numPlayers = 2;
            AchievementList[76].achievementName = "Two and Through";
            AchievementList[76].achievementDescription = "Complete the story on any difficulty setting with exactly two players.";
            AchievementList[76].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[76].mode = 0; //Easy Story
            AchievementList[76].target = 40; //mission 40

            AchievementList[77].numPlayers = 2;
            AchievementList[77].achievementName = "Back-To-Back";
            AchievementList[77].achievementDescription = "Complete the story on Challenging with exactly two players. The enemy threat is a little tougher than in solo, but together you can do it.";
            AchievementList[77].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[77].mode = 1; //Normal Story
            AchievementList[77].target = 40; //mission 40

            AchievementList[78].numPlayers = 2;
            AchievementList[78].achievementName = "Power of Two";
            AchievementList[78].achievementDescription = "Complete the story on Genuine with exactly two players.";
            AchievementList[78].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[78].mode = 2; //Genuine
            AchievementList[78].target = 40; //mission 40

            AchievementList[79].numPlayers = 2;
            AchievementList[79].achievementName = "Partnership of Champions";
            AchievementList[79].achievementDescription = "Complete the story on Destructive with exactly two players.";
            AchievementList[79].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[79].mode = 5; //Destructive
            AchievementList[79].target = 40; //mission 40

            AchievementList[80].numPlayers = 2;
            AchievementList[80].achievementName = "Where No Two Have Gone Before";
            AchievementList[80].achievementDescription = "Complete the story on Catastrophic with exactly two players.";
            AchievementList[80].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[80].mode = 6; //Catastrophic
            AchievementList[80].target = 40; //mission 40

            //Number of players two: Medals
            AchievementList[81].numPlayers = 2;
            AchievementList[81].achievementName = "Half and Half";
            AchievementList[81].achievementDescription = "Earn 60 (half) of the combined bronze, silver, and gold medals in the story with a team of exactly two players.";
            AchievementList[81].type = Achievement.AchievementTypes.TotalMedals;
            AchievementList[81].mode = 10; //Combined
            AchievementList[81].target = 60; //60 medals

            AchievementList[82].numPlayers = 2;
            AchievementList[82].achievementName = "Perfect Pair";
            AchievementList[82].achievementDescription = "Earn every gold medal in the story with a team of exactly two players. You can't lose any ships unless you start with five or more each.";
            AchievementList[82].type = Achievement.AchievementTypes.TotalMedals;
            AchievementList[82].mode = 4; //Gold medals
            AchievementList[82].target = 40; //40 medals

            //Number of players two: high scores
            AchievementList[83].numPlayers = 2;
            AchievementList[83].achievementName = "Two vs Infinite";
            AchievementList[83].achievementDescription = "Score 1 200 000 points in the Horde Mode with no more than two players.";
            AchievementList[83].type = Achievement.AchievementTypes.HighScore;
            AchievementList[83].mode = 0; //point high score
            // The loop checks the one-player and two-player horde tables, so a high enough
            // one-player score also passes.
            AchievementList[83].target = 1200000; //1.2 mil!

            //Number of players three: levels beaten
            AchievementList[84].numPlayers = 3;
            AchievementList[84].achievementName = "Three and Free";
            AchievementList[84].achievementDescription = "Complete the story on any difficulty setting with exactly three players.";
            AchievementList[84].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[84].mode = 0; //Easy Story
            AchievementList[84].target = 40; //mission 40

            AchievementList[85].numPlayers = 3;
            AchievementList[85].achievementName = "Triple Team";
            AchievementList[85].achievementDescription = "Complete the story on Challenging with exactly three players. Some players may be better than others but everyone can help.";
            AchievementList[85].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[85].mode = 1; //Normal Story
            AchievementList[85].target = 40; //mission 40

            AchievementList[86].numPlayers = 3;
            AchievementList[86].achievementName = "Power of Three";
            AchievementList[86].achievementDescription = "Complete the story on Genuine with exactly three players.";
            AchievementList[86].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[86].mode = 2; //Genuine
            AchievementList[86].target = 40; //mission 40

            AchievementList[87].numPlayers = 3;
            AchievementList[87].achievementName = "Trio of Champions";
            AchievementList[87].achievementDescription = "Complete the story on Destructive with exactly three players.";
            AchievementList[87].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[87].mode = 5; //Destructive
            AchievementList[87].target = 40; //mission 40

            AchievementList[88].numPlayers = 3;
            AchievementList[88].achievementName = "Where No Three Have Gone Before";
            AchievementList[88].achievementDescription = "Complete the story on Catastrophic with exactly three players.";
            AchievementList[88].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[88].mode = 6; //Catastrophic
            AchievementList[88].target = 40; //mission 40

            //Number of players three: Medals
            AchievementList[89].numPlayers = 3;
            AchievementList[89].achievementName = "Plenty To Go Around";
            AchievementList[89].achievementDescription = "Earn 60 (half) of the combined bronze, silver, and gold medals in the story with a team of exactly three players.";
            AchievementList[89].type = Achievement.AchievementTypes.TotalMedals;
            AchievementList[89].mode = 10; //combined
            AchievementList[89].target = 60; //60 medals

            AchievementList[90].numPlayers = 3;
            AchievementList[90].achievementName = "Perfect Trio";
            AchievementList[90].achievementDescription = "Earn every gold medal in the story with a team of exactly three players.";
            AchievementList[90].type = Achievement.AchievementTypes.TotalMedals;
            AchievementList[90].mode = 4; //Gold medals
            AchievementList[90].target = 40; //40 medals

            //Number of players three: High scores
            AchievementList[91].numPlayers = 3;
            AchievementList[91].achievementName = "Three vs Infinite";
            AchievementList[91].achievementDescription = "Score 1 600 000 points in the Horde Mode with no more than three players.";
            AchievementList[91].type = Achievement.AchievementTypes.HighScore;
            AchievementList[91].mode = 0; //point high score
            // Tables 1 to 3 are checked, so a one-player or two-player score can also earn this
            // entry.
            AchievementList[91].target = 1600000; //1.6 mil!

            //Levels beaten: four players
            AchievementList[92].numPlayers = 4;
            AchievementList[92].achievementName = "Four and Finished";
            AchievementList[92].achievementDescription = "Complete the story on any difficulty setting with exactly four players.";
            AchievementList[92].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[92].mode = 0; //Easy Story
            AchievementList[92].target = 40; //mission 40

            AchievementList[93].numPlayers = 4;
            AchievementList[93].achievementName = "Maximum Capacity";
            AchievementList[93].achievementDescription = "Complete the story on Challenging with exactly four players. Team up to clear out the enemy clutter before it overwhelms your squad.";
            AchievementList[93].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[93].mode = 1; //Normal Story
            AchievementList[93].target = 40; //mission 40

            AchievementList[94].numPlayers = 4;
            AchievementList[94].achievementName = "Power of Four";
            AchievementList[94].achievementDescription = "Complete the story on Genuine with exactly four players.";
            AchievementList[94].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[94].mode = 2; //Genuine
            AchievementList[94].target = 40; //mission 40

            AchievementList[95].numPlayers = 4;
            AchievementList[95].achievementName = "Squad of Champions";
            AchievementList[95].achievementDescription = "Complete the story on Destructive with exactly four players.";
            AchievementList[95].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[95].mode = 5; //Destructive
            AchievementList[95].target = 40; //mission 40

            AchievementList[96].numPlayers = 4;
            AchievementList[96].achievementName = "Where No Four Have Gone Before";
            AchievementList[96].achievementDescription = "Complete the story on Catastrophic with exactly four players.";
            AchievementList[96].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[96].mode = 6; //Catastrophic
            AchievementList[96].target = 40; //mission 40

            AchievementList[97].numPlayers = 4;
            AchievementList[97].achievementName = "Minus 80!";
            AchievementList[97].achievementDescription = "Accomplish the story on genuine with minus 80 or fewer ships lost! You need four players, and can only miss four ships!";
            AchievementList[97].type = Achievement.AchievementTypes.LowDeathRun;
            AchievementList[97].mode = 2; //Genuine Story
            // With numPlayers 4, the tracker compares the four-player table directly with -80 and
            // does not scale per player. That is the same limit a numPlayers 0 entry with target
            // -20 would reach for four players.
            AchievementList[97].target = -80; //num deaths

            //Number of players four: medals in story
            AchievementList[98].numPlayers = 4;
            AchievementList[98].achievementName = "Medals for Everyone";
            AchievementList[98].achievementDescription = "Earn 60 (half) of the combined bronze, silver, and gold medals in the story with a team of exactly four players.";
            AchievementList[98].type = Achievement.AchievementTypes.TotalMedals;
            AchievementList[98].mode = 10; //combined
            AchievementList[98].target = 60; //60 medals

            AchievementList[99].numPlayers = 4;
            AchievementList[99].achievementName = "Perfect Squad";
            AchievementList[99].achievementDescription = "Earn every gold medal in the story with a team of exactly four players. You can't lose any ships unless you start with four or more each.";
            AchievementList[99].type = Achievement.AchievementTypes.TotalMedals;
            AchievementList[99].mode = 4; //Gold medals
            AchievementList[99].target = 40; //40 medals

            //Number of players four: highscores
            AchievementList[100].numPlayers = 4;
            AchievementList[100].achievementName = "Two Million Point Horde";
            AchievementList[100].achievementDescription = "Score 2 000 000 points in the Horde Mode with any number of players (four recommended). They just won't quit, but neither will you!";
            AchievementList[100].type = Achievement.AchievementTypes.HighScore;
            AchievementList[100].mode = 0; //points high score
            // numPlayers 4 checks tables 1 to 4, the same set that numPlayers 0 gets, so any team
            // size counts.
            AchievementList[100].target = 2000000; //2 mil points

            AchievementList[103].achievementName = "Hold On a Minute While We Save the World";
            AchievementList[103].achievementDescription = "Earn a gold medal in Challenge 3. Sixty seconds? Just Machine Guns? Earth at stake? No Problem!";
            AchievementList[103].type = Achievement.AchievementTypes.LevelMedal;
            AchievementList[103].mode = 4; //Genuine, gold
            // Mission indices past 40 hold the challenge levels. Entry 104 uses 60 to 64 for
            // challenges 1 to 5, which makes 62 challenge 3. numPlayers stays 0, so row 0 is read.
            AchievementList[103].target = 62; //challenge 3

            AchievementList[104].achievementName = "Wanna Challenge?";
            AchievementList[104].achievementDescription = "Complete every challenge from 1 through 5 on Genuine. It's Syvinex Time!";
            AchievementList[104].type = Achievement.AchievementTypes.TotalMedals;
            AchievementList[104].mode = 2; //Any medal
            // Mode 2 counts missions with a medal value of at least 1 inside the overridden range.
            // Target 5 equals the five slots from 60 to 64, so each one needs a value.
            AchievementList[104].target = 5;
            // This range replaces the default of 1 to 40, so the count covers only the challenge
            // slots.
            AchievementList[104].minLevel = 60;
            AchievementList[104].maxLevel = 64;

            AchievementList[105].achievementName = "Syvinex Solid Gold";
            AchievementList[105].achievementDescription = "Earn gold medals on every challenge from 1 through 6. They're called challenge levels for a reason!";
            AchievementList[105].type = Achievement.AchievementTypes.TotalMedals;
            AchievementList[105].mode = 4; //Gold pin
            // Six slots at value 3 or more are needed across 60 to 65, which is again every slot
            // in the range.
            AchievementList[105].target = 6;
            AchievementList[105].minLevel = 60;
            AchievementList[105].maxLevel = 65;

            //The name of each page. Matched to this list.
            AchievementPageName = new string[15]
                {
                    "Story Victory",
                    "Story Progress - Page 1",
                    "Story Progress - Page 2",
                    "Story Progress - Page 3",
                    "Story Progress - Page 4",
                    "Medal Collection",
                    "Low Loss Runs - Page 1",
                    "Low Loss Runs - Page 2",
                    "Horde High Scores",
                    "Retro High Scores",
                    "Side Games and Challenges",
                    "One Player",
                    "Two Players",
                    "Three Players",
                    "Four Players"
                };

            //Each achievement sublist with -1 cutoff. For the Survival sublist, this includes 101 and 102. Index as [subtab, index] to get what achievement should display.
            AchievementListOrder = new int[15, 9]
                {
                    { 0, 1, 2, 3, 4, -1, -1, -1, -1 },
                    { 5, 6, 7, 8, 9, 10, 11, 12, -1 },
                    { 13, 14, 15, 16, 17, 18, 19, 20, -1 },
                    { 21, 22, 23, 24, 25, 26, 27, 28, -1 },
                    { 29, 30, 31, 32, 33, 34, -1, -1, -1 },
                    { 35, 36, 37, 38, 39, 40, 41, -1, -1 },
                    { 42, 43, 44, 45, 46, 47, 48, 49, -1 },
                    { 50, 51, 52, 53, -1, -1, -1, -1, -1 },
                    { 54, 55, 56, 57, 58, 59,101,102, -1 },
                    { 60, 61, 62, -1, -1, -1, -1, -1, -1 },
                    { 63, 64, 65, 66, 67, 103, 104, 105, -1 },
                    { 68, 69, 70, 71, 72, 73, 74, 75, -1 },
                    { 76, 77, 78, 79, 80, 81, 82, 83, -1 },
                    { 84, 85, 86, 87, 88, 89, 90, 91, -1 },
                    { 92, 93, 94, 95, 96, 98, 99, 100, 97 }
                };
        }

        /// <summary>
        /// Called on startup, during update, or after a game ends. Checks achievements and unlocks the ones that are met.
        /// </summary>
        public static void AchievementTracker()
        {
            // Set when any entry changes from unearned to earned during this pass, so the save and
            // the Steam store call happen at most once per pass.
            bool changeSinceLast = false; //save to file if this is true on success

            //loop, checking which ones are fit to be awarded
            for (int i = 0; i < AchievementList.Count(); i++)
            {
                // Earned entries are skipped, so each achievement is queued and reported only on
                // the pass where it first qualifies. This method never clears a flag, even if the
                // source values later drop.
                if (!AchievementList[i].isAcheived)
                {
                    // The type picks which progress source is read. An entry whose type or mode
                    // has no case stays unearned.
                    switch (AchievementList[i].type)
                    {
                        case Achievement.AchievementTypes.LevelMedal:
                            switch (AchievementList[i].mode)
                            {
                                case 0:
                                    // Rows are indexed by numPlayers (0 for the general entries)
                                    // and columns by mission number, so entry 6 reads
                                    // StoryPinProgressEasyArray[0][5].
                                    if (StoryValues.StoryPinProgressEasyArray[AchievementList[i].numPlayers][AchievementList[i].target] == 1)
                                    {
                                        AchievementList[i].isAcheived = true;
                                    }
                                    break;
                                case 1:
                                    if (StoryValues.StoryPinProgressNormalArray[AchievementList[i].numPlayers][AchievementList[i].target] == 1)
                                    {
                                        AchievementList[i].isAcheived = true;
                                    }
                                    break;
                                case 2:
                                    // The three medal modes share one array and differ only in
                                    // threshold: a value of 1 passes mode 2, a value of 2 passes
                                    // modes 2 and 3, and a value of 3 passes all three.
                                    if (StoryValues.StoryMedalProgressArray[AchievementList[i].numPlayers][AchievementList[i].target] >= 1)
                                    {
                                        AchievementList[i].isAcheived = true;
                                    }
                                    break;
                                case 3:
                                    if (StoryValues.StoryMedalProgressArray[AchievementList[i].numPlayers][AchievementList[i].target] >= 2)
                                    {
                                        AchievementList[i].isAcheived = true;
                                    }
                                    break;
                                case 4:
                                    if (StoryValues.StoryMedalProgressArray[AchievementList[i].numPlayers][AchievementList[i].target] >= 3)
                                    {
                                        AchievementList[i].isAcheived = true;
                                    }
                                    break;
                                case 5:
                                    // Destructive and catastrophic pins use the same equals-1 test
                                    // as the easy and normal pins.
                                    if (StoryValues.StoryPinProgressDestructArray[AchievementList[i].numPlayers][AchievementList[i].target] == 1)
                                    {
                                        AchievementList[i].isAcheived = true;
                                    }
                                    break;
                                case 6:
                                    if (StoryValues.StoryPinProgressCataArray[AchievementList[i].numPlayers][AchievementList[i].target] == 1)
                                    {
                                        AchievementList[i].isAcheived = true;
                                    }
                                    break;
                                default:
                                    break;
                            }
                            break;
                        case Achievement.AchievementTypes.TotalMedals:

                            // howMany restarts at 0 for each entry and is compared with target
                            // after the mode switch.
                            int howMany = 0;

                            switch (AchievementList[i].mode)
                            {
                                case 0:
                                    howMany = StoryValues.StoryPinProgressEasyArray[AchievementList[i].numPlayers].Count<int>();
                                    break;
                                case 1:
                                    howMany = StoryValues.StoryPinProgressNormalArray[AchievementList[i].numPlayers].Count<int>();
                                    break;
                                case 2:
                                    // The loop bounds are inclusive, so the default range visits
                                    // missions 1 through 40 (40 slots), and entry 104 visits 60
                                    // through 64 (5 slots).
                                    for (int m = AchievementList[i].minLevel; m <= AchievementList[i].maxLevel; m++)
                                    {
                                        if (StoryValues.StoryMedalProgressArray[AchievementList[i].numPlayers][m] >= 1)
                                        {
                                            howMany++;
                                        }
                                    }
                                    break;
                                case 3:
                                    for (int m = AchievementList[i].minLevel; m <= AchievementList[i].maxLevel; m++)
                                    {
                                        if (StoryValues.StoryMedalProgressArray[AchievementList[i].numPlayers][m] >= 2)
                                        {
                                            howMany++;
                                        }
                                    }
                                    break;
                                case 4:
                                    for (int m = AchievementList[i].minLevel; m <= AchievementList[i].maxLevel; m++)
                                    {
                                        if (StoryValues.StoryMedalProgressArray[AchievementList[i].numPlayers][m] >= 3)
                                        {
                                            howMany++;
                                        }
                                    }
                                    break;
                                case 5:
                                    for (int m = AchievementList[i].minLevel; m <= AchievementList[i].maxLevel; m++)
                                    {
                                        // Modes 5 and 6 count destructive or catastrophic pins of
                                        // 1 or more over the same inclusive range.
                                        if (StoryValues.StoryPinProgressDestructArray[AchievementList[i].numPlayers][m] >= 1)
                                        {
                                            howMany++;
                                        }
                                    }
                                    break;
                                case 6:
                                    for (int m = AchievementList[i].minLevel; m <= AchievementList[i].maxLevel; m++)
                                    {
                                        if (StoryValues.StoryPinProgressCataArray[AchievementList[i].numPlayers][m] >= 1)
                                        {
                                            howMany++;
                                        }
                                    }
                                    break;
                                case 10:
                                    for (int m = AchievementList[i].minLevel; m <= AchievementList[i].maxLevel; m++)
                                    {
                                        // Each value is added as it is, so a 3 contributes 3 and a
                                        // 1 contributes 1. Slot 0 and slots past maxLevel are left
                                        // out.
                                        howMany += StoryValues.StoryMedalProgressArray[AchievementList[i].numPlayers][m];
                                    }
                                    break;
                                case 11: //Challenge race missions
                                    // These fixed mission numbers are read regardless of minLevel
                                    // and maxLevel.
                                    howMany += StoryValues.StoryMedalProgressArray[AchievementList[i].numPlayers][6];
                                    howMany += StoryValues.StoryMedalProgressArray[AchievementList[i].numPlayers][16];
                                    howMany += StoryValues.StoryMedalProgressArray[AchievementList[i].numPlayers][21];
                                    howMany += StoryValues.StoryMedalProgressArray[AchievementList[i].numPlayers][31];
                                    howMany += StoryValues.StoryMedalProgressArray[AchievementList[i].numPlayers][36];
                                    break;
                                case 12: //Challenge Minesweeps
                                    howMany += StoryValues.StoryMedalProgressArray[AchievementList[i].numPlayers][11];
                                    howMany += StoryValues.StoryMedalProgressArray[AchievementList[i].numPlayers][26];
                                    break;
                                default:
                                    break;
                            }

                            // A count equal to target is enough, for example a race sum of exactly
                            // 8 for entry 64.
                            if (howMany >= AchievementList[i].target)
                            {
                                AchievementList[i].isAcheived = true;
                            }
                            break;
                        case Achievement.AchievementTypes.LowDeathRun:
                            // numPlayers 0 means any team size, so the test below accepts
                            // whichever of the four tables meets its scaled limit.
                            if (AchievementList[i].numPlayers == 0)
                            {
                                // Each team size p is checked against target * p using entry 0 of
                                // DeathHighScores[p, mode]. For target 25, the limits are 25, 50,
                                // 75 and 100, and one passing table is enough.
                                if (HighScoreManager.DeathHighScores[1, AchievementList[i].mode][0].Deaths <= AchievementList[i].target || HighScoreManager.DeathHighScores[2, AchievementList[i].mode][0].Deaths <= AchievementList[i].target * 2 || HighScoreManager.DeathHighScores[3, AchievementList[i].mode][0].Deaths <= AchievementList[i].target * 3 || HighScoreManager.DeathHighScores[4, AchievementList[i].mode][0].Deaths <= AchievementList[i].target * 4)
                                {
                                    AchievementList[i].isAcheived = true;
                                }
                            }
                            else
                            {
                                // A specific team size reads only its own table and compares
                                // without scaling.
                                if (HighScoreManager.DeathHighScores[AchievementList[i].numPlayers, AchievementList[i].mode][0].Deaths <= AchievementList[i].target)
                                {
                                    AchievementList[i].isAcheived = true;
                                }
                            }
                            break;
                        case Achievement.AchievementTypes.HighScore: //They don't need to be the only player, running up a high score is good enough. That way you can farm with i.e. one friend for achievement #100. Same goes for deaths.
                            // The number of team-size tables to search starts from the entry's
                            // numPlayers.
                            int numPlayersForHighScore = AchievementList[i].numPlayers;

                            // A value of 0 or below means every table, so the loop runs from 1 to
                            // 4.
                            if (numPlayersForHighScore <= 0)
                            {
                                numPlayersForHighScore = 4; //accomodate those tab 0 achievements 54-59
                            }

                            // The loop starts at 1, so table 0 of each high-score array is not
                            // read here. It keeps running after a match, and later matches only
                            // set the same flag again.
                            for (int j = 1; j <= numPlayersForHighScore; j++)
                            {
                                switch (AchievementList[i].mode)
                                {
                                    case 0: //horde mode points
                                        // Only entry 0 of each team-size table is compared.
                                        if (HighScoreManager.HordeHighScores[j][0].Points >= AchievementList[i].target)
                                        {
                                            AchievementList[i].isAcheived = true;
                                        }
                                        break;
                                    case 1: //horde mode reached wave/level
                                        if (HighScoreManager.HordeHighScores[j][0].LevelReached >= AchievementList[i].target)
                                        {
                                            AchievementList[i].isAcheived = true;
                                        }
                                        break;
                                    case 2: //retro mode points
                                        if (HighScoreManager.RetroHighScores[j][0].Points >= AchievementList[i].target)
                                        {
                                            AchievementList[i].isAcheived = true;
                                        }
                                        break;
                                    case 3: //retro mode reached wave/level
                                        if (HighScoreManager.RetroHighScores[j][0].LevelReached >= AchievementList[i].target)
                                        {
                                            AchievementList[i].isAcheived = true;
                                        }
                                        break;
                                    case 4: //survival mode points
                                        if (HighScoreManager.SurvivalHighScores[j][0].Points >= AchievementList[i].target)
                                        {
                                            AchievementList[i].isAcheived = true;
                                        }
                                        break;
                                    case 5: //Survival mode wave reached
                                        if (HighScoreManager.SurvivalHighScores[j][0].LevelReached >= AchievementList[i].target)
                                        {
                                            AchievementList[i].isAcheived = true;
                                        }
                                        break;
                                    default:
                                        break;
                                }
                            }
                            break;
                        default:
                            break;
                    }
                    // Because earned entries were skipped above, a true flag here means this pass
                    // has just earned the entry.
                    if (AchievementList[i].isAcheived)
                    {
                        changeSinceLast = true;
                        // The index is queued for the on-screen notice, and DrawEarnedAchievements
                        // shows queued entries in this order.
                        AchievementsToDisplay.Add(i);
                        // This sets the achievement on the Steam side using the entry's steamName.
                        // The store call after the loop sends all of this pass's changes together.
                        SteamManager.Instance.SetAchievement(AchievementList[i].steamName);
                    }
                }
            }

            if (changeSinceLast)
            {
                // Saving happens after the loop, so the file written holds every flag earned in
                // this pass.
                FileIO.SaveAchievements();
                // One store call per pass, made after the save, instead of one call per
                // achievement.
                SteamManager.Instance.StoreStatsAndAchievements();
            }
        }

        /// <summary>
        /// Draws the notice for the achievement at the front of AchievementsToDisplay. It must be
        /// called every frame between the SpriteBatch's Begin and End, because it calls DrawString.
        /// Each notice takes one setup call plus about 5000 ms of drawing. At 60 frames a second,
        /// alpha reaches 1 after 20 frames, holds while the timer is between 4000 and 1000, then
        /// drops back to 0 within about 20 more frames.
        /// </summary>
        public static void DrawEarnedAchievements(SpriteBatch spriteBatch, GameTime gameTime)
        {
            //fades in during the first second, fades out during the last second
            if (AchievementsToDisplay.Count > 0)
            {
                // The first call for a new front entry only resets the timer and alpha. Nothing is
                // drawn and no time is subtracted until the next call.
                if (!isCurrentlyDisplaying)
                {
                    isCurrentlyDisplaying = true;
                    displayTimer = displayInterval;
                    alpha = 0.0f;
                }
                else if (isCurrentlyDisplaying)
                {
                    // Fade-in runs while more than 4000 ms remain. Twenty steps of +0.05 take
                    // alpha from 0 to 1, after which the clamp holds it there.
                    if (displayTimer > 4000)
                    {
                        alpha += 0.05f;
                        if (alpha > 1.0f)
                        {
                            alpha = 1.0f;
                        }
                    }

                    // The origin is half the unscaled text width, so the string is centered on x =
                    // 960 whatever its length. The 0.8 scale is applied around that origin, so the
                    // text stays centered. Multiplying Color.Aqua by alpha fades every channel
                    // together.
                    spriteBatch.DrawString(Resources.textFont, achievementString, new Vector2(960, 15), Color.Aqua * alpha, 0f, new Vector2(Resources.textFont.MeasureString(achievementString).X / 2, 0.0f), 0.8f, SpriteEffects.None, 0.0f);
                    // The achievement name is drawn 25 pixels lower and centered the same way,
                    // using the index at the front of the queue.
                    spriteBatch.DrawString(Resources.textFont, AchievementList[AchievementsToDisplay[0]].achievementName, new Vector2(960, 40), Color.Aqua * alpha, 0f, new Vector2(Resources.textFont.MeasureString(AchievementList[AchievementsToDisplay[0]].achievementName).X / 2, 0.0f), 0.8f, SpriteEffects.None, 0.0f);

                    // Time is subtracted after drawing, using the frame's elapsed milliseconds.
                    // The length of a notice therefore follows game time, while the fades follow
                    // the frame count.
                    displayTimer -= gameTime.ElapsedGameTime.Milliseconds;

                    // Fade-out starts once fewer than 1000 ms remain. At 60 frames a second, alpha
                    // reaches 0 about 333 ms later, and the text is drawn fully transparent for
                    // the remaining ~667 ms.
                    if (displayTimer < 1000)
                    {
                        alpha -= 0.05f;

                        if (alpha < 0.0f)
                        {
                            alpha = 0.0f;
                        }
                    }

                    // When time runs out, the notice resets its state and drops its index. The
                    // next call then starts the following entry, if there is one, from alpha 0.
                    if (displayTimer <= 0)
                    {
                        displayTimer = 0;
                        alpha = 0.0f;
                        isCurrentlyDisplaying = false;
                        // Removing the front element shifts the list, so the next earned
                        // achievement becomes element 0.
                        AchievementsToDisplay.RemoveAt(0);
                    }
                }
            }
            else
            {
                // Nothing is queued, so nothing is drawn and the state stays as the last finished
                // notice left it.
                return;
            }
        }            
    }
}
