using System;
using System.IO;
using System.Linq;
using System.Reflection;
using GameStateManagement;
using Microsoft.Xna.Framework.Input;
using World_Destroyers;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Job 5: a story mission, from its briefing to its result, and what it records.
    /// </summary>
    [Collection("Game")]
    public class StoryMissionTests
    {
        readonly GameFixture game;

        public StoryMissionTests(GameFixture game)
        {
            this.game = game;
        }

        [Fact]
        public void ClearedMissionSavesTheNextLevelAndItsMedalThenOpensTheNextBriefing()
        {
            string data = StorySteps.FreshSaveData();
            StorySteps.JoinAtMainMenu(game);
            StorySteps.SaveSlot(2, 1, Options.DifficultyModes.Genuine, 4, 5, 1000);

            StorySteps.ContinueSlot(game, 2);
            Assert.Equal(4, StorySteps.Level(game.Find<BriefingScreen>()));
            StorySteps.PageBriefingUntilMissionStarts(game);
            var mission = game.Find<StoryScreen>();
            Assert.NotEmpty(EnemyManager.EnemyList.Concat(EnemyManager.EnemiesToAddList));
            // Before play the file holds one ship per player against the mission.
            Assert.Equal("6", File.ReadAllLines(Path.Combine(data, "StorySaveFile2.txt"))[3]);

            StorySteps.DestroyAllEnemies();
            Assert.True(game.StepUntil(() => mission.CurrentGameState == StoryScreen.GameStates.LevelBeaten));
            game.Step(2);
            string[] slot = File.ReadAllLines(Path.Combine(data, "StorySaveFile2.txt"));
            Assert.Equal(new[] { "1", "Genuine", "5", "5" }, slot.Take(4));
            Assert.True(int.Parse(slot[4]) > 1000);
            // No ship lost on three lives is gold, which also gives the Relaxed and Challenging pins.
            Assert.Equal("3", File.ReadAllLines(Path.Combine(data, "LevelMedalFile1.txt"))[4]);
            Assert.Equal("3", File.ReadAllLines(Path.Combine(data, "LevelMedalFile0.txt"))[4]);
            Assert.Equal("1", File.ReadAllLines(Path.Combine(data, "PinFileRelaxed1.txt"))[4]);
            Assert.Equal("1", File.ReadAllLines(Path.Combine(data, "PinFileChallenging0.txt"))[4]);

            // "Press A" takes Enter once the cleared banner has run.
            Assert.True(game.StepUntil(() => StorySteps.Field<bool>(mission, "CanAdvance")));
            game.Press(mission, Keys.Enter);
            Assert.True(game.StepUntil(() => game.Top is BriefingScreen && game.Top.IsActive));
            Assert.Equal(5, StorySteps.Level(game.Find<BriefingScreen>()));
            StorySteps.QuitToMainMenu(game);
        }

        [Fact]
        public void WithTwoPlayersOnePressOnTheClearedMissionOpensTheNextBriefing()
        {
            StorySteps.FreshSaveData();
            StorySteps.JoinAtMainMenu(game);
            // A second player joins from the keyboard; every joined player reads that keyboard.
            ModeSteps.GiveKeyboardTo(game, "Player2");
            game.Press(game.Find<BackgroundMenuScreen>(), Keys.X);
            game.Step(2);
            Assert.Equal(2, Options.NumberOfPlayers);
            StorySteps.SaveSlot(3, 2, Options.DifficultyModes.Relaxed, 4, 0, 0);
            StorySteps.ContinueSlot(game, 3);
            var mission = StorySteps.SkipBriefing(game);
            StorySteps.DestroyAllEnemies();

            Assert.True(game.StepUntil(() => StorySteps.Field<bool>(mission, "CanAdvance")));
            game.Press(mission, Keys.Enter);
            Assert.True(game.StepUntil(() => game.Top is BriefingScreen && game.Top.IsActive));
            Assert.Equal(5, StorySteps.Level(game.Find<BriefingScreen>()));
            StorySteps.QuitToMainMenu(game);
            game.Press(game.Find<BackgroundMenuScreen>(), Keys.Y);
            game.Step(2);
            ModeSteps.GiveKeyboardTo(game, "Player1");
            Assert.Equal(1, Options.NumberOfPlayers);
        }

        [Fact]
        public void FailedMissionKeepsTheLevelAndOffersRetryOrTheMainMenu()
        {
            string data = StorySteps.FreshSaveData();
            StorySteps.JoinAtMainMenu(game);
            StorySteps.SaveSlot(0, 1, Options.DifficultyModes.Relaxed, 3, 2, 0);
            StorySteps.ContinueSlot(game, 0);
            var mission = StorySteps.SkipBriefing(game);

            // Every ship is lost: the player dies with no spawn left.
            foreach (Player player in PlayerManager.PlayerList.Where(p => p != null))
            {
                player.Lives = 0;
                player.PlayerKilled(false);
            }
            Assert.True(game.StepUntil(() => mission.CurrentGameState == StoryScreen.GameStates.GameOver));
            game.Step(2);
            Assert.Equal(new[] { "1", "Relaxed", "3", "3" }, File.ReadAllLines(Path.Combine(data, "StorySaveFile0.txt")).Take(4));

            // A retries the same mission.
            Assert.True(game.StepUntil(() => StorySteps.Field<bool>(mission, "CanQuit")));
            game.Press(mission, Keys.Enter);
            Assert.True(game.StepUntil(() => game.Top is StoryScreen && game.Top != mission && game.Top.IsActive));
            mission = (StoryScreen)game.Top;
            game.Step(2);
            foreach (Player player in PlayerManager.PlayerList.Where(p => p != null))
            {
                player.Lives = 0;
                player.PlayerKilled(false);
            }
            Assert.True(game.StepUntil(() => mission.CurrentGameState == StoryScreen.GameStates.GameOver));

            // B goes back to the main menu.
            Assert.True(game.StepUntil(() => StorySteps.Field<bool>(mission, "CanQuit")));
            game.Press(mission, Keys.Back);
            Assert.True(game.StepUntil(() => game.Top is MainMenuScreen && game.Top.IsActive));
        }

        [Fact]
        public void RaceAndMineMissionsHandOverToTheirOwnScreens()
        {
            StorySteps.FreshSaveData();
            StorySteps.JoinAtMainMenu(game);
            StorySteps.SaveSlot(1, 1, Options.DifficultyModes.Relaxed, 6, 0, 0);
            StorySteps.ContinueSlot(game, 1);
            game.Press(game.Top, Keys.Y);
            Assert.True(game.StepUntil(() => game.Top is RaceScreen && game.Top.IsActive));
            StorySteps.QuitToMainMenu(game);

            StorySteps.SaveSlot(1, 1, Options.DifficultyModes.Relaxed, 11, 0, 0);
            StorySteps.ContinueSlot(game, 1);
            game.Press(game.Top, Keys.Y);
            Assert.True(game.StepUntil(() => game.Top is MineScreen && game.Top.IsActive));
            StorySteps.QuitToMainMenu(game);
        }
    }

    /// <summary>
    /// The medal and pin rules StoryManager.CheckMedalProgress applies when a mission is cleared.
    /// </summary>
    public class MedalRuleTests
    {
        [Fact]
        public void BonusMissionMedalsFollowTheirTimeAndMineThresholds()
        {
            string data = StorySteps.FreshSaveData();
            Options.CurrentDifficulty = Options.DifficultyModes.Genuine;
            Options.NumberOfPlayers = 2;
            var race = new StoryManager();
            race.Initialize(6);
            // Mission 6: gold up to 25 s, silver up to 30 s.
            Assert.Equal(3, race.CheckMedalProgress(6, 25000, 0));
            Assert.Equal(2, race.CheckMedalProgress(6, 25001, 0));
            Assert.Equal(1, race.CheckMedalProgress(6, 30001, 0));
            // The best medal is the one kept.
            Assert.Equal("3", File.ReadAllLines(Path.Combine(data, "LevelMedalFile2.txt"))[6]);

            // Mission 11: mines per player, rounded up; gold from 10, silver from 6.
            var mines = new StoryManager();
            mines.Initialize(11);
            Assert.Equal(3, mines.CheckMedalProgress(11, -1, 19));
            Assert.Equal(2, mines.CheckMedalProgress(11, -1, 11));
            Assert.Equal(1, mines.CheckMedalProgress(11, -1, 10));
        }

        [Fact]
        public void ClearOutsideGenuineGivesEveryPinUpToItsDifficulty()
        {
            string data = StorySteps.FreshSaveData();
            Options.CurrentDifficulty = Options.DifficultyModes.Destructive;
            Options.NumberOfPlayers = 1;
            var mission = new StoryManager();
            mission.Initialize(3);

            Assert.Equal(1, mission.CheckMedalProgress(3, -1, 0));
            Assert.Equal("1", File.ReadAllLines(Path.Combine(data, "PinFileRelaxed1.txt"))[3]);
            Assert.Equal("1", File.ReadAllLines(Path.Combine(data, "PinFileChallenging0.txt"))[3]);
            Assert.Equal("1", File.ReadAllLines(Path.Combine(data, "PinFileDestructive1.txt"))[3]);
            Assert.Equal("0", File.ReadAllLines(Path.Combine(data, "PinFileCatastrophic1.txt"))[3]);
            // Destructive also counts as a bronze medal.
            Assert.Equal("1", File.ReadAllLines(Path.Combine(data, "LevelMedalFile1.txt"))[3]);
        }
    }

    /// <summary>
    /// The steps the story tests share. They go through the game's own menus and screens.
    /// </summary>
    static class StorySteps
    {
        /// <summary>
        /// A fresh data folder with the default tables, read the way the splash screen reads it.
        /// Returns the folder the game saves into.
        /// </summary>
        public static string FreshSaveData()
        {
            string folder = TestData.UseFreshDataFolder();
            HighScoreManager.Initialize();
            StoryValues.InitializeMedalPinArrays();
            FileIO.LoadDeathScores();
            FileIO.LoadMedalProgress();
            FileIO.LoadPinProgress();
            FileIO.LoadAllStorySaveFiles();
            return Path.Combine(folder, "WorldDestroyers\\Data");
        }

        /// <summary>
        /// The main menu, with Player 1 joined on the keyboard.
        /// </summary>
        public static void JoinAtMainMenu(GameFixture game)
        {
            game.ReachMainMenu();
            if (!PlayerManager.PlayersCheckedIn[0])
            {
                game.Press(game.Find<BackgroundMenuScreen>(), Keys.X);
                game.Step(2);
            }
            Assert.Equal(1, Options.NumberOfPlayers);
        }

        /// <summary>
        /// Writes a story slot through FileIO, as a campaign played so far would have.
        /// </summary>
        public static void SaveSlot(int slot, int players, Options.DifficultyModes difficulty, int level, int deaths, int playTime)
        {
            StoryValues.CurrentStoryNumPlayers = players;
            StoryValues.CurrentStoryDifficulty = difficulty;
            StoryValues.CurrentStoryLevel = level;
            StoryValues.CurrentStoryDeaths = deaths;
            StoryValues.CurrentStoryPlayTime = playTime;
            FileIO.SaveStorySaveFile(slot);
        }

        /// <summary>
        /// Selects the entry whose text starts with the given words, pressing Down from the top.
        /// </summary>
        public static void Choose(GameFixture game, string entry)
        {
            var menu = (MenuScreen)game.Top;
            var entries = Field<System.Collections.Generic.List<MenuEntry>>(menu, "menuEntries");
            int index = entries.FindIndex(e => e.Text.StartsWith(entry));
            Assert.True(index >= 0, entry + " is not listed");
            while (Field<int>(menu, "selectedEntry") != index)
            {
                game.Press(menu, Keys.Down);
                game.Step(1);
            }
            game.Press(menu, Keys.Enter);
            game.Step(1);
        }

        /// <summary>
        /// Main menu, Story, Continue Campaign, the slot, and "Continue Story?" accepted: waits
        /// for the saved level's briefing.
        /// </summary>
        public static void ContinueSlot(GameFixture game, int slot)
        {
            OpenSlotList<ContinueStoryMenuScreen>(game, "Continue Campaign", slot);
            Assert.Contains("Continue Story?", Message(game.Top));
            game.Press(game.Top, Keys.Enter);
            Assert.True(game.StepUntil(() => game.Top is BriefingScreen && game.Top.IsActive));
        }

        /// <summary>
        /// Main menu, Story, then the given slot list and the slot picked in it.
        /// </summary>
        public static void OpenSlotList<T>(GameFixture game, string storyEntry, int slot) where T : MenuScreen
        {
            Assert.True(game.Top is MainMenuScreen);
            Choose(game, "Story");
            Assert.True(game.StepUntil(() => game.Top is StoryModeMenuScreen && game.Top.IsActive));
            Choose(game, storyEntry);
            Assert.True(game.StepUntil(() => game.Top is T && game.Top.IsActive));
            Choose(game, "Savefile " + (slot + 1));
        }

        /// <summary>
        /// Y on the briefing skips it: waits for the mission and lets it run two frames.
        /// </summary>
        public static StoryScreen SkipBriefing(GameFixture game)
        {
            game.Press(game.Top, Keys.Y);
            Assert.True(game.StepUntil(() => game.Top is StoryScreen && game.Top.IsActive));
            var mission = (StoryScreen)game.Top;
            game.Step(2);
            return mission;
        }

        /// <summary>
        /// Turns the briefing's pages with Enter until it launches the mission.
        /// </summary>
        public static void PageBriefingUntilMissionStarts(GameFixture game)
        {
            var briefing = game.Find<BriefingScreen>();
            Assert.True(game.StepUntil(() =>
            {
                if (game.Find<BriefingScreen>() == briefing && briefing.IsActive && game.Top == briefing)
                {
                    game.Press(briefing, Keys.Enter);
                }
                return game.Top is StoryScreen && game.Top.IsActive;
            }, 3000, () => game.Step(10)));
            game.Step(2);
        }

        /// <summary>
        /// Stands in for the player shooting down every enemy of the mission, those still to come
        /// (and their warning effects) included.
        /// </summary>
        public static void DestroyAllEnemies()
        {
            EnemyManager.EnemyList.Clear();
            EnemyManager.EnemiesToAddList.Clear();
            EffectsManager.EffectsList.Clear();
            EffectsManager.EffectsToAddList.Clear();
        }

        /// <summary>
        /// Escape on the game screen, then the pause menu's last entry, Quit Game, and its
        /// confirmation: back to the main menu.
        /// </summary>
        public static void QuitToMainMenu(GameFixture game)
        {
            var screen = game.Top;
            game.Press(screen, Keys.Escape);
            Assert.True(game.StepUntil(() => game.Top is PauseMenuScreen && game.Top.IsActive));
            game.Press(game.Top, Keys.Up);
            game.Press(game.Top, Keys.Enter);
            game.Step(1);
            Assert.Contains("quit", Message(game.Top));
            game.Press(game.Top, Keys.Enter);
            Assert.True(game.StepUntil(() => game.Top is MainMenuScreen && game.Top.IsActive));
        }

        /// <summary>
        /// Escape on each menu until the main menu is back on top.
        /// </summary>
        public static void BackToMainMenu(GameFixture game)
        {
            for (int i = 0; i < 6 && !(game.Top is MainMenuScreen); i++)
            {
                var menu = game.Top;
                game.Press(menu, Keys.Escape);
                Assert.True(game.StepUntil(() => game.Top != menu && game.Top.IsActive));
            }
            Assert.IsType<MainMenuScreen>(game.Top);
        }

        /// <summary>
        /// The level a briefing was opened for.
        /// </summary>
        public static int Level(BriefingScreen briefing)
        {
            return Field<int>(briefing, "currentLevel");
        }

        /// <summary>
        /// The text of the message box on top.
        /// </summary>
        public static string Message(GameScreen box)
        {
            Assert.IsType<MessageBoxScreen>(box);
            return Field<string>(box, "Message");
        }

        public static T Field<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null)
                {
                    return (T)field.GetValue(owner);
                }
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }
    }
}
