// MenuEntry: one line of a MenuScreen, with its text, the help text shown for it, and the events
// the menu raises when the line is chosen or stepped left or right.
using System;
using Microsoft.Xna.Framework;

namespace World_Destroyers
{
    /// <summary>
    /// An entry in a MenuScreen. The owning menu lays it out (Position) and raises its events with
    /// the entry itself as the sender, so handlers may cast sender back to MenuEntry.
    /// </summary>
    internal class MenuEntry
    {
        #region Fields

        /// <summary>
        /// A hidden entry takes no row and cannot be selected.
        /// </summary>
        public bool visible = true;

        #endregion

        #region Properties

        /// <summary>
        /// The text drawn for the entry.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Help text the menu shows while the entry is selected; empty for none.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Set by the MenuScreen: X is the left edge of the entry's text and Y the vertical
        /// centre of its row, in virtual screen units.
        /// </summary>
        public Vector2 Position { get; internal set; }

        #endregion

        #region Events

        /// <summary>
        /// Raised when the entry is chosen (Enter, Space or pad A).
        /// </summary>
        public event EventHandler<PlayerIndexEventArgs> Selected;

        /// <summary>
        /// Raised when right is pressed on the selected entry.
        /// </summary>
        public event EventHandler<PlayerIndexEventArgs> Forward;

        /// <summary>
        /// Raised when left is pressed on the selected entry.
        /// </summary>
        public event EventHandler<PlayerIndexEventArgs> Backward;

        #endregion

        #region Initialization

        /// <summary>
        /// Creates an entry with the given text and optional help text.
        /// </summary>
        public MenuEntry(string text, string description = "")
        {
            Text = text;
            Description = description;
        }

        #endregion

        #region Event Raising

        /// <summary>
        /// Raises Selected on behalf of the given player.
        /// </summary>
        internal void OnSelectEntry(PlayerIndex playerIndex)
        {
            Selected?.Invoke(this, new PlayerIndexEventArgs(playerIndex));
        }

        /// <summary>
        /// Raises Forward on behalf of the given player.
        /// </summary>
        internal void OnForward(PlayerIndex playerIndex)
        {
            Forward?.Invoke(this, new PlayerIndexEventArgs(playerIndex));
        }

        /// <summary>
        /// Raises Backward on behalf of the given player.
        /// </summary>
        internal void OnBackward(PlayerIndex playerIndex)
        {
            Backward?.Invoke(this, new PlayerIndexEventArgs(playerIndex));
        }

        #endregion
    }
}
