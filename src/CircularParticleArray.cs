using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Steamworks;

namespace World_Destroyers
{
    //REFERENCE
    // Usage: CircularParticleArray list = new CircularParticleArray(100);
    // list[-2] is equivalent to list[98]
    // list[101] is equivalent to list[1]
    // parameter i indicates relative position to 'start'
    class CircularParticleArray
    {
        // right/left relative to START
        private int start = 0;
        private Particle[] list;

        public int Start
        {
            get { return start; }
            // A negative value stays negative here because C# % keeps the sign, and the indexer
            // maps it back into range.
            set { start = value % list.Length; }
        }

        public int Count
        {
            get; set;
        }

        public int Capacity
        {
            get { return list.Length; }
        }

        public CircularParticleArray(int capacity)
        {
            list = new Particle[capacity];
        }

        public Particle this[int i]
        {
            // Adding the length before the second modulo handles negative offsets: with capacity
            // 100, start 0 and i = -2, (-2 % 100 + 100) % 100 = 98.
            get { return list[((start + i) % list.Length + list.Length) % list.Length]; }
            set { list[((start + i) % list.Length + list.Length) % list.Length] = value; }
        }
    }
}
