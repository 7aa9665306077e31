using System;
using System.Linq;
using GameStateManagement;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using World_Destroyers;

namespace World_Destroyers
{
    /// <summary>
    /// This screen implements the King of the Hill game mode.
    /// </summary>
    public class KingOfTheHillScreen : GameScreen
    {
        #region Fields

        private ContentManager content;
        private SpriteFont gameFont;

        private float pauseAlpha;

        private InputAction pauseAction;

        //GameTimers
        public float GameStartTimer;
        public float GameStartInterval;

        public float GameOverTimer;
        public float GameOverInterval;
        public bool CanQuit;

        //Backgrounds
        public Texture2D backgroundTexture;

        //King of the Hill
        private string WinningPlayerName;
        private Random random = new Random();
        private Vector2 offScreenPosition = new Vector2(-1000, -1000);
        private Sprite Hill;
        private float HillLifetime;
        private float HillDeployTimer;
        private float HillDeployInterval;

        public GameStates CurrentGameState;

        /// <summary>
        /// States run in order: Starting counts down, Playing runs the match, and GameOver holds
        /// until CanQuit is set.
        /// </summary>
        public enum GameStates
        {
            Starting,
            Playing,
            GameOver
        }




        #endregion

        #region Initialization
        public KingOfTheHillScreen()
        {
            ScreenName = "KingOfTheHillScreen";
            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            pauseAction = new InputAction(new Buttons[] { Buttons.Start, Buttons.Back }, new Keys[] { Keys.Escape },
                true);
        }

        /// <summary>
        /// Loads graphics content for this screen into its own ContentManager,
        /// which is released again when the screen is unloaded.
        /// </summary>
        public override void Activate(bool instancePreserved)
        {
            // A preserved instance keeps its loaded content and match state, so nothing is
            // reloaded or reset.
            if (!instancePreserved)
            {
                // The screen's own ContentManager is created only once and released as a whole in
                // Unload.
                if (content == null)
                {
                    content = new ContentManager(ScreenManager.Game.Services, "Content");
                }

                //Stop All Sounds
                AudioManager.StopAllSounds();

                //Load Backgrounds
                backgroundTexture = content.Load<Texture2D>("Textures/Game/blueSpaceBackground2");

                //load tex for Hill
                Texture2D tex = content.Load<Texture2D>("Textures/Game/Hill200");
                Animation ani = new Animation();

                ani.Initialize(tex, Vector2.Zero, new Vector2(100, 100), 200, 200, 1, -1, -1, -1, Color.White, 
                    1.0f, true, .99f);
                // The hill starts inactive and off screen, so it cannot be drawn near or scored on
                // before its first deploy.
                Hill = new Sprite(ani, null, offScreenPosition, Vector2.Zero, 0)
                {
                    Active = false
                };
                HillLifetime = 0;
                HillDeployInterval = 5000;
                HillDeployTimer = HillDeployInterval;

                gameFont = content.Load<SpriteFont>("Fonts/gamefont");

                PlayerManager.LoadContent(content, true);
                EnemyManager.LoadContent(content);
                WeaponsManager.LoadContent(content);
                ScoreBoardManager.LoadContent(content);
                PowerUpManager.LoadContent(content);
                ParticleEffectManager.LoadContent(content);

                // The Initialize calls come after every manager has loaded its content.
                PlayerManager.Initialize(true);
                EnemyManager.Initialize();
                WeaponsManager.Initialize();
                ScoreBoardManager.Initialize();
                PowerUpManager.Initialize();
                ParticleEffectManager.Initialize();

                //GameTimers
                GameStartInterval = 4000;
                GameStartTimer = GameStartInterval;

               
                GameOverInterval = 3000;
                GameOverTimer = GameOverInterval;
                CanQuit = false;

                //Gamestate
                CurrentGameState = GameStates.Starting;


                // once the load has finished, we use ResetElapsedTime so the game doesn't try to catch up
                ScreenManager.Game.ResetElapsedTime();
            }

        }
        
        public override void Deactivate()
        {
            base.Deactivate();
        }

        public override void Unload()
        {
            content.Unload();
        }


        #endregion

        #region Update and Draw


        /// <summary>
        /// Updates the state of the game. This method checks the GameScreen.IsActive
        /// property, so the game will stop updating when the pause menu is active,
        /// or if you tab away to a different application.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Passing false keeps the base from treating this screen as covered. The match stays
            // drawn under the pause menu and is dimmed through pauseAlpha instead.
            base.Update(gameTime, otherScreenHasFocus, false);

            // Gradually fade in or out depending on whether we are covered by the pause screen.
            if (coveredByOtherScreen)
                pauseAlpha = Math.Min(pauseAlpha + 1f / 8, 1);
            else
                pauseAlpha = Math.Max(pauseAlpha - 1f / 8, 0);

