/*
 * Builds a race setup menu where the player cycles through courses and lap counts, then starts a
 * race with them. The constructor fills in the course names and laps per set, computes the
 * starting lap total and wires each entry's Selected, Forward and Backward events. Every handler
 * that changes raceNumber or numberOfLapSets recomputes numberOfLaps through UpdateNumberOfLaps
 * before refreshing the labels with SetMenuEntryText. Play copies the lap total into
 * Options.targetScore and loads a RaceScreen for the chosen course.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using GameStateManagement;

namespace World_Destroyers
{
    class RaceMenuScreen : MenuScreen
    {
        MenuEntry raceNumberMenuEntry;
        MenuEntry numberOfLapsMenuEntry;
        /// <summary>
        /// Indexed by raceNumber; initalizeValues fills slots 0 to 4, which is the range
        /// totalRacesLessOne keeps raceNumber in.
        /// </summary>
        string[] courseName = new string[6];

        /// <summary>
        /// Current course index, wrapped to stay within 0 to totalRacesLessOne.
        /// </summary>
        int raceNumber;
        /// <summary>
        /// Multiplier on the course's laps per set, kept within 1 to maximumNumberOfLapSets.
        /// </summary>
        int numberOfLapSets;
        int[] lapsPerSetThisLevel = new int[] { 0,0,0,0,0,0 };
        int numberOfLaps;
        int totalRacesLessOne;
        int maximumNumberOfLapSets;

        public RaceMenuScreen() : base("Race")
        {
            
            raceNumber = 0;
            totalRacesLessOne = 4;
            numberOfLapSets = 1;
            maximumNumberOfLapSets = 10;

            // Course data must be filled before UpdateNumberOfLaps, which reads
            // lapsPerSetThisLevel for the starting course; Oval at 3 laps per set with one set
            // gives 3 laps.
            initalizeValues();
            UpdateNumberOfLaps();

            MenuEntry playMenuEntry = new MenuEntry("Play");
            raceNumberMenuEntry = new MenuEntry(string.Empty);
            numberOfLapsMenuEntry = new MenuEntry(string.Empty);
            MenuEntry cancelMenuEntry = new MenuEntry("Back");

            playMenuEntry.Selected += PlayMenuEntrySelected;
            // Selecting the course entry acts like Forward, so pressing it moves to the next
            // course.
            raceNumberMenuEntry.Selected += RaceNumberMenuEntryForward;
            raceNumberMenuEntry.Forward += RaceNumberMenuEntryForward;
            raceNumberMenuEntry.Backward += RaceNumberMenuEntryBackward;
            numberOfLapsMenuEntry.Selected += NumberOfLapsMenuEntryForward;
            numberOfLapsMenuEntry.Forward += NumberOfLapsMenuEntryForward;
            numberOfLapsMenuEntry.Backward += NumberOfLapsMenuEntryBackward;
                        
            cancelMenuEntry.Selected += OnCancel;

            MenuEntries.Add(playMenuEntry);
            MenuEntries.Add(raceNumberMenuEntry);
            MenuEntries.Add(numberOfLapsMenuEntry);
            MenuEntries.Add(cancelMenuEntry);

            // Both setting entries were created with empty text, so their labels are set here once
            // the course and lap total are known.
            SetMenuEntryText();
        }

        void SetMenuEntryText()
        {
            raceNumberMenuEntry.Text = "Course: " + courseName[raceNumber];
            numberOfLapsMenuEntry.Text = "Number Of Laps: " + numberOfLaps;
        }

        void initalizeValues()
        {
            courseName[0] = "Oval";
            lapsPerSetThisLevel[0] = 3;

            courseName[1] = "Figure 8";
            lapsPerSetThisLevel[1] = 3;

            courseName[2] = "Cavern";
            lapsPerSetThisLevel[2] = 2;

            courseName[3] = "Zig Zag";
            lapsPerSetThisLevel[3] = 2;

            courseName[4] = "Figure 8 Revenge";
            lapsPerSetThisLevel[4] = 3;
        }

        void UpdateNumberOfLaps()
        {
            // Total laps is sets times the course's laps per set; Cavern (index 2, 2 per set) with
            // 3 sets gives 6 laps.
            numberOfLaps = numberOfLapSets * lapsPerSetThisLevel[raceNumber];
        }

        //Event Handlers

        void PlayMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Starting needs at least one player; otherwise a message box is pushed over this menu
            // and nothing loads.
            if (Options.NumberOfPlayers > 0)
            {
                // The lap total is handed over through Options.targetScore before the race screen
                // is created.
                Options.targetScore = numberOfLaps;
                LoadingScreen.Load(ScreenManager, true, null, new RaceScreen(-1, raceNumber));
            }
            else
            {
                MessageBoxScreen confirmExitMessageBox = new MessageBoxScreen("You must have at least 1 player to start!", 1);

                ScreenManager.AddScreen(confirmExitMessageBox, null);
            }
        }

        void RaceNumberMenuEntryForward(object sender, PlayerIndexEventArgs e)
        {
            raceNumber = raceNumber + 1;
            // Wraps past the last course back to the first, so the next course after 4 is 0.
            if (raceNumber > totalRacesLessOne)
            {
                raceNumber = 0;
            }
            // The lap total depends on the course, so changing course recomputes it with the
            // current set count; moving from Oval to Cavern with 2 sets changes 6 laps to 4.
            UpdateNumberOfLaps();
            SetMenuEntryText();
        }

        void RaceNumberMenuEntryBackward(object sender, PlayerIndexEventArgs e)
        {
            raceNumber = raceNumber - 1;
            if (raceNumber < 0)
            {
                // Going below the first course wraps to the last, index 4.
                raceNumber = totalRacesLessOne;
            }
            UpdateNumberOfLaps();
            SetMenuEntryText();
        }



        void NumberOfLapsMenuEntryForward(object sender, PlayerIndexEventArgs e)
        {

            numberOfLapSets = numberOfLapSets + 1;
            // After 10 sets the count wraps back to 1.
            if (numberOfLapSets > maximumNumberOfLapSets)
            {
                numberOfLapSets = 1;
            }
            numberOfLaps = numberOfLapSets * lapsPerSetThisLevel[raceNumber];
            UpdateNumberOfLaps();
            SetMenuEntryText();

        }

        void NumberOfLapsMenuEntryBackward(object sender, PlayerIndexEventArgs e)
        {
            numberOfLapSets = numberOfLapSets - 1;
            if (numberOfLapSets < 1)
            {
                // Going below 1 set wraps to the maximum of 10.
                numberOfLapSets = maximumNumberOfLapSets;
            }
            UpdateNumberOfLaps();
            SetMenuEntryText();
        }
    }
}
