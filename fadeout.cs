/*
 * Plain data for one image: position, rotation, texture, and a counter whose maximum defaults to
 * 30.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Boom_Chick_Chick
{
    class fadeout
    {
        public float Counter, Rotation;
        public float Counter_Max = 30;
        public Vector2 Position;
        public Texture2D Image;
    }
}