            if (IsActive)
            {
                switch (CurrentGameState)
                {
                    case GameStates.Starting:
                        // Milliseconds is only the 0–999 part of the frame time, so any whole
                        // seconds in one frame are not subtracted. All the timers on this screen
                        // count this way.
                        GameStartTimer -= gameTime.ElapsedGameTime.Milliseconds;

                        // Play begins at 1000 ms left rather than 0. From 4000 ms the countdown
                        // shows 4 for a single frame, then 3, 2 and 1, and switches before a 0 can
                        // appear.
                        if (GameStartTimer <= 1000)
                        {
                            CurrentGameState = GameStates.Playing;
                        }

                        // During the countdown players and weapons are updated and drawn, but only
                        // the Playing case below forwards input to them.
                        PlayerManager.Update(gameTime);
                        WeaponsManager.Update(gameTime);
                        break;

                    case GameStates.Playing:
                        UpdateKingOfTheHill(gameTime);
                        PlayerManager.Update(gameTime);
                        EnemyManager.Update(gameTime, false);
                        PowerUpManager.Update(gameTime, false);
                        WeaponsManager.Update(gameTime);
                        CollisionManager.Update(gameTime);
                        ScoreBoardManager.Update(gameTime);
                        ParticleEffectManager.Update(gameTime);

                        if (ScoreBoardManager.hasPlayerWon)
                        {
                            CurrentGameState = GameStates.GameOver;
                            // The scoreboard is sorted by time, so the winner is its last entry.
                            WinningPlayerName = ScoreBoardManager.ScoresList[ScoreBoardManager.ScoresList.Length - 1].Name;
                            // Restarting the timer on entry gives the winner screen its full 3000
                            // ms before CanQuit is set.
                            GameOverTimer = GameOverInterval;
                        }
                        break;

                    case GameStates.GameOver:
                        GameOverTimer -= gameTime.ElapsedGameTime.Milliseconds;

                        if (GameOverTimer <= 0)
                        {
                            CanQuit = true;
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// Handles user input. When Start or Back is pressed on the controller, or Escape on the keyboard, it'll bring up the Pause menu to allow the user to either quit or resume the game.
        /// The Pause menu also comes up if a gamepad that was connected gets unplugged.
        /// </summary>
        public override void HandleInput(GameTime gameTime, InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // Look up inputs for the active player profile.
            int playerIndex = 0;





            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];

            // The game pauses either if the user presses the pause button, or if
            // they unplug the active gamepad. This requires us to keep track of
            // whether a gamepad was ever plugged in, because we don't want to pause
            // on PC if they are playing with a keyboard and have no gamepad at all!
            bool gamePadDisconnected = !gamePadState.IsConnected &&
                                       input.GamePadWasConnected[playerIndex];

            PlayerIndex player;
            // The pause menu opens on the pause buttons, or when player 0's gamepad was connected
            // and is now gone. Keyboard-only play never pauses from a missing pad.
            if (pauseAction.Evaluate(input, ControllingPlayer, out player) || gamePadDisconnected)
            {
                ScreenManager.AddScreen(new PauseMenuScreen(), ControllingPlayer);
            }
            switch (CurrentGameState)
            {
                case GameStates.Playing:
                    // Player i reads gamepad i, while every player shares keyboard and mouse state
                    // 0.
                    for (int i = PlayerManager.PlayerList.Count - 1; i >= 0; i--)
                    {
                        PlayerManager.PlayerList[i].HandleControllerInput(input.CurrentGamePadStates[i],
                            input.LastGamePadStates[i], input.CurrentKeyboardStates[0], input.LastKeyboardStates[0],
                            input.CurrentMouseState, input.LastMouseState, gameTime, Vector2.Zero, -1);

                        WeaponsManager.HandleControllerInput(input.CurrentGamePadStates[i],
                            input.LastGamePadStates[i], input.CurrentKeyboardStates[0], input.LastKeyboardStates[0],
                            input.CurrentMouseState, input.LastMouseState, PlayerManager.PlayerList[i], gameTime);
                    }
                    break;

                case GameStates.GameOver:
                    if (CanQuit)
                    {
                        for (int i = PlayerManager.PlayerList.Count - 1; i >= 0; i--)
                        {
                        }
                    }
                    break;
            }
        }


        /// <summary>
        /// Draws the game from background to foreground.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            var GD = ScreenManager.GraphicsDevice;

            // Clear the screen first
            GD.Clear(ClearOptions.Target, Color.Black, 0f, 0);
            var spriteBatch = ScreenManager.SpriteBatch;

            // With BackToFront, layer depth 1 is the farthest back, so the background drawn next
            // sits behind everything else in this batch.
            spriteBatch.Begin(SpriteSortMode.BackToFront, null, null, null, null, null, ScreenManager.Scale);
            spriteBatch.Draw(backgroundTexture, new Vector2(0, 0), null, Color.White, 0, Vector2.Zero, 1.0f, SpriteEffects.None, 1);

            switch (CurrentGameState)
            {
                case GameStates.Starting:
                    ScoreBoardManager.Draw(spriteBatch, false);
                    TimeSpan fromGameStart = TimeSpan.FromMilliseconds(GameStartTimer);
                    spriteBatch.DrawString(
                    gameFont,
                    fromGameStart.ToString(@"s\ "),
                    new Vector2(900, 300),
                    Color.White,
                    0, Vector2.Zero, 4.0f, SpriteEffects.None, 1);


                    PlayerManager.Draw(spriteBatch);
                    break;

                case GameStates.Playing:
                    ScoreBoardManager.Draw(spriteBatch, false);
                    Hill.Draw(spriteBatch);
                    PowerUpManager.Draw(spriteBatch);
                    ParticleEffectManager.Draw(spriteBatch);
                    PlayerManager.Draw(spriteBatch);
                    EnemyManager.Draw(spriteBatch);
                    WeaponsManager.Draw(spriteBatch);
                    break;

                case GameStates.GameOver:
                    ScoreBoardManager.Draw(spriteBatch, false);

                    spriteBatch.DrawString(
                        gameFont,
                        WinningPlayerName + " WON THE GAME!!!",
                        new Vector2(500, 300),
                        Color.White,
                        0, Vector2.Zero, 2.0f, SpriteEffects.None, 1);

                    if (CanQuit)
                    {
                        spriteBatch.DrawString(
                        gameFont,
                        "Press A To Continue",
                        new Vector2(500, 500),
                        Color.White,
                        0, Vector2.Zero, 2.0f, SpriteEffects.None, 1);
                    }
                    PlayerManager.Draw(spriteBatch);
                    EnemyManager.Draw(spriteBatch);

                    break;
            }





            spriteBatch.End();



            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0 || pauseAlpha > 0)
            {
                // With the transition finished (TransitionAlpha 1) and pauseAlpha at 1, this gives
                // Lerp(0, 1, 0.5) = 0.5, so a pause dims the screen to half.
                float alpha = MathHelper.Lerp(1f - TransitionAlpha, 1f, pauseAlpha / 2);
                ScreenManager.FadeBackBufferToBlack(alpha);
            }
        }


