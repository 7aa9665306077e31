/*
 * Plain data holder for one Steam achievement's id, text and unlocked flag.
 */
namespace World_Destroyers
{
    public class SteamAchievement
    {
        public int ID;
        public string DisplayName;
        public string Description;
        public bool IsAchieved;
    }
}
