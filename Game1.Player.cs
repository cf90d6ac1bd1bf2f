/*
 * Resolves each player's attack against the zombies they have queued as targets, draws player
 * bodies and heads in two separate passes, and runs short-lived flash, explosion, powerup and
 * fadeout effects. Each effect family uses a Create/Move/Draw trio over a shared List: Create
 * appends an entry, Move advances its counters once per call and removes expired entries in place,
 * and Draw renders what remains. Player_Shoot reads and then empties Player[p].Target, so targets
 * must be queued again before each call. Collecting a powerup sets player or game-wide counters
 * and may spawn a replacement. Minigame_Init clears a player's timed effects and sets up the
 * minigame state.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

using System.Collections.Generic;

namespace Boom_Chick_Chick
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Applies one attack from player p to every zombie index in Player[p].Target. With a gun,
        /// nothing is hit until Reload is 0. Then each target takes the gun's Damage and gets
        /// splatter, blood and wound pixels, and it dies through Zombie_Init_Death once Life is 0
        /// or below. With the chainsaw, no reload is checked and each call deals fixed damage. A
        /// zombie index listed twice is hit twice.
        /// </summary>
        private void Player_Shoot(int p)
        {
            // Makes the gun's sound cue play once per call even when several targets are hit in
            // the same call.
            bool shot;
            Vector2 Angle;
            float Angle_Degrees;
            int b, c, w, x, y;

            if (Player[p].Chainsaw_Active == false)
            {
                if (Player[p].Reload == 0)
                {
                    shot = false;
                    for (b = 0; b < Player[p].Target.Count; b++)
                    {
                        // Reload is set inside the target loop, so an empty target list leaves
                        // Reload at 0 and the gun stays ready. Rapid fire halves the wait; a
                        // reload of 20 becomes 10.
                        if (Player[p].RapidFire_Counter > 0f) Player[p].Reload = Gun_Stats.Reload[Player[p].Gun] / 2;
                        else Player[p].Reload = Gun_Stats.Reload[Player[p].Gun];
                        Zombie[Player[p].Target[b]].Life -= Gun_Stats.Damage[Player[p].Gun];
                        Zombie_Splatter_Init(Player[p].Sight_Position, Player[p].Target[b]);
                        // The blood and wound code below still indexes Zombie with the same target
                        // after Zombie_Init_Death, so the entry is read again after death is
                        // started.
                        if (Zombie[Player[p].Target[b]].Life <= 0f)
                        {
                            Update_Score_Display(p, 1);
                            Zombie_Init_Death(Player[p].Target[b], Player[p].Position);
                        }
                        // Places the flash at the muzzle: out from Position along Rotation plus
                        // the gun's Boom_Adjust degrees, at image height / 1.5. A 60-pixel gun
                        // image puts it 40 pixels out. A flash and a recoil are made for every
                        // target, so a shot that hits several zombies makes several flashes.
                        Flash_Create(Player[p].Position + MyMath.GetVector(Player[p].Rotation + MathHelper.ToRadians(Gun_Stats.Boom_Adjust[Player[p].Gun])) * (image_gun[Player[p].Gun].Height / 1.5f));
                        Player_Recoil(p);

                        // The shooter-to-zombie direction is turned into degrees so the spray cone
                        // below can be picked with whole-degree random integers.
                        Angle = MyMath.PointTo(Player[p].Position, Zombie[Player[p].Target[b]].Position);
                        Angle_Degrees = MathHelper.ToDegrees(MyMath.GetAngle(Angle));
                        // Shotgun blood: 3 drops between angle-45 and angle, 1 straight along the
                        // line, 3 between angle and angle+45. At 90 degrees the side drops fall in
                        // 45..90 and 90..135. Each drop moves at a random speed from 1 up to
                        // Blood_Max_Speed + 1 and uses the zombie's colour at alpha 128.
                        if (Player[p].Gun == (int)gun.shotgun)
                        {
                            for (c = 0; c < 3; c++) Blood_Create(Zombie[Player[p].Target[b]].Position, MyMath.GetVector(MathHelper.ToRadians(MyMath.GetRandomInteger((int)(Angle_Degrees - 45), (int)Angle_Degrees))), ((float)MyMath.GetRandomDouble()) * Blood_Max_Speed + 1f, new Color(Zombie[Player[p].Target[b]].Colour.R, Zombie[Player[p].Target[b]].Colour.G, Zombie[Player[p].Target[b]].Colour.B, (byte)128));
                            Blood_Create(Zombie[Player[p].Target[b]].Position, MyMath.GetVector(MathHelper.ToRadians(Angle_Degrees)), ((float)MyMath.GetRandomDouble()) * Blood_Max_Speed + 1f, new Color(Zombie[Player[p].Target[b]].Colour.R, Zombie[Player[p].Target[b]].Colour.G, Zombie[Player[p].Target[b]].Colour.B, (byte)128));
                            for (c = 0; c < 3; c++) Blood_Create(Zombie[Player[p].Target[b]].Position, MyMath.GetVector(MathHelper.ToRadians(MyMath.GetRandomInteger((int)Angle_Degrees, (int)(Angle_Degrees + 45)))), ((float)MyMath.GetRandomDouble()) * Blood_Max_Speed + 1f, new Color(Zombie[Player[p].Target[b]].Colour.R, Zombie[Player[p].Target[b]].Colour.G, Zombie[Player[p].Target[b]].Colour.B, (byte)128));
                            if (shot == false)
                            {
                                MySoundBank.PlayCue("shot_gun2");
                                shot = true;
                            }
                        }
                        else if (Player[p].Gun == (int)gun.machine)
                        {
                            // Machine gun blood is a single drop within 15 degrees either side of
                            // the line of fire.
                            Blood_Create(Zombie[Player[p].Target[b]].Position, MyMath.GetVector(MathHelper.ToRadians(MyMath.GetRandomInteger((int)(Angle_Degrees - 15), (int)(Angle_Degrees + 15)))), ((float)MyMath.GetRandomDouble()) * Blood_Max_Speed + 1f, new Color(Zombie[Player[p].Target[b]].Colour.R, Zombie[Player[p].Target[b]].Colour.G, Zombie[Player[p].Target[b]].Colour.B, (byte)128));
                            if (shot == false)
                            {
                                MySoundBank.PlayCue("machine_gun");
                                shot = true;
                            }
                        }
                        else
                        {
                            // Any other gun gets the same 45-degree cones as the shotgun but with
                            // 12 drops on each side, 25 drops in all.
                            for (c = 0; c < 12; c++) Blood_Create(Zombie[Player[p].Target[b]].Position, MyMath.GetVector(MathHelper.ToRadians(MyMath.GetRandomInteger((int)(Angle_Degrees - 45), (int)Angle_Degrees))), ((float)MyMath.GetRandomDouble()) * Blood_Max_Speed + 1f, new Color(Zombie[Player[p].Target[b]].Colour.R, Zombie[Player[p].Target[b]].Colour.G, Zombie[Player[p].Target[b]].Colour.B, (byte)128));
                            Blood_Create(Zombie[Player[p].Target[b]].Position, MyMath.GetVector(MathHelper.ToRadians(Angle_Degrees)), ((float)MyMath.GetRandomDouble()) * Blood_Max_Speed + 1f, new Color(Zombie[Player[p].Target[b]].Colour.R, Zombie[Player[p].Target[b]].Colour.G, Zombie[Player[p].Target[b]].Colour.B, (byte)128));
                            for (c = 0; c < 12; c++) Blood_Create(Zombie[Player[p].Target[b]].Position, MyMath.GetVector(MathHelper.ToRadians(MyMath.GetRandomInteger((int)Angle_Degrees, (int)(Angle_Degrees + 45)))), ((float)MyMath.GetRandomDouble()) * Blood_Max_Speed + 1f, new Color(Zombie[Player[p].Target[b]].Colour.R, Zombie[Player[p].Target[b]].Colour.G, Zombie[Player[p].Target[b]].Colour.B, (byte)128));
                            if (shot == false)
                            {
                                MySoundBank.PlayCue("sniper_rifle");
                                shot = true;
                            }
                        }

                        // One wound spot for every 5 points of damage, so a Damage of 25 gives 5
                        // spots.
                        for (c = 0; c < Gun_Stats.Damage[Player[p].Gun] / 5; c++)
                        {
                            // w and x leave room for the wound image plus 10 pixels of jitter, so
                            // the 30 stamped rectangles below stay inside the zombie's Image. This
                            // needs the Image to be larger than the wound image plus 10 in each
                            // dimension. SetData writes into the texture itself, so wounds stay on
                            // that Image.
                            w = MyMath.GetRandomInteger(0, Zombie[Player[p].Target[b]].Image.Width - image_wound.Width - 10);
                            x = MyMath.GetRandomInteger(0, Zombie[Player[p].Target[b]].Image.Height - image_wound.Height - 10);
                            for (y = 0; y < 30; y++) Zombie[Player[p].Target[b]].Image.SetData<Color>(0, new Rectangle(MyMath.GetRandomInteger(w, w + 10), MyMath.GetRandomInteger(x, x + 10), image_wound.Width, image_wound.Height), woundColors, 0, woundColors.Length);
                        }
                    }
                }
            }
            else
            {
                for (b = 0; b < Player[p].Target.Count; b++)
                {
                    // The chainsaw deals 5 life per call, or 10 under rapid fire. There is no
                    // reload, so damage builds up on every call while contact lasts.
                    if (Player[p].RapidFire_Counter > 0f) Zombie[Player[p].Target[b]].Life -= 10f;
                    else Zombie[Player[p].Target[b]].Life -= 5f ;
                    // Each contact refills the zombie's Chainsaw_Counter to its maximum.
                    Zombie[Player[p].Target[b]].Chainsaw_Counter = Zombie[Player[p].Target[b]].Chainsaw_Counter_Max;
                    Zombie_Splatter_Init(Player[p].Sight_Position, Player[p].Target[b]);
                    if (Zombie[Player[p].Target[b]].Life <= 0f)
                    {
                        Update_Score_Display(p, 1);
                        Zombie_Init_Death(Player[p].Target[b], Player[p].Position);
                    }
                    Angle = MyMath.PointTo(Player[p].Position, Zombie[Player[p].Target[b]].Position);
                    Angle_Degrees = MathHelper.ToDegrees(MyMath.GetAngle(Angle));
                    // One drop in a 90-degree cone centred on the line from player to zombie.
                    Blood_Create(Zombie[Player[p].Target[b]].Position, MyMath.GetVector(MathHelper.ToRadians(MyMath.GetRandomInteger((int)(Angle_Degrees - 45), (int)(Angle_Degrees + 45)))), ((float)MyMath.GetRandomDouble()) * Blood_Max_Speed + 1f, new Color(Zombie[Player[p].Target[b]].Colour.R, Zombie[Player[p].Target[b]].Colour.G, Zombie[Player[p].Target[b]].Colour.B, (byte)128));

                    // This loop runs once, giving one wound spot of 30 stamps per chainsaw
                    // contact.
                    for (c = 0; c < 1; c++)
                    {
                        w = MyMath.GetRandomInteger(0, Zombie[Player[p].Target[b]].Image.Width - image_wound.Width - 10);
                        x = MyMath.GetRandomInteger(0, Zombie[Player[p].Target[b]].Image.Height - image_wound.Height - 10);
                        for (y = 0; y < 30; y++) Zombie[Player[p].Target[b]].Image.SetData<Color>(0, new Rectangle(MyMath.GetRandomInteger(w, w + 10), MyMath.GetRandomInteger(x, x + 10), image_wound.Width, image_wound.Height), woundColors, 0, woundColors.Length);
                    }
                }

                // Shake starts only when something was cut. While Chainsaw_Shake is nonzero,
                // Player_Draw_Body jitters the chainsaw image by up to 3 pixels.
                if (Player[p].Target.Count > 0) Player[p].Chainsaw_Shake = Player[p].Chainsaw_Shake_Max;
            }

            // A fresh list is assigned even when the gun was still reloading, so targets queued
            // during a reload are thrown away.
            Player[p].Target = new List<int>();
        }
        /// <summary>
        /// Draws the lower layers for the four player slots, skipping inactive or blown-up players.
        /// The grenade form draws feet and body with the origin moved 20 pixels. Otherwise it draws
        /// the sight, the chainsaw or gun, the feet and the body, in that order.
        /// </summary>
        private void Player_Draw_Body()
        {
            for (int p = 0; p < 4; p++)
            {
                if (Player[p].Active == true && Player[p].Blown_Up == false)
                {
                    if (Player[p].Is_Grenade == true)
                    {

                        spriteBatch.Draw(image_grenade_feet, Player[p].Position, null, Color.White, Player[p].Rotation, new Vector2(image_grenade_feet.Width / 2, image_grenade_feet.Height / 2 - 20), 1f, SpriteEffects.None, 0f);
                        spriteBatch.Draw(image_grenade_body, Player[p].Position, null, Player[p].Colour, Player[p].Rotation, new Vector2(image_grenade_body.Width / 2, image_grenade_body.Height / 2 - 20), 1f, SpriteEffects.None, 0f);
                    }
                    else
                    {
                        if (Player[p].Chainsaw_Active == false && Player[p].Is_Dead == false)
                        {
                            // The sight uses the player's colour at half alpha and the shared
                            // Rotation value in degrees, the same angle that powerups spin with.
                            spriteBatch.Draw(image_sight[p], Player[p].Sight_Position, null, new Color(Player[p].Colour.R, Player[p].Colour.G, Player[p].Colour.B, (byte)128), MathHelper.ToRadians(Rotation), new Vector2(image_sight[p].Width / 2, image_sight[p].Height / 2), Player[p].Sight_Scale, SpriteEffects.None, 0f);
                            if (Player[p].RapidFire_Counter > 0f) spriteBatch.Draw(image_power_rapidfire, Player[p].Sight_Position, null, Color.White, Player[p].Rotation, new Vector2(image_power_rapidfire.Width / 2, image_power_rapidfire.Height / 2), Player[p].Sight_Scale, SpriteEffects.None, 0f);
                        }

                        if (Player[p].Chainsaw_Active == true)
                        {
                            // Unlike the gun case, the chainsaw sight is drawn without checking
                            // Is_Dead.
                            spriteBatch.Draw(image_sight[p], Player[p].Sight_Position, null, new Color(Player[p].Colour.R, Player[p].Colour.G, Player[p].Colour.B, (byte)128), MathHelper.ToRadians(Rotation), new Vector2(image_sight[p].Width / 2, image_sight[p].Height / 2), Player[p].Sight_Scale, SpriteEffects.None, 0f);
                            // (35,140) is the chainsaw image's pivot. While shaking, the image is
                            // drawn at a random offset of -3..3 pixels each frame.
                            if (Player[p].Chainsaw_Shake == 0) spriteBatch.Draw(image_chainsaw, Player[p].Position, null, Color.White, Player[p].Rotation, new Vector2(35, 140), 1f, SpriteEffects.None, 0f);
                            else spriteBatch.Draw(image_chainsaw, Player[p].Position + new Vector2(MyMath.GetRandomInteger(-3, 3), MyMath.GetRandomInteger(-3, 3)), null, Color.White, Player[p].Rotation, new Vector2(35, 140), 1f, SpriteEffects.None, 0f);
                            // The rapid-fire icon is turned 22 degrees back from the player's
                            // rotation in chainsaw mode.
                            if (Player[p].RapidFire_Counter > 0f) spriteBatch.Draw(image_power_rapidfire, Player[p].Sight_Position, null, Color.White, Player[p].Rotation - MathHelper.ToRadians(22), new Vector2(image_power_rapidfire.Width / 2, image_power_rapidfire.Height / 2), Player[p].Sight_Scale, SpriteEffects.None, 0f);
                        }

                        // The inner lerp moves from white toward red as Hit_Counter approaches its
                        // max. The outer lerp moves from red toward that colour as Life rises to
                        // 100. With Life 100 and no hit the feet are white, and at Life 0 they are
                        // fully red.
                        spriteBatch.Draw(image_man_feet, Player[p].Position, null, Color.Lerp(Color.Red, Color.Lerp( Color.White, Color.Red, Player[p].Hit_Counter/Player[p].Hit_Counter_Max), Player[p].Life/100f), Player[p].Rotation, new Vector2(image_man_feet.Width / 2, image_man_feet.Height / 2), 1f, SpriteEffects.None, 0f);
                        // Recoil_Position shifts the origin, so a positive value draws the gun
                        // pulled back toward the player. The gun is hidden while the chainsaw is
                        // active.
                        if (Player[p].Chainsaw_Active == false) spriteBatch.Draw(image_gun[Player[p].Gun], Player[p].Position, null, Color.White, Player[p].Rotation, new Vector2(0, image_gun[Player[p].Gun].Height / 1.5f - Player[p].Recoil_Position), 1f, SpriteEffects.FlipHorizontally, 0f);
                        // The body keeps the player's colour and only reddens with Hit_Counter,
                        // not with low Life.
                        spriteBatch.Draw(image_man_body, Player[p].Position, null, Color.Lerp(Player[p].Colour, Color.Red, Player[p].Hit_Counter / Player[p].Hit_Counter_Max), Player[p].Rotation, new Vector2(image_man_body.Width / 2, image_man_body.Height / 2), 1f, SpriteEffects.None, 0f);
                    }
                }
            }
        }
        /// <summary>
        /// Draws the top layers for the same players as Player_Draw_Body. The grenade head and hand
        /// change once Pin_Counter reaches 0, and the pinless hand jitters by up to 2 pixels.
        /// </summary>
        private void Player_Draw_Head()
        {
            for (int p = 0; p < 4; p++)
            {
                if (Player[p].Active == true && Player[p].Blown_Up == false)
                {
                    if (Player[p].Is_Grenade == true)
                    {
                        if (Pin_Counter > 0) spriteBatch.Draw(image_grenade_head, Player[p].Position, null, Color.White, Player[p].Rotation, new Vector2(image_grenade_head.Width / 2, image_grenade_head.Height / 2 - 20), 1f, SpriteEffects.None, 0f);
                        else spriteBatch.Draw(image_grenade_head_2, Player[p].Position, null, Color.White, Player[p].Rotation, new Vector2(image_grenade_head_2.Width / 2, image_grenade_head_2.Height / 2 - 20), 1f, SpriteEffects.None, 0f);
                        if (Pin_Counter > 0) spriteBatch.Draw(image_grenade_hand, Player[p].Position, null, Color.White, Player[p].Rotation, new Vector2(image_grenade_hand.Width / 2, image_grenade_hand.Height / 2 - 20), 1f, SpriteEffects.None, 0f);
                        else spriteBatch.Draw(image_grenade_hand_nopin, Player[p].Position + new Vector2(MyMath.GetRandomInteger(-2, 2), MyMath.GetRandomInteger(-2, 2)), null, Color.White, Player[p].Rotation, new Vector2(image_grenade_hand_nopin.Width / 2, image_grenade_hand_nopin.Height / 2 - 20), 1f, SpriteEffects.None, 0f);
                    }
                    else
                    {
                        // Uses the same Life and Hit_Counter colour blend as the feet.
                        spriteBatch.Draw(image_man_head, Player[p].Position, null, Color.Lerp(Color.Red, Color.Lerp(Color.White, Color.Red, Player[p].Hit_Counter / Player[p].Hit_Counter_Max), Player[p].Life / 100f), Player[p].Rotation, new Vector2(image_man_head.Width / 2, image_man_head.Height / 2), 1f, SpriteEffects.None, 0f);
                        // The dying overlay shows for a living player at 30 Life or less while
                        // Die_Counter is under 30. It is drawn unrotated.
                        if (Player[p].Is_Dead == false && Player[p].Life <= 30f && Player[p].Die_Counter < 30) spriteBatch.Draw(image_dying, Player[p].Position, null, Color.White, 0f, new Vector2(image_dying.Width / 2, image_dying.Height / 2), 1f, SpriteEffects.None, 0f);
                    }
                }
            }
        }
        /// <summary>
        /// Restarts the recoil counter but leaves Recoil_Position alone, so a shot during recoil
        /// continues from the current offset.
        /// </summary>
        private void Player_Recoil(int p)
        {
            Player[p].Is_Recoiling = true;
            Player[p].Recoil_Counter = 0f;
        }
        private void Player_Recoil_Reset(int p)
        {
            Player[p].Is_Recoiling = false;
            Player[p].Recoil_Position = 0f;
            Player[p].Recoil_Counter = 0f;
        }
        /// <summary>
        /// Every zombie whose Target is p picks a new target through Zombie_Choose_Target.
        /// </summary>
        private void Player_Drop_Targets(int p)
        {
            for (int c = 0; c < Zombie.Count; c++)
            {
                if (Zombie[c].Target == p) Zombie_Choose_Target(c);
            }
        }
        /// <summary>
        /// A flash lasts 30 Flash_Move calls and gets a random rotation of 0..359 degrees, stored
        /// in radians.
        /// </summary>
        private void Flash_Create(Vector2 position)
        {
            Flash.Add(new flash());
            Flash[Flash.Count - 1].Position = position;
            Flash[Flash.Count - 1].Life = 30;
            Flash[Flash.Count - 1].Rotation = MathHelper.ToRadians(MyMath.GetRandomInteger(0, 359));
        }
        /// <summary>
        /// Each entry is removed when Life reaches exactly 0. The c-- step revisits the slot that
        /// the next entry shifted into, so no entry is skipped.
        /// </summary>
        private void Flash_Move()
        {
            for (int c = 0; c < Flash.Count; c++)
            {
                Flash[c].Life--;
                if (Flash[c].Life == 0)
                {
                    Flash.RemoveAt(c);
                    c--;
                }
            }
        }
        private void Flash_Draw()
        {
            // Alpha fades with Life / 30; at Life 15 the lerp gives 127.5, which truncates to 127.
            for (int d = 0; d < Flash.Count; d++) spriteBatch.Draw(image_flash, Flash[d].Position, null, new Color(255, 255, 255, (int)MathHelper.Lerp(0, 255, Flash[d].Life / 30f)), Flash[d].Rotation, new Vector2(image_flash.Width / 2, image_flash.Height / 2), 1f, SpriteEffects.None, 0f);
        }
        /// <summary>
        /// At most 10 explosions exist at once, and the sound plays only when one is actually
        /// added.
        /// </summary>
        private void Boom_Create(Vector2 position)
        {
            if (Boom.Count < 10)
            {
                Boom.Add(new Explosion());
                Boom[Boom.Count - 1].Frame = 0;
                Boom[Boom.Count - 1].Position = position;
                Boom[Boom.Count - 1].Counter = 0;

                MySoundBank.PlayCue("explode");
            }
        }
        /// <summary>
        /// The frame advances every second call. An entry is removed when Frame reaches
        /// image_boom.Length - 1, so with 8 images, frames 0..6 are each drawn for two calls, 14
        /// calls in all.
        /// </summary>
        private void Boom_Move()
        {
            for (int a = 0; a < Boom.Count; a++)
            {
                Boom[a].Counter++;
                if (Boom[a].Counter == 2)
                {
                    Boom[a].Counter = 0;
                    Boom[a].Frame++;
                    if (Boom[a].Frame == image_boom.Length - 1)
                    {
                        Boom.RemoveAt(a);
                        a--;
                    }
                }
            }
        }
        private void Boom_Draw()
        {
            for (int a = 0; a < Boom.Count; a++) spriteBatch.Draw(image_boom[Boom[a].Frame], Boom[a].Position, null, Color.White, 0f, new Vector2(image_boom[Boom[a].Frame].Width / 2, image_boom[Boom[a].Frame].Height / 2), 1f, SpriteEffects.None, 0f);
        }
        /// <summary>
        /// Appends a powerup that glides from the coin to a random spot. The chance of a special
        /// type is 1 in N, where N falls from 15 toward 1 as Zombie.Count rises to 100. With 50
        /// zombies, Lerp gives 8 and the roll is GetRandomInteger(1, 8).
        /// </summary>
        private void Powerup_Create()
        {
            Powerup.Add(new powerup());
            int c = Powerup.Count - 1;

            int Chance =  MyMath.GetRandomInteger(1, (int)MathHelper.Lerp(15f, 1f, Zombie.Count / 100f));
            if (Chance == 1)
            {
                // Values 0..3 pick their own type, and any other value falls to buy time.
                Chance = MyMath.GetRandomInteger(0, 4);
                if (Chance == 0) Powerup[c].Image = image_power_rapidfire;
                else if (Chance == 1) Powerup[c].Image = image_power_speedrun;
                else if (Chance == 2) Powerup[c].Image = image_power_protection;
                else if (Chance == 3) Powerup[c].Image = image_power_slowdown;
                else Powerup[c].Image = image_power_buytime;
            }
            else Powerup[c].Image = image_powerup;

            // The drawn position starts at Coin.Position. End_Position is where it is collected.
            Powerup[c].Start_Position = Coin.Position;
            // Picks points inside the fixed bounds until one is at least 150 pixels from the
            // start. The top bound moves down with Adjust and the height of image_specials.
            do
            {
                Powerup[c].End_Position = new Vector2(MyMath.GetRandomInteger(128 + image_powerup.Width / 2, 1152 - image_powerup.Width / 2), MyMath.GetRandomInteger(95 + Adjust + image_specials.Height + image_powerup.Height / 2, 648 - image_powerup.Width / 2));
            }
            while (Vector2.Distance(Powerup[c].End_Position, Powerup[c].Start_Position) < 150);
        }
        /// <summary>
        /// Each call moves Start_Position a tenth of the remaining way to End_Position. From 100
        /// pixels away it moves 10, then 9, and so on. Pickup is tested against End_Position, so a
        /// player can collect a powerup that is still gliding.
        /// </summary>
        private void Powerup_Move()
        {
            for (int c = 0; c < Powerup.Count; c++)
            {
                Powerup[c].Start_Position += (Powerup[c].End_Position - Powerup[c].Start_Position) / 10f;

                for (int d = 0; d < 4; d++)
                {
                    if (Player[d].Active == true && Player[d].Is_Dead == false && Vector2.Distance(Player[d].Position, Powerup[c].End_Position) < image_man_body.Width / 2 + Powerup[c].Image.Width / 2)
                    {
                        // The type is found by comparing Image references. A plain image_powerup
                        // gives no effect here but can still add to Powerups below.
                        if (Powerup[c].Image == image_power_rapidfire)
                        {
                            Player[d].RapidFire_Counter = Player[d].RapidFire_Counter_Max;
                            Text_Create("RAPID FIRE", new Color(255, 0, 0));
                        }
                        else if (Powerup[c].Image == image_power_speedrun)
                        {
                            Player[d].SpeedRun_Counter = Player[d].SpeedRun_Counter_Max;
                            Text_Create("SPEED RUN", new Color(0, 255, 0));
                        }
                        else if (Powerup[c].Image == image_power_buytime)
                        {
                            // Adds 600 (15 * 40) to Stream.Release_Counter and caps it at 600, so
                            // the result is always 600.
                            Stream.Release_Counter += (15 * 40);
                            if (Stream.Release_Counter > 15 * 40) Stream.Release_Counter = 15 * 40;
                            Text_Create("BUY TIME", new Color(0, 255, 255));
                        }
                        else if (Powerup[c].Image == image_power_protection)
                        {
                            Player[d].Protection_Counter = Player[d].Protection_Counter_Max;
                            Text_Create("PROTECTION", new Color(255, 255, 0));
                        }
                        else if (Powerup[c].Image == image_power_slowdown)
                        {
                            // Slow down is game-wide rather than tied to player d.
                            Slow_Down_Counter = Slow_Down_Counter_Max;
                            Text_Create("SLOW DOWN", new Color(255, 128, 255));
                        }

                        // Powerups grows only below its max, with the chainsaw off and
                        // Health_Counter at 0. Reaching the max plays the "special" cue.
                        if (Player[d].Powerups < Player[d].Powerups_Max)
                        {
                            if (Player[d].Chainsaw_Active == false && Player[d].Health_Counter == 0f)
                            {
                                Player[d].Powerups++;
                                if (Player[d].Powerups == Player[d].Powerups_Max) MySoundBank.PlayCue("special");
                            }
                        }
                        // The fadeout takes the shared Rotation in degrees, which Fadeout_Draw
                        // converts.
                        Fadeout_Create(Powerup[c].End_Position, Powerup[c].Image, Rotation);
                        // RemoveAt(c--) steps back so the outer loop revisits the shifted slot.
                        // The break stops other players from testing the removed entry. A
                        // replacement is appended only while fewer than Number_Alive * 3 remain,
                        // and it is visited later in this same loop.
                        Powerup.RemoveAt(c--);
                        if (Powerup.Count < Number_Alive * 3) Powerup_Create();
                        MySoundBank.PlayCue("pickup");
                        break;
                    }
                }
            }
        }
        private void Powerup_Draw()
        {
            for (int c = 0; c < Powerup.Count; c++)
            {
                spriteBatch.Draw(Powerup[c].Image, Powerup[c].Start_Position, null, Color.White, MathHelper.ToRadians(Rotation), new Vector2(Powerup[c].Image.Width / 2, Powerup[c].Image.Height / 2), 1.0f, SpriteEffects.None, 0f);
                // Special types draw their icon and then image_powerup on top of it at the same
                // spot.
                if (Powerup[c].Image != image_powerup) spriteBatch.Draw(image_powerup, Powerup[c].Start_Position, null, Color.White, MathHelper.ToRadians(Rotation), new Vector2(image_powerup.Width / 2, image_powerup.Height / 2), 1.0f, SpriteEffects.None, 0f);
            }
        }
        /// <summary>
        /// Counter and Counter_Max keep the defaults of a new fadeout.
        /// </summary>
        private void Fadeout_Create(Vector2 position, Texture2D image, float rotation)
        {
            Fadeout.Add(new fadeout());
            Fadeout[Fadeout.Count - 1].Position = position;
            Fadeout[Fadeout.Count - 1].Image = image;
            Fadeout[Fadeout.Count - 1].Rotation = rotation;
        }
        /// <summary>
        /// Spins 10 degrees per call, wrapped to 360, and removes the entry when Counter equals
        /// Counter_Max.
        /// </summary>
        private void Fadeout_Move()
        {
            for (int c = 0; c < Fadeout.Count; c++)
            {
                Fadeout[c].Rotation += 10;
                Fadeout[c].Rotation = MyMath.WrapAngle360(Fadeout[c].Rotation);

                Fadeout[c].Counter++;
                if (Fadeout[c].Counter == Fadeout[c].Counter_Max)
                {
                    Fadeout.RemoveAt(c);
                    c--;
                }
            }
        }
        private void Fadeout_Draw()
        {
            // Counter / Counter_Max drives both effects: halfway through, the image is half
            // transparent at double size, growing from 1x to 3x overall.
            for (int c = 0; c < Fadeout.Count; c++) spriteBatch.Draw(Fadeout[c].Image, Fadeout[c].Position, null, Color.Lerp(Color.White, new Color(255, 255, 255, 0), Fadeout[c].Counter / Fadeout[c].Counter_Max), MathHelper.ToRadians(Fadeout[c].Rotation), new Vector2(Fadeout[c].Image.Width / 2, Fadeout[c].Image.Height / 2), MathHelper.Lerp(1f, 3f, Fadeout[c].Counter / Fadeout[c].Counter_Max), SpriteEffects.None, 0f);
        }
        /// <summary>
        /// Switches the player's chainsaw off and stops its sound, and zeroes the health,
        /// protection, speed-run and rapid-fire counters. The arrows start at Y = 720 plus half
        /// their height and aim for 360. Effects volume is muted before the minigame cue plays.
        /// </summary>
        private void Minigame_Init(int player)
        {
            Player[player].Chainsaw_Active = false;
            Chainsaw_Stop_Sound(player);
            Player[player].Health_Counter = 0f;
            Player[player].Protection_Counter = 0f;
            Player[player].SpeedRun_Counter = 0f;
            Player[player].RapidFire_Counter = 0f;
            Minigame.Timer = 0f;
            Minigame.Player = player;
            Minigame.Right = true;
            Minigame.Y = 720 + image_minigame_arrows.Height / 2;
            Minigame.Target_Y = 360f;
            Volume_FX.SetVolume(0f);
            MySoundBank.PlayCue("minigame");
        }
    }
}
