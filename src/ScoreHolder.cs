/*
 * Plain data holders for scores: per-player totals with name, colour and index, and story tallies
 * stored as count arrays paired with label arrays.
 */
namespace World_Destroyers
{
    class ScoreHolder
    {
        public string Name;
        public Microsoft.Xna.Framework.Color color;
        public int PlayerIndex, Lives, KillScore, KillNumerator, KillDenominator, TimeScore, PointScore, DeathScore, MineScore;
    }

    class StoryScore
    {
        /// <summary>
        /// Nine slots, each matching the label at the same index in KillCountStrings.
        /// </summary>
        public int[] KillCounts = new int[9];
        public string[] KillCountStrings = new string[] { "Destroyers", "Hardpoints", "Asteroids", "Hunters", "Fighter 1", "Fighter 2", "UFOs", "Rock Rockets", "Nukes" };
        public int[] DestroyerKillCounts = new int[3];
        public int[] HardpointKillCounts = new int[10];
        /// <summary>
        /// Three slots, matched by index to DamageCountStrings.
        /// </summary>
        public int[] DamageCounts = new int[3];
        public string[] DamageCountStrings = new string[] { "Dealt", "Shield", "Hull" };
    }
}
