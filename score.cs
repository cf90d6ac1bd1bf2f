/*
 * One score entry: an integer score plus name and difficulty strings.
 */
using Microsoft.Xna.Framework;

namespace Boom_Chick_Chick
{
    public class score
    {
        public int Score;
        public string Name, Difficulty;
    }
}
