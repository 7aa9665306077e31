/*
 * Lets players pick an endless game type and a starting wave, then launches a HordeScreen with
 * that wave. The chosen type lives in the shared Options state (CurrentEndlessMode and
 * endlessModeName), while the starting wave and its step size are kept on this screen. Each change
 * to either setting first updates that state, then calls SetMenuEntryText, which rewrites both
 * entry labels and recomputes the step size for the current type. SetEndlessModeText must run
 * before SetMenuEntryText, because the type label reads the name it stores.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using GameStateManagement;

namespace World_Destroyers
{
    class HordeMenuScreen : MenuScreen
    {
        private MenuEntry startingWaveMenuEntry;
        private MenuEntry endlessModeMenuEntry;
        /// <summary>
        /// Wave handed to HordeScreen; the handlers below cycle it through 1, 1 + interval and 1 +
        /// 2 * interval.
        /// </summary>
        private int startingWave;
        /// <summary>
        /// Step between offered starting waves, set by SetMenuEntryText from the current type: 30,
        /// 15 or 1.
        /// </summary>
        private int startingWaveInterval;

        public HordeMenuScreen()
            : base("Horde")
        {
            startingWave = 1;
            // Fills in the type name from the saved Options mode before the labels are built at
            // the end of the constructor.
            this.SetEndlessModeText();



            // Create our menu entries.
            MenuEntry playMenuEntry = new MenuEntry("Play", "");
            this.endlessModeMenuEntry = new MenuEntry("Type:", "");
            this.startingWaveMenuEntry = new MenuEntry(string.Empty, "");
            MenuEntry cancelMenuEntry = new MenuEntry("Back", "");

            // Hook up menu event handlers.
            playMenuEntry.Selected += PlayMenuEntrySelected;
            // Selecting the type entry behaves like pressing forward on it, so it cycles to the
            // next type.
            endlessModeMenuEntry.Selected += EndlessModeMenuEntryForward;
            endlessModeMenuEntry.Forward += EndlessModeMenuEntryForward;
            endlessModeMenuEntry.Backward += new EventHandler<PlayerIndexEventArgs>(EndlessModeMenuEntryBackward);
            startingWaveMenuEntry.Selected += StartingWaveMenuEntryForward;
            startingWaveMenuEntry.Forward += StartingWaveMenuEntryForward;
            startingWaveMenuEntry.Backward += new EventHandler<PlayerIndexEventArgs>(StartingWaveMenuEntryBackward);
            cancelMenuEntry.Selected += OnCancel;

            // Add entries to the menu.
            MenuEntries.Add(playMenuEntry);
            MenuEntries.Add(endlessModeMenuEntry);
            MenuEntries.Add(startingWaveMenuEntry);
            MenuEntries.Add(cancelMenuEntry);
            // Besides the labels, this sets startingWaveInterval, which the wave handlers rely on.
            SetMenuEntryText();
        }
        #region MenuEntryStuff
        private void SetMenuEntryText()
        {
            endlessModeMenuEntry.Text = "Game Type: " + Options.endlessModeName;
            startingWaveMenuEntry.Text = "Starting Wave: " + startingWave.ToString();

            // Example ladders: Horde offers waves 1, 31 and 61; Fighters (shown as Invasion) 1, 16
            // and 31; Survival 1, 2 and 3.
            if (Options.CurrentEndlessMode == Options.EndlessModes.Horde)
            {
                startingWaveInterval = 30;
                endlessModeMenuEntry.Description = "Fight off an endless variety\nof enemies for as long as you can!";
            }
            else if (Options.CurrentEndlessMode == Options.EndlessModes.Fighters)
            {
                startingWaveInterval = 15;
                endlessModeMenuEntry.Description = "Fight enemy ships until they overwhelm!";
            }
            else if (Options.CurrentEndlessMode == Options.EndlessModes.Survival)
            {
                startingWaveInterval = 1;
                endlessModeMenuEntry.Description = "Survive against a never-ending\nswarm of ships!";
            }
        }

        void PlayMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            if (Options.NumberOfPlayers > 0)
            {
                // Passes the chosen starting wave to the new game screen, behind a loading screen.
                LoadingScreen.Load(ScreenManager, true, null, new HordeScreen(this.startingWave));
            }
            else
            {
                MessageBoxScreen messageBox = new MessageBoxScreen("You must have at least 1 player to start!", true);
                ScreenManager.AddScreen(messageBox, null);
            }
        }
        void EndlessModeMenuEntryForward(object sender, PlayerIndexEventArgs e)
        {
            // Steps to the next mode by its integer value; a value past 2 wraps back to Horde.
            Options.CurrentEndlessMode = (Options.EndlessModes)((int)Options.CurrentEndlessMode + 1);
            if ((int)Options.CurrentEndlessMode > 2)
            {
                Options.CurrentEndlessMode = Options.EndlessModes.Horde;
            }
            // The wave is reset because the step size changes with the type, e.g. wave 61 from
            // Horde is not one of Survival's 1, 2, 3.
            this.startingWave = 1;
            this.SetEndlessModeText();
            SetMenuEntryText();
        }
        private void EndlessModeMenuEntryBackward(object sender, PlayerIndexEventArgs e)
        {
            // Mirror of the forward step: going below 0 wraps to Survival.
            Options.CurrentEndlessMode = (Options.EndlessModes)((int)Options.CurrentEndlessMode - 1);
            if ((int)Options.CurrentEndlessMode < 0)
            {
                Options.CurrentEndlessMode = Options.EndlessModes.Survival;
            }
            this.startingWave = 1;
            this.SetEndlessModeText();
            SetMenuEntryText();
        }
        private void SetEndlessModeText()
        {
            switch (Options.CurrentEndlessMode)
            {
                case Options.EndlessModes.Horde:
                    Options.endlessModeName = "Horde";
                    break;
                case Options.EndlessModes.Fighters:
                    Options.endlessModeName = "Invasion";
                    break;
                case Options.EndlessModes.Survival:
                    Options.endlessModeName = "Survival";
                    break;
            }
        }
        void StartingWaveMenuEntryForward(object sender, PlayerIndexEventArgs e)
        {
            this.startingWave += this.startingWaveInterval;
            // Past the third value wraps to 1. Example with Horde: 61 + 30 = 91 > 61, so the wave
            // returns to 1.
            if (this.startingWave > 1 + (this.startingWaveInterval * 2))
            {
                this.startingWave = 1;
            }
            SetMenuEntryText();
        }
        void StartingWaveMenuEntryBackward(object sender, PlayerIndexEventArgs e)
        {
            this.startingWave -= this.startingWaveInterval;
            // Going below 1 wraps to the top value; with Horde, 1 - 30 = -29 becomes 1 + 30 * 2 =
            // 61.
            if (this.startingWave < 1)
            {
                this.startingWave = 1 + (this.startingWaveInterval * 2);
            }
            SetMenuEntryText();
        }


        #endregion
    }
}
