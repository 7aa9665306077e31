// InputState: this frame's and last frame's keyboard, gamepad and mouse states, read once per
// update by the ScreenManager and handed to the screens, which do their own edge tests on them.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace GameStateManagement
{
    /// <summary>
    /// Holds the current and previous input states for four player slots. Slot i holds gamepad
    /// i; the keyboard is shared, so every slot holds the same keyboard state and screens may
    /// index the keyboard arrays by a player's pad index.
    /// </summary>
    public class InputState
    {
        #region Fields

        /// <summary>
        /// The number of player slots.
        /// </summary>
        internal const int MaxInputs = 4;

        public KeyboardState[] CurrentKeyboardStates;
        public KeyboardState[] LastKeyboardStates;

        public GamePadState[] CurrentGamePadStates;
        public GamePadState[] LastGamePadStates;

        /// <summary>
        /// True for a slot once its gamepad has been seen connected, so a screen can tell an
        /// unplugged pad from one that was never there.
        /// </summary>
        public bool[] GamePadWasConnected;

        public MouseState CurrentMouseState;
        public MouseState LastMouseState;

        #endregion

        #region Initialization

        /// <summary>
        /// Allocates the per-slot arrays with every state empty.
        /// </summary>
        public InputState()
        {
            CurrentKeyboardStates = new KeyboardState[MaxInputs];
            LastKeyboardStates = new KeyboardState[MaxInputs];

            CurrentGamePadStates = new GamePadState[MaxInputs];
            LastGamePadStates = new GamePadState[MaxInputs];

            GamePadWasConnected = new bool[MaxInputs];
        }

        #endregion

        #region Update

        /// <summary>
        /// Moves the current states to the last states and reads the devices again.
        /// </summary>
        public void Update()
        {
            KeyboardState keyboardState = Keyboard.GetState();

            for (int i = 0; i < MaxInputs; i++)
            {
                LastKeyboardStates[i] = CurrentKeyboardStates[i];
                LastGamePadStates[i] = CurrentGamePadStates[i];

                CurrentKeyboardStates[i] = keyboardState;
                CurrentGamePadStates[i] = GamePad.GetState((PlayerIndex)i);

                if (CurrentGamePadStates[i].IsConnected)
                {
                    GamePadWasConnected[i] = true;
                }
            }

            LastMouseState = CurrentMouseState;
            CurrentMouseState = Mouse.GetState();
        }

        #endregion
    }
}
