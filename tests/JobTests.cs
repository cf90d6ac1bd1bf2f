/*
 * Each test starts the game in a process of its own through GameSession, drives pad 1 (and
 * sometimes pad 2) by sending script lines, and reads the game's fields back with Value, which
 * prints them and waits for the answer. The Menu, Select and Easy openings chain into each other,
 * so each test starts from the title menu, the player select or a running easy game. Script lines
 * run in the order sent, and Value's print runs only after every wait and until sent before it.
 * Dispose sends quit and waits for the process, so each test ends with the game closed.
 */
using System;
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
            // A fresh session runs in trial mode on a new temporary storage folder, so no save
            // file exists yet.
            using (GameSession game = new GameSession())
            {
                // The print is read on the game's first update, before any wait, so the state is
                // still the loading one.
                Assert.Equal("Load", game.Value("State"));
                game.Send("until Splash_Stage = 2 300");
                Assert.Equal("Splash", game.Value("State"));
                game.Send("until State = Title 1200\nuntil Fade = 0 600\nwait 70");
                Assert.Equal("True", game.Value("Press_Start"));
                // the pulse of PRESS START is an angle in radians, wrapped at a full turn
                Assert.True(game.Number("Pulse") < 2 * Math.PI);
                // Back on the title quits the game, so the print queued after it must never be
                // answered; once the process has ended, Saw returns false as soon as the output
                // runs out, without waiting out its timeout.
                game.Send("press 1 10 back\nwait 30\nprint State");
                Assert.True(game.Ends());
                Assert.False(game.Saw("State="));
            }
        }

        [Fact]
        public void PressStart_MakesTheSaveFile_OpensTheMenu_AndBackIsNewProfile()
        {
            using (GameSession game = new GameSession())
            {
                game.Send(GameSession.Menu);
                Assert.Equal("False", game.Value("Press_Start"));
                Assert.Equal("True", game.Value("DataLoaded"));
                // The escaped dots match only the literal eight-dot placeholder name, so the new
                // save file holds exactly ten empty rows.
                Assert.Equal(10, Regex.Matches(File.ReadAllText(game.SaveFile), @"<Name>\.\.\.\.\.\.\.\.</Name>").Count);
                game.Send("press 1 1 back\nwait 5");
                Assert.Equal("True", game.Value("Press_Start"));
            }
        }

        [Fact]
        public void MainMenu_WrapsOverSevenItems_OpensHowToPlayAndCredits_AndTogglesMusic()
        {
            using (GameSession game = new GameSession())
            {
                // Up from the first item, 0, wraps round to 6, so the menu has seven items, 0 to
                // 6.
                game.Send(GameSession.Menu + "\npress 1 5 up\nwait 5");
                Assert.Equal("6", game.Value("Menu_Selection"));
                // The script negates ly, so -1 pushes the stick down, and down from 6 wraps back
                // to 0.
                game.Send("press 1 5 ly=-1\nwait 5");
                Assert.Equal("0", game.Value("Menu_Selection"));
                game.Send("press 1 5 down\nwait 5\npress 1 5 a\nuntil State = Help 600\nuntil Fade = 0 600");
                Assert.Equal("Help", game.Value("State"));
                game.Send("press 1 5 back\nuntil State = Title 1200\nuntil Fade = 0 600\npress 1 5 down\nwait 5\npress 1 5 down\nwait 5\npress 1 5 down\nwait 5\npress 1 5 a\nwait 5");
                Assert.Equal("False", game.Value("Music_Is_On"));
                game.Send("press 1 5 a\nwait 5");
                Assert.Equal("True", game.Value("Music_Is_On"));
                game.Send("press 1 5 down\nwait 5\npress 1 5 a\nuntil State = Credits 600\nuntil Fade = 0 600");
                Assert.Equal("Credits", game.Value("State"));
                game.Send("press 1 5 back\nuntil State = Title 1200\nuntil Fade = 0 600");
                Assert.Equal("Title", game.Value("State"));
            }
        }

        [Fact]
        public void Highscores_ShowsTheSavedRows()
        {
            using (GameSession game = new GameSession())
            {
                // Row0 scores 123456, and row i scores 900 - i * 100, so Row1 scores 800 and Row9
                // scores 0.
                game.WriteSave(new[] { "Row0,123456,HARD" }.Concat(Enumerable.Range(1, 9).Select(i => "Row" + i + "," + (900 - i * 100) + ",HARD")).ToArray());
                game.Send(GameSession.Menu + "\npress 1 5 down\nwait 5\npress 1 5 down\nwait 5\npress 1 5 a\nuntil State = Highscores 600\nuntil Fade = 0 600");
                Assert.Equal("Row0", game.Value("Score[0].Name"));
                Assert.Equal("123456", game.Value("Highscores_Display[0]"));
                // The display pads scores to five digits, so 800 shows as 00800, while 123456
                // keeps all six digits.
                Assert.Equal("00800", game.Value("Highscores_Display[1]"));
                Assert.Equal("00000", game.Value("Highscores_Display[9]"));
                Assert.Equal("HARD", game.Value("Score[9].Difficulty"));
                game.Send("press 1 5 back\nuntil State = Title 1200\nuntil Fade = 0 600");
                Assert.Equal("Title", game.Value("State"));
            }
        }

        [Fact]
        public void LanternArcade_ScrollsWithWrap_AndZooms()
        {
            using (GameSession game = new GameSession())
            {
                // Two ups from 0 go 0, 6, 5, so item 5 opens the lantern arcade.
                game.Send(GameSession.Menu + "\npress 1 5 up\nwait 5\npress 1 5 up\nwait 5\npress 1 5 a\nuntil State = Zoom 600\nuntil Fade = 0 600");
                Assert.Equal("10", game.Value("SDG.Image"));
                game.Send("press 1 5 right\nwait 20");
                Assert.Equal("11", game.Value("SDG.Image"));
                // the stick moves twice as fast: ten covers on, past the last
                game.Send("press 1 48 lx=1\nwait 20");
                // Cover 11 plus ten is 21, one past the last cover, 20, so the index wraps to 0.
                Assert.Equal("0", game.Value("SDG.Image"));
                game.Send("press 1 3 lx=-1\nwait 20");
                // Back from 0 wraps to the last cover, 20.
                Assert.Equal("20", game.Value("SDG.Image"));
                game.Send("press 1 5 a\nwait 25");
                Assert.Equal("True", game.Value("SDG.Is_Zoomed"));
                game.Send("press 1 5 a\nwait 25");
                Assert.Equal("False", game.Value("SDG.Is_Zoomed"));
                // B leaves the zoom just as a second A does.
                game.Send("press 1 5 a\nwait 25\npress 1 5 b\nwait 25");
                Assert.Equal("False", game.Value("SDG.Is_Zoomed"));
                game.Send("press 1 5 back\nuntil State = Title 1200\nuntil Fade = 0 600");
                Assert.Equal("Title", game.Value("State"));
            }
        }

        [Fact]
        public void UnlockFullGame_ShowsTheMessage_AndTheGameStaysTheTrial()
        {
            using (GameSession game = new GameSession())
            {
                game.Send(GameSession.Menu + "\npress 1 5 up\nwait 5\npress 1 5 a\nwait 10");
                Assert.True(game.Saw("[MESSAGE FOR PLAYER 1]"), game.Output);
                // Answering 1 picks the box's first button and closes it.
                game.Answer("1");
                game.Send("wait 10\npress 1 5 down\nwait 5\npress 1 5 up\nwait 5");
                // Down then up brings the selection back to 6, so the menu takes input again after
                // the box.
                Assert.Equal("6", game.Value("Menu_Selection"));
            }
        }

        [Fact]
        public void PlayerSelect_JoinsLeavesPicksTheDifficulty_AndStarts()
        {
            using (GameSession game = new GameSession())
            {
                // A on pads 1 and 2 joins two players.
                game.Send(GameSession.Select + "\npress 1 5 a\nwait 5\npress 2 5 a\nwait 5");
                Assert.Equal("2", game.Value("Players_Ready"));
                game.Send("press 2 5 b\nwait 5");
                Assert.Equal("1", game.Value("Players_Ready"));
                Assert.Equal("1", game.Value("Stream.Difficulty"));
                // The two ups and the stick push below land on 3 and then 0, so the choice wraps
                // at both ends.
                game.Send("press 1 5 up\nwait 5\npress 1 5 up\nwait 5");
                Assert.Equal("3", game.Value("Stream.Difficulty"));
                game.Send("press 1 5 ly=-1\nwait 5");
                Assert.Equal("0", game.Value("Stream.Difficulty"));
                game.Send("press 1 5 start\nuntil State = Play 600");
                Assert.Equal("Play", game.Value("State"));
            }
        }

        [Fact]
        public void Play_MovesSwitchesWeaponsAndScores()
        {
            using (GameSession game = new GameSession())
            {
                game.Send(GameSession.Easy);
                Assert.Equal("False", game.Value("Warning_Protect"));
                game.PlayUntil(() => game.Value("Help.Show_Powerup") == "True" && game.Value("Help.Active") == "False");

                // the frame: the power orb at the centre, the survival time under the field
                string frame = Path.Combine(game.Storage, "play.png");
                // The sight is moved at least 150 pixels from the screen centre, 640 by 360, so it
                // does not cover the region checked for the power orb.
                game.PlayUntil(() => game.Value("Help.Active") == "False" &&
                    Math.Abs(game.Number("Player[0].Sight_Position.X") - 640) + Math.Abs(game.Number("Player[0].Sight_Position.Y") - 360) > 150);
                game.Send("snap " + frame);
                game.Value("State");
                Assert.True(Snapshot.Count(frame, 624, 344, 32, 32, red => red == 128) > 512);
                Assert.True(Snapshot.Count(frame, 580, 645, 120, 40, red => red > 200) > 50);

                float x = game.Number("Player[0].Position.X");
                game.Press("press 1 20 lx=1");
                Assert.True(game.Number("Player[0].Position.X") > x);
                for (int gun = 1; gun <= 3; gun++)
                {
                    game.Press("press 1 5 lt\nwait 5");
                    // Each press of lt steps the gun on by one, from 0 through 1, 2 and back to 0,
                    // hence gun % 3.
                    Assert.Equal((gun % 3).ToString(), game.Value("Player[0].Gun"));
                }
                game.ScoreAKill();
                // ScoreAKill returns once the score is above 0, so the score display shows more
                // than its five zeroes.
                Assert.NotEqual("00000", game.Value("Player[0].Score_Display"));

                // the power orb turns a degree a frame and wraps at a full turn
                game.PlayUntil(() => game.Number("Stream.Master_Time") > 480);
                Assert.True(game.Number("Coin.Rotation") < 360, game.Value("Coin.Rotation"));
            }
        }

        [Fact]
        public void FatalWound_GrenadeInsideTheZone_BlowsUpTheZombiesNearby()
        {
            using (GameSession game = new GameSession())
            {
                game.Send(GameSession.Easy);
                game.FatalWound();
                // The grenade is thrown only once the minigame's X is past 600, inside the zone; A
                // is held for two frames.
                game.Send("until Minigame.X > 600 200\npress 1 2 a\nwait 2");
                Assert.Equal("True", game.Value("Player[0].Is_Grenade"));
                // The score is read after the throw, so any increase comes from the blast.
                float score = game.Number("Player[0].Score");
                game.PlayUntil(() => game.Value("Game_Over") == "True");
                Assert.Equal("True", game.Value("Player[0].Blown_Up"));
                Assert.True(game.Number("Player[0].Score") > score);
            }
        }

        [Fact]
        public void PauseAndQuit_StartPauses_LeftShoulderTogglesMusic_BackAsksToQuit()
        {
            using (GameSession game = new GameSession())
            {
                game.Send(GameSession.Easy);
                game.Press("press 1 5 start\nwait 5");
                Assert.Equal("True", game.Value("Pause"));
                game.Send("press 1 5 start\nwait 5");
                Assert.Equal("False", game.Value("Pause"));
                game.Press("press 1 5 lb\nwait 5");
                // Music is on when play starts, so one press of lb turns it off.
                Assert.Equal("False", game.Value("Music_Is_On"));
                // Back still held once the warning is answered, while the other pads are idle
                game.Send("press 1 90 back\nwait 10");
                Assert.True(game.Saw("QUIT GAME?"), game.Output);
                // The first button dismisses the quit box and play goes on.
                game.Answer("1");
                Assert.Equal("False", game.Value("Error.Show"));
                Assert.Equal("Play", game.Value("State"));
                game.Send("press 1 1 back\nwait 5");
                Assert.True(game.Saw("QUIT GAME?"), game.Output);
                // The second button confirms the quit and leads back to the title.
                game.Answer("2");
                game.Send("until State = Title 1200");
                Assert.Equal("Title", game.Value("State"));
            }
        }

        [Fact]
        public void DropIn_StartOnAnIdlePadJoinsTheFullGame()
        {
            // With full set, the child process leaves trial mode before the game starts.
            using (GameSession game = new GameSession(full: true))
            {
                game.Send(GameSession.Easy);
                // Pad 2 has not joined, so Start on it adds a second player while play runs.
                game.Press("press 2 5 start\nwait 5");
                Assert.Equal("True", game.Value("Player[1].Active"));
            }
        }

        [Fact]
        public void GameOver_SavesTheHighscoreUnderTheGamertag_AndTheTableSurvivesARestart()
        {
            string storage;
            using (GameSession game = new GameSession())
            {
                game.Send(GameSession.Easy);
                // A kill makes the score above 0 before the game over, and the assertions below
                // expect it to reach the table.
                game.ScoreAKill();
                game.GameOver();
                Assert.True(game.Saw("[NEW HIGHSCORE!]"), game.Output);
                game.Answer("");
                // The table is checked only once the game has left its save request, so the file
                // read below holds the new row.
                game.Send("until State = Highscores 600\nuntil SaveGameRequested = 0 300");
                Assert.Equal(Environment.UserName, game.Value("Score[0].Name"));
                Assert.Contains("<Name>" + Environment.UserName + "</Name>", File.ReadAllText(game.SaveFile));
                storage = game.Storage;
            }
            // The second session reuses the same storage folder, so it loads the file the first
            // one saved.
            using (GameSession game = new GameSession(storage: storage))
            {
                game.Send(GameSession.Menu);
                Assert.Equal(Environment.UserName, game.Value("Score[0].Name"));
                Assert.Equal("EASY", game.Value("Score[0].Difficulty"));
            }
        }

        [Fact]
        public void UnpluggedController_ShowsTheDisconnectedMessage()
        {
            using (GameSession game = new GameSession())
            {
                game.Send(GameSession.Easy);
                game.Send("unplug 1\nwait 5");
                Assert.True(game.Saw("[CONTROLLER 1 DISCONNECTED]"), game.Output);
                // The pad is plugged back before the message box is answered, so play can resume
                // on it.
                game.Send("plug 1");
                game.Answer("1");
                game.Send("wait 10");
                Assert.Equal("Play", game.Value("State"));
            }
        }
    }
}
