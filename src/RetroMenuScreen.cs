/*
 * Provides a menu for choosing the wave that a retro game starts at, then launching it. The
 * constructor wires the starting-wave entry's Selected and Forward events to the same increment
 * handler and its Backward event to the decrement handler. Both handlers wrap the value within 1
 * to maximumStartingWave and refresh the label through SetMenuEntryText. Play loads a RetroScreen
 * with the chosen wave when at least one player is set.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using GameStateManagement;

namespace World_Destroyers
{
    class RetroMenuScreen : MenuScreen
    {
        
        
        MenuEntry startingWaveMenuEntry;
        /// <summary>
        /// Kept between 1 and maximumStartingWave (5); starts at 1.
        /// </summary>
        int startingWave;
        int maximumStartingWave;
        

        public RetroMenuScreen() : base("Retro")
        {
            
            startingWave = 1;
            maximumStartingWave = 5;

            MenuEntry playMenuEntry = new MenuEntry("Play");
            startingWaveMenuEntry = new MenuEntry(string.Empty);
            MenuEntry cancelMenuEntry = new MenuEntry("Back");

            playMenuEntry.Selected += PlayMenuEntrySelected;
            startingWaveMenuEntry.Selected += StartingWaveMenuEntryForward;
            startingWaveMenuEntry.Forward += StartingWaveMenuEntryForward;
            startingWaveMenuEntry.Backward += StartingWaveMenuEntryBackward;

            cancelMenuEntry.Selected += OnCancel;

            MenuEntries.Add(playMenuEntry);
            MenuEntries.Add(startingWaveMenuEntry);
            MenuEntries.Add(cancelMenuEntry);

            // The wave entry was created with empty text, so its label is set here.
            SetMenuEntryText();

            
        }

        void SetMenuEntryText()
        {
            startingWaveMenuEntry.Text = "Starting Wave: " + (int) startingWave;
        }

        //Event Handlers

        void PlayMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // With no players a message box is shown instead of loading the game.
            if (Options.NumberOfPlayers > 0)
            {
                LoadingScreen.Load(ScreenManager, true, null, new RetroScreen(startingWave));
            }
            else
            {
                MessageBoxScreen confirmExitMessageBox = new MessageBoxScreen("You must have at least 1 player to start!", 1);

                ScreenManager.AddScreen(confirmExitMessageBox, null);
            }
        }

        //Handle Starting wave menu entry
        void StartingWaveMenuEntryForward(object sender, PlayerIndexEventArgs e)
        {

            //Set wave value between 1 and the maximum starting wave

            startingWave = startingWave + 1;
            // Wraps from 5 back to 1.
            if (startingWave > maximumStartingWave)
            {
                startingWave = 1;
            }
            SetMenuEntryText();

        }

        void StartingWaveMenuEntryBackward(object sender, PlayerIndexEventArgs e)
        {
            //Set wave value between 1 and the maximum starting wave

            startingWave = startingWave - 1;
            if (startingWave < 1)
            {
                // Wraps from 1 down to 5.
                startingWave = maximumStartingWave;
            }
            SetMenuEntryText();
        }
    }
}
