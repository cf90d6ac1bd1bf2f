// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices: Xbox LIVE sign-in, the Guide's
// system screens and the marketplace, which no machine here has. Each of the four controllers
// has a signed-in local profile named after the user's login, not on LIVE and without the
// purchase privilege. The game stays in trial mode. A message box or a keyboard prompt is
// written to the console and answered from standard input on a background thread; end of
// input cancels it, as B does on the Xbox.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.Xna.Framework.Storage;

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum MessageBoxIcon
    {
        None, Error, Warning, Alert
    }

    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game)
        {
        }
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent { get { return false; } }
    }

    public class SignedInGamer
    {
        public string Gamertag { get { return Environment.UserName; } }
        public bool IsSignedInToLive { get { return false; } }
        public GamerPrivileges Privileges { get; } = new GamerPrivileges();
    }

    public class SignedInGamerCollection
    {
        SignedInGamer[] gamers = { new SignedInGamer(), new SignedInGamer(), new SignedInGamer(), new SignedInGamer() };

        public SignedInGamer this[PlayerIndex index] { get { return gamers[(int)index]; } }
    }

    public static class Gamer
    {
        public static SignedInGamerCollection SignedInGamers { get; } = new SignedInGamerCollection();
    }

    public static class Guide
    {
        static Task prompt;

        public static bool IsTrialMode { get; set; } = true;

        public static bool IsVisible { get { return prompt != null && !prompt.IsCompleted; } }

        public static IAsyncResult BeginShowMessageBox(PlayerIndex player, string title, string text,
            IEnumerable<string> buttons, int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            List<string> options = new List<string>(buttons);
            Console.WriteLine("[" + title + "] " + text);
            for (int i = 0; i < options.Count; i++)
                Console.WriteLine("  " + (i + 1) + ") " + options[i]);
            return Ask(() =>
            {
                string line;
                int choice;
                while ((line = Console.ReadLine()) != null)
                    if (int.TryParse(line, out choice) && choice >= 1 && choice <= options.Count)
                        return (int?)(choice - 1);
                return null;
            });
        }

        public static int? EndShowMessageBox(IAsyncResult result)
        {
            return ((Task<int?>)result).Result;
        }

        public static IAsyncResult BeginShowKeyboardInput(PlayerIndex player, string title, string description,
            string defaultText, AsyncCallback callback, object state)
        {
            Console.WriteLine("[" + title + "] " + description + " (" + defaultText + ")");
            return Ask(() =>
            {
                string line = Console.ReadLine();
                return line == "" ? defaultText : line;
            });
        }

        public static string EndShowKeyboardInput(IAsyncResult result)
        {
            return ((Task<string>)result).Result;
        }

        // The prompt waits for its answer on a background thread; the Guide is visible meanwhile
        static Task<T> Ask<T>(Func<T> answer)
        {
            Console.Out.Flush();
            Task<T> task = Task.Run(answer);
            prompt = task;
            return task;
        }

        public static IAsyncResult BeginShowStorageDeviceSelector(PlayerIndex player, AsyncCallback callback, object state)
        {
            return Task.FromResult(new StorageDevice());
        }

        public static StorageDevice EndShowStorageDeviceSelector(IAsyncResult result)
        {
            return ((Task<StorageDevice>)result).Result;
        }

        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
            Console.WriteLine("[Marketplace] not available here");
        }
    }
}
