/*
 * Runs a timed mine-collection round: one goal sits at a screen corner for each occupied player
 * slot, mines fade in as preview animations and become enemy mines once fully opaque, and any
 * active mine within 200 units of a goal is switched off and scored to that goal's player.
 * Activate loads content and initializes the shared static managers; PlayerManager must be
 * initialized before InitializeMineSweep reads its player list. Update, Draw and HandleInput each
 * switch on the same Starting, Playing, GameOver state. At game over, scoring, medal and
 * achievement checks run once, and after a delay a button press continues, replays or returns to
 * the menu.
 */
using System;
using GameStateManagement;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Collections.Generic;

namespace World_Destroyers
{
    /// <summary>
    /// A player's collection zone: where it is drawn and tested, its tint, and the player slot that
    /// scores when a mine reaches it.
    /// </summary>
    public struct Goal
    {
        public Vector2 Position;
        public Color GoalColor;
        /// <summary>
        /// Index into PlayerManager.PlayerList; UpdateMineSweep increments MineScore on that
        /// player.
        /// </summary>
        public int GoalIndex;

        public Goal(Vector2 position, Color color, int index)
        {
            Position = position;
            GoalColor = color;
            GoalIndex = index;
        }
    }

    public class MineScreen : GameScreen
    {
        /// <summary>
        /// States only move forward: Starting becomes Playing when the countdown ends, and Playing
        /// becomes GameOver when the round timer runs out.
        /// </summary>
        public enum GameStates
        {
            Starting,
            Playing,
            GameOver
        }

        #region Variables

        ContentManager content;
        SpriteFont gameFont;
        /// <summary>
        /// Index 0 holds the "1" digit and index 2 holds the "3" digit, so DrawCountDown shows
        /// index 2 first and index 0 last.
        /// </summary>
        Texture2D[] countDown = new Texture2D[3];
        SpriteFont textFont;
        Texture2D shipsLostFrameTexture;
        InstructionManager InstructionManager1;
        StoryManager StoryManager1;
        
        /// <summary>
        /// Positive values are story levels with their own briefing. Zero or below counts as a new
        /// game and uses briefing 11. Negative values take the replay and menu branch at game over,
        /// and only the first scoreboard entry is counted.
        /// </summary>
        int currentLevel;
        public bool isNewGame;
        /// <summary>
        /// 0 spawns mines at random in a timed 60 second round; 1 lays a 4 by 7 grid that refills
        /// when cleared, over 90 seconds.
        /// </summary>
        int mineLevelToLoad;

        float pauseAlpha;
        InputAction pauseAction;
        public GameStates CurrentGameState = new GameStates();
        public float GameStartTimer;
        /// <summary>
        /// Starting ends when the timer reaches 1000, so the countdown phase lasts about 4 seconds.
        /// Digits appear only below 4000.
        /// </summary>
        const float GameStartInterval = 4999;
        public float GameOverTimer;
        public float GameOverInterval;
        /// <summary>
        /// Set once GameOverTimer runs out; gates both the end-of-round prompts and the
        /// continue/replay input.
        /// </summary>
        public bool CanQuit;
        /// <summary>
        /// Milliseconds until the next countdown alarm sound; it starts at 1000, so the first alarm
        /// plays about one second in.
        /// </summary>
        float countdownTimer;

        Texture2D GoalTexture;
        /// <summary>
        /// Indexed by player slot in InitializeMineSweep, so slots 0 to 3 map to the four corners
        /// of a 1920 by 1080 layout.
        /// </summary>
        Vector2[] GoalPositions = new Vector2[] { new Vector2(0, 0),
            new Vector2(1920, 0), 
            new Vector2(0, 1080), 
            new Vector2(1920, 1080) }; 
        List<Goal> GoalList = new List<Goal>();

        Texture2D MineTexture;
        /// <summary>
        /// Mines still fading in, not yet enemies. They count toward the spawn cap so a fading mine
        /// is not double-spawned.
        /// </summary>
        List<Animation> PreviewMineList = new List<Animation>();
        /// <summary>
        /// Stays -1 until the game-over check; values 1 to 3 set the death cost per player in
        /// CheckSaveStoryFile and DrawDeathCount.
        /// </summary>
        int medalEarned = -1;

