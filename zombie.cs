/*
 * Per-zombie state: colour, flags for rising, attacking, coin-carrying, burning and dying,
 * movement and wander settings, a death style with its motion values, and the textures used to
 * draw it. Several behaviours pair a counter with a _Max default, and stats without a default stay
 * 0 until set.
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
    class zombie
    {
        public byte R;
        public byte G;
        public byte B;
        public bool Is_Rising = true;
        public bool Is_Dying;
        public bool Is_Targeting_Coin;
        public bool Is_Carrying_Coin;
        public bool Is_Burned;
        public bool Is_Attacking;
        public bool Attack_Forward;
        public int Target;
        public int Wait_Counter;
        public int Wait_Counter_Max = 60;
        public int Chainsaw_Counter;
        public int Chainsaw_Counter_Max = 10;
        public float Splatter_Counter;
        public float Splatter_Counter_Max = 30;
        public float Life = 100;
        /// <summary>
        /// Rise_Counter starts equal to Rise_Counter_Max, 180, which matches Is_Rising being true
        /// when the zombie is created. Rise_Fade defaults to 45.
        /// </summary>
        public float Rise_Counter = 180;
        public float Rise_Counter_Max = 180;
        public float Rise_Fade = 45;
        public float Death_Speed;
        /// <summary>
        /// Like Damage, Move_Speed, Turn_Speed and Wander_Max, this has no default and is 0 until
        /// set.
        /// </summary>
        public float Death_Speed_Max;
        public float Spray_Distance;
        public float Spin_Speed;
        public float Damage;
        public float Attack_Distance;
        public float Move_Speed;
        public float Turn_Speed;
        public float Wander;
        public float Wander_Max;
        public float Splatter_Angle;
        public float Rotation;
        public float Rotation_Target;
        public float Death_Angle;
        public Vector2 Position;
        public Vector2 Direction;
        public Vector2 Death_Direction;
        public Vector2 Escape_Direction;
        public Vector2 Shake;
        public Vector2 Splatter_Offset;
        public Texture2D Image;
        public Texture2D Flesh;
        public Color Colour;
        /// <summary>
        /// Defaults to Straight, the first value of death_style.
        /// </summary>
        public death_style Death_Style;
        public Texture2D Dirt;
    }

    public enum death_style
    {
        Straight, Rotate_Left, Rotate_Right
    }
}
