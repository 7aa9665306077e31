namespace GameStateManagement
{
    /// <summary>
    /// Screen state enumeration.
    /// </summary>
    public enum ScreenState
    {
        /// <summary>
        /// A screen is transitioning on.
        /// </summary>
        TransitionOn,

        /// <summary>
        /// A screen is active.
        /// </summary>
        Active,

        /// <summary>
        /// A screen is transitioning off.
        /// </summary>
        TransitionOff,

        /// <summary>
        /// A screen is hidden.
        /// </summary>
        Hidden,
    }
}
