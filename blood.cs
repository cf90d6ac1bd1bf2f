/*
 * Plain data for one blood particle: a position, a direction vector with a separate speed, and the
 * scale, rotation and colour used to draw it.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Xml.Serialization;

namespace Boom_Chick_Chick
{
    class blood
    {
        public Vector2 Position;
        public Vector2 Direction;
        public float Speed;
        public float Scale;
        public float Rotation;
        public Color Colour;
    }
}
