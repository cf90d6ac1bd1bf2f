/*
 * Plain data for one hit effect, tagged by hit_type as a scratch or a bite, with a stage, a
 * counter, a rotation and a position.
 */
using System;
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
    class HitEffect
    {
        public int Stage;
        public int Counter;
        /// <summary>
        /// Unlike Counter_Max in the other data classes, this one has no default and stays 0 until
        /// set.
        /// </summary>
        public int Counter_Max;
        public float Rotation;
        public Vector2 Position;
        public hit_type Type;
    }

    public enum hit_type
    {
        Scratch, Bite
    }
}
