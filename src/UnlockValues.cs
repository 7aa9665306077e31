// UnlockValues: which achievement unlocks each challenge level and each Pedia page.
namespace World_Destroyers
{
    /// <summary>
    /// Unlock tables. Every value is an index into AchievementManager.AchievementList; the content
    /// is unlocked once that achievement is earned.
    /// </summary>
    static class UnlockValues
    {
        /// <summary>
        /// Indexed by challenge number 1 to 6 (slot 0 is unused). A negative value means the
        /// challenge needs no achievement.
        /// </summary>
        public static int[] ChallengeUnlockArray;

        /// <summary>
        /// Indexed by Pedia page 0 to 42. Every value must be a valid AchievementList index, since
        /// PediaMenuScreen prints that achievement under the page without a check.
        /// </summary>
        public static int[] PediaPageUnlockArray;

        /// <summary>
        /// Whether the Pedia entry is listed in the Other menu. The menu describes the Pedia as
        /// "made available through earning achievements", so this is not stored but worked out
        /// from the achievements each time it is read. PediaMenuScreen always opens on page 1
        /// without checking it, so the Pedia counts as unlocked exactly when page 1 is.
        /// </summary>
        public static bool pediaUnlocked
        {
            get
            {
                if (PediaPageUnlockArray == null || AchievementManager.AchievementList == null)
                {
                    return false;
                }
                Achievement firstPageAchievement = AchievementManager.AchievementList[PediaPageUnlockArray[1]];
                return firstPageAchievement != null && firstPageAchievement.isAcheived;
            }
        }

        /// <summary>
        /// Fills both tables. It only stores achievement numbers, so it may run before
        /// AchievementManager.InitializeAchievements, as it does in the game constructor.
        /// </summary>
        public static void InitializeUnlockArrays()
        {
            // From the challenge briefings (Info.cs 60-65) and the achievement list.
            // Challenge 1 replays an early mission and is open once the Challenge menu is, which
            // already needs mission 1 cleared. Challenges 2 to 5 are set at points of the story,
            // and each opens with the Genuine story achievement for that point: mission 19 (the
            // lost supply carrier), mission 25 (the second attack on Earth), mission 35 (the new
            // Plasma Cannon) and the story's end (the converging fleet). Challenge 6, the racer's
            // track "now that the world has been saved", opens with "Wanna Challenge?", which asks
            // for challenges 1 to 5 and says "It's Syvinex Time!"; "Syvinex Solid Gold" then asks
            // for golds on all six.
            ChallengeUnlockArray = new int[7]
            {
                -1, // unused
                -1, // Challenge 1: no achievement
                14, // Challenge 2: They're Going to Miss That (mission 19, Genuine)
                15, // Challenge 3: Genuine Earth Defense (mission 25, Genuine)
                16, // Challenge 4: Mission (Nearly) Accomplished (mission 35, Genuine)
                2,  // Challenge 5: This Story Is Happy End (the story on Genuine)
                104 // Challenge 6: Wanna Challenge? (challenges 1 to 5 on Genuine)
            };

            // Each page opens with an achievement earned in or after the mission
            // that introduces its subject, preferring one whose description names it. The pages
            // are listed in PediaManager.InitializePedia.
            PediaPageUnlockArray = new int[43]
            {
                5,   // 0: the same page as 1
                5,   // 1: Machine Gun - Rock Smashing 101 (mission 1)
                7,   // 2: Gatling Gun - Shred with Spread (mission 14)
                7,   // 3: Spread Gun - Shred with Spread
                24,  // 4: Laser Gun - Sweet Revenge (gold in mission 20)
                16,  // 5: Plasma Cannon - Mission (Nearly) Accomplished (mission 35)
                13,  // 6: Disruptor - After That Mothership! (mission 38)
                6,   // 7: Missile - Destroyer Destroyer (mission 5)
                6,   // 8: Homing Missile - Destroyer Destroyer
                18,  // 9: Swarm Missile - Hit 'Em Heavy (silver in mission 17)
                17,  // 10: Bomb-Bot - Bombs Away (silver in mission 10)
                19,  // 11: Mag-Mine - Just Dropping By (silver in mission 23)
                12,  // 12: Turret - Challenging Earth Defense (mission 25)
                27,  // 13: Nuke Missile - That's Gotta Hurt (gold in mission 34)
                31,  // 14: Death Flower - Destructive Endgame (mission 37)
                20,  // 15: Vortex Bomb - This Weapon Sucks (silver in mission 33)
                10,  // 16: Energy Shield - Rock Smashing 201 (mission 3)
                7,   // 17: Repulsor - Shred with Spread (mission 14)
                14,  // 18: Auto-Turret - They're Going to Miss That (mission 19)
                25,  // 19: Warp - Don't Let That Hit You! (gold in mission 28)
                22,  // 20: Supply Crates - Low-Hanging Fruit (gold in mission 1)
                5,   // 21: Rocks - Rock Smashing 101
                29,  // 22: Huge Rocks - Rock Smashing 401 (mission 14)
                8,   // 23: Hunter-Seekers - Annoying Pests (mission 18)
                6,   // 24: Fighters - Destroyer Destroyer (mission 5)
                8,   // 25: Elite Fighters - Annoying Pests (mission 18)
                9,   // 26: UFOs - Earth Defense (mission 25)
                66,  // 27: Enemy Mines - Lead 'em and Sweep
                6,   // 28: World Destroyers - Destroyer Destroyer
                11,  // 29: Hardpoints - Through the Front Line (mission 15)
                18,  // 30: Hangars - Hit 'Em Heavy (mission 17)
                24,  // 31: Shield Attachments - Sweet Revenge (mission 20)
                15,  // 32: Rock Rockets - Genuine Earth Defense (mission 25)
                25,  // 33: Destroyer Nukes - Don't Let That Hit You! (mission 28)
                13,  // 34: Beam Cannon - After That Mothership! (mission 38)
                28,  // 35: Elite Destroyers - High-Hanging Fruit (gold in mission 39)
                0,   // 36: The Mothership - A Winner Is You (the story)
                9,   // 37: Earth - Earth Defense
                24,  // 38: Mars - Sweet Revenge
                1,   // 39: Admiral Stryker - Consider Yourself a Hero (the story on Challenging)
                2,   // 40: Dr. Zimmerman - This Story Is Happy End (the story on Genuine)
                104, // 41: Corkins - Wanna Challenge?
                63   // 42: The Racer - WANNA RACE?
            };
        }
    }
}