        #endregion

        #region Mechanics
     

        public void UpdateKingOfTheHill(GameTime gameTime)
        {
            if (!Hill.Active)
            {
                //waiting for deploy
                HillDeployTimer -= gameTime.ElapsedGameTime.Milliseconds;
                // The strict comparison means the hill appears only once the timer passes below
                // zero. The first hill shows about 5000 ms into Playing.
                if (HillDeployTimer < 0)
                {
                    //activate
                    HillLifetime = random.Next(15000, 25000);
                    Hill.Position = new Vector2(random.Next(400, 1520), random.Next(200, 880));
                    Hill.Active = true;
                }
            }
            else
            {
                //active
                HillLifetime -= gameTime.ElapsedGameTime.Milliseconds;
                if (HillLifetime < 0)
                {
                    //lifetime expired
                    Hill.Active = false;
                    Hill.Position = offScreenPosition;
                    // Rearming the timer here gives each hill a fresh 5000 ms gap before the next
                    // one, at a new random spot.
                    HillDeployTimer = HillDeployInterval;
                    Hill.Update(gameTime);
                }
                else
                {
                    Hill.Update(gameTime);
                    CheckHillCollisions(gameTime);
                }
            }
        }

        private void CheckHillCollisions(GameTime gametime)
        {
            //check distance between hill and players
            int currentPlayerIndex = -1;
            bool playercontested = false;

            foreach (Player player in PlayerManager.PlayerList)
            {
                float dist = Vector2.Distance(Hill.Position, player.Position);
                // A hidden hill sits at offScreenPosition, but this check only runs while the hill
                // is active.
                if (dist < Hill.CollRadius) //inside capture range
                {
                    // The first player found inside the radius claims the hill. Any later player
                    // inside marks it contested for the rest of the loop, and a contested hill
                    // scores nobody.
                    if (currentPlayerIndex == -1 && !playercontested)
                    {
                        currentPlayerIndex = player.PlayerIndex;
                    }
                    else
                    {
                        playercontested = true;//contested, no points
                    }
                }
            }
            if (!playercontested)
            {
                if (currentPlayerIndex != -1)
                {
                    // PlayerIndex is used as a position in PlayerList, so each player's
                    // PlayerIndex must equal its place in that list. Score is added in
                    // milliseconds of sole occupancy.
                    PlayerManager.PlayerList[currentPlayerIndex].TimeScore += gametime.ElapsedGameTime.Milliseconds;
                }
            }
        }
        #endregion
    }
}
