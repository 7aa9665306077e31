// LoadingScreen: moves the game from one set of screens to another. It makes every current screen
// exit, waits until they are gone, then adds the new screens in their place.
using System;
using GameStateManagement;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace World_Destroyers
{
    /// <summary>
    /// Sits alone on the stack between two sets of screens, so the old screens release their
    /// content before the new ones load theirs. A slow load shows "Loading..." while it waits.
    /// </summary>
    class LoadingScreen : GameScreen
    {
        #region Fields

        const string LoadingMessage = "Loading...";

        readonly bool loadingIsSlow;
        readonly GameScreen[] screensToLoad;

        /// <summary>
        /// True once the screens being replaced have left the stack (and, for a slow load, once
        /// the message has been drawn fully on), so the new screens may be added.
        /// </summary>
        bool otherScreensAreGone;

        #endregion

        #region Initialization

        /// <summary>
        /// Only Load creates loading screens.
        /// </summary>
        private LoadingScreen(bool loadingIsSlow, GameScreen[] screensToLoad)
        {
            this.loadingIsSlow = loadingIsSlow;
            this.screensToLoad = screensToLoad ?? new GameScreen[0];

            TransitionOnTime = TimeSpan.FromSeconds(0.5);
        }

        /// <summary>
        /// Replaces every screen on the stack with screensToLoad, added in order (the first ends
        /// at the bottom) with controllingPlayer. Set loadingIsSlow when the new screens take long
        /// to activate, so "Loading..." is shown meanwhile.
        /// </summary>
        public static void Load(ScreenManager screenManager, bool loadingIsSlow, PlayerIndex? controllingPlayer, params GameScreen[] screensToLoad)
        {
            foreach (GameScreen screen in screenManager.GetScreens())
            {
                screen.ExitScreen();
            }

            LoadingScreen loadingScreen = new LoadingScreen(loadingIsSlow, screensToLoad);

            screenManager.AddScreen(loadingScreen, controllingPlayer);
        }

        #endregion

        #region Update and Draw

        /// <summary>
        /// Once the old screens are gone, removes this screen and adds the new ones. Elapsed time
        /// is then reset, so the time spent activating them does not count as a long frame.
        /// </summary>
        public override void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            base.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

            // A fast load does not wait for a frame to be drawn first.
            if (!loadingIsSlow && IsOnlyScreen())
            {
                otherScreensAreGone = true;
            }

            if (otherScreensAreGone)
            {
                ScreenManager.RemoveScreen(this);

                foreach (GameScreen screen in screensToLoad)
                {
                    if (screen != null)
                    {
                        ScreenManager.AddScreen(screen, ControllingPlayer);
                    }
                }

                ScreenManager.Game.ResetElapsedTime();
            }
        }

        /// <summary>
        /// Draws "Loading..." for a slow load. The switch waits until this screen is alone and
        /// fully on and has been drawn once, so the message is on the screen while the new
        /// screens activate.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            if (!loadingIsSlow)
            {
                return;
            }

            if (State == ScreenState.Active && IsOnlyScreen())
            {
                otherScreensAreGone = true;
            }

            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Menufont;

            Vector2 screenSize = new Vector2(ScreenManager.VirtualWidth, ScreenManager.VirtualHeight);
            Vector2 textSize = font.MeasureString(LoadingMessage);
            Vector2 textPosition = (screenSize - textSize) / 2;

            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend, null, null, null, null, ScreenManager.Scale);
            spriteBatch.DrawString(font, LoadingMessage, textPosition, Color.White * TransitionAlpha);
            spriteBatch.End();
        }

        /// <summary>
        /// Whether this is the only screen left on the stack.
        /// </summary>
        bool IsOnlyScreen()
        {
            GameScreen[] screens = ScreenManager.GetScreens();

            return screens.Length == 1 && screens[0] == this;
        }

        #endregion
    }
}
