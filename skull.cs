/*
 * Current positions for three skull images, centre, left and right, each with its own target
 * position field. Nothing here moves them, so outside code updates both sets.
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
    class skull
    {
        public Vector2 Skull_Center_Position;
        public Vector2 Skull_Left_Position;
        public Vector2 Skull_Right_Position;
        public Vector2 Skull_Center_Target_Position;
        public Vector2 Skull_Left_Target_Position;
        public Vector2 Skull_Right_Target_Position;
    }
}
