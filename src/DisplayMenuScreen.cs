/*
 * Shows and changes the display settings held in the global Options: particle quality,
 * fire-and-debris quality and a wispy-particle on/off switch, plus a Back entry. Each handler
 * changes its Options value, calls the matching Options update method if there is one, and then
 * rebuilds every label through SetMenuEntryText, so the text always shows the current values. The
 * particle and debris entries cycle forward when selected and step both ways with forward and
 * backward input.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace World_Destroyers
{
    class DisplayMenuScreen : MenuScreen
    {
        #region Fields

        MenuEntry particleMenuEntry;

        MenuEntry debrisMenuEntry;

        MenuEntry wispyParticleMenuEntry;

        #endregion

        #region Initialization

        public DisplayMenuScreen()
            : base("Display Settings")
        {
            // Create our menu entries.
            particleMenuEntry = new MenuEntry(string.Empty, "");
            debrisMenuEntry = new MenuEntry(string.Empty, "");
            wispyParticleMenuEntry = new MenuEntry(string.Empty, "");
            MenuEntry backMenuEntry = new MenuEntry("Back", "");

            // Hook up menu event handlers.
            particleMenuEntry.Selected += particleMenuEntryForward;
            particleMenuEntry.Forward += particleMenuEntryForward;
            particleMenuEntry.Backward += particleMenuEntryBackward;

            debrisMenuEntry.Selected += debrisMenuEntryForward;
            debrisMenuEntry.Forward += debrisMenuEntryForward;
            debrisMenuEntry.Backward += debrisMenuEntryBackward;

            // Only Selected is hooked here, so forward and backward input do nothing on this
            // entry.
            wispyParticleMenuEntry.Selected += wispyParticleMenuEntrySelected;

            backMenuEntry.Selected += OnCancel;

            // Add entries to the menu.
            MenuEntries.Add(particleMenuEntry);
            MenuEntries.Add(debrisMenuEntry);
            MenuEntries.Add(wispyParticleMenuEntry);
            MenuEntries.Add(backMenuEntry);

            // Must run after the fields are assigned, or the labels would be set on null entries.
            SetMenuEntryText();
        }

        #endregion

        #region Handle Input

        void SetMenuEntryText()
        {
            particleMenuEntry.Text = "Particles: " + Options.particleSetting;
            debrisMenuEntry.Text = "Fire and Debris: " + Options.debrisSetting;
            // A bool prints as "True" or "False".
            wispyParticleMenuEntry.Text = "Wispy Particles: " + Options.wispyParticles.ToString();
        }

        void particleMenuEntryForward(object sender, PlayerIndexEventArgs e)
        {
            Options.particleSetting += 1;

            // Values past 4 wrap round to None; for example, 4 plus 1 gives 5, which resets to
            // None.
            if ((int)Options.particleSetting > 4)
            {
                Options.particleSetting = Options.QualitySettings.None;
            }

            // Called after the wrap, so it only sees a value that is back in range.
            Options.updateParticleSetting();

            SetMenuEntryText();
        }

        void particleMenuEntryBackward(object sender, PlayerIndexEventArgs e)
        {
            Options.particleSetting -= 1;

            // Stepping back below 0 wraps round to Max, which mirrors the forward handler.
            if ((int)Options.particleSetting < 0)
            {
                Options.particleSetting = Options.QualitySettings.Max;
            }

            Options.updateParticleSetting();

            SetMenuEntryText();
        }

        void debrisMenuEntryForward(object sender, PlayerIndexEventArgs e)
        {
            Options.debrisSetting += 1;

            if ((int)Options.debrisSetting > 4)
            {
                Options.debrisSetting = Options.QualitySettings.None;
            }

            Options.updateDebrisSetting();

            SetMenuEntryText();
        }

        void debrisMenuEntryBackward(object sender, PlayerIndexEventArgs e)
        {
            Options.debrisSetting -= 1;

            if ((int)Options.debrisSetting < 0)
            {
                Options.debrisSetting = Options.QualitySettings.Max;
            }

            Options.updateDebrisSetting();

            SetMenuEntryText();
        }

        void wispyParticleMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Only the flag flips here; no Options update method is called, and the label
            // refreshes straight after.
            Options.wispyParticles = !Options.wispyParticles;

            SetMenuEntryText();
        }

        #endregion
    }
}
