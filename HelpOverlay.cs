/*
 * Plain data for a help overlay: an Active flag, a set of Show_ flags for single game topics, two
 * text lines, a vertical position with a move amount, a player index, and two timers with their
 * defaults.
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
    class HelpOverlay
    {
        public bool Active;
        public bool Show_ChainMine;
        public bool Show_Saw;
        public bool Show_Health;
        public bool Show_PowerOrb;
        public bool Show_Powerup;
        public bool Show_AutoShoot;
        public bool Show_Weapons;
        public bool Show_GetOrbs;
        /// <summary>
        /// Written as 60 * 60, which evaluates to 3600, the default paired with Weapon_Timer.
        /// </summary>
        public int Weapon_Timer_Max = 60 * 60;
        public int Player;
        public int Weapon_Timer;
        public float Counter_Max = 30;
        public string Texta;
        public string Textb;
        public float Y;
        public float Move;
        public float Counter;
    }
}
