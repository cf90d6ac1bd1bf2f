/*
 * Draws the player-select screen through the shared spriteBatch, so it must run between that
 * batch's Begin and End. It draws a dark backdrop with tinted skull art, then a headline picked
 * from who has joined, trial status, Players_Ready and Stream.Difficulty. Next come four
 * controller slots, each with either a player figure or a tombstone, then the four difficulty
 * names with the current one highlighted, and control hints. It only reads game state and changes
 * none of it.
 */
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
        private void Select_Draw()
        {
            // Covers a 1280x720 area with image_box tinted near-black blue, so the layout assumes
            // that screen size.
            spriteBatch.Draw(image_box, new Rectangle(0, 0, 1280, 720), new Color(0, 0, 32));
            // A faint double-size centre skull sits at half the centre skull's Y, so a centre Y of
            // 360 would place it at 180. The origin at the texture's middle makes each position
            // the sprite's centre.
            spriteBatch.Draw(image_skull_center, new Vector2(Skull.Skull_Center_Position.X, Skull.Skull_Center_Position.Y / 2), null, new Color(0, 0, 48), 0f, new Vector2(image_skull_center.Width / 2, image_skull_center.Height / 2), 2f, SpriteEffects.None, 0f);
            // The side skulls use a mid blue tint, between the big faint skull (48) and the front
            // centre skull (80).
            spriteBatch.Draw(image_skull_side, Skull.Skull_Left_Position, null, new Color(0, 0, 64), 0f, new Vector2(image_skull_side.Width / 2, image_skull_side.Height / 2), 1f, SpriteEffects.None, 0f);
            // Flipping horizontally lets one side texture mirror itself for the right skull.
            spriteBatch.Draw(image_skull_side, Skull.Skull_Right_Position, null, new Color(0, 0, 64), 0f, new Vector2(image_skull_side.Width / 2, image_skull_side.Height / 2), 1f, SpriteEffects.FlipHorizontally, 0f);
            // The centre skull is drawn after the side skulls, so it is layered over them.
            spriteBatch.Draw(image_skull_center, Skull.Skull_Center_Position, null, new Color(0, 0, 80), 0f, new Vector2(image_skull_center.Width / 2, image_skull_center.Height / 2), 1f, SpriteEffects.None, 0f);
            // Centring on x = 640 uses half the measured string width as the origin, then scales
            // to 0.75, which keeps the text centred.
            if (!Player[0].Active && !Player[1].Active && !Player[2].Active && !Player[3].Active) spriteBatch.DrawString(Font_Large, "JOIN WHILE YOU STILL HAVE THE GUTS", new Vector2(640, 72), Color.Orange, 0f, new Vector2(Font_Large.MeasureString("JOIN WHILE YOU STILL HAVE THE GUTS").X / 2, 0), 0.75f, SpriteEffects.None, 0f);
            else
            {
                // Outside trial mode this test always passes. In trial mode it passes only for
                // difficulty 0 or 1, and higher difficulties get the unlock-modes prompt.
                if (!Guide.IsTrialMode || (Guide.IsTrialMode && Stream.Difficulty <= 1))
                {
                    // In trial mode the begin prompt needs Players_Ready to be exactly 1. Any
                    // other count shows the multiplayer unlock prompt.
                    if (!Guide.IsTrialMode || (Guide.IsTrialMode && Players_Ready == 1)) spriteBatch.DrawString(Font_Large, "PRESS START TO BEGIN", new Vector2(640, 72), Color.Orange, 0f, new Vector2(Font_Large.MeasureString("PRESS START TO BEGIN").X / 2, 0), 0.75f, SpriteEffects.None, 0f);
                    else spriteBatch.DrawString(Font_Large, "PRESS START TO UNLOCK MULTIPLAYER", new Vector2(640, 72), Color.Orange, 0f, new Vector2(Font_Large.MeasureString("PRESS START TO UNLOCK MULTIPLAYER").X / 2, 0), 0.75f, SpriteEffects.None, 0f);
                }
                else spriteBatch.DrawString(Font_Large, "PRESS START TO UNLOCK MORE MODES", new Vector2(640, 72), Color.Orange, 0f, new Vector2(Font_Large.MeasureString("PRESS START TO UNLOCK MORE MODES").X / 2, 0), 0.75f, SpriteEffects.None, 0f);
            }

            // Slot i is centred at x = 256 + 256i, giving 256, 512, 768 and 1024.
            for (int i = 0; i < 4; i++)
            {
                Vector2 Position = new Vector2(256 + i * 256, 300);

                // Slots whose Player is not Active get the controller with image_control_a, the
                // player figure and a sight. Active slots get image_control_b and a tombstone.
                if (!Player[i].Active)
                {
                    // Each index gets its own controller orientation: slot 0 is rotated 180
                    // degrees, slot 1 is flipped vertically, slot 2 is flipped horizontally and
                    // slot 3 is unchanged.
                    if (i == 0) spriteBatch.Draw(image_cont, new Vector2(256 + i * 256, 175), null, Color.White, MathHelper.ToRadians(180), new Vector2(image_cont.Width / 2, image_cont.Height / 2), 1f, SpriteEffects.None, 0f);
                    else if (i == 1) spriteBatch.Draw(image_cont, new Vector2(256 + i * 256, 175), null, Color.White, 0f, new Vector2(image_cont.Width / 2, image_cont.Height / 2), 1f, SpriteEffects.FlipVertically, 0f);
                    else if (i == 2) spriteBatch.Draw(image_cont, new Vector2(256 + i * 256, 175), null, Color.White, 0f, new Vector2(image_cont.Width / 2, image_cont.Height / 2), 1f, SpriteEffects.FlipHorizontally, 0f);
                    else spriteBatch.Draw(image_cont, new Vector2(256 + i * 256, 175), null, Color.White, 0f, new Vector2(image_cont.Width / 2, image_cont.Height / 2), 1f, SpriteEffects.None, 0f);
                    spriteBatch.Draw(image_control_a, new Vector2(256 + i * 256, 175), null, Color.White, 0f, new Vector2(image_control_a.Width / 2, image_control_a.Height / 2), 1f, SpriteEffects.None, 0f);

                    // In trial mode with more than one player ready, a lock is laid over the
                    // controller 5 pixels above its centre.
                    if (Guide.IsTrialMode && Players_Ready > 1) spriteBatch.Draw(image_lock, new Vector2(256 + i * 256, 170), null, Color.White, 0f, new Vector2(image_lock.Width / 2, image_lock.Height / 2), 1f, SpriteEffects.None, 0f);

                    // Feet, gun, body and head share Position and Player[i].Rotation, so they turn
                    // together. This draw order puts the head on top.
                    spriteBatch.Draw(image_man_feet, Position, null, Color.White, Player[i].Rotation, new Vector2(image_man_feet.Width / 2, image_man_feet.Height / 2), 1f, SpriteEffects.None, 0f);
                    // The gun pivots at its left edge and two thirds of its height, less
                    // Recoil_Position. For a 30-pixel-high gun with recoil 4, the origin Y is 20 -
                    // 4 = 16, which moves the gun along its own frame as recoil changes.
                    spriteBatch.Draw(image_gun[Player[i].Gun], Position, null, Color.White, Player[i].Rotation, new Vector2(0f, image_gun[Player[i].Gun].Height / 1.5f - Player[i].Recoil_Position), 1f, SpriteEffects.FlipHorizontally, 0f);
                    // Only the body takes the player's Colour, and the other parts stay untinted.
                    spriteBatch.Draw(image_man_body, Position, null, Player[i].Colour, Player[i].Rotation, new Vector2(image_man_body.Width / 2, image_man_body.Height / 2), 1f, SpriteEffects.None, 0f);
                    spriteBatch.Draw(image_man_head, Position, null, Color.White, Player[i].Rotation, new Vector2(image_man_head.Width / 2, image_man_head.Height / 2), 1f, SpriteEffects.None, 0f);
                    // The sight reuses the player's colour at alpha 128. It spins by the shared
                    // Rotation field, given in degrees, so every slot turns in step.
                    spriteBatch.Draw(image_sight[i], new Vector2(256 + i * 256, 175), null, new Color(Player[i].Colour.R, Player[i].Colour.G, Player[i].Colour.B, (byte)128), MathHelper.ToRadians(Rotation), new Vector2(image_sight[i].Width / 2, image_sight[i].Height / 2), 1f, SpriteEffects.None, 0f);
                }
                else
                {
                    if (i == 0) spriteBatch.Draw(image_cont, new Vector2(256 + i * 256, 175), null, Color.White, MathHelper.ToRadians(180), new Vector2(image_cont.Width / 2, image_cont.Height / 2), 1f, SpriteEffects.None, 0f);
                    else if (i == 1) spriteBatch.Draw(image_cont, new Vector2(256 + i * 256, 175), null, Color.White, 0f, new Vector2(image_cont.Width / 2, image_cont.Height / 2), 1f, SpriteEffects.FlipVertically, 0f);
                    else if (i == 2) spriteBatch.Draw(image_cont, new Vector2(256 + i * 256, 175), null, Color.White, 0f, new Vector2(image_cont.Width / 2, image_cont.Height / 2), 1f, SpriteEffects.FlipHorizontally, 0f);
                    else spriteBatch.Draw(image_cont, new Vector2(256 + i * 256, 175), null, Color.White, 0f, new Vector2(image_cont.Width / 2, image_cont.Height / 2), 1f, SpriteEffects.None, 0f);
                    spriteBatch.Draw(image_control_b, new Vector2(256 + i * 256, 175), null, Color.White, 0f, new Vector2(image_control_b.Width / 2, image_control_b.Height / 2), 1f, SpriteEffects.None, 0f);

                    if (Guide.IsTrialMode && Players_Ready > 1) spriteBatch.Draw(image_lock, new Vector2(256 + i * 256, 170), null, Color.White, 0f, new Vector2(image_lock.Width / 2, image_lock.Height / 2), 1f, SpriteEffects.None, 0f);
                    // The tombstone is drawn unrotated at the same spot the figure would occupy.
                    spriteBatch.Draw(image_tombstone, Position, null, Color.White, 0f, new Vector2(image_tombstone.Width / 2, image_tombstone.Height / 2), 1f, SpriteEffects.None, 0f);
                }
            }

            // Difficulty rows are centred at x = 640 and y = 240 + 40i, which gives 240, 280, 320
            // and 360.
            for (int i = 0; i < 4; i++)
            {
                // Only difficulties 2 and 3 get a lock or a warning line.
                if (i > 1)
                {
                    if (Guide.IsTrialMode) {
                        // The lock sits left of the name: half the name's width at scale 0.5,
                        // minus half the lock's width, minus a 2-pixel gap. It is 7 pixels above
                        // the row centre.
                        spriteBatch.Draw(image_lock, new Vector2(640 - Font_Large.MeasureString(Difficulty_Names[i]).X / 2 * 0.5f - image_lock.Width / 2 - 2, 240 + i * 40 - 7), null, Color.White, 0, new Vector2(image_lock.Width / 2, image_lock.Height / 2), 1f, SpriteEffects.None, 0f);
                        // Because this is inside the loop, the line at y = 400 is issued for both
                        // i = 2 and i = 3 at the same place.
                        if (Stream.Difficulty > 1) spriteBatch.DrawString(Font_Large, "LOCKED IN TRIAL MODE", new Vector2(640, 400), Color.Orange, 0f, new Vector2(Font_Large.MeasureString("LOCKED IN TRIAL MODE").X / 2, Font_Large.MeasureString("0").Y / 2), 0.5f, SpriteEffects.None, 0f);
                    }
                    else
                    {
                        if (Stream.Difficulty > 1) spriteBatch.DrawString(Font_Large, "NO TIPS OR EMERGENCY RESCUES", new Vector2(640, 400), Color.Orange, 0f, new Vector2(Font_Large.MeasureString("NO TIPS OR EMERGENCY RESCUES").X / 2, Font_Large.MeasureString("0").Y / 2), 0.5f, SpriteEffects.None, 0f);
                    }
                }
                // The selected difficulty is white and the rest are grey. Half the height of "0"
                // serves as a vertical origin so every row centres on its y.
                if (i == Stream.Difficulty) spriteBatch.DrawString(Font_Large, Difficulty_Names[i], new Vector2(640, 240 + i * 40), Color.White, 0f, new Vector2(Font_Large.MeasureString(Difficulty_Names[i]).X / 2, Font_Large.MeasureString("0").Y / 2), 0.5f, SpriteEffects.None, 0f);
                else spriteBatch.DrawString(Font_Large, Difficulty_Names[i], new Vector2(640, 240 + i * 40), new Color (96,96,96), 0f, new Vector2(Font_Large.MeasureString(Difficulty_Names[i]).X / 2, Font_Large.MeasureString("0").Y / 2), 0.5f, SpriteEffects.None, 0f);
            }

            // With a top-centre origin at y = 648 minus its height, the controls image ends
            // exactly at y = 648, centred on x = 640.
            spriteBatch.Draw(image_controls, new Vector2(640, 648 - image_controls.Height), null, Color.White, 0f, new Vector2(image_controls.Width / 2, 0), 1f, SpriteEffects.None, 0f);
            // The back hint's left edge is at x = 128, and its centre-left origin places its
            // bottom edge at 648 too.
            spriteBatch.Draw(image_control_back, new Vector2(128, 648 - image_control_back.Height / 2), null, Color.White, 0f, new Vector2(0, image_control_back.Height / 2), 1f, SpriteEffects.None, 0f);
        }
    }
}
