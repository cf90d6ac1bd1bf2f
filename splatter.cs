/*
 * Plain data for one drawn splatter, plus a splatter_type enum choosing between Blood and Corpse.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Boom_Chick_Chick
{
    class splatter
    {
        public Vector2 Position;
        public float Scale;
        public float Rotation;
        public Texture2D Image;
        public Color Colour;
    }

    public enum splatter_type
    {
        Blood, Corpse
    }
}
