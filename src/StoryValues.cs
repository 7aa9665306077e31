// StoryValues: the story in progress and the saved story progress (medals and pins per level).
namespace World_Destroyers
{
    /// <summary>
    /// Story state shared by the menus, the mission screens and FileIO. The Current* fields
    /// describe the story file being played and are written to its slot by
    /// FileIO.SaveStorySaveFile. The progress arrays are indexed [player count][level]: row 0 is
    /// the best over any player count, rows 1 to 4 are per player count, and the columns are level
    /// numbers (1-40 story, 60-65 challenges).
    /// </summary>
    static class StoryValues
    {
        /// <summary>
        /// Rows of every progress array: row 0 for any player count, then 1 to 4 players.
        /// </summary>
        const int ProgressRows = 5;

        /// <summary>
        /// Columns of every progress array: one per level number, the same 90 as the per-level
        /// tables in Info. The highest level stored is challenge 6, number 65.
        /// </summary>
        const int ProgressColumns = 90;

        /// <summary>
        /// True while the missions played belong to a story save file, so they update it. The
        /// level select and arcade menus clear it; starting or continuing a story file sets it.
        /// </summary>
        public static bool IsPlayingStoryFile;

        /// <summary>
        /// The save slot (0 to 5) the story being played is saved into.
        /// </summary>
        public static int CurrentSaveFileUsed;

        public static int CurrentStoryNumPlayers;

        /// <summary>
        /// Saved by name. A field, because FileIO reads it back with Enum.TryParse(..., out).
        /// </summary>
        public static Options.DifficultyModes CurrentStoryDifficulty;

        /// <summary>
        /// The next mission to play; 41 or more once the story is finished.
        /// </summary>
        public static int CurrentStoryLevel;

        public static int CurrentStoryDeaths;

        /// <summary>
        /// Milliseconds of play in this story.
        /// </summary>
        public static int CurrentStoryPlayTime;

        /// <summary>
        /// The highest starting level a new story may pick; Options.UpdateDifficulty sets it from
        /// the progress at the current difficulty.
        /// </summary>
        public static int maxLevelAllowed;

        /// <summary>
        /// The six save slots, rebuilt by FileIO.LoadAllStorySaveFiles.
        /// </summary>
        public static StoryFileObject[] StoryFiles = new StoryFileObject[6];

        /// <summary>
        /// Genuine medals: 0 none, 1 bronze, 2 silver, 3 gold. Every progress array starts empty,
        /// so nothing reads null before InitializeMedalPinArrays runs.
        /// </summary>
        public static int[][] StoryMedalProgressArray = NewProgressArray();

        /// <summary>
        /// Pins, 0 or 1, for Relaxed, Challenging, Destructive and Catastrophic.
        /// </summary>
        public static int[][] StoryPinProgressEasyArray = NewProgressArray();
        public static int[][] StoryPinProgressNormalArray = NewProgressArray();
        public static int[][] StoryPinProgressDestructArray = NewProgressArray();
        public static int[][] StoryPinProgressCataArray = NewProgressArray();

        /// <summary>
        /// Creates all progress arrays with no progress. It runs before FileIO loads the saved
        /// progress into them.
        /// </summary>
        public static void InitializeMedalPinArrays()
        {
            StoryMedalProgressArray = NewProgressArray();
            StoryPinProgressEasyArray = NewProgressArray();
            StoryPinProgressNormalArray = NewProgressArray();
            StoryPinProgressDestructArray = NewProgressArray();
            StoryPinProgressCataArray = NewProgressArray();
        }

        static int[][] NewProgressArray()
        {
            int[][] progress = new int[ProgressRows][];
            for (int i = 0; i < ProgressRows; i++)
            {
                progress[i] = new int[ProgressColumns];
            }
            return progress;
        }

        /// <summary>
        /// Starts a new story in the given slot with the signed-in players, the current
        /// difficulty and the chosen starting point. The caller saves the slot straight after.
        /// Starting point 0 is the tutorial, which leads to mission 1, so the story is saved at
        /// mission 1.
        /// </summary>
        public static void InitializeNewValues(int fileNumber, int startingLevel)
        {
            CurrentSaveFileUsed = fileNumber;
            IsPlayingStoryFile = true;
            CurrentStoryNumPlayers = Options.NumberOfPlayers;
            CurrentStoryDifficulty = Options.CurrentDifficulty;
            CurrentStoryLevel = System.Math.Max(startingLevel, 1);
            CurrentStoryDeaths = 0;
            CurrentStoryPlayTime = 0;
        }

        /// <summary>
        /// Continues the story in the given slot: its values become the current story, and its
        /// difficulty becomes the game's difficulty, since the caller then runs
        /// Options.UpdateDifficulty and Info.InitializeText for it.
        /// </summary>
        public static void InitializeLoadValues(int fileNumber)
        {
            CurrentSaveFileUsed = fileNumber;
            IsPlayingStoryFile = true;

            // FileIO.LoadStorySaveFile has just read the same slot into the Current* fields; the
            // summary is used when it is there, and those values are kept when it is not.
            StoryFileObject storyFile = null;
            if (StoryFiles != null && fileNumber >= 0 && fileNumber < StoryFiles.Length)
            {
                storyFile = StoryFiles[fileNumber];
            }
            if (storyFile != null)
            {
                CurrentStoryNumPlayers = storyFile.NumberOfPlayers;
                CurrentStoryDifficulty = storyFile.Difficulty;
                CurrentStoryLevel = storyFile.CurrentLevel;
                CurrentStoryDeaths = storyFile.DeathTotal;
                CurrentStoryPlayTime = storyFile.PlayTimeTotal;
            }

            Options.CurrentDifficulty = CurrentStoryDifficulty;
        }
    }
}
