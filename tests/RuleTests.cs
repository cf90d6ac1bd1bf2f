/*
 * Drives a scripted game session through the menu, a corrupt save, player select, drop-in,
 * highscores, game over and the orb specials, then checks named values, seen text and the save
 * file. Each test opens a GameSession in a using block, sends newline-separated script lines such
 * as press, wait and until, answers prompts with Answer and reads values back as strings.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

namespace Boom_Chick_Chick.Tests
{
    // The rules, branches and error paths that the jobs rest on
    public class RuleTests
    {
        [Fact]
        public void MainMenu_InTheFullGame_WrapsOverSixItems()
        {
            using (GameSession game = new GameSession(full: true))
            {
                // Up from where the menu script leaves the cursor must land on 5, and down from
                // there must come back to 0.
                game.Send(GameSession.Menu + "\npress 1 5 up\nwait 5");
                Assert.Equal("5", game.Value("Menu_Selection"));
                game.Send("press 1 5 down\nwait 5");
                Assert.Equal("0", game.Value("Menu_Selection"));
            }
        }

        [Fact]
        public void CorruptSaveFile_ShowsFileCorrupt_AndGoesBackToPressStart()
        {
            using (GameSession game = new GameSession())
            {
                // File.WriteAllText throws when the folder is missing, so the save folder is made
                // first.
                Directory.CreateDirectory(Path.GetDirectoryName(game.SaveFile));
                File.WriteAllText(game.SaveFile, "not a save file");
                // Start is pressed only once the title is up and the fade has reached 0.
                game.Send("until State = Title 1200\nuntil Fade = 0 600\npress 1 1 start\nwait 10");
                Assert.True(game.Saw("[FILE CORRUPT]"), game.Output);
                // After the prompt is closed, Press_Start being back on and DataLoaded off shows
                // the corrupt file was not loaded.
                game.Answer("1");
                game.Send("wait 10");
                Assert.Equal("True", game.Value("Press_Start"));
                Assert.Equal("False", game.Value("DataLoaded"));
            }
        }

        [Fact]
        public void PlayerSelect_TheTrialStartsOnlyOnePlayerOnEasyOrNormal()
        {
            using (GameSession game = new GameSession())
            {
                // Both pads join with a and player 1 presses start, which must bring up the
                // message.
                game.Send(GameSession.Select + "\npress 1 5 a\nwait 5\npress 2 5 a\nwait 5\npress 1 1 start\nwait 10");
                Assert.True(game.Saw("[MESSAGE FOR PLAYER 1]"), game.Output);
                game.Answer("1");
                // Pad 2 leaves with b and player 1 moves down once; the message still comes and
                // State stays Select, and only after moving back up does start reach Play.
                game.Send("press 2 5 b\nwait 5\npress 1 5 down\nwait 5\npress 1 1 start\nwait 10");
                Assert.True(game.Saw("[MESSAGE FOR PLAYER 1]"), game.Output);
                game.Answer("1");
                game.Send("wait 10");
                Assert.Equal("Select", game.Value("State"));
                game.Send("press 1 5 up\nwait 5\npress 1 5 start\nuntil State = Play 600");
                Assert.Equal("Play", game.Value("State"));
            }
        }

        [Fact]
        public void PlayerSelect_TheFullGameStartsTwoPlayersOnHard_WithoutTheWarning()
        {
            using (GameSession game = new GameSession(full: true))
            {
                // In the full game the same two-player join with one step down starts play at
                // Difficulty 2 with player 2 active.
                game.Send(GameSession.Select + "\npress 1 5 a\nwait 5\npress 2 5 a\nwait 5\npress 1 5 down\nwait 5\npress 2 5 start\nuntil State = Play 600\nuntil Fade = 0 600");
                Assert.Equal("2", game.Value("Stream.Difficulty"));
                Assert.Equal("True", game.Value("Player[1].Active"));
                Assert.Equal("False", game.Value("Warning_Protect"));
                Assert.Equal("True", game.Value("Help.Show_Weapons"));
            }
        }

        [Fact]
        public void DropIn_TheTrialKeepsIdlePadsOut()
        {
            using (GameSession game = new GameSession())
            {
                game.Send(GameSession.Easy);
                // Pad 2 pressing start during an easy trial game must leave its player inactive.
                game.Press("press 2 5 start\nwait 5");
                Assert.Equal("False", game.Value("Player[1].Active"));
            }
        }

        [Fact]
        public void Highscore_IsSortedIntoTheTable_WithTheNameCutTo15Characters()
        {
            using (GameSession game = new GameSession())
            {
                // One entry of 1000 over nine zero rows makes ten rows, so a fresh small score
                // should sort into index 1.
                game.WriteSave(new[] { "Top,1000,HARD" }.Concat(Enumerable.Repeat("........,0,........", 9)).ToArray());
                game.Send(GameSession.Easy);
                game.ScoreAKill();
                game.GameOver();
                Assert.True(game.Saw("[NEW HIGHSCORE!]"), game.Output);
                game.Answer("ABCDEFGHIJKLMNOPQRST");
                // Waiting for SaveGameRequested to drop to 0 lets the file be written before it is
                // read.
                game.Send("until State = Highscores 600\nuntil SaveGameRequested = 0 300");
                Assert.Equal("Top", game.Value("Score[0].Name"));
                Assert.Equal("ABCDEFGHIJKLMNO", game.Value("Score[1].Name"));
                Assert.Equal("EASY", game.Value("Score[1].Difficulty"));
                Assert.Contains("<Name>ABCDEFGHIJKLMNO</Name>", File.ReadAllText(game.SaveFile));
            }
        }

        [Fact]
        public void GameOver_MissingTheGrenade_KillsThePlayer_AndAScoreBelowTheTableGoesBackToTheTitle()
        {
            using (GameSession game = new GameSession())
            {
                // Ten rows of 99999 leave no place for a new score.
                game.WriteSave(Enumerable.Repeat("Best,99999,DEAR GOD", 10).ToArray());
                game.Send(GameSession.Easy);
                game.GameOver();
                game.Send("until State = Title 1200");
                Assert.Equal("Title", game.Value("State"));
                Assert.Equal("True", game.Value("Player[0].Is_Dead"));
                Assert.DoesNotContain("NEW HIGHSCORE", game.Output);
            }
        }

        [Fact]
        public void Specials_WithFiveOrbs_BringTheOrbBackLayAMineRegenerateAndStartTheChainsaw()
        {
            using (GameSession game = new GameSession())
            {
                game.Send(GameSession.Easy);
                // Five orbs are collected again before each button, one collection per special.
                CollectFiveOrbs(game);
                game.Press("press 1 5 x\nwait 5");
                Assert.Equal("True", game.Value("Coin.Is_Centering"));
                CollectFiveOrbs(game);
                game.Press("press 1 5 b\nwait 5");
                Assert.True(game.Number("Player[0].Mine_Counter") > 0);
                CollectFiveOrbs(game);
                game.Press("press 1 5 a\nwait 5");
                Assert.True(game.Number("Player[0].Health_Counter") > 0);
                CollectFiveOrbs(game);
                game.Press("press 1 5 y\nwait 5");
                Assert.Equal("True", game.Value("Player[0].Chainsaw_Active"));
            }
        }

        // Walks player 1 to the oldest orb on the field until five are collected
        static void CollectFiveOrbs(GameSession game)
        {
            // The loop ends when Powerups reads 5; after 1000 passes the assert fails with the
            // game output.
            for (int i = 0; game.Value("Player[0].Powerups") != "5"; i++)
            {
                Assert.True(i < 1000, game.Output);
                game.PlayUntil(() => game.Value("Help.Active") == "False");
                float x = game.Number("Powerup[0].End_Position.X") - game.Number("Player[0].Position.X");
                float y = game.Number("Powerup[0].End_Position.Y") - game.Number("Player[0].Position.Y");
                // The floor of 1 keeps the division below finite when the player stands on the
                // orb.
                float length = Math.Max(1, (float)Math.Sqrt(x * x + y * y));
                // The press count is length/4+1, cut to 15: a distance of 40 gives 11, 100 gives
                // 15. The stick takes the unit direction with y negated, and the invariant culture
                // keeps the decimal separator a dot.
                game.Send(string.Format(CultureInfo.InvariantCulture, "press 1 {0} lx={1} ly={2}", (int)Math.Min(15, length / 4 + 1), x / length, -y / length));
            }
        }
    }
}
