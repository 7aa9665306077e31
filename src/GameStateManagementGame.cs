using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GameStateManagement;

namespace World_Destroyers
{
    /// <summary>
    /// Main game class. It sets up the display, the global managers and
    /// the screen manager component, which does all the screen handling.
    /// </summary>
    public class GameStateManagementGame : Game
    {
        #region Fields

        GraphicsDeviceManager graphics;

        ScreenManager screenManager;
        ScreenFactory screenFactory;
        const float DefaultTargetFramesPerSecond = 30.0f;

        #endregion

        #region Initialization


        /// <summary>
        /// The main game constructor.
        /// </summary>
        public GameStateManagementGame()
        {
            // Steam is set up before any manager or screen that may use it.
            SteamManager.Initialize(this);

            Content.RootDirectory = "Content";

            graphics = new GraphicsDeviceManager(this);

            // Frame rate is 30 fps.
            TargetElapsedTime = System.TimeSpan.FromTicks(333333);
            this.IsMouseVisible = false;

            graphics.IsFullScreen = true;

            // get the device resolution - this is important for getting 
            // all the controls and menus to draw in the exact spot for now
            int deviceWidth = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Width;
            int deviceHeight = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Height;

            // The back buffer matches the display. Screens draw in a 1920x1080 virtual space that
            // the ScreenManager scales.
            graphics.PreferredBackBufferWidth = deviceWidth;
            graphics.PreferredBackBufferHeight = deviceHeight;

            // setup screens
            screenFactory = new ScreenFactory();
            Services.AddService(typeof(IScreenFactory), screenFactory);

            screenManager = new ScreenManager(this, 1920, 1080);
            Components.Add(screenManager);

            AudioManager.Initialize(this);
            HighScoreManager.Initialize();
            // Must run before any screen reads Info strings such as tutorialText.
            Info.InitializeText();
            UnlockValues.InitializeUnlockArrays();
            AchievementManager.InitializeAchievements();
            CustomLevelManager.Initialize();

            // Activate the first screens.
            AddInitialScreens();
        }

        /// <summary>
        /// Add the first screen to show
        /// </summary>
        void AddInitialScreens()
        {
            screenManager.AddScreen(new SplashMenuScreen(), null);
        }

        #endregion

        #region Draw


        protected override void Draw(GameTime gameTime)
        {
            graphics.GraphicsDevice.Clear(Color.Black);

            // The real drawing happens inside the screen manager component.
            base.Draw(gameTime);
        }


        #endregion

        protected override void OnExiting(object sender, System.EventArgs args)
        {
            // Steam is shut down before the base exit handling.
            SteamManager.Instance.Shutdown();
            base.OnExiting(sender, args);
        }

    }
}
