using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using GameStateManagement;

namespace World_Destroyers
{
    public class TagScreen : GameScreen
    {
        ContentManager content;
        SpriteFont gameFont;
        float pauseAlpha;

        InputAction pauseAction;

        public GameStates CurrentGameState = GameStates.Starting;

        public float GameStartTimer = 0;// Game count down Thingo
        public float GameStartInterval = 0;// How many  milliseconds will it count down for 

        public float GameOverTimer = 0;// how long after the game is over to stay on the score screen
        public float GameOverInterval = 0;

        public bool CanQuit = false;//once true allow the player to quit and view teh leaderboards

        public Texture2D backgroundTexture;
        string WinningPlayerName;

        Vector2 offScreenPosition = new Vector2(-1000f, -1000f);
        Sprite itFlag;
        Sprite itAura;
        /// <summary>
        /// PlayerList is indexed with this value whenever it is 0 or more.
        /// </summary>
        int playerWhosIt; // -1 means nobody is IT!(no one killed yet) and 0 to 3 is the index of the player who IS it
        bool isFirstItAwarded; // has the first kill been made(aka is it time to blast offf the battle?)

        public TagScreen()
        {
            ScreenName = "TagScreen";

            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);

            pauseAction = new InputAction(
                new Buttons[] { Buttons.Start, Buttons.Back },
                new Keys[] { Keys.Escape },
                true);
        }

        public enum GameStates
        {
            Starting,
            Playing,
            GameOver
        }

