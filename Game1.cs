/*
 * Runs the game's main loop, a frame-by-frame state machine for the XNA framework. The constructor
 * requests a 1280x720 back buffer, and Initialize opens the XACT audio engine, banks and cues.
 * Update hands input each frame to the handler for the current state, but only when no error is
 * showing, the Guide is closed and no fade is running; it also counts down pending saves and
 * pauses play when the Guide opens. Draw keeps a render target onto which blood splatters are
 * baked permanently, draws the floor from it during play, and draws the current state's screen in
 * one shared sprite batch. It then adds the saving or loading overlays and the black fade on top.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.Storage;

namespace Boom_Chick_Chick
{
    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
		GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        GamePadState Control;

        /// <summary>
        /// Starts in Load; both Update and Draw pick their per-state method from this value, and
        /// any state without its own branch falls through to the Play handlers.
        /// </summary>
        state State = state.Load;
        state TargetState;

        /// <summary>
        /// While Error.Show is true, Update calls Error_Show and skips all state navigation and
        /// save handling.
        /// </summary>
        error Error = new error ();

        SpriteFont Font;
        SpriteFont Font_Large;

        bool Uses_Data = true;
        bool DataLoaded;
        bool New_Highscore;
        bool Highscore_Entered;
        bool Signed_In;
        StorageDevice storagedevice;
        bool StorageDeviceSelected = false;
        IAsyncResult iasyncresult;
        IAsyncResult Keyboard_Result;
        FileStream filestream;
        StorageContainer container;
        SaveGameData savegamedata = new SaveGameData();
        /// <summary>
        /// A frame countdown rather than a flag: Update calls SaveData only when the value is
        /// exactly 1, then decrements it. Set to 3, it becomes 2, then 1, and on the third counted
        /// frame SaveData runs and it reaches 0. Frames count only while navigation runs, and Draw
        /// shows the SAVING box while it is above zero.
        /// </summary>
        int SaveGameRequested;
        int Player_To_Enter_Name;
        string File_Name = "BCC_Save";
        string Primary_Player_Name;

        AudioCategory Volume_FX;
        AudioCategory Volume_Music;

        AudioEngine MyAudioEngine;
        WaveBank MyWaveBank;
        SoundBank MySoundBank;

        /// <summary>
        /// Cue names in the sound bank; Initialize starts Music as the "track0" cue.
        /// </summary>
        string[] Tracks = new string[] { "track0", "track1", "track2", "track3",
                                         "track4", "track5", "track6", "track7", "track8" };
        Cue Music;
        Cue Title_Music;
        Cue Saw_Run;
        Cue Grenade_Music;

        int Track;
        List<string> Playlist;

        /// <summary>
        /// Holds 21 textures, the same count as the Titles array below.
        /// </summary>
        Texture2D[] image_covers = new Texture2D[21];
        Texture2D image_help;
        Texture2D image_box;

        Texture2D image_control_lb;

        string[] Titles = new string[] { "A Killer's Dream",
                                         "Crisis Nuclear Holocaust",
                                         "Mirror",
                                         "Advanced Rock Paper Scissors",
                                         "Arrow Run",
                                         "Bed Time Nursery Rhymes",
                                         "Blow",
                                         "Cassie's Corner",
                                         "Drop Zone",
                                         "Head Shot",
                                         "Head Shot 2",
                                         "Johnny's Minefield",
                                         "Johnny's Skydiving Lessons",
                                         "Reef Rave",
                                         "The Drinking Game",
                                         "The Headsman",
                                         "Wacky Water Fun",
                                         "War: The Card Game Advanced",
                                         "Who Did I Date Last Night?",
                                         "Hotel Danger",
                                         "Boom Chick Chick" };

        /// <summary>
        /// While this is false and DataLoaded is still false, Draw overlays a LOADING box on
        /// whatever state is showing.
        /// </summary>
        bool Press_Start = true;
        bool Music_Is_On = true;
        int Load_Wait = 3;

        Color Text_Color = Color.White;

        Texture2D image_sdg_bar;
        Texture2D image_sdg_back;
        Texture2D image_sdg_arrow;
        Texture2D image_sdg_controls;
        Texture2D image_sdg_logo;
        Texture2D image_sdg_coin;
        Texture2D image_control_a;
        Texture2D image_control_b;
        Texture2D image_control_x;
        Texture2D image_control_y;
        Texture2D image_control_back;

        bool Back_Pressed;
        bool A_Pressed;
        int Primary_Pad;
        /// <summary>
        /// Update runs state navigation only while both Fade and FadeTarget are zero, so input is
        /// ignored during a fade. Draw uses Fade as the alpha of a full-screen black rectangle.
        /// </summary>
        int Fade;
        int FadeTarget;
        int Splash_Counter;
        float Pulse;
        /// <summary>
        /// Advanced by one per Update in the Splash and Zoom states, and reset from 360 to 0, so it
        /// cycles through 0 to 359. Exact comparison is reliable because it only ever moves by
        /// whole steps from 0.
        /// </summary>
        float SDG_Coin;
        /// <summary>
        /// Makes the first blood-layer pass paint image_ground and then snapshot the result into
        /// image_floor_original.
        /// </summary>
        bool First_Draw = true;

        /// <summary>
        /// Persistent floor canvas. Splatters are drawn into it once and then discarded, so blood
        /// builds up without being redrawn each frame.
        /// </summary>
        RenderTarget2D bloodTarget;
        bool Draw_To_Blood_Layer;
        bool ReDraw_Ground;
        Texture2D image_floor_original;
        Texture2D image_floor_blood;
        Texture2D[] image_blood_splats = new Texture2D[12];
        List<splatter> Splatter;
        List<blood> Blood_Drops;
        int Blood_Max_Speed = 8;
        float Blood_Slowdown = 1.05f;
        Texture2D image_blood_drop;

        Texture2D image_wound;
        Texture2D image_wound2;
        Color[] woundColors;
        Color[] woundColors2;

        bool Game_Over;
        bool Pause;
        bool Player_Is_Grenading;
        bool Orb_Escaped;

        bool Game_Over_Confirmed;

        bool Warning_Protect;

        int Circular_Saw_Damage;
        int Grenade_Delay;
        int Grenade_Delay_Max = 150;

        zombie_stats Zombie_Stats = new zombie_stats();

        int Menu_Selection;
        int Splash_Stage;
        int Pin_Counter;
        int Pin_Counter_Max = 875;
        int Boom_Shake;
        int Boom_Shake_Max = 20;
        int Zombie_Damage;
        int Border_Blink;
        int Pause_Counter;
        int Protect_Minimum;
        int Number_Alive;
        int Screen_Shake;
        int Title_Counter;

        bool Move_Pressed;

        ZoomState SDG = new ZoomState();
        /// <summary>
        /// Four slots, one per gamepad.
        /// </summary>
        player[] Player = new player[4];
        int Players_Ready;
        int Number_Zombies_Rising;

        float GO_Timer;
        float GO_Timer_Max = 120;
        float Rotation;
        int Adjust = 18;
        float FX_Volume;

        int Protect_Say;
        int Protect_Say_Max = 240;

        gun_stats Gun_Stats = new gun_stats();
        PowerOrb Coin = new PowerOrb();
        SawBlade Saw = new SawBlade();
        skull Skull = new skull();
        stream Stream = new stream();
        minigame Minigame = new minigame();
        HelpOverlay Help = new HelpOverlay();

        float Slow_Down_Counter;
        float Slow_Down_Counter_Max = 600;

        Texture2D[] image_gun = new Texture2D[3];
        Texture2D[] image_sight = new Texture2D[4];
        Texture2D[] image_flesh = new Texture2D[8];
        Texture2D[] image_zombie = new Texture2D[14];
        Texture2D[] image_boom = new Texture2D[57];
        Texture2D image_man_body;
        Texture2D image_man_feet;
        Texture2D image_man_head;
        Texture2D image_ground;
        Texture2D image_flash;
        Texture2D image_bite;
        Texture2D image_scratch;
        Texture2D image_coin;
        Texture2D image_credits;
        Texture2D image_game_over;
        Texture2D image_title_boom;
        Texture2D image_title_chick;
        Texture2D image_vector2games;
        Texture2D image_chainsaw;
        Texture2D image_saw;
        Texture2D image_health;
        Texture2D image_tombstone;
        Texture2D image_powerup;
        Texture2D image_specials;
        Texture2D image_mine;
        Texture2D image_cont;
        Texture2D image_skull_center;
        Texture2D image_skull_side;
        Texture2D image_controls;
        Texture2D image_burn;
        Texture2D image_grenade_icon_back;
        Texture2D image_highscores;
        Texture2D image_grenade_feet;
        Texture2D image_grenade_body;
        Texture2D image_grenade_head;
        Texture2D image_grenade_head_2;
        Texture2D image_grenade_hand;
        Texture2D image_grenade_hand_nopin;
        Texture2D image_grenade_icon;
        Texture2D image_powerup_x;
        Texture2D image_power_rapidfire;
        Texture2D image_power_speedrun;
        Texture2D image_power_buytime;
        Texture2D image_minigame_a;
        Texture2D image_minigame_bar;
        Texture2D image_minigame_arrows;
        Texture2D image_warning;
        Texture2D image_lock;
        Texture2D image_glow;
        Texture2D image_power_protection;
        Texture2D image_power_slowdown;
        Texture2D image_specials2;
        Texture2D image_splatter;
        Texture2D image_menu_pointer;
        Texture2D image_rrlogo;
        Texture2D image_help_arrow;
        Texture2D image_dying;

        Vector2 Shake;

        List<zombie> Zombie;
        List<flash> Flash;
        List<HitEffect> Hit;
        List<Explosion> Boom;
        List<fadeout> Fadeout;
        List<powerup> Powerup;
        List<FloatingText> Text;

        int Highscore_Counter;
        int Highscore_Limit = 20;

        score[] Score = new score[10];

        string[] Highscores_Display = new string[10];
        float[] Highscores_Scale = new float[10];

        string[] Difficulty_Names = new string[] { "EASY", "NORMAL", "HARD", "DEAR GOD" };

        string[] Menu_Items = new string[] { "Play", "How To Play", "Highscores", "Music", "Credits", "Lantern Arcade", "Unlock Full Game" };

        /// <summary>
        /// The hard-coded positions such as 640,360 in Draw are the centre of the 1280x720 buffer
        /// requested here. GamerServicesComponent must be registered for Guide.IsVisible, which
        /// Update reads, to work.
        /// </summary>
        public Game1 ( )
        {
            graphics = new GraphicsDeviceManager ( this );

            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;

            Content.RootDirectory = "Content";

            Components.Add ( new GamerServicesComponent ( this ) );
        }

        protected override void Initialize ( )
        {
            // The engine settings file must be loaded before the wave and sound banks that are
            // created from it.
            MyAudioEngine = new AudioEngine ( "Content\\audio.xgs" );
            MyWaveBank = new WaveBank ( MyAudioEngine, "Content\\Wave Bank.xwb" );
            MySoundBank = new SoundBank ( MyAudioEngine, "Content\\Sound Bank.xsb" );

            // Volume in Update is set through these two categories rather than on single cues.
            Volume_Music = MyAudioEngine.GetCategory ( "Music" );
            Volume_FX = MyAudioEngine.GetCategory ( "FX" );

            Music = MySoundBank.GetCue ( "track0" );
            Title_Music = MySoundBank.GetCue ( "title" );
            Saw_Run = MySoundBank.GetCue ( "saw_run" );
            Grenade_Music = MySoundBank.GetCue ( "grenade" );

            base.Initialize ( );
        }

        /// <summary>
        /// Only the base font is loaded here, and the Load state's LOADING text depends on it being
        /// ready before the first Draw.
        /// </summary>
        protected override void LoadContent ( )
        {
            spriteBatch = new SpriteBatch ( GraphicsDevice );

            Font = Content.Load<SpriteFont> ( "Font" );
        }

        protected override void UnloadContent ( )
        {

        }

        protected override void Update ( GameTime gameTime )
        {
            // Error.Show is tested again after Error_Show, so if that call clears it, navigation
            // still runs in the same frame.
            if ( Error.Show ) Error_Show ( );

            if ( !Error.Show )
            {
                if ( !Guide.IsVisible )
                {
                    // Check_Profile runs before the state handler, so a handler sees the result of
                    // any profile change made in this frame.
                    if ( Fade == 0 && FadeTarget == 0 )
                    {
                        Check_Profile ( );

                        if ( State == state.Load ) Load ( );
                        else if ( State == state.Splash ) Splash_Nav ( );
                        else if ( State == state.Title ) Title_Nav ( );
                        else if ( State == state.Highscores ) Highscores_Nav ( );
                        else if ( State == state.Zoom ) SDG_Nav ( );
                        else if ( State == state.Select ) Select_Nav ( );
                        else if ( State == state.Help ) Help_Nav ( );
                        else if ( State == state.Credits ) Credits_Nav ( );
                        else Play_Nav ( );

                        // The decrement follows the call, so SaveData is called on exactly one
                        // frame per request.
                        if ( SaveGameRequested > 0 )
                        {
                            if ( SaveGameRequested == 1 ) SaveData ();
                            SaveGameRequested--;
                        }
                    }
                }
            }

            if ( State == state.Splash || State == state.Zoom )
            {
                SDG_Coin++;
                if ( SDG_Coin == 360 ) SDG_Coin = 0;
            }

            // Runs outside the error and fade checks, so opening the Guide during live play always
            // pauses it. FX and, if enabled, music are muted through their categories, and the
            // grenade cue is paused instead of stopped so it can resume later. The condition
            // excludes an existing pause, so this happens once per opening.
            if ( Guide.IsVisible && State == state.Play && !Game_Over && !Pause && !Warning_Protect )
            {
                Volume_FX.SetVolume ( 0 );
                if ( Music_Is_On ) Volume_Music.SetVolume ( 0 );
                if ( Grenade_Music.IsPlaying ) Grenade_Music.Pause ();
                Pause = true;
            }

            // XACT needs AudioEngine.Update every frame to advance cues. Play_Music is skipped
            // only in Load, before the loading work has run.
            if ( State != state.Load ) Play_Music ();
            MyAudioEngine.Update ( );
            base.Update ( gameTime );
        }
        protected override void Draw ( GameTime gameTime )
        {
            if ( State == state.Play )
            {
                // One-shot request: the flag is cleared at once, so the blood layer is rebuilt
                // only in frames that ask for it.
                if ( Draw_To_Blood_Layer )
                {
                    Draw_To_Blood_Layer = false;
                    GraphicsDevice.SetRenderTarget ( bloodTarget );

                    // Restoring the original floor is skipped on the first pass because
                    // image_floor_original does not exist until the end of that pass. When it
                    // runs, the opaque blend overwrites and so erases all accumulated blood.
                    if ( !First_Draw )
                    {
                        if ( ReDraw_Ground )
                        {
                            ReDraw_Ground = false;
                            spriteBatch.Begin ( SpriteSortMode.Deferred, BlendState.Opaque );
                            spriteBatch.Draw ( image_floor_original, Vector2.Zero, Color.White );
                            spriteBatch.End ( );
                        }
                    }

                    spriteBatch.Begin ( SpriteSortMode.Deferred, BlendState.NonPremultiplied );

                    // On the first pass the plain ground is drawn underneath, and any pending
                    // ReDraw_Ground is dropped because nothing has built up yet.
                    if ( First_Draw )
                    {
                        ReDraw_Ground = false;
                        spriteBatch.Draw ( image_ground, Vector2.Zero, Color.White );
                    }

                    // Each splat is rotated and scaled about its centre; the origin is half the
                    // image size, using integer division.
                    for ( int S = 0; S < Splatter.Count; S++ )
                        spriteBatch.Draw ( Splatter[S].Image, Splatter[S].Position, null, Splatter[S].Colour, Splatter[S].Rotation, new Vector2
                            ( Splatter[S].Image.Width / 2, Splatter[S].Image.Height / 2 ), Splatter[S].Scale, SpriteEffects.None, 0 );

                    // The list is replaced rather than kept, because the splats are now baked into
                    // the target; drawing them again would stack them.
                    Splatter = new List<splatter> ();

                    spriteBatch.End ( );

                    GraphicsDevice.SetRenderTarget ( null );
                    // RenderTarget2D is a Texture2D, so the floor texture now points at the target
                    // itself and no pixels are copied here.
                    image_floor_blood = bloodTarget;

                    // The first snapshot copies every pixel of the target, ground plus any splats
                    // queued in that frame, into a new texture. ReDraw_Ground later restores the
                    // floor from this copy.
                    if ( First_Draw )
                    {
                        First_Draw = false;

                        int W = bloodTarget.Width * bloodTarget.Height;
                        Color[] Colors = new Color[W];
                        image_floor_blood.GetData ( Colors );

                        image_floor_original = new Texture2D ( GraphicsDevice, bloodTarget.Width, bloodTarget.Height );
                        image_floor_original.SetData ( Colors );
                    }
                }

                // The floor is drawn opaque and moved by the Shake offset, so screen shake moves
                // only the floor here.
                GraphicsDevice.Clear ( Color.Black );
                spriteBatch.Begin ( SpriteSortMode.Deferred, BlendState.Opaque );
                spriteBatch.Draw ( image_floor_blood, Vector2.Zero + Shake, Color.White );
                spriteBatch.End ( );
            }

            // Load and Splash get a black background; every other non-play state gets a dark red
            // one.
            if ( State != state.Play )
            {
                if ( State == state.Load || State == state.Splash ) GraphicsDevice.Clear ( Color.Black );
                else GraphicsDevice.Clear ( new Color ( 32, 0, 0 ) );
            }

            // One batch is left open for the whole state draw and the overlays. The per-state Draw
            // methods draw into it and must not begin their own on the same SpriteBatch.
            spriteBatch.Begin ( SpriteSortMode.Deferred, BlendState.NonPremultiplied );

            // The text origin is half its width and half the height of "0", which centres it on
            // 640,360.
            if ( State == state.Load )
                spriteBatch.DrawString ( Font, "LOADING", new Vector2 ( 640, 360 ), Text_Color, 0, new Vector2 ( Font.MeasureString ( "LOADING" ).X / 2, Font.MeasureString ( "0" ).Y / 2 ), 0.75f, SpriteEffects.None, 0 );

            else if ( State == state.Splash ) Splash_Draw ( );
            else if ( State == state.Title ) Title_Draw ( );
            else if ( State == state.Highscores ) Highscores_Draw ( );
            else if ( State == state.Select ) Select_Draw ( );
            else if ( State == state.Zoom ) SDG_Draw ( );
            else if ( State == state.Help ) Help_Draw ( );
            else if ( State == state.Credits ) Credits_Draw ( );
            else Play_Draw ( );

            // The overlays are drawn after the state screen so they sit on top of it.
            if ( SaveGameRequested > 0 )
            {
                spriteBatch.Draw ( image_sdg_bar, new Vector2 ( 640, 360 ), null, Color.White, 0, new Vector2 ( image_sdg_bar.Width / 2, image_sdg_bar.Height / 2 ), 1, SpriteEffects.None, 0 );
                spriteBatch.DrawString ( Font, "SAVING", new Vector2 ( 640, 360 ), Color.White, 0, new Vector2 ( Font.MeasureString ( "SAVING" ).X / 2, Font.MeasureString ( "0" ).Y / 2 ), 1, SpriteEffects.None, 0 );
            }

            if ( !Press_Start && !DataLoaded )
            {
                spriteBatch.Draw ( image_sdg_bar, new Vector2 ( 640, 360 ), null, Color.White, 0, new Vector2 ( image_sdg_bar.Width / 2, image_sdg_bar.Height / 2 ), 1, SpriteEffects.None, 0 );
                spriteBatch.DrawString ( Font, "LOADING", new Vector2 ( 640, 360 ), Color.White, 0, new Vector2 ( Font.MeasureString ( "LOADING" ).X / 2, Font.MeasureString ( "0" ).Y / 2 ), 1, SpriteEffects.None, 0 );
            }

            // FadeScreen runs before the black rectangle is drawn, so this frame's Fade value sets
            // the rectangle's darkness.
            FadeScreen ( );
            if ( Fade > 0 ) spriteBatch.Draw ( image_box, new Rectangle ( 0, 0, 1280, 720 ), new Color ( 0, 0, 0, Fade ) );

            spriteBatch.End ( );

            base.Draw ( gameTime );
        }
    }
}
