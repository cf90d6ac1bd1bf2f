/*
 * Draws the in-game play screen each frame and keeps the blood-drop particles that scatter across
 * it. Play_Draw issues its spriteBatch calls in a fixed sequence: arena border, player power-up
 * effects, zombies, the orb with its saw, bodies, blood, flashes, hits, heads, explosions, fades,
 * the game-over overlay, the four player HUD columns, then the pause screen or help bars, and
 * finally the minigame. Blood_Create appends drops to the shared Blood_Drops list. Blood_Move
 * advances and slows each drop and turns it into a splatter once its speed falls below 1.
 * Blood_Draw renders whichever drops are still in the list.
 */
using System;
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
		#region Draw

		/// <summary>
		/// Builds the whole play frame from shared game state and changes none of it, so the order
		/// of the calls below is the only thing that decides which sprites are issued after which.
		/// </summary>
		private void Play_Draw()
		{
			// This reduces to "not warning, or Border_Blink below 15". During a Warning_Protect
			// the border therefore shows only on some values of Border_Blink, which makes it
			// blink.
			if (!Warning_Protect || (Warning_Protect && Border_Blink < 15))
			{
				// While the orb is carried, the yellow border is drawn only when Border_Blink is
				// below 2, so it flashes briefly instead of staying lit.
				if (Coin.Is_Being_Carried)
				{
					if (Border_Blink < 2)
					{
						// Four 2-pixel strips outline the 1024x576 arena whose corner is at
						// (128,72). The right and bottom strips are pulled in by 2 so they end
						// exactly at x 1152 and y 648.
						spriteBatch.Draw(image_box, new Rectangle(128, 72, 1024, 2), Color.Yellow);
						spriteBatch.Draw(image_box, new Rectangle(128, 72, 2, 576), Color.Yellow);
						spriteBatch.Draw(image_box, new Rectangle(1152 - 2, 72, 2, 576), Color.Yellow);
						spriteBatch.Draw(image_box, new Rectangle(128, 648 - 2, 1024, 2), Color.Yellow);
					}
				}
				else
				{
					// When the orb is not carried, the same outline is drawn in white at alpha 32,
					// giving a faint border.
					spriteBatch.Draw(image_box, new Rectangle(128, 72, 1024, 2), new Color(255, 255, 255, 32));
					spriteBatch.Draw(image_box, new Rectangle(128, 72, 2, 576), new Color(255, 255, 255, 32));
					spriteBatch.Draw(image_box, new Rectangle(1152 - 2, 72, 2, 576), new Color(255, 255, 255, 32));
					spriteBatch.Draw(image_box, new Rectangle(128, 648 - 2, 1024, 2), new Color(255, 255, 255, 32));
				}
			}

			// There are exactly four player slots, and only active players get power-up effects
			// drawn.
			for (int a = 0; a < 4; a++)
			{
				if (Player[a].Active)
				{
					if (Player[a].Health_Counter > 0)
						spriteBatch.Draw(image_health, Player[a].Position,
														null, Color.LightGreen, MathHelper.ToRadians(Player[a].Health_Rotation),
														new Vector2(image_health.Width / 2, image_health.Height / 2), 1.0f, SpriteEffects.None, 0f);
					// The mine turns once over its lifetime: the angle is lerped from 0 to 360 by
					// Mine_Counter over Mine_Counter_Max, so a counter at half its maximum draws
					// it at 180 degrees.
					if (Player[a].Mine_Counter > 0)
						spriteBatch.Draw(image_mine, Player[a].Mine_Position,
														null, Color.White, MathHelper.ToRadians(MathHelper.Lerp(0, 360, Player[a].Mine_Counter / Player[a].Mine_Counter_Max)),
														new Vector2(image_mine.Width / 2, image_mine.Height / 2), 1.0f, SpriteEffects.None, 0f);
					// Protection turns with Rotation and speed-run with 360 minus Rotation, so the
					// two overlays spin in opposite directions.
					if (Player[a].Protection_Counter > 0)
						spriteBatch.Draw(image_power_protection, Player[a].Position,
														null, Color.White, MathHelper.ToRadians(Rotation),
														new Vector2(image_power_protection.Width / 2, image_power_protection.Height / 2), 1.0f, SpriteEffects.None, 0f);
					if (Player[a].SpeedRun_Counter > 0)
						spriteBatch.Draw(image_power_speedrun, Player[a].Position,
														null, Color.White, MathHelper.ToRadians(360 - Rotation),
														new Vector2(image_power_speedrun.Width / 2, image_power_speedrun.Height / 2), 1.0f, SpriteEffects.None, 0f);
				}
			}

			Zombie_Draw();

			// The back icon, the saw and the orb all share Coin.Position. The saw shrinks from
			// scale 1 to 0 as Saw.Scale_Counter climbs to Saw.Scale_Counter_Max.
			spriteBatch.Draw(image_grenade_icon_back, Coin.Position,
												null, Color.White, MathHelper.ToRadians(Rotation),
												new Vector2(image_grenade_icon_back.Width / 2, image_grenade_icon_back.Height / 2), MyMath.Lerp(0.5f, 1.5f), SpriteEffects.None, 0f);
			spriteBatch.Draw(image_saw, Coin.Position,
												null, Color.White, MathHelper.ToRadians(Saw.Rotation),
												new Vector2(image_saw.Width / 2, image_saw.Height / 2), MathHelper.Lerp(1.0f, 0.0f, Saw.Scale_Counter / Saw.Scale_Counter_Max), SpriteEffects.None, 0f);
			spriteBatch.Draw(image_coin, Coin.Position,
												null, Color.White, MathHelper.ToRadians(Coin.Rotation),
												new Vector2(image_coin.Width / 2, image_coin.Height / 2), 1.0f, SpriteEffects.None, 0f);

			// Bodies and heads are drawn in separate passes so that blood, flashes and hits fall
			// between them. Both passes are skipped during Warning_Protect.
			if (!Warning_Protect)
				Player_Draw_Body();

			Blood_Draw();
			Flash_Draw();
			Hit_Draw();

			if (!Warning_Protect)
				Player_Draw_Head();

			Boom_Draw();

			Fadeout_Draw();

			// The overlay waits until Grenade_Delay reaches 0. The black veil fades from alpha 128
			// to 0 as GO_Timer rises to GO_Timer_Max. For example, at half the maximum the veil
			// has alpha 64 and the text has alpha 127.
			if (Game_Over &&
				Grenade_Delay == 0)
			{
				spriteBatch.Draw(image_box, new Rectangle(0, 0, 1280, 720), new Color(0, 0, 0, (int)MathHelper.Lerp(128, 0, GO_Timer / GO_Timer_Max)));
				spriteBatch.Draw(image_game_over, new Vector2(640 - image_game_over.Width / 2, 360 - image_game_over.Height / 2),
					new Color(255, 255, 255, (int)MathHelper.Lerp(255, 0, GO_Timer / GO_Timer_Max)));

				if (Orb_Escaped)
					spriteBatch.DrawString(Font_Large, "YOU FAILED TO PROTECT THE POWER ORB", new Vector2(640, 360 + image_game_over.Height / 2),
						new Color(255, 255, 0, (int)MathHelper.Lerp(255, 0, GO_Timer / GO_Timer_Max)), 0.0f,
						new Vector2(Font_Large.MeasureString("YOU FAILED TO PROTECT THE POWER ORB").X / 2, 0.0f), 0.5f, SpriteEffects.None, 0);
			}

			#region Player Texts

			// Each player has a HUD column centred at x = 256 + a*256, which gives 256, 512, 768
			// and 1024.
			for (int a = 0; a < 4; a++)
			{
				// A score is hidden only when help is aimed at this exact player and Pause_Counter
				// is 30 or more, so the targeted score blinks. A Help.Player of 4 leaves every
				// score shown.
				if ((!Help.Active ||
						(Help.Active && (Help.Player == 4 || (Help.Player < 4 && (a != Help.Player || (a == Help.Player && Pause_Counter < 30)))))))
				{
					spriteBatch.DrawString(Font_Large, Player[a].Score_Display, new Vector2(256 + (a * 256), 50 + Adjust), Color.White,
					0, new Vector2(Font_Large.MeasureString(Player[a].Score_Display).X / 2, 0), 0.75f, SpriteEffects.None, 0);
				}

				// The black 160-wide backing bar is centred on the column. The life bar inside it
				// is inset 2 pixels and is at most 156 wide.
				spriteBatch.Draw(image_box, new Rectangle(256 + (a * 256) - 80, 90 + Adjust, 160, 20), Color.Black);
				if (Player[a].Active == true)
				{
					if (Player[a].Is_Dead == false)
					{
						// The colour runs from red to light green by Life/100. A Life of 50 gives
						// the midpoint colour.
						spriteBatch.Draw(image_box, new Rectangle(256 + (a * 256) - 78, 92 + Adjust, (int)MathHelper.Lerp(0, 156, Player[a].Life / 100), 16), Color.Lerp(Color.Red, Color.LightGreen, Player[a].Life / 100.0f));

						// The weapon label's y offset lerps from 0 to 22 by (Special_Y + 75) /
						// 185. A Special_Y of -75 adds nothing and 110 adds 22, so the label
						// slides with the specials panel.
						if (Player[a].Chainsaw_Active)
							spriteBatch.DrawString(Font_Large, "CHAINSAW", new Vector2(256 + (a * 256), 138 + Adjust + MathHelper.Lerp(0, 22, (Player[a].Special_Y + 75.0f) / 185.0f)),
								Color.White, 0.0f, new Vector2(Font_Large.MeasureString("CHAINSAW").X / 2, 0.0f), 0.4f, SpriteEffects.None, 0);
						else
						{
							if (Player[a].Gun == (int)gun.shotgun)
								spriteBatch.DrawString(Font_Large, "SHOTGUN", new Vector2(256 + (a * 256), 138 + Adjust + MathHelper.Lerp(0, 22, (Player[a].Special_Y + 75.0f) / 185.0f)),
									Color.White, 0.0f, new Vector2(Font_Large.MeasureString("SHOTGUN").X / 2, 0.0f), 0.4f, SpriteEffects.None, 0);
							else if (Player[a].Gun == (int)gun.machine)
								spriteBatch.DrawString(Font_Large, "MACHINE GUN", new Vector2(256 + (a * 256), 138 + Adjust + MathHelper.Lerp(0, 22, (Player[a].Special_Y + 75.0f) / 185.0f)),
									Color.White, 0.0f, new Vector2(Font_Large.MeasureString("MACHINE GUN").X / 2, 0.0f), 0.4f, SpriteEffects.None, 0);
							else
								spriteBatch.DrawString(Font_Large, "SNIPER RIFLE", new Vector2(256 + (a * 256), 138 + Adjust + MathHelper.Lerp(0, 22, (Player[a].Special_Y + 75.0f) / 185.0f)),
									Color.White, 0.0f, new Vector2(Font_Large.MeasureString("SNIPER RIFLE").X / 2, 0.0f), 0.4f, SpriteEffects.None, 0);
						}

						// Five power-up slots are spaced 30.75 apart, with offsets from -61.5 to
						// +61.5 around the column centre.
						for (int b = 0; b < 5; b++)
						{
							// While a chainsaw or health regeneration is running, every slot shows
							// the crossed icon. It fades to transparent as Special_Y moves from
							// -75 to 110.
							if (Player[a].Chainsaw_Active || Player[a].Health_Counter > 0)
								spriteBatch.Draw(image_powerup_x, new Vector2(256 + (a * 256) - 61.5f + (b * 30.75f), 125 + Adjust),
									null, Color.Lerp(Color.White, new Color(255, 255, 255, 0), (Player[a].Special_Y + 75) / 185.0f), 0,
									new Vector2(image_powerup_x.Width / 2, image_powerup_x.Height / 2), 0.7f, SpriteEffects.None, 0);
							else
							{
								// Slots below the Powerups count are drawn white and the remaining
								// slots black, so a count of 3 fills slots 0 to 2.
								if (Player[a].Powerups > b)
									spriteBatch.Draw(image_powerup, new Vector2(256 + (a * 256) - 61.5f + (b * 30.75f), 125 + Adjust),
									null, Color.Lerp(Color.White, new Color(255, 255, 255, 0), (Player[a].Special_Y + 75) / 185.0f), 0,
									new Vector2(image_powerup.Width / 2, image_powerup.Height / 2), 0.7f, SpriteEffects.None, 0);
								else
									spriteBatch.Draw(image_powerup, new Vector2(256 + (a * 256) - 61.5f + (b * 30.75f), 125 + Adjust),
									null, Color.Lerp(Color.Black, Color.Transparent, (Player[a].Special_Y + 75) / 185.0f), 0,
									new Vector2(image_powerup.Width / 2, image_powerup.Height / 2), 0.7f, SpriteEffects.None, 0);
							}
						}

						// The orange bars cover the power-up row and shrink as their counters
						// fall, because width is the counter over its maximum times 156.
						if (Player[a].Chainsaw_Active)
							spriteBatch.Draw(image_box, new Rectangle(256 + (a * 256) - 78, 110 + Adjust,
								(int)MathHelper.Lerp(0, 156, Player[a].Chainsaw_Counter / Player[a].Chainsaw_Counter_Max), 30), Color.Orange);

						if (Player[a].Health_Counter > 0)
							spriteBatch.Draw(image_box, new Rectangle(256 + (a * 256) - 78, 110 + Adjust, (int)MathHelper.Lerp(0, 156, Player[a].Health_Counter / Player[a].Health_Counter_Max), 30), Color.Orange);
					}
					else
						spriteBatch.DrawString(Font, "DEAD", new Vector2(256 + (a * 256), 101 + Adjust), Color.White, 0.0f, new Vector2(Font.MeasureString("DEAD").X / 2, Font.MeasureString("0").Y / 2), 0.75f, SpriteEffects.None, 0);
				}
				else
				{
					// An inactive slot invites the player to join, but in trial mode it shows
					// TRIAL MODE instead.
					if (!Guide.IsTrialMode)
						spriteBatch.DrawString(Font, "START", new Vector2(256 + (a * 256), 101 + Adjust), Color.White, 0.0f, new Vector2(Font.MeasureString("START").X / 2, Font.MeasureString("0").Y / 2), 0.75f, SpriteEffects.None, 0);
					else
						spriteBatch.DrawString(Font, "TRIAL MODE", new Vector2(256 + (a * 256), 101 + Adjust), Color.White, 0.0f, new Vector2(Font.MeasureString("TRIAL MODE").X / 2, Font.MeasureString("0").Y / 2), 0.75f, SpriteEffects.None, 0);
				}

				// The glow is drawn between image_specials and image_specials2, so it sits layered
				// between the two panel images.
				spriteBatch.Draw(image_specials, new Vector2(256 + (a * 256), Player[a].Special_Y), null, Color.White, 0, new Vector2(image_specials.Width / 2, 0), 1.0f, SpriteEffects.None, 0);

				// With all power-ups collected and the player alive, a glow appears at -60 when
				// the orb is near an edge; otherwise it appears at +60 if Life is 50 or less.
				// These offsets match the help arrows for [X] and [A].
				if (Player[a].Powerups == Player[a].Powerups_Max && !Player[a].Is_Dead)
				{
					// "Near an edge" means within 150 pixels of the arena border, that is x below
					// 278 or above 1002, or y below 222 or above 498.
					if (Coin.Position.X < 128 + 150 || Coin.Position.X > (128 + 1024) - 150 ||
						Coin.Position.Y < 72 + 150 || Coin.Position.Y > (72 + 576) - 150)
						spriteBatch.Draw(image_glow, new Vector2(256 + (a * 256) - 60, Player[a].Special_Y + 37), null, Color.White, MathHelper.ToRadians(Rotation), new Vector2(image_glow.Width / 2, image_glow.Height / 2), 0.75f, SpriteEffects.None, 0);
					else if (Player[a].Life <= 50)
						spriteBatch.Draw(image_glow, new Vector2(256 + (a * 256) + 60, Player[a].Special_Y + 37), null, Color.White, MathHelper.ToRadians(Rotation), new Vector2(image_glow.Width / 2, image_glow.Height / 2), 0.75f, SpriteEffects.None, 0);
				}

				spriteBatch.Draw(image_specials2, new Vector2(256 + (a * 256), Player[a].Special_Y), null, Color.White, 0, new Vector2(image_specials2.Width / 2, 0), 1.0f, SpriteEffects.None, 0);
			}

			#endregion

			// The warning sits centred horizontally, 5 pixels below the bottom of an orb drawn at
			// screen centre.
			if (Warning_Protect)
				spriteBatch.Draw(image_warning, new Vector2(640 - image_warning.Width / 2, 360 + image_coin.Height / 2 + 5), Color.White);

			Draw_Time();
			Text_Draw();

			// Pause covers the screen in black, lays the help image over it, and blinks PAUSE
			// while Pause_Counter is below 30. The help bars are not drawn during pause.
			if (Pause)
			{
				spriteBatch.Draw(image_box, new Rectangle(0, 0, 1280, 720), Color.Black);
				spriteBatch.Draw(image_help, Vector2.Zero, Color.White);

				if (Pause_Counter < 30)
					spriteBatch.DrawString(Font_Large, "PAUSE", new Vector2(640, 369), Color.White, 0, new Vector2(Font_Large.MeasureString("PAUSE").X / 2, Font_Large.MeasureString("0").Y / 2), 0.75f, SpriteEffects.None, 0);
			}
			else
			{
				#region Help
				if (Help.Active)
				{
					// The top bar slides from Help.Y to just above the screen as Help.Counter
					// rises to Help.Counter_Max. A counter of 0 means the bar is fully in place.
					spriteBatch.Draw(image_sdg_bar, new Vector2(640,
						MathHelper.Lerp(Help.Y, -image_sdg_bar.Height / 2, Help.Counter / Help.Counter_Max)),
						null, Color.White, 0.0f, new Vector2(image_sdg_bar.Width / 2, image_sdg_bar.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
					spriteBatch.DrawString(Font, Help.Texta, new Vector2(640,
						MathHelper.Lerp(Help.Y, -image_sdg_bar.Height / 2, Help.Counter / Help.Counter_Max)), Color.White, 0.0f, new Vector2(Font.MeasureString(Help.Texta).X / 2, Font.MeasureString("0").Y / 2), 1.0f, SpriteEffects.None, 0.0f);

					// The bottom bar starts one bar height below the top one and slides off the
					// bottom edge at 720, following the same counter.
					spriteBatch.Draw(image_sdg_bar, new Vector2(640,
						MathHelper.Lerp(Help.Y + image_sdg_bar.Height, 720 + image_sdg_bar.Height / 2, Help.Counter / Help.Counter_Max)), null, Color.White, 0.0f,
						new Vector2(image_sdg_bar.Width / 2, image_sdg_bar.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
					spriteBatch.DrawString(Font, Help.Textb, new Vector2(640,
						MathHelper.Lerp(Help.Y + image_sdg_bar.Height, 720 + image_sdg_bar.Height / 2, Help.Counter / Help.Counter_Max)), Color.White, 0.0f, new Vector2(Font.MeasureString(Help.Textb).X / 2, Font.MeasureString("0").Y / 2), 1.0f, SpriteEffects.None, 0.0f);

					// The [B] prompt appears only when both bars are fully in, at a counter of 0.
					if (Help.Counter == 0)
						spriteBatch.Draw(image_control_b, new Vector2(1152 - image_control_b.Width,
							Help.Y + image_sdg_bar.Height), null, Color.White, 0.0f, new Vector2(0, image_control_b.Height / 2), 1.0f, SpriteEffects.None, 0.0f);

					// The arrow target is picked by comparing Help.Texta to exact strings, so any
					// change to a help message must also change these comparisons. The arrow sits
					// below a target in the top half of the screen and flips above it otherwise.
					// Sin(Help.Move)*3 in the origin makes it bob by up to 3 pixels.
					if (Help.Texta == "The Power Orb creates Orbs for you to collect" || Help.Texta == "Your Health is getting low")
					{
						if (Powerup[0].End_Position.Y < 360)
							spriteBatch.Draw(image_help_arrow, new Vector2(Powerup[0].End_Position.X, Powerup[0].End_Position.Y + 25), null, Color.White, 0.0f,
								new Vector2(image_help_arrow.Width / 2, (float)(Math.Sin(Help.Move) * 3)), 1.0f, SpriteEffects.None, 0.0f);
						else
							spriteBatch.Draw(image_help_arrow, new Vector2(Powerup[0].End_Position.X, Powerup[0].End_Position.Y - 25), null, Color.White, 0.0f,
								new Vector2(image_help_arrow.Width / 2, image_help_arrow.Height + (float)(Math.Sin(Help.Move) * 3)), 1.0f, SpriteEffects.FlipVertically, 0.0f);
					}
					else if (Help.Texta == "A monster is stealing the Power Orb")
					{
						if (Coin.Position.Y < 360)
							spriteBatch.Draw(image_help_arrow, new Vector2(Coin.Position.X, Coin.Position.Y + 25), null, Color.White, 0.0f,
								new Vector2(image_help_arrow.Width / 2, (float)(Math.Sin(Help.Move) * 3)), 1.0f, SpriteEffects.None, 0.0f);
						else
							spriteBatch.Draw(image_help_arrow, new Vector2(Coin.Position.X, Coin.Position.Y - 25), null, Color.White, 0.0f,
								new Vector2(image_help_arrow.Width / 2, image_help_arrow.Height + (float)(Math.Sin(Help.Move) * 3)), 1.0f, SpriteEffects.FlipVertically, 0.0f);
					}
					else if (Help.Texta == "Press [X] to bring the power orb back to the center")
						spriteBatch.Draw(image_help_arrow, new Vector2(256 + (Help.Player * 256) - 60, Player[Help.Player].Special_Y + 50), null, Color.White, 0.0f,
							new Vector2(image_help_arrow.Width / 2, (float)(Math.Sin(Help.Move) * 3)), 1.0f, SpriteEffects.None, 0.0f);
					else if (Help.Texta == "Press [A] to Regenertate your health")
						spriteBatch.Draw(image_help_arrow, new Vector2(256 + (Help.Player * 256) + 60, Player[Help.Player].Special_Y + 50), null, Color.White, 0.0f,
							new Vector2(image_help_arrow.Width / 2, (float)(Math.Sin(Help.Move) * 3)), 1.0f, SpriteEffects.None, 0.0f);
					else if (Help.Texta == "You have collected 5 Orbs and can now use a Special Weapon")
					{
						// With no single target, two arrows bracket the centre of the specials
						// panel at ±20.
						spriteBatch.Draw(image_help_arrow, new Vector2(256 + (Help.Player * 256) + 20, Player[Help.Player].Special_Y + 50),
							null, Color.White, 0.0f, new Vector2(image_help_arrow.Width / 2, (float)(Math.Sin(Help.Move) * 3)), 1.0f, SpriteEffects.None, 0.0f);
						spriteBatch.Draw(image_help_arrow, new Vector2(256 + (Help.Player * 256) - 20, Player[Help.Player].Special_Y + 50), null, Color.White, 0.0f,
							new Vector2(image_help_arrow.Width / 2, (float)(Math.Sin(Help.Move) * 3)), 1.0f, SpriteEffects.None, 0.0f);
					}
				}
				#endregion
			}

			// The minigame is drawn after everything else, including the pause screen.
			Minigame_Draw();
		}

		#endregion
		#region Blood

		/// <summary>
		/// Each new drop is appended with a random scale from 0.5 to 1.0 and is rotated to face its
		/// direction of travel.
		/// </summary>
		private void Blood_Create(Vector2 position, Vector2 direction, float speed, Color colour)
		{
			Blood_Drops.Add(new blood());
			Blood_Drops[Blood_Drops.Count - 1].Position = position;
			Blood_Drops[Blood_Drops.Count - 1].Direction = direction;
			Blood_Drops[Blood_Drops.Count - 1].Speed = speed;
			Blood_Drops[Blood_Drops.Count - 1].Scale = MathHelper.Lerp(0.5f, 1.0f, (float)MyMath.GetRandomDouble());
			Blood_Drops[Blood_Drops.Count - 1].Rotation = MyMath.GetAngle(direction);
			Blood_Drops[Blood_Drops.Count - 1].Colour = colour;
		}

		private void Blood_Move()
		{
			for (int a = 0; a < Blood_Drops.Count; a++)
			{
				Blood_Drops[a].Position += Blood_Drops[a].Direction * Blood_Drops[a].Speed;
				// Speed is divided by Blood_Slowdown on every move. Starting at 8 with a slowdown
				// of 2, the drop moves 8, 4, 2 and 1 times its direction, for 15 in all, and is
				// removed once its speed reaches 0.5. A drop whose speed starts at 1 or more ends
				// only if Blood_Slowdown is greater than 1.
				Blood_Drops[a].Speed /= Blood_Slowdown;

				if (Blood_Drops[a].Speed < 1.0f)
				{
					// The splatter is made from index a before the drop is removed, so it can
					// still read that drop.
					Splatter_Create(a, splatter_type.Blood);

					Blood_Drops.RemoveAt(a);
					// Stepping the index back after RemoveAt keeps the drop that shifted into slot
					// a from being skipped.
					a--;
				}
			}
		}

		/// <summary>
		/// Draws each drop that is still moving, centred on its position with its own colour,
		/// rotation and scale.
		/// </summary>
		private void Blood_Draw()
		{
			for (int a = 0; a < Blood_Drops.Count; a++)
				spriteBatch.Draw(image_blood_drop, Blood_Drops[a].Position, null,
											   Blood_Drops[a].Colour, Blood_Drops[a].Rotation, new Vector2(image_blood_drop.Width / 2, image_blood_drop.Height / 2),
											   Blood_Drops[a].Scale, SpriteEffects.None, 0.0f);
		}

		#endregion
	}
}
