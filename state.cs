/*
 * Enums for the game's screens, ending with None, and for the three guns in the same order as
 * gun_stats.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Boom_Chick_Chick
{
    enum state
    {
        Load, Title, Select, Play, Help, Highscores, Credits, Zoom, Splash, None
    }

    enum gun
    {
        shotgun, machine, sniper
    }
}