        // Load graphics content for the game.
        public override void Activate(bool instancePreserved)
        {
            // When the instance is preserved, state carries over and nothing here is reset. A
            // fresh activation resets the tag state, timers and all managers.
            if (!instancePreserved)
            {
                // The ContentManager is created once and reused across activations. Unload frees
                // everything it loaded.
                if (content == null)
                    content = new ContentManager(ScreenManager.Game.Services, "Content");

                AudioManager.StopAllSounds();

                backgroundTexture = content.Load<Texture2D>("Textures/Game/blueSpaceBackground2");

                //load our it flag
                Texture2D itFlagTexture = content.Load<Texture2D>("Textures/Game/itFlag1");
                Animation itFlagAnimation = new Animation();
                itFlagAnimation.Initialize(itFlagTexture, Vector2.Zero, new Vector2(25f, 25f), 51, 51, 1, -1, -1, -1, Color.White, 1f, true,.99f);
                itFlag = new Sprite(itFlagAnimation, null, offScreenPosition, Vector2.Zero, 0f);
                itFlag.Active = false;

                //load the aura we put around our lucky winner
                Texture2D itAuraTexture = content.Load<Texture2D>("Textures/Game/ITAura");
                Animation itAuraAnimation = new Animation();
                itAuraAnimation.Initialize(itAuraTexture, new Vector2(0f, 0f), new Vector2(125, 125), 251, 251, 1, -1, -1, -1, Color.White, 1f, true,.989f);
                itAura = new Sprite(itAuraAnimation, null, offScreenPosition, Vector2.Zero, 0f);
                itAura.Active = false;

                playerWhosIt = -1;//in the beginning no one is "it"
                isFirstItAwarded = false; //first kill hasn't happened

                gameFont = content.Load<SpriteFont>("Fonts/gamefont");

                // Load Player
                PlayerManager.LoadContent(content, true); // loads the player class with the player textures and all that
                EnemyManager.LoadContent(content); //loads the enemy manager
                WeaponsManager.LoadContent(content); //loads the weaponsmanager which will hold shot textures
                ScoreBoardManager.LoadContent(content);//loads the scoreboard on the upper left
                PowerUpManager.LoadContent(content); //loads the power up textures
                ParticleEffectManager.LoadContent(content); //loads the particle effect textures

                // Initialize runs after every manager has loaded its content.
                PlayerManager.Initialize(true);

                EnemyManager.Initialize();

                WeaponsManager.Initialize();

                ScoreBoardManager.Initialize();

                PowerUpManager.Initialize();

                ParticleEffectManager.Initialize();

                GameStartInterval = 4000; // go to field with 4000 ms on the timmmmeerr!
                GameStartTimer = GameStartInterval;

                GameOverInterval = 3000; // go back to menu after 3 seconds on the Game over screen
                GameOverTimer = GameOverInterval;

                CanQuit = false;

                CurrentGameState = GameStates.Starting;

                // This stops the time spent loading from landing in the first update's elapsed
                // time and eating into the countdown.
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

        public override void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                       bool coveredByOtherScreen)
        {
            // Passing false keeps the screen from transitioning off while a pause menu covers it.
            // pauseAlpha dims it instead.
            base.Update(gameTime, otherScreenHasFocus, false);

            // Each update moves pauseAlpha by 1/8, so a full fade in or out takes 8 updates and
            // stays within 0 to 1.
            if (coveredByOtherScreen)
                pauseAlpha = Math.Min(pauseAlpha + 1f / 8, 1);

            else
                pauseAlpha = Math.Max(pauseAlpha - 1f / 8, 0);

            if (IsActive)
            {
                switch (CurrentGameState)
                {
                    case GameStates.Starting:

                        // Milliseconds is the whole-millisecond part of the frame time, so
                        // fractions of a millisecond are dropped each frame.
                        GameStartTimer -= (float)gameTime.ElapsedGameTime.Milliseconds;

                        // The countdown starts at 4000 and ends at 1000, so it lasts 3 seconds.
                        // The display reads 3, 2, 1 and never 0.
                        if (GameStartTimer <= 1000f)//this is used to let the music "start" and give the players a countdown before they can shoot or hurt each other
                        {
                            CurrentGameState = GameStates.Playing;
                        }

                        //basically update everything so they move
                        PlayerManager.Update(gameTime);

                        WeaponsManager.Update(gameTime);

                        break;
                    case GameStates.Playing:
                       
                        PlayerManager.Update(gameTime);

                        EnemyManager.Update(gameTime, false);

                        PowerUpManager.Update(gameTime, false);

                        WeaponsManager.Update(gameTime);

                        CollisionManager.Update(gameTime);

                        ScoreBoardManager.Update(gameTime);

                        // Runs after the collision and scoreboard updates of the same frame, so it
                        // reads this frame's kill counts and Dead flags.
                        UpdateTag(gameTime);//updates the tag game state

                        ParticleEffectManager.Update(gameTime);

                        if (ScoreBoardManager.hasPlayerWon)
                        {
                            CurrentGameState = GameStates.GameOver;
                            // The scoreboard is sorted by time, so the winner is its last entry.
                            WinningPlayerName = ScoreBoardManager.ScoresList[ScoreBoardManager.ScoresList.Length - 1].Name;
                            // The timer is reset when the game ends, so the 3-second wait before
                            // quitting counts from the win.
                            GameOverTimer = GameOverInterval;
                        }
                        break;

                    case GameStates.GameOver:

                        GameOverTimer -= (float)gameTime.ElapsedGameTime.Milliseconds;

                        if (GameOverTimer <= 0) 
                        {
                            CanQuit = true;
                        }

                        break;
                }
            }

        }

        public override void HandleInput(GameTime gameTime, InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");

            // Look up inputs for the first player.
            int playerIndex = 0;

            var keyboardState = input.CurrentKeyboardStates[playerIndex];
            var gamePadState = input.CurrentGamePadStates[playerIndex];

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
                ScreenManager.AddScreen(new PauseMenuScreen(-1, -1, false, false, false, false, true, false, null, null), ControllingPlayer);
                
            }

            switch (CurrentGameState)
            {
               
                case GameStates.Playing:

                    // Each player i reads gamepad i, but all share keyboard 0 and the one mouse.
                    // PlayerList must not hold more players than there are gamepad state slots.
                    for (int i = PlayerManager.PlayerList.Count - 1; i >= 0; i--)
                    {
                        PlayerManager.PlayerList[i].HandleControllerInput(input.CurrentGamePadStates[i], input.LastGamePadStates[i],
                                input.CurrentKeyboardStates[0], input.LastKeyboardStates[0], input.CurrentMouseState, input.LastMouseState, gameTime, Vector2.Zero, -1);

                        WeaponsManager.HandleControllerInput(input.CurrentGamePadStates[i], input.LastGamePadStates[i], input.CurrentKeyboardStates[0], input.LastKeyboardStates[0],
                                                         input.CurrentMouseState, input.LastMouseState, PlayerManager.PlayerList[i], gameTime);
                    }

                    break;

                case GameStates.GameOver:

                    if (CanQuit &&
                        ((gamePadState.IsButtonDown(Buttons.A) && input.LastGamePadStates[playerIndex].IsButtonUp(Buttons.A)) ||
                         (keyboardState.IsKeyDown(Keys.Enter) && input.LastKeyboardStates[playerIndex].IsKeyUp(Keys.Enter))))
                    {
                        LoadingScreen.Load(ScreenManager, true, null, new BackgroundMenuScreen(), new MainMenuScreen());
                    }

                    break;
            }
            
        }

