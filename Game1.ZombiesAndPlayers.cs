/*
 * Draws the zombie horde and runs the per-frame zombie and player rules. Zombie_Stream spawns
 * zombies on a countdown that Zombie_Find_Release_Counter sets from elapsed stream time,
 * difficulty and the living player count that Player_Init raises. Zombie_Attack, Zombie_Init_Death
 * and Zombie_Splatter_Init set per-zombie fields (Attack_Distance, Death_Speed, Splatter_Counter)
 * that Zombie_Draw turns into sprite offsets, tints and scales. Player_Move ticks each player's
 * timers, aim sight and recoil, ends a grenade run by killing nearby zombies through
 * Zombie_Init_Death, and shows each tutorial hint once through the shared Help flags.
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
        /// <summary>
        /// Draws in two passes with Powerup_Draw between them, so rising zombies and their dirt go
        /// into the batch first, then powerups, then risen zombies. Every call uses layer depth 0,
        /// so the order of the calls sets the stacking.
        /// </summary>
        private void Zombie_Draw()
        {
            // Rising zombies are skipped once Game_Over is set; risen ones in the second pass are
            // still drawn.
            for (int i = 0; i < Zombie.Count; i++)
            {
                if (Zombie[i].Is_Rising && !Game_Over)
                {
                    // The tint runs from white when Rise_Counter is 0 to black when it equals
                    // Rise_Counter_Max.
                    spriteBatch.Draw(Zombie[i].Image, Zombie[i].Position + Shake, null, Color.Lerp(Color.White, Color.Black, Zombie[i].Rise_Counter / Zombie[i].Rise_Counter_Max),
                                     Zombie[i].Rotation, new Vector2(Zombie[i].Image.Width / 2,
                                     Zombie[i].Image.Height / 2), 1, SpriteEffects.None, 0);

                    // Above Rise_Fade the dirt is fully opaque and only its scale changes: 1 at
                    // Rise_Counter_Max, 1.25 at 0.
                    if (Zombie[i].Rise_Counter > Zombie[i].Rise_Fade)
                    {
                        spriteBatch.Draw(Zombie[i].Dirt, Zombie[i].Position + Shake, null, Color.White, 0f,
                                         new Vector2(Zombie[i].Dirt.Width / 2,
                                         Zombie[i].Dirt.Height / 2), MathHelper.Lerp(1.25f, 1f,
                                         Zombie[i].Rise_Counter / Zombie[i].Rise_Counter_Max), SpriteEffects.None, 0);
                    }
                    else
                    {
                        // At or below Rise_Fade the dirt fades by Rise_Counter / Rise_Fade, from
                        // fully transparent at 0 to opaque at Rise_Fade. Its scale keeps using the
                        // Rise_Counter_Max ratio.
                        spriteBatch.Draw(Zombie[i].Dirt, Zombie[i].Position + Shake, null,
                            Color.Lerp(new Color(255, 255, 255, 0), Color.White, Zombie[i].Rise_Counter / Zombie[i].Rise_Fade),
                            0f, new Vector2(Zombie[i].Dirt.Width / 2, Zombie[i].Dirt.Height / 2),
                            MathHelper.Lerp(1.25f, 1f, Zombie[i].Rise_Counter / Zombie[i].Rise_Counter_Max),
                            SpriteEffects.None, 0);
                    }
                }
            }

            if (!Warning_Protect) { Powerup_Draw(); }

            // Risen zombies draw a Colour-tinted flesh layer first, then the body sprite and any
            // splatter on top.
            for (int i = 0; i < Zombie.Count; i++)
            {
                if (!Zombie[i].Is_Rising)
                {
                    // Direction * Attack_Distance is the lunge offset stepped by Zombie_Attack, so
                    // flesh, body and splatter all move forward together during an attack.
                    spriteBatch.Draw(Zombie[i].Flesh, Zombie[i].Position + Zombie[i].Shake + (Zombie[i].Direction * Zombie[i].Attack_Distance),
                                     null, Zombie[i].Colour, Zombie[i].Rotation,
                                     new Vector2(Zombie[i].Flesh.Width / 2, Zombie[i].Flesh.Height / 2), 1, SpriteEffects.None, 0);

                    // Dying bodies are drawn at the bare Position, with no shake or lunge offset.
                    // Zombie_Init_Death also sets Attack_Distance to 0.
                    if (Zombie[i].Is_Dying)
                    {
                        // Is_Burned is set by the grenade blast in Player_Move, which swaps the
                        // body for the burn image.
                        if (Zombie[i].Is_Burned)
                        {
                            spriteBatch.Draw(image_burn, Zombie[i].Position, null, Color.White,
                                             Zombie[i].Rotation, new Vector2(image_burn.Width / 2, image_burn.Height / 2),
                                             1, SpriteEffects.None, 0);
                        }
                        else
                        {
                            spriteBatch.Draw(Zombie[i].Image, Zombie[i].Position, null, Color.White, Zombie[i].Rotation,
                                             new Vector2(Zombie[i].Image.Width / 2, Zombie[i].Image.Height / 2),
                                             1, SpriteEffects.None, 0);

                            // A second copy is tinted over the first. With Death_Speed equal to
                            // Death_Speed_Max the overlay is plain white. At Death_Speed 0 it is
                            // half-transparent black, so the corpse darkens as Death_Speed falls.
                            spriteBatch.Draw(Zombie[i].Image, Zombie[i].Position, null, Color.Lerp(new Color(0, 0, 0, 128), Color.White,
                                             Zombie[i].Death_Speed / Zombie[i].Death_Speed_Max), Zombie[i].Rotation,
                                             new Vector2(Zombie[i].Image.Width / 2, Zombie[i].Image.Height / 2),
                                             1, SpriteEffects.None, 0);
                        }
                    }
                    else
                    {
                        spriteBatch.Draw(Zombie[i].Image, Zombie[i].Position + Zombie[i].Shake + (Zombie[i].Direction * Zombie[i].Attack_Distance), null,
                                         Color.White, Zombie[i].Rotation,
                                         new Vector2(Zombie[i].Image.Width / 2, Zombie[i].Image.Height / 2), 1, SpriteEffects.None, 0);
                    }

                    // Splatter shows only while Splatter_Counter is positive, and it is drawn for
                    // dying zombies too.
                    if (Zombie[i].Splatter_Counter > 0)
                    {
                        // Alpha runs from 0 at counter 0 to 255 at Splatter_Counter_Max, while
                        // scale runs the other way, from 2 down to 0.5. Adding Rotation back to
                        // Splatter_Angle restores the absolute angle found in
                        // Zombie_Splatter_Init. Splatter_Offset moves the origin, so the splat
                        // sits off-centre.
                        spriteBatch.Draw(image_splatter, Zombie[i].Position + Zombie[i].Shake + (Zombie[i].Direction * Zombie[i].Attack_Distance),
                                         null, new Color(Zombie[i].Colour.R, Zombie[i].Colour.G, Zombie[i].Colour.B,
                                         (byte)MathHelper.Lerp(0, 255, Zombie[i].Splatter_Counter / Zombie[i].Splatter_Counter_Max)), Zombie[i].Rotation + Zombie[i].Splatter_Angle, new Vector2(image_splatter.Width / 2, image_splatter.Height / 2) + Zombie[i].Splatter_Offset,
                                         MathHelper.Lerp(2, .5f, Zombie[i].Splatter_Counter / Zombie[i].Splatter_Counter_Max), SpriteEffects.None, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Starts a zombie's death relative to the blast or hit point `position`. It sets the
        /// fields Zombie_Draw reads for the darkening corpse.
        /// </summary>
        private void Zombie_Init_Death(int z, Vector2 position)
        {
            Zombie[z].Is_Dying = true;
            // Death_Speed is the value from MyMath.Lerp(5, 8), scaled down linearly by distance
            // and clamped at 500. For example, a value of 6 at 250 units gives 6 * (1 - 0.5) = 3.
            // At distance 0 the full value is used, and at 500 or more it is 0.
            Zombie[z].Death_Speed = MathHelper.Lerp(MyMath.Lerp(5, 8), 0, MathHelper.Clamp(Vector2.Distance(Zombie[z].Position, position), 0, 500) / 500);
            // Kept so Zombie_Draw can form the Death_Speed / Death_Speed_Max ratio for the fading
            // overlay.
            Zombie[z].Death_Speed_Max = Zombie[z].Death_Speed;
            Zombie[z].Death_Direction = MyMath.PointTo(position, Zombie[z].Position);
            // Stored relative to the zombie's own rotation and turned by 180 degrees from the
            // direction between the two points.
            Zombie[z].Death_Angle = MyMath.GetAngle(Zombie[z].Death_Direction) + MathHelper.ToRadians(180) - Zombie[z].Rotation;
            Zombie[z].Death_Style = (death_style)MyMath.GetRandomInteger(0, 2);
            Zombie[z].Spray_Distance = 8;
            Zombie[z].Spin_Speed = MyMath.Lerp(1, 2f);
            // Both flags are cleared together, so the coin is free again and no dead zombie still
            // owns it.
            if (Zombie[z].Is_Carrying_Coin) { Zombie[z].Is_Carrying_Coin = false; Coin.Is_Being_Carried = false; }
            // Cancels any lunge so Attack_Distance cannot keep shifting the body once
            // Zombie_Attack stops being relevant.
            Zombie[z].Is_Attacking = false;
            Zombie[z].Attack_Distance = 0;
            MySoundBank.PlayCue("zombie_death" + MyMath.GetRandomInteger(0, 7).ToString());
        }

        /// <summary>
        /// Called once per update. While ten or more zombies are rising, all stream timers freeze
        /// and nothing spawns.
        /// </summary>
        private void Zombie_Stream()
        {
            // Protect_Minimum counts down to 0 and never goes below it.
            if (Protect_Minimum > 0) { Protect_Minimum--; }

            if (Number_Zombies_Rising < 10)
            {
                // Master_Time stops at Master_Time_Max. Zombie_Find_Release_Counter uses that
                // ratio to shorten the spawn interval.
                if (Stream.Master_Time < Stream.Master_Time_Max) { Stream.Master_Time++; }
                Stream.Change_Zombie_Type_Timer++;
                Stream.Release_Counter--;

                if (Stream.Release_Counter <= 0)
                {
                    // Spawns the current type, then sets the next countdown from the current time
                    // and player count.
                    Zombie_Create(Stream.List[Stream.Zombie_To_Create]);
                    Zombie_Find_Release_Counter();

                    // The type timer is checked only when a zombie is released. The type therefore
                    // changes on the first release after 3600 calls, not exactly at 3600.
                    if (Stream.Change_Zombie_Type_Timer >= 3600)
                    {
                        // Once the stream has reached full speed, each type change also raises
                        // Zombie_Damage by 1, up to a cap of 100.
                        if (Stream.Master_Time == Stream.Master_Time_Max && Zombie_Damage < 100) { Zombie_Damage++; }
                        Stream.Change_Zombie_Type_Timer = 0;
                        Stream.Zombie_To_Create++;
                        // Wraps at image_zombie.Length, so Stream.List is indexed over the same
                        // range as the zombie images.
                        if (Stream.Zombie_To_Create == image_zombie.Length) { Stream.Zombie_To_Create = 0; }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the spawn interval by interpolating from a slow start to a fast end by Master_Time
        /// / Master_Time_Max, then dividing by Number_Alive. For example, difficulty 2 at half time
        /// with two players alive gives Lerp(40, 20, 0.5) / 2 = 15.
        /// </summary>
        private void Zombie_Find_Release_Counter()
        {
            // Difficulties 0 and 1 use the same 60-to-30 range. A Difficulty outside 0 to 3 leaves
            // Release_Counter_Max unchanged.
            if (Stream.Difficulty == 0) { Stream.Release_Counter_Max = MathHelper.Lerp(60, 30, Stream.Master_Time / Stream.Master_Time_Max) / Number_Alive; }
            if (Stream.Difficulty == 1) { Stream.Release_Counter_Max = MathHelper.Lerp(60, 30, Stream.Master_Time / Stream.Master_Time_Max) / Number_Alive; }
            if (Stream.Difficulty == 2) { Stream.Release_Counter_Max = MathHelper.Lerp(40, 20, Stream.Master_Time / Stream.Master_Time_Max) / Number_Alive; }
            // At full Master_Time on difficulty 3 the interval reaches 0, so Zombie_Stream
            // releases a zombie on every call where fewer than ten are rising.
            if (Stream.Difficulty == 3) { Stream.Release_Counter_Max = MathHelper.Lerp(30, 0, Stream.Master_Time / Stream.Master_Time_Max) / Number_Alive; }
            Stream.Release_Counter = Stream.Release_Counter_Max;
        }

        /// <summary>
        /// Steps a lunge by 2 units per call, out to 10 and back to 0. From 0 that is 2, 4, 6, 8,
        /// 10, then 8, 6, 4, 2, 0, which is ten calls. The caller must set Attack_Forward to true
        /// when starting an attack; otherwise the first step retreats below 0 and the attack ends
        /// at once.
        /// </summary>
        private void Zombie_Attack(int z)
        {
            if (Zombie[z].Is_Attacking)
            {
                if (Zombie[z].Attack_Forward)
                {
                    Zombie[z].Attack_Distance += 2;
                    if (Zombie[z].Attack_Distance >= 10) { Zombie[z].Attack_Forward = false; }
                }
                else
                {
                    Zombie[z].Attack_Distance -= 2;
                    // Clamping to 0 keeps the drawn body from overshooting behind its Position
                    // when the lunge ends.
                    if (Zombie[z].Attack_Distance <= 0) { Zombie[z].Attack_Distance = 0; Zombie[z].Attack_Forward = Zombie[z].Is_Attacking = false; }
                }
            }
        }

        /// <summary>
        /// Restarting Splatter_Counter at its max begins the splat fade drawn in Zombie_Draw.
        /// </summary>
        private void Zombie_Splatter_Init(Vector2 position, int z)
        {
            Zombie[z].Splatter_Counter = Zombie[z].Splatter_Counter_Max;
            // Stored minus Rotation so the splat keeps its world angle when Zombie_Draw adds the
            // zombie's rotation back.
            Zombie[z].Splatter_Angle = MyMath.GetAngle(MyMath.PointTo(position, Zombie[z].Position)) - Zombie[z].Rotation;
            // A random shift of up to 20 units on each axis, applied to the splat image's origin.
            Zombie[z].Splatter_Offset = new Vector2(MyMath.GetRandomInteger(-20, 20), MyMath.GetRandomInteger(-20, 20));
        }

        /// <summary>
        /// Places player p 100 units from (640, 360) at p * 90 degrees, so players 0 to 3 start on
        /// four sides of that point, each facing along its own offset direction.
        /// </summary>
        private void Player_Init(int p)
        {
            Player[p].Position = new Vector2(640, 360) + (MyMath.GetVector(MathHelper.ToRadians(p * 90)) * 100);
            Player[p].Follow = Player[p].Position;
            Player[p].Rotation = MathHelper.ToRadians(p * 90);
            Player[p].Rotation_Target = Player[p].Rotation;
            Player[p].Chainsaw_Cut = MySoundBank.GetCue("chain_cut");
            Player[p].Chainsaw_Idle = MySoundBank.GetCue("chain_idle");
            // Closest_Zombie starts at 1280.
            Player[p].Closest_Zombie = 640 * 2;

            // Each player joining adds three powerups.
            for (int i = 0; i < 3; i++) { Powerup_Create(); }

            // Number_Alive is the divisor in Zombie_Find_Release_Counter, so each joining player
            // shortens the spawn interval.
            Number_Alive++;
        }

        /// <summary>
        /// Per-frame update for player p. A player in grenade mode only counts down the pin and
        /// waits for the grenade cue to finish; otherwise chainsaw, health, timers, aim and recoil
        /// are updated. Mines, hit timers and tutorial hints run in both modes.
        /// </summary>
        private void Player_Move(int p)
        {
            if (Player[p].Is_Grenade)
            {
                if (Pin_Counter > 0)
                {
                    Pin_Counter--;
                    // When the pin countdown reaches 0, effects volume is set to 0 and the "pin"
                    // cue plays; the end of the grenade run sets the volume back to 1.
                    if (Pin_Counter == 0) { Volume_FX.SetVolume(0); FX_Volume = 0; MySoundBank.PlayCue("pin"); }
                }

                // The grenade run ends when its cue stops playing.
                if (!Grenade_Music.IsPlaying)
                {
                    // A fresh cue is fetched because an XNA Cue that has finished cannot be played
                    // again.
                    Grenade_Music = MySoundBank.GetCue("grenade");
                    Player_Is_Grenading = false;

                    Player[p].Life = 0;
                    Player[p].Is_Dead = true;
                    Player[p].Blown_Up = true;
                    Number_Alive--;

                    // Game_Over is assumed and then cleared if any active player is still alive.
                    // The last death calls Stop_All; otherwise the dead player's targets are
                    // handed off through Player_Drop_Targets.
                    Game_Over = true;

                    for (int i = 0; i < 4; i++) { if (Player[i].Active && !Player[i].Is_Dead) { Game_Over = false; } }
                    if (Game_Over) { Stop_All();}
                    else { Player_Drop_Targets(p); }

                    // Kills every risen, not-yet-dying zombie within 250 units, scoring each one
                    // for p.
                    for (int i = 0; i < Zombie.Count; i++)
                    {
                        if (!Zombie[i].Is_Rising && !Zombie[i].Is_Dying && Vector2.Distance(Zombie[i].Position, Player[p].Position) < 250)
                        {
                            Update_Score_Display(p, 1);
                            Zombie_Init_Death(i, Player[p].Position);
                            Vector2 direction = MyMath.PointTo(Player[p].Position, Zombie[i].Position);
                            float degrees = MathHelper.ToDegrees(MyMath.GetAngle(direction));

                            // Each blast victim gets 25 blood drops: 12 spread over the 45 degrees
                            // on one side of the player-to-zombie direction, one straight along
                            // it, and 12 over the 45 degrees on the other side.
                            for (int b = 0; b < 12; b++)
                            { Blood_Create(Zombie[i].Position,
                                           MyMath.GetVector(MathHelper.ToRadians(MyMath.GetRandomInteger((int)(degrees - 45), (int)degrees))),
                                           (float)MyMath.GetRandomDouble() * Blood_Max_Speed + 1,
                                           new Color(Zombie[i].Colour.R, Zombie[i].Colour.G, Zombie[i].Colour.B, (byte)128)); }

                            Blood_Create(Zombie[i].Position,
                                         MyMath.GetVector(MathHelper.ToRadians(degrees)),
                                         (float)MyMath.GetRandomDouble() * Blood_Max_Speed + 1,
                                         new Color(Zombie[i].Colour.R, Zombie[i].Colour.G, Zombie[i].Colour.B, (byte)128));

                            for (int b = 0; b < 12; b++)
                            { Blood_Create(Zombie[i].Position,
                                           MyMath.GetVector(MathHelper.ToRadians(MyMath.GetRandomInteger((int)degrees, (int)(degrees + 45)))),
                                           (float)MyMath.GetRandomDouble() * Blood_Max_Speed + 1,
                                           new Color(Zombie[i].Colour.R, Zombie[i].Colour.G, Zombie[i].Colour.B, (byte)128)); }

                            // Set after Zombie_Init_Death, so Zombie_Draw shows the burn image
                            // instead of the darkening body.
                            Zombie[i].Is_Burned = true;
                            // Adds one explosion per killed zombie, at a random point within half
                            // the mine image's width of the player.
                            Boom_Create(Player[p].Position + (MyMath.GetVector(MathHelper.ToRadians(MyMath.GetRandomInteger(0, 359))) *
                                                              MyMath.Lerp(0, image_mine.Width / 2)));
                        }
                    }

                    // Resets the grenade delay, restores effects volume and resumes music paused
                    // for the grenade.
                    Grenade_Delay = Grenade_Delay_Max;
                    Volume_FX.SetVolume(1); FX_Volume = 1;
                    if (Music.IsPaused) { Music.Resume(); }
                }
            }
            else
            {
                // When the chainsaw timer expires, the saw turns off and its sounds stop.
                if (Player[p].Chainsaw_Counter > 0)
                {
                    Player[p].Chainsaw_Counter--;
                    if (Player[p].Chainsaw_Counter == 0)
                    {
                        Player[p].Chainsaw_Active = false;
                        Chainsaw_Stop_Sound(p);
                    }
                }

                // The two chainsaw cues are swapped by pause and resume rather than restarted. Cut
                // plays while Chainsaw_Shake is counting down, and idle plays once it reaches 0.
                if (Player[p].Chainsaw_Active)
                {
                    if (Player[p].Chainsaw_Shake > 0)
                    {
                        Player[p].Chainsaw_Shake--;
                        if (Player[p].Chainsaw_Cut.IsPaused) { Player[p].Chainsaw_Cut.Resume(); Player[p].Chainsaw_Idle.Pause(); }
                    }
                    else { if (Player[p].Chainsaw_Idle.IsPaused) { Player[p].Chainsaw_Idle.Resume(); Player[p].Chainsaw_Cut.Pause(); } }
                }

                // Each call adds 0.5 life, capped at 100, and spins the health effect by 5
                // degrees. A Health_Counter of 40 restores up to 20 life.
                if (Player[p].Health_Counter > 0)
                {
                    Player[p].Health_Counter--;
                    Player[p].Health_Rotation += 5;
                    Player[p].Health_Rotation = (int)MyMath.WrapAngle360(Player[p].Health_Rotation);
                    Player[p].Life += .5f;
                    if (Player[p].Life >= 100) { Player[p].Life = 100; }
                }

                // Die_Counter cycles through 0 to 59.
                Player[p].Die_Counter++;
                if (Player[p].Die_Counter >= 60) { Player[p].Die_Counter = 0; }
                
                if (Player[p].Protection_Counter > 0) { Player[p].Protection_Counter--; }
                if (Player[p].SpeedRun_Counter > 0) { Player[p].SpeedRun_Counter--; }
                if (Player[p].RapidFire_Counter > 0) { Player[p].RapidFire_Counter--; }
                if (Player[p].Hit_Counter > 0) { Player[p].Hit_Counter--; }
                if (Player[p].Reload > 0) { Player[p].Reload--; }

                // Rotation turns toward Rotation_Target by at most 10 degrees per call.
                if (!Player[p].Is_Grenade)
                { Player[p].Rotation = MyMath.Turn(Player[p].Rotation, Player[p].Rotation_Target, MathHelper.ToRadians(10)); }

                if (!Player[p].Chainsaw_Active)
                {
                    // With a gun, the sight sits half the gun image's width to the side (rotation
                    // + 90 degrees), then the gun's Range ahead. The shotgun draws the largest
                    // sight marker and guns other than the shotgun and machine gun the smallest.
                    Player[p].Sight_Position = Player[p].Position + (MyMath.GetVector(Player[p].Rotation + MathHelper.ToRadians(90)) * image_gun[Player[p].Gun].Width / 2) +
                                                                     (MyMath.GetVector(Player[p].Rotation)* Gun_Stats.Range[Player[p].Gun]);
                    if (Player[p].Gun == (int)gun.shotgun) { Player[p].Sight_Scale = 1; }
                    else if (Player[p].Gun == (int)gun.machine) { Player[p].Sight_Scale = .75f; }
                    else { Player[p].Sight_Scale = .5f; }
                }
                else
                {
                    // With the chainsaw, the sight sits 12 units to the other side and a fixed 100
                    // units ahead, at full scale.
                    Player[p].Sight_Position = Player[p].Position + (MyMath.GetVector(Player[p].Rotation + MathHelper.ToRadians(-90)) * 12) +
                                                                     (MyMath.GetVector(Player[p].Rotation) * 100);
                    Player[p].Sight_Scale = 1;
                }

                // For Recoil_Time calls the kick is recomputed, and after that it retracts by
                // Recoil_Return per call until it reaches 0 and recoil ends.
                if (Player[p].Is_Recoiling)
                {
                    if (Player[p].Recoil_Counter < Gun_Stats.Recoil_Time[Player[p].Gun])
                    {
                        Player[p].Recoil_Counter++;
                        // Each step sets the position to half the gap between the gun's
                        // Recoil_Position stat and the current value. With a stat of 8 from 0 the
                        // values run 4, 2, 3, 2.5, settling near 8/3.
                        Player[p].Recoil_Position = Math.Abs((Gun_Stats.Recoil_Position[Player[p].Gun] - Player[p].Recoil_Position) / 2);
                    }
                    else
                    {
                        Player[p].Recoil_Position -= Gun_Stats.Recoil_Return[Player[p].Gun];
                        if (Player[p].Recoil_Position <= 0)
                        {
                            Player[p].Recoil_Position = 0; Player[p].Is_Recoiling = false;
                        }
                    }
                }
            }
            // Runs in both grenade and normal modes, so a placed mine still explodes at
            // Mine_Position when its countdown reaches 0.
            if (Player[p].Mine_Counter > 0)
            {
                Player[p].Mine_Counter--;

                if (Player[p].Mine_Counter == 0) { Boom_Create(Player[p].Mine_Position); }
            }

            // Each entry in Hits is its own countdown. An entry is removed when it reaches 0.
            for (int b = 0; b < Player[p].Hits.Count; b++)
            {
                Player[p].Hits[b]--;
                // Stepping b back after RemoveAt keeps the entry that shifted into slot b from
                // being skipped.
                if (Player[p].Hits[b] == 0) { Player[p].Hits.RemoveAt(b); b--; }
            }

            // Fires once, when the first powerup's start and end positions are within 1 unit of
            // each other. The hint box goes below the point if it is in the upper half of the
            // 720-high screen, and above it otherwise.
            if (!Help.Show_Powerup && Powerup.Count > 0 && Vector2.Distance(Powerup[0].Start_Position, Powerup[0].End_Position) < 1)
            {
                if (Powerup[0].End_Position.Y < 360) { Help_Pause("The Power Orb creates Orbs for you to collect", "Collect 5 Orbs to use a Special Weapon",
                                                                     Powerup[0].End_Position.Y + (image_saw.Height / 2) + (image_sdg_bar.Height / 2) + image_sdg_bar.Height - 20, 4); }
                else { Help_Pause("The Power Orb creates Orbs for you to collect", "Collect 5 Orbs to use a Special Weapon",
                                   Powerup[0].End_Position.Y - (image_saw.Height / 2) - (image_sdg_bar.Height / 2) - (image_sdg_bar.Height * 2) + 20, 4); }
                Help.Show_Powerup = true;
            }

            // Hints are chosen in priority order: the coin leaving the centre first, then low
            // health, then, with a full powerup bar only, the special-weapon prompt. Each Help
            // flag makes its hint appear once.
            if (Player[p].Powerups != Player[p].Powerups_Max)
            {
                // Before the bar is full, the coin counts as straying once it leaves the 200 to
                // 1080 by 200 to 520 box and is not being centred.
                if (!Coin.Is_Centering && (Coin.Position.X < 200 || Coin.Position.X > 1080 || Coin.Position.Y < 200 || Coin.Position.Y > 520))
                {
                    if (!Help.Show_PowerOrb)
                    {
                        if (Coin.Position.Y < 360) { Help_Pause("A monster is stealing the Power Orb", "Remember, you lose the game if they take it across the border",
                                                               Coin.Position.Y + (image_saw.Height / 2) + (image_sdg_bar.Height / 2) + image_sdg_bar.Height - 20, p); }
                        else { Help_Pause("A monster is stealing the Power Orb", "Remember, you lose the game if they take it across the border",
                                           Coin.Position.Y - (image_saw.Height / 2) - (image_sdg_bar.Height / 2) - (image_sdg_bar.Height * 2) + 20, p); }
                        Help.Show_PowerOrb = true;
                    }
                }
                else if (Player[p].Life <= 50)
                {
                    // This hint uses Powerup[0] for its position and is only reached while the
                    // coin is inside the box.
                    if (!Help.Show_GetOrbs)
                    {
                        if (Powerup[0].End_Position.Y < 360) { Help_Pause("Your Health is getting low", "Collect 5 Orbs to use Regeneration and get your Health back",
                                                                          Powerup[0].End_Position.Y + (image_saw.Height / 2) + (image_sdg_bar.Height / 2) + image_sdg_bar.Height - 20, p); }
                        else { Help_Pause("Your Health is getting low", "Collect 5 Orbs to use Regeneration and get your Health back",
                                           Powerup[0].End_Position.Y - (image_saw.Height / 2) - (image_sdg_bar.Height / 2) - (image_sdg_bar.Height * 2) + 20, p); }
                        Help.Show_GetOrbs = true;
                    }
                }
            }
            else
            {
                // With a full bar, a tighter box of 278 to 1002 by 222 to 498 triggers the recall
                // prompt, and the coin's centring state is not checked here.
                if (Coin.Position.X < 278 || Coin.Position.X > 1002 || Coin.Position.Y < 222 || Coin.Position.Y > 498)
                {
                    if (!Help.Show_Saw)
                    {
                        if (Coin.Position.Y < 360) { Help_Pause("Press [X] to bring the power orb back to the center", "Remember, you lose the game if they take it across the border",
                                                               Coin.Position.Y + (image_saw.Height / 2) + image_sdg_bar.Height, p); }
                        else { Help_Pause("Press [X] to bring the power orb back to the center", "Remember, you lose the game if they take it across the border",
                                           Coin.Position.Y - (image_saw.Height / 2) - (image_sdg_bar.Height * 2), p); }
                        Help.Show_Saw = true;
                    }
                }
                else if (Player[p].Life <= 50)
                {
                    // Shown only when the coin is inside the tighter box and life is 50 or less.
                    if (!Help.Show_Health)
                    {
                        Help_Pause("Press [A] to Regenertate your health", "The trick to staying alive is not being dead", 250, p);
                        Help.Show_Health = true;
                    }
                }
                else
                {
                    // Reached with a full bar, the coin inside the box and life above 50.
                    if (!Help.Show_ChainMine)
                    {
                        Help_Pause("You have collected 5 Orbs and can now use a Special Weapon", "For now, let's try Pressing [Y] for Chainsaw or [B] for Landmine", 250, p);
                        Help.Show_ChainMine = true;
                    }
                }
            }
        }
    }
}
