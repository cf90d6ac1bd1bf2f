/*
 * A lookup table of fourteen fixed colours held in one array. Each zombie_stats instance builds
 * its own copy.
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
    class zombie_stats
    {
        /// <summary>
        /// Indices run from 0 to 13 and any other index throws IndexOutOfRangeException. A random
        /// pick therefore needs an upper bound of 13 with the inclusive GetRandomInteger, or 14
        /// with Random.Next.
        /// </summary>
        public Color[] Colour = new Color[14] 
        { 
            new Color(53, 62, 0), 
            new Color(128, 0, 0), 
            new Color(0, 0, 0),
            new Color(50, 0, 100), 
            new Color(255, 255, 255), 
            new Color(128, 53, 0), 
            new Color(0, 255, 255), 
            new Color(255, 255, 128),
            new Color(0, 32, 0), 
            new Color(64, 0, 0), 
            new Color(32, 0, 0), 
            new Color(0, 30, 68), 
            new Color(255, 200, 250), 
            new Color(255, 128, 0) 
        };
    }
}
