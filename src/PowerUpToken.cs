/*
 * Holds a power-up's type number and its weight as two public fields.
 */
using Microsoft.Xna.Framework;

namespace World_Destroyers
{
    class PowerUpToken
    {
        public int Type;
        public int Weight;

        public PowerUpToken(int type, int weight)
        {
            Type = type;
            Weight = weight;
        }
    }
}
