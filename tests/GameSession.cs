using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Xna.Framework.GamerServices;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Boom_Chick_Chick.Tests
{
    // One run of the game in a process of its own (MonoGame runs one game a process), played
    // through the controller stand-in from a script that the test writes as it goes, with the
    // Guide stand-in's prompts answered on standard input.
    sealed class GameSession : IDisposable
    {
        public const string Menu = "until State = Title 1200\nuntil Fade = 0 600\npress 1 5 start\nuntil DataLoaded = True 300\nuntil SaveGameRequested = 0 200\nwait 5";
        public const string Select = Menu + "\npress 1 5 a\nuntil State = Select 600\nuntil Fade = 0 600";
        public const string Easy = Select + "\npress 1 5 a\nwait 5\npress 1 5 up\nwait 5\npress 1 5 start\nuntil State = Play 600\nuntil Fade = 0 600\npress 1 5 a\nwait 5";

        public readonly string Storage;
        public string SaveFile { get { return Path.Combine(Storage, "BCC_Save", "BCC_Save.sav"); } }
        readonly Process game;
        readonly StreamWriter script;
        readonly BlockingCollection<string> lines = new BlockingCollection<string>();
        readonly StringBuilder output = new StringBuilder();

        // The child process: the test's own call may end the trial before the game starts
        public static void Main(string[] args)
        {
            // This must be set before Run creates the game, so that the game starts as the full
            // version.
            if (args[0] == "full") Guide.IsTrialMode = false;
            PadPlayer.Script.Run(args[1]);
        }

        public GameSession(bool full = false, string storage = null)
        {
            Storage = storage ?? Directory.CreateTempSubdirectory("bcc").FullName;
            // A FIFO blocks the reader until the test writes. The game therefore stands still
            // between the test's lines and runs only the frames each line asks for.
            string fifo = Path.Combine(Directory.CreateTempSubdirectory("bcc-script").FullName, "script");
            Process.Start("mkfifo", fifo).WaitForExit();

            ProcessStartInfo start = new ProcessStartInfo("dotnet")
            {
                RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true
            };
            start.ArgumentList.Add(typeof(GameSession).Assembly.Location);
            start.ArgumentList.Add(full ? "full" : "trial");
            start.ArgumentList.Add(fifo);
            // OpenAL Soft's null backend, so the game needs no sound device.
            start.Environment["ALSOFT_DRIVERS"] = "null";
            start.Environment["XNA_STORAGE_ROOT"] = Storage;
            game = Process.Start(start);
            // A null line marks the end of the child's output. Completing the collection stops
            // Next from waiting out its timeout.
            game.OutputDataReceived += (sender, e) => { if (e.Data == null) lines.CompleteAdding(); else lines.Add(e.Data); };
            game.ErrorDataReceived += (sender, e) => { lock (output) output.AppendLine(e.Data); };
            game.BeginOutputReadLine();
            game.BeginErrorReadLine();
            // Opening a FIFO for writing blocks until the child opens it for reading, so this must
            // come after the process starts.
            script = new StreamWriter(new FileStream(fifo, FileMode.Open, FileAccess.Write)) { AutoFlush = true };
        }

        // Everything the game wrote so far
        public string Output { get { lock (output) return output.ToString(); } }

        public void Send(string text)
        {
            script.WriteLine(text);
        }

        // An answer to the Guide's next prompt
        public void Answer(string text)
        {
            game.StandardInput.WriteLine(text);
        }

        // The game's field, as the stand-in prints it
        public string Value(string name)
        {
            Send("print " + name);
            string line;
            while (Next(out line))
                if (line.StartsWith(name + "=")) return line.Substring(name.Length + 1);
            throw new Xunit.Sdk.XunitException("no " + name + " in:\n" + Output);
        }

        public float Number(string name)
        {
            return float.Parse(Value(name), System.Globalization.CultureInfo.InvariantCulture);
        }

        // Plays on, closing the tutorial bars with B, until done
        public void PlayUntil(Func<bool> done)
        {
            for (int i = 0; !done(); i++)
            {
                // On the last try, the main fields are printed into Output so the failure message
                // shows them.
                if (i == 600)
                    foreach (string name in new[] { "Minigame.Active", "Pause", "Game_Over", "Player[0].Life", "Player[0].Is_Dead", "Zombie.Count", "Stream.Master_Time", "Error.Show" }) Value(name);
                Assert.True(i < 600, "not reached:\n" + Output);
                if (Value("Help.Active") == "True")
                {
                    string player = Value("Help.Player");
                    // Help.Player 0 to 3 presses B on pads 1 to 4, and 4 presses it on pad 1.
                    Send("until Help.Counter = 0 60\npress " + (player == "4" ? "1" : (int.Parse(player) + 1).ToString()) + " 5 b\nwait 5");
                }
                else Send("wait 20");
            }
        }

        // Sends a line of script once no tutorial bar is up
        public void Press(string text)
        {
            PlayUntil(() => Value("Help.Active") == "False");
            Send(text);
        }

        // Walks player 1 left and right, so that no zombie stays too close to be shot, until a kill scores
        public void ScoreAKill()
        {
            for (int i = 0; Number("Player[0].Score") == 0; i++)
            {
                Assert.True(i < 100, Output);
                // Sixty frames left, then sixty right, at most a hundred times.
                Press("press 1 60 lx=" + (i % 2 == 0 ? "-1" : "1"));
            }
        }

        // Plays on with the sniper rifle, which cannot hit the zombies that come close, until
        // player 1 is fatally wounded and the grenade minigame starts
        public void FatalWound()
        {
            // Each LT press steps the gun on; gun 2 is the sniper rifle.
            while (Value("Player[0].Gun") != "2")
                Press("press 1 5 lt\nwait 5");
            PlayUntil(() => Value("Minigame.Active") == "True");
            Send("until Minigame.Y = 360 200");
        }

        // Misses the grenade, so that player 1 dies, and confirms the game over with A
        public void GameOver()
        {
            FatalWound();
            Send("press 1 5 a\nwait 5");
            PlayUntil(() => Value("GO_Timer") == "0");
            Send("wait 2\npress 1 5 a\nwait 5");
        }

        public void WriteSave(params string[] rows)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(SaveFile));
            // Each row is "name,score,difficulty", in that order.
            File.WriteAllText(SaveFile, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<SaveGameData>\n  <Score>\n" +
                string.Concat(rows.Select(row => row.Split(',')).Select(row =>
                    "    <score><Score>" + row[1] + "</Score><Name>" + row[0] + "</Name><Difficulty>" + row[2] + "</Difficulty></score>\n")) +
                "  </Score>\n</SaveGameData>\n");
        }

        // Waits for a line of the game's output that holds text
        public bool Saw(string text)
        {
            string line;
            while (Next(out line))
                if (line.Contains(text)) return true;
            return false;
        }

        // True if the game ends on its own
        public bool Ends()
        {
            return game.WaitForExit(30000);
        }

        bool Next(out string line)
        {
            // Returns false after two minutes with no line, or at once when the output has ended.
            if (!lines.TryTake(out line, 120000)) return false;
            lock (output) output.AppendLine(line);
            return true;
        }

        public void Dispose()
        {
            // Writing to the FIFO fails once the game has exited and nothing reads it.
            try { Send("quit"); script.Dispose(); } catch (IOException) { }
            if (!game.WaitForExit(30000)) game.Kill();
        }
    }
}
