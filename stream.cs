/*
 * Public fields only, with no methods, including a fixed ordering array and several counters.
 */
using System.Collections.Generic;

namespace Boom_Chick_Chick
{
    class stream
    {
        /// <summary>
        /// Holds each value from 0 to 13 exactly once, in a fixed order.
        /// </summary>
        public int[] List = new int[] { 1, 0, 12, 2, 6, 9, 13, 8, 7, 10, 4, 11, 5, 3 };
        public int Zombie_To_Create, Difficulty;
        public float Release_Counter, Release_Counter_Max, Change_Zombie_Type_Timer, Master_Time;
        public float Master_Time_Max = 36000;
    }
}
