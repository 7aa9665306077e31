#region Using Statements
using System;
using GameStateManagement;
#endregion

namespace World_Destroyers
{
    /// <summary>
    /// This class is used by the ScreenManager to create new screen instances.
    /// </summary>
    public class ScreenFactory : IScreenFactory
    {
        public GameScreen CreateScreen(Type screenType)
        {
            // Needs a public parameterless constructor. A type that is not a GameScreen gives
            // null.
            return Activator.CreateInstance(screenType) as GameScreen;
        }
    }
}
