/*
 * Runs one frame of the main play state: it reads all four gamepads and turns their input into
 * music toggles, joining, pausing, movement, weapon switching, specials and the quit prompt, then
 * advances the shared world (zombies, the saw and power orb, effects, screen shake and timed
 * help), and finally walks the game-over sequence through highscore entry to a fade. Each button
 * uses a per-player Pressed flag that is cleared on release and set after acting, so a held button
 * acts only once. The shared Control field is overwritten for each pad in turn. Pause and
 * Help.Active split the frame: while either is set, only pause and help counters advance, and
 * Minigame_Move and the text and border updates run outside that gate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace Boom_Chick_Chick
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        private void Play_Nav()
        {
            //CONTROLS
            int Player_Number;
            // Player input and the world update are skipped while a minigame is active, unless
            // Player_Is_Grenading is set; the condition reduces to !Minigame.Active ||
            // Player_Is_Grenading.
            if (!Minigame.Active || (Minigame.Active && Player_Is_Grenading))
            {
                // While Warning_Protect is set, this whole block is skipped and the only input
                // read is the A press handled near the end of the method, which clears the flag.
                if (!Warning_Protect)
                {
                    for (Player_Number = 0; Player_Number < 4; Player_Number++)
                    {
                        // Control is a shared field, so it holds this pad's state only until the
                        // next pass of the loop reads the next pad; every check below for this
                        // player has to happen inside this pass.
                        Control = GamePad.GetState((PlayerIndex)Player_Number);
                        // The disconnect message needs three things at once: the pad reports not
                        // connected, a gamer is signed in on that index and the player is in the
                        // game. Error_Call is reached on each pass for as long as all three hold.
                        if (!Control.IsConnected && Gamer.SignedInGamers[(PlayerIndex)Player_Number] != null)
                        {
                            if (Player[Player_Number].Active)
                            {
                                Error_Call((PlayerIndex)Player_Number, "CONTROLLER " + (Player_Number + 1) + " DISCONNECTED", "Your Xbox 360 Controller has become disconnected!", new List<string> { "Ok" }, MessageBoxIcon.Alert);
                            }
                        }
                        if (!Pause)
                        {
                            // A press counts only on a released-to-pressed change: LB_Pressed is
                            // cleared when the shoulder is up and set after the toggle, so holding
                            // LB flips the music once rather than every frame.
                            if (Control.Buttons.LeftShoulder == ButtonState.Released) Player[Player_Number].LB_Pressed = false;
                            if (Control.Buttons.LeftShoulder == ButtonState.Pressed)
                            {
                                // Music toggling is ignored while Player_Is_Grenading is set, and
                                // it is blocked while paused by the enclosing check, so the pause
                                // code's own muting cannot be undone from here.
                                if (!Player[Player_Number].LB_Pressed && !Player_Is_Grenading)
                                {
                                    // Volume 0 silences the music and 1 restores it; the
                                    // Music_Is_On flag is what the pause code reads later to
                                    // decide whether music volume should come back on resume.
                                    if (Music_Is_On)
                                    {
                                        Music_Is_On = false;
                                        Volume_Music.SetVolume(0f);
                                        if (!Game_Over) Text_Create("MUSIC OFF", Color.White);
                                    }
                                    else
                                    {
                                        Music_Is_On = true;
                                        Volume_Music.SetVolume(1f);
                                        if (!Game_Over) Text_Create("MUSIC ON", Color.White);
                                    }
                                    // Outside game over the change is announced with Text_Create,
                                    // and during game over a click cue plays instead, so each case
                                    // gives exactly one piece of feedback.
                                    if (Game_Over) MySoundBank.PlayCue("click");
                                    Player[Player_Number].LB_Pressed = true;
                                }
                            }
                        }
                        if (!Game_Over)
                        {
                            if (Control.Buttons.Start == ButtonState.Released) Player[Player_Number].Start_Pressed = false;
                            // Start is read even while paused, because this same press is what
                            // lifts the pause; it is not read during game over.
                            if (Control.Buttons.Start == ButtonState.Pressed && !Player[Player_Number].Start_Pressed)
                            {
                                // Start on a pad whose player is not active joins that player, but
                                // only outside trial mode; Player_Init runs after Active is set.
                                if (!Player[Player_Number].Active)
                                {
                                    if (!Guide.IsTrialMode)
                                    {
                                        Player[Player_Number].Active = true;
                                        Player_Init(Player_Number);
                                    }
                                }
                                else
                                {
                                    // Pausing mutes effects, mutes music only if Music_Is_On is
                                    // set, and pauses the grenade music instance. Resuming puts
                                    // effects back at FX_Volume rather than 1, turns music back up
                                    // only if it was on, and resumes the grenade music only if it
                                    // is in the paused state.
                                    if (!Pause)
                                    {
                                        Volume_FX.SetVolume(0f);
                                        if (Music_Is_On) Volume_Music.SetVolume(0f);
                                        if (Grenade_Music.IsPlaying) Grenade_Music.Pause();
                                        Pause = true;
                                    }
                                    else
                                    {
                                        Volume_FX.SetVolume(FX_Volume);
                                        if (Music_Is_On) Volume_Music.SetVolume(1f);
                                        if (Grenade_Music.IsPaused) Grenade_Music.Resume();
                                        Pause = false;
                                    }
                                }
                                MySoundBank.PlayCue("click");
                                Player[Player_Number].Start_Pressed = true;
                            }
                        }
                        if (!Pause)
                        {
                            // Movement, shooting and specials apply only to a player who has
                            // joined, is alive and is playing outside game over; dead or inactive
                            // players still reach the indicator update after this block.
                            if ((Player[Player_Number].Active) && (!Player[Player_Number].Is_Dead) && (!Game_Over))
                            {
                                // With Help.Active set, the player cannot move or shoot, and the
                                // else branch only handles dismissing the help panel.
                                if (!Help.Active)
                                {
                                    if (!Player[Player_Number].Is_Grenade)
                                    {
                                        // The stick Y value is negated because the stick reports
                                        // up as positive while screen Y grows downward. While
                                        // SpeedRun_Counter is above zero, the same stick push
                                        // moves the player twice as far each frame.
                                        if (Player[Player_Number].SpeedRun_Counter > 0)
                                            Player[Player_Number].Position += new Vector2(Control.ThumbSticks.Left.X, -Control.ThumbSticks.Left.Y) * Player[Player_Number].Speed * 2;
                                        else Player[Player_Number].Position += new Vector2(Control.ThumbSticks.Left.X, -Control.ThumbSticks.Left.Y) * Player[Player_Number].Speed;
                                        // Position is kept inside the 1280 by 720 screen on both
                                        // axes.
                                        Player[Player_Number].Position = new Vector2(MathHelper.Clamp(Player[Player_Number].Position.X, 0f, 1280f), MathHelper.Clamp(Player[Player_Number].Position.Y, 0f, 720f));
                                        // When Closest_Zombie equals 1280, Follow is set to the
                                        // player's own position, so the test below is false and
                                        // Rotation_Target keeps its last value instead of turning
                                        // toward a stale point.
                                        if (Player[Player_Number].Closest_Zombie == 1280f) Player[Player_Number].Follow = Player[Player_Number].Position;
                                        if (Player[Player_Number].Position != Player[Player_Number].Follow)
                                            Player[Player_Number].Rotation_Target = MyMath.GetAngle(MyMath.PointTo(Player[Player_Number].Position, Player[Player_Number].Follow));

                                        //SHOOTING
                                        Player_Shoot(Player_Number);

                                        // Gun selection is locked while the chainsaw runs. Each
                                        // fresh pull of the left trigger, meaning any value above
                                        // zero, steps Gun through 0, 1, 2 and back to 0.
                                        if (!Player[Player_Number].Chainsaw_Active)
                                        {
                                            //GUN SELECTION
                                            if (Control.Triggers.Left == 0) Player[Player_Number].LT_Pressed = false;
                                            if (Control.Triggers.Left > 0 && !Player[Player_Number].LT_Pressed)
                                            {
                                                // With Gun at 2, the increment gives 3, which is
                                                // reset to 0, so three pulls bring the player back
                                                // to the starting weapon.
                                                Player[Player_Number].Gun++;
                                                if (Player[Player_Number].Gun == 3) Player[Player_Number].Gun = 0;
                                                MySoundBank.PlayCue("trigger");
                                                Player[Player_Number].LT_Pressed = true;
                                            }
                                        }

                                        //SPECIALS
                                        if (Player[Player_Number].Powerups == Player[Player_Number].Powerups_Max)
                                        {
                                            // On the lower difficulty values, a full power meter
                                            // is spent automatically in two cases. The two checks
                                            // are independent because Powerups is tested only once
                                            // above, so one full meter can trigger both rescues in
                                            // the same frame, and a face button pressed in that
                                            // frame can also fire.
                                            if (Stream.Difficulty < 2)
                                            {
                                                //EMERGENCY RESCUE AUTO-HEAL
                                                if (Player[Player_Number].Life <= 20)
                                                {
                                                    Player[Player_Number].Powerups = 0;
                                                    Player[Player_Number].Health_Counter = Player[Player_Number].Health_Counter_Max;
                                                    MySoundBank.PlayCue("heal");
                                                    Text_Create("EMERGENCY RESCUE", Color.LightGreen);
                                                }

                                                //EMERGENCY RESCUE CENTER
                                                if ((Coin.Position.X < 178f) || (Coin.Position.X > 1102) || (Coin.Position.Y < 122) || (Coin.Position.Y > 598))
                                                {
                                                    // Is_Centering stops a second rescue from restarting
                                                    // an orb that is already moving to the centre; in
                                                    // that case the meter is left full.
                                                    if (!Coin.Is_Centering)
                                                    {
                                                        Player[Player_Number].Powerups = 0;
                                                        // If a zombie is carrying the orb, the first zombie
                                                        // found with Is_Carrying_Coin drops it and picks a
                                                        // new target through Zombie_Choose_Target. The loop
                                                        // stops there, so at most one zombie is released.
                                                        if (Coin.Is_Being_Carried)
                                                        {
                                                            Coin.Is_Being_Carried = false;
                                                            for (int Zombie_Count = 0; Zombie_Count < Zombie.Count; Zombie_Count++)
                                                            {
                                                                if (Zombie[Zombie_Count].Is_Carrying_Coin)
                                                                {
                                                                    Zombie[Zombie_Count].Is_Carrying_Coin = false;
                                                                    Zombie_Choose_Target(Zombie_Count);
                                                                    break;
                                                                }
                                                            }
                                                        }
                                                        // Coin.Player records who started the centering,
                                                        // Coin.Timer sets the minimum time the centering
                                                        // lasts, and Direction points from the orb toward
                                                        // the screen centre at 640, 360. Direction is set to
                                                        // zero instead when the orb already sits exactly at
                                                        // the centre.
                                                        Coin.Player = Player_Number;
                                                        Coin.Timer = Coin.Timer_Max;
                                                        Coin.Is_Centering = true;
                                                        if (Coin.Position != new Vector2(640f, 360f)) Coin.Direction =
                                                            MyMath.PointTo(Coin.Position, new Vector2(640f, 360f));
                                                        else Coin.Direction = Vector2.Zero;
                                                        MySoundBank.PlayCue("saw_start");
                                                        // Audio_Stop_Counter delays the looping Saw_Run
                                                        // sound: the centering update counts it down before
                                                        // it starts Saw_Run, so the saw_start cue plays
                                                        // first.
                                                        Saw.Audio_Stop_Counter = Saw.Audio_Stop_Counter_Max;

                                                        Text_Create("EMERGENCY RESCUE", Color.LightBlue);
                                                    }
                                                }
                                            }

                                            //CHAINSAW / POWER ORB / AUTO-HEAL / MINE BUTTONS
                                            if (Control.Buttons.Y == ButtonState.Released) Player[Player_Number].Y_Pressed = false;
                                            if (Control.Buttons.X == ButtonState.Released) Player[Player_Number].X_Pressed = false;
                                            if (Control.Buttons.A == ButtonState.Released) Player[Player_Number].A_Pressed = false;
                                            if (Control.Buttons.B == ButtonState.Released) Player[Player_Number].B_Pressed = false;
                                            // The face buttons form an else-if chain, so with
                                            // several held at once only one special fires, in the
                                            // order Y, X, A, B. Each one empties the whole meter.
                                            if (Control.Buttons.Y == ButtonState.Pressed)
                                            {
                                                if (!Player[Player_Number].Y_Pressed)
                                                {
                                                    //CHAINSAW
                                                    Player[Player_Number].Powerups = 0;
                                                    Player[Player_Number].Chainsaw_Active = true;
                                                    Player[Player_Number].Chainsaw_Counter = Player[Player_Number].Chainsaw_Counter_Max;
                                                    // The cut sound is started and then paused straight
                                                    // away, which leaves that instance in the paused
                                                    // state, while the idle sound plays;
                                                    // Chainsaw_Counter starts at its maximum.
                                                    Player[Player_Number].Chainsaw_Cut.Play();
                                                    Player[Player_Number].Chainsaw_Cut.Pause();
                                                    Player[Player_Number].Chainsaw_Idle.Play();

                                                    Player[Player_Number].Y_Pressed = true;
                                                }
                                            }
                                            else if (Control.Buttons.X == ButtonState.Pressed)
                                            {
                                                // The X special is refused while the orb is already
                                                // centering. X_Pressed is not set in that case, so
                                                // the same held press fires as soon as centering
                                                // ends if the meter is still full.
                                                if ((!Player[Player_Number].X_Pressed) && (!Coin.Is_Centering))
                                                {
                                                    //CENTER POWER ORB
                                                    Player[Player_Number].Powerups = 0;

                                                    if (Coin.Is_Being_Carried)
                                                    {
                                                        Coin.Is_Being_Carried = false;
                                                        for (int Zombie_Count = 0; Zombie_Count < Zombie.Count; Zombie_Count++)
                                                        {
                                                            if (Zombie[Zombie_Count].Is_Carrying_Coin)
                                                            {
                                                                Zombie[Zombie_Count].Is_Carrying_Coin = false;
                                                                Zombie_Choose_Target(Zombie_Count);
                                                                break;
                                                            }
                                                        }
                                                    }
                                                    Coin.Player = Player_Number;
                                                    Coin.Timer = Coin.Timer_Max;
                                                    Coin.Is_Centering = true;
                                                    if (Coin.Position != new Vector2(640f, 360f)) Coin.Direction =
                                                        MyMath.PointTo(Coin.Position, new Vector2(640f, 360f));
                                                    else Coin.Direction = Vector2.Zero;
                                                    MySoundBank.PlayCue("saw_start");
                                                    Saw.Audio_Stop_Counter = Saw.Audio_Stop_Counter_Max;

                                                    Player[Player_Number].X_Pressed = true;
                                                }
                                            }
                                            else if (Control.Buttons.A == ButtonState.Pressed)
                                            {
                                                if (!Player[Player_Number].A_Pressed)
                                                {
                                                    //AUTO HEAL
                                                    Player[Player_Number].Powerups = 0;
                                                    // Auto heal only restarts Health_Counter from its
                                                    // maximum; how health is restored over that time
                                                    // depends on code outside this method.
                                                    Player[Player_Number].Health_Counter = Player[Player_Number].Health_Counter_Max;
                                                    MySoundBank.PlayCue("heal");
                                                    Player[Player_Number].A_Pressed = true;
                                                }
                                            }
                                            else if (Control.Buttons.B == ButtonState.Pressed)
                                            {
                                                if (!Player[Player_Number].B_Pressed)
                                                {
                                                    //MINE
                                                    Player[Player_Number].Powerups = 0;
                                                    // The mine is placed at the player's position at the
                                                    // moment of the press, and Mine_Counter starts at
                                                    // its maximum.
                                                    Player[Player_Number].Mine_Counter = Player[Player_Number].Mine_Counter_Max;
                                                    Player[Player_Number].Mine_Position = Player[Player_Number].Position;
                                                    MySoundBank.PlayCue("mine");
                                                    Player[Player_Number].B_Pressed = true;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            //CONTROLS WITHOUT A SPECIAL READY

                                            //TURN OFF BUTTONS
                                            if (Control.Buttons.Y == ButtonState.Released) Player[Player_Number].Y_Pressed = false;
                                            // These release checks repeat the ones in the
                                            // full-meter branch, so the Pressed flags stay current
                                            // while the meter fills and a button that is already
                                            // held does not fire a special the moment it becomes
                                            // full.
                                            if (Control.Buttons.X == ButtonState.Released) Player[Player_Number].X_Pressed = false;
                                            if (Control.Buttons.A == ButtonState.Released) Player[Player_Number].A_Pressed = false;
                                            if (Control.Buttons.B == ButtonState.Released) Player[Player_Number].B_Pressed = false;

                                            //AUTO SHOOT SYSTEM EXPLAINED    
                                            if (!Help.Show_AutoShoot)
                                            {
                                                // A fresh face-button press while no special is
                                                // ready shows the auto-shoot explanation once per
                                                // game, using Show_AutoShoot as a one-time latch.
                                                // The Y position 360 minus half the bar height
                                                // centres the bar on the 720-pixel screen.
                                                if (Control.Buttons.A == ButtonState.Pressed && Player[Player_Number].A_Pressed == false ||
                                                    Control.Buttons.B == ButtonState.Pressed && Player[Player_Number].B_Pressed == false ||
                                                    Control.Buttons.X == ButtonState.Pressed && Player[Player_Number].X_Pressed == false ||
                                                    Control.Buttons.Y == ButtonState.Pressed && Player[Player_Number].Y_Pressed == false)
                                                {
                                                    Help_Pause("You do NOT need to press any buttons to shoot", "The game will automatically target and shoot enemies", 360 - (image_sdg_bar.Height / 2), Player_Number);
                                                    Help.Show_AutoShoot = true;
                                                    //TURN OFF BUTTONS
                                                    Player[Player_Number].A_Pressed = true;
                                                    Player[Player_Number].B_Pressed = true;
                                                    Player[Player_Number].X_Pressed = true;
                                                    Player[Player_Number].Y_Pressed = true;
                                                }
                                            }
                                        }
                                    }

                                    //MOVE PLAYER
                                    Player_Move(Player_Number);
                                }
                                else
                                {
                                    //HELP
                                    if (Help.Counter == 0f && (Help.Player == 4 || (Help.Player != 4 && Player_Number == Help.Player)))
                                    {
                                        //TURN OFF BUTTONS
                                        if (Control.Buttons.B == ButtonState.Released) Player[Player_Number].B_Pressed = false;
                                        //TURNOFF HELP MENU
                                        if (Control.Buttons.B == ButtonState.Pressed)
                                        {
                                            // Only a fresh B press dismisses help, and only after
                                            // Help.Counter has counted down to zero. It must come
                                            // from the player in Help.Player, unless Help.Player
                                            // is 4, which lets any player close it; the weapons
                                            // help further down passes 4.
                                            if (!Player[Player_Number].B_Pressed)
                                            {
                                                Help.Active = false;
                                                MySoundBank.PlayCue("click");
                                                Player[Player_Number].B_Pressed = true;
                                            }
                                        }
                                    }
                                }
                            }

                            //POWERUP INDICATOR SLIDES IN
                            if (Player[Player_Number].Powerups == Player[Player_Number].Powerups_Max &&
                                Player[Player_Number].Is_Dead == false)
                                Player[Player_Number].Special_Target_Y = 95 + Adjust;
                            else Player[Player_Number].Special_Target_Y = -image_specials.Height;
                            // The specials indicator eases toward its target: each frame it moves
                            // a tenth of the remaining gap, so from 0 toward 95 it steps about
                            // 9.5, then about 8.6, and slows as it arrives. It slides in to 95
                            // plus Adjust when the meter is full and the player is alive, and
                            // slides off to minus the image height otherwise.
                            Player[Player_Number].Special_Y += (Player[Player_Number].Special_Target_Y - Player[Player_Number].Special_Y) / 10;
                        }
                        if (!Game_Over)
                        {
                            if (Control.Buttons.Back == ButtonState.Released) Player[Player_Number].Back_Pressed = false;
                            // Back opens the quit confirmation through Error_Call with two
                            // choices. It is read even while paused but not during game over.
                            if (Control.Buttons.Back == ButtonState.Pressed && !Player[Player_Number].Back_Pressed)
                            {
                                Error_Call((PlayerIndex)Player_Number, "WARNING", "QUIT GAME?", new List<string> { "Keep Playing", "Return To Title Screen" }, MessageBoxIcon.Warning);
                                MySoundBank.PlayCue("click");
                                Player[Player_Number].Back_Pressed = true;
                            }
                        }
                    }

                    // The world advances only when the game is neither paused nor showing help;
                    // otherwise the else branch runs only the pause and help counters, so zombies,
                    // the saw and the effects freeze in place.
                    if (!Pause && !Help.Active)
                    {
                        //ZOMBIES MOVE REGARDLESS
                        Zombie_Move();

                        // Before game over, zombies spawn and the saw and orb are updated; after
                        // game over, the else branch runs the grenade delay, the game-over timer
                        // and highscore entry.
                        if (!Game_Over)
                        {
                            //NEW ENEMIES
                            Zombie_Stream();

                            //SAW CENTERING
                            if (Coin.Is_Centering)
                            {
                                // While centering, Coin.Timer and Saw.Scale_Counter count down and
                                // Saw_Run starts once Audio_Stop_Counter reaches zero. When
                                // centering is not active, Scale_Counter climbs back by one each
                                // frame until it reaches Scale_Counter_Max.
                                if (Coin.Timer > 0) Coin.Timer--;

                                //SOUND
                                if (Saw.Audio_Stop_Counter > 0) Saw.Audio_Stop_Counter--;
                                else if (!Saw_Run.IsPlaying) Saw_Run.Play();

                                //SCALE
                                if (Saw.Scale_Counter > 0) Saw.Scale_Counter--;

                                //MOVE
                                Coin.Position += Coin.Direction;
                                // Within one unit of the centre, the orb is snapped exactly onto
                                // 640, 360 and stopped. The stop check below compares positions
                                // for exact equality, so without this snap a step that lands just
                                // short of or past the centre would never end the centering.
                                if (Vector2.Distance(Coin.Position, new Vector2(640f, 360f)) < 1f)
                                {
                                    Coin.Position = new Vector2(640f, 360f);
                                    Coin.Direction = Vector2.Zero;
                                }

                                //STOP
                                if ((Coin.Position == new Vector2(640f, 360f)) && (Coin.Timer == 0))
                                {
                                    // Centering ends only when the orb is at the centre and
                                    // Coin.Timer has reached zero, so an orb that arrives early
                                    // stays in the centering state until the timer runs out; then
                                    // the running saw sound is stopped and the stop cue plays.
                                    Coin.Position = new Vector2(640f, 360f);
                                    Coin.Is_Centering = false;

                                    //FULL-STOP
                                    Saw_Stop_Sound();

                                    //STOP SOUND
                                    MySoundBank.PlayCue("saw_stop");
                                }
                            }
                            else if (Saw.Scale_Counter < Saw.Scale_Counter_Max) Saw.Scale_Counter++;

                            //ROTATE SAW AT ALL TIMES
                            Saw.Rotation += 15;
                            // The saw turns 15 units every frame in all cases and is wrapped back
                            // into range by MyMath.WrapAngle360.
                            Saw.Rotation = MyMath.WrapAngle360(Saw.Rotation);

                            //HIT SOUND COOLDOWN
                            if (Saw.Hit_Sound_Counter > 0) Saw.Hit_Sound_Counter--;

                            //ROTATE POWER ORB
                            if (!Coin.Is_Being_Carried && !Coin.Is_Centering) Coin.Rotation ++;
                            // The orb spins one unit per frame only while it is free and not
                            // centering, and it resets at exactly 360, which stays reachable
                            // because it only ever grows by whole steps from 0.
                            if(Coin.Rotation==360f) Coin.Rotation=0f;

                            //ROBOT VOICE SAYS - PROTECT THE POWER ORB
                            if (Coin.Is_Being_Carried)
                            {
                                // While a zombie carries the orb, Protect_Say counts down and, on
                                // reaching zero, plays the robot cue, shows the warning and
                                // restarts from Protect_Say_Max. If it is already zero when
                                // carrying starts, the warning fires on the first frame.
                                if (Protect_Say > 0) Protect_Say--;
                                if (Protect_Say == 0)
                                {
                                    Protect_Say = Protect_Say_Max;
                                    MySoundBank.PlayCue("robot");
                                    Text_Create("PROTECT THE POWER ORB", Color.White);
                                }
                            }
                        }
                        else
                        {
                            // The game-over sequence runs in stages: Grenade_Delay counts down
                            // first, with paused music resumed on its last step, then GO_Timer
                            // counts down, then the game waits for a fresh A press on any pad, and
                            // then highscores are entered one player at a time before the fade.
                            if (Grenade_Delay == 0)
                            {
                                //GAME OVER TIMER
                                if (GO_Timer == 0f)
                                {
                                    if (!Game_Over_Confirmed)
                                    {
                                        //GAME OVER
                                        for (Player_Number = 0; Player_Number < 4; Player_Number++)
                                        {
                                            // Any pad can confirm game over, including pads whose
                                            // players never joined.
                                            Control = GamePad.GetState((PlayerIndex)Player_Number);
                                            if (Control.Buttons.A == ButtonState.Released) Player[Player_Number].A_Pressed = false;
                                            if (Control.Buttons.A == ButtonState.Pressed && !Player[Player_Number].A_Pressed)
                                            {
                                                Game_Over_Confirmed = true;
                                                MySoundBank.PlayCue("click");
                                                Player[Player_Number].A_Pressed = true;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // The scan only runs when no keyboard request is pending.
                                        // It stops at the first active player whose score beats
                                        // the lowest table entry, which is the last entry because
                                        // the table is kept sorted high to low. That player is
                                        // marked Has_Entered_Highscore so the next scan moves on
                                        // to the next qualifying player.
                                        if (Keyboard_Result == null)
                                        {
                                            New_Highscore = false;
                                            for (Player_Number = 0; Player_Number < 4; Player_Number++)
                                            {
                                                if (Player[Player_Number].Active && !Player[Player_Number].Has_Entered_Highscore)
                                                {
                                                    // is it a highscore?
                                                    if (Player[Player_Number].Score > Score[Score.Length - 1].Score)
                                                    {
                                                        Player[Player_Number].Has_Entered_Highscore = true;
                                                        Highscore_Entered = true;
                                                        New_Highscore = true;
                                                        Player_To_Enter_Name = Player_Number;
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        // Highscore_Entered stays set while any player is still
                                        // being handled. Once a scan finds no one left, it is
                                        // cleared and SaveGameRequested is set to 120, which the
                                        // fade choice below reads in the same frame.
                                        if (!New_Highscore && Highscore_Entered)
                                        {
                                            Highscore_Entered = false;
                                            SaveGameRequested = 120;
                                        }

                                        if (New_Highscore)
                                        {
                                            if (Keyboard_Result == null)
                                            {
                                                // If the keyboard cannot be opened, the player's
                                                // Has_Entered_Highscore is cleared and
                                                // Keyboard_Result stays null, so the next frame's
                                                // scan picks the same player again and tries once
                                                // more.
                                                try
                                                {
                                                    if (Gamer.SignedInGamers[(PlayerIndex)Player_To_Enter_Name] == null)
                                                        Keyboard_Result = Guide.BeginShowKeyboardInput((PlayerIndex)Player_To_Enter_Name, "NEW HIGHSCORE!", "Enter Name", "Player " + (Player_To_Enter_Name + 1), null, null);
                                                    else Keyboard_Result = Guide.BeginShowKeyboardInput((PlayerIndex)Player_To_Enter_Name, "NEW HIGHSCORE!", "Enter Name", Gamer.SignedInGamers[(PlayerIndex)Player_To_Enter_Name].Gamertag, null, null);
                                                }
                                                catch
                                                {
                                                    // continue silently if we can't get the keyboard
                                                    Player[Player_To_Enter_Name].Has_Entered_Highscore = false;
                                                }
                                            }
                                            else
                                            {
                                                // The keyboard call is asynchronous, so it is polled
                                                // each frame and its result is collected only once
                                                // IsCompleted is true. A null result falls back to
                                                // the gamertag, or to "Player N" when no one is
                                                // signed in on that pad.
                                                if (Keyboard_Result.IsCompleted)
                                                {
                                                    string result = Guide.EndShowKeyboardInput(Keyboard_Result);
                                                    if (result == null)
                                                    {
                                                        if (Gamer.SignedInGamers[(PlayerIndex)Player_To_Enter_Name] == null)
                                                            result = "Player " + (Player_To_Enter_Name + 1);
                                                        else result = Gamer.SignedInGamers[(PlayerIndex)Player_To_Enter_Name].Gamertag;
                                                    }
                                                    // Names are cut to their first 15 characters, so a
                                                    // 20-character name keeps only characters 0 to 14.
                                                    if (result.Length > 15) result = result.Remove(15, result.Length - 15);
                                                    // The new score overwrites the lowest entry and the
                                                    // table is re-sorted from highest to lowest by
                                                    // comparing s2 to s1. For example, scores 500, 300
                                                    // and 100 with a new score of 250 become 500, 300,
                                                    // 250.
                                                    Score[Score.Length-1].Name = result;
                                                    Score[Score.Length - 1].Score = Player[Player_To_Enter_Name].Score;
                                                    Score[Score.Length - 1].Difficulty = Difficulty_Names[Stream.Difficulty];
                                                    //the sorting method internally uses a CompareTo method 
                                                    List<score> list = new List<score>();
                                                    for (int Count = 0; Count < Score.Length; Count++) list.Add(Score[Count]);
                                                    list.Sort(delegate(score s1, score s2) { return s2.Score.CompareTo(s1.Score); });
                                                    for (int Count = 0; Count < Score.Length; Count++) Score[Count] = list[Count];
                                                    // Clearing Keyboard_Result lets the next frame
                                                    // rescan for another player with a highscore.
                                                    Keyboard_Result = null;
                                                }
                                            }
                                        }
                                        
                                        //GAME OVER
                                        if (!Highscore_Entered)
                                        {
                                            // After at least one name has been entered,
                                            // SaveGameRequested is 120 and the game fades to the
                                            // highscore table; if no one qualified, it fades to
                                            // the title.
                                            if (SaveGameRequested == 120) FadeTo(state.Highscores);
                                            else FadeTo(state.Title);
                                        }
                                    }
                                }
                                else GO_Timer--;
                            }
                            else
                            {
                                Grenade_Delay--;
                                // Music is resumed only on the frame Grenade_Delay reaches zero,
                                // and only if it is in the paused state.
                                if (Grenade_Delay == 0)
                                {
                                    //UNPAUSE MUSIC
                                    if (Music.IsPaused) Music.Resume();
                                }
                            }
                        }
                        Flash_Move();
                        Blood_Move();
                        Hit_Move();
                        Boom_Move();
                        Fadeout_Move();
                        Powerup_Move();
                        // Screen_Shake is decremented before it is tested, so on the frame it
                        // drops from 1 to 0 the offset already returns to zero. Otherwise each
                        // frame picks a new random offset between -3 and 3 on each axis through
                        // MyMath.GetRandomInteger.
                        if (Slow_Down_Counter > 0) Slow_Down_Counter--;
                        if (Screen_Shake > 0) Screen_Shake--;
                        if (Screen_Shake > 0)
                            Shake = new Vector2(MyMath.GetRandomInteger(-3, 3), MyMath.GetRandomInteger(-3, 3));
                        else Shake = Vector2.Zero;
                        // The weapons help appears once, when Help.Weapon_Timer first reaches
                        // Help.Weapon_Timer_Max; the timer only advances while the world is
                        // running.
                        if (!Help.Show_Weapons)
                        {
                            if (Help.Weapon_Timer < Help.Weapon_Timer_Max)
                            {
                                Help.Weapon_Timer++;
                                if (Help.Weapon_Timer == Help.Weapon_Timer_Max)
                                {
                                    Help_Pause("Press the Left Trigger to switch Weapons", "Your weapons include Shotgun, Machine Gun, and Sniper Rifle", 360 - (image_sdg_bar.Height / 2), 4);
                                    Help.Show_Weapons = true;
                                }
                            }
                        }

                    }
                    else
                    {
                        //GAME PAUSE COUNTER
                        Pause_Counter++;
                        // Pause_Counter cycles from 0 to 60: it resets on the frame it would reach
                        // 61.
                        if (Pause_Counter > 60) Pause_Counter = 0;

                        //HELP BAR
                        Help.Move += 0.2f;
                        // Help.Move advances by 0.2 per frame and wraps at 360. Help.Counter also
                        // counts down here, and it has to reach zero before help can be dismissed.
                        if (Help.Move >= 360f) Help.Move = 0f;

                        //COOLDOWN
                        if (Help.Counter > 0f) Help.Counter--;
                    }
                }
            }

            // Minigame_Move is called every frame, outside the input and world gates, whatever the
            // minigame, pause and warning flags are.
            Minigame_Move();

            if (!Pause)
            {
                // Text_Move and everything after it stop while the game is paused.
                Text_Move();

                //BORDER FADE IN AND OUT
                if (Warning_Protect)
                {
                    //EXIT WARNING SCREEN
                    for (Player_Number = 0; Player_Number < 4; Player_Number++)
                    {
                        // The protect warning is cleared by the first fresh A press on any pad.
                        // The break stops the scan after it, so other pads' A flags are not
                        // updated that frame.
                        Control = GamePad.GetState((PlayerIndex)Player_Number);
                        if (Control.Buttons.A == ButtonState.Released) Player[Player_Number].A_Pressed = false;
                        if (Control.Buttons.A == ButtonState.Pressed && !Player[Player_Number].A_Pressed)
                        {
                            Warning_Protect = false;
                            MySoundBank.PlayCue("click");
                            Player[Player_Number].A_Pressed = true;
                            break;
                        }
                    }

                    // Border_Blink cycles through 0 to 29 while the warning shows and through 0 to
                    // 3 otherwise, giving a slower blink during the warning.
                    Border_Blink++;
                    if (Border_Blink >= 30) Border_Blink = 0;
                }
                else
                {
                    Border_Blink++;
                    if (Border_Blink >= 4) Border_Blink = 0;
                }

                // Rotation climbs by one per frame and resets at exactly 360, outside the
                // pause-independent parts, so it freezes while paused.
                Rotation++;
                if (Rotation == 360f) Rotation = 0f;
            }
        }
    }
}
