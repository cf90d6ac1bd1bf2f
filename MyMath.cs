/*
 * Static helpers shared across the game for angles, directions, random numbers and colours.
 * GetAngle, GetVector and Turn work in radians with zero pointing up the screen, while
 * WrapAngle360 works in degrees.
 */
#region using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Storage;
#endregion

namespace Boom_Chick_Chick
{
    static class MyMath
    {
        static System.Random randomize = new System.Random();
        
        /// <summary>
        /// Measures clockwise from up, with negative Y as up: (0,-1) gives 0 and (1,0) gives π/2.
        /// GetVector is its inverse.
        /// </summary>
        public static float GetAngle(Vector2 Vector) 
        {
            return (float)Math.Atan2(Vector.X, -Vector.Y);
        }

        public static Vector2 GetVector(float Angle)
        {
            return new Vector2((float)Math.Sin(Angle), -(float)(Math.Cos(Angle)));
        }

        public static Vector2 PointTo(Vector2 Source, Vector2 Target)
        {
            Target -= Source;
            Target.Normalize();
            return Target;
        }

        /// <summary>
        /// Max is inclusive because Random.Next excludes its upper bound, so (1, 3) returns 1, 2 or
        /// 3.
        /// </summary>
        public static int GetRandomInteger(int Min, int Max)
        {
            return randomize.Next(Min, Max + 1);
        }

        // Get Random Between 0 and 1
        public static double GetRandomDouble()
        {
            return randomize.NextDouble();
        }

        public static float Lerp(float a, float b)
        {
            return MathHelper.Lerp(a, b, (float)(randomize.NextDouble()));
        }

        /// <summary>
        /// Makes one correction per side, so it only lands in [0, 360) for inputs in [-360, 720):
        /// -30 gives 330 and 370 gives 10, but 800 gives 440.
        /// </summary>
        public static float WrapAngle360(float angle)
        {
            if (angle < 0)
                angle += 360f;

            if (angle >= 360)
                angle -= 360f;

            return angle;
        }

        /// <summary>
        /// Takes the short way round because the difference is wrapped to [-π, π] first. For
        /// example, current 3.0 and desired -3.0 give a raw difference of -6.0, which wraps to
        /// about 0.28, so a turnSpeed of 0.1 returns 3.1.
        /// </summary>
        public static float Turn(float currentAngle, float desiredAngle, float turnSpeed)
        {
            float currentToDesired = MathHelper.WrapAngle(desiredAngle - currentAngle);

            currentToDesired = MathHelper.Clamp(currentToDesired, -turnSpeed, turnSpeed);

            return MathHelper.WrapAngle(currentAngle + currentToDesired);
        }

        /// <summary>
        /// Each channel runs from 128 to 255 because 256 is exclusive, which gives light colours.
        /// Color_All uses the full 0 to 255 range instead.
        /// </summary>
        public static Color Color_Pastel()
        {
            return new Color((byte)randomize.Next(128, 256), (byte)randomize.Next(128, 256), (byte)randomize.Next(128, 256));
        }

        public static Color Color_All()
        {
            return new Color((byte)randomize.Next(0, 256), (byte)randomize.Next(0, 256), (byte)randomize.Next(0, 256));
        }
    }
}