        /// <summary>
        /// Ensures the scoreboard, medal and achievement checks in GameOver run on one frame only.
        /// </summary>
        bool checkIfHighScoreSet;
        float mineSweepRoundTimer;
        Random random = new Random();
        /// <summary>
        /// Filled by AddUpMinesCollected at game over and then read by DrawRoundOverText on every
        /// later frame.
        /// </summary>
        int MinesGatheredTotal;
        /// <summary>
        /// Counts down between random spawns; AddPreviewMine resets it to MineDeployInterval after
        /// every spawn.
        /// </summary>
        float MineDeployTimer;
        float MineDeployInterval;
        /// <summary>
        /// -1 means no winner is drawn; at game over it takes the return value of
        /// ScoreBoardManager.Update.
        /// </summary>
        int winningPlayerIndex;

        #endregion

        #region Initialization

        /// <summary>
        /// The global mode and thrust options are set here, so they already hold when Activate
        /// initializes the managers.
        /// </summary>
        public MineScreen(int level, int mineLevel)
        {
            ScreenName = "MineScreen";
            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
            pauseAction = new InputAction(new Buttons[] { Buttons.Start, Buttons.Back }, new Keys[] { Keys.Escape }, true);
            mineLevelToLoad = mineLevel;
            currentLevel = level;
            Options.CurrentGameMode = Options.GameModes.MineSweep;
            Options.isReverseThrustAllowed = true;
        }

        /// <summary>
        /// Everything runs only on a fresh activation; a preserved instance keeps its loaded
        /// content and round state.
        /// </summary>
        public override void Activate(bool instancePreserved)
        {
            if (!instancePreserved)
            {
                if (content == null)
                { content = new ContentManager(ScreenManager.Game.Services, "Content"); }

                AudioManager.StopAllSounds();
                AudioManager.PlayLevelMusic(currentLevel);

                GoalTexture = content.Load<Texture2D>("Textures/Game/Hill3");
                MineTexture = content.Load<Texture2D>("Textures/Enemy/droneAnimation3");
                gameFont = content.Load<SpriteFont>("Fonts/menufont");
                textFont = content.Load<SpriteFont>("Fonts/textfont");
                shipsLostFrameTexture = content.Load<Texture2D>("Textures/MenuFrames/shipsLostFrame");
                InstructionManager1 = new InstructionManager(currentLevel);
                StoryManager1 = new StoryManager();

                countDown[0] = content.Load<Texture2D>("Textures/Game/1");
                countDown[1] = content.Load<Texture2D>("Textures/Game/2");
                countDown[2] = content.Load<Texture2D>("Textures/Game/3");
                countdownTimer = 1000;

                // All LoadContent calls come before the Initialize calls, so each manager has its
                // textures before it sets up state.
                PlayerManager.LoadContent(content, true);
                InstructionManager1.LoadContent(content, false, false);
                EnemyManager.LoadContent(content);
                WeaponsManager.LoadContent(content);
                ScoreBoardManager.LoadContent(content);
                PowerUpManager.LoadContent(content);
                EffectsManager.LoadContent(content);
                BackgroundManager.LoadContent(content);
                ParticleEffectManager.LoadContent(content);
                StoryManager1.LoadContent(content);
                
                // Level 0 and negative levels both count as a new game for
                // PlayerManager.Initialize.
                if (currentLevel > 0)
                { isNewGame = false; }
                else isNewGame = true;
                
                // Must run before InitializeMineSweep, which builds goals from the player slots
                // this fills.
                PlayerManager.Initialize(isNewGame);
                InstructionManager1.Initialize();
                EnemyManager.Initialize();
                WeaponsManager.Initialize();
                ScoreBoardManager.Initialize();
                ScoreBoardManager.InitializeStoryMode();
                PowerUpManager.Initialize();
                EffectsManager.Initialize();
                BackgroundManager.Initialize(currentLevel);
                ParticleEffectManager.Initialize();

                StoryManager1.Initialize(currentLevel, null);
                // Comes after PlayerManager.Initialize so the mine-sweep settings are not
                // overwritten by the default setup.
                PlayerManager.SetPlayerValuesMineSweep();
              
                if (currentLevel > 0)
                {
                    InstructionManager1.InitializeBriefingDisplay(currentLevel);
                }

                //All boss and custom levels have a special method to call
                else InstructionManager1.InitializeBriefingDisplay(11);

                InitializeMineSweep(mineLevelToLoad);

                // Starts the 4999 ms countdown and prepares the 2000 ms delay before game-over
                // input is accepted.
                GameStartTimer = GameStartInterval;
                GameOverInterval = 2000;
                GameOverTimer = GameOverInterval;
                CanQuit = false;
                CurrentGameState = GameStates.Starting;
                Options.CurrentWallMode = Options.WallModes.Neutral;
                // XNA resets its timing here, so the time spent loading does not arrive as one
                // large elapsed value on the first Update.
                ScreenManager.Game.ResetElapsedTime();
            }
        }

