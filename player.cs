/*
 * Per-player mutable state read and written by outside code: button flags, weapon and recoil
 * values, score, life, aiming sight, chainsaw sounds and targeting lists. Each timed ability pairs
 * a current counter with a _Max default, and Life starts at 100.
 */
using System.Collections.Generic;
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
    class player
    {
        public bool Active;
        public bool Is_Recoiling;
        public bool DPad_Pressed;
        public bool LT_Pressed;
        public bool Is_Dead;
        public bool Start_Pressed;
        public bool Chainsaw_Active;
        public bool Is_Grenade;
        public bool Blown_Up;
        public bool A_Pressed;
        public bool B_Pressed;
        public bool Back_Pressed;
        public bool X_Pressed;
        public bool Y_Pressed;
        public bool LB_Pressed;
        public bool Has_Entered_Highscore;
        public int Gun;
        public int Reload;
        public int Chainsaw_Shake_Max = 10;
        public int Chainsaw_Shake;
        public int Speed = 4;
        public int Score;
        public int Die_Counter;
        public int Health_Rotation;
        public int Powerups_Max = 5;
        public float Life = 100;
        /// <summary>
        /// Powerups starts at 0 and is stored as a float beside the integer Powerups_Max of 5.
        /// </summary>
        public float Powerups = 0;
        public float Recoil_Position;
        public float Recoil_Counter;
        public float Rotation;
        public float Rotation_Target;
        public float Hit_Counter;
        public float Hit_Counter_Max = 30;
        public float Sight_Scale;
        /// <summary>
        /// The default maximums are 600 for chainsaw, mine, grenade, protection and speed run, 1200
        /// for rapid fire, and 300 for health.
        /// </summary>
        public float Chainsaw_Counter;
        public float Chainsaw_Counter_Max = 600;
        public float Mine_Counter;
        public float Mine_Counter_Max = 600;
        public float Closest_Zombie = 1280;
        public float Health_Counter;
        public float Health_Counter_Max = 300;
        public float Special_Y;
        public float Special_Target_Y;
        public float Grenade_Timer;
        public float Grenade_Timer_Max = 600;
        public float Protection_Counter;
        public float Protection_Counter_Max = 600;
        public float RapidFire_Counter;
        public float RapidFire_Counter_Max = 1200;
        public float SpeedRun_Counter;
        public float SpeedRun_Counter_Max = 600;
        public Vector2 Position;
        public Vector2 Sight_Position;
        public Vector2 Follow;
        public Vector2 Mine_Position;
        /// <summary>
        /// Both lists are created with each instance, so no two players share them and they start
        /// empty.
        /// </summary>
        public List<int> Target = new List<int>();
        public List<int> Hits = new List<int>();
        public Color Colour;
        /// <summary>
        /// Cue is a reference type, so both sounds stay null until assigned and must be set before
        /// they are played or stopped.
        /// </summary>
        public Cue Chainsaw_Cut;
        public Cue Chainsaw_Idle;
        public string Score_Display;
    }
}
