using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Boom_Chick_Chick.Tests
{
    // One test for each job the game offers, played as a player plays it
    public class JobTests
    {
        [Fact]
        public void Start_ShowsLoadingSplashAndTitle_AndBackQuits()
        {
            using (GameSession game = new GameSession())
            {
                Assert.Equal("Load", game.Value("State"));
                game.Send("until Splash_Stage = 2 300");
                Assert.Equal("Splash", game.Value("State"));
                game.Send("until State = Title 300\nwait 15");
                Assert.Equal("True", game.Value("Press_Start"));
                game.Send("press 1 10 back\nwait 30\nprint State");
                Assert.True(game.Ends());
                Assert.False(game.Saw("State="));
            }
        }
    }
}
