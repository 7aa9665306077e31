// ScreenManager: the game component that holds the stack of screens, updates them, routes input
// to the one with the focus and draws them, in a virtual resolution scaled to the back buffer.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using World_Destroyers;

namespace GameStateManagement
{
    /// <summary>
    /// Manages the screen stack. The last screen added is the top one. Every frame each screen is
    /// updated from the top down, the topmost screen that is on and focused gets HandleInput, and
    /// the screens that are not hidden are drawn from the bottom up.
    /// </summary>
    public class ScreenManager : DrawableGameComponent
    {
        #region Fields

        /// <summary>
        /// The screen named like this (the title backdrop, where players join and leave) gets
        /// HandleInput every update while it is on the stack, whether or not it has the focus.
        /// </summary>
        const string BackgroundScreenName = "bgScreen";

        readonly List<GameScreen> screens = new List<GameScreen>();
        readonly List<GameScreen> screensToUpdate = new List<GameScreen>();

        readonly InputState input = new InputState();

        Texture2D blankTexture;

        bool isContentLoaded;

        #endregion

        #region Properties

        /// <summary>
        /// Shared by all screens, so they need not make their own.
        /// </summary>
        public SpriteBatch SpriteBatch { get; private set; }

        /// <summary>
        /// "Fonts/menufont".
        /// </summary>
        public SpriteFont Menufont { get; private set; }

        /// <summary>
        /// "Fonts/menufontCustom", the font menu entries are drawn in.
        /// </summary>
        public SpriteFont MenufontCustom { get; private set; }

        /// <summary>
        /// "Fonts/arrows", used for arrow symbols.
        /// </summary>
        public SpriteFont SymbolFont { get; private set; }

        /// <summary>
        /// "Fonts/menufontBig".
        /// </summary>
        public SpriteFont BigFont { get; private set; }

        /// <summary>
        /// The width of the virtual space screens draw in.
        /// </summary>
        public int VirtualWidth { get; private set; }

        /// <summary>
        /// The height of the virtual space screens draw in.
        /// </summary>
        public int VirtualHeight { get; private set; }

        /// <summary>
        /// Maps the virtual space onto the back buffer. Screens pass it as the transform of
        /// SpriteBatch.Begin and then draw in virtual units.
        /// </summary>
        public Matrix Scale
        {
            get
            {
                PresentationParameters parameters = GraphicsDevice.PresentationParameters;

                return Matrix.CreateScale((float)parameters.BackBufferWidth / VirtualWidth,
                                          (float)parameters.BackBufferHeight / VirtualHeight,
                                          1f);
            }
        }

