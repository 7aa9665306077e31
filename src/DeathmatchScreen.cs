/*
 * Runs a competitive match between players through static managers for players, enemies, weapons,
 * power-ups, collisions, effects, background, particles and the scoreboard. The constructor sets
 * the shared Options for non-coop play. Activate loads and initializes every manager and sets
 * starting values by game mode. Update then moves through Starting, Playing and GameOver. In
 * Playing the scoreboard reports a winner index, which switches to GameOver, starts a two-second
 * timer and lets Draw name the winner. When the timer has run out, HandleInput lets a player start
 * a new match with A or leave with B.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using GameStateManagement;
using System.Xml.Serialization;

namespace World_Destroyers
{
    public class DeathmatchScreen : GameScreen
    {
        #region Fields

        ContentManager content;
        SpriteFont gameFont;

        float pauseAlpha;

        InputAction pauseAction;

        private InstructionManager InstructionManager1;

        /// <summary>
        /// Drawn beneath the winner's name by DrawWhoWonDM.
        /// </summary>
        private string winningString = "Won The Match!";

        /// <summary>
        /// Index into PlayerManager.PlayerList returned by ScoreBoardManager.Update, where -1 means
        /// no winner yet. It is read only in GameOver, and that state is entered only once the
        /// index is not -1.
        /// </summary>
        private int winningPlayerIndex;

        public bool isShowInstructions;

        /// <summary>
        /// Starting lasts until the first HandleInput call. Playing runs the full simulation.
        /// GameOver keeps the world running while the result is shown.
        /// </summary>
        public enum GameStates
        {
            Starting,
            Playing,
            GameOver,
        }

        public GameStates CurrentGameState;
        public float GameStartTimer;
        public float GameStartInterval;
        /// <summary>
        /// Milliseconds left before CanQuit is set; counted down only in GameOver.
        /// </summary>
        public float GameOverTimer;
        public float GameOverInterval;
        /// <summary>
        /// Gates both the play-again and back-to-menu inputs and the prompts that show them.
        /// </summary>
        public bool CanQuit;
        /// <summary>
        /// Becomes true once any player is active and stays true until the next fresh Activate; it
        /// is passed to PowerUpManager.Update.
        /// </summary>
        private bool hasPlayerSpawned;

        #endregion

        #region Initialization

        public DeathmatchScreen()
        {
            ScreenName = "DeathmatchScreen";
            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
            
            pauseAction = new InputAction(
                new Buttons[] { Buttons.Start, Buttons.Back },
                new Keys[] { Keys.Escape },
                true);

            // Options is shared static state, so these settings stay after this screen until
            // something else changes them. A rematch creates a new instance and so applies them
            // again.
            Options.CoopMode = false;
            Options.DamageTakenModifier = 1;
            Options.DamageDealtModifier = 1;
            Options.CurrentDifficulty = Options.DifficultyModes.Genuine;
            Options.UpdateDifficulty();
            Options.isReverseThrustAllowed = true;
        }

        public override void Activate(bool instancePreserved)
        {
            // Loading and resets run only on a fresh activation, so a preserved instance keeps the
            // match in progress.
            if (!instancePreserved)
            {
                if (content == null)
                    content = new ContentManager(ScreenManager.Game.Services, "Content");

                AudioManager.StopAllSounds();
                AudioManager.PlayLevelMusic(0);

                gameFont = content.Load<SpriteFont>("Fonts/menufont");

                // All LoadContent calls come before any Initialize call. Every manager loads
                // through this one ContentManager, so Unload frees all their assets together.
                PlayerManager.LoadContent(content, true);
                EnemyManager.LoadContent(content);
                WeaponsManager.LoadContent(content);
                ScoreBoardManager.LoadContent(content);
                PowerUpManager.LoadContent(content);
                EffectsManager.LoadContent(content);
                BackgroundManager.LoadContent(content);
                ParticleEffectManager.LoadContent(content);

                PlayerManager.Initialize(true);
                EnemyManager.Initialize();
                WeaponsManager.Initialize();
                ScoreBoardManager.Initialize();
                PowerUpManager.Initialize();
                EffectsManager.Initialize();
                BackgroundManager.Initialize(5);
                ParticleEffectManager.Initialize();

                // Starting values depend on the mode. Deathmatch uses targetScore truncated to an
                // int, while PointMania and BountyBrawl use 1000. Other modes keep whatever
                // Initialize set.
                if (Options.CurrentGameMode == Options.GameModes.Deathmatch)
                {
                    // For example, a targetScore of 20.9 is cast to 20.
                    PlayerManager.ResetPlayerValues((int)Options.targetScore);
                }
                else if(Options.CurrentGameMode == Options.GameModes.PointMania)
                {
                    PlayerManager.ResetPlayerValues(1000);
                }
                else if (Options.CurrentGameMode == Options.GameModes.BountyBrawl)
                {
                    PlayerManager.ResetPlayerValues(1000);
                }

                ScoreBoardManager.InitializeStoryMode();

                GameStartInterval = 3999;
                GameStartTimer = GameStartInterval;

                // Delay in milliseconds between the winner being found and the quit choices
                // appearing.
                GameOverInterval = 2000;
                GameOverTimer = GameOverInterval;

                // Clearing these on every fresh activation makes each match start from Starting
                // with quitting blocked and no player spawned.
                CanQuit = false;
                CurrentGameState = GameStates.Starting;

                isShowInstructions = true;

                hasPlayerSpawned = false;

                // once the load has finished, we use ResetElapsedTime to tell the game's
                // timing mechanism that we have just finished a very long frame, and that
                // it should not try to catch up.
                ScreenManager.Game.ResetElapsedTime();
            }
        }

        public override void Deactivate()
        {
            base.Deactivate();
        }
        public override void Unload()
        {
            // Unloadcontent will be called once per game and is the only place to unload
            // all your non-ContentManager content. 
            AudioManager.ClearCurrentlyPlaying();
            content.Unload();;
        }

        #endregion

        #region Update and Draw

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            // False is passed for coveredByOtherScreen so a pause menu on top does not transition
            // this screen off; the real flag only drives pauseAlpha.
            base.Update(gameTime, otherScreenHasFocus, false);

            if (coveredByOtherScreen)
            {
                this.pauseAlpha = Math.Min(this.pauseAlpha + 1f / 8, 1);
            }
            else
            {
                this.pauseAlpha = Math.Max(this.pauseAlpha - 1f / 8, 0);
            }

            // IsActive is false while the pause menu has focus, so the whole simulation freezes
            // under it.
            if (IsActive)
            {
                switch (CurrentGameState)
                {
                    // Before play, players, enemies, weapons, effects and the background update,
                    // but power-ups, collisions, particles and the scoreboard do not, and enemies
                    // get false.
                    case GameStates.Starting:
                        PlayerManager.Update(gameTime);
                        EnemyManager.Update(gameTime, false);
                        WeaponsManager.Update(gameTime);
                        EffectsManager.Update(gameTime, false);
                        BackgroundManager.Update(gameTime);
                        break;
                    case GameStates.Playing:
                        // Polls for an active player only until one is found; after that the flag
                        // is fixed for the match.
                        if (!hasPlayerSpawned)
                        {
                            CheckIfPlayerSpawned();
                        }
                        PlayerManager.Update(gameTime);
                        EnemyManager.Update(gameTime, true);
                        PowerUpManager.Update(gameTime, hasPlayerSpawned);
                        WeaponsManager.Update(gameTime);
                        CollisionManager.Update(gameTime);
                        ParticleEffectManager.Update(gameTime);
                        EffectsManager.Update(gameTime, false);
                        BackgroundManager.Update(gameTime);
                        // The scoreboard updates after every other manager in this state and
                        // returns a player index, or -1 while no one has won.
                        winningPlayerIndex = ScoreBoardManager.Update(gameTime);               
                        if(winningPlayerIndex != -1)
                        {
                            CurrentGameState = GameStates.GameOver;
                            // Resetting the timer here makes the quit delay count from the moment
                            // the winner is found.
                            GameOverTimer = GameOverInterval;
                        }
                        break;
                    // The world keeps running after the win, with enemies passed false. The
                    // scoreboard is no longer updated, so winningPlayerIndex stays fixed.
                    case GameStates.GameOver:
                        PlayerManager.Update(gameTime);
                        EnemyManager.Update(gameTime, false);
                        PowerUpManager.Update(gameTime, hasPlayerSpawned);
                        WeaponsManager.Update(gameTime);
                        CollisionManager.Update(gameTime);
                        ParticleEffectManager.Update(gameTime);
                        EffectsManager.Update(gameTime, false);
                        BackgroundManager.Update(gameTime);
                        // Subtracts the frame's Milliseconds component; at about 16 ms per update
                        // the 2000 ms delay takes roughly 125 updates.
                        GameOverTimer -= gameTime.ElapsedGameTime.Milliseconds;
                        if ((this.GameOverTimer <= 0))
                        {
                            CanQuit = true;
                        }
                        break;
                    
                }

                
            }
        }

        /// <summary>
        /// Stops at the first non-null active player. If none is active the flag stays false, and
        /// Update repeats the check next time.
        /// </summary>
        private void CheckIfPlayerSpawned()
        {
            foreach(Player p in PlayerManager.PlayerList)
            {
                if(p != null && p.Active)
                {
                    hasPlayerSpawned = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Unlike the Update method, this will only be called when the gameplay screen is active.
        /// </summary>
        public override void HandleInput(GameTime gameTime, InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // Look up inputs for the active player profile.
            int playerIndex = 0;
            // Only slot 0 is read for the pause check; player input below uses each player's own
            // slot.
            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                         input.GamePadWasConnected[playerIndex];

            // The game pauses either if the user presses the pause button, or if
            // they unplug the active gamepad. This requires us to keep track of
            // whether a gamepad was ever plugged in, because we don't want to pause
            // on PC if they are playing with a keyboard and have no gamepad at all!
            PlayerIndex updatedControllingPlayer;
            if (pauseAction.Evaluate(input, ControllingPlayer, out updatedControllingPlayer) ||
                gamePadDisconnected)
            {
                // The pause menu takes focus, which makes IsActive false and freezes Update here
                // until it closes.
                ScreenManager.AddScreen(new PauseMenuScreen(-1, -1, false, false, false, false, true, false), ControllingPlayer);
            }

            switch (CurrentGameState)
            {
                // Starting switches to Playing on the first HandleInput call, so it lasts at most
                // until input is next processed.
                case GameStates.Starting:
                    CurrentGameState = GameStates.Playing;
                    break;
                
                case GameStates.Playing:
                    // Players are walked from the last index down. Player i reads gamepad slot i,
                    // while all players share keyboard slot 0 and the mouse, so the list must not
                    // hold more entries than InputState has pad slots. Null entries are skipped.
                    for (int i = PlayerManager.PlayerList.Count - 1; i >= 0; i--)
                    {
                        if (PlayerManager.PlayerList[i] != null)
                        {
                            PlayerManager.PlayerList[i].HandleControllerInput(input.CurrentGamePadStates[i], input.LastGamePadStates[i], input.CurrentKeyboardStates[0], input.LastKeyboardStates[0], input.CurrentMouseState, input.LastMouseState, gameTime, Vector2.Zero, -1);
                            WeaponsManager.HandleControllerInput(input.CurrentGamePadStates[i], input.LastGamePadStates[i], input.CurrentKeyboardStates[0], input.LastKeyboardStates[0], input.CurrentMouseState, input.LastMouseState, PlayerManager.PlayerList[i], gameTime);
                        }
                    }  
                    break;
                // Players can still move and fire after the win, so play continues behind the
                // result.
                case GameStates.GameOver:
                    for (int i = PlayerManager.PlayerList.Count - 1; i >= 0; i--)
                    {
                        if (PlayerManager.PlayerList[i] != null)
                        {
                            PlayerManager.PlayerList[i].HandleControllerInput(input.CurrentGamePadStates[i], input.LastGamePadStates[i], input.CurrentKeyboardStates[0], input.LastKeyboardStates[0], input.CurrentMouseState, input.LastMouseState, gameTime, Vector2.Zero, -1);
                            WeaponsManager.HandleControllerInput(input.CurrentGamePadStates[i], input.LastGamePadStates[i], input.CurrentKeyboardStates[0], input.LastKeyboardStates[0], input.CurrentMouseState, input.LastMouseState, PlayerManager.PlayerList[i], gameTime);
                        }
                    }
                    // Once CanQuit is set, a player's A starts a fresh DeathmatchScreen, whose
                    // constructor reapplies the versus Options. B returns to the menus, or to the
                    // purchase screen in demo mode.
                    if (CanQuit)
                    {
                        for (int i = PlayerManager.PlayerList.Count - 1; i >= 0; i--)
                        {
                            if (PlayerManager.PlayerList[i] != null)
                            {
                                if (PlayerManager.PlayerList[i].HandleIsAPressed(input.CurrentGamePadStates[i], input.LastGamePadStates[i],
                                        input.CurrentKeyboardStates[0], input.LastKeyboardStates[0]))
                                {
                                    LoadingScreen.Load(ScreenManager, true, null, new DeathmatchScreen());
                                }
                                else if (PlayerManager.PlayerList[i].HandleIsBPressed(input.CurrentGamePadStates[i], input.LastGamePadStates[i],
                                        input.CurrentKeyboardStates[0], input.LastKeyboardStates[0]))
                                {
                                    if (Options.IsDemoMode)
                                    {
                                        LoadingScreen.Load(ScreenManager, true, null, new PurchaseMenuScreen());
                                    }
                                    else
                                    {
                                        LoadingScreen.Load(ScreenManager, true, null, new BackgroundMenuScreen(), new MainMenuScreen());
                                    }
                                }
                            }
                        } 
                    }
                    
                    break;
            }                         
        }
        /// <summary>
        /// Draws the gameplay screen.
        /// </summary>
        
        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            GraphicsDevice graphics = ScreenManager.GraphicsDevice;

            // Clears only the colour target to black before the batch draws the scene.
            graphics.Clear(ClearOptions.Target, Color.Black, 0, 0);

            // BackToFront sorting means layer depth, not call order, decides what is in front;
            // ScreenManager.Scale maps layout coordinates to the device.
            spriteBatch.Begin(SpriteSortMode.BackToFront, null, null, null, null, null, ScreenManager.Scale);

            switch (CurrentGameState)
            {
                // Starting draws the scene and scoreboard without power-ups, particles or weapons,
                // matching what Update runs in that state.
                case GameStates.Starting:
                    PlayerManager.Draw(spriteBatch);
                    EnemyManager.Draw(spriteBatch);
                    EffectsManager.Draw(spriteBatch);
                    BackgroundManager.Draw(spriteBatch);
                    ScoreBoardManager.Draw(spriteBatch, false);
                    break;
                case GameStates.Playing:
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
                    // The prompts appear only after the GameOver delay, at the same moment
                    // HandleInput starts accepting A and B.
                    if (CanQuit)
                    {
                        DrawGameOverMessages(spriteBatch);  
                    }
                    PowerUpManager.Draw(spriteBatch);
                    ParticleEffectManager.Draw(spriteBatch);
                    WeaponsManager.Draw(spriteBatch);
                    PlayerManager.Draw(spriteBatch);
                    EnemyManager.Draw(spriteBatch);
                    EffectsManager.Draw(spriteBatch);
                    BackgroundManager.Draw(spriteBatch);
                    ScoreBoardManager.Draw(spriteBatch, false);               
                    // winningPlayerIndex is a valid index here because GameOver is entered only
                    // when the scoreboard returned something other than -1.
                    DrawWhoWonDM(spriteBatch);
                    break;
            }

            spriteBatch.End();
            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0 || pauseAlpha > 0)
            {
                // With pauseAlpha 0.5 and the screen fully on, Lerp(0, 1, 0.25) gives 0.25; a
                // screen halfway through its transition with no pause gives 0.5.
                float alpha = MathHelper.Lerp(1f - TransitionAlpha, 1f, pauseAlpha / 2);

                ScreenManager.FadeBackBufferToBlack(alpha);
            }
        }

        private void DrawWhoWonDM(SpriteBatch spriteBatch)
        {
            // The name is drawn at double scale in the winner's own colour, centred on x 960 at y
            // 300, with winningString centred 50 units below.
            string tempString = PlayerManager.PlayerList[winningPlayerIndex].PlayerName;
            spriteBatch.DrawString(gameFont, tempString, new Vector2(960, 300),
                    PlayerManager.PlayerList[winningPlayerIndex].PlayerColor, 0, new Vector2(gameFont.MeasureString(tempString).X / 2, 0), 2f,
                    SpriteEffects.None, .1f);
            spriteBatch.DrawString(gameFont, winningString, new Vector2(960, 350),
                    Color.White, 0, new Vector2(gameFont.MeasureString(winningString).X / 2, 0), 1.5f,
                    SpriteEffects.None, .1f);
        }

        private void DrawGameOverMessages(SpriteBatch spriteBatch)
        {
            // Both prompts are centred on x 960, 40 units apart near the bottom of the layout;
            // their text comes from Info.
            spriteBatch.DrawString(gameFont, Info.PlayAgainString, new Vector2(960, 940),
                 Color.White, 0, new Vector2(gameFont.MeasureString(Info.PlayAgainString).X / 2, 0), 1.5f,
                 SpriteEffects.None, .1f);
            spriteBatch.DrawString(gameFont, Info.BackToMenuString, new Vector2(960, 980),
                Color.White, 0, new Vector2(gameFont.MeasureString(Info.BackToMenuString).X / 2, 0), 1.5f,
                SpriteEffects.None, .1f);
        }
        #endregion
    }
}
