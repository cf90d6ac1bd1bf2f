/*
 * Per-frame helpers for the game: the grenade timing minigame, floating messages, the help,
 * credits and menu screens, the clock, fades between states, score text, the music playlist,
 * stopping sounds, Guide message boxes and loading and saving the high-score table. The update
 * methods (Minigame_Move, Text_Move, FadeScreen, Play_Music, Error_Show, Check_Profile) move
 * shared fields of the partial class forward by small fixed steps on each call. The matching draw
 * methods only read those fields and issue spriteBatch calls, so they must run between the batch's
 * Begin and End. FadeTo and Error_Call only record a request, which FadeScreen and Error_Show then
 * carry out over later calls. Check_Profile drives LoadData across several calls until the storage
 * selector finishes, and SaveData reuses the device chosen there.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;
using System.IO;

namespace Boom_Chick_Chick
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        // CONTROLS
        private void Minigame_Move()
        {
            // Every step of the minigame, including input and the slide of the panel, runs only
            // while Active is set; the block at the end of the method decides Active for the next
            // call.
            if (Minigame.Active)
            {
                // Timer / Timer_Max is the marker's progress along the bar, mapped from the bar's
                // left edge to its right edge around screen centre 640. For example, a 400-pixel
                // bar with progress 0.25 gives X = 440 + 0.25 * 400 = 540.
                Minigame.X = MathHelper.Lerp(640 - image_minigame_bar.Width / 2, 640 + image_minigame_bar.Width / 2, Minigame.Timer / Minigame.Timer_Max);

                // Input is read only while the panel rests at screen centre (Y 360) and has not
                // already been sent away, so a press while the panel slides in or out does
                // nothing.
                if (Minigame.Y == 360 && Minigame.Target_Y == 360)
                {
                    // Timer runs back and forth between 0 and Timer_Max, reversing only when it
                    // lands exactly on one of those ends, so the marker swings across the bar.
                    if (Minigame.Right)
                    {
                        Minigame.Timer++;
                        if (Minigame.Timer == Minigame.Timer_Max) Minigame.Right = false;
                    }
                    else
                    {
                        Minigame.Timer--;
                        if (Minigame.Timer == 0f) Minigame.Right = true;
                    }

                    // Only the pad of the player who triggered the minigame is read.
                    Control = GamePad.GetState((PlayerIndex)Minigame.Player);

                    // A_Pressed blocks a held button from counting. The button must be seen
                    // released before a new press registers, and a press here sets A_Pressed again
                    // at the end of this block.
                    if (Control.Buttons.A == ButtonState.Released) Player[Minigame.Player].A_Pressed = false;

                    if (Control.Buttons.A == ButtonState.Pressed && Player[Minigame.Player].A_Pressed == false)
                    {
                        // Any press, hit or miss, sends the panel down to a target just below the
                        // screen: half the arrow image's height past the bottom edge at 720.
                        Minigame.Target_Y = 720 + image_minigame_arrows.Height / 2;

                        // A hit is when the marker X lies within the width of the A icon centred
                        // at 640. Minigame_Draw uses the same window to darken the icon.
                        if (Minigame.X >= 640 - image_minigame_a.Width / 2 && Minigame.X <= 640 + image_minigame_a.Width / 2)
                        {
                            // On success the player's chainsaw sound is cut, the grenade is armed
                            // with a full timer, any carried coin is dropped, and every zombie
                            // stops chasing the coin and targets this player.
                            Player_Is_Grenading = true;
                            Chainsaw_Stop_Sound(Minigame.Player);
                            Player[Minigame.Player].Is_Grenade = true;
                            Player[Minigame.Player].Grenade_Timer = Player[Minigame.Player].Grenade_Timer_Max;
                            Coin.Is_Being_Carried = false;

                            for (int a = 0; a < Zombie.Count; a++)
                            {
                                Zombie[a].Is_Carrying_Coin = false;
                                Zombie[a].Is_Targeting_Coin = false;
                                Zombie[a].Target = Minigame.Player;
                            }

                            // While the grenade music plays, the main music is paused and effects
                            // are turned down to a quarter of full volume.
                            Grenade_Music.Play();
                            if (Music_Is_On) Music.Pause();
                            Volume_FX.SetVolume(0.25f);
                            FX_Volume = 0.25f;
                            Pin_Counter = Pin_Counter_Max;
                            Text_Create("SUCCESS", Color.White);
                        }
                        else //FAILED
                        {
                            // On a miss the player dies outright: life goes to 0, the chainsaw is
                            // switched off and the living count drops by one.
                            Player[Minigame.Player].Life = 0;
                            Player[Minigame.Player].Is_Dead = true;
                            Player[Minigame.Player].Chainsaw_Active = false;
                            Number_Alive--;

                            Game_Over = true;
                            // Game_Over stays true only if no active player is still alive. The
                            // game then stops all looping sounds; otherwise other players'
                            // targeting of the dead player is dropped.
                            for (int b = 0; b < 4; b++) if (Player[b].Active && !Player[b].Is_Dead) Game_Over = false;
                            if (Game_Over) Stop_All(); else Player_Drop_Targets(Minigame.Player);
                            
                            // The effects volume goes back to full, since the failure path does
                            // not start the grenade music that lowered it.
                            Volume_FX.SetVolume(1f);
                            MySoundBank.PlayCue("boo");
                            Text_Create("FAILED", Color.White);
                        }

                        MySoundBank.PlayCue("click");
                        Player[Minigame.Player].A_Pressed = true;
                    }
                }

                // The panel eases a tenth of the remaining distance toward Target_Y on each call.
                // For example, from 360 toward 752 it moves 39.2 pixels the first time and less
                // each call after.
                Minigame.Y += (Minigame.Target_Y - Minigame.Y) / 10;

                // The tenth-step ease never lands exactly, so once it is within 1/32 of a pixel Y
                // snaps to the target; the exact comparison below depends on this snap.
                if (Math.Abs(Minigame.Target_Y - Minigame.Y) < 1f / 32f) Minigame.Y = Minigame.Target_Y;
            }

            // This check runs even when the minigame is inactive. Active becomes true whenever
            // Target_Y is 360 or Y has not yet reached Target_Y. It becomes false only after the
            // panel has fully reached an off-centre target.
            if (Minigame.Target_Y != 360 && Math.Abs(Minigame.Target_Y - Minigame.Y) == 0)
            {
                // The bite and claw cues play once, at the moment an active panel finishes leaving
                // without a grenade having been armed.
                if (Minigame.Active && Player_Is_Grenading == false)
                {
                    MySoundBank.PlayCue("bite");
                    MySoundBank.PlayCue("claw");
                }
                Minigame.Active = false;
            }
            else
                Minigame.Active = true;
        }

        /// <summary>
        /// Draws the minigame panel from the current Y and X. Most fades and scales use one
        /// progress value, p = (Y - 360) / (720 + arrows height / 2 - 360), which is 0 while the
        /// panel rests and 1 once it is off screen.
        /// </summary>
        private void Minigame_Draw()
        {
            if (Minigame.Active)
            {
                // Full-screen black overlay whose alpha runs from 200 down to 0 as p goes from 0
                // to 1. With a 64-pixel arrow image the span is 392, so at Y 556 p is 0.5 and
                // alpha is 100.
                spriteBatch.Draw(image_box, new Rectangle(0, 0, 1280, 720),
                    new Color((byte)0, (byte)0, (byte)0,
                        (byte)(MathHelper.Lerp(200, 0, (Minigame.Y - 360) / (720 + image_minigame_arrows.Height / 2 - 360)))));

                // BAR
                spriteBatch.Draw(image_minigame_bar, new Vector2(640, Minigame.Y), null, Color.White, 0, new Vector2(image_minigame_bar.Width / 2, image_minigame_bar.Height / 2), 1, SpriteEffects.None, 0);

                // GRENADE ICON
                spriteBatch.Draw(image_glow, new Vector2(640, Minigame.Y), null,
                    new Color(255, 255, 255, 128), MathHelper.ToRadians(Rotation + 45),
                    new Vector2(image_glow.Width / 2, image_glow.Height / 2), 2, SpriteEffects.None, 0);
                // The grenade icon stays at screen centre instead of following Y, fading out and
                // growing from 1x to 3x as the panel leaves.
                spriteBatch.Draw(image_grenade_icon, new Vector2(640, 360), null,
                    new Color((byte)255, (byte)255, (byte)255,
                        (byte)(MathHelper.Lerp(255, 0, (Minigame.Y - 360) / (720 + image_minigame_arrows.Height / 2 - 360)))),
                         0, new Vector2(image_grenade_icon.Width / 2, image_grenade_icon.Height / 2),
                         MathHelper.Lerp(1, 3, (Minigame.Y - 360) / (720 + image_minigame_arrows.Height / 2 - 360)), SpriteEffects.None, 0);

                // MARKER
                spriteBatch.Draw(image_glow, new Vector2(640, Minigame.Y), null, Color.White, MathHelper.ToRadians(Rotation),
                    new Vector2(image_glow.Width / 2, image_glow.Height / 2), 1, SpriteEffects.None, 0);
                // The A icon marks the hit window that Minigame_Move tests.
                spriteBatch.Draw(image_minigame_a, new Vector2(640, Minigame.Y), null, Color.White, 0,
                    new Vector2(image_minigame_a.Width / 2, image_minigame_a.Height / 2), 1, SpriteEffects.None, 0);
                // When the marker is outside the hit window, a half-transparent black copy is
                // drawn over the A icon to dim it.
                if (Minigame.X < 640 - image_minigame_a.Width / 2 || Minigame.X > 640 + image_minigame_a.Width / 2)
                    spriteBatch.Draw(image_minigame_a, new Vector2(640, Minigame.Y), null,
                        new Color(0, 0, 0, 128), 0,
                        new Vector2(image_minigame_a.Width / 2, image_minigame_a.Height / 2), 1, SpriteEffects.None, 0);
                
                // PLAYER NAME
                if (Gamer.SignedInGamers[(PlayerIndex)Minigame.Player] == null)
                    spriteBatch.DrawString(Font, "Player " + (Minigame.Player + 1).ToString(),
                        new Vector2(640 - image_minigame_bar.Width / 2 + 10, Minigame.Y + 2),
                        Color.White, 0, new Vector2(0, Font.MeasureString("0").Y / 2), 1, SpriteEffects.None, 0);
                else
                    spriteBatch.DrawString(Font, Gamer.SignedInGamers[(PlayerIndex)Minigame.Player].Gamertag,
                        new Vector2(640 - image_minigame_bar.Width / 2 + 10, Minigame.Y + 2),
                        Color.White, 0, new Vector2(0, Font.MeasureString("0").Y / 2), 1, SpriteEffects.None, 0);
                
                // GRENADE TEXT
                spriteBatch.DrawString(Font_Large, "HOLY HAND GRENADE",
                        new Vector2(640 + image_minigame_bar.Width / 2 - Font_Large.MeasureString("HOLY HAND GRENADE").X * 0.5f - 10, Minigame.Y + 2),
                        Color.White, 0, new Vector2(0, Font_Large.MeasureString("0").Y / 2), 0.5f, SpriteEffects.None, 0);

                // ARROWS 
                spriteBatch.Draw(image_minigame_arrows, new Vector2(Minigame.X, Minigame.Y), null, Color.White, 0,
                    new Vector2(image_minigame_arrows.Width / 2, image_minigame_arrows.Height / 2), 1, SpriteEffects.None, 0);

                // PLAYER IS DEAD
                spriteBatch.DrawString(Font_Large, "You are fatally wounded. Do not let them eat you alive!",
                    new Vector2(640, MathHelper.Lerp(450, 720 + Font_Large.MeasureString("0").Y / 2 * 0.6f, (Minigame.Y - 360) / (720 + image_minigame_arrows.Height / 2 - 360))),
                    Color.Crimson, 0, new Vector2(Font_Large.MeasureString("You are fatally wounded. Do not let them eat you alive!").X / 2, Font_Large.MeasureString("0").Y / 2), 0.6f, SpriteEffects.None, 0);
            }
        }

        // TEXTS
        private void Text_Create(string text, Color colour)
        {
            // At most five messages are kept; adding a sixth drops the oldest first.
            if (Text.Count == 5) Text.RemoveAt(0);
            // A new message starts just below the screen, three quarters of a large-font line
            // under the bottom edge, and Text_Move slides it up into the stack.
            Text.Add(new FloatingText());
            Text[Text.Count - 1].Text = text;
            Text[Text.Count - 1].Colour = colour;
            Text[Text.Count - 1].Y = 720 + Font_Large.MeasureString("0").Y * 0.75f;
            MySoundBank.PlayCue("text");
        }

        /// <summary>
        /// Messages stack upward from Y 648, one scaled line per entry, so the newest sits lowest
        /// and older ones are pushed up when another arrives. Each eases a tenth of the way to its
        /// slot on each call and is removed when its counter reaches Counter_Max.
        /// </summary>
        private void Text_Move()
        {
            for (int a = 0; a < Text.Count; a++)
            {
                // The newest entry (a = Count - 1) gets 648 minus one line height, and the oldest
                // of five gets 648 minus five line heights.
                Text[a].Target_Y = 648 - (Text.Count - a) * Font_Large.MeasureString("0").Y * 0.75f;
                Text[a].Y += (Text[a].Target_Y - Text[a].Y) / 10;
                Text[a].Counter++;
                // Removal tests for exact equality, so the counter must start below Counter_Max
                // and step by one to be caught.
                if (Text[a].Counter == Text[a].Counter_Max)
                {
                    Text.RemoveAt(a);
                    // Stepping the index back keeps the entry that moved into this slot from being
                    // skipped.
                    a--;
                }
            }
        }

        private void Text_Draw()
        {
            for (int a = 0; a < Text.Count; a++)
            {
                // Each message is centred on x 640, and its alpha falls from 255 to 0 as Counter
                // runs up to Counter_Max.
                spriteBatch.DrawString(Font_Large, Text[a].Text, new Vector2(640, Text[a].Y),
                    new Color(Text[a].Colour.R, Text[a].Colour.G, Text[a].Colour.B,
                        (byte)(MathHelper.Lerp(255, 0, Text[a].Counter / Text[a].Counter_Max))),
                         0, new Vector2(Font_Large.MeasureString(Text[a].Text).X / 2, 0), 0.75f, SpriteEffects.None, 0);
            }
        }

        // CONTROLS
        private void Help_Nav()
        {
            // Only the primary pad can leave this screen; holding Back fades back to the title.
            Control = GamePad.GetState((PlayerIndex)Primary_Pad);

            if (Control.Buttons.Back == ButtonState.Pressed)
            {
                FadeTo(state.Title);
                MySoundBank.PlayCue("click");
                // Back_Pressed is set together with the fade so that other code can tell Back was
                // used.
                Back_Pressed = true;
            }
        }

        // DRAW
        private void Help_Draw()
        {
            // The help image fills the screen from the top-left corner.
            spriteBatch.Draw(image_help, Vector2.Zero, Color.White);

            // The Back icon's left edge is at x 128 and its vertical centre at 648 minus half its
            // height. The BACK label sits 5 pixels to its right on the same centre line.
            spriteBatch.Draw(image_control_back,
                new Vector2(128, 648 - image_control_back.Height / 2), null, Color.White, 0,
                new Vector2(0, image_control_back.Height / 2), 1, SpriteEffects.None, 0);
            spriteBatch.DrawString(Font, "BACK", new Vector2(128 + image_control_back.Width + 5, 648 - image_control_back.Height / 2 + 2),
                Text_Color, 0, new Vector2(0, Font.MeasureString("0").Y / 2), 0.75f, SpriteEffects.None, 0);
        }

        // PAUSED
        private void Help_Pause(string texta, string textb, float y, int player)
        {
            // Opens the help popup for one player with two lines of text at height y, and restarts
            // its counter from Counter_Max.
            Help.Active = true;
            Help.Texta = texta;
            Help.Textb = textb;
            Help.Y = y;
            Help.Player = player;
            Help.Counter = Help.Counter_Max;
            MySoundBank.PlayCue("text");
        }

        private void Help_Show_All()
        {
            // Sets all eight Show flags true at once.
            Help.Show_ChainMine = true;
            Help.Show_Health = true;
            Help.Show_PowerOrb = true;
            Help.Show_Powerup = true;
            Help.Show_Saw = true;
            Help.Show_AutoShoot = true;
            Help.Show_Weapons = true;
            Help.Show_GetOrbs = true;
        }

        // CONTROLS
        private void Credits_Nav()
        {
            // Same behaviour as Help_Nav: Back on the primary pad fades to the title.
            Control = GamePad.GetState((PlayerIndex)Primary_Pad);

            if (Control.Buttons.Back == ButtonState.Pressed)
            {
                FadeTo(state.Title);
                MySoundBank.PlayCue("click");
                Back_Pressed = true;
            }
        }

        // DRAW
        private void Credits_Draw()
        {
            // The credits image fills the screen, with the same Back prompt layout as the help
            // screen.
            spriteBatch.Draw(image_credits, Vector2.Zero, Color.White);

            spriteBatch.Draw(image_control_back,
                new Vector2(128, 648 - image_control_back.Height / 2), null, Color.White, 0,
                new Vector2(0, image_control_back.Height / 2), 1, SpriteEffects.None, 0);
            spriteBatch.DrawString(Font, "BACK", new Vector2(128 + image_control_back.Width + 5, 648 - image_control_back.Height / 2 + 2),
                Text_Color, 0, new Vector2(0, Font.MeasureString("0").Y / 2), 0.75f, SpriteEffects.None, 0);
        }

        // MENU
        private void Draw_Main_Menu()
        {
            // Rows are 40 pixels apart starting at Y 395, with text left-aligned at x 440 and
            // vertically centred on each row.
            int x = 440;
            int y_height = 40;
            int y_start = 395;

            int count;
            // Trial mode shows one extra entry, so Menu_Items must hold at least seven strings.
            if (Guide.IsTrialMode) count = 7;
            else count = 6;
            for (int a = 0; a < count; a++)
            {
                spriteBatch.DrawString(Font, Menu_Items[a], new Vector2(x, a * y_height + y_start),
                    Text_Color, 0, new Vector2(0, Font.MeasureString("0").Y / 2), 1, SpriteEffects.None, 0);

                // The Music row shows its on or off state after the item name.
                if (Menu_Items[a] == "Music")
                {
                    if (Music_Is_On)
                        spriteBatch.DrawString(Font, Menu_Items[a] + " (on)", new Vector2(x, a * y_height + y_start),
                        Text_Color, 0, new Vector2(0, Font.MeasureString("0").Y / 2), 1, SpriteEffects.None, 0);
                    else
                        spriteBatch.DrawString(Font, Menu_Items[a] + " (off)", new Vector2(x, a * y_height + y_start),
                        Text_Color, 0, new Vector2(0, Font.MeasureString("0").Y / 2), 1, SpriteEffects.None, 0);

                }
                else
                    spriteBatch.DrawString(Font, Menu_Items[a], new Vector2(x, a * y_height + y_start),
                       Text_Color, 0, new Vector2(0, Font.MeasureString("0").Y / 2), 1, SpriteEffects.None, 0);

                // The pointer sits 5 pixels left of the selected row's text and shifts by
                // sin(Pulse), at most one pixel either way.
                if (a == Menu_Selection)
                    spriteBatch.Draw(image_menu_pointer, new Vector2(x - image_menu_pointer.Width - 5 + (float)Math.Sin(Pulse), a * y_height + y_start - image_menu_pointer.Height / 2), Color.White);
            }
        }

        // TIMER
        private void Draw_Time()
        {
            // Minutes are the whole part of Master_Time / 3600, and seconds are the fractional
            // part times 60. For example, 5430 gives 1.508..., so minutes is 1 and seconds is
            // (int)30.5 = 30, shown as "01 30".
            int minutes = (int)(Stream.Master_Time / 60 / 60);
            int seconds = (int)((Stream.Master_Time / 60 / 60 - minutes) * 60);
            // Minutes and seconds are separated by a space, with a colon drawn over it as its own
            // string so the centred time does not shift with glyph widths.
            string time = "";
            if (minutes < 10) time += "0";
            time += minutes.ToString() + " ";
            if (seconds < 10) time += "0";
            time += seconds.ToString();

            // During play the clock sits at the bottom centre; after game over its Y moves from
            // 450 to 684 as GO_Timer runs to GO_Timer_Max.
            if (!Game_Over)
            {
                spriteBatch.DrawString(Font_Large, time, new Vector2(640, 684 - Font_Large.MeasureString("0").Y),
                    Color.White, 0, new Vector2(Font_Large.MeasureString(time).X / 2, 0), 1, SpriteEffects.None, 0);
                // The colon is drawn 4 pixels higher than the digits.
                spriteBatch.DrawString(Font_Large, ":", new Vector2(640, 684 - Font_Large.MeasureString("0").Y - 4),
                    Color.White, 0, new Vector2(Font_Large.MeasureString(":").X / 2, 0), 1, SpriteEffects.None, 0);
            }
            else
            {
                spriteBatch.DrawString(Font_Large, time, new Vector2(640, MathHelper.Lerp(450, 684, GO_Timer / GO_Timer_Max) - Font_Large.MeasureString("0").Y),
                    Color.White, 0, new Vector2(Font_Large.MeasureString(time).X / 2, 0), 1, SpriteEffects.None, 0);
                spriteBatch.DrawString(Font_Large, ":", new Vector2(640, MathHelper.Lerp(450, 684, GO_Timer / GO_Timer_Max) - Font_Large.MeasureString("0").Y - 4),
                    Color.White, 0, new Vector2(Font_Large.MeasureString(":").X / 2, 0), 1, SpriteEffects.None, 0);
            }
        }

        // FADE TO
        private void FadeTo(state next_state)
        {
            // Only records the wanted state and starts fading toward black; FadeScreen switches
            // the state once the screen is fully dark.
            TargetState = next_state;
            FadeTarget = 255;
        }

        // FADE FX
        private void FadeScreen()
        {
            // Fade rises 25 per call until it reaches 255: 0, 25, ... 250, then 275, which is
            // clamped, so 11 calls.
            if (Fade < FadeTarget)
            {
                Fade += 25;
                if (Fade >= FadeTarget)
                {
                    Fade = FadeTarget;
                    // The state switch and its init happen once, at the fully dark frame. States
                    // not listed here switch without any init.
                    State = TargetState;
                    if (State == state.Title) Init_Title();
                    if (State == state.Highscores) Highscores_Init();
                    if (State == state.Zoom) SDG_Init();
                    if (State == state.Select) Select_Init();
                    if (State == state.Play) Init_Level();

                    // Setting the target back to 0 makes the block below fade the screen out again
                    // over 11 more calls, starting on this same call.
                    FadeTarget = 0;
                }
            }

            if (Fade > FadeTarget)
            {
                Fade -= 25;
                if (Fade <= FadeTarget) Fade = FadeTarget;
            }
        }

        // SCORE
        private void Update_Score_Display(int p, int value)
        {
            // Adds value to the score, then rebuilds the five-character text with leading zeros.
            Player[p].Score += value;
            string score = Player[p].Score.ToString();
            int len = score.Length;
            Player[p].Score_Display = "00000";
            // Removing from index 5 - len keeps just enough zeros. Score 42 gives "000" + "42" =
            // "00042". A score of six or more digits keeps no zeros and is shown in full.
            Player[p].Score_Display = Player[p].Score_Display.Remove(Math.Max(0, Player[p].Score_Display.Length - len));
            Player[p].Score_Display += score;
        }

        // MUSIC
        private void Create_Playlist()
        {
            // Shuffles by moving a random remaining track from the temporary pool into Playlist
            // until every track has been placed, then starts from the first.
            List<string> temp = new List<string>();
            for (int a = 0; a < Tracks.Length; a++) temp.Add(Tracks[a]);
            Playlist = new List<string>();
            for (int a = 0; a < Tracks.Length; a++)
            {
                int n = MyMath.GetRandomInteger(0, temp.Count - 1);
                Playlist.Add(temp[n]);
                temp.RemoveAt(n);
            }
            Track = 0;
        }

        /// <summary>
        /// In the Play state a new cue is started whenever the current one is not playing, and
        /// Track wraps from the last playlist entry back to 0.
        /// </summary>
        private void Play_Music()
        {
            if (State == state.Play)
            {
                if (!Music.IsPlaying)
                {
                    Music = MySoundBank.GetCue(Playlist[Track]);
                    Music.Play();
                    Track++;
                    if (Track > Playlist.Count - 1) Track = 0;
                }
            }
            else
                if (Music.IsPlaying)
                {
                    // Outside Play the music stops at once and Music is replaced by a fresh cue,
                    // because an XACT cue cannot be played again after it is stopped.
                    Music.Stop(AudioStopOptions.Immediate);
                    Music = MySoundBank.GetCue("track0");
                }
        }

        // CHAINSAW
        private void Chainsaw_Stop_Sound(int p)
        {
            // Indexes 0 to 3 stop one player's sounds without checking Active. Any larger value,
            // as passed by Stop_All, stops them for every active player.
            if (p < 4)
            {
                // Each stopped cue is replaced with a fresh one from the sound bank so it can be
                // played again later.
                Player[p].Chainsaw_Cut.Stop(AudioStopOptions.Immediate);
                Player[p].Chainsaw_Idle.Stop(AudioStopOptions.Immediate);
                Player[p].Chainsaw_Cut = MySoundBank.GetCue("chain_cut");
                Player[p].Chainsaw_Idle = MySoundBank.GetCue("chain_idle");
            }
            else
            {
                for (int a = 0; a < 4; a++)
                {
                    if (Player[a].Active)
                    {
                        Player[a].Chainsaw_Cut.Stop(AudioStopOptions.Immediate);
                        Player[a].Chainsaw_Cut = MySoundBank.GetCue("chain_cut");
                        Player[a].Chainsaw_Idle.Stop(AudioStopOptions.Immediate);
                        Player[a].Chainsaw_Idle = MySoundBank.GetCue("chain_idle");
                    }
                }
            }
        }

        // SAW
        private void Saw_Stop_Sound()
        {
            // Resets the saw's audio counter and replaces the stopped run cue with a fresh one.
            Saw.Audio_Stop_Counter = 0;
            Saw_Run.Stop(AudioStopOptions.Immediate);
            Saw_Run = MySoundBank.GetCue("saw_run");
        }

        // ALL
        private void Stop_All()
        {
            // Passing 4 makes Chainsaw_Stop_Sound cover every active player.
            Chainsaw_Stop_Sound(4);
            Saw_Stop_Sound();
        }

        // ERROR
        private void Error_Call(PlayerIndex player, string title, string text, List<string> buttons, MessageBoxIcon alert)
        {
            // Only queues the message box; Error_Show opens it once the Guide is free.
            Error.Player = player;
            Error.Show = true;
            Error.Requested = true;
            Error.Title = title;
            Error.Text = text;
            Error.Buttons = buttons;
            Error.Alert = alert;
        }

        /// <summary>
        /// Polled each call. It first opens the queued box when no Guide UI is visible, then ends
        /// it once the async result completes.
        /// </summary>
        private void Error_Show()
        {
            if (Error.Show)
            {
                if (!Guide.IsVisible && Error.Requested)
                {
                    try
                    {
                        Error.Result = Guide.BeginShowMessageBox(Error.Player, Error.Title, Error.Text,
                            Error.Buttons, 0, Error.Alert, null, null);
                        Error.Requested = false;
                    }
                    catch
                    {
                        // If the box cannot be started, the request is dropped; Requested stays
                        // true, so the completion check below is skipped.
                        Error.Show = false;
                    }
                }

                if (!Error.Requested && Error.Result.IsCompleted)
                {
                    int? result = null;

                    // Only the quit prompt acts on the chosen button; the result is null when the
                    // box is dismissed without a choice.
                    if (Error.Text == "QUIT GAME?")
                    {
                        result = Guide.EndShowMessageBox(Error.Result);
                        if (result.HasValue)
                        {
                            // Button index 1 confirms quitting: all looping sounds and the grenade
                            // music stop, the grenade cue is refetched, and the game fades to the
                            // title.
                            if (result == 1)
                            {
                                Stop_All();
                                Grenade_Music.Stop(AudioStopOptions.Immediate);
                                Grenade_Music = MySoundBank.GetCue("grenade");
                                FadeTo(state.Title);
                            }
                        }
                    }
                    else
                        Guide.EndShowMessageBox(Error.Result);

                    Error.Show = false;
                }
            }
        }

        // SAVE
        private void LoadData(SaveGameData data)
        {
            // Loading is spread over several calls: the first opens the storage device selector,
            // and later calls wait for it to complete before reading or creating the save file.
            if (!Guide.IsVisible)
            {
                if (!StorageDeviceSelected)
                {
                    try
                    {
                        iasyncresult = Guide.BeginShowStorageDeviceSelector((PlayerIndex)Primary_Pad, null, null);
                        StorageDeviceSelected = true;
                    }
                    catch
                    {
                        // If the selector cannot be shown, the sign-in and load flags are cleared
                        // and Press_Start is set.
                        Signed_In = false;
                        DataLoaded = false;
                        StorageDeviceSelected = false;
                        Press_Start = true;
                    }
                }

                if (StorageDeviceSelected)
                {
                    if (iasyncresult.IsCompleted)
                    {
                        // A null device means no device was chosen. StorageDeviceSelected stays
                        // true, so DataLoaded is still set below, and Check_Profile then sees the
                        // null device and clears both flags to ask again.
                        storagedevice = Guide.EndShowStorageDeviceSelector(iasyncresult);

                        if (storagedevice != null)
                        {
                            if (storagedevice.IsConnected)
                            {
                                try
                                {
                                    container = storagedevice.OpenContainer(File_Name);
                                }
                                catch
                                {
                                    // user cancel select device
                                    StorageDeviceSelected = false;
                                }

                                if (StorageDeviceSelected)
                                {
                                    // The save file is the container's File_Name with a .sav
                                    // extension.
                                    string filepath = Path.Combine(container.Path, File_Name + ".sav");

                                    // File doesn't exist yet, so create a file the first time.
                                    if (!File.Exists(filepath))
                                    {
                                        // Open the file.
                                        filestream = File.Open(filepath, FileMode.CreateNew);
                                        // With no save yet, the table is reset to placeholder rows
                                        // and SaveGameRequested is set to 120; the new empty file
                                        // is only closed here.
                                        CreateData();
                                        SaveGameRequested = 120;
                                    }
                                    else
                                    {
                                        try
                                        {
                                            // Open the file.
                                            filestream = File.Open(filepath, FileMode.Open);
                                            XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData));
                                            savegamedata = (SaveGameData)serializer.Deserialize(filestream);
                                            // Load_Set copies the deserialised scores into the
                                            // live table.
                                            Load_Set();
                                        }
                                        catch
                                        {
                                            // File is corrupt.
                                            CreateData();                                           
                                            // A save that cannot be read resets the table, clears
                                            // the sign-in and load flags, and queues an alert for
                                            // the primary pad.
                                            Signed_In = false;
                                            DataLoaded = false;
                                            StorageDeviceSelected = false;
                                            Press_Start = true;
                                            Error_Call((PlayerIndex)Primary_Pad, "FILE CORRUPT", "The SAVE file has become corrupted.  Please use the Dashboard to remove the file named 'Mirror_Save' from the Storage Device.", new List<string> { "Ok" }, MessageBoxIcon.Alert);
                                        }
                                    }

                                    // Close the file again.
                                    filestream.Close();
                                    // The container is disposed after each load; SaveData opens it
                                    // again when needed.
                                    container.Dispose();
                                }
                            }
                        }

                        // DataLoaded is set only when the device step did not fail or get
                        // cancelled.
                        if (StorageDeviceSelected) DataLoaded = true;
                    }
                }
            }
        }

        private void SaveData()
        {
            // Saving needs the primary pad signed in, the device selector completed, and the
            // chosen device still connected.
            if (Gamer.SignedInGamers[(PlayerIndex)Primary_Pad] != null)
            {
                if (iasyncresult.IsCompleted)
                {
                    if (storagedevice != null)
                    {
                        if (storagedevice.IsConnected)
                        {
                            try // Signing out causes containers to go stale.
                            {
                                // OpenContainer the second time.
                                container = storagedevice.OpenContainer(File_Name);
                                string filepath = Path.Combine(container.Path, File_Name + ".sav");
                                // FileMode.Create replaces any existing save, so the file always
                                // holds just the current table.
                                filestream = File.Open(filepath, FileMode.Create);
                                XmlSerializer serializer = new XmlSerializer(typeof(SaveGameData));
                                // The live scores are copied into savegamedata right before it is
                                // serialised.
                                Save_Set();
                                serializer.Serialize(filestream, savegamedata);
                                filestream.Close();
                                container.Dispose();
                            }
                            catch
                            {
                                // Signing out causes containers to go stale.
                                if (filestream != null) filestream.Close();
                                // On failure any open file and container are released, and the
                                // save is silently skipped.
                                if (container != null) container.Dispose();
                            }
                        }
                    }
                }
            }
        }

        private void CreateData()
        {
            // Fills every row with dotted placeholder text and a zero score.
            for (int a = 0; a < Score.Length; a++)
            {
                Score[a].Name = "........";
                Score[a].Score = 0;
                Score[a].Difficulty = "........";
            }
        }

        private void Load_Set()
        {
            for (int a = 0; a < Score.Length; a++)
            {
                // Copies by index, so savegamedata.Score must have at least as many entries as
                // Score.
                Score[a].Name = savegamedata.Score[a].Name;
                Score[a].Score = savegamedata.Score[a].Score;
                Score[a].Difficulty = savegamedata.Score[a].Difficulty;
            }
        }
        private void Save_Set()
        {
            for (int a = 0; a < Score.Length; a++)
            {
                savegamedata.Score[a].Name = Score[a].Name;
                savegamedata.Score[a].Score = Score[a].Score;
                savegamedata.Score[a].Difficulty = Score[a].Difficulty;
            }
        }

        /// <summary>
        /// Watches the primary profile only after the title prompt is passed and outside the None
        /// and Splash states, keeping sign-in, device and load state in step.
        /// </summary>
        private void Check_Profile()
        {
            if (Uses_Data && !Press_Start)
            {
                if (State != state.None && State != state.Splash)
                {
                    // A missing profile, or one whose gamertag differs from the one recorded at
                    // sign-in, clears the load state and opens the Guide sign-in for one pane.
                    if (Gamer.SignedInGamers[(PlayerIndex)Primary_Pad] == null || (Signed_In && Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].Gamertag != Primary_Player_Name))
                    {
                        SaveGameRequested = 0;
                        DataLoaded = false;
                        StorageDeviceSelected = false;
                        Guide.ShowSignIn(1, false);
                    }
                    else
                    {
                        if (!Signed_In)
                        {
                            Signed_In = true;
                            // The first signed-in gamertag is recorded so that a later profile
                            // change can be detected.
                            Primary_Player_Name = Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].Gamertag;
                        }

                        // LoadData keeps being called until it sets DataLoaded. A loaded state
                        // with no device is reset, so the selector is shown again.
                        if (!DataLoaded) LoadData(savegamedata);
                        else
                            if (storagedevice == null)
                            {
                                DataLoaded = false;
                                StorageDeviceSelected = false;
                            }
                    }

                    // Unplugging the device after loading clears the flags, so the next call
                    // reloads from a new selection.
                    if (storagedevice != null && !storagedevice.IsConnected && DataLoaded)
                    {
                        DataLoaded = false;
                        StorageDeviceSelected = false;
                    }
                }
            }
        }

        /// <summary>
        /// Table of ten score entries written to and read from the .sav file by XmlSerializer,
        /// which needs the public parameterless constructor.
        /// </summary>
        [Serializable]
        public class SaveGameData
        {
            public score[] Score = new score[10];
            public SaveGameData()
            {

            }
        }
    }
}
