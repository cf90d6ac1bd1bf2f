/*
 * Plain data for a zoomed view: A_Pressed and B_Pressed flags, a zoom flag with its timer and
 * scale, an image index, a width, and movement settings with defaults of 5 for Speed_Dpad, 10 for
 * Speed_LS and 50 for Duration_Max.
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
    class ZoomState
    {
        public bool A_Pressed;
        public bool B_Pressed;
        public int Duration_Max = 50;
        public int Speed_Dpad = 5;
        public int Speed_LS = 10;
        public bool Is_Zoomed;
        public int Move_Speed;
        public int Image;
        public int Move_Duration;
        public int Move_Amount;
        public float Zoom_Timer_Max = 20;
        public float Zoom_Timer;
        public float Scale;
        public float Width;
    }
}
