/*
 * Builds the Arcade mode menu. Each mode entry's Selected handler pushes that mode's settings
 * screen on top of this one, and Back closes the menu through OnCancel. Race and Mine Sweep are
 * listed only outside demo mode.
 */
using GameStateManagement;
using Microsoft.Xna.Framework;

namespace World_Destroyers
{
    class ArcadeMenuScreen : MenuScreen
    {
        public ArcadeMenuScreen()
            : base("Arcade")
        {
            // Constructing this menu clears the story-file flag before any arcade mode can be
            // chosen.
            StoryValues.IsPlayingStoryFile = false;

            // The second argument is description text, with explicit line breaks.
            MenuEntry battle = new MenuEntry("Battle", "Fight each other for points or survival. \nSpice things up with various settings.");
            MenuEntry horde = new MenuEntry("Horde", "Join forces and try to survive against \nendless waves of enemies.");
            MenuEntry retro = new MenuEntry("Retro", "Team up in this nostalgic throwback. \nPlayers and enemies are all destroyed \nin one hit.");
            MenuEntry race = new MenuEntry("Race", "Compete against each other to see who can \nhandle their ship best around various courses.");
            MenuEntry mineSweep = new MenuEntry("Mine Sweep", "See who can return the most mines to \ntheir safe zone before time runs out.");
            MenuEntry back = new MenuEntry("Back", "");

            battle.Selected += BattleMenuEntrySelected;
            horde.Selected += HordeMenuEntrySelected;
            retro.Selected += RetroMenuEntrySelected;
            race.Selected += RaceMenuEntrySelected;
            mineSweep.Selected += MineSweepMenuEntrySelected;

            back.Selected += OnCancel;

            MenuEntries.Add(battle);
            MenuEntries.Add(horde);
            MenuEntries.Add(retro);
            // In demo mode the menu shows only Battle, Horde, Retro and Back. Race and Mine Sweep
            // still have handlers, but no entry is added to call them.
            if (Options.IsDemoMode == false)
            {
                MenuEntries.Add(race);
                MenuEntries.Add(mineSweep);
            }
            MenuEntries.Add(back);
        }

        void BattleMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // A null controlling player lets the new screen take input from any player.
            ScreenManager.AddScreen(new BattleMenuScreen(), null);
        }

        void HordeMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            
            ScreenManager.AddScreen(new HordeMenuScreen(), null);
        }

        void RetroMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new RetroMenuScreen(), null);
        }

        void RaceMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new RaceMenuScreen(), null);
        }

        void MineSweepMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new MineSweepMenuScreen(), null);
        }
    }
}
