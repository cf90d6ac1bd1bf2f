/*
 * Plain data for one piece of floating text: the string and its colour, a counter with a default
 * Counter_Max of 300, and a current and a target vertical position.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Storage;

namespace Boom_Chick_Chick
{
    class FloatingText
    {
        public float Counter_Max = 300;
        public string Text;
        public float Counter;
        public float Y;
        public float Target_Y;
        public Color Colour;
    }
}
