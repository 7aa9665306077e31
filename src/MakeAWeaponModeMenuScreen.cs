/*
 * Shows one line per weapon with its frequency from Options.thisWeaponFreq, followed by Back. The
 * weapon lines have no handlers, so they only display values. Their text is set once, when the
 * screen is constructed.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace World_Destroyers
{
    class MakeAWeaponModeMenuScreen : MenuScreen
    {
        /// <summary>
        /// Sized by Options.numberOfWeapons when the instance is created, and indexed by the same
        /// bound in every loop below.
        /// </summary>
        MenuEntry[] WeaponFrequencyMenuEntry = new MenuEntry[Options.numberOfWeapons];

        public MakeAWeaponModeMenuScreen() : base("Choose Weapons")
        {
            for (int i = 0; i < Options.numberOfWeapons; i++)
            {
                WeaponFrequencyMenuEntry[i] = new MenuEntry(string.Empty, "");
            }
            MenuEntry backMenuEntry = new MenuEntry("Back", "");

            backMenuEntry.Selected += OnCancel;
            for (int a = 0; a < Options.numberOfWeapons; a++)
            {
                MenuEntries.Add(WeaponFrequencyMenuEntry[a]);
            }
            MenuEntries.Add(backMenuEntry);
            SetMenuEntryText();
        }

        private void SetMenuEntryText()
        {
            for (int i = 0; i < Options.numberOfWeapons; i++)
            {
                // The index is cast to Options.PowerUpType, so each label is that enum member's
                // name followed by ": " and its frequency.
                WeaponFrequencyMenuEntry[i].Text = (Options.PowerUpType)i + ": " + Options.thisWeaponFreq[i];
            }
        }
    }
}
