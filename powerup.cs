/*
 * Plain data for one power-up: a start and an end position and the texture it is drawn with. The
 * texture is assigned from outside and not loaded here.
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
    class powerup
    {
        public Vector2 End_Position;
        public Vector2 Start_Position;
        public Texture2D Image;
    }
}