        public override void Draw(GameTime gameTime)
        {

            //Get the graphics Device
            GraphicsDevice graphics = ScreenManager.GraphicsDevice;

            //clear the backbuffer
            graphics.Clear(ClearOptions.Target, Color.Black, 0, 0);


            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            // With BackToFront sorting, layer depth 1.0 puts the background at the back no matter
            // when it is drawn.
            spriteBatch.Begin(SpriteSortMode.BackToFront, null, null, null, null, null, ScreenManager.Scale);

            //draw background
            spriteBatch.Draw(backgroundTexture, new Vector2(0, 0), null, Color.White,
               0f, Vector2.Zero, 1.0f, SpriteEffects.None, 1.0f);

            switch (CurrentGameState)
            {
                //draw gameplay items here
                case GameStates.Starting:

                    ScoreBoardManager.Draw(spriteBatch, false);

                    // The s format with an escaped space shows only the seconds part of the
                    // remaining time. For example, 3500 ms shows "3 ".
                    TimeSpan outputText = TimeSpan.FromMilliseconds(GameStartTimer);

                    spriteBatch.DrawString(gameFont, outputText.ToString(@"s\ "),
                                       new Vector2(900, 300), Color.White, 0f, Vector2.Zero,
                                       4f, SpriteEffects.None, 1f);

                    PlayerManager.Draw(spriteBatch);

                    break;

                case GameStates.Playing://main game

                    //draw ScoreBoard
                    ScoreBoardManager.Draw(spriteBatch, false);

                    PowerUpManager.Draw(spriteBatch);

                    itAura.Draw(spriteBatch);//the aura to show who is "it"

                    itFlag.Draw(spriteBatch);//the it flag

                    ParticleEffectManager.Draw(spriteBatch);

                    PlayerManager.Draw(spriteBatch);

                    EnemyManager.Draw(spriteBatch);

                    WeaponsManager.Draw(spriteBatch);

                    break;

                case GameStates.GameOver://Game over screen

                    ScoreBoardManager.Draw(spriteBatch, false);

                    spriteBatch.DrawString(gameFont, WinningPlayerName + " WON THE GAME!!!",
                                           new Vector2(500, 300), Color.White, 0f, Vector2.Zero,
                                           2f, SpriteEffects.None, 1f);

                    // "Press A To Continue" only appears once GameOverTimer has run down from 3000
                    // ms.
                    if (CanQuit == true) //show this when the user is allowed to exit
                    {
                        spriteBatch.DrawString(gameFont, "Press A To Continue",
                                           new Vector2(500, 500), Color.White, 0f, Vector2.Zero,
                                           2f, SpriteEffects.None, 1f);
                    }

                    PlayerManager.Draw(spriteBatch);
                    EnemyManager.Draw(spriteBatch);

                    break;
            }

            spriteBatch.End();

            // If the game is transitioning on or off, fade it out to black.
            if (TransitionPosition > 0 || pauseAlpha > 0)
            {
                // When fully paused and transitioned on, pauseAlpha / 2 = 0.5 gives alpha 0.5, so
                // the game shows half-dimmed behind the menu.
                float alpha = MathHelper.Lerp(1f - TransitionAlpha, 1f, pauseAlpha / 2);

                ScreenManager.FadeBackBufferToBlack(alpha);
            }
        }

