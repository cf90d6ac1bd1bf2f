/*
 * Plain mutable state for one orb as public fields with no methods, so any rules on these values
 * live in calling code.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Boom_Chick_Chick
{
    class PowerOrb
    {
        public Vector2 Position = new Vector2(640, 360);
        public bool Is_Being_Carried, Is_Centering;
        public int Timer, Player;
        public float Rotation;
        public Vector2 Direction;
        public int Timer_Max = 300;
    }
}
