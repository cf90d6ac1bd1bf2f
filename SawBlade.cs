/*
 * Holds a saw blade's rotation and three counters, each paired with a preset maximum; no methods.
 */
namespace Boom_Chick_Chick
{
    class SawBlade
    {
        public int Audio_Stop_Counter;
        public float Rotation, Scale_Counter, Hit_Sound_Counter;
        public int Audio_Stop_Counter_Max = 45;
        public float Scale_Counter_Max = 15;
        public float Hit_Sound_Counter_Max = 5;
    }
}
