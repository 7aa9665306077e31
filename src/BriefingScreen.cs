/*
 * Runs the briefing shown before a story level. The screen zooms a planet backdrop, shows the ship
 * and a marked target on a map, then hands control to an instruction panel before launching the
 * level. Activate loads shared resources, builds the instruction manager and map positions, and
 * sets CurrentGameState to Starting. Update moves that state forward: Starting waits out a delay
 * and zooms until the planet scale reaches its cap, Playing runs the instructions until input
 * finishes them, and GameOver waits briefly before allowing a launch. HandleInput starts a
 * StoryScreen through LoadingScreen, and Draw layers the backdrop, map objects and messages by
 * that same state.
 */
using System;
using GameStateManagement;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace World_Destroyers
{
    internal class BriefingScreen : GameScreen
    {
        private ContentManager content;

        private SpriteFont gameFont;

        /// <summary>
        /// Scale of the planet backdrop. It grows by 0.008 per update once the zoom delay ends and
        /// stops at PlanetZoomCap, so going from 1 to 1.6 takes about 75 updates.
        /// </summary>
        private float PlanetZoomAmount = 1f;

        /// <summary>
        /// Reset by InitializeBreifingScreen to 1.2 for levels 31 to 40 and to 1.6 for all other
        /// levels; reaching it ends the Starting state.
        /// </summary>
        private float PlanetZoomCap = 1.6f;

        /// <summary>
        /// Scale of the star backdrop. It grows by 0.003 per update in step with the planet zoom,
        /// so it ends near 1.225 when the planet reaches a 1.6 cap.
        /// </summary>
        private float StarsZoomAmount = 1f;

        private float StarsZoomCap = 1.3f;

        /// <summary>
        /// Fade from 0 to 1 while another screen covers this one. Draw halves it when darkening the
        /// back buffer.
        /// </summary>
        private float pauseAlpha;
        /// <summary>
        /// Start or Back on a gamepad, or Escape, opens the pause menu.
        /// </summary>
        private readonly InputAction pauseAction;

        /// <summary>
        /// Built for the current level, or for level 1 when a custom level file is used. It is
        /// updated and drawn in Playing and GameOver, and its input handler decides when the
        /// instructions are finished.
        /// </summary>
        private InstructionManager InstructionManager1;

        /// <summary>
        /// For a non-custom level this indexes mapLocation and Info.distanceFromEarth, so it must
        /// lie within 0 to 89.
        /// </summary>
        private int currentLevel;

        /// <summary>
        /// When true, slot 1 stands in for the level when choosing map positions and instructions,
        /// and StoryScreen is launched with level -1 and the requested file.
        /// </summary>
        private bool customLevelEnabled;

        private string requestedLevelFile;

        /// <summary>
        /// Only moves forward, from Starting to Playing to GameOver, and never returns to an
        /// earlier state.
        /// </summary>
        public GameStates CurrentGameState;

        /// <summary>
        /// Milliseconds left before the zoom starts; InitializeBreifingScreen sets it to 1000.
        /// </summary>
        private float ZoomDelayTimer;

        private const int ZoomDelayInterval = 1000;

        /// <summary>
        /// Counts down from GameOverInterval during GameOver; when it reaches zero or below,
        /// CanAdvance is set.
        /// </summary>
        private float GameOverTimer;

        private float GameOverInterval;

        private bool isNewGame;

        /// <summary>
        /// Gates both the A-press launch and the launch prompt, so a press held over from the
        /// instructions does not launch the level at once.
        /// </summary>
        private bool CanAdvance;

        private bool isShowInstructions;

        /// <summary>
        /// The textures are taken from the shared Resources holder and are not loaded through this
        /// screen's ContentManager.
        /// </summary>
        private Texture2D EarthMarsExploded;

        private Texture2D EarthMarsPlanets;

        private Texture2D InnerSystemPlanets;

        private Texture2D OuterSystemPlanets;

        private Texture2D StarBackground;

        private Texture2D UnknownTexture;

        private Texture2D FightersTexture;

        private Texture2D DestroyerTexture;

        private Texture2D AsteroidsTexture;

        private Texture2D ShipTexture;

        private Texture2D Selection1;

        private Texture2D Selection2;

        private Texture2D Selection3;

        private Texture2D SelectionText;

        private Texture2D RandomText;

        /// <summary>
        /// Label animation that follows the asteroid marker at an offset of 130 to the right and
        /// 130 up.
        /// </summary>
        private Animation SelectionTextAnimation;

        private readonly System.Random random = new System.Random();

        /// <summary>
        /// Starts 100 units right of the level's map point and drifts left until it reaches that
        /// point.
        /// </summary>
        private Vector2 asteroidsPosition;

        /// <summary>
        /// Starts 100 units left of the level's map point and drifts right until it is 50 units
        /// short of it.
        /// </summary>
        private Vector2 playerPosition;

        /// <summary>
        /// The three ring angles and the asteroid angle are in radians and change by a fixed amount
        /// on each update, so they are not scaled by frame time.
        /// </summary>
        private float selection1Angle;

        private float selection2Angle;

        private float selection3Angle;

        private float asteroidsAngle;

        private float playerAngle;

        /// <summary>
        /// One screen point per level slot, derived from Info.distanceFromEarth by
        /// InitializeMapLocations.
        /// </summary>
        private Vector2[] mapLocation = new Vector2[90];

        /// <summary>
        /// Fades in over 1.5 seconds and out over 0.5 seconds. Any non-null file name switches the
        /// screen into custom-level mode. Constructing the screen also sets the global game mode to
        /// Story.
        /// </summary>
        public BriefingScreen(int level, string requestedLevelFileEntry = null)
        {
            ScreenName = "BriefingScreen";
            TransitionOnTime = TimeSpan.FromSeconds(1.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
            pauseAction = new InputAction(new Buttons[] { Buttons.Start, Buttons.Back }, new Keys[] { Keys.Escape }, true);
            requestedLevelFile = requestedLevelFileEntry;
            if (requestedLevelFileEntry != null)
            {
                customLevelEnabled = true;
            }
            currentLevel = level;
            Options.CurrentGameMode = Options.GameModes.Story;
        }

        /// <summary>
        /// Setup runs only when the instance is not preserved; a preserved instance keeps its state
        /// as it was. The ContentManager must exist before PlayerManager and the instruction
        /// manager load through it, and InitializeMapLocations must run before
        /// InitializeBreifingScreen because the latter reads mapLocation.
        /// </summary>
        public override void Activate(bool instancePreserved)
        {
            if (!instancePreserved)
            {
                if (content == null)
                {
                    content = new ContentManager(ScreenManager.Game.Services, "Content");
                }
                AudioManager.StopAllSounds();
                AudioManager.PlayLevelMusic(-currentLevel);
                AudioManager.PlaySound("spaceRumble", false);
                gameFont = Resources.menuFontCustom;
                EarthMarsExploded = Resources.EarthMarsExploded;
                EarthMarsPlanets = Resources.EarthMarsPlanets;
                InnerSystemPlanets = Resources.InnerSystemPlanets;
                OuterSystemPlanets = Resources.OuterSystemPlanets;
                StarBackground = Resources.StarBackground;
                AsteroidsTexture = Resources.AsteroidsTexture;
                ShipTexture = Resources.ShipTexture;
                Selection1 = Resources.Selection1;
                Selection2 = Resources.Selection2;
                Selection3 = Resources.Selection3;
                SelectionText = Resources.SelectionText;
                RandomText = Resources.RandomText;
                SelectionTextAnimation = new Animation();
                SelectionTextAnimation.Initialize(SelectionText, Vector2.Zero, Vector2.Zero, 100, 64, 16, 90, -1, -1, Color.White, 1f, true, 0.83f);
                PlayerManager.LoadContent(content, true);
                isNewGame = true;
                PlayerManager.Initialize(isNewGame);
                InstructionManager1 = new InstructionManager();
                // Custom levels always use the instruction set for level 1.
                if (customLevelEnabled)
                {
                    InstructionManager1 = new InstructionManager(1);
                }
                else
                {
                    InstructionManager1 = new InstructionManager(currentLevel);
                }
                InstructionManager1.LoadContent(content, true, false);
                InstructionManager1.Initialize();
                InitializeMapLocations();
                InitializeBreifingScreen();
                // The GameOver state waits 500 ms before the launch prompt appears and input is
                // accepted.
                GameOverInterval = 500f;
                GameOverTimer = GameOverInterval;
                CanAdvance = false;
                CurrentGameState = GameStates.Starting;
                isShowInstructions = true;
                // Resets the game clock so the time spent loading is not reported as one long
                // first frame.
                ScreenManager.Game.ResetElapsedTime();
            }
        }

        public override void Deactivate()
        {
            base.Deactivate();
        }

        /// <summary>
        /// Assumes Activate has created the ContentManager. Unloading it releases only what was
        /// loaded through it, which here means what PlayerManager and the instruction manager
        /// loaded.
        /// </summary>
        public override void Unload()
        {
            AudioManager.ClearCurrentlyPlaying();
            content.Unload();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Passing false keeps this screen from transitioning off while a pause menu sits on
            // top of it; pauseAlpha darkens it instead.
            base.Update(gameTime, otherScreenHasFocus, false);
            if (coveredByOtherScreen)
            {
                // Steps of 0.125 reach full fade after 8 updates.
                pauseAlpha = Math.Min(pauseAlpha + 0.125f, 1f);
            }
            else
            {
                pauseAlpha = Math.Max(pauseAlpha - 0.125f, 0f);
            }
            // The state machine advances only while the screen is active, so the timers and zoom
            // stand still while another screen has focus.
            if (IsActive)
            {
                switch (CurrentGameState)
                {
                    case GameStates.Starting:
                        {
                            // Only the millisecond component of the elapsed time is subtracted.
                            // For frames shorter than one second this equals the full delta.
                            ZoomDelayTimer -= gameTime.ElapsedGameTime.Milliseconds;
                            UpdateBreifingScreen(gameTime);
                            // The zoom grows by a fixed amount per update rather than per unit of
                            // time. From 1, a cap of 1.6 is reached after about 75 updates and a
                            // cap of 1.2 after about 25.
                            if (ZoomDelayTimer < 0f)
                            {
                                PlanetZoomAmount += 0.008f;
                                StarsZoomAmount += 0.003f;
                                if (PlanetZoomAmount >= PlanetZoomCap)
                                {
                                    PlanetZoomAmount = PlanetZoomCap;
                                    CurrentGameState = GameStates.Playing;
                                    break;
                                }
                            }
                            break;
                        }
                    case GameStates.Playing:
                        {
                            UpdateBreifingScreen(gameTime);
                            InstructionManager1.Update(gameTime);
                            break;
                        }
                    case GameStates.GameOver:
                        {
                            UpdateBreifingScreen(gameTime);
                            InstructionManager1.Update(gameTime);
                            // At 16 ms per frame, the 500 ms wait lasts about 32 updates.
                            GameOverTimer -= gameTime.ElapsedGameTime.Milliseconds;
                            if (GameOverTimer <= 0f)
                            {
                                CanAdvance = true;
                            }
                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            }
        }

        public override void HandleInput(GameTime gameTime, InputState input)
        {
            if (input == null)
            {
                throw new ArgumentNullException("input");
            }
            int playerIndex = 0;
            KeyboardState keyboardState = input.CurrentKeyboardStates[playerIndex];
            GamePadState gamePadState = input.CurrentGamePadStates[playerIndex];
            // True when gamepad 0 is disconnected now but was connected before; this also opens
            // the pause menu.
            bool gamePadState1 = (gamePadState.IsConnected ? false : input.GamePadWasConnected[playerIndex]);
            PlayerIndex playerIndex1;
            if (pauseAction.Evaluate(input, ControllingPlayer, out playerIndex1) || gamePadState1)
            {
                ScreenManager.AddScreen(new PauseMenuScreen(currentLevel, -1, false, true, false, false, true, false, null, null), ControllingPlayer);
            }
            // In every state, a fresh Y press on a player's gamepad, or on the keyboard for slot
            // 0, launches the level straight away. This skips the zoom and the instructions.
            for (int i = PlayerManager.PlayerList.Count - 1; i >= 0; i--)
            {
                if (PlayerManager.PlayerList[i] != null)
                {
                    if (input.CurrentGamePadStates[i].Buttons.Y == ButtonState.Pressed && input.LastGamePadStates[i].Buttons.Y == ButtonState.Released)
                    {
                        if (customLevelEnabled)
                        {
                            LoadingScreen.Load(ScreenManager, true, null, new GameScreen[] { new StoryScreen(-1, false, requestedLevelFile) });
                        }
                        else
                        {
                            LoadingScreen.Load(ScreenManager, true, null, new GameScreen[] { new StoryScreen(currentLevel, false, null) });
                        }
                    }
                    if (i == 0 && input.CurrentKeyboardStates[0].IsKeyDown(Keys.Y) && input.LastKeyboardStates[0].IsKeyUp(Keys.Y))
                    {
                        if (customLevelEnabled)
                        {
                            LoadingScreen.Load(ScreenManager, true, null, new GameScreen[] { new StoryScreen(-1, false, requestedLevelFile) });
                        }
                        else
                        {
                            LoadingScreen.Load(ScreenManager, true, null, new GameScreen[] { new StoryScreen(currentLevel, false, null) });
                        }
                    }
                }
            }
            GameStates currentGameState = CurrentGameState;
            switch (currentGameState)
            {
                case GameStates.Starting:
                    {
                        break;
                    }
                case GameStates.Playing:
                    {
                        // Every player's gamepad is checked, but all of them share keyboard 0. As
                        // soon as the instruction manager reports that it is done for any player,
                        // the briefing moves to GameOver.
                        for (int j = PlayerManager.PlayerList.Count - 1; j >= 0; j--)
                        {
                            if (PlayerManager.PlayerList[j] != null && InstructionManager1.HandleControllerInput(input.CurrentGamePadStates[j], input.LastGamePadStates[j], input.CurrentKeyboardStates[0], input.LastKeyboardStates[0]))
                            {
                                CurrentGameState = GameStates.GameOver;
                            }
                        }
                        break;
                    }
                case GameStates.GameOver:
                    {
                        // Until the 500 ms wait has passed, A presses are ignored here.
                        if (CanAdvance)
                        {
                            for (int k = PlayerManager.PlayerList.Count - 1; k >= 0; k--)
                            {
                                if (PlayerManager.PlayerList[k] != null && PlayerManager.PlayerList[k].HandleIsAPressed(input.CurrentGamePadStates[k], input.LastGamePadStates[k], input.CurrentKeyboardStates[0], input.LastKeyboardStates[0]))
                                {
                                    if (customLevelEnabled)
                                    {
                                        LoadingScreen.Load(ScreenManager, true, null, new GameScreen[] { new StoryScreen(-1, false, requestedLevelFile) });
                                    }
                                    else
                                    {
                                        LoadingScreen.Load(ScreenManager, true, null, new GameScreen[] { new StoryScreen(currentLevel, false, null) });
                                    }
                                }
                            }
                        }
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// The batch sorts back to front, so a larger layer depth is drawn further back. Stars are
        /// at 0.999, planets at 0.95, map objects between 0.84 and 0.851, and the launch text at 0,
        /// in front. ScreenManager.Scale is applied as the transform.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            GraphicsDevice graphics = ScreenManager.GraphicsDevice;
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            ScreenManager.GraphicsDevice.Clear(ClearOptions.Target, Color.Black, 0f, 0);
            spriteBatch.Begin(SpriteSortMode.BackToFront, null, null, null, null, null, ScreenManager.Scale);
            // The origin equals the position, so the zoom scales around the point (1100, 570) and
            // does not slide the texture.
            spriteBatch.Draw(StarBackground, new Vector2(1100f, 570f), null, Color.White, 0f, new Vector2(1100f, 570f), StarsZoomAmount, SpriteEffects.None, 0.999f);
            // Custom levels read the distance at slot 1, but they still test the passed level
            // number for the inner-system case.
            if (customLevelEnabled)
            {
                if (currentLevel >= 0 && currentLevel <= 1)
                {
                    spriteBatch.Draw(InnerSystemPlanets, new Vector2(1450f, 540f), null, Color.White, 0f, new Vector2(1450f, 540f), PlanetZoomAmount, SpriteEffects.None, 0.95f);
                }
                else if (Info.distanceFromEarth[1] >= Info.DistanceForOuterSystem)
                {
                    // The texture is drawn 400 units higher, with the same origin, so the zoom
                    // centres on a point shifted up by 400.
                    spriteBatch.Draw(OuterSystemPlanets, new Vector2(1100f, 570f) + new Vector2(0f, -400f), null, Color.White, 0f, new Vector2(1100f, 570f), PlanetZoomAmount, SpriteEffects.None, 0.95f);
                }
                else if (currentLevel < 2 || currentLevel > 19 && currentLevel < 60)
                {
                    spriteBatch.Draw(EarthMarsExploded, new Vector2(1100f, 570f) + new Vector2(0f, -400f), null, Color.White, 0f, new Vector2(1100f, 570f), PlanetZoomAmount, SpriteEffects.None, 0.95f);
                }
                else
                {
                    spriteBatch.Draw(EarthMarsPlanets, new Vector2(1100f, 570f) + new Vector2(0f, -400f), null, Color.White, 0f, new Vector2(1100f, 570f), PlanetZoomAmount, SpriteEffects.None, 0.95f);
                }
            }
            else if (currentLevel >= 0 && currentLevel <= 1)
            {
                spriteBatch.Draw(InnerSystemPlanets, new Vector2(1450f, 540f), null, Color.White, 0f, new Vector2(1450f, 540f), PlanetZoomAmount, SpriteEffects.None, 0.95f);
            }
            else if (Info.distanceFromEarth[currentLevel] >= Info.DistanceForOuterSystem)
            {
                spriteBatch.Draw(OuterSystemPlanets, new Vector2(1100f, 570f) + new Vector2(0f, -400f), null, Color.White, 0f, new Vector2(1100f, 570f), PlanetZoomAmount, SpriteEffects.None, 0.95f);
            }
            else if (currentLevel < 2 || currentLevel > 19 && currentLevel < 60)
            {
                spriteBatch.Draw(EarthMarsExploded, new Vector2(1100f, 570f) + new Vector2(0f, -400f), null, Color.White, 0f, new Vector2(1100f, 570f), PlanetZoomAmount, SpriteEffects.None, 0.95f);
            }
            else
            {
                spriteBatch.Draw(EarthMarsPlanets, new Vector2(1100f, 570f) + new Vector2(0f, -400f), null, Color.White, 0f, new Vector2(1100f, 570f), PlanetZoomAmount, SpriteEffects.None, 0.95f);
            }
            switch (CurrentGameState)
            {
                case GameStates.Starting:
                    {
                        DrawBriefingScreenObjects(spriteBatch, 1f);
                        break;
                    }
                case GameStates.Playing:
                    {
                        DrawBriefingScreenObjects(spriteBatch, 1f);
                        InstructionManager1.Draw(spriteBatch, isShowInstructions);
                        break;
                    }
                case GameStates.GameOver:
                    {
                        DrawBriefingScreenObjects(spriteBatch, 1f);
                        InstructionManager1.Draw(spriteBatch, isShowInstructions);
                        DrawGameOverMessages(spriteBatch);
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
            spriteBatch.End();
            if (TransitionPosition > 0f || pauseAlpha > 0f)
            {
                // With the screen fully shown (TransitionAlpha 1) and pauseAlpha 1, the result is
                // Lerp(0, 1, 0.5) = 0.5, a half-black overlay; during a transition the overlay
                // follows the transition instead.
                float alpha = MathHelper.Lerp(1f - TransitionAlpha, 1f, pauseAlpha / 2f);
                ScreenManager.FadeBackBufferToBlack(alpha);
            }
        }

        /// <summary>
        /// Level 1 shows no map objects at all. The selection rings are centred on the asteroid,
        /// and their depths of 0.84 and 0.841 put them in front of the asteroid (0.85) and the ship
        /// (0.851). All calls shown pass a fade of 1.
        /// </summary>
        private void DrawBriefingScreenObjects(SpriteBatch spriteBatch, float fadeAmount)
        {
            if (currentLevel != 1)
            {
                spriteBatch.Draw(AsteroidsTexture, asteroidsPosition, null, Color.White * fadeAmount, asteroidsAngle, new Vector2((float)(AsteroidsTexture.Width / 2), (float)(AsteroidsTexture.Height / 2)), 1f, SpriteEffects.None, 0.85f);
                spriteBatch.Draw(ShipTexture, playerPosition, null, Color.White * fadeAmount, playerAngle, new Vector2((float)(ShipTexture.Width / 2), (float)(ShipTexture.Height / 2)), 1f, SpriteEffects.None, 0.851f);
                spriteBatch.Draw(Selection1, asteroidsPosition, null, Color.White * fadeAmount, selection1Angle, new Vector2((float)(Selection1.Width / 2), (float)(Selection1.Height / 2)), 1f, SpriteEffects.None, 0.84f);
                spriteBatch.Draw(Selection2, asteroidsPosition, null, Color.White * fadeAmount, selection2Angle, new Vector2((float)(Selection2.Width / 2), (float)(Selection2.Height / 2)), 1f, SpriteEffects.None, 0.841f);
                spriteBatch.Draw(Selection3, asteroidsPosition, null, Color.White * fadeAmount, selection3Angle, new Vector2((float)(Selection3.Width / 2), (float)(Selection3.Height / 2)), 1f, SpriteEffects.None, 0.841f);
                SelectionTextAnimation.ColorMultiplier = fadeAmount;
                SelectionTextAnimation.Draw(spriteBatch);
            }
        }

        /// <summary>
        /// The origin is half the measured text width in unscaled units, so the 1.5 scale keeps the
        /// prompt centred at x = 960. The prompt appears only once advancing is allowed and only
        /// for non-negative levels.
        /// </summary>
        private void DrawGameOverMessages(SpriteBatch spriteBatch)
        {
            if (CanAdvance && currentLevel >= 0)
            {
                spriteBatch.DrawString(gameFont, Info.LaunchString, new Vector2(960f, 1030f), Color.White, 0f, new Vector2(gameFont.MeasureString(Info.LaunchString).X / 2f, 0f), 1.5f, SpriteEffects.None, 0f);
            }
        }

        /// <summary>
        /// For example, 90 degrees gives about 1.5708 radians.
        /// </summary>
        public float DegToRad(float degrees)
        {
            return (float)(degrees * Math.PI / 180);
        }

        /// <summary>
        /// Resets the zoom and the delay so that each activation replays the full zoom. It places
        /// the ship and the asteroid 100 units on either side of the level's map point, or of slot
        /// 1 for custom levels.
        /// </summary>
        private void InitializeBreifingScreen()
        {
            ZoomDelayTimer = 1000f;
            PlanetZoomAmount = 1f;
            StarsZoomAmount = 1f;
            if (currentLevel >= 31 && currentLevel <= 40)
            {
                PlanetZoomCap = 1.2f;
            }
            else
            {
                PlanetZoomCap = 1.6f;
            }
            if (customLevelEnabled)
            {
                playerAngle = DegToRad(90f);
                playerPosition = mapLocation[1];
                playerPosition.X -= 100f;
                asteroidsPosition = mapLocation[1];
                asteroidsPosition.X += 100f;
            }
            else
            {
                playerAngle = DegToRad(90f);
                playerPosition = mapLocation[currentLevel];
                playerPosition.X -= 100f;
                asteroidsPosition = mapLocation[currentLevel];
                asteroidsPosition.X += 100f;
            }
        }

        /// <summary>
        /// Slots below the outer-system distance are spread at 1100 units per unit of distance
        /// starting from x = 400; slots at or beyond it use 500 per unit starting from x = -250,
        /// and all sit at y = 150. For example, a distance of 0.5 gives x = 950, and an outer
        /// distance of 3 gives x = 1250.
        /// </summary>
        private void InitializeMapLocations()
        {
            for (int i = 0; i < 90; i++)
            {
                if (Info.distanceFromEarth[i] < Info.DistanceForOuterSystem)
                {
                    mapLocation[i] = new Vector2(400f + Info.distanceFromEarth[i] * 1100f, 150f);
                }
                else
                {
                    mapLocation[i] = new Vector2(-250f + Info.distanceFromEarth[i] * 500f, 150f);
                }
            }
        }

        /// <summary>
        /// Both branches run the same motion and differ only in which map slot they target. Moving
        /// 0.5 per update from the 100-unit offsets, the ship stops after 100 updates, 50 short of
        /// the point, and the asteroid settles on the point after 200 updates. The clamps keep both
        /// objects still after that.
        /// </summary>
        private void UpdateBreifingScreen(GameTime gameTime)
        {
            if (customLevelEnabled)
            {
                asteroidsPosition.X -= 0.5f;
                if (asteroidsPosition.X < mapLocation[1].X)
                {
                    asteroidsPosition.X = mapLocation[1].X;
                }
                asteroidsAngle += 0.02f;
                playerPosition.X += 0.5f;
                if (playerPosition.X > mapLocation[1].X - 50f)
                {
                    playerPosition.X = mapLocation[1].X - 50f;
                }
                selection1Angle += 0.01f;
                selection2Angle -= 0.02f;
                selection3Angle += 0.04f;
                SelectionTextAnimation.Position = asteroidsPosition + new Vector2(130f, -130f);
                SelectionTextAnimation.Update(gameTime);
            }
            else
            {
                asteroidsPosition.X -= 0.5f;
                if (asteroidsPosition.X < mapLocation[currentLevel].X)
                {
                    asteroidsPosition.X = mapLocation[currentLevel].X;
                }
                asteroidsAngle += 0.02f;
                playerPosition.X += 0.5f;
                if (playerPosition.X > mapLocation[currentLevel].X - 50f)
                {
                    playerPosition.X = mapLocation[currentLevel].X - 50f;
                }
                selection1Angle += 0.01f;
                selection2Angle -= 0.02f;
                selection3Angle += 0.04f;
                SelectionTextAnimation.Position = asteroidsPosition + new Vector2(130f, -130f);
                SelectionTextAnimation.Update(gameTime);
            }
        }

        /// <summary>
        /// Declared in the order the screen passes through them; Update and HandleInput never move
        /// back to an earlier state.
        /// </summary>
        public enum GameStates
        {
            Starting,
            Playing,
            GameOver
        }
    }
}
