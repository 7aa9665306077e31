/*
 * Empty class with only a parameterless constructor and no state or behaviour.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace World_Destroyers
{
    class Blank
    {
        public Blank()
        { 
            
        }
    }
}
