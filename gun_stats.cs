/*
 * Parallel lookup tables for the three guns. Index 0, 1 and 2 match the Name entries and the gun
 * enum's shotgun, machine and sniper, so every array must be read with the same index.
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
    class gun_stats
    {
        public string[] Name = new string[3] { "SHOTGUN", "MACHINE GUN", "SNIPER RIFLE" };
        /// <summary>
        /// Each array holds exactly three entries, so a gun index outside 0 to 2 throws
        /// IndexOutOfRangeException.
        /// </summary>
        public int[] Reload = new int[3] { 30, 5, 45 };
        public int[] Damage = new int[3] { 45, 13, 100 };
        public int[] Range = new int[3] { 100, 200, 400 };
        public int[] Targets = new int[3] { 5, 2, 1 };
        public int[] Recoil_Position = new int[3] { 30, 10, 60 };
        public int[] Recoil_Time = new int[3] { 10, 2, 15 };
        public int[] Recoil_Return = new int[3] { 1, 2, 1 };
        public float[] Boom_Adjust = new float[3] { 6.0f, 4.5f, 4.0f };
    }
}
