/*
 * Plain data for a message box tied to one PlayerIndex: title, text, button labels and a
 * GamerServices MessageBoxIcon, plus Requested and Show flags and an IAsyncResult for the pending
 * asynchronous operation.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Storage;

namespace Boom_Chick_Chick
{
    class error
    {
        public PlayerIndex Player;
        public bool Requested;
        public bool Show;
        public IAsyncResult Result;
        public string Title;
        public string Text;
        public List<string> Buttons;
        public MessageBoxIcon Alert;
    }
}