        public override void Deactivate()
        {
            base.Deactivate();
        }

        /// <summary>
        /// Releases everything loaded through this screen's own ContentManager; the managers'
        /// textures came from it too.
        /// </summary>
        public override void Unload()
        {
            AudioManager.ClearCurrentlyPlaying();
            content.Unload();
        }

        #endregion

        #region Update and Drawing
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Passes false for coveredByOtherScreen, so the pause menu does not transition this
            // screen off; pauseAlpha handles the dimming instead.
            base.Update(gameTime, otherScreenHasFocus, false);

            // Gradually fade in or out depending on whether we are covered by the pause screen.
            if (coveredByOtherScreen)
            { pauseAlpha = Math.Min(pauseAlpha + 1f / 8, 1); }
            else pauseAlpha = Math.Max(pauseAlpha - 1f / 8, 0);

            // Game logic advances only while the screen has focus, so timers freeze while the
            // pause menu is open.
            if (IsActive)
            {
                switch (CurrentGameState)
                {
                    case GameStates.Starting:
                        // ElapsedGameTime.Milliseconds is the millisecond part of the frame time,
                        // which suits frames under one second.
                        GameStartTimer -= gameTime.ElapsedGameTime.Milliseconds;
                        if (GameStartTimer <= 1000)
                        { CurrentGameState = GameStates.Playing; }

                        // Collisions, power-ups and particles are not updated during the
                        // countdown, so nothing can be hit or collected yet.
                        InstructionManager1.UpdateTipText(gameTime);
                        PlayerManager.Update(gameTime);
                        EnemyManager.Update(gameTime, false);
                        WeaponsManager.Update(gameTime);
                        EffectsManager.Update(gameTime, false);
                        BackgroundManager.Update(gameTime);
                        ScoreBoardManager.Update(gameTime);
                        break;

                    case GameStates.Playing:
                        InstructionManager1.UpdateTipText(gameTime);
                        PlayerManager.Update(gameTime);
                        EnemyManager.Update(gameTime, false);
                        PowerUpManager.Update(gameTime, false);
                        WeaponsManager.Update(gameTime);
                        CollisionManager.Update(gameTime);
                        ParticleEffectManager.Update(gameTime);
                        EffectsManager.Update(gameTime, false);
                        BackgroundManager.Update(gameTime);
                        ScoreBoardManager.Update(gameTime);
                        // Runs after the managers, so mines enter the enemy list and are scored
                        // against goals once per frame.
                        UpdateMineSweep(gameTime);

                        // Resetting GameOverTimer here restarts the 2000 ms wait before CanQuit is
                        // set.
                        if (mineSweepRoundTimer <= 0)
                        {
                            CurrentGameState = GameStates.GameOver;
                            GameOverTimer = GameOverInterval;
                        }

                        break;

                    case GameStates.GameOver:
                        StoryManager1.isLevelComplete = true;
                        StoryManager1.Update(gameTime, false);
                        BackgroundManager.Update(gameTime);

                        GameOverTimer -= gameTime.ElapsedGameTime.Milliseconds;
                        // ScoreBoardManager.Update runs only on this one frame in GameOver. Its
                        // return value is the winner, and the mine total feeds the medal check.
                        if (!checkIfHighScoreSet)
                        {
                            winningPlayerIndex = ScoreBoardManager.Update(gameTime);
                            medalEarned = StoryManager1.CheckMedalProgress(currentLevel, 0, AddUpMinesCollected());
                            checkIfHighScoreSet = true;

                            AchievementManager.AchievementTracker();
                        }

                        if (GameOverTimer <= 0)
                        { CanQuit = true; }

                        break;
                }
            }
        }

