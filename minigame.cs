/*
 * Plain data for a minigame owned by one player index: an Active flag, a Right flag, an X
 * position, a current and a target Y, and a timer whose Timer_Max defaults to 120.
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
    class minigame
    {
        public bool Active;
        public bool Right;
        public int Player;
        public float X;
        public float Timer_Max = 120;
        public float Timer;
        public float Y;
        public float Target_Y;
    }
}