        public void UpdateTag(GameTime gameTime)
        {
            if (!isFirstItAwarded)//if nobody has "it" yet lets find the first person to gain a kill
            {
                foreach (Player player in PlayerManager.PlayerList)
                {
                    // There is no break, so if several players have a kill in the same update, the
                    // last one in PlayerList becomes "it".
                    if (player.KillScore > 0)
                    {
                        // PlayerIndex is later used to index PlayerList, so a player's PlayerIndex
                        // must equal its position in the list.
                        playerWhosIt = player.PlayerIndex;//the player with a kill is "it"
                        isFirstItAwarded = true;//dont check for first kill every update
                    }
                }
            }
            else//first it been made lets see who if anyone has "it"
            {
                if (playerWhosIt == -1)//if no one has "it" lets see if anyone is hitting the "it flag"
                {
                    foreach (Player player in PlayerManager.PlayerList)
                    {
                        // Only active players can pick up the flag. A pickup needs the centres
                        // closer than the player's radius plus half the flag width. With no break,
                        // if several touch it at once the last one in the list wins.
                        if ((player.Active) && (Vector2.Distance(player.Position, itFlag.Position) < (player.CollRadius + itFlag.Width / 2)))//if player hits the flag make them "it"
                        {
                            playerWhosIt = player.PlayerIndex;
                            itFlag.Active = false;
                            itFlag.Position = offScreenPosition;//move the flag offscreen
                        }
                    }
                    // The flag only animates while nobody is "it". Once it is picked up it sits
                    // offscreen and inactive until the next death.
                    itFlag.Update(gameTime);
                }
                else if (playerWhosIt >= 0)
                {
                    // While "it" is alive, the aura follows them each update and takes their
                    // colour. The first update after they die drops the flag instead.
                    if (PlayerManager.PlayerList[playerWhosIt].Dead == false)//lets make sure they are alive
                    {
                        // Milliseconds is the whole-millisecond part of the frame time, so a 16.7
                        // ms frame adds 16 to the score, and a frame of a second or more loses its
                        // whole seconds.
                        PlayerManager.PlayerList[playerWhosIt].TimeScore += gameTime.ElapsedGameTime.Milliseconds;//update the time the player is it
                        itAura.Active = true;
                        itAura.Position = PlayerManager.PlayerList[playerWhosIt].Position;//update the position of the it aura to the player position
                        itAura.Rotation = PlayerManager.PlayerList[playerWhosIt].Rotation;
                        itAura.Animations.Color = PlayerManager.PlayerList[playerWhosIt].PlayerColor;
                        itAura.Update(gameTime);
                    }
                    else
                    {
                        // The aura only moves while "it" is alive, so it still holds the position
                        // from the last live update, which is where "it" died.
                        itFlag.Position = itAura.Position;//set the flag to where the aura is(basically the point where "IT" died)
                        itFlag.Active = true;

                        itAura.Active = false;
                        itAura.Position = offScreenPosition;//move the aura offscreen
                        playerWhosIt = -1;//now there is no longer an "it"
                    }
                }
            }
        }
    }
}
