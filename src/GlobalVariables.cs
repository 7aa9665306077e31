namespace World_Destroyers
{
    /// <summary> Holds variables across all levels. </summary>
    public static class GlobalVariables
    {
        /// <summary> The Resolution used when setting a viewport. </summary>
        public static int ResolutionX;

        /// <summary> The Resolution used when setting a viewport. </summary>
        public static int ResolutionY;
    }
}
