// InputAction: a named action (pause, accept, cancel...) bound to a set of gamepad buttons and
// keys, tested against an InputState for one player or for any player.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace GameStateManagement
{
    /// <summary>
    /// An action that fires when any of its buttons or keys is down, or, with newPressOnly, only
    /// on the frame it goes down.
    /// </summary>
    public class InputAction
    {
        #region Fields

        readonly Buttons[] buttons;
        readonly Keys[] keys;
        readonly bool newPressOnly;

        #endregion

        #region Initialization

        /// <summary>
        /// Creates an action from its buttons and keys. When newPressOnly is true, a button or key
        /// counts only if it is down now and was up in the last state.
        /// </summary>
        public InputAction(Buttons[] buttons, Keys[] keys, bool newPressOnly)
        {
            this.buttons = buttons ?? new Buttons[0];
            this.keys = keys ?? new Keys[0];
            this.newPressOnly = newPressOnly;
        }

        #endregion

        #region Evaluation

        /// <summary>
        /// Tests the action. With a controlling player only that slot is checked; with null every
        /// slot is checked and the first one that triggered the action is returned in player.
        /// When the action did not fire, player is the controlling player, or PlayerIndex.One.
        /// </summary>
        public bool Evaluate(InputState state, PlayerIndex? controllingPlayer, out PlayerIndex player)
        {
            if (controllingPlayer.HasValue)
            {
                player = controllingPlayer.Value;
                return IsTriggered(state, (int)player);
            }

            for (int i = 0; i < InputState.MaxInputs; i++)
            {
                if (IsTriggered(state, i))
                {
                    player = (PlayerIndex)i;
                    return true;
                }
            }

            player = PlayerIndex.One;
            return false;
        }

        /// <summary>
        /// Whether any of the action's keys or buttons fired in one player slot.
        /// </summary>
        bool IsTriggered(InputState state, int slot)
        {
            if (slot < state.CurrentKeyboardStates.Length && slot < state.LastKeyboardStates.Length)
            {
                KeyboardState current = state.CurrentKeyboardStates[slot];
                KeyboardState last = state.LastKeyboardStates[slot];

                foreach (Keys key in keys)
                {
                    if (current.IsKeyDown(key) && (!newPressOnly || last.IsKeyUp(key)))
                    {
                        return true;
                    }
                }
            }

            if (slot < state.CurrentGamePadStates.Length && slot < state.LastGamePadStates.Length)
            {
                GamePadState current = state.CurrentGamePadStates[slot];
                GamePadState last = state.LastGamePadStates[slot];

                foreach (Buttons button in buttons)
                {
                    if (current.IsButtonDown(button) && (!newPressOnly || last.IsButtonUp(button)))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        #endregion
    }
}
