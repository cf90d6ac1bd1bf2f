/*
 * Runs three menu screens of the game: a high-score table, a sliding carousel of cover images with
 * a zoom view, and a player-select screen where pads join and pick a difficulty. Each screen has
 * an Init that sets its state, and most have a per-frame Nav that polls gamepads and a Draw that
 * renders with spriteBatch. Screens leave through FadeTo. They share the Control pad-state field,
 * the Back_Pressed latch and the Skull positions: Select_Init places the skulls, Select_Nav eases
 * them and Highscores_Draw draws them. Button latches are cleared on release, so holding a button
 * acts only once.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Boom_Chick_Chick
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        #region Highscores
        /// <summary>
        /// Builds, for each leaderboard entry, its display string and name scale, which
        /// Highscores_Draw reads, so it must run whenever Score changes and before the table is
        /// drawn.
        /// </summary>
        private void Highscores_Init()
        {
            for (int x = 0; x < Score.Length; x++)
            {
                string score = Score[x].Score.ToString();
                Highscores_Display[x] = "00000";
                // Pads the score to five digits with leading zeros by keeping only as many zeros
                // as the score lacks, e.g. 420 keeps "00" and becomes "00420"; a score of six or
                // more digits keeps no zeros and shows in full.
                Highscores_Display[x] = Highscores_Display[x].Remove(Math.Max(0, Highscores_Display[x].Length - score.Length));
                Highscores_Display[x] += score;

                //Names wider than the room left of the scores are shrunk
                Highscores_Scale[x] = Math.Min(0.75f, (540 - 128) / Font_Large.MeasureString(Score[x].Name).X);
            }
        }

        /// <summary>
        /// Draws the table on a dark green backdrop, with the skulls tinted darker green so the
        /// white text stands out.
        /// </summary>
        private void Highscores_Draw()
        {
            //Draw BG

            spriteBatch.Draw(image_box, new Rectangle(0, 0, 1280, 720), new Color(0, 32, 0));


            //Draw Skulls
            spriteBatch.Draw(image_skull_center, new Vector2(Skull.Skull_Center_Position.X, Skull.Skull_Center_Position.Y / 2), null, new Color(0, 48, 0), 0.0f, new Vector2(image_skull_center.Width / 2, image_skull_center.Height / 2), 2.0f, SpriteEffects.None, 0.0f);
            spriteBatch.Draw(image_skull_side, Skull.Skull_Left_Position, null, new Color(0, 64, 0), 0.0f, new Vector2(image_skull_side.Width / 2, image_skull_side.Height / 2), 1, SpriteEffects.None, 0.0f);
            spriteBatch.Draw(image_skull_side, Skull.Skull_Right_Position, null, new Color(0, 64, 0), 0.0f, new Vector2(image_skull_side.Width / 2, image_skull_side.Height / 2), 1, SpriteEffects.FlipHorizontally, 0.0f);
            // The centre skull is drawn a second time at its normal size and position, brighter
            // than the doubled-size copy above it at half its height.
            spriteBatch.Draw(image_skull_center, Skull.Skull_Center_Position, null, new Color(0, 80, 0), 0.0f, new Vector2(image_skull_center.Width / 2, image_skull_center.Height / 2), 1, SpriteEffects.None, 0.0f);


            //Draw Image
            spriteBatch.Draw(image_highscores, new Vector2(640 - image_highscores.Width / 2, 72), Color.White);


            //Draw Leaderboard
            for (int x = 0; x < Score.Length; x++)
            {
                // The name's origin is its full unscaled width, so its right edge sits at x=540.
                // Highscores_Scale caps its drawn width at 412 pixels, so no name runs left of
                // x=128.
                spriteBatch.DrawString(Font_Large, Score[x].Name, new Vector2(540, x * 45 + 72 + image_highscores.Height + 5), Color.White, 0.0f, new Vector2(Font_Large.MeasureString(Score[x].Name).X, Font_Large.MeasureString("0").Y / 2), Highscores_Scale[x], SpriteEffects.None, 0.0f);
                // Each row is 45 pixels lower than the last and starts 5 pixels below the heading
                // image. The vertical origin of half a "0" centres every column on the row's y.
                spriteBatch.DrawString(Font_Large, Highscores_Display[x], new Vector2(640, x * 45 + 72 + image_highscores.Height + 5), Color.White, 0.0f, new Vector2(Font_Large.MeasureString(Highscores_Display[x]).X / 2, Font_Large.MeasureString("0").Y / 2), 0.75f, SpriteEffects.None, 0.0f);
                // The difficulty text is left-aligned at x=740, so scores sit centred at 640
                // between the names and difficulties.
                spriteBatch.DrawString(Font_Large, Score[x].Difficulty, new Vector2(740, x * 45 + 72 + image_highscores.Height + 5), Color.White, 0.0f, new Vector2(0, Font_Large.MeasureString("0").Y / 2), 0.75f, SpriteEffects.None, 0.0f);
            }


            //Draw Controls
            if (SaveGameRequested == 0)
            {
                // The hint is hidden while SaveGameRequested is nonzero. The icon's right edge
                // sits at x=1152 and its bottom edge at y=648.
                spriteBatch.Draw(image_control_back, new Vector2(1152 - image_control_back.Width, 648 - image_control_back.Height / 2), null, Color.White, 0.0f, new Vector2(0.0f, image_control_back.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
                // The word is placed 5 pixels left of the icon, and its width is taken at the 0.75
                // draw scale so it ends exactly at that gap.
                spriteBatch.DrawString(Font, "BACK", new Vector2(1152 - image_control_back.Width - 5 - Font.MeasureString("BACK").X * 0.75f, 648 - image_control_back.Height / 2 + 2), Color.White, 0.0f, new Vector2(0, Font.MeasureString("0").Y / 2), 0.75f, SpriteEffects.None, 0.0f);
            }
        }
        #endregion

        #region SDG
        /// <summary>
        /// Starts the carousel on the middle cover and sizes the thumbnail row, e.g. 8 covers give
        /// Image 4 and slots 144 pixels wide across 1152 pixels.
        /// </summary>
        private void SDG_Init()
        {
            SDG.Image = image_covers.Length / 2;
            SDG.Width = 1152 / image_covers.Length;
            // Scale is the slot width relative to the 1280-pixel screen, and SDG_Draw applies it
            // to every thumbnail.
            SDG.Scale = SDG.Width / 1280;
        }

        /// <summary>
        /// Handles the carousel once per frame on the primary pad only. A running slide is advanced
        /// first, then at most one input is handled in a fixed priority order, and finally the zoom
        /// timer steps toward its goal.
        /// </summary>
        private void SDG_Nav()
        {
            Control = GamePad.GetState((PlayerIndex)Primary_Pad);

            // Releasing a button clears its latch, so each later press is handled once.
            if (Control.Buttons.Back == ButtonState.Released)
                Back_Pressed = false;
            if (Control.Buttons.A == ButtonState.Released)
                SDG.A_Pressed = false;
            if (Control.Buttons.B == ButtonState.Released)
                SDG.B_Pressed = false;

            // Move_Duration counts down by the step size while Move_Amount accumulates the signed
            // offset. SDG_Draw spaces covers Duration_Max apart, so a full slide moves one slot,
            // e.g. Duration_Max 200 at speed 20 takes 10 frames.
            if (SDG.Move_Duration > 0)
            {
                SDG.Move_Duration-= Math.Abs(SDG.Move_Speed);
                SDG.Move_Amount += SDG.Move_Speed;
                // The selected index changes only when the countdown lands on zero. The offset
                // then returns to 0, so the covers are drawn where they ended, now relative to the
                // new selection.
                if (SDG.Move_Duration == 0)
                {
                    // A negative speed comes from pressing right and wraps past the last cover to
                    // 0. A positive speed comes from pressing left and wraps from 0 to the last
                    // cover.
                    if (SDG.Move_Speed < 0)
                    {
                        SDG.Image++;
                        if (SDG.Image > image_covers.Length - 1)
                            SDG.Image = 0;
                    }
                    else
                    {
                        SDG.Image--;
                        if (SDG.Image < 0)
                            SDG.Image = image_covers.Length - 1;
                    }
                    SDG.Move_Amount = 0;
                }
            }
            else
                SDG.Move_Amount = 0;

            // Left starts a slide with positive speed, which moves the covers right and selects
            // the previous one. Slides are not latched, so holding the direction starts the next
            // slide as soon as one ends.
            if (Control.DPad.Left == ButtonState.Pressed)
            {
                // No slide starts while a zoom is shown or still shrinking, or while another slide
                // is running.
                if (SDG.Zoom_Timer == 0 && SDG.Move_Duration == 0)
                {
                    SDG.Move_Duration = SDG.Duration_Max;
                    SDG.Move_Speed = SDG.Speed_Dpad;
                    SDG.Move_Amount = 0;
                    MySoundBank.PlayCue("nav");

                }
            }
            else if (Control.DPad.Right == ButtonState.Pressed)
            {
                if (SDG.Zoom_Timer == 0 && SDG.Move_Duration == 0)
                {
                    SDG.Move_Duration = SDG.Duration_Max;
                    SDG.Move_Speed = -SDG.Speed_Dpad;
                    SDG.Move_Amount = 0;
                    MySoundBank.PlayCue("nav");
                }
            }
            else if (Control.ThumbSticks.Left.X != 0)
            {
                // The stick uses its own speed, Speed_LS, and any nonzero tilt counts, with no
                // deadzone check here.
                if (SDG.Zoom_Timer == 0 && SDG.Move_Duration == 0)
                {
                    if (Control.ThumbSticks.Left.X < 0)
                    {
                        SDG.Move_Duration = SDG.Duration_Max;
                        SDG.Move_Speed = SDG.Speed_LS;
                        SDG.Move_Amount = 0;
                        MySoundBank.PlayCue("nav");
                    }
                    if (Control.ThumbSticks.Left.X > 0)
                    {
                        SDG.Move_Duration = SDG.Duration_Max;
                        SDG.Move_Speed = -SDG.Speed_LS;
                        SDG.Move_Amount = 0;
                        MySoundBank.PlayCue("nav");
                    }
                }
            }
            else if (Control.Buttons.Back == ButtonState.Pressed)
            {
                // Back first closes a zoom. It returns to the title only when no zoom is left on
                // screen, so a press during the zoom-out animation just clicks.
                if (Back_Pressed == false)
                {
                    if (SDG.Move_Duration == 0 && SDG.Is_Zoomed == true)
                        SDG.Is_Zoomed = false;
                    else if (SDG.Zoom_Timer == 0)//If near zoom state, don't reset
                        FadeTo(state.Title);

                    MySoundBank.PlayCue("click");
                    Back_Pressed = true;
                }
            }
            else if (Control.Buttons.A == ButtonState.Pressed)
            {
                // A toggles the zoom. Zooming in resets Zoom_Timer to 0, so the grow animation
                // always starts from the carousel size.
                if (SDG.Move_Duration == 0 && SDG.A_Pressed == false)
                {
                    if (SDG.Is_Zoomed == false)
                    {
                        SDG.Is_Zoomed = true;
                        SDG.Zoom_Timer = 0;
                    }
                    else
                        SDG.Is_Zoomed = false;

                    MySoundBank.PlayCue("click");
                    SDG.A_Pressed = true;
                }
            }
            else if (Control.Buttons.B == ButtonState.Pressed)
            {
                // B can only close a zoom. It never leaves the screen.
                if (SDG.Move_Duration == 0 && SDG.B_Pressed == false && SDG.Is_Zoomed == true)
                {
                    SDG.Is_Zoomed = false;

                    MySoundBank.PlayCue("click");
                    SDG.B_Pressed = true;
                }
            }


            // The timer moves one step per frame toward Zoom_Timer_Max when zoomed, or toward 0
            // when not. SDG_Draw uses it as the zoom progress.
            if (SDG.Is_Zoomed)
            {
                if (SDG.Zoom_Timer < SDG.Zoom_Timer_Max)
                    SDG.Zoom_Timer++;
            }
            else
            {
                if (SDG.Zoom_Timer > 0)
                    SDG.Zoom_Timer--;
            }
        }

        /// <summary>
        /// Draws the carousel screen: background, rotating coin and logo, title of the selected
        /// cover, the sliding covers, a thumbnail row with an arrow under the selection, the
        /// control hints, and the zoomed cover last.
        /// </summary>
        private void SDG_Draw()
        {
            // y is the carousel's centre line and row2 the thumbnail row's centre line.
            int y = 300;
            int row2 = 154;
            int i;

            //Draw background
            spriteBatch.Draw(image_sdg_back, Vector2.Zero, new Color(255, 255, 255, 255));


            //Draw coin
            spriteBatch.Draw(image_sdg_coin, new Vector2(640, 467), null, Color.White, MathHelper.ToRadians(SDG_Coin), new Vector2(image_sdg_coin.Width / 2, image_sdg_coin.Height / 2), 1.0f, SpriteEffects.None, 0.0f);

            //Draw logo
            spriteBatch.Draw(image_sdg_logo, new Vector2(640, 467), null, Color.White, 0.0f, new Vector2(image_sdg_logo.Width / 2, image_sdg_logo.Height / 2), 1.0f, SpriteEffects.None, 0.0f);


            //Draw title/scrollbar
            spriteBatch.Draw(image_sdg_bar, new Vector2(640 - image_sdg_bar.Width / 2, 72), Color.White);
            // The title bar shows the name of the selected cover, centred both ways in the bar.
            spriteBatch.DrawString(Font, Titles[SDG.Image], new Vector2(640, 72 + image_sdg_bar.Height / 2), Color.White, 0.0f, new Vector2(Font.MeasureString(Titles[SDG.Image]).X / 2, Font.MeasureString("0").Y / 2), 1.0f, SpriteEffects.None, 0.0f);


            //Draw placeholders
            for (i = 0; i < image_covers.Length; i++)
            {
                // Each cover's x is 640 plus (i - Image) slots of Duration_Max plus the slide
                // offset. Its scale shrinks with distance from centre, e.g. a cover 400 pixels off
                // centre draws at 0.25 - 0.04 = 0.21.
                if (SDG.Move_Duration > 0)
                {
                    // During a slide, the outgoing cover shrinks from 0.3 to its distance scale as
                    // Move_Duration/Duration_Max falls from 1 to 0. The incoming neighbour does
                    // the reverse.
                    if (i == SDG.Image)
                        spriteBatch.Draw(image_covers[i], new Vector2(640 + i * SDG.Duration_Max - SDG.Image * SDG.Duration_Max + SDG.Move_Amount, y), null, Color.White, 0.0f, new Vector2(image_covers[i].Width / 2, image_covers[i].Height / 2), MathHelper.Lerp(0.25f - 0.0001f * Math.Abs(640 + i * SDG.Duration_Max - SDG.Image * SDG.Duration_Max + SDG.Move_Amount - 640), 0.3f, (float)SDG.Move_Duration / SDG.Duration_Max), SpriteEffects.None, 0f);
                    else if (SDG.Move_Amount < 0 && i == SDG.Image + 1)
                        spriteBatch.Draw(image_covers[i], new Vector2(640 + i * SDG.Duration_Max - SDG.Image * SDG.Duration_Max + SDG.Move_Amount, y), null, Color.White, 0.0f, new Vector2(image_covers[i].Width / 2, image_covers[i].Height / 2), MathHelper.Lerp(0.3f, 0.25f - 0.0001f * Math.Abs(640 + i * SDG.Duration_Max - SDG.Image * SDG.Duration_Max + SDG.Move_Amount - 640), (float)SDG.Move_Duration / SDG.Duration_Max), SpriteEffects.None, 0f);
                    else if (SDG.Move_Amount > 0 && i == SDG.Image - 1)
                        spriteBatch.Draw(image_covers[i], new Vector2(640 + i * SDG.Duration_Max - SDG.Image * SDG.Duration_Max + SDG.Move_Amount, y), null, Color.White, 0.0f, new Vector2(image_covers[i].Width / 2, image_covers[i].Height / 2), MathHelper.Lerp(0.3f, 0.25f - 0.0001f * Math.Abs(640 + i * SDG.Duration_Max - SDG.Image * SDG.Duration_Max + SDG.Move_Amount - 640), (float)SDG.Move_Duration / SDG.Duration_Max), SpriteEffects.None, 0f);
                    else
                        spriteBatch.Draw(image_covers[i], new Vector2(640 + i * SDG.Duration_Max - SDG.Image * SDG.Duration_Max + SDG.Move_Amount, y), null, Color.White, 0.0f, new Vector2(image_covers[i].Width / 2, image_covers[i].Height / 2), 0.25f - 0.0001f * Math.Abs(640 + i * SDG.Duration_Max - SDG.Image * SDG.Duration_Max + SDG.Move_Amount - 640), SpriteEffects.None, 0f);

                }
                else
                    spriteBatch.Draw(image_covers[i], new Vector2(640 + i * SDG.Duration_Max - SDG.Image * SDG.Duration_Max + SDG.Move_Amount, y), null, Color.White, 0.0f, new Vector2(image_covers[i].Width / 2, image_covers[i].Height / 2), 0.25f - 0.0001f * Math.Abs(640 + i * SDG.Duration_Max - SDG.Image * SDG.Duration_Max + SDG.Move_Amount - 640), SpriteEffects.None, 0f);
            }

            // When idle, the selected cover is drawn again at the full 0.3 size, centred.
            if (SDG.Move_Duration == 0)
                spriteBatch.Draw(image_covers[SDG.Image], new Vector2(640, y), null, Color.White, 0.0f, new Vector2(image_covers[SDG.Image].Width / 2, image_covers[SDG.Image].Height / 2), 0.3f, SpriteEffects.None, 0f);
            else
            {
                // During a slide, the incoming neighbour is drawn again with its index wrapped
                // around the list ends, growing toward 0.3.
                if (SDG.Move_Speed < 0)
                    i = SDG.Image + 1;
                else
                    i = SDG.Image - 1;

                if (i < 0)
                    i = image_covers.Length - 1;
                if (i > image_covers.Length - 1)
                    i = 0;

                spriteBatch.Draw(image_covers[i], new Vector2(640 + i * SDG.Duration_Max - SDG.Image * SDG.Duration_Max + SDG.Move_Amount, y), null, Color.White, 0.0f, new Vector2(image_covers[i].Width / 2, image_covers[i].Height / 2), MathHelper.Lerp(0.3f, 0.25f - 0.0001f * Math.Abs(640 + i * SDG.Duration_Max - SDG.Image * SDG.Duration_Max + SDG.Move_Amount - 640), (float)SDG.Move_Duration / SDG.Duration_Max), SpriteEffects.None, 0f);
            }


            // Thumbnails are left-aligned in equal slots starting at x=64.
            for (i = 0; i < image_covers.Length; i++)
                spriteBatch.Draw(image_covers[i], new Vector2(64 + i * SDG.Width, row2), null, Color.White, 0.0f, new Vector2(0, image_covers[i].Height / 2), SDG.Scale, SpriteEffects.None, 0f);
            // The arrow is centred under the selected slot, with its top at the thumbnail's bottom
            // edge. It uses the first cover's size for all slots.
            spriteBatch.Draw(image_sdg_arrow, new Vector2(64 + image_covers[0].Width / 2 * SDG.Scale + SDG.Image * SDG.Width, row2 + image_covers[0].Height / 2 * SDG.Scale), null, Color.LightGreen, 0.0f, new Vector2(image_sdg_arrow.Width / 2, 0), 1.0f, SpriteEffects.None, 0f);


            //Draw controls
            spriteBatch.Draw(image_sdg_controls, new Vector2(640, 648 - image_sdg_controls.Height), null, Color.White, 0.0f, new Vector2(image_sdg_controls.Width / 2, 0), 1.0f, SpriteEffects.None, 0.0f);
            // Here the back hint is anchored at the left, x=128, with the word to the right of the
            // icon.
            spriteBatch.Draw(image_control_back, new Vector2(128, 648 - image_control_back.Height / 2), null, Color.White, 0.0f, new Vector2(0.0f, image_control_back.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
            spriteBatch.DrawString(Font, "BACK", new Vector2(128 + image_control_back.Width + 5, 648 - image_control_back.Height / 2 + 2), Color.White, 0.0f, new Vector2(0, Font.MeasureString("0").Y / 2), 0.75f, SpriteEffects.None, 0.0f);


            //Zoom
            if (SDG.Zoom_Timer > 0)
                spriteBatch.Draw(image_covers[SDG.Image], Vector2.Lerp(new Vector2(640, y), new Vector2(640, 360), SDG.Zoom_Timer / SDG.Zoom_Timer_Max), null, Color.White, 0.0f, new Vector2(image_covers[SDG.Image].Width / 2, image_covers[SDG.Image].Height / 2), MathHelper.Lerp(0.3f, 1, SDG.Zoom_Timer / SDG.Zoom_Timer_Max), SpriteEffects.None, 0f);
        }
        #endregion

        #region Select
        /// <summary>
        /// Resets the select screen: places the skulls at their start points and sets the targets
        /// Select_Nav eases them toward. Then it replaces every player object, so earlier joins are
        /// dropped.
        /// </summary>
        private void Select_Init()
        {
            Skull.Skull_Center_Position = new Vector2(640, 300);
            Skull.Skull_Left_Position = new Vector2(200, 360);
            Skull.Skull_Right_Position = new Vector2(1080, 360);
            Skull.Skull_Center_Target_Position = new Vector2(640, 400);
            Skull.Skull_Left_Target_Position = new Vector2(100, 460);
            Skull.Skull_Right_Target_Position = new Vector2(1180, 460);

            for(int i = 0; i < Player.Length; i++)
                Player[i] = new player();

            // Colours are set for slots 0 to 3, so Player needs at least four entries.
            Player[0].Colour = new Color(77, 119, 159);
            Player[1].Colour = new Color(159, 159, 77);
            Player[2].Colour = new Color(84, 159, 77);
            Player[3].Colour = new Color(159, 77, 77);

            // Difficulty starts at 1 in its 0 to 3 range, and no player has joined.
            Stream.Difficulty = 1;
            Players_Ready = 0;
        }

        /// <summary>
        /// Polls all four pads each frame. Any pad may join or leave, change the shared difficulty
        /// or go back, and a joined pad may press Start to begin. Afterwards the skulls ease and
        /// the rotation counter advances.
        /// </summary>
        private void Select_Nav()
        {
            for (int i = 0; i < 4; i++)
            {
                Control = GamePad.GetState((PlayerIndex)i);


                //Update player
                if (Player[i].Active == false && Control.Buttons.A == ButtonState.Pressed)
                {
                    MySoundBank.PlayCue("click");
                    Player[i].Active = true;
                    // Players_Ready counts joined pads. Because Active gates both branches, each
                    // pad adds or removes at most one.
                    Players_Ready++;
                }

                if (Player[i].Active == true && Control.Buttons.B == ButtonState.Pressed)
                {
                    MySoundBank.PlayCue("click");
                    Player[i].Active = false;
                    Players_Ready--;
                }


                //Release dpad and LS
                if (Control.DPad.Up == ButtonState.Released && Control.DPad.Down == ButtonState.Released && Control.ThumbSticks.Left == Vector2.Zero)
                    Player[i].DPad_Pressed = false;


                //Up and down
                if (Player[i].DPad_Pressed == false)
                {
                    // Difficulty changes once per push on any pad, joined or not, because
                    // DPad_Pressed stays set until the d-pad and stick are both released. Up
                    // lowers it, wrapping 0 to 3.
                    if (Control.DPad.Up == ButtonState.Pressed || Control.ThumbSticks.Left.Y > 0)
                    {
                        Stream.Difficulty--;

                        if (Stream.Difficulty < 0)
                            Stream.Difficulty = 3;

                        MySoundBank.PlayCue("trigger");
                        Player[i].DPad_Pressed = true;
                    }

                    if (Control.DPad.Down == ButtonState.Pressed || Control.ThumbSticks.Left.Y < 0)
                    {
                        // Down raises it, wrapping 3 to 0.
                        Stream.Difficulty++;

                        if (Stream.Difficulty > 3)
                            Stream.Difficulty = 0;

                        MySoundBank.PlayCue("trigger");
                        Player[i].DPad_Pressed = true;
                    }
                }


                //Release start
                if (Control.Buttons.Start == ButtonState.Released)
                    Player[i].Start_Pressed = false;

                //Start
                else if (Control.Buttons.Start == ButtonState.Pressed && Player[i].Active && Player[i].Start_Pressed == false)
                {
                    // The full game always starts. Trial mode starts only on difficulty 0 or 1
                    // with exactly one joined player.
                    if (Guide.IsTrialMode == false || (Guide.IsTrialMode == true && (Stream.Difficulty <= 1 && Players_Ready == 1)))
                    {
                        // The playing title cue is stopped and a fresh one fetched, so a title cue
                        // is ready for later use.
                        Title_Music.Stop(AudioStopOptions.Immediate);
                        Title_Music = MySoundBank.GetCue("title");
                        MySoundBank.PlayCue("click");
                        FadeTo(state.Play);

                        Player[i].Start_Pressed = true;
                        // Leaving the loop stops the remaining pads from being read this frame
                        // once the game is starting.
                        break;
                    }
                    else if (Gamer.SignedInGamers[(PlayerIndex)i] != null && Gamer.SignedInGamers[(PlayerIndex)i].IsSignedInToLive && Gamer.SignedInGamers[(PlayerIndex)i].Privileges.AllowPurchaseContent)
                    {
                        // A LIVE-signed gamer with purchase rights is sent to the marketplace.
                        // Otherwise a message box explains what is required.
                        Menu_Selection = 0;

                        MySoundBank.PlayCue("click");
                        Guide.ShowMarketplace((PlayerIndex)i);
                    }
                    else
                    {
                        Error_Call((PlayerIndex)i, "MESSAGE FOR PLAYER " + (i + 1), "A signed in gamer profile is required to unlock the full game.  A LIVE profile is also required.  There are no profiles currently signed in, or the profile is not signed in to LIVE.", new List<string> { "Ok" }, MessageBoxIcon.Alert);
                    }

                    // Every Start outcome latches the button and ends this frame's polling.
                    Player[i].Start_Pressed = true;
                    break;
                }

                //Back
                if (Control.Buttons.Back == ButtonState.Pressed)
                {
                    // Back on any pad returns to the title. Setting Back_Pressed latches it in the
                    // flag SDG_Nav checks and clears.
                    FadeTo(state.Title);
                    MySoundBank.PlayCue("click");
                    Back_Pressed = true;
                }
            }


            // Each skull closes 1/500 of its remaining distance per frame, e.g. the centre skull
            // going from y=300 to 400 first moves 0.2 pixels, then slows as it nears the target.
            Skull.Skull_Center_Position = Skull.Skull_Center_Position + (Skull.Skull_Center_Target_Position - Skull.Skull_Center_Position) / 500;
            Skull.Skull_Left_Position = Skull.Skull_Left_Position + (Skull.Skull_Left_Target_Position - Skull.Skull_Left_Position) / 500;
            Skull.Skull_Right_Position = Skull.Skull_Right_Position + (Skull.Skull_Right_Target_Position - Skull.Skull_Right_Position) / 500;

            // Rotation counts 0 to 359 and wraps, one step per frame.
            Rotation++;
            if (Rotation == 360)
                Rotation = 0;
        }
        #endregion
    }
}
