/*
 * Stores a waypoint's position and rotation along with two rock positions, and works out the
 * distance and angle between the rocks once, when the waypoint is built.
 */
using Microsoft.Xna.Framework;
using System;

namespace World_Destroyers
{
    public class Waypoint
    {

        public Vector2 Position;
        public float Rotation;

        public Vector2 FirstRockPosition;
        public Vector2 SecondRockPosition;

        public float RockAngle;
        public float RockDistance;

        // For waypoint coloring
        public int currentColorEntry;

        public Waypoint(Vector2 position, float rotation, Vector2 firstRockPosition, Vector2 secondRockPosition)
        {
            Position = position;
            Rotation = rotation;

            FirstRockPosition = firstRockPosition;
            SecondRockPosition = secondRockPosition;

            // Figure out the angle by using the two rocks
            RockDistance = Vector2.Distance(FirstRockPosition, SecondRockPosition);
            // Direction from the first rock to the second, in radians.
            RockAngle = FindAngleBetweenTwoVectors(FirstRockPosition, SecondRockPosition);

            currentColorEntry = 0;
        }

        private float FindAngleBetweenTwoVectors(Vector2 v1, Vector2 v2)
        {
            // Atan2 gives a value in (-π, π]; adding 2π and taking the remainder maps it into [0,
            // 2π), so -π/2 becomes 3π/2.
            return ((float)Math.Atan2(v2.Y - v1.Y, v2.X - v1.X) + (float)(Math.PI * 2)) % (float)(Math.PI * 2);
        }
    }
}
