// Stand-in for the Xbox 360 controllers, which these machines do not have. It creates the
// game's own Game1 and runs it as Program.Main does, attaches four virtual game controllers
// through SDL (MonoGame's GamePad reports them as pads 1 to 4) and drives them, frame by
// frame, from the text script named on its command line:
//   press P F C...    hold controls C on pad P for F frames: a b x y back start lb up down
//                     left right lt, lx=V ly=V (left thumbstick, -1 to 1, y up); with F 0
//                     they are held together with the next press
//   wait F            wait F frames
//   unplug P / plug P unplug pad P, plug it back
//   snap FILE         save the current frame as a PNG file
//   print NAME...     write the game's fields (Player[0].Score, State...) to the console
//   until NAME OP V F wait until the field is = != < > V, at most F frames
//   quit              end the game
// Lines starting with # are comments.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Boom_Chick_Chick;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PadPlayer
{
    public class Script : DrawableGameComponent
    {
        const string SDL = "libSDL2-2.0.so.0";
        [DllImport(SDL)] static extern int SDL_JoystickAttachVirtual(int type, int naxes, int nbuttons, int nhats);
        [DllImport(SDL)] static extern int SDL_JoystickDetachVirtual(int device_index);
        [DllImport(SDL)] static extern IntPtr SDL_JoystickOpen(int device_index);
        [DllImport(SDL)] static extern void SDL_JoystickClose(IntPtr joystick);
        [DllImport(SDL)] static extern int SDL_JoystickInstanceID(IntPtr joystick);
        [DllImport(SDL)] static extern int SDL_NumJoysticks();
        [DllImport(SDL)] static extern int SDL_JoystickGetDeviceInstanceID(int device_index);
        [DllImport(SDL)] static extern int SDL_JoystickSetVirtualAxis(IntPtr joystick, int axis, short value);
        [DllImport(SDL)] static extern int SDL_JoystickSetVirtualButton(IntPtr joystick, int button, byte value);
        [DllImport(SDL)] static extern void SDL_JoystickUpdate();

        static readonly string[] Buttons = { "a", "b", "x", "y", "back", "", "start", "", "", "lb", "", "up", "down", "left", "right" };

        IntPtr[] pads = new IntPtr[4];
        TextReader script;
        string line;
        int frames;
        string snap;
        Func<bool> until;

        public Script(Game game, TextReader script) : base(game)
        {
            this.script = script;
            for (int p = 0; p < 4; p++) Plug(p);
        }

        public static void Main(string[] args)
        {
            Run(args[0]);
        }

        public static void Run(string scriptFile)
        {
            using (StreamReader script = new StreamReader(scriptFile))
            using (Game1 game = new Game1())
            {
                game.Components.Add(new Script(game, script));
                game.Run();
            }
        }

        void Plug(int p)
        {
            // An SDL game controller: 6 axes and 15 buttons in SDL's own order
            pads[p] = SDL_JoystickOpen(SDL_JoystickAttachVirtual(1, 6, 15, 0));
            Release(p);
        }

        void Unplug(int p)
        {
            int id = SDL_JoystickInstanceID(pads[p]);
            SDL_JoystickClose(pads[p]);
            for (int i = 0; i < SDL_NumJoysticks(); i++)
                if (SDL_JoystickGetDeviceInstanceID(i) == id) SDL_JoystickDetachVirtual(i);
        }

        void Release(int p)
        {
            for (int b = 0; b < Buttons.Length; b++) SDL_JoystickSetVirtualButton(pads[p], b, 0);
            // sticks rest at the centre, triggers at the bottom of their range
            for (int a = 0; a < 6; a++) SDL_JoystickSetVirtualAxis(pads[p], a, a < 4 ? (short)0 : short.MinValue);
            SDL_JoystickUpdate();
        }

        public override void Update(GameTime gameTime)
        {
            if (until != null)
            {
                if (until()) { until = null; frames = 0; }
                else if (--frames == 0)
                {
                    Console.WriteLine("timeout: " + line);
                    Game.Exit();
                }
            }
            else if (frames > 0 && --frames == 0)
                for (int p = 0; p < 4; p++) Release(p);
            while (frames == 0 && until == null && snap == null && (line = script.ReadLine()) != null)
                Run(line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
        }

        public override void Draw(GameTime gameTime)
        {
            if (snap == null) return;
            int w = GraphicsDevice.PresentationParameters.BackBufferWidth, h = GraphicsDevice.PresentationParameters.BackBufferHeight;
            Color[] data = new Color[w * h];
            GraphicsDevice.GetBackBufferData(data);
            using (Texture2D frame = new Texture2D(GraphicsDevice, w, h))
            using (FileStream file = File.Create(snap))
            {
                frame.SetData(data);
                frame.SaveAsPng(file, w, h);
            }
            snap = null;
        }

        void Run(string[] words)
        {
            if (words.Length == 0 || words[0].StartsWith("#")) return;
            switch (words[0])
            {
                case "press":
                    IntPtr pad = pads[int.Parse(words[1]) - 1];
                    for (int i = 3; i < words.Length; i++)
                    {
                        string[] control = words[i].Split('=');
                        float value = control.Length > 1 ? float.Parse(control[1], CultureInfo.InvariantCulture) : 1;
                        if (control[0] == "lx") SDL_JoystickSetVirtualAxis(pad, 0, (short)(value * 32767));
                        else if (control[0] == "ly") SDL_JoystickSetVirtualAxis(pad, 1, (short)(-value * 32767));
                        else if (control[0] == "lt") SDL_JoystickSetVirtualAxis(pad, 4, 32767);
                        else SDL_JoystickSetVirtualButton(pad, Array.IndexOf(Buttons, control[0]), 1);
                    }
                    SDL_JoystickUpdate();
                    frames = int.Parse(words[2]);
                    break;
                case "wait":
                    frames = int.Parse(words[1]);
                    break;
                case "unplug":
                    Unplug(int.Parse(words[1]) - 1);
                    break;
                case "plug":
                    Plug(int.Parse(words[1]) - 1);
                    break;
                case "snap":
                    snap = words[1];
                    break;
                case "print":
                    for (int i = 1; i < words.Length; i++)
                        Console.WriteLine(words[i] + "=" + Field(words[i]));
                    break;
                case "until":
                    string name = words[1], op = words[2], expected = words[3];
                    frames = int.Parse(words[4]);
                    until = () => Compare(Field(name), op, expected);
                    break;
                case "quit":
                    Game.Exit();
                    break;
                default:
                    throw new FormatException("Unknown script line: " + string.Join(" ", words));
            }
            Console.Out.Flush();
        }

        static bool Compare(string actual, string op, string expected)
        {
            double a, e;
            if (op == "=") return actual == expected;
            if (op == "!=") return actual != expected;
            if (!double.TryParse(actual, NumberStyles.Float, CultureInfo.InvariantCulture, out a) ||
                !double.TryParse(expected, NumberStyles.Float, CultureInfo.InvariantCulture, out e)) return false;
            return op == "<" ? a < e : a > e;
        }

        // A field of the game, such as Player[0].Score or Minigame.X
        string Field(string path)
        {
            object value = Game;
            foreach (string part in path.Split('.'))
            {
                string[] name = part.Split('[', ']');
                Type type = value.GetType();
                FieldInfo field = type.GetField(name[0], BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                value = field != null ? field.GetValue(value) : type.GetProperty(name[0]).GetValue(value);
                if (name.Length > 1) value = ((IList)value)[int.Parse(name[1])];
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
