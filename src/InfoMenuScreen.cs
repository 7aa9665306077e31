/*
 * Builds a submenu of information screens and the tutorial, each entry opening its own screen when
 * chosen. High scores, achievements, the pedia and the handbook are pushed on top of this menu,
 * while the tutorial and credits are started through the loading screen. The pedia entry appears
 * only if UnlockValues.pediaUnlocked is set at the moment this menu is constructed.
 */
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
    class InfoMenuScreen : MenuScreen
    {
        public InfoMenuScreen()
            : base("Other")
        {
            MenuEntry highScoresMenuEntry = new MenuEntry("High Scores", "View all your best results.");
            MenuEntry achievementsMenuEntry = new MenuEntry("Achievements", "View your collection of achievements \nand remaining objectives.");
            MenuEntry tutorialMenuEntry = new MenuEntry("Play Tutorial", "Learn the basics of flight and combat. \nMake sure everyone has joined in!");
            MenuEntry instructionsMenuEntry = new MenuEntry("Pilot Handbook", "Get to know your ship and its controls.");
            MenuEntry pediaMenuEntry = new MenuEntry("Pedia", "Detailed information made available \nthrough earning acheivements");
            MenuEntry creditsMenuEntry = new MenuEntry("Credits", "See who made World Destroyers possible.");
            MenuEntry cancelMenuEntry = new MenuEntry("Back", "");

            highScoresMenuEntry.Selected += HighScoresMenuEntrySelected;
            achievementsMenuEntry.Selected += AchievementMenuEntrySelected;
            pediaMenuEntry.Selected += PediaMenuEntrySelected;
            tutorialMenuEntry.Selected += TutorialMenuEntrySelected;
            instructionsMenuEntry.Selected += InstructionMenuEntrySelected;
            creditsMenuEntry.Selected += CreditsMenuEntrySelected;
            cancelMenuEntry.Selected += OnCancel;

            MenuEntries.Add(highScoresMenuEntry);
            MenuEntries.Add(achievementsMenuEntry);
            // Checked once here, so an unlock after construction shows only in a newly created
            // menu.
            if (UnlockValues.pediaUnlocked)
            {
                MenuEntries.Add(pediaMenuEntry);
            }
            MenuEntries.Add(tutorialMenuEntry);
            MenuEntries.Add(instructionsMenuEntry);
            MenuEntries.Add(creditsMenuEntry);
            MenuEntries.Add(cancelMenuEntry);
        }

        void HighScoresMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            //Load high scores here
            ScreenManager.AddScreen(new HighScoreMenuScreen(), null); 
        }
        
        void AchievementMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new AchievementMenuScreen(), null);
        }
        void PediaMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new PediaMenuScreen(), null);
        }
        void TutorialMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // With no players, a message box is shown instead and the tutorial is not started.
            if (Options.NumberOfPlayers > 0)
            {
              // Both calls run before the tutorial screen is constructed and loaded.
              Info.InitializeText(); //Get info strings
              Options.UpdateDifficulty();
              // The handbook loads TutorialScreen(true) when opened in story-start mode; this
              // entry passes false.
              LoadingScreen.Load(ScreenManager, true, null, new TutorialScreen(false));
            }
            else
            {
                MessageBoxScreen messageBox = new MessageBoxScreen("You must have at least 1 player to start!", true);
                ScreenManager.AddScreen(messageBox, null);
            }
        }
        void InstructionMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Uses the handbook's default non-story mode, so moving past its last page just closes
            // it.
            ScreenManager.AddScreen(new InstructionMenuScreen(), null);
        }

        void CreditsMenuEntrySelected(object sender,PlayerIndexEventArgs e)
        {
            // Opened through the loading screen, like the tutorial, rather than pushed directly
            // with AddScreen.
            LoadingScreen.Load(ScreenManager, true, null, new CreditsScreen(false));
        }
    }
}