        /// <summary>
        /// A white texture ("GSM/blank") for drawing plain rectangles.
        /// </summary>
        internal Texture2D BlankTexture
        {
            get { return blankTexture; }
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Creates the manager. Screens draw in a virtualWidth x virtualHeight space, which is
        /// also published through GlobalVariables.ResolutionX and ResolutionY.
        /// </summary>
        public ScreenManager(Game game, int virtualWidth, int virtualHeight)
            : base(game)
        {
            VirtualWidth = virtualWidth;
            VirtualHeight = virtualHeight;

            GlobalVariables.ResolutionX = virtualWidth;
            GlobalVariables.ResolutionY = virtualHeight;
        }

        /// <summary>
        /// Loads the shared sprite batch, fonts and blank texture, then activates the screens that
        /// were added before the content was ready.
        /// </summary>
        protected override void LoadContent()
        {
            ContentManager content = Game.Content;

            SpriteBatch = new SpriteBatch(GraphicsDevice);
            Menufont = content.Load<SpriteFont>("Fonts/menufont");
            MenufontCustom = content.Load<SpriteFont>("Fonts/menufontCustom");
            SymbolFont = content.Load<SpriteFont>("Fonts/arrows");
            BigFont = content.Load<SpriteFont>("Fonts/menufontBig");
            blankTexture = content.Load<Texture2D>("GSM/blank");

            isContentLoaded = true;

            foreach (GameScreen screen in screens.ToArray())
            {
                screen.Activate(false);
            }
        }

        /// <summary>
        /// Lets every screen release its content.
        /// </summary>
        protected override void UnloadContent()
        {
            foreach (GameScreen screen in screens.ToArray())
            {
                screen.Unload();
            }

            isContentLoaded = false;
        }

        #endregion

        #region Update and Draw

        /// <summary>
        /// Reads the input, then updates a copy of the stack from the top down. A screen that is
        /// on (or coming on) takes the focus from the screens beneath it and, unless it is a
        /// popup, covers them. The first screen to take the focus gets HandleInput; the
        /// "bgScreen" backdrop gets it as well.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            input.Update();

            screensToUpdate.Clear();
            screensToUpdate.AddRange(screens);

            bool otherScreenHasFocus = false;
            bool coveredByOtherScreen = false;

            GameScreen screenWithInput = null;
            GameScreen backgroundScreen = null;

            // Screens are popped from the end of the copy, so a screen removed during another
            // screen's update is skipped rather than shifting the walk.
            while (screensToUpdate.Count > 0)
            {
                GameScreen screen = screensToUpdate[screensToUpdate.Count - 1];
                screensToUpdate.RemoveAt(screensToUpdate.Count - 1);

                if (screen.ScreenName == BackgroundScreenName)
                {
                    backgroundScreen = screen;
                }

                screen.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

                if (screen.State == ScreenState.TransitionOn || screen.State == ScreenState.Active)
                {
                    if (!otherScreenHasFocus)
                    {
                        screen.HandleInput(gameTime, input);
                        screenWithInput = screen;
                        otherScreenHasFocus = true;
                    }

                    if (!screen.IsPopup)
                    {
                        coveredByOtherScreen = true;
                    }
                }
            }

            // Players join and leave on the backdrop whichever menu sits above it.
            if (backgroundScreen != null && backgroundScreen != screenWithInput &&
                screens.Contains(backgroundScreen))
            {
                backgroundScreen.HandleInput(gameTime, input);
            }
        }

        /// <summary>
        /// Draws every screen that is not hidden, from the bottom of the stack up.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            foreach (GameScreen screen in screens.ToArray())
            {
                if (screen.State == ScreenState.Hidden)
                {
                    continue;
                }

                screen.Draw(gameTime);
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Puts a screen on top of the stack. controllingPlayer is the player it takes input
        /// from, or null for any player. The screen is activated at once if the content is
        /// loaded, otherwise when it is.
        /// </summary>
        public void AddScreen(GameScreen screen, PlayerIndex? controllingPlayer = null)
        {
            screen.ControllingPlayer = controllingPlayer;
            screen.ScreenManager = this;
            screen.IsExiting = false;

            if (isContentLoaded)
            {
                screen.Activate(false);
            }

            screens.Add(screen);
        }

        /// <summary>
        /// Takes a screen off the stack at once, without a transition, and lets it release its
        /// content. Screens normally leave through GameScreen.ExitScreen instead.
        /// </summary>
        internal void RemoveScreen(GameScreen screen)
        {
            if (!screens.Remove(screen))
            {
                return;
            }

            screensToUpdate.Remove(screen);

            if (isContentLoaded)
            {
                screen.Deactivate();
                screen.Unload();
            }
        }

        /// <summary>
        /// A copy of the stack, bottom first.
        /// </summary>
        internal GameScreen[] GetScreens()
        {
            return screens.ToArray();
        }

        /// <summary>
        /// Darkens the whole viewport with black at the given opacity, for popups and fades.
        /// </summary>
        public void FadeBackBufferToBlack(float alpha)
        {
            Viewport viewport = GraphicsDevice.Viewport;

            SpriteBatch.Begin();
            SpriteBatch.Draw(blankTexture, new Rectangle(0, 0, viewport.Width, viewport.Height), Color.Black * alpha);
            SpriteBatch.End();
        }

        #endregion
    }
}
