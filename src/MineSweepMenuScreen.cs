/*
 * Lets the player pick between two course styles and start a MineScreen with that choice.
 * levelNumber stays in 0..1 and indexes courseName, so the label and the launched course always
 * agree. Starting with zero players shows a warning instead.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Steamworks;
namespace World_Destroyers {
    class MineSweepMenuScreen : MenuScreen {
        MenuEntry levelNumberMenuEntry;
        int levelNumber;
        /// <summary>
        /// Two slots, indexed by the Courses values Random and Grid. Its length must match the
        /// range levelNumber cycles through.
        /// </summary>
        string[] courseName = new string[2];

        public MineSweepMenuScreen()
            : base("MineSweep") {
            levelNumber = 0;
            // Names must be filled in before SetMenuEntryText reads courseName at the end of the
            // constructor.
            InitializeText();
            MenuEntry playMenuEntry = new MenuEntry("Play", "");
            levelNumberMenuEntry = new MenuEntry(string.Empty, "");
            MenuEntry backMenuEntry = new MenuEntry("Back", "");

            playMenuEntry.Selected += PlayMenuEntrySelected;
            // Selecting the entry advances the style just as Forward does.
            levelNumberMenuEntry.Selected += RaceNumberMenuEntryForward;
            levelNumberMenuEntry.Forward += RaceNumberMenuEntryForward;
            levelNumberMenuEntry.Backward += RaceNumberMenuEntryBackward;
            backMenuEntry.Selected += OnCancel;

            MenuEntries.Add(playMenuEntry);
            MenuEntries.Add(levelNumberMenuEntry);
            MenuEntries.Add(backMenuEntry);
            SetMenuEntryText();
        }

        void SetMenuEntryText() {
            levelNumberMenuEntry.Text = "Style: " + courseName[levelNumber];

        }
        void InitializeText() {
            courseName[(int)Courses.Random] = "Random";
            courseName[(int)Courses.Grid] = "Grid";
        }
        void PlayMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // The player count is checked here, at launch, rather than when the screen opens.
            if (Options.NumberOfPlayers > 0)
            {
                LoadingScreen.Load(ScreenManager, true, null, new MineScreen(-1, levelNumber));
            }
            else
            {
                MessageBoxScreen zeroPlayerWarning = new MessageBoxScreen("You must have at least 1 player to start!", 1);
                ScreenManager.AddScreen(zeroPlayerWarning, null);
            }
        }

        void RaceNumberMenuEntryForward(object sender, PlayerIndexEventArgs e)
        {
            // Wraps within 0..1. For example, 1 becomes 2, which exceeds 1 and resets to 0.
            levelNumber++;
            if (levelNumber > 1)
            {
                levelNumber = 0;
            }
            SetMenuEntryText();
        }

        void RaceNumberMenuEntryBackward(object sender, PlayerIndexEventArgs e)
        {
            // Wraps the other way. For example, 0 becomes -1 and resets to 1.
            levelNumber--;
            if (levelNumber < 0)
            {
                levelNumber = 1;
            }
            SetMenuEntryText();
        }
    }
}
