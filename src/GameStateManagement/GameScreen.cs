// GameScreen: the base class of every screen the ScreenManager stacks. It owns the transition
// timing (fading on and off), the focus state, and the virtual lifecycle methods screens override.
using System;
using Microsoft.Xna.Framework;

namespace GameStateManagement
{
    /// <summary>
    /// A layer of the game (menu, gameplay, popup). The ScreenManager calls Activate when the
    /// screen is added, Update and HandleInput every frame, Draw while it is not hidden, and
    /// Deactivate and Unload when it is removed.
    /// </summary>
    public abstract class GameScreen
    {
        #region Fields

        /// <summary>
        /// Set by ExitScreen. The screen then transitions off and the manager removes it.
        /// </summary>
        bool isExiting;

        /// <summary>
        /// The otherScreenHasFocus value of the last Update, read by IsActive.
        /// </summary>
        bool otherScreenHasFocus;

        #endregion

        #region Properties

        /// <summary>
        /// A popup sits over the screens beneath it without covering them, so they keep drawing
        /// and do not transition off.
        /// </summary>
        public bool IsPopup { get; protected set; }

        /// <summary>
        /// How long the screen takes to transition on when it is added or uncovered.
        /// </summary>
        public TimeSpan TransitionOnTime { get; protected set; } = TimeSpan.Zero;

        /// <summary>
        /// How long the screen takes to transition off when it exits or is covered.
        /// </summary>
        public TimeSpan TransitionOffTime { get; protected set; } = TimeSpan.Zero;

        /// <summary>
        /// Where the screen is in its transition: 0 is fully on, 1 is fully off. A new screen
        /// starts at 1.
        /// </summary>
        public float TransitionPosition { get; private set; } = 1f;

        /// <summary>
        /// 1 when the screen is fully on, 0 when it is fully off; multiply colours by it to fade.
        /// </summary>
        public float TransitionAlpha
        {
            get { return 1f - TransitionPosition; }
        }

        /// <summary>
        /// True while the screen is transitioning on or fully on, has the focus, and is not
        /// exiting. Only such a screen takes input from the manager.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return !otherScreenHasFocus && !isExiting &&
                       (State == ScreenState.TransitionOn || State == ScreenState.Active);
            }
        }

        /// <summary>
        /// The manager this screen belongs to, set by ScreenManager.AddScreen.
        /// </summary>
        public ScreenManager ScreenManager { get; internal set; }

        /// <summary>
        /// The player the screen takes input from, or null to accept input from any player. Set
        /// by ScreenManager.AddScreen.
        /// </summary>
        public PlayerIndex? ControllingPlayer { get; internal set; }

        /// <summary>
        /// An optional name the manager can look the screen up by. The screen named "bgScreen"
        /// (the title backdrop) gets HandleInput every update while it is on the stack.
        /// </summary>
        public string ScreenName { get; protected set; }

        /// <summary>
        /// The current transition state. The manager reads it to decide focus, covering and
        /// drawing.
        /// </summary>
        internal ScreenState State { get; private set; } = ScreenState.TransitionOn;

        /// <summary>
        /// True once ExitScreen has been called.
        /// </summary>
        internal bool IsExiting
        {
            get { return isExiting; }
            set { isExiting = value; }
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Called when the screen is added to an active manager (or when the manager loads its
        /// content). instancePreserved is true when the screen already holds its content, so
        /// screens load content only when it is false.
        /// </summary>
        public virtual void Activate(bool instancePreserved)
        {
        }

        /// <summary>
        /// Called when the screen stops being part of the manager, before Unload.
        /// </summary>
        public virtual void Deactivate()
        {
        }

        /// <summary>
        /// Called when the screen is removed from the manager; screens release their content
        /// here.
        /// </summary>
        public virtual void Unload()
        {
        }

        #endregion

        #region Update and Draw

        /// <summary>
        /// Runs every frame for every screen on the stack, covered or not. The base moves the
        /// transition: off while exiting or covered, on otherwise. An exiting screen asks the
        /// manager to remove it once it is fully off.
        /// </summary>
        public virtual void Update(GameTime gameTime, bool otherScreenHasFocus, bool coveredByOtherScreen)
        {
            this.otherScreenHasFocus = otherScreenHasFocus;

            if (isExiting)
            {
                State = ScreenState.TransitionOff;

                if (!StepTransition(gameTime, TransitionOffTime, 1))
                {
                    // Fully off: the screen leaves the stack.
                    if (ScreenManager != null)
                    {
                        ScreenManager.RemoveScreen(this);
                    }
                }
            }
            else if (coveredByOtherScreen)
            {
                State = StepTransition(gameTime, TransitionOffTime, 1) ? ScreenState.TransitionOff : ScreenState.Hidden;
            }
            else
            {
                State = StepTransition(gameTime, TransitionOnTime, -1) ? ScreenState.TransitionOn : ScreenState.Active;
            }
        }

        /// <summary>
        /// Moves TransitionPosition one frame towards on (direction -1) or off (direction 1).
        /// A zero time finishes the transition at once. Returns true while it is still moving.
        /// </summary>
        bool StepTransition(GameTime gameTime, TimeSpan time, int direction)
        {
            float delta;

            if (time <= TimeSpan.Zero)
            {
                delta = 1f;
            }
            else
            {
                delta = (float)(gameTime.ElapsedGameTime.TotalMilliseconds / time.TotalMilliseconds);
            }

            TransitionPosition = MathHelper.Clamp(TransitionPosition + delta * direction, 0f, 1f);

            if (direction > 0)
            {
                return TransitionPosition < 1f;
            }

            return TransitionPosition > 0f;
        }

        /// <summary>
        /// Called by the manager only for the topmost screen that has the focus (and for the
        /// "bgScreen" backdrop), after its Update.
        /// </summary>
        public virtual void HandleInput(GameTime gameTime, InputState input)
        {
        }

        /// <summary>
        /// Called by the manager, bottom to top, for every screen that is not hidden.
        /// </summary>
        public virtual void Draw(GameTime gameTime)
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Asks the screen to go away. It transitions off over TransitionOffTime and the manager
        /// then removes it; with a zero TransitionOffTime it is removed at once.
        /// </summary>
        public void ExitScreen()
        {
            isExiting = true;

            if (TransitionOffTime <= TimeSpan.Zero && ScreenManager != null)
            {
                ScreenManager.RemoveScreen(this);
            }
        }

        #endregion
    }
}
