/*
 * Runs the zombie side of the game: spawning zombies with their own copied textures, choosing what
 * each one chases, moving them every update, and making the hit effects and floor splatters they
 * leave behind. Zombie_Move drives each update. It rebuilds every player's Target list and Follow
 * point from scratch and advances rising and dying zombies. For living zombies it handles
 * movement, attacks through Hit_Create, coin pickup and escape, mine burns and circular saw
 * damage. Dying zombies that finish spraying become corpse splatters through Splatter_Create and
 * leave the list, while Hit_Create, Hit_Move and Hit_Draw share the Hit list, whose entries pass
 * through three timed stages before removal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.IO;


namespace Boom_Chick_Chick
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Appends floor splatters to the Splatter list. For blood, i is an index into Blood_Drops;
        /// for any other type it is an index into Zombie, so the caller must pass the index that
        /// matches the type. A corpse adds a flesh layer, then either a burn layer or two copies of
        /// the zombie image.
        /// </summary>
        void Splatter_Create(int i, splatter_type type)
        {
            Draw_To_Blood_Layer = true;

            if (type == splatter_type.Blood)
            {
                Splatter.Add(new splatter());
                Splatter[Splatter.Count - 1].Position = Blood_Drops[i].Position;
                Splatter[Splatter.Count - 1].Scale = Blood_Drops[i].Scale;
                Splatter[Splatter.Count - 1].Rotation = Blood_Drops[i].Rotation + MathHelper.ToRadians(180);
                Splatter[Splatter.Count - 1].Image = image_blood_splats[MyMath.GetRandomInteger(0, image_blood_splats.Length - 1)];
                // Keeps the drop's RGB but fixes alpha at 64, a quarter of full opacity, whatever
                // alpha the drop had.
                Splatter[Splatter.Count - 1].Colour = new Color(Blood_Drops[i].Colour.R, Blood_Drops[i].Colour.G, Blood_Drops[i].Colour.B, (byte)64);
            }
            else
            {
                Splatter.Add(new splatter());
                Splatter[Splatter.Count - 1].Position = Zombie[i].Position;
                Splatter[Splatter.Count - 1].Scale = 1f;
                Splatter[Splatter.Count - 1].Rotation = Zombie[i].Rotation;
                // The flesh layer is tinted with the zombie's colour, while the layers appended
                // after it use white or black.
                Splatter[Splatter.Count - 1].Image = Zombie[i].Flesh;
                Splatter[Splatter.Count - 1].Colour = Zombie[i].Colour;

                // A burned zombie leaves only the burn image over the flesh. Other zombies leave
                // their own texture, which by now carries any wounds the saw painted into it
                // during play.
                if (Zombie[i].Is_Burned)
                {
                    Splatter.Add(new splatter());
                    Splatter[Splatter.Count - 1].Position = Zombie[i].Position;
                    Splatter[Splatter.Count - 1].Scale = 1f;
                    Splatter[Splatter.Count - 1].Rotation = Zombie[i].Rotation;
                    Splatter[Splatter.Count - 1].Image = image_burn;
                    Splatter[Splatter.Count - 1].Colour = Color.White;
                }
                else
                {
                    Splatter.Add(new splatter());
                    Splatter[Splatter.Count - 1].Position = Zombie[i].Position;
                    Splatter[Splatter.Count - 1].Scale = 1f;
                    Splatter[Splatter.Count - 1].Rotation = Zombie[i].Rotation;
                    Splatter[Splatter.Count - 1].Image = Zombie[i].Image;
                    Splatter[Splatter.Count - 1].Colour = Color.White;


                    // A second copy of the same texture in black at alpha 128, so an unburned
                    // corpse becomes three Splatter entries and a burned one becomes two.
                    Splatter.Add(new splatter());
                    Splatter[Splatter.Count - 1].Position = Zombie[i].Position;
                    Splatter[Splatter.Count - 1].Scale = 1f;
                    Splatter[Splatter.Count - 1].Rotation = Zombie[i].Rotation;
                    Splatter[Splatter.Count - 1].Image = Zombie[i].Image;
                    Splatter[Splatter.Count - 1].Colour = new Color(0, 0, 0, 128);
                }
            }
        }

        /// <summary>
        /// Spawns a claw or bite effect at a player's position, but caps the live Hit list at five
        /// per living player. With 2 alive, an 11th request is dropped along with its sound and
        /// screen shake, and with Number_Alive at 0 nothing is ever added.
        /// </summary>
        void Hit_Create(Vector2 position, hit_type type)
        {
            if (Hit.Count < 5 * Number_Alive)
            {
                Hit.Add(new HitEffect());
                Hit[Hit.Count - 1].Position = position;//player position
                Hit[Hit.Count - 1].Rotation = MathHelper.ToRadians(MyMath.GetRandomInteger(0, 359));//random angle
                // Stage 0 starts at Counter 20, and Hit_Move counts it down by 2, so the value
                // must stay even for the counter to land exactly on 0.
                Hit[Hit.Count - 1].Stage = 0;
                Hit[Hit.Count - 1].Counter = 20;
                Hit[Hit.Count - 1].Type = type;

                if (type == hit_type.Bite)
                    MySoundBank.PlayCue("bite");
                else
                    MySoundBank.PlayCue("claw");

                // Each accepted hit resets Screen_Shake to 10 rather than adding to it.
                Screen_Shake = 10;
            }
        }

        /// <summary>
        /// Advances every hit effect through three stages: stage 0 counts 20 down by 2 (10
        /// updates), stage 1 counts 20 down by 1, and stage 2 counts 30 down by 1, so each effect
        /// lives 60 updates before removal. Blood is sprayed once, when stage 0 ends.
        /// </summary>
        void Hit_Move()
        {
            //move claws
            for (int n = 0; n < Hit.Count; n++)
            {
                if (Hit[n].Stage == 0)
                    Hit[n].Counter -= 2;//pounce
                else
                    Hit[n].Counter--;

                // Stage changes are tested with == 0, so a counter that skipped past zero would
                // never advance or be removed.
                if(Hit[n].Counter == 0)
                {
                    if (Hit[n].Stage == 0) 
                    {
                        Hit[n].Counter = 20;
                        Hit[n].Stage++;

                        //spray some blood from triple claws
                        if (Hit[n].Type == hit_type.Bite)
                        {
                            // A bite sprays five drops to each side, 90 degrees either side of the
                            // effect's rotation with up to 20 degrees of jitter, matching the two
                            // jaw halves drawn in Hit_Draw.
                            for (int m = 0; m < 5; m++)
                                Blood_Create(Hit[n].Position, MyMath.GetVector(Hit[n].Rotation + MathHelper.ToRadians(90 + MyMath.GetRandomInteger(-20, 20))), MyMath.Lerp(1f, 5f), Color.Crimson);

                            for (int m = 0; m < 5; m++)
                                Blood_Create(Hit[n].Position, MyMath.GetVector(Hit[n].Rotation + MathHelper.ToRadians(-90 + MyMath.GetRandomInteger(-20, 20))), MyMath.Lerp(1f, 5f), Color.Crimson);
                        }
                        else
                        {
                            // A scratch sprays ten drops opposite the rotation vector, within 20
                            // degrees of it.
                            for (int m = 0; m < 10; m++)
                                Blood_Create(Hit[n].Position, -MyMath.GetVector(Hit[n].Rotation + MathHelper.ToRadians(MyMath.GetRandomInteger(-20, 20))), MyMath.Lerp(1f, 5f), Color.Crimson);
                        }

                    }
                    else if (Hit[n].Stage == 1) 
                    {
                        // Counter_Max is set only here, at the start of the fading stage, because
                        // stage 2 is the only place Hit_Draw divides by it.
                        Hit[n].Counter = 30;
                        Hit[n].Counter_Max = Hit[n].Counter;
                        Hit[n].Stage++;
                    }
                    else
                    {
                        // Stepping n back keeps the element that slides into this slot from being
                        // skipped.
                        Hit.RemoveAt(n);
                        n--;
                    }
                }
            }
        }

        /// <summary>
        /// Draws each effect by stage. Stage 0 slides in by shifting the origin Counter * 2 pixels,
        /// stage 1 holds still, and stage 2 fades alpha from 255 to 0 as Counter falls from
        /// Counter_Max.
        /// </summary>
        void Hit_Draw()
        {
            for (int n = 0; n < Hit.Count; n++)
            {
                if (Hit[n].Type == hit_type.Scratch)
                {
                    // At Counter 20 the scratch sits 40 pixels from its position in its rotated
                    // frame and closes to 0 as Counter drops, jittering up to 2 pixels each frame.
                    if (Hit[n].Stage == 0)
                        spriteBatch.Draw(image_scratch, Hit[n].Position + new Vector2(MyMath.GetRandomInteger(-2, 2), MyMath.GetRandomInteger(-2, 2)), null, Color.White, Hit[n].Rotation, new Vector2(image_scratch.Width / 2, image_scratch.Height / 2 + Hit[n].Counter * 2), 1f, SpriteEffects.None, 0);
                    else if (Hit[n].Stage == 1) 
                        spriteBatch.Draw(image_scratch, Hit[n].Position, null, Color.White, Hit[n].Rotation, new Vector2(image_scratch.Width / 2, image_scratch.Height / 2), 1f, SpriteEffects.None, 0);
                    else
                        spriteBatch.Draw(image_scratch, Hit[n].Position, null, new Color((byte)255, (byte)255, (byte)255, (byte)MathHelper.Lerp(0, 255, (float)Hit[n].Counter / Hit[n].Counter_Max)), Hit[n].Rotation, new Vector2(image_scratch.Width / 2, image_scratch.Height / 2), 1f, SpriteEffects.None, 0);
                }
                else
                {
                    // A bite is two copies of one image, one flipped vertically, with origins
                    // pushed apart by Counter * 2 + 5 in opposite directions. At Counter 20 each
                    // half sits 45 pixels from the centre and closes to 5, where it stays through
                    // stages 1 and 2.
                    if (Hit[n].Stage == 0)
                    {
                        spriteBatch.Draw(image_bite, Hit[n].Position, null, Color.White, Hit[n].Rotation, new Vector2(image_bite.Width / 2, image_bite.Height / 2 - Hit[n].Counter * 2 - 5), 1f, SpriteEffects.FlipVertically, 0);
                        spriteBatch.Draw(image_bite, Hit[n].Position, null, Color.White, Hit[n].Rotation, new Vector2(image_bite.Width / 2, image_bite.Height / 2 + Hit[n].Counter * 2 + 5), 1f, SpriteEffects.None, 0);
                    }
                    else if (Hit[n].Stage == 1)
                    {
                        // During stage 1 each half is jittered separately, so the jaws shake
                        // independently.
                        spriteBatch.Draw(image_bite, Hit[n].Position + new Vector2(MyMath.GetRandomInteger(-2, 2), MyMath.GetRandomInteger(-2, 2)), null, Color.White, Hit[n].Rotation, new Vector2(image_bite.Width / 2, image_bite.Height / 2 - 5), 1f, SpriteEffects.FlipVertically, 0);
                        spriteBatch.Draw(image_bite, Hit[n].Position + new Vector2(MyMath.GetRandomInteger(-2, 2), MyMath.GetRandomInteger(-2, 2)), null, Color.White, Hit[n].Rotation, new Vector2(image_bite.Width / 2, image_bite.Height / 2 + 5), 1f, SpriteEffects.None, 0);
                    }
                    else
                    {
                        // Alpha is Lerp(0, 255, Counter / Counter_Max): with Counter_Max 30 and
                        // Counter 15 this gives 127.5, truncated to byte 127.
                        spriteBatch.Draw(image_bite, Hit[n].Position, null, new Color((byte)255, (byte)255, (byte)255, (byte)MathHelper.Lerp(0, 255, (float)Hit[n].Counter / Hit[n].Counter_Max)), Hit[n].Rotation, new Vector2(image_bite.Width / 2, image_bite.Height / 2 - 5), 1f, SpriteEffects.FlipVertically, 0);
                        spriteBatch.Draw(image_bite, Hit[n].Position, null, new Color((byte)255, (byte)255, (byte)255, (byte)MathHelper.Lerp(0, 255, (float)Hit[n].Counter / Hit[n].Counter_Max)), Hit[n].Rotation, new Vector2(image_bite.Width / 2, image_bite.Height / 2 + 5), 1f, SpriteEffects.None, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Adds one zombie built from template n, using image_zombie[n] and Zombie_Stats.Colour[n],
        /// unless the game is over or 100 zombies already exist.
        /// </summary>
        void Zombie_Create(int n)
        {
            if (!Game_Over)
            {
                if (Zombie.Count < 100)
                {
                    Zombie.Add(new zombie());

                    // Each zombie gets its own texture, filled below with a copy of the template's
                    // pixels, so wounds later painted into it with SetData change only this
                    // zombie.
                    Zombie[Zombie.Count - 1].Image = new Texture2D(GraphicsDevice, image_zombie[n].Width, image_zombie[n].Height);

                    // Keeps the spawn point one full image width and height inside the 1280 by 720
                    // screen. This also keeps the dirt rectangle read below, which is centred on
                    // this point, at least half an image from the edges.
                    Zombie[Zombie.Count - 1].Position = new Vector2(MyMath.GetRandomInteger(Zombie[Zombie.Count - 1].Image.Width, 1280 - Zombie[Zombie.Count - 1].Image.Width), MyMath.GetRandomInteger(Zombie[Zombie.Count - 1].Image.Height, 720 - Zombie[Zombie.Count - 1].Image.Height));
                    Zombie[Zombie.Count - 1].Rotation = MyMath.GetRandomInteger(0, 359);
                    // Speed rises from 1 toward 3 as Stream.Master_Time approaches
                    // Stream.Master_Time_Max, so later spawns are faster. Turn speed is three
                    // times that; for example, speed 2 allows 6 degrees of turn per update in
                    // Zombie_Move.
                    Zombie[Zombie.Count - 1].Move_Speed = MathHelper.Lerp(1f, 3f, Stream.Master_Time / Stream.Master_Time_Max);
                    Zombie[Zombie.Count - 1].Turn_Speed = Zombie[Zombie.Count - 1].Move_Speed * 3f;
                    Zombie[Zombie.Count - 1].Damage = Zombie_Damage;

                    // Starting Wander at Wander_Max makes the first Zombie_Move update re-aim at
                    // the target player at once. A Wander_Max of 0 makes the zombie re-aim on
                    // every update.
                    Zombie[Zombie.Count - 1].Wander_Max = MyMath.GetRandomInteger(0, 500);
                    Zombie[Zombie.Count - 1].Wander = Zombie[Zombie.Count - 1].Wander_Max;
                    // Target selection takes the zombie by index, so it must already be in the
                    // list.
                    Zombie_Choose_Target(Zombie.Count - 1);

                    Zombie[Zombie.Count - 1].Flesh = image_flesh[MyMath.GetRandomInteger(0, image_flesh.Length - 1)];

                    //copy the texture
                    int count = image_zombie[n].Width * image_zombie[n].Height;
                    Color[] bits = new Color[count];
                    // The array is sized width times height, so GetData reads the whole template
                    // and SetData fills the fresh texture of the same size.
                    image_zombie[n].GetData<Color>(bits);
                    Zombie[Zombie.Count - 1].Image.SetData<Color>(bits);

                    Zombie[Zombie.Count - 1].Colour = Zombie_Stats.Colour[n];

                    //create dirt
                    Zombie[Zombie.Count - 1].Dirt = new Texture2D(GraphicsDevice, image_zombie[n].Width, image_zombie[n].Height);

                    count = image_zombie[n].Width * image_zombie[n].Height;
                    bits = new Color[count];
                    // The dirt texture is cut from image_floor_blood at the rectangle the zombie
                    // covers, centred on its spawn position.
                    image_floor_blood.GetData<Color>(0, new Rectangle((int)(Zombie[Zombie.Count - 1].Position.X - Zombie[Zombie.Count - 1].Image.Width / 2), (int)(Zombie[Zombie.Count - 1].Position.Y - Zombie[Zombie.Count - 1].Image.Height / 2), Zombie[Zombie.Count - 1].Image.Width, Zombie[Zombie.Count - 1].Image.Height), bits, 0, bits.Length);
                    // Forcing alpha to 255 makes every dirt pixel opaque, whatever transparency
                    // the floor texture had there.
                    for (int m = 0; m < bits.Length; m++)
                        bits[m].A = 255;

                    Zombie[Zombie.Count - 1].Dirt.SetData<Color>(bits);
                }
            }
        }

        /// <summary>
        /// Points zombie z either at the coin or at a player. Nothing changes once the game is
        /// over.
        /// </summary>
        void Zombie_Choose_Target(int z)
        {
            if (!Game_Over)
            {
                bool Protect = true;
                
                // The coin is only considered when Protect_Minimum is 0, the coin is loose, nobody
                // is grenading, and GetRandomInteger(0, 10) returns 0. Otherwise the zombie chases
                // a player.
                if(Protect_Minimum == 0 && !Coin.Is_Being_Carried && !Player_Is_Grenading && MyMath.GetRandomInteger(0, 10) == 0)
                {
                    // Even then, if any zombie already targets the coin, including z itself, z
                    // chases a player instead, so this method only sets the flag when no zombie
                    // has it.
                    for (int n = 0; n < Zombie.Count; n++)
                    {
                        if (Zombie[n].Is_Targeting_Coin)
                        {
                            Protect = false;
                            break;
                        }
                    }
                }
                else
                    Protect = false;

                if (Protect)
                    Zombie[z].Is_Targeting_Coin = true;
                else
                {
                    Zombie[z].Is_Targeting_Coin = false;
                    int p;

                    // While a player is grenading, the zombie goes after the first active, living
                    // player with Is_Grenade, scanning from player 0. If none matches, Target is
                    // left as it was.
                    if (Player_Is_Grenading)
                    {
                        for (p = 0; p < 4; p++)
                        {
                            if (Player[p].Active && !Player[p].Is_Dead && Player[p].Is_Grenade)
                            {
                                Zombie[z].Target = p;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // The draw repeats until it lands on an active, living player, so at least
                        // one such player must exist for the loop to end.
                        do
                        {
                            p = MyMath.GetRandomInteger(0, 3);
                        } while (!Player[p].Active || Player[p].Is_Dead);

                        Zombie[z].Target = p;
                    }
                }
            }
        }

        /// <summary>
        /// Updates every zombie by state (rising, dying or living) and rebuilds each player's
        /// Target, Closest_Zombie and Follow from the zombies as they stand in this call.
        /// </summary>
        void Zombie_Move()
        {
            for (int n = 0; n < 4; n++)
            {
                // Target holds indices into Zombie and is rebuilt from empty on each call.
                // Closest_Zombie starts at 1280, so any zombie scoring below that replaces it.
                Player[n].Target = new List<int>();
                Player[n].Closest_Zombie = 1280f;
            }

            // Both are per-update counts: the saw check below admits at most four zombies per
            // update, and Number_Zombies_Rising tallies those still rising.
            Circular_Saw_Damage = 0;
            Number_Zombies_Rising = 0;
     
            for (int n = 0; n < Zombie.Count; n++)
            {
                // Splatter_Counter ticks down for zombies in every state, including rising and
                // dying ones.
                if (Zombie[n].Splatter_Counter > 0)
                    Zombie[n].Splatter_Counter--;

                //are we rising?
                if (Zombie[n].Is_Rising)
                {
                    // Rising zombies only dig out of the ground. They do not move, attack, pick up
                    // the coin or enter any player's target list until Rise_Counter reaches 0.
                    if (!Game_Over)
                    {
                        Number_Zombies_Rising++;

                        if (Zombie[n].Rise_Counter > 0)
                            Zombie[n].Rise_Counter--;

                        if(Zombie[n].Rise_Counter == 0)
                            Zombie[n].Is_Rising = false;
                        else
                        {
                            // The stamping area grows from the dirt's centre. i is half the dirt
                            // width when Rise_Counter / Rise_Counter_Max is 0 and 0 when the ratio
                            // is 1, and x and y are picked within i of the centre.
                            float i = MathHelper.Lerp(Zombie[n].Dirt.Width / 2, 0, Zombie[n].Rise_Counter / Zombie[n].Rise_Counter_Max);
                            int x = MyMath.GetRandomInteger((int)(Zombie[n].Dirt.Width / 2 - i), (int)(Zombie[n].Dirt.Width / 2 + i));
                            int y = MyMath.GetRandomInteger((int)(Zombie[n].Dirt.Height / 2 - i), (int)(Zombie[n].Dirt.Height / 2 + i));

                            // Clamping keeps the whole image_wound2 rectangle inside the dirt
                            // texture.
                            x = MathHelper.Clamp(x, 0, Zombie[n].Dirt.Width - image_wound2.Width);
                            y = MathHelper.Clamp(y, 0, Zombie[n].Dirt.Height - image_wound2.Height);

                            for (float m = 0; m < 10; m++)
                                Zombie[n].Dirt.SetData<Color>(0, new Rectangle(x, y, image_wound2.Width, image_wound2.Height), woundColors2, 0, woundColors2.Length);
                        }
                    }
                }
                else if (Zombie[n].Is_Dying)
                {
                    // A dying zombie slides along Death_Direction while Death_Speed, which drops
                    // by 0.1 each update, stays positive. It then stands still, spraying, until
                    // Spray_Distance, also dropping by 0.1, reaches 0.
                    if (Zombie[n].Spray_Distance > 0)
                        Zombie[n].Spray_Distance -= 0.1f;

                    Zombie[n].Death_Speed -= 0.1f;

                    //fade to black
                    Zombie[n].R = (byte)(Zombie[n].Colour.R / 4);
                    // R, G and B hold a quarter of the zombie's colour, the dark end of the spray
                    // colour lerp below.
                    Zombie[n].G = (byte)(Zombie[n].Colour.G / 4);
                    Zombie[n].B = (byte)(Zombie[n].Colour.B / 4);

                    //if death speed is lesser than or equal to 0, don't move, but just spray some blood, count the spray length, and if spray length is 0 or less then add to the corpses and remove the zombie from the zombie array
                    if (Zombie[n].Death_Speed <= 0)
                    {
                        // The zombie becomes a corpse splatter and leaves the list only after both
                        // speed and spray run out, and the step back keeps the next zombie from
                        // being skipped. Target lists built so far hold only indices below n, and
                        // dying zombies are never added, so the removal leaves them valid.
                        if (Zombie[n].Spray_Distance <= 0)
                        {
                            Splatter_Create(n, splatter_type.Corpse);

                            Zombie.RemoveAt(n);
                            n--;
                        }
                        else
                            Blood_Create(Zombie[n].Position, MyMath.GetVector(Zombie[n].Rotation + Zombie[n].Death_Angle + MathHelper.ToRadians(MyMath.GetRandomInteger(-10, 10))), Zombie[n].Spray_Distance, Color.Lerp(new Color(Zombie[n].R, Zombie[n].G, Zombie[n].B, (byte)128), new Color(Zombie[n].Colour.R, Zombie[n].Colour.G, Zombie[n].Colour.B, (byte)128), Zombie[n].Spray_Distance / 8f));
                    }
                    else
                    {  
                        // Spin per update is Death_Speed * Spin_Speed degrees, so spinning slows
                        // as the zombie slows; the Straight style does not spin.
                        Zombie[n].Position += Zombie[n].Death_Direction * Zombie[n].Death_Speed;

                        if (Zombie[n].Death_Style == death_style.Rotate_Right)
                            Zombie[n].Rotation += MathHelper.ToRadians(Zombie[n].Death_Speed * Zombie[n].Spin_Speed);
                        else if (Zombie[n].Death_Style == death_style.Rotate_Left)
                            Zombie[n].Rotation -= MathHelper.ToRadians(Zombie[n].Death_Speed * Zombie[n].Spin_Speed);

                        // Spray colour lerps by Spray_Distance / 8 from the dark tint toward the
                        // full colour: full at 8, halfway at 4, and the quarter tint at 0.
                        // Straight deaths spray at a random fraction of Death_Speed plus 1, while
                        // the others spray at Spray_Distance.
                        if (Zombie[n].Death_Style == death_style.Straight)
                            Blood_Create(Zombie[n].Position, MyMath.GetVector(Zombie[n].Rotation + Zombie[n].Death_Angle + MathHelper.ToRadians(MyMath.GetRandomInteger(-10, 10))), (float)MyMath.GetRandomDouble() * Zombie[n].Death_Speed + 1, Color.Lerp(new Color(Zombie[n].R, Zombie[n].G, Zombie[n].B, (byte)128), new Color(Zombie[n].Colour.R, Zombie[n].Colour.G, Zombie[n].Colour.B, (byte)128), Zombie[n].Spray_Distance / 8f));
                        else
                            Blood_Create(Zombie[n].Position, MyMath.GetVector(Zombie[n].Rotation + Zombie[n].Death_Angle + MathHelper.ToRadians(MyMath.GetRandomInteger(-10, 10))), Zombie[n].Spray_Distance, Color.Lerp(new Color(Zombie[n].R, Zombie[n].G, Zombie[n].B, (byte)128), new Color(Zombie[n].Colour.R, Zombie[n].Colour.G, Zombie[n].Colour.B, (byte)128), Zombie[n].Spray_Distance / 8f));
                    }
                }
                else
                {
                    // Living zombies act only while the game is running.
                    if (!Game_Over)
                    {

                        //escape to screen edge
                        if (Zombie[n].Is_Carrying_Coin)
                            Zombie[n].Direction = Zombie[n].Escape_Direction;
                        else if (Zombie[n].Is_Targeting_Coin)
                            Zombie[n].Direction = MyMath.PointTo(Zombie[n].Position, Coin.Position);
                        else
                        {
                            // A player chaser keeps its heading until Wander, the sum of its step
                            // sizes, reaches Wander_Max, then re-aims at its target player. Each
                            // re-aim cuts Wander_Max by 10% (200, 180, 162), so re-aims come more
                            // often over time.
                            if (Zombie[n].Wander >= Zombie[n].Wander_Max)
                            {
                                Zombie[n].Wander = 0;
                                Zombie[n].Wander_Max *= 0.9f;
                                Zombie[n].Direction = MyMath.PointTo(Zombie[n].Position, Player[Zombie[n].Target].Position);
                            }
                        }

                        float i;

                        // Facing turns toward the heading by at most Turn_Speed degrees per
                        // update, while movement uses Direction directly, so a zombie can move
                        // before it finishes turning.
                        Zombie[n].Rotation_Target = MyMath.GetAngle(Zombie[n].Direction);
                        Zombie[n].Rotation = MyMath.Turn(Zombie[n].Rotation, Zombie[n].Rotation_Target, MathHelper.ToRadians(Zombie[n].Turn_Speed));

                        if (Zombie[n].Chainsaw_Counter > 0)
                            Zombie[n].Chainsaw_Counter--;

                        // While Chainsaw_Counter is nonzero the zombie jitters by up to 2 pixels;
                        // the saw blood below starts from this shaken position.
                        if (Zombie[n].Chainsaw_Counter == 0)
                            Zombie[n].Shake = Vector2.Zero;
                        else
                            Zombie[n].Shake = new Vector2(MyMath.GetRandomInteger(-2, 2), MyMath.GetRandomInteger(-2, 2));

                        // Wait_Counter is set by an attack below. While it is nonzero the zombie
                        // neither moves nor attacks.
                        if (Zombie[n].Wait_Counter == 0)
                        {
                            //move towards position
                            if (Zombie[n].Is_Carrying_Coin)
                                i = 0.5f;
                            else
                                i = Zombie[n].Move_Speed;

                            // Slow_Down_Counter overrides every speed to 0.125, including the coin
                            // carrier's.
                            if (Slow_Down_Counter > 0)
                                i = 0.125f;

                            Zombie[n].Position += Zombie[n].Direction * i;

                            Zombie[n].Wander += i;

                            if (Zombie[n].Is_Carrying_Coin)
                            {
                                // The coin moves by the same step as its carrier.
                                Coin.Position += Zombie[n].Direction * i;

                                // The escape bounds are the area inset 128 pixels horizontally and
                                // 72 vertically, widened by half the coin's size. Once the coin
                                // passes them the game ends, and the return skips the remaining
                                // zombies this update.
                                if (Coin.Position.X < 128 - image_coin.Width / 2 || Coin.Position.X > 1152 + image_coin.Width / 2 || Coin.Position.Y < 72 - image_coin.Height / 2 || Coin.Position.Y > 648 + image_coin.Height / 2)
                                {
                                    Orb_Escaped = true;
                                    Game_Over = true;
                                    Stop_All();
                                    MySoundBank.PlayCue("boo");
                                    return;
                                }
                            }
                        }
                        else
                            Zombie[n].Wait_Counter--;

                        //target closest/closests zombie
                        for (int m = 0; m < 4; m++)
                        {
                            if (Player[m].Active && !Player[m].Is_Dead)
                            {
                                float distance;

                                // Shotgun and chainsaw users prefer the nearest zombie, while
                                // other guns prefer the zombie nearest their range. For example,
                                // with range 300 a zombie at 320 scores 20 and beats one at 250,
                                // which scores 50.
                                if(Player[m].Gun == (int)gun.shotgun || Player[m].Chainsaw_Active)
                                    distance = Vector2.Distance(Zombie[n].Position, Player[m].Position);
                                else
                                    distance = Math.Abs(Vector2.Distance(Zombie[n].Position, Player[m].Position) - Gun_Stats.Range[Player[m].Gun]);

                                //is zombie closest to player?
                                if (!Player[m].Chainsaw_Active)
                                {
                                    // A zombie becomes a target when it overlaps the player's
                                    // sight circle, whose radius is half the zombie width plus
                                    // half the scaled sight width. The list is capped by
                                    // Gun_Stats.Targets for the current gun, but coin carriers are
                                    // added past the cap.
                                    if (Vector2.Distance(Zombie[n].Position, Player[m].Sight_Position) < Zombie[n].Image.Width / 2 + image_sight[m].Width / 2 * Player[m].Sight_Scale)
                                    {
                                        if (Zombie[n].Is_Carrying_Coin || Player[m].Target.Count < Gun_Stats.Targets[Player[m].Gun])
                                            Player[m].Target.Add(n);
                                    }
                                }
                                else
                                {
                                    if (Vector2.Distance(Zombie[n].Position, Player[m].Sight_Position) < Zombie[n].Image.Width / 2 + image_sight[m].Width / 2 * Player[m].Sight_Scale)
                                    {
                                        // With the chainsaw the cap is 10 instead, and coin
                                        // carriers are again added past it.
                                        if (Zombie[n].Is_Carrying_Coin || Player[m].Target.Count < 10) //chainsaw max zombies we can attack at one time
                                            Player[m].Target.Add(n);
                                    }
                                }

                                if (distance < Player[m].Closest_Zombie)
                                {
                                    Player[m].Closest_Zombie = distance;
                                    Player[m].Follow = Zombie[n].Position;
                                }

                                //if a player has targeted a zombie with the coin then make sure to follow that target
                                for (int p = 0; p < Player[m].Target.Count; p++)
                                {
                                    // Any coin carrier in the list overrides the closest-zombie
                                    // Follow point; the stored indices are all at most n, so they
                                    // are valid here.
                                    if (Zombie[Player[m].Target[p]].Is_Carrying_Coin)
                                        Player[m].Follow = Zombie[Player[m].Target[p]].Position;
                                }
                            }
                        }

                        // This check runs after this update's decrement, so a zombie can attack on
                        // the same update its Wait_Counter reaches 0.
                        if (!Zombie[n].Is_Carrying_Coin && Zombie[n].Wait_Counter == 0)
                        {
                            //hit target with bat if target is close and not carrying the coin already
                            if (!Player[Zombie[n].Target].Is_Dead)
                            {
                                // Reach is half the zombie width plus half the player body width.
                                // With 9 entries already in the player's Hits list the zombie
                                // holds off, and a landed hit adds one entry of 60.
                                if (Vector2.Distance(Zombie[n].Position, Player[Zombie[n].Target].Position) < Zombie[n].Image.Width / 2 + image_man_body.Width / 2
                                && Player[Zombie[n].Target].Hits.Count < 9)//block the zombie from hitting if 9 hits are already showing on the player
                                {
                                    Zombie[n].Is_Attacking = true;
                                    Zombie[n].Attack_Forward = true;
                                    Hit_Create(Player[Zombie[n].Target].Position, (hit_type)MyMath.GetRandomInteger(0, 1));
                                    // Wait_Counter_Max sets the pause before this zombie can move
                                    // or strike again.
                                    Zombie[n].Wait_Counter = Zombie[n].Wait_Counter_Max;

                                    //warn the player they've just been hit
                                    Player[Zombie[n].Target].Hit_Counter = Player[Zombie[n].Target].Hit_Counter_Max;
                                    Player[Zombie[n].Target].Hits.Add(60);

                                    // Damage lands only while the player still has life and
                                    // Protection_Counter is 0, and it is halved while the player's
                                    // chainsaw is running.
                                    if (Player[Zombie[n].Target].Life > 0 && Player[Zombie[n].Target].Protection_Counter == 0)
                                    {
                                        if (!Player[Zombie[n].Target].Chainsaw_Active)
                                            Player[Zombie[n].Target].Life -= Zombie[n].Damage;
                                        else
                                            Player[Zombie[n].Target].Life -= Zombie[n].Damage / 2;
                                    }
                                    // Checked after every hit, even one that dealt no damage.
                                    // Unless the player is grenading, reaching 0 life starts
                                    // Minigame_Init and skips the rest of the zombies this update.
                                    if (Player[Zombie[n].Target].Life <= 0 && !Player[Zombie[n].Target].Is_Grenade)
                                    {
                                        Minigame_Init(Zombie[n].Target);
                                        return;//exit out of this function immediately
                                    }
                                }
                            }
                        }

                        //animate zombies bat
                        Zombie_Attack(n);

                        // A zombie can pick up the coin only while the coin is neither centring
                        // nor carried, and only if it targets the coin and touches it.
                        if (!Coin.Is_Centering)
                        {
                            //pick up the coin if this zombie is close enough and is targeting it
                            if (!Coin.Is_Being_Carried)
                            {
                                if (Zombie[n].Is_Targeting_Coin)
                                {
                                    if (Vector2.Distance(Zombie[n].Position, Coin.Position) < Zombie[n].Image.Width / 2 + image_coin.Width / 2)
                                    {
                                        Protect_Say = 0;

                                        Zombie[n].Is_Carrying_Coin = true;
                                        Coin.Is_Being_Carried = true;

                                        // The carrier flees along a random direction fixed here,
                                        // which becomes its Direction on later updates while it
                                        // carries the coin.
                                        Zombie[n].Escape_Direction = MyMath.GetVector(MathHelper.ToRadians(MyMath.GetRandomInteger(0, 359)));
                                    }
                                }
                            }
                        }

                        //Burn?
                        for (int m = 0; m < 4; m++)
                        {
                            // Any player's active mine that overlaps the zombie kills it, credits
                            // that player one point, and marks it burned so its corpse uses
                            // image_burn.
                            if (Player[m].Mine_Counter > 0 && Vector2.Distance(Zombie[n].Position, Player[m].Mine_Position) < Zombie[n].Image.Width / 2 + image_mine.Width / 2)
                            {
                                Update_Score_Display(m, 1);

                                Zombie_Init_Death(n, Player[m].Mine_Position);

                                // d is the angle from the mine to the zombie in degrees. 25 drops
                                // fan out over 45 degrees either side of it: 12 on each side plus
                                // one straight along it.
                                Vector2 v = MyMath.PointTo(Player[m].Mine_Position, Zombie[n].Position);
                                float d = MathHelper.ToDegrees(MyMath.GetAngle(v));

                                for (int p = 0; p < 12; p++)
                                    Blood_Create(Zombie[n].Position, MyMath.GetVector(MathHelper.ToRadians(MyMath.GetRandomInteger((int)(d - 45f), (int)d))), (float)MyMath.GetRandomDouble() * Blood_Max_Speed + 1, new Color(Zombie[n].Colour.R, Zombie[n].Colour.G, Zombie[n].Colour.B, (byte)128));
                                
                                Blood_Create(Zombie[n].Position, MyMath.GetVector(MathHelper.ToRadians(d)), (float)MyMath.GetRandomDouble() * Blood_Max_Speed + 1, new Color(Zombie[n].Colour.R, Zombie[n].Colour.G, Zombie[n].Colour.B, (byte)128));
                                
                                for (int p = 0; p < 12; p++)
                                    Blood_Create(Zombie[n].Position, MyMath.GetVector(MathHelper.ToRadians(MyMath.GetRandomInteger((int)d, (int)(d + 45f)))), (float)MyMath.GetRandomDouble() * Blood_Max_Speed + 1, new Color(Zombie[n].Colour.R, Zombie[n].Colour.G, Zombie[n].Colour.B, (byte)128));
                                
                                Zombie[n].Is_Burned = true;
                                // The explosion is placed around the mine position in a random
                                // direction.
                                Boom_Create(Player[m].Mine_Position + MyMath.GetVector(MathHelper.ToRadians(MyMath.GetRandomInteger(0, 359))) * MyMath.Lerp(0, image_mine.Width / 2));
                            }
                        }

                        // While the coin is centring it acts as the flying saw. Its hit radius
                        // shrinks with Saw.Scale_Counter, from the full half-width at 0 to nothing
                        // at Scale_Counter_Max.
                        if (Coin.Is_Centering)
                        {
                            //hit circular saw as it flies, and splatter blood on it
                            if (Vector2.Distance(Coin.Position, Zombie[n].Position) < Zombie[n].Image.Width / 2 + image_saw.Width / 2 * MathHelper.Lerp(1f, 0f, Saw.Scale_Counter / Saw.Scale_Counter_Max))
                            {
                                // Circular_Saw_Damage counts overlapping zombies across this
                                // update. Only counts 1 to 4 take damage, so a fifth or later
                                // zombie passes through unharmed.
                                Circular_Saw_Damage++;

                                if (Circular_Saw_Damage < 5)//only allow fewer than 5 zombies to attack one saw
                                {
                                    // Each damaging overlap costs 5 life per update.
                                    Zombie[n].Life -= 5;

                                    Zombie_Splatter_Init(Coin.Position, n);

                                    if (Zombie[n].Life <= 0)
                                    {
                                        Update_Score_Display(Coin.Player, 1);
                                        
                                        Zombie_Init_Death(n, Coin.Position);
                                        
                                    }
                                    else
                                    {
                                        Vector2 v = MyMath.PointTo(Coin.Position, Zombie[n].Position);
                                        float d = MathHelper.ToDegrees(MyMath.GetAngle(v));

                                        // Blood sprays away from the saw within 45 degrees either
                                        // side, starting from the shaken position.
                                        Blood_Create(Zombie[n].Position + Zombie[n].Shake, MyMath.GetVector(MathHelper.ToRadians(MyMath.GetRandomInteger((int)(d - 45f), (int)(d + 45f)))), (float)MyMath.GetRandomDouble() * Blood_Max_Speed + 1, new Color(Zombie[n].Colour.R, Zombie[n].Colour.G, Zombie[n].Colour.B, (byte)128));

                                        //add wound
                                        int xw = MyMath.GetRandomInteger(0, Zombie[n].Image.Width - image_wound.Width - 10);
                                        // Paints a wound into this zombie's own texture: 30 stamps
                                        // of image_wound at random points in a 10 by 10 area. The
                                        // area's origin stays 10 pixels short of the right and
                                        // bottom edges so every stamp fits.
                                        int yw = MyMath.GetRandomInteger(0, Zombie[n].Image.Height - image_wound.Height - 10);
                                        for (int m = 0; m < 30; m++)
                                            Zombie[n].Image.SetData<Color>(0, new Rectangle(MyMath.GetRandomInteger(xw, xw + 10), MyMath.GetRandomInteger(yw, yw + 10), image_wound.Width, image_wound.Height), woundColors, 0, woundColors.Length);

                                        // The hit sound plays only when Saw.Hit_Sound_Counter is 0
                                        // and then resets it to its maximum, so overlapping hits
                                        // do not restart the cue on every update.
                                        if (Saw.Hit_Sound_Counter == 0)
                                        {
                                            MySoundBank.PlayCue("hit");

                                            Saw.Hit_Sound_Counter = Saw.Hit_Sound_Counter_Max;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }



        
    }
}
