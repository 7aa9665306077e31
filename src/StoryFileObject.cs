// StoryFileObject: the summary of one story save slot, as FileIO reads it from disk.
namespace World_Destroyers
{
    /// <summary>
    /// One story save slot. FileIO.LoadAllStorySaveFiles builds one per slot into
    /// StoryValues.StoryFiles; the slot menus read it to describe and pick a file.
    /// </summary>
    class StoryFileObject
    {
        /// <summary>
        /// 0 for an empty slot.
        /// </summary>
        public int NumberOfPlayers { get; }

        public Options.DifficultyModes Difficulty { get; }

        /// <summary>
        /// The next mission to play; 41 or more means the story is finished.
        /// </summary>
        public int CurrentLevel { get; }

        /// <summary>
        /// Ships lost over the whole story. Bonus missions take ships off, so it can be negative.
        /// </summary>
        public int DeathTotal { get; }

        /// <summary>
        /// Milliseconds of play over the whole story.
        /// </summary>
        public int PlayTimeTotal { get; }

        /// <summary>
        /// fileNumber is the slot number, which is also the file's index in StoryValues.StoryFiles,
        /// so no member keeps it.
        /// </summary>
        public StoryFileObject(int fileNumber, int numberOfPlayers, Options.DifficultyModes difficulty, int currentLevel, int deathTotal, int playTimeTotal)
        {
            NumberOfPlayers = numberOfPlayers;
            Difficulty = difficulty;
            CurrentLevel = currentLevel;
            DeathTotal = deathTotal;
            PlayTimeTotal = playTimeTotal;
        }
    }
}