        /// <summary>
        /// Pause is checked in every state; the rest of the input is used only in Playing and
        /// GameOver.
        /// </summary>
        public override void HandleInput(GameTime gameTime, InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // Look up inputs for the first player.
            int playerIndex = 0;

            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            // Only slot 0's gamepad is checked for disconnection; keyboard-only play never pauses
            // because GamePadWasConnected stays false.
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

            // The game pauses either if the user presses the pause button, or if
            // they unplug the active gamepad. This requires us to keep track of
            // whether a gamepad was ever plugged in, because we don't want to pause
            // on PC if they are playing with a keyboard and have no gamepad at all!
            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                       input.GamePadWasConnected[playerIndex];

            PlayerIndex player;
            if (pauseAction.Evaluate(input, ControllingPlayer, out player) ||
                gamePadDisconnected)
            {
                ScreenManager.AddScreen(new PauseMenuScreen(currentLevel, mineLevelToLoad, false, false, false, false, true, false, null, null), ControllingPlayer);
            }

            switch (CurrentGameState)
            {
                case GameStates.Playing:

                // Walks the player slots and skips empty ones. Every player receives keyboard and
                // mouse state from index 0 but their own gamepad state.
                for (int i = PlayerManager.PlayerList.Count - 1; i >= 0; i--)
                {
                    if (PlayerManager.PlayerList[i] != null)
                    {
                        PlayerManager.PlayerList[i].HandleControllerInput(input.CurrentGamePadStates[i], input.LastGamePadStates[i], input.CurrentKeyboardStates[0], input.LastKeyboardStates[0], input.CurrentMouseState, input.LastMouseState, gameTime, PlayerManager.StartPosition[i], PlayerManager.StartRotation[i]);
                        WeaponsManager.HandleControllerInput(input.CurrentGamePadStates[i], input.LastGamePadStates[i], input.CurrentKeyboardStates[0], input.LastKeyboardStates[0], input.CurrentMouseState, input.LastMouseState, PlayerManager.PlayerList[i], gameTime);
                    }
                }
                break;

                case GameStates.GameOver:

                    // Until the 2000 ms delay passes, A and B presses are ignored.
                    if (CanQuit)
                    {
                        for (int i = PlayerManager.PlayerList.Count - 1; i >= 0; i--)
                        {
                            if (PlayerManager.PlayerList[i] != null)
                            {
                                // Zero and positive levels continue the campaign; negative levels
                                // offer replay or return to the menu.
                                if (currentLevel >= 0)
                                {
                                    if (PlayerManager.PlayerList[i].HandleIsAPressed(input.CurrentGamePadStates[i], input.LastGamePadStates[i], input.CurrentKeyboardStates[0], input.LastKeyboardStates[0]))
                                    {
                                        // Saving happens before currentLevel is incremented, and
                                        // the briefing for the next level is loaded.
                                        CheckSaveStoryFile();
                                        currentLevel++;
                                        LoadingScreen.Load(ScreenManager, true, null, new BriefingScreen(currentLevel, null));
                                        // Returning at once stops a second player's press in the
                                        // same frame from starting another load.
                                        return;
                                    }
                                    else if (PlayerManager.PlayerList[i].HandleIsBPressed(input.CurrentGamePadStates[i], input.LastGamePadStates[i], input.CurrentKeyboardStates[0], input.LastKeyboardStates[0]))
                                    {
                                        // Replays the same level and mine layout with a fresh
                                        // screen, which runs Activate from scratch.
                                        LoadingScreen.Load(ScreenManager, true, null, new MineScreen(currentLevel, mineLevelToLoad));
                                        return;
                                    }
                                }
                                else
                                {
                                    if (PlayerManager.PlayerList[i].HandleIsAPressed(input.CurrentGamePadStates[i], input.LastGamePadStates[i], input.CurrentKeyboardStates[0], input.LastKeyboardStates[0]))
                                    {
                                        LoadingScreen.Load(ScreenManager, true, null, new MineScreen(-1, mineLevelToLoad));
                                        return;
                                    }
                                    else if (PlayerManager.PlayerList[i].HandleIsBPressed(input.CurrentGamePadStates[i], input.LastGamePadStates[i], input.CurrentKeyboardStates[0], input.LastKeyboardStates[0]))
                                    {
                                        LoadingScreen.Load(ScreenManager, true, null, new BackgroundMenuScreen(), new MainMenuScreen());
                                        return;
                                    }
                                }
                            }
                        }
                    }

                    break;
            }
        }

        public override void Draw(GameTime gameTime)
        {
            var graphics = ScreenManager.GraphicsDevice;
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.Black, 0, 0);
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;

            // BackToFront sorting orders sprites by layer depth, not call order: goals at 0.9 sit
            // behind the countdown at 0.05 and the timer at 0.001.
            spriteBatch.Begin(SpriteSortMode.BackToFront, null, null, null, null, null, ScreenManager.Scale);

            AchievementManager.DrawEarnedAchievements(spriteBatch, gameTime);

