/*
 * Draws the animated title backdrop and runs player check-in for up to four slots, tracked in the
 * shared PlayerManager.PlayersCheckedIn array. HandleInput reads keyboard X/Y and each gamepad's
 * X/Y to check players in or out, and may assign the keyboard to a slot through
 * Options.IsKeyboardMouseEnabled. Update counts the checked-in slots into Options.NumberOfPlayers,
 * blinks the join prompt and cycles its colour. Draw and its helpers read that shared state to
 * pick the slot panels and where the prompt goes, and they also advance the title, asteroid and
 * earth animations on each frame drawn.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System;
using GameStateManagement;

namespace World_Destroyers
{
    class BackgroundMenuScreen : GameScreen
    {        
        ContentManager content;
        SpriteFont font, joinFont;
        /// <summary>
        /// Indexed by player slot 0–3. A slot shows its "on" texture while checked in and its "off"
        /// texture otherwise.
        /// </summary>
        Texture2D[] PlayerOnTextures = new Texture2D[4];
        Texture2D[] PlayerOffTextures = new Texture2D[4];

        /// <summary>
        /// Blink lengths in milliseconds: the prompt shows for 1000 ms, then hides for 400 ms.
        /// </summary>
        const int joinTextOnInterval = 1000;
        const int joinTextOffInterval = 400;
        int joinTextTimer;
        bool isJoinTextOn = true;
        /// <summary>
        /// True when at least one player was checked in on the last Update. Update uses it to spot
        /// the moment the last player leaves.
        /// </summary>
        bool wasJoined;

        string JoinString = "PRESS X TO JOIN!";
        
        Texture2D backgroundTexture;
        Texture2D asteroidsTexture;
        Texture2D earthTexture;
        Texture2D titleTexture;

        /// <summary>
        /// The asteroids pulse in scale: from 1.4 they shrink to 1, then swing between 1 and 1.1.
        /// </summary>
        bool isAsteroidsShrinking;
        float asteroidsScale;
        float titleScale;
        float earthColorMultiplier;
        bool hasTitleDropSoundPlayed;

        /// <summary>
        /// The prompt colour blends from each entry to the next and wraps from Gold back to
        /// Crimson.
        /// </summary>
        Color[] cycleColors = { Color.Crimson, Color.DodgerBlue, Color.Green, Color.Gold };
        Color currentColor = Color.Crimson;
        int currentColorIndex = 0;
        float cycleCounter = 0;

        public BackgroundMenuScreen()
        {
            TransitionOnTime = TimeSpan.FromSeconds(0.5);
            TransitionOffTime = TimeSpan.FromSeconds(0.5);
            
            ScreenName = "bgScreen";
        }

        /// <summary>
        /// State is reset only on a fresh activation, so a preserved instance keeps its animation
        /// progress. Assets come from the shared Resources holder rather than from this screen's
        /// ContentManager.
        /// </summary>
        public override void Activate(bool instancePreserved)
        {
            if (!instancePreserved)
            {
                if (content == null)
                    content = new ContentManager(ScreenManager.Game.Services, "Content");

                font = Resources.menuFontCustom;
                joinFont = Resources.textFont;

                backgroundTexture = Resources.backgroundTexture;
                asteroidsTexture = Resources.asteroidsTexture;
                earthTexture = Resources.earthTexture;
                titleTexture = Resources.titleTexture;

                PlayerOnTextures[0] = Resources.Player1OnTexture;
                PlayerOnTextures[1] = Resources.Player2OnTexture;
                PlayerOnTextures[2] = Resources.Player3OnTexture;
                PlayerOnTextures[3] = Resources.Player4OnTexture;

                PlayerOffTextures[0] = Resources.Player1OffTexture;
                PlayerOffTextures[1] = Resources.Player2OffTexture;
                PlayerOffTextures[2] = Resources.Player3OffTexture;
                PlayerOffTextures[3] = Resources.Player4OffTexture;

                isAsteroidsShrinking = true;
                
                asteroidsScale = 1.4f;
                // The title starts at four times its size and drops to 1 in Draw.
                titleScale = 4;
                earthColorMultiplier = 0;

                hasTitleDropSoundPlayed = false;

                isJoinTextOn = true;
                wasJoined = false;
                // Starting with a full "on" interval makes the prompt visible right away.
                joinTextTimer = joinTextOnInterval;
            }
        }

        public override void Unload()
        {
            content.Unload();
        }

        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            // Counts the true entries in PlayersCheckedIn. With two slots checked in,
            // NumberOfPlayers becomes 2.
            int activePlayerCounter = 0;

            for (int i = 0; i < PlayerManager.PlayersCheckedIn.Length; ++i)
            {
                if (PlayerManager.PlayersCheckedIn[i])
                    ++activePlayerCounter;
            }

            Options.NumberOfPlayers = activePlayerCounter;

            if (Options.NumberOfPlayers <= 0)
            {
                // With nobody checked in, the keyboard is unassigned (-1), so the next keyboard X
                // press in HandleInput picks a slot again.
                Options.IsKeyboardMouseEnabled = -1;
                
                // When the last player has just left, the prompt restarts visible with a full 1000
                // ms on-phase instead of resuming mid-blink.
                if (wasJoined)
                {
                    isJoinTextOn = true;
                    joinTextTimer = joinTextOnInterval;
                }

                wasJoined = false;
            }
            else
                wasJoined = true;

            // Update the timer and when done: toggle the join text, reset timer.
            joinTextTimer -= gameTime.ElapsedGameTime.Milliseconds;
            // The timer is in milliseconds and is reloaded with the length of the phase being
            // entered. It is not carried over, so any overshoot past zero is dropped.
            if (joinTextTimer <= 0)
            {
                if(isJoinTextOn)
                {
                    isJoinTextOn = false;
                    joinTextTimer = joinTextOffInterval;
                }
                else
                {
                    isJoinTextOn = true;
                    joinTextTimer = joinTextOnInterval;
                }
            }

            // The blend advances 0.01 per update, so each colour-to-colour blend takes 100
            // updates. Index 3 (Gold) blends back toward index 0.
            cycleCounter += 0.01f;
            if (currentColorIndex <= 2)
                currentColor = Color.Lerp(cycleColors[currentColorIndex], cycleColors[currentColorIndex+1], cycleCounter);
            else
                currentColor = Color.Lerp(cycleColors[currentColorIndex], cycleColors[0], cycleCounter);
            
            if(cycleCounter >= 1.0f)
            {
                cycleCounter = 0;
                ++currentColorIndex;
                if (currentColorIndex >= 4)
                    currentColorIndex = 0;
            }

            // Passing false for coveredByOtherScreen makes the base screen logic treat this screen
            // as uncovered, so it stays up behind screens added over it.
            base.Update(gameTime, otherScreenHasFocus, false);
        }

        public override void HandleInput(GameTime gameTime, InputState input)
        {
            if (input == null)
                throw new ArgumentNullException("input");
            
            // Each pass handles player slot i. The keyboard check runs on every pass, while
            // gamepad i drives only slot i.
            for(int i = 0; i < 4; ++i)
            {
                // Keyboard presses count only on the key-down edge (down now, up last frame), so
                // holding X does not repeat.
                if(input.CurrentKeyboardStates[0].IsKeyDown(Keys.X) && input.LastKeyboardStates[0].IsKeyUp(Keys.X))
                {
                    // With no keyboard owner yet, the first slot not checked in becomes the
                    // keyboard's slot. The check-in below then marks slot i, the current loop
                    // index.
                    if (Options.IsKeyboardMouseEnabled == -1)
                    {
                        for(int n = 0; n < PlayerManager.PlayersCheckedIn.Length; ++ n)
                        {
                            if (PlayerManager.PlayersCheckedIn[n] == false)
                            {
                                Options.IsKeyboardMouseEnabled = n;
                                break;
                            }
                        }

                        // Allow players to drop in.
                        if(Options.IsDemoMode && Options.NumberOfPlayers >= 2)
                            ScreenManager.AddScreen(new MessageBoxScreen("Only 2 players can play in the Demo.", 1), null);
                        else
                        {
                            PlayerManager.PlayersCheckedIn[i] = true;
                            AudioManager.PlaySound("dropInSound", true);
                        }
                    }
                }

                // Only the slot that owns the keyboard responds to keyboard X (join) and Y (leave)
                // here.
                if (Options.IsKeyboardMouseEnabled == i)
                { 
                    if (input.CurrentKeyboardStates[0].IsKeyDown(Keys.X) && input.LastKeyboardStates[0].IsKeyUp(Keys.X))
                    {
                        // Allow players to drop in.
                        if (Options.IsDemoMode && Options.NumberOfPlayers >= 2)
                            ScreenManager.AddScreen(new MessageBoxScreen("Only 2 players can play in the Demo.", 1), null);
                        else
                        {
                            PlayerManager.PlayersCheckedIn[i] = true;
                            AudioManager.PlaySound("dropInSound", true);
                        }
                    }

                    if (input.CurrentKeyboardStates[0].IsKeyDown(Keys.Y) && input.LastKeyboardStates[0].IsKeyUp(Keys.Y))
                    {
                        PlayerManager.PlayersCheckedIn[i] = false;
                        // After leaving, the keyboard is released back to -1 unless it owned slot
                        // 0.
                        if (Options.IsKeyboardMouseEnabled != 0)
                            Options.IsKeyboardMouseEnabled = -1;
                    }
                }

                // Gamepad X checks in slot i on the press edge: pressed now and released last
                // frame.
                if (input.CurrentGamePadStates[i].Buttons.X == ButtonState.Pressed)
                {
                    if (input.LastGamePadStates[i].Buttons.X == ButtonState.Released)
                    {
                        // Allow players to drop in.
                        if (Options.IsDemoMode && Options.NumberOfPlayers >= 2)
                            ScreenManager.AddScreen(new MessageBoxScreen("Only 2 players can play in the Demo.", 1), null);
                        else
                        {
                            PlayerManager.PlayersCheckedIn[i] = true;
                            AudioManager.PlaySound("dropInSound", true);
                        }
                    }
                }

                // Gamepad Y checks slot i out. This path does not touch the keyboard owner.
                if (input.CurrentGamePadStates[i].Buttons.Y == ButtonState.Pressed)
                {
                    if (input.LastGamePadStates[i].Buttons.Y == ButtonState.Released)
                    {
                        // Allow Players to drop out.
                        PlayerManager.PlayersCheckedIn[i] = false;
                    }
                }
            }
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont menuFont = ScreenManager.MenufontCustom;
            SpriteFont bigFont = ScreenManager.BigFont;

            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;

            Rectangle fullscreen = new Rectangle(0, 0, viewport.Width, viewport.Height);
            
            // BackToFront sorting orders sprites by layer depth, with 1 at the back, so the order
            // of draw calls below does not set the stacking. Positions are transformed by
            // ScreenManager.Scale.
            spriteBatch.Begin(SpriteSortMode.BackToFront, null, null,
                null, null, null, ScreenManager.Scale);
            
            DrawPlayerCheckIn(spriteBatch);
            DrawTitleScreenBG(spriteBatch);

            // With nobody checked in, the big prompt is centred on screen. Otherwise a smaller
            // prompt scaled 1.5 sits lower at y 870. Both are centred horizontally by an origin of
            // half the text width.
            if(Options.NumberOfPlayers <= 0)
                if(isJoinTextOn)
                    spriteBatch.DrawString(Resources.textFontBig, JoinString, new Vector2(960, (540)), currentColor * TransitionAlpha, 0, new Vector2(Resources.textFontBig.MeasureString(JoinString).X / 2, 0), 1, SpriteEffects.None, 0);
            if (Options.NumberOfPlayers > 0)
                if (isJoinTextOn)
                    spriteBatch.DrawString(joinFont, JoinString, new Vector2(960, (870)), (currentColor*TransitionAlpha), 0, new Vector2(joinFont.MeasureString(JoinString).X / 2, 0), 1.5f, SpriteEffects.None, 0);

            spriteBatch.End();
        }
        
        void DrawPlayerCheckIn(SpriteBatch spriteBatch)
        {
            // Slot panels sit 480 units apart along y 977: x is 23, 503, 983 and 1463 for slots 0
            // to 3. They are drawn at depth 0.91.
            for (int i = 0; i < 4; ++i)
            {
                if (PlayerManager.PlayersCheckedIn[i])
                {
                    spriteBatch.Draw(PlayerOnTextures[i], new Vector2(23 + (i * 480), 977), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.91f);
                }
                else
                    spriteBatch.Draw(PlayerOffTextures[i], new Vector2(23 + (i * 480), 977), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0.91f);
            }
        }

        /// <summary>
        /// These animations step once per Draw call, not by elapsed time, so their speed follows
        /// the frame rate.
        /// </summary>
        void DrawTitleScreenBG(SpriteBatch spriteBatch)
        {
            // Title
            titleScale -= 0.08f;
            // The title drops by 0.08 per frame from 4 and passes below 1 on the 38th frame (4 −
            // 38 × 0.08 = 0.96). It is then clamped to 1, and the drop sound plays once per
            // activation.
            if(titleScale < 1)
            {
                titleScale = 1;

                if(!hasTitleDropSoundPlayed)
                {
                    AudioManager.PlaySound("titleDrops", true);
                    hasTitleDropSoundPlayed = true;
                }
            }

            // Asteroids
            if(isAsteroidsShrinking)
            {
                // Shrinking from 1.4 to 1 at 0.0003 per frame takes about 1334 frames. After that
                // the asteroids grow back to 1.1 over 500 frames and shrink again over about 334.
                asteroidsScale -= 0.0003f;
                if(asteroidsScale < 1)
                {
                    asteroidsScale = 1;
                    isAsteroidsShrinking = false;
                }
            }
            else
            {
                asteroidsScale += 0.0002f;
                if(asteroidsScale > 1.1)
                {
                    asteroidsScale = 1.1f;
                    isAsteroidsShrinking = true;
                }
            }

            // The earth fades in from black to full colour over 100 frames and then stays at full
            // colour.
            earthColorMultiplier += 0.01f;
            if (earthColorMultiplier > 1)
                earthColorMultiplier = 1;
            Color earthColor = Color.White * earthColorMultiplier;

            // Depths 1, 0.99, 0.98 and 0.97 stack, from back to front, the background, earth,
            // asteroids and title. The background, asteroids and title fade with the screen
            // transition via TransitionAlpha.
            spriteBatch.Draw(backgroundTexture, new Vector2(0, 0), null, new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha), 0, new Vector2(0, 0), 1f, SpriteEffects.None, 1);
            
            spriteBatch.Draw(earthTexture, new Vector2(0, 0), null, earthColor, 0, new Vector2(0, 0), 1f, SpriteEffects.None, 0.99f);

            spriteBatch.Draw(asteroidsTexture, new Vector2(960, 380), null, new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha), 0, new Vector2(earthTexture.Width / 2, 0), asteroidsScale, SpriteEffects.None, 0.98f);
            
            // The origin at the texture centre makes the title scale around the screen point
            // 960,540.
            spriteBatch.Draw(titleTexture, new Vector2(960, 540), null, new Color(TransitionAlpha, TransitionAlpha, TransitionAlpha), 0, new Vector2(titleTexture.Width / 2, titleTexture.Height / 2), titleScale, SpriteEffects.None, 0.97f);

            string text = "";

            if (Options.IsDemoMode)
                text = "Ver - 1.08 DEMO";
            else
                text = "Ver - 1.08";

            // The version label is drawn at depth 0, the front, in plain white and unaffected by
            // TransitionAlpha.
            spriteBatch.DrawString(font, text, new Vector2(10, 5), Color.White, 0, new Vector2(0, 0), 1, SpriteEffects.None, 0);
        }
    }
}
