/*
 * Runs the start-up flow. Load counts down Load_Wait, then loads every texture, font and pixel
 * array, builds the blood render target and fades to the splash screen. Splash_Nav and Splash_Draw
 * play a timed intro, then hand over to the title, which Init_Title sets up. Title_Nav takes the
 * player from Press Start to the main menu, and from there to other states through FadeTo.
 * Init_Level resets all per-round state before play begins. The title and high-score screens share
 * the Skull positions and the Back_Pressed latch.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Boom_Chick_Chick
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        void Load()
        {
            // Load_Wait counts down once per call and never goes below zero, so assets load only
            // after that many calls have passed.
            if (Load_Wait > 0) Load_Wait--;
            // Every asset is loaded in one call. Once Load_Wait is zero, any later call runs this
            // block again.
            if (Load_Wait == 0)
            {
                Font_Large = Content.Load<SpriteFont>("Font_Large");

                image_sdg_bar = Content.Load<Texture2D>("MIROVIA/mirovia_bar");
                image_sdg_back = Content.Load<Texture2D>("MIROVIA/mirovia_back");
                image_sdg_arrow = Content.Load<Texture2D>("MIROVIA/mirovia_arrow");
                image_sdg_controls = Content.Load<Texture2D>("MIROVIA/mirovia_controls");

                image_sdg_coin = Content.Load<Texture2D>("MIROVIA/mirovia_coin");
                image_sdg_logo = Content.Load<Texture2D>("MIROVIA/mirovia_logo");
                image_help = Content.Load<Texture2D>("help");
                image_box = Content.Load<Texture2D>("box");
                image_control_a = Content.Load<Texture2D>("control_a");
                image_control_b = Content.Load<Texture2D>("control_b");
                image_control_x = Content.Load<Texture2D>("control_x");
                image_control_y = Content.Load<Texture2D>("control_y");
                image_control_lb = Content.Load<Texture2D>("control_lb");
                image_control_back = Content.Load<Texture2D>("back");
                image_man_body = Content.Load<Texture2D>("man_body");
                image_man_feet = Content.Load<Texture2D>("man_feet");
                image_man_head = Content.Load<Texture2D>("man_head");
                image_grenade_body = Content.Load<Texture2D>("grenade_body");
                image_grenade_feet = Content.Load<Texture2D>("grenade_feet");
                image_grenade_head = Content.Load<Texture2D>("grenade_head");
                image_grenade_head_2 = Content.Load<Texture2D>("grenade_head_2");
                image_grenade_hand = Content.Load<Texture2D>("grenade_hand");
                image_grenade_hand_nopin = Content.Load<Texture2D>("grenade_hand_nopin");
                image_grenade_icon = Content.Load<Texture2D>("grenade_icon");
                image_grenade_icon_back = Content.Load<Texture2D>("grenade_icon_back");
                image_ground = Content.Load<Texture2D>("ground");
                image_blood_drop = Content.Load<Texture2D>("blood_drop");
                image_flash = Content.Load<Texture2D>("flash");
                image_wound = Content.Load<Texture2D>("wound");
                image_wound2 = Content.Load<Texture2D>("wound2");
                image_bite = Content.Load<Texture2D>("bite");
                image_scratch = Content.Load<Texture2D>("scratch");
                image_coin = Content.Load<Texture2D>("idol");
                image_game_over = Content.Load<Texture2D>("game_over");

                image_title_boom = Content.Load<Texture2D>("title_boom");
                image_title_chick = Content.Load<Texture2D>("title_chick");
                image_vector2games = Content.Load<Texture2D>("cyroren");

                image_chainsaw = Content.Load<Texture2D>("chainsaw");
                image_saw = Content.Load<Texture2D>("saw");
                image_health = Content.Load<Texture2D>("health");

                image_specials = Content.Load<Texture2D>("specials");
                image_specials2 = Content.Load<Texture2D>("specials2");
                image_mine = Content.Load<Texture2D>("mine");

                image_cont = Content.Load<Texture2D>("cont");
                image_skull_center = Content.Load<Texture2D>("skull_center");
                image_skull_side = Content.Load<Texture2D>("skull_side");

                image_controls = Content.Load<Texture2D>("controls");
                image_burn = Content.Load<Texture2D>("burn");

                image_tombstone = Content.Load<Texture2D>("tombstone");

                image_sdg_bar = Content.Load<Texture2D>("mirovia_bar");

                image_highscores = Content.Load<Texture2D>("highscores");

                image_power_rapidfire = Content.Load<Texture2D>("power_rapidfire");
                image_power_speedrun = Content.Load<Texture2D>("power_speedrun");
                image_power_buytime = Content.Load<Texture2D>("power_buytime");
                image_power_protection = Content.Load<Texture2D>("power_protection");
                image_power_slowdown = Content.Load<Texture2D>("power_slowdown");

                image_minigame_a = Content.Load<Texture2D>("minigame_a");
                image_minigame_bar = Content.Load<Texture2D>("minigame_bar");
                image_minigame_arrows = Content.Load<Texture2D>("minigame_arrows");

                image_powerup = Content.Load<Texture2D>("powerup");

                image_warning = Content.Load<Texture2D>("warning");

                image_glow = Content.Load<Texture2D>("glow");

                image_splatter = Content.Load<Texture2D>("splatter");

                image_menu_pointer = Content.Load<Texture2D>("menu_pointer");

                image_credits = Content.Load<Texture2D>("credits");

                image_rrlogo = Content.Load<Texture2D>("rrlogo");

                image_help_arrow = Content.Load<Texture2D>("help_arrow");

                image_lock = Content.Load<Texture2D>("lock");

                image_dying = Content.Load<Texture2D>("dying");

                image_powerup_x = Content.Load<Texture2D>("powerup_x");

                // Each array's length sets how many numbered assets are read, so an array longer
                // than the set of files on disk makes Content.Load throw.
                for (int i = 0; i < image_covers.Length; i++)
                    image_covers[i] = Content.Load<Texture2D>("MIROVIA/cover (" + i + ")");

                // The file name comes from the gun enum's name for each index, so the enum order
                // must match the gun asset names.
                for (int i = 0; i < image_gun.Length; i++)
                    image_gun[i] = Content.Load<Texture2D>("gun_" + (gun)i);
                for (int i = 0; i < image_sight.Length; i++)
                    image_sight[i] = Content.Load<Texture2D>("sight" + i);

                for (int i = 0; i < image_blood_splats.Length; i++)
                    image_blood_splats[i] = Content.Load<Texture2D>("splat" + i);
                for (int i = 0; i < image_flesh.Length; i++)
                    image_flesh[i] = Content.Load<Texture2D>("flesh" + i);
                for (int i = 0; i < image_zombie.Length; i++)
                    image_zombie[i] = Content.Load<Texture2D>("zombie" + i);

                // Builds a four-digit, zero-padded frame number after "boom". For i = 0, n2 is
                // "1", one zero is dropped and "1" is added, giving "boom0001". For i = 11 it
                // gives "boom0012".
                for (int i = 0; i < image_boom.Length; i++)
                {
                    string BS = "boom0000"; // 000(1) format
                    string n2 = (i + 1).ToString(); // The end number
                    BS = BS.Remove(BS.Length - n2.Length, n2.Length);
                    BS += n2;
                    image_boom[i] = Content.Load<Texture2D>("boom/" + BS);
                }

                // A full-screen 1280x720 target. PreserveContents keeps what was drawn earlier
                // when the target is switched away and back, so blood can build up across frames.
                bloodTarget = new RenderTarget2D(GraphicsDevice, 1280, 720, false,
                    graphics.PreferredBackBufferFormat, DepthFormat.None, 0, RenderTargetUsage.PreserveContents);

                // GetData fills the whole array, so it must hold exactly width × height colours.
                // These copies let the wound textures' pixels be read on the CPU.
                int size = image_wound.Width * image_wound.Height;
                woundColors = new Color[size];
                image_wound.GetData(woundColors);

                size = image_wound2.Width * image_wound2.Height;
                woundColors2 = new Color[size];
                image_wound2.GetData(woundColors2);

                // Score slots must exist before the splash fades to the title.
                Init_Game();
                FadeTo(state.Splash);
            }
        }

        /// <summary>
        /// Gives every score slot a fresh object, in both the live table and the save-data table at
        /// the same index. savegamedata.Score must therefore be at least as long as Score.
        /// </summary>
        void Init_Game()
        {
            // Init score
            for (int i = 0; i < Score.Length; i++)
            {
                Score[i] = new score();
                savegamedata.Score[i] = new score();
            }
        }

        /// <summary>
        /// Puts the title screen back to its start each time it is entered: first menu item, full
        /// sound volume, skull start and target positions, and a fresh playlist. The title cue
        /// starts only if it isn't already playing, so music carried over from the splash keeps
        /// going without a restart.
        /// </summary>
        void Init_Title()
        {
            Menu_Selection = 0;
            if (Music_Is_On) Volume_Music.SetVolume(1f);
            Volume_FX.SetVolume(1f);
            FX_Volume = 1f;

            // Start positions. Title_Nav eases each skull from here towards its target below.
            Skull.Skull_Center_Position = new Vector2(640, 300);
            Skull.Skull_Left_Position = new Vector2(200, 360);
            Skull.Skull_Right_Position = new Vector2(1080, 360);

            Skull.Skull_Center_Target_Position = new Vector2(640, 400);
            Skull.Skull_Left_Target_Position = new Vector2(100, 460);
            Skull.Skull_Right_Target_Position = new Vector2(1180, 460);

            Title_Counter = 0;

            Create_Playlist();
            // Starts the "BOOM" shake countdown. Title_Nav lowers it by one each frame.
            Boom_Shake = Boom_Shake_Max;
            if (!Title_Music.IsPlaying)
            {
                Title_Music = MySoundBank.GetCue("title");
                Title_Music.Play();
            }

            State = state.Title;
        }

        /// <summary>
        /// Resets everything that belongs to one round before play. It clears effect and enemy
        /// lists, sets per-difficulty rules, sets up active players and restarts the stream timers,
        /// then switches to Play.
        /// </summary>
        void Init_Level()
        {
            Minigame.Active = false;
            // Puts the minigame panel half its arrow height below the bottom of the 720-pixel
            // screen, so it starts hidden. Its target equals its position, so it doesn't move
            // until a new target is set.
            Minigame.Y = 720 + image_minigame_arrows.Height / 2;
            Minigame.Target_Y = Minigame.Y;

            Protect_Minimum = 1800;
            Slow_Down_Counter = 0;
            Border_Blink = 0;

            // Above difficulty 1 the protection warning is turned off.
            if (Stream.Difficulty > 1) Warning_Protect = false; else Warning_Protect = true;

            // Damage grows with difficulty: at difficulty 2, zombies deal 5.
            Zombie_Damage = Stream.Difficulty + 3;

            Player_Is_Grenading = false;
            Orb_Escaped = false;
            Highscore_Entered = false;

            Pause = false;
            Saw.Scale_Counter = Saw.Scale_Counter_Max;

            Coin.Is_Centering = false;

            GO_Timer = GO_Timer_Max;
            Game_Over = false;
            Game_Over_Confirmed = false;

            Draw_To_Blood_Layer = true;
            ReDraw_Ground = true;

            Coin = new PowerOrb();
            Help = new HelpOverlay();
            // Above difficulty 1, all help is shown straight away through Help_Show_All.
            if (Stream.Difficulty > 1)
                Help_Show_All();
            Splatter = new List<splatter>();
            Blood_Drops = new List<blood>();
            Flash = new List<flash>();
            Hit = new List<HitEffect>();
            Boom = new List<Explosion>();
            Fadeout = new List<fadeout>();

            Zombie = new List<zombie>();
            Powerup = new List<powerup>();
            Text = new List<FloatingText>();
            Number_Alive = 0;
            // Only active players are set up, but the score display is refreshed for all four
            // slots. Each specials panel is placed just above the top edge, with a matching
            // target, so it stays hidden.
            for (int i = 0; i < 4; i++)
            {
                if (Player[i].Active) Player_Init(i);
                Update_Score_Display(i, Player[i].Score);
                Player[i].Special_Y = -image_specials.Height;
                Player[i].Special_Target_Y = Player[i].Special_Y;
            }

            Stream.Master_Time = 0;
            Stream.Change_Zombie_Type_Timer = 0;
            Stream.Zombie_To_Create = 0;
            // Called after the stream counters are zeroed, so the zombie release counter is worked
            // out from a fresh stream.
            Zombie_Find_Release_Counter();

            MySoundBank.PlayCue("trigger");

            State = state.Play;
        }

        /// <summary>
        /// Moves through three stages, counting frames in each. Stage 0 lasts 55 frames and starts
        /// the title music on its first frame. Stage 1 lasts 10 frames, while the second logo fades
        /// in, and ends with the "rr" cue. Stage 2 holds for 165 frames and then fades to the
        /// title.
        /// </summary>
        void Splash_Nav()
        {
            // For anybody browsing the code
            // beware this 55,10,165 frame count thingy
            // It looks awkward but it works

            if (Splash_Stage == 0)
            {
                Splash_Counter++;
                if (Splash_Counter == 1)
                    Title_Music.Play();
                if (Splash_Counter == 55)
                {
                    Splash_Counter = 0;
                    Splash_Stage = 1;
                }
            }
            else if (Splash_Stage == 1)
            {
                Splash_Counter++;
                if (Splash_Counter == 10)
                {
                    Splash_Counter = 0;
                    Splash_Stage = 2;

                    MySoundBank.PlayCue("rr");
                }
            }
            // This is a plain if, not else-if, so the frame that enters stage 2 also counts its
            // first stage-2 frame.
            if (Splash_Stage == 2)
            {
                Splash_Counter++;
                if (Splash_Counter == 165)
                    FadeTo(state.Title);
            }
        }
        /// <summary>
        /// The first logo, with its spinning coin, and "AND" are always drawn. The coin turns by
        /// SDG_Coin degrees, which this file doesn't change.
        /// </summary>
        void Splash_Draw()
        {
            spriteBatch.Draw(image_sdg_coin, new Vector2(640, 200), null, Color.White, MathHelper.ToRadians(SDG_Coin), new Vector2(image_sdg_coin.Width / 2, image_sdg_coin.Height / 2), 1f, SpriteEffects.None, 0);
            spriteBatch.Draw(image_sdg_logo, new Vector2(640, 200), null, Color.White, 0, new Vector2(image_sdg_logo.Width / 2, image_sdg_logo.Height / 2), 1f, SpriteEffects.None, 0);
            spriteBatch.DrawString(Font, "AND", new Vector2(640, 275), Color.White, 0, new Vector2(Font.MeasureString("AND").X / 2, Font.MeasureString("0").Y / 2), 0.75f, SpriteEffects.None, 0);

            // Over the 10 frames of stage 1, the logo's alpha goes from 0 to 255 and its scale
            // from 4 down to 1. At counter 5, alpha is (int)127.5 = 127 and scale is 2.5.
            if (Splash_Stage == 1)
                spriteBatch.Draw(image_rrlogo, new Vector2(640, 400), null, new Color(255, 255, 255, (int)MathHelper.Lerp(0, 255, (float)Splash_Counter / 10)), 0, new Vector2(image_rrlogo.Width / 2, image_rrlogo.Height / 2), MathHelper.Lerp(4, 1, (float)Splash_Counter / 10), SpriteEffects.None, 0);
            // From stage 2 on, the logo stays at full size and opacity, with the caption lines
            // below it.
            if (Splash_Stage > 1)
            {
                spriteBatch.Draw(image_rrlogo, new Vector2(640, 400), null, Color.White, 0, new Vector2(image_rrlogo.Width / 2, image_rrlogo.Height / 2), 1f, SpriteEffects.None, 0);
                spriteBatch.DrawString(Font, "BRAVELIO RECORDS", new Vector2(640, 525), Color.Red, 0, new Vector2(Font.MeasureString("BRAVELIO RECORDS").X / 2, Font.MeasureString("0").Y / 2), 1f, SpriteEffects.None, 0);
                spriteBatch.DrawString(Font, "PRESENTS", new Vector2(640, 575), Color.White, 0, new Vector2(Font.MeasureString("PRESENTS").X / 2, Font.MeasureString("0").Y / 2), 0.75f, SpriteEffects.None, 0);
            }
        }

        /// <summary>
        /// Has two phases. While Press_Start is true, any pad can press Start to become
        /// Primary_Pad, or press Back to quit. After that, the main menu takes input only from
        /// Primary_Pad, and only once sign-in and data loading are done and no save is pending. The
        /// pulse, title timer, skull easing and shake run every frame in either phase.
        /// </summary>
        void Title_Nav()
        {
            if (Press_Start)
            {
                // If back is pressed, don't allow the next pad
                if (GamePad.GetState(PlayerIndex.One).Buttons.Back == ButtonState.Pressed ||
                    GamePad.GetState(PlayerIndex.Two).Buttons.Back == ButtonState.Pressed ||
                    GamePad.GetState(PlayerIndex.Three).Buttons.Back == ButtonState.Pressed ||
                    GamePad.GetState(PlayerIndex.Four).Buttons.Back == ButtonState.Pressed)
                { } else Back_Pressed = false;

                // Back_Pressed is set when Back returns to this screen. It stays set until every
                // pad has let go of Back, so the same held press can't also quit the game.
                if (!Back_Pressed)
                {
                    for (int i = 0; i < 4; i++)
                    {
                        Control = GamePad.GetState((PlayerIndex)i);

                        if (Control.Buttons.Start == ButtonState.Pressed)
                        {
                            Signed_In = false;
                            DataLoaded = false;
                            StorageDeviceSelected = false;
                            // Clearing these flags hides the menu until sign-in and data loading
                            // set them again for the new Primary_Pad.
                            Press_Start = false;
                            Primary_Pad = i;

                            MySoundBank.PlayCue("click");
                            // The break stops the lower pads from being checked, so the first pad
                            // found pressing Start wins.
                            break;
                        }
                        if (Control.Buttons.Back == ButtonState.Pressed)
                            Exit();
                    }
                }
            }
            else if (Signed_In && DataLoaded && SaveGameRequested == 0)
            {
                Control = GamePad.GetState((PlayerIndex)Primary_Pad);
                // Move_Pressed makes each stick or D-pad push move the menu by one step. It is
                // released only when both D-pad directions are up and the stick Y is exactly zero.
                if (Control.DPad.Down == ButtonState.Released && Control.DPad.Up == ButtonState.Released &&
                    Control.ThumbSticks.Left.Y == 0) Move_Pressed = false;
                if (Control.Buttons.A == ButtonState.Released)
                    A_Pressed = false;

                if (Control.DPad.Down == ButtonState.Pressed || Control.ThumbSticks.Left.Y < 0)
                {
                    if (!Move_Pressed)
                    {
                        // Trial mode has seven items (0–6), so item 6 is only reachable in trial.
                        // The full game has six (0–5). Going past the last item wraps to 0.
                        Menu_Selection++;
                        if ((Guide.IsTrialMode && Menu_Selection == 7) ||
                            (!Guide.IsTrialMode && Menu_Selection == 6))
                            Menu_Selection = 0;
                        MySoundBank.PlayCue("nav");
                        Move_Pressed = true;
                    }
                }
                else if (Control.DPad.Up == ButtonState.Pressed || Control.ThumbSticks.Left.Y > 0)
                {
                    if (!Move_Pressed)
                    {
                        Menu_Selection--;
                        // Going up from item 0 wraps to the last item: 6 in trial, 5 otherwise.
                        if (Menu_Selection == -1)
                        {
                            if (Guide.IsTrialMode)
                                Menu_Selection = 6;
                            else Menu_Selection = 5;
                        }
                        MySoundBank.PlayCue("nav");
                        Move_Pressed = true;
                    }
                }
                else if (Control.Buttons.A == ButtonState.Pressed)
                {
                    // A_Pressed makes a held A trigger only once. It clears when A is released.
                    if (!A_Pressed)
                    {
                        if (Menu_Selection == 0)
                            FadeTo(state.Select);
                        else if (Menu_Selection == 1)
                            FadeTo(state.Help);
                        else if (Menu_Selection == 2)
                            FadeTo(state.Highscores);
                        else if (Menu_Selection == 3)
                        {
                            // Item 3 switches music on or off at once with no state change.
                            // Music_Is_On is also read by Init_Title.
                            if (Music_Is_On)
                            {
                                Music_Is_On = false;
                                Volume_Music.SetVolume(0f);
                            }
                            else
                            {
                                Music_Is_On = true;
                                Volume_Music.SetVolume(1f);
                            }
                        }
                        else if (Menu_Selection == 4)
                            FadeTo(state.Credits);
                        else if (Menu_Selection == 5)
                            FadeTo(state.Zoom);
                        else if (Menu_Selection == 6)
                        {
                            // Item 6 opens the marketplace only if the primary pad's gamer is
                            // signed in, online, and allowed to buy content. In any other case it
                            // shows a message box.
                            if (Gamer.SignedInGamers[(PlayerIndex)Primary_Pad] != null &&
                                Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].IsSignedInToLive &&
                                Gamer.SignedInGamers[(PlayerIndex)Primary_Pad].Privileges.AllowPurchaseContent)
                            {
                                Menu_Selection = 0;
                                MySoundBank.PlayCue("click");
                                Guide.ShowMarketplace((PlayerIndex)Primary_Pad);
                            }
                            else
                            {
                                Error_Call((PlayerIndex)Primary_Pad, "MESSAGE FOR PLAYER " + (Primary_Pad + 1), "A signed in gamer profile is required to unlock the full game.  A LIVE profile is also required.  There are no profiles currently signed in, or the profile is not signed in to LIVE.", new List<string> { "Ok" }, MessageBoxIcon.Alert);
                            }
                        }
                        MySoundBank.PlayCue("click");

                        A_Pressed = true;
                    }
                }
                else if (Control.Buttons.Back == ButtonState.Pressed)
                {
                    // Back returns to Press Start and sets the latch, so the released-Back check
                    // above must pass before any pad is read again.
                    Press_Start = true;
                    MySoundBank.PlayCue("click");
                    Back_Pressed = true;
                }
            }

            // Pulse stays in [0, 2π). Title_Draw uses its sine to scale "PRESS START" between 0.70
            // and 0.80.
            Pulse += 0.1f;
            if (Pulse >= MathHelper.TwoPi) Pulse -= MathHelper.TwoPi;

            // Title_Counter stops at 45. That cap keeps the second title image in Title_Draw
            // (shown when > 44) on screen.
            if (Title_Counter < 45) Title_Counter++;
            if (Title_Counter == 1) MySoundBank.PlayCue("shot_gun");

            // Each skull moves 1/500 of its remaining distance per frame. The centre skull, 100
            // pixels from its target, first moves 0.2 pixels, and each later step is smaller.
            Skull.Skull_Center_Position += (Skull.Skull_Center_Target_Position - Skull.Skull_Center_Position) / 500f;
            Skull.Skull_Left_Position += (Skull.Skull_Left_Target_Position - Skull.Skull_Left_Position) / 500f;
            Skull.Skull_Right_Position += (Skull.Skull_Right_Target_Position - Skull.Skull_Right_Position) / 500f;

            if (Boom_Shake > 0) Boom_Shake--;
        }

        /// <summary>
        /// Draws the skulls first and the text and title art over them, so draw order sets
        /// layering. The Press Start prompt, the main menu and the Back label follow the same phase
        /// flags as Title_Nav.
        /// </summary>
        void Title_Draw()
        {
            // A dim copy of the centre skull at double scale, drawn at half the centre skull's Y,
            // acts as a backdrop behind the side skulls.
            spriteBatch.Draw(image_skull_center, new Vector2(Skull.Skull_Center_Position.X, Skull.Skull_Center_Position.Y / 2), null, new Color(48, 0, 0), 0, new Vector2(image_skull_center.Width / 2, image_skull_center.Height / 2), 2.0f, SpriteEffects.None, 0);
            spriteBatch.Draw(image_skull_side, Skull.Skull_Left_Position, null, new Color(64, 0, 0), 0, new Vector2(image_skull_side.Width / 2, image_skull_side.Height / 2), 1f, SpriteEffects.None, 0);
            spriteBatch.Draw(image_skull_side, Skull.Skull_Right_Position, null, new Color(64, 0, 0), 0, new Vector2(image_skull_side.Width / 2, image_skull_side.Height / 2), 1f, SpriteEffects.FlipHorizontally, 0);
            spriteBatch.Draw(image_skull_center, Skull.Skull_Center_Position, null, new Color(80, 0, 0), 0, new Vector2(image_skull_center.Width / 2, image_skull_center.Height / 2), 1f, SpriteEffects.None, 0);

            if (Press_Start)
                spriteBatch.DrawString(Font, "PRESS START", new Vector2(640, 395), Color.White, 0, new Vector2(Font.MeasureString("PRESS START").X / 2, Font.MeasureString("0").Y / 2), 0.75f + (float)Math.Sin(Pulse) / 20, SpriteEffects.None, 0);
            else if (Signed_In && DataLoaded && SaveGameRequested == 0)
                Draw_Main_Menu();

            // The Back button icon sits at the left. Its label says what Back does in the current
            // phase: exit at Press Start, and a return to Press Start (shown as "NEW PROFILE")
            // from the menu.
            spriteBatch.Draw(image_control_back, new Vector2(128, 648 - image_control_back.Height / 2), null, Color.White, 0, new Vector2(0, image_control_back.Height / 2), 1, SpriteEffects.None, 0);
            if (Press_Start)
                spriteBatch.DrawString(Font, "EXIT", new Vector2(128 + image_control_back.Width + 5, 648 - image_control_back.Height / 2 + 2), Text_Color, 0, new Vector2(0, Font.MeasureString("0").Y / 2), 0.75f, SpriteEffects.None, 0);
            else
                spriteBatch.DrawString(Font, "NEW PROFILE", new Vector2(128 + image_control_back.Width + 5, 648 - image_control_back.Height / 2 + 2), Text_Color, 0, new Vector2(0, Font.MeasureString("0").Y / 2), 0.75f, SpriteEffects.None, 0);

            if (Title_Counter > 1)
            {
                // While Boom_Shake is above zero, each frame moves "BOOM" by a random offset of up
                // to 3 pixels on each axis.
                if (Boom_Shake > 0) spriteBatch.Draw(image_title_boom, new Vector2(640, 125) + new Vector2(MyMath.GetRandomInteger(-3, 3), MyMath.GetRandomInteger(-3, 3)), null, Color.White, 0, new Vector2(image_title_boom.Width / 2, 0), 1, SpriteEffects.None, 0);
                else
                    spriteBatch.Draw(image_title_boom, new Vector2(640, 125), null, Color.White, 0, new Vector2(image_title_boom.Width / 2, 0), 1, SpriteEffects.None, 0);
            }

            // The first copy of the second word appears after 30 frames, lined up with the left
            // edge of "BOOM". The second appears after 44 frames, lined up with its right edge, 5
            // pixels below.
            if (Title_Counter > 30)
                spriteBatch.Draw(image_title_chick, new Vector2(640 - (image_title_boom.Width / 2), 125 + image_title_boom.Height + 5), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
            if (Title_Counter > 44)
                spriteBatch.Draw(image_title_chick, new Vector2(640 + (image_title_boom.Width / 2) - image_title_chick.Width, 125 + image_title_boom.Height + 5), null, Color.White, 0, Vector2.Zero, 1, SpriteEffects.None, 0);

        }

        /// <summary>
        /// Only Primary_Pad can leave this screen, and only while no save is pending. It keeps
        /// easing the skulls the same way as the title, so their positions carry over smoothly when
        /// going back.
        /// </summary>
        void Highscores_Nav()
        {
            Control = GamePad.GetState((PlayerIndex)Primary_Pad);

            if (SaveGameRequested == 0 && Control.Buttons.Back == ButtonState.Pressed)
            {
                FadeTo(state.Title); MySoundBank.PlayCue("click");
                // Sets the same Back latch that the Press Start phase of Title_Nav checks before
                // it reads input.
                Back_Pressed = true;
            }

            Skull.Skull_Center_Position += (Skull.Skull_Center_Target_Position - Skull.Skull_Center_Position) / 500f;
            Skull.Skull_Left_Position += (Skull.Skull_Left_Target_Position - Skull.Skull_Left_Position) / 500f;
            Skull.Skull_Right_Position += (Skull.Skull_Right_Target_Position - Skull.Skull_Right_Position) / 500f;
        }
    }
}