            switch (CurrentGameState)
            {
                case GameStates.Starting:
                    DrawCountDown(spriteBatch, gameTime);
                    DrawMineSweepObjects(spriteBatch);
                    InstructionManager1.DrawTipText(spriteBatch);
                    PlayerManager.Draw(spriteBatch);
                    EnemyManager.Draw(spriteBatch);
                    EffectsManager.Draw(spriteBatch);
                    BackgroundManager.Draw(spriteBatch);
                    ScoreBoardManager.Draw(spriteBatch, false);
                    break;

                case GameStates.Playing:
                    DrawRoundTimer(spriteBatch);
                    DrawMineSweepObjects(spriteBatch);
                    InstructionManager1.DrawTipText(spriteBatch);
                    PowerUpManager.Draw(spriteBatch);
                    ParticleEffectManager.Draw(spriteBatch);
                    WeaponsManager.Draw(spriteBatch);
                    PlayerManager.Draw(spriteBatch);
                    EnemyManager.Draw(spriteBatch);
                    EffectsManager.Draw(spriteBatch);
                    BackgroundManager.Draw(spriteBatch);
                    ScoreBoardManager.Draw(spriteBatch, false);
                    break;

                case GameStates.GameOver:
                    DrawDeathCount(spriteBatch);
                    DrawRoundTimer(spriteBatch);
                    DrawMineSweepObjects(spriteBatch);                 
                    // MinesGatheredTotal and winningPlayerIndex were set by Update's game-over
                    // step before the first GameOver frame is drawn.
                    DrawRoundOverText(spriteBatch);

                    if (CanQuit)
                    { DrawGameOverMessages(spriteBatch); }

                    StoryManager1.Draw(spriteBatch, true);
                    ParticleEffectManager.Draw(spriteBatch);
                    PlayerManager.Draw(spriteBatch);
                    EnemyManager.Draw(spriteBatch);
                    EffectsManager.Draw(spriteBatch);
                    BackgroundManager.Draw(spriteBatch);
                    ScoreBoardManager.Draw(spriteBatch, false);

                    break;
            }

            spriteBatch.End();

