/*
 * Builds the story-mode menu once in its constructor, and each entry's handler opens one follow-up
 * screen through ScreenManager. The three level-list entries open the same LevelSelectMenuScreen
 * with a different mode. Because the unlock test runs only during construction, progress gained
 * while this screen exists shows up only in a new instance.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion

namespace World_Destroyers
{
	/// <summary>
	/// The story mode screen lets the user start or continue a campaign
	/// and, once unlocked, select levels and challenge levels. Custom levels are always listed.
	/// </summary>
	class StoryModeMenuScreen : MenuScreen
	{
		#region Initialization


		/// <summary>
		/// Constructor.
		/// </summary>
		public StoryModeMenuScreen() : base("Story Mode")
		{
			// Create our menu entries.
            MenuEntry storyStartNewMenuEntry = new MenuEntry("Start New Campaign", "");
			MenuEntry storyContinueMenuEntry = new MenuEntry("Continue Campaign", "");
            MenuEntry levelSelectMenuEntry = new MenuEntry("Select Level", "Play any level that has already been \nunlocked through Story Mode.");
            MenuEntry challengeSelectMenuEntry = new MenuEntry("Challenge Levels", "Play special challenge levels \nunlocked by earning achievements.");
            MenuEntry customSelectMenuEntry = new MenuEntry("Custom Levels", "Play the levels found in the \nCustomLevels folder.");
			MenuEntry back = new MenuEntry("Back", "");

			// Hook up menu event handlers.
            storyStartNewMenuEntry.Selected += StartNewMenuEntrySelected;
            storyContinueMenuEntry.Selected += ContinueMenuEntrySelected;
            levelSelectMenuEntry.Selected += LevelSelectMenuEntrySelected;
            challengeSelectMenuEntry.Selected += ChallengeSelectMenuEntrySelected;
            customSelectMenuEntry.Selected += CustomSelectMenuEntrySelected;
			back.Selected += OnCancel;
			
			// Add entries to the menu
            MenuEntries.Add(storyStartNewMenuEntry);
            MenuEntries.Add(storyContinueMenuEntry);
            // Level and challenge selection are added together under one test of
            // StoryPinProgressEasyArray[0][1], so they are either both present or both absent.
            if (StoryValues.StoryPinProgressEasyArray[0][1] != 0)
            {
                MenuEntries.Add(levelSelectMenuEntry);
                MenuEntries.Add(challengeSelectMenuEntry);
            }
            // Custom levels and Back are added whatever the progress, so Back is always last and
            // entry positions shift by two when the unlock test fails.
            MenuEntries.Add(customSelectMenuEntry);
			MenuEntries.Add(back);
		}


		#endregion

        void StartNewMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Starting a new campaign goes through the save-slot picker rather than straight into
            // play.
            ScreenManager.AddScreen(new StartNewStoryMenuScreen());
        }

		void ContinueMenuEntrySelected(object sender, PlayerIndexEventArgs e)
		{
            ScreenManager.AddScreen(new ContinueStoryMenuScreen());
		}

        void LevelSelectMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Only the Modes value passed differs between this handler and the two below.
            ScreenManager.AddScreen(new LevelSelectMenuScreen(LevelSelectMenuScreen.Modes.Story));
        }

        void ChallengeSelectMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new LevelSelectMenuScreen(LevelSelectMenuScreen.Modes.Challenge));
        }

        void CustomSelectMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.AddScreen(new LevelSelectMenuScreen(LevelSelectMenuScreen.Modes.Custom));
        }
	}
}
