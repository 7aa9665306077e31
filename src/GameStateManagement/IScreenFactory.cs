using System;
using Microsoft.Xna.Framework;

namespace GameStateManagement
{
    /// <summary>
    /// The interface that is implemented by the ScreenFactory class.
    /// </summary>
    public interface IScreenFactory
    {
        /// <summary>
        /// Creates an instance of the specified screen type.
        /// </summary>
        GameScreen CreateScreen(Type screenType);
    }
}