            // If the game is transitioning between screens, fade it out.
            if (TransitionPosition > 0 || pauseAlpha > 0)
            {
                // With the transition done and the pause menu fully up (pauseAlpha 1), this gives
                // Lerp(0, 1, 0.5) = 0.5, half darkened.
                float alpha = MathHelper.Lerp(1f - TransitionAlpha, 1f, pauseAlpha / 2);
                ScreenManager.FadeBackBufferToBlack(alpha);
            }
        }

        /// <summary>
        /// In story mode, deducts a medal-based death cost from the saved death count, sets the
        /// next story level and writes the save file.
        /// </summary>
        void CheckSaveStoryFile()
        {
            if (StoryValues.IsPlayingStoryFile)
            {
                int deathCost = 0;

                // A medal of 1 to 3 costs that many deaths. The initial -1 or any other value
                // deducts nothing.
                if (medalEarned == 3)
                { deathCost = 3; }
                else if (medalEarned == 2)
                { deathCost = 2; }
                else if (medalEarned == 1)
                { deathCost = 1; }

                // The cost scales with the number of players; for example, medal 2 with 2 players
                // removes 4 deaths.
                deathCost = deathCost * Options.NumberOfPlayers;

                int totalDeaths = StoryValues.CurrentStoryDeaths;
                StoryValues.CurrentStoryDeaths -= deathCost;
                // The saved level is taken from StoryManager1, not from currentLevel.
                StoryValues.CurrentStoryLevel = StoryManager1.CurrentLevel + 1;

                FileIO.SaveStorySaveFile(StoryValues.CurrentSaveFileUsed, false);
            }
        }

        /// <summary>
        /// Shows the same deduction that CheckSaveStoryFile will apply, without changing
        /// StoryValues; both cost formulas must stay in step.
        /// </summary>
        void DrawDeathCount(SpriteBatch spriteBatch)
        {
            if (StoryValues.IsPlayingStoryFile)
            {
                int deathCost = 0;

                if (medalEarned == 3)
                { deathCost = 3; }
                else if (medalEarned == 2)
                { deathCost = 2; }
                else if (medalEarned == 1)
                { deathCost = 1; }

                deathCost = deathCost * Options.NumberOfPlayers;

                int totalDeaths = StoryValues.CurrentStoryDeaths - deathCost;

                spriteBatch.Draw(shipsLostFrameTexture, new Vector2(5, 495), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.001f);
                // Three rows line up with the labels; for example, 10 deaths and a cost of 4 print
                // 10, -4 and 6.
                string shipsLostNumbers = StoryValues.CurrentStoryDeaths.ToString() + "\n-" + deathCost.ToString() + "\n" + totalDeaths.ToString();
                spriteBatch.DrawString(textFont, "Ships Lost: \nThis Mission: \nTotal:", new Vector2(20, 500), Color.Aqua, 0, Vector2.Zero, 1.2f, SpriteEffects.None, 0);
                spriteBatch.DrawString(textFont, shipsLostNumbers, new Vector2(280, 500), Color.Aqua, 0, Vector2.Zero, 1.2f, SpriteEffects.None, 0);
            }
        }

        /// <summary>
        /// Campaign levels (zero or above) sum every scoreboard entry into one co-op total;
        /// negative levels use only the first entry. The result is also stored in the field for
        /// DrawRoundOverText.
        /// </summary>
        int AddUpMinesCollected()
        {
            if (currentLevel >= 0)
            {
                MinesGatheredTotal = 0;
                for (int i = 0; i < ScoreBoardManager.ScoresList.Length; i++)
                {
                    MinesGatheredTotal += ScoreBoardManager.ScoresList[i].MineScore;
                }
            }
            else MinesGatheredTotal = ScoreBoardManager.ScoresList[0].MineScore;

            return MinesGatheredTotal;
        }

        void DrawRoundOverText(SpriteBatch spriteBatch)
        {
            if (currentLevel >= 0)
            {
                string msg = "You disarmed a total of " + MinesGatheredTotal + " enemy mines!";
                spriteBatch.DrawString(gameFont, msg, new Vector2(500, 300), Color.White, 0, Vector2.Zero, 1.4f, SpriteEffects.None, 0);
            }
            else
            {
                // Nothing is drawn when the scoreboard reported no winner (-1).
                if (winningPlayerIndex >= 0)
                {
                    string winningPlayerName = PlayerManager.PlayerList[winningPlayerIndex].PlayerName;
                    string winnerMsg = "Wins!";

                    // The origin is set to half the measured width, so the name is centered on x =
                    // 960.
                    spriteBatch.DrawString(gameFont, winningPlayerName, new Vector2(960, 300), PlayerManager.PlayerList[winningPlayerIndex].PlayerColor, 0, new Vector2(gameFont.MeasureString(winningPlayerName).X / 2, 0), 2, SpriteEffects.None, 0.1f);
                    spriteBatch.DrawString(gameFont, winnerMsg, new Vector2(960, 350), Color.White, 0, new Vector2(gameFont.MeasureString(winnerMsg).X / 2, 0), 1.5f, SpriteEffects.None, 0.1f);
                }
            }
        }

        void DrawRoundTimer(SpriteBatch spriteBatch)
        {
            Color timerColor = Color.White;
            // Turns red below 11 seconds, so the last ten shown values are red.
            if (mineSweepRoundTimer < 11000){ timerColor = Color.Red; }

            float time = mineSweepRoundTimer / 1000;
            // The "##" format rounds to whole seconds with no forced digits; for example, 10400 ms
            // gives 10.4, shown as "10". Values under 0.5 print nothing.
            string timer = time.ToString("##");

            spriteBatch.DrawString(gameFont, timer, new Vector2(910, 20), timerColor, 0, Vector2.Zero, 2, SpriteEffects.None, 0.001f); 

        }

        void DrawMineSweepObjects(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < GoalList.Count; i++)
            {
                // Origin (100, 100) with scale 2 centers the goal sprite on its corner position,
                // which is also the point UpdateMineSweep measures distance from.
                spriteBatch.Draw(GoalTexture, GoalList[i].Position, null, GoalList[i].GoalColor, 0, new Vector2(100, 100), 2, SpriteEffects.None, 0.9f);               
            }

            foreach (Animation mine in PreviewMineList)
            { mine.Draw(spriteBatch); }
        }

        void DrawGameOverMessages(SpriteBatch spriteBatch)
        {
            if (currentLevel >= 0)
            {
                spriteBatch.DrawString(gameFont, Info.ContinueToNextMissionString, new Vector2(960, 940), Color.White, 0, new Vector2(gameFont.MeasureString(Info.ContinueToNextMissionString).X / 2, 0), 1.5f, SpriteEffects.None, 0.1f);
                spriteBatch.DrawString(gameFont, Info.ReplayLevelStringB, new Vector2(960, 980), Color.White, 0, new Vector2(gameFont.MeasureString(Info.ReplayLevelStringB).X / 2, 0), 1.5f, SpriteEffects.None, 0.1f);
            }
            else
            {
                spriteBatch.DrawString(gameFont, Info.ReplayLevelStringA, new Vector2(960, 940), Color.White, 0, new Vector2(gameFont.MeasureString(Info.ReplayLevelStringA).X / 2, 0), 1.5f, SpriteEffects.None, 0.1f);
                spriteBatch.DrawString(gameFont, Info.BackToMenuString, new Vector2(960, 980), Color.White, 0, new Vector2(gameFont.MeasureString(Info.BackToMenuString).X / 2, 0), 1.5f, SpriteEffects.None, 0.1f);
            }
        }

        /// <summary>
        /// Plays an alarm about once per second and draws the current digit growing from scale 0 to
        /// 2 over its second.
        /// </summary>
        void DrawCountDown(SpriteBatch spriteBatch, GameTime gameTime)
        {
            Vector2 countDownPosition = new Vector2(960, 540);

            // Checking IsActive keeps the alarm silent while the screen is paused but still being
            // drawn.
            if (countdownTimer <= 0 && IsActive)
            {
                AudioManager.PlaySound("countdownAlarm");
                countdownTimer = 1000;
            }
            countdownTimer -= gameTime.ElapsedGameTime.Milliseconds;

            float sizeMultiplier;

            //show the numbers with increasing scale over time
            if (GameStartTimer < 2000)
            {
                // For example, at GameStartTimer 1500 the "1" is drawn at (2000 - 1500) / 500 = 1.
                // This range runs while Update has already switched to Playing below 1000, so the
                // "1" is only seen above that.
                sizeMultiplier = (2000 - GameStartTimer) / 500;
                spriteBatch.Draw(countDown[0], countDownPosition, null, Color.White, 0, new Vector2(150, 150), sizeMultiplier, SpriteEffects.None, 0.05f);
            }
            else if (GameStartTimer < 3000)
            {
                sizeMultiplier = (3000 - GameStartTimer) / 500;
                spriteBatch.Draw(countDown[1], countDownPosition, null, Color.White, 0, new Vector2(150, 150), sizeMultiplier, SpriteEffects.None, 0.05f);
            }
            else if (GameStartTimer < 4000)
            {
                // From 4999 down to 4000 no digit is drawn; at 3500 the "3" appears at scale 1.
                sizeMultiplier = (4000 - GameStartTimer) / 500;
                spriteBatch.Draw(countDown[2], countDownPosition, null, Color.White, 0, new Vector2(150, 150), sizeMultiplier, SpriteEffects.None, 0.05f);
            }

        }
        #endregion        

        #region Game Logic
        /// <summary>
        /// Rebuilds goals and timers for the chosen layout; it must run after PlayerManager has
        /// filled its player slots.
        /// </summary>
        void InitializeMineSweep(int mineLevelToLoad)
        {
            winningPlayerIndex = -1;
            MineDeployTimer = 0;
            PreviewMineList.Clear();
            GoalList.Clear();

            for (int i = 0; i < PlayerManager.PlayerList.Count; i++)
            {
                if (PlayerManager.PlayerList[i] != null)
                {
                    // Goal i uses corner i and start color i, so a player's goal keeps the same
                    // slot index used for scoring.
                    Goal goal = new Goal(GoalPositions[i], PlayerManager.StartColor[i], i);
                    GoalList.Add(goal);
                }
            }
           
            if (mineLevelToLoad == 0)
            {
                // A deploy timer of 0 lets the first random mine spawn on the first Playing frame;
                // later spawns follow every 1000 ms.
                mineSweepRoundTimer = 60000; 
                MineDeployInterval = 1000;
            }
            else if (mineLevelToLoad == 1)
            {
                mineSweepRoundTimer = 90000; 
            }
        }

        void UpdateMineSweep(GameTime gameTime)
        {
            // Timer decrements once per Playing frame; Update ends the round when it reaches zero
            // or below.
            mineSweepRoundTimer -= gameTime.ElapsedGameTime.Milliseconds;
            UpdatePreviewMines(gameTime);

            if (mineLevelToLoad == 0)
            {       
                MineDeployTimer -= gameTime.ElapsedGameTime.Milliseconds;
                // Mines still fading in count toward the cap along with live enemies.
                int totalEnemies = PreviewMineList.Count + EnemyManager.EnemyList.Count;

                // The cap is 6 per player; for example, 2 players allow at most 12 mines on screen
                // or fading in.
                if (MineDeployTimer < 0  && totalEnemies < 6 * Options.NumberOfPlayers)
                {           
                    // X = -100 is the marker AddPreviewMine reads as "pick a random position".
                    AddPreviewMine(new Vector2(-100, 0));
                }
            }
            else if (mineLevelToLoad == 1)
            {
                // A new grid is laid only once every mine is gone and no preview is still fading
                // in.
                if (EnemyManager.EnemyList.Count == 0 && PreviewMineList.Count == 0)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        for (int j = 0; j < 7; j++)
                        {
                            // Lays 28 mines in rows y = 250 to 850 and columns x = 350 to 1550,
                            // 200 units apart.
                            AddPreviewMine(new Vector2(350 + j * 200, 250 + i * 200));
                        }
                    }
                }
            }
          
            //Player Mine Collision
            foreach (Goal goal in GoalList)
            {
                // Only active mines count, so a mine scores once, and the first goal that reaches
                // it in GoalList order takes it.
                foreach (Enemy mine in EnemyManager.EnemyList)
                {
                    if (mine.EnemyType == Enums.EnemyType.Mine && mine.Active && Vector2.Distance(goal.Position, mine.Position) < 200)
                    {
                        mine.Active = false;
                        PlayerManager.PlayerList[goal.GoalIndex].MineScore++;
                        AudioManager.PlaySound("hardpointHangarLaunch", true);
                    }
                }
            }
        }

        /// <summary>
        /// Walks backward so RemoveAt does not skip the next preview.
        /// </summary>
        void UpdatePreviewMines(GameTime gameTime)
        {
            for (int i = PreviewMineList.Count - 1; i >= 0; i--)
            {
                if (PreviewMineList[i].Active && !PreviewMineList[i].FadeComplete)
                {
                    // Opacity rises by 0.01 per frame, so a preview takes about 100 Updates to
                    // become a real mine.
                    PreviewMineList[i].ColorMultiplier += 0.01f;
                    PreviewMineList[i].Update(gameTime);

                    if (PreviewMineList[i].ColorMultiplier >= 1)
                    {
                        // The enemy mine spawns where its preview stands. The preview is marked
                        // done and removed on the next pass, so for one frame both exist and both
                        // count toward the cap.
                        EnemyManager.AddEnemyShip(PreviewMineList[i].Position, Vector2.Zero, Enums.EnemyType.Mine, -100, Enums.GridSideStart.Right, false, false, "");
                        PreviewMineList[i].FadeComplete = true;
                    }
                }

                else { PreviewMineList.RemoveAt(i); }
            }
        }

        /// <summary>
        /// Creates a fading preview at the given spot, or at a random spot for the -100 marker, and
        /// restarts the deploy timer in every case, grid spawns included.
        /// </summary>
        void AddPreviewMine(Vector2 position)
        {
            Animation mine = new Animation();

            if (position.X == -100) // then set to random position
            {
                mine.Initialize(MineTexture, EllipticalSpawnPosition(), new Vector2(15, 15), 31, 31, 1, -1, -1, -1, Color.White, 1, true, 0.39f);
            }
            else
            {
                mine.Initialize(MineTexture, position, new Vector2(15, 15), 31, 31, 1, -1, -1, -1, Color.White, 1, true, 0.39f);
            }
            mine.ColorMultiplier = 0;
            mine.FadeComplete = false;
            PreviewMineList.Add(mine);
            MineDeployTimer = MineDeployInterval;
        }

        /// <summary>
        /// Picks a point spread evenly over a central ellipse. ellipseMajorX scales the horizontal
        /// offset and ellipseMinorX the vertical one.
        /// </summary>
        Vector2 EllipticalSpawnPosition()
        {
            Vector2 randomPosition = new Vector2();
 
            int ellipseMinorX = GlobalVariables.ResolutionY / 2 - 200;
            int ellipseMajorX = GlobalVariables.ResolutionX / 2 - 500;
            // At 1920 by 1080 the ellipse is centered at (960, 540) with horizontal half-width 460
            // and vertical half-height 340.
            Vector2 ellipseCenter = new Vector2(GlobalVariables.ResolutionX / 2f, GlobalVariables.ResolutionY / 2f);

            float angle = 0;
            float radius = 0;

            angle = MathHelper.TwoPi * (float)random.NextDouble();
            // Taking the square root of a uniform value makes the points even over the area
            // instead of crowding the center.
            radius = (float)Math.Sqrt(random.NextDouble()); 
            randomPosition.X = ellipseMajorX * radius * (float)Math.Cos(angle) + ellipseCenter.X;
            randomPosition.Y = ellipseMinorX * radius * (float)Math.Sin(angle) + ellipseCenter.Y;

            return randomPosition;
        }

        /// <summary>
        /// Converts degrees to radians in double precision; for example, 180 gives pi.
        /// </summary>
        public float DegToRad(float degrees)
        {
            return (float)((double)degrees * Math.PI / 180.0);
        }

        #endregion
    }
}
