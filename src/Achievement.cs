/*
 * Holds the settings and unlock state of one achievement: its display text, a category from
 * AchievementTypes, a target count, a mode, a player count and a level range. steamName derives an
 * identifier from the display name, and InitializeAchievement resets most fields to defaults.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;

namespace World_Destroyers
{
    public class Achievement
    {
        public string achievementName = "???";
        public string achievementDescription = "???";
        public bool isAcheived;
        public AchievementTypes type;
        public int target = 1;

        public int mode;
        public int numPlayers;

        //for achievement's with levels.
        public int minLevel = 1;
        public int maxLevel = 40;

        /// <summary>
        /// Every space in achievementName becomes an underscore, so a name of "Big Win" gives
        /// "Big_Win".
        /// </summary>
        public string steamName
        {
            get
            {
                return achievementName.Replace(" ", "_");
            }
        }

        /// <summary>
        /// Resets to placeholder text, not achieved, LevelMedal and a target of 1; minLevel and
        /// maxLevel keep whatever values they already had.
        /// </summary>
        public void InitializeAchievement()
        {
            achievementName = "???";
            achievementDescription = "???";
            isAcheived = false;
            type = AchievementTypes.LevelMedal;

            mode = 0;
            target = 1;
            numPlayers = 0;
        }

        public enum AchievementTypes
        {
            LevelMedal,
            TotalMedals,
            LowDeathRun,
            HighScore
        }
    }
}
