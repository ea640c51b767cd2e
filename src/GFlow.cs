/*
 * Runs a tilt-controlled chase game on a single form. A 40 ms timer only invalidates the form, so
 * each OnPaint is one game step. That step reads a G-vector from HTCGSensor, accelerates and moves
 * the player, clamps the player and the enemies to the client area, advances the enemies and then
 * the player's ring chain (which also scores hits), and draws everything into a back buffer that
 * is copied to the screen. Player, enemy array, Score, the frame-parity flag and the last paint
 * time are shared across these calls, so their order within OnPaint matters. Menu handlers only
 * flip display flags or rebuild the game through CreatePlayerAndEnemys.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Sensors;

namespace G_Flow
{
	/// <summary>
	/// The form holds all game state and runs the game loop in OnPaint; there is no separate model
	/// object.
	/// </summary>
	public class GFlow : System.Windows.Forms.Form
	{
		
		/// <summary>
		/// Native GetDeviceCaps from Coredll. OnPaint calls it only while myDPM is still zero, to
		/// get the factor that sensor readings are scaled by.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("Coredll", 
			 EntryPoint="GetDeviceCaps")]
			 private static extern int GetDeviceCaps(
			 IntPtr hdc,          
			 int nIndex 
			 );

		/// <summary>
		/// Dispose disposes this container only when it is non-null.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		/// <summary>
		/// Set up in InitializeComponent as enabled with a 40 ms interval. Its tick does no game
		/// work itself; the game advances once per paint.
		/// </summary>
		private System.Windows.Forms.Timer myTimer;
		private System.Windows.Forms.Label LabelX;
		private System.Windows.Forms.Label LabelY;
		private System.Windows.Forms.Label LabelZ;
		private System.Windows.Forms.Label PlayerStatLabel;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem6;

		/// <summary>
		/// Pens and brushes are kept for the life of the form and are released in Dispose. This one
		/// outlines the player body.
		/// </summary>
		private System.Drawing.Pen BlackLine = new System.Drawing.Pen(System.Drawing.Color.Black,3);
		/// <summary>
		/// Draws rings of living enemies and, when DrawLines is set, the links between them.
		/// </summary>
		private System.Drawing.Pen GreyLine = new System.Drawing.Pen(System.Drawing.Color.Gray,3);
		/// <summary>
		/// Outlines living enemy bodies.
		/// </summary>
		private System.Drawing.Pen RedLine = new System.Drawing.Pen(System.Drawing.Color.Red,4);
		/// <summary>
		/// Outlines collectable rings that belong to rammed enemies.
		/// </summary>
		private System.Drawing.Pen BlueLine = new System.Drawing.Pen(System.Drawing.Color.Blue,2);
		/// <summary>
		/// Draws the player's chain links when DrawLines is set.
		/// </summary>
		private System.Drawing.Pen DarkGrayLine = new System.Drawing.Pen(System.Drawing.Color.DarkGray,3);

		/// <summary>
		/// Read once per paint through GetGVector.
		/// </summary>
		private HTCGSensor mySensor = new HTCGSensor();
		/// <summary>
		/// TickCount of the previous paint. now minus this value is the elapsed milliseconds used
		/// for movement and the frame-rate display. It starts at construction time, so the first
		/// frame's interval also includes startup.
		/// </summary>
		private int myLastPaint = Environment.TickCount;

		private System.Drawing.SolidBrush PlayerBrushRed = new System.Drawing.SolidBrush(System.Drawing.Color.Red);
		/// <summary>
		/// Used for the score and frame-rate text.
		/// </summary>
		private System.Drawing.SolidBrush TextBrushBlue = new System.Drawing.SolidBrush(System.Drawing.Color.CornflowerBlue);
		System.Drawing.Font myFont = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif,
			10,System.Drawing.FontStyle.Bold);

		
		/// <summary>
		/// A limit on each velocity axis of the player. An acceleration that would take an axis
		/// past ±150 is dropped for that frame.
		/// </summary>
		private const int maxPlayerSpeed = 150;
		/// <summary>
		/// Clamp for each axis of the scaled G-vector before it is added to the player's velocity.
		/// </summary>
		private const int maxAccel = 10;
		/// <summary>
		/// Divisor for how far an enemy ring moves toward its leader each frame. Player rings use a
		/// fixed 5 instead.
		/// </summary>
		private const int PartFollowSpeed = 10;
		/// <summary>
		/// Size given to every ring, player and enemy alike. It sets the follow-distance thresholds
		/// and the collection box.
		/// </summary>
		private const int AddonSize = 12;
		/// <summary>
		/// Number of enemies. It is also the loop bound for every enemy pass.
		/// </summary>
		private const int MaxEnemys = 20;
		/// <summary>
		/// Margin used to shrink the dead zone that random target headings are rejected from.
		/// </summary>
		private const int MaxSpeedMod = 3;
		
		/// <summary>
		/// The player's rings are indexed 0 to 22 in every loop; ring 0 follows the player and each
		/// later ring follows the one before it.
		/// </summary>
		private Player playerOne;
		/// <summary>
		/// Rebuilt by CreatePlayerAndEnemys. Each enemy carries exactly two rings.
		/// </summary>
		private Enemy[] Enemys;
		/// <summary>
		/// Ramming an enemy adds 200 and collecting a ring adds 75. Reset sets it back to 0.
		/// </summary>
		private int Score;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.MenuItem menuItem10;
		private System.Windows.Forms.MenuItem DebugToggleButton;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.Label LabelAbout;
		/// <summary>
		/// Flipped at the start of every paint. Ring pulsing only steps when it is true, so pulses
		/// advance every other frame.
		/// </summary>
		private bool OddOrEvenFrame;
		/// <summary>
		/// Mirrors whether the debug labels are shown, for DebugToggleButton_Click.
		/// </summary>
		private bool IsDebugOn;
		/// <summary>
		/// When set, renderPlayer and renderEnemys draw a line from each ring to its leader.
		/// </summary>
		private bool DrawLines;
		/// <summary>
		/// When set, OnPaint writes a frames-per-second figure next to the score.
		/// </summary>
		private bool ShowFrameRate;
		/// <summary>
		/// Mirrors LabelAbout's visibility, for menuItem4_Click.
		/// </summary>
		private bool ShowAbout;
		/// <summary>
		/// Off-screen bitmap sized to the client area. It is always created or released together
		/// with myBackBufferGraphics.
		/// </summary>
		private Bitmap myBackBuffer;
		private Graphics myBackBufferGraphics;
		/// <summary>
		/// Zero until the first paint, which fills it once; it is never refreshed afterwards.
		/// </summary>
		private double myDPM;
		/// <summary>
		/// One generator shared by setup and every random heading choice.
		/// </summary>
		private Random MyRandom;

		/// <summary>
		/// InitializeComponent must run first: it creates the labels hidden below and sets
		/// ClientSize, which CreatePlayerAndEnemys reads. MyRandom must exist before
		/// CreatePlayerAndEnemys uses it.
		/// </summary>
		public GFlow()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			MyRandom = new Random();
			CreatePlayerAndEnemys();
			PlayerStatLabel.Visible = false;
			LabelX.Visible = false;
			LabelY.Visible = false;
			IsDebugOn = false;

			this.MinimizeBox = true;

		}

		/// <summary>
		/// Sets up the player, its ring chain and the enemies, for the constructor and for Reset.
		/// </summary>
		private void CreatePlayerAndEnemys()
		{
			// The player starts in the centre of the current client area; with the designed
			// 480×588 size that is (240, 294). The body is 24×24.
			playerOne = new Player(((this.ClientSize.Width)/2),(this.ClientSize.Height)/2, 24, 24,100,100);

			//----------Create Players Addon Array-----
			for(int tempInt = 0;tempInt < 23;tempInt++)
			{
				//----------Create Random satelites---
				bool upOrDown = false;
				// Next(0,2) returns 0 or 1, so each ring has an even chance of starting its pulse
				// growing or shrinking.
				if(MyRandom.Next(0,2) > 0)
					upOrDown = true;
				// Every ring starts on top of the player with Size AddonSize. The fourth argument
				// is random in 6..17, because Next's upper bound is exclusive.
				playerOne.PlayersAddons[tempInt] = new PlayerAddon(playerOne.Pos.X,playerOne.Pos.Y,AddonSize,MyRandom.Next(6,18),upOrDown,12.0f,2);
			}
			// Only rings 0 and 1 start active (type 1). updatePlayer activates one more ring, the
			// lowest-indexed type 2 ring, per enemy rammed.
			playerOne.PlayersAddons[0].AddonType = 1;
			playerOne.PlayersAddons[1].AddonType = 1;
			//----------Create Enemys--------------
			Enemys = new Enemy[MaxEnemys];
			// The array is replaced, so Reset brings every enemy back as new rather than reviving
			// the old ones.
			for(int tempEnemyCount = 0; tempEnemyCount < MaxEnemys;tempEnemyCount++)
			{
				// Enemies appear at a random point anywhere in the client area, possibly under the
				// player. Their bodies are 16×16.
				Enemys[tempEnemyCount] = new Enemy(MyRandom.Next(0,this.ClientSize.Width),MyRandom.Next(0,this.ClientSize.Height),16,16,100,100,true);
				for(int tempAddonCount = 0; tempAddonCount < 2; tempAddonCount++)
				{
					//----------Create Random satelites---
					bool upOrDown = false;
					if(MyRandom.Next(0,2) > 0)
						upOrDown = true;
					// Enemy rings start on their owner's position, with the same size rules as the
					// player's rings.
					Enemys[tempEnemyCount].EnemyAddons[tempAddonCount] = new PlayerAddon(Enemys[tempEnemyCount].Pos.X,Enemys[tempEnemyCount].Pos.Y,AddonSize,MyRandom.Next(6,18),upOrDown,100.0f,2);
					// Type 1 rings follow a living enemy and are drawn grey. Type 0 rings stay
					// hidden until the enemy is rammed, and then become collectable.
					Enemys[tempEnemyCount].EnemyAddons[tempAddonCount].AddonType = MyRandom.Next(0,2);
				}
			}
		}

		/// <summary>
		/// Invalidating leads to OnPaint, where the whole game step happens.
		/// </summary>
		private void myTimer_Tick (object sender, System.EventArgs e) 
		{
			// Tell framework to re-invalidate this form.
			Invalidate();
		}

		/// <summary>
		/// Releases back buffer and graphics currently in use.
		/// </summary>
		private void DisposeBackBuffer()
		{
			// Both fields are set back to null, so PrepareBackBuffer sees the buffer as missing
			// and rebuilds it.
			if (myBackBuffer != null)
			{
				myBackBuffer.Dispose();
				myBackBuffer = null;
			}				
			if (myBackBufferGraphics != null)
			{
				myBackBufferGraphics.Dispose();
				myBackBufferGraphics = null;
			}
		}

		/// <summary>
		/// Reuses the buffer while the client size is unchanged, and rebuilds it when it is first
		/// needed or after a resize.
		/// </summary>
		private void PrepareBackBuffer()
		{
			// A width or height mismatch, for example after the client area changes, forces a
			// fresh bitmap.
			if (myBackBuffer == null ||
				myBackBuffer.Width != this.ClientSize.Width ||
				myBackBuffer.Height != this.ClientSize.Height)
			{
				// Release old backbuffer, if there is one.
				DisposeBackBuffer();

				// Allocate new ones to match the current form's size.
				myBackBuffer = new Bitmap(this.ClientSize.Width,
					this.ClientSize.Height,
					System.Drawing.Imaging.PixelFormat.Format32bppArgb);
				// The Graphics belongs to the specific bitmap, so it has to be recreated with it.
				myBackBufferGraphics = Graphics.FromImage(myBackBuffer);
			}
		}

		protected override void OnPaintBackground(PaintEventArgs e) 
		{
			// This is a double-buffered drawing method, so disable .net's default "erase
			// the screen first" behavior that is typically very slow, to avoid producing excess flicker.
		}

		/// <summary>
		/// One game step per call, in this order: sensor, physics, bounds, enemy update, player
		/// update and collisions, render, present. Bounds run before the updates, so enemies moved
		/// in updateEnemys are only clamped on the next frame.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e) 
		{
			
			
			// The base handler still runs first, so any Paint event subscribers draw before the
			// game frame is copied over the window.
			base.OnPaint(e);
			
			IntPtr hdc;
			// Flips the frame parity used by the ring pulse code.
			if(OddOrEvenFrame)
				OddOrEvenFrame = false;
			else
				OddOrEvenFrame = true;
			// Update DPM once per form.
			if (myDPM == 0)
			{
				// The HDC taken from e.Graphics must be released before e.Graphics is used again;
				// this happens before the back buffer is drawn to the screen.
				hdc = e.Graphics.GetHdc();
				// The value from GetDeviceCaps is multiplied by 39.3700787 and stored, so later
				// readings are scaled by a fixed per-device factor.
				myDPM = GetDeviceCaps(hdc, 88 );
				myDPM *= 39.3700787;
				e.Graphics.ReleaseHdc(hdc);
			}

			// Track current time
			int now = Environment.TickCount;
						
			// Scaled here by myDPM, and scaled again by 0.0005 inside ApplyDevicePhysics.
			GVector gVector = mySensor.GetGVector();
			// We need to scale the readings by DPM.
			gVector = gVector.Scale(myDPM);
										  		
			// Prepare that helper backbuffer and its etc etc...
			PrepareBackBuffer();
			// The background has to be cleared by hand here, because OnPaintBackground does
			// nothing.
			myBackBufferGraphics.Clear(System.Drawing.SystemColors.Window);
			// Elapsed time is the gap since the previous paint, so movement per frame stays tied
			// to real time even when paints arrive late.
			ApplyDevicePhysics(gVector, now - myLastPaint);
			// Clamps the player right after its move, so the collision tests in updatePlayer see
			// an on-screen position.
			ApplyScreenBoundsOnPlayer();
			ApplyScreenBoundsOnEnemys();
			
			// Enemies move before the player update, so collisions are tested against this frame's
			// enemy positions.
			updateEnemys(now - myLastPaint);
			// updatePlayer can draw flash rings into the back buffer, so it must run after the
			// Clear and before the render calls.
			updatePlayer();

			// Enemies are drawn first so the player's rings and body appear on top.
			renderEnemys();
			renderPlayer();

			// The label and value are drawn at fixed pixel positions near the top edge.
			myBackBufferGraphics.DrawString("Score: ", myFont, TextBrushBlue, 260, 0);
			myBackBufferGraphics.DrawString(Score.ToString(), myFont, TextBrushBlue, 360, 0);
			if(ShowFrameRate)
			{
				// Frames per second come from this frame's interval only; a 40 ms gap gives
				// 1000/40 = 25.
				int tempInt = (int)Math.Round((float)1000/(now-myLastPaint));
				myBackBufferGraphics.DrawString(tempInt.ToString(), myFont, TextBrushBlue, 420, 0);
			}

			//----------Draw Created Graphics------------
			e.Graphics.DrawImage(myBackBuffer, 0, 0);

			// Updated last, because both the physics call and the frame-rate text need the old
			// value.
			myLastPaint = now;
		}

		/// <summary>
		/// Turns the tilt reading into acceleration and integrates the player's velocity and
		/// position over millisecondsElapsed.
		/// </summary>
		private void ApplyDevicePhysics(Sensors.GVector gVector, int millisecondsElapsed)
		{
			
			// After this scale, an axis reading of 30000 becomes 15 and is then clamped to 10 by
			// the checks below.
			gVector = gVector.Scale(.0005);
			
			//--------Manage Modifyers For Player------
			
			//-------Stops Player From Slipping Too Far
			if(gVector.X > maxAccel)
				gVector.X = maxAccel;
			if(gVector.X < -maxAccel)
				gVector.X = -maxAccel;
			if(gVector.Y > maxAccel)
				gVector.Y = maxAccel;
			if(gVector.Y < -maxAccel)
				gVector.Y = -maxAccel;
			//******************Debug Values******************
			int tempVector = (int)Math.Round(gVector.X);
			// Debug labels are written every frame, even while they are hidden.
			LabelX.Text = tempVector.ToString();
			tempVector = (int)Math.Round(gVector.Y);
			LabelY.Text = tempVector.ToString();
			tempVector = (int)Math.Round(gVector.Z);
			LabelZ.Text = tempVector.ToString();
			PlayerStatLabel.Text = playerOne.ToString();
			//*************************************************

			float tempX = playerOne.Velocity.X;
			// The old velocity is kept so an axis can be put back if this frame's acceleration
			// pushes it out of range.
			float tempY = playerOne.Velocity.Y;

			playerOne.Velocity.X+=(float)gVector.X;
			playerOne.Velocity.Y+=(float)gVector.Y;

			// Speed is not cut to exactly 150: an axis at 145 plus 10 would give 155, so it stays
			// at 145.
			if(playerOne.Velocity.X > maxPlayerSpeed || playerOne.Velocity.X < -maxPlayerSpeed)
				playerOne.Velocity.X = tempX;
			if(playerOne.Velocity.Y > maxPlayerSpeed || playerOne.Velocity.Y < -maxPlayerSpeed)
				playerOne.Velocity.Y = tempY;
			// Pixels moved are velocity × ms / 800, so a velocity of 150 over a 40 ms frame moves
			// 7.5 px.
			playerOne.Pos.X+=playerOne.Velocity.X*millisecondsElapsed/800.0f;
			playerOne.Pos.Y+=playerOne.Velocity.Y*millisecondsElapsed/800.0f;
			
		}

		/// <summary>
		/// Keeps the whole player body inside the client area. Touching an edge stops movement on
		/// that axis, so there is no bounce.
		/// </summary>
		private void ApplyScreenBoundsOnPlayer()
		{
			
			// For the 24 px player, halfWidth is 12, so on a 480 px wide area the centre is kept
			// between 12 and 468.
			int halfWidth = playerOne.SizeX/2;
			int halfHeight = playerOne.SizeY/2;
			int right = this.ClientSize.Width - halfWidth;
			int bottom = this.ClientSize.Height - halfHeight;

			// If we're too far to the upper left, snap to there and stop.
			if (playerOne.Pos.X < halfWidth) 
			{
				playerOne.Velocity.X = 0.0f;
				playerOne.Pos.X = halfWidth;
			}
				// If we're too far to the lower right, snap to there and stop.
			else if (playerOne.Pos.X > right) 
			{
				playerOne.Velocity.X = 0.0f;
				playerOne.Pos.X = right;
			}

			if (playerOne.Pos.Y < halfHeight) 
			{
				playerOne.Velocity.Y = 0.0f;
				playerOne.Pos.Y = halfHeight;
			}
			else if (playerOne.Pos.Y > bottom) 
			{
				playerOne.Velocity.Y = 0.0f;
				playerOne.Pos.Y = bottom;
			}
			
		}

		/// <summary>
		/// Moves the active player rings along the chain and pulses them. For each active ring it
		/// also runs the enemy tests for rammed bodies and collectable rings, scoring and
		/// activating rings on a hit.
		/// </summary>
		private void updatePlayer()
		{
			//----------Create the Players Addons------
			for(int tempA = 0; tempA < 23; tempA++)
			{
				// Only active rings move, pulse and run the tests below. Rings become active from
				// the lowest index up, so each active ring's leader is also active.
				if(playerOne.PlayersAddons[tempA].AddonType == 1)
				{
					// CurrentSize steps by 1 every other frame and turns around at SizeSmall and
					// SizeLarge. The overshooting step is undone, so the size stays inside that
					// range.
					if(OddOrEvenFrame)
					{
						if(playerOne.PlayersAddons[tempA].UpOrDown == false)
						{
							playerOne.PlayersAddons[tempA].CurrentSize--;
							if(playerOne.PlayersAddons[tempA].CurrentSize < playerOne.PlayersAddons[tempA].SizeSmall)
							{
								playerOne.PlayersAddons[tempA].CurrentSize ++;
								playerOne.PlayersAddons[tempA].UpOrDown = true;
							}
						}
						else
						{
							playerOne.PlayersAddons[tempA].CurrentSize ++;
							if(playerOne.PlayersAddons[tempA].CurrentSize > playerOne.PlayersAddons[tempA].SizeLarge)
							{
								playerOne.PlayersAddons[tempA].CurrentSize --;
								playerOne.PlayersAddons[tempA].UpOrDown = false;
							}
						}
					}
					// Ring 0 follows the player; every other ring follows the ring before it.
					Vector2D tempVec = new Vector2D(0,0);
					if(tempA == 0)
					{
						tempVec = new Vector2D(playerOne.Pos.X-playerOne.PlayersAddons[tempA].Pos.X,playerOne.Pos.Y-playerOne.PlayersAddons[tempA].Pos.Y);
					}
					else
					{
						tempVec = new Vector2D(playerOne.PlayersAddons[tempA-1].Pos.X-playerOne.PlayersAddons[tempA].Pos.X,playerOne.PlayersAddons[tempA-1].Pos.Y-playerOne.PlayersAddons[tempA].Pos.Y);
					}
					float tempDist = (float)Math.Sqrt((tempVec.X*tempVec.X)+(tempVec.Y*tempVec.Y));
					// With Size 12: at 26.4 px or more the ring closes a fifth of the gap, between
					// 18 and 26.4 px a tenth, and under 18 px only 1/320, so rings bunch up
					// loosely instead of stacking. A 40 px gap gives an 8 px step.
					if(tempDist < playerOne.PlayersAddons[tempA].Size*2.2f)
					{
						tempVec.X = tempVec.X/2;
						tempVec.Y = tempVec.Y/2;
						if(tempDist < playerOne.PlayersAddons[tempA].Size * 1.5f)
						{
							tempVec.X = tempVec.X/32;
							tempVec.Y = tempVec.Y/32;
						}
					}
					playerOne.PlayersAddons[tempA].Pos.X+=tempVec.X/5;
					playerOne.PlayersAddons[tempA].Pos.Y+=tempVec.Y/5;
					//---------Check For Enemy Collision------
					for(int tempEnemy = 0; tempEnemy < MaxEnemys; tempEnemy++)
					{
						for(int tempEnemyAddon = 0; tempEnemyAddon < 2; tempEnemyAddon ++)
						{
							// Only type 0 rings on an enemy already rammed (IsAlive false) can be
							// collected. The box reaches a full Size on each side of the ring
							// centre and is tested against the player's centre only.
							if(Enemys[tempEnemy].IsAlive == false && Enemys[tempEnemy].EnemyAddons[tempEnemyAddon].AddonType == 0)
							{
								if(playerOne.Pos.X > Enemys[tempEnemy].EnemyAddons[tempEnemyAddon].Pos.X-Enemys[tempEnemy].EnemyAddons[tempEnemyAddon].Size &&
									playerOne.Pos.X < Enemys[tempEnemy].EnemyAddons[tempEnemyAddon].Pos.X+Enemys[tempEnemy].EnemyAddons[tempEnemyAddon].Size &&
									playerOne.Pos.Y > Enemys[tempEnemy].EnemyAddons[tempEnemyAddon].Pos.Y-Enemys[tempEnemy].EnemyAddons[tempEnemyAddon].Size &&
									playerOne.Pos.Y < Enemys[tempEnemy].EnemyAddons[tempEnemyAddon].Pos.Y+Enemys[tempEnemy].EnemyAddons[tempEnemyAddon].Size)
								{
									// Type 2 means collected: such rings are neither drawn nor
									// matched again.
									Score+=75;
									Enemys[tempEnemy].EnemyAddons[tempEnemyAddon].AddonType = 2;
									for(int tempPlayerAddon = 0; tempPlayerAddon < 23; tempPlayerAddon++)
									{
										// Every slot's Health rises, including inactive ones, so
										// rings activated later start with the accumulated value.
										playerOne.PlayersAddons[tempPlayerAddon].Health+=1;
									}
									for(int tempWaveCount = 0; tempWaveCount < 23; tempWaveCount++)
									{
										// Flash effect: black outlines with a width based on
										// Health are drawn into the back buffer for this frame
										// only, underneath what the render calls draw afterwards.
										if(playerOne.PlayersAddons[tempWaveCount].AddonType == 1)
											using(Pen tempPen = new Pen(System.Drawing.Color.Black,playerOne.PlayersAddons[tempWaveCount].Health/2))
											myBackBufferGraphics.DrawEllipse(tempPen,(int)Math.Round(playerOne.PlayersAddons[tempWaveCount].Pos.X - (playerOne.PlayersAddons[tempWaveCount].Size/2)),
												(int)Math.Round(playerOne.PlayersAddons[tempWaveCount].Pos.Y - (playerOne.PlayersAddons[tempWaveCount].Size/2)),
												playerOne.PlayersAddons[tempWaveCount].CurrentSize,
												playerOne.PlayersAddons[tempWaveCount].CurrentSize);
									}
								}
							}
						}
						//----------Check Enemy body Hit-------
						if(playerOne.Pos.X > Enemys[tempEnemy].Pos.X - Enemys[tempEnemy].SizeX &&
							playerOne.Pos.X < Enemys[tempEnemy].Pos.X + Enemys[tempEnemy].SizeX &&
							playerOne.Pos.Y > Enemys[tempEnemy].Pos.Y - Enemys[tempEnemy].SizeY &&
							playerOne.Pos.Y < Enemys[tempEnemy].Pos.Y + Enemys[tempEnemy].SizeY &&
							Enemys[tempEnemy].IsAlive == true)
						{
								// The hit box reaches a full SizeX/SizeY (16 px) on each side of
								// the enemy centre, and it is tested against the player's centre
								// point.
								Score+=200;
								Enemys[tempEnemy].IsAlive = false;
								for(int tempEnemyWaves = 0; tempEnemyWaves < 2; tempEnemyWaves++)
								{
									// Ramming turns the enemy's type 1 rings into collectable type
									// 0. Rings that were already type 0 become collectable at the
									// same moment, since collection requires IsAlive false.
									if( Enemys[tempEnemy].EnemyAddons[tempEnemyWaves].AddonType == 1)
										Enemys[tempEnemy].EnemyAddons[tempEnemyWaves].AddonType = 0;
								}
								// Activates at most one waiting ring per ram. Once no type 2 slot
								// is left, ramming still scores but grows nothing.
								for(int tempGrab = 0; tempGrab < 23; tempGrab++)
								{
									if(playerOne.PlayersAddons[tempGrab].AddonType == 2)
									{
										playerOne.PlayersAddons[tempGrab].AddonType = 1;
										break;
									}
								}
						}
					}
				}
			}
		}

		/// <summary>
		/// Draws the active rings with a pen width of Health/4, optional chain links, and then the
		/// player body on top.
		/// </summary>
		private void renderPlayer()
		{
			//--------The Drawing Of The Player-----
			for(int tempPAdd = 0; tempPAdd < 23; tempPAdd++)
			{
				// The ellipse's top-left corner is set from Size/2 while its width is CurrentSize,
				// so the pulse grows and shrinks toward the right and down from a fixed corner.
				if(playerOne.PlayersAddons[tempPAdd].AddonType == 1)
				{
						using(Pen tempPen = new Pen(System.Drawing.Color.DarkGray,playerOne.PlayersAddons[tempPAdd].Health/4))
						myBackBufferGraphics.DrawEllipse(tempPen,(int)Math.Round(playerOne.PlayersAddons[tempPAdd].Pos.X - (playerOne.PlayersAddons[tempPAdd].Size/2)),
							(int)Math.Round(playerOne.PlayersAddons[tempPAdd].Pos.Y - (playerOne.PlayersAddons[tempPAdd].Size/2)),
							playerOne.PlayersAddons[tempPAdd].CurrentSize,
							playerOne.PlayersAddons[tempPAdd].CurrentSize);
						// Links are drawn from each ring to its leader, matching the follow order
						// in updatePlayer.
						if(DrawLines == true)
						{
							Vector2D tempVec = new Vector2D(0,0);
							Vector2D tempVec2 = new Vector2D(0,0);
							if(tempPAdd == 0)
							{
								tempVec = new Vector2D(playerOne.Pos.X,playerOne.Pos.Y);
								tempVec2 = new Vector2D(playerOne.PlayersAddons[tempPAdd].Pos.X, playerOne.PlayersAddons[tempPAdd].Pos.Y);
							}
							else
							{
								tempVec = new Vector2D(playerOne.PlayersAddons[tempPAdd-1].Pos.X,playerOne.PlayersAddons[tempPAdd-1].Pos.Y);
								tempVec2 = new Vector2D(playerOne.PlayersAddons[tempPAdd].Pos.X, playerOne.PlayersAddons[tempPAdd].Pos.Y);
							}
							myBackBufferGraphics.DrawLine(DarkGrayLine,(int)Math.Round(tempVec.X),(int)Math.Round(tempVec.Y),(int)Math.Round(tempVec2.X),(int)Math.Round(tempVec2.Y));
						}
				}
			}

			//--------Actual Player Drawing------
			
			using(SolidBrush tempBrush = new SolidBrush(System.Drawing.Color.YellowGreen))
			myBackBufferGraphics.FillEllipse(tempBrush,(int)Math.Round(playerOne.Pos.X - (playerOne.SizeXDiv2)),
				(int)Math.Round(playerOne.Pos.Y - (playerOne.SizeYDiv2)), playerOne.SizeX, playerOne.SizeY);
			// The outline is drawn after the fill so it stays visible on top of it.
			myBackBufferGraphics.DrawEllipse(BlackLine,(int)Math.Round(playerOne.Pos.X - (playerOne.SizeXDiv2)),
				(int)Math.Round(playerOne.Pos.Y - (playerOne.SizeYDiv2)), playerOne.SizeX, playerOne.SizeY);
		}

		//----------Keep Enemys Inside The Screen----
		private void ApplyScreenBoundsOnEnemys()
		{
			// Living enemies are pushed back from the walls with a new heading pointing away from
			// the wall. Rammed enemies only have their collectable rings clamped.
			for(int tempEnemyCount = 0; tempEnemyCount < MaxEnemys; tempEnemyCount ++)
			{
				// A rammed enemy's body is never clamped, because it is no longer moved or drawn.
				if(Enemys[tempEnemyCount].IsAlive == true)
				{
					// For a 16 px enemy the centre stays 8 px from each edge.
					int halfWidth = Enemys[tempEnemyCount].SizeX/2;
					int halfHeight = Enemys[tempEnemyCount].SizeY/2;
					int right = this.ClientSize.Width - halfWidth;
					int bottom = this.ClientSize.Height - halfHeight;

					// If we're too far to the upper left, snap to there and bounce away.
					if (Enemys[tempEnemyCount].Pos.X < halfWidth) 
					{
						// Clearing Velocity alone does not stop the enemy, because its movement in
						// updateEnemys comes from OffsetX/OffsetY steering toward TargetOffsetX/Y.
						Enemys[tempEnemyCount].Velocity.X = 0.0f;
						Enemys[tempEnemyCount].Pos.X = halfWidth;
						//----------Make Enemy Bounce Off The Walls---
						while(true)
						{
							// At the left wall the X target is drawn only from 0 up, so the enemy
							// turns back into the field. With Speed 4, Next(0,40)/8 gives 0 to
							// 4.875.
							Enemys[tempEnemyCount].TargetOffsetX = ((float)MyRandom.Next(0,(int)Enemys[tempEnemyCount].Speed*10)/8);
							Enemys[tempEnemyCount].TargetOffsetY = ((float)MyRandom.Next((int)(-Enemys[tempEnemyCount].Speed)*10,(int)Enemys[tempEnemyCount].Speed*10)/8);
							// The pair is accepted only when both axes are outside the dead zone
							// between -Speed+3 and Speed-3. With Speed 4 that zone is -1 to 1, so
							// slow, nearly axis-aligned headings are redrawn.
							if(!(Enemys[tempEnemyCount].TargetOffsetY > -Enemys[tempEnemyCount].Speed+MaxSpeedMod &&
								Enemys[tempEnemyCount].TargetOffsetY < Enemys[tempEnemyCount].Speed-MaxSpeedMod) 
								&&
								!(Enemys[tempEnemyCount].TargetOffsetX > -Enemys[tempEnemyCount].Speed+MaxSpeedMod &&
								Enemys[tempEnemyCount].TargetOffsetX < Enemys[tempEnemyCount].Speed-MaxSpeedMod)) break;
						}
						// Holds the new heading for about 30 frames before updateEnemys picks a
						// random one.
						Enemys[tempEnemyCount].TimeToNewDirection = 30;
					}
						// If we're too far to the lower right, snap to there and bounce away.
					else if (Enemys[tempEnemyCount].Pos.X > right) 
					{
						Enemys[tempEnemyCount].Velocity.X = 0.0f;
						Enemys[tempEnemyCount].Pos.X = right;
						//----------Make Enemy Bounce Off The Walls---
						while(true)
						{
							// At the right wall the X target is drawn only from the negative
							// range, so the enemy heads left.
							Enemys[tempEnemyCount].TargetOffsetX = ((float)MyRandom.Next((int)(-Enemys[tempEnemyCount].Speed)*10,0)/8);
							Enemys[tempEnemyCount].TargetOffsetY = ((float)MyRandom.Next((int)(-Enemys[tempEnemyCount].Speed)*10,(int)Enemys[tempEnemyCount].Speed*10)/8);
							if(!(Enemys[tempEnemyCount].TargetOffsetY > -Enemys[tempEnemyCount].Speed+MaxSpeedMod &&
								Enemys[tempEnemyCount].TargetOffsetY < Enemys[tempEnemyCount].Speed-MaxSpeedMod) 
								&&
								!(Enemys[tempEnemyCount].TargetOffsetX > -Enemys[tempEnemyCount].Speed+MaxSpeedMod &&
								Enemys[tempEnemyCount].TargetOffsetX < Enemys[tempEnemyCount].Speed-MaxSpeedMod)) break;
						}
						Enemys[tempEnemyCount].TimeToNewDirection = 30;
					}

					// The Y checks are separate from the X checks, so a corner hit can redraw the
					// heading twice in one frame, and the later draw wins.
					if (Enemys[tempEnemyCount].Pos.Y < halfHeight) 
					{
						Enemys[tempEnemyCount].Velocity.Y = 0.0f;
						Enemys[tempEnemyCount].Pos.Y = halfHeight;
						//----------Make Enemy Bounce Off The Walls---
						while(true)
						{
							Enemys[tempEnemyCount].TargetOffsetX = ((float)MyRandom.Next((int)(-Enemys[tempEnemyCount].Speed)*10,(int)Enemys[tempEnemyCount].Speed*10)/8);
							// At the top the Y target is drawn only from 0 up, so the enemy heads
							// downward.
							Enemys[tempEnemyCount].TargetOffsetY = ((float)MyRandom.Next(0,(int)Enemys[tempEnemyCount].Speed*10)/8);
							if(!(Enemys[tempEnemyCount].TargetOffsetY > -Enemys[tempEnemyCount].Speed+MaxSpeedMod &&
								Enemys[tempEnemyCount].TargetOffsetY < Enemys[tempEnemyCount].Speed-MaxSpeedMod) 
								&&
								!(Enemys[tempEnemyCount].TargetOffsetX > -Enemys[tempEnemyCount].Speed+MaxSpeedMod &&
								Enemys[tempEnemyCount].TargetOffsetX < Enemys[tempEnemyCount].Speed-MaxSpeedMod)) break;
						}
						Enemys[tempEnemyCount].TimeToNewDirection = 30;
					}
					else if (Enemys[tempEnemyCount].Pos.Y > bottom) 
					{
						Enemys[tempEnemyCount].Velocity.Y = 0.0f;
						Enemys[tempEnemyCount].Pos.Y = bottom;
						//----------Make Enemy Bounce Off The Walls---
						while(true)
						{
							Enemys[tempEnemyCount].TargetOffsetX = ((float)MyRandom.Next((int)(-Enemys[tempEnemyCount].Speed)*10,(int)Enemys[tempEnemyCount].Speed*10)/8);
							// At the bottom the Y target is drawn only from the negative range, so
							// the enemy heads upward.
							Enemys[tempEnemyCount].TargetOffsetY = ((float)MyRandom.Next((int)(-Enemys[tempEnemyCount].Speed)*10,0)/8);
							if(!(Enemys[tempEnemyCount].TargetOffsetY > -Enemys[tempEnemyCount].Speed+MaxSpeedMod &&
								Enemys[tempEnemyCount].TargetOffsetY < Enemys[tempEnemyCount].Speed-MaxSpeedMod) 
								&&
								!(Enemys[tempEnemyCount].TargetOffsetX > -Enemys[tempEnemyCount].Speed+MaxSpeedMod &&
								Enemys[tempEnemyCount].TargetOffsetX < Enemys[tempEnemyCount].Speed-MaxSpeedMod)) break;
						}
						Enemys[tempEnemyCount].TimeToNewDirection = 30;
					}
				}

				else
				{
					// Only type 0 rings are clamped here. Collected type 2 rings are left wherever
					// they are.
					for(int tempEnemyAddons = 0; tempEnemyAddons < 2; tempEnemyAddons ++)
					{
						if(Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].AddonType == 0)
						{
							int halfAddonWidth = Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].Size/2;
							int halfAddonHeight = Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].Size/2;
							int Addonright = this.ClientSize.Width - halfAddonWidth;
							int Addonbottom = this.ClientSize.Height - halfAddonHeight;

							// If we're too far to the upper left, snap to there and stop.
							if (Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].Pos.X < halfAddonWidth) 
							{
								// Zeroing the offset stops the ring on that axis for now; steering
								// in updateEnemys builds it up again toward the ring's target.
								Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].OffsetX = 0.0f;
								Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].Pos.X = halfAddonWidth;

							}
								// If we're too far to the lower right, snap to there and stop.
							else if (Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].Pos.X > Addonright) 
							{
								Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].OffsetX = 0.0f;
								Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].Pos.X = Addonright;

							}

							if (Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].Pos.Y < halfAddonHeight) 
							{
								Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].OffsetY = 0.0f;
								Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].Pos.Y = halfAddonHeight;
							}
							else if (Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].Pos.Y > Addonbottom) 
							{
								Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].OffsetY = 0.0f;
								Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].Pos.Y = Addonbottom;
							}

						}
					}
				}
			}
		}

		/// <summary>
		/// Moves each living enemy and its rings, and lets the collectable rings of rammed enemies
		/// drift. Distances scale with millisecondsElapsed, while steering and counters step once
		/// per frame.
		/// </summary>
		private void updateEnemys(int millisecondsElapsed)
		{
			for(int tempEnemyCount = 0; tempEnemyCount < MaxEnemys; tempEnemyCount ++)
			{
				//-------Update Enemy That Was Not Hit Yet------------
				if(Enemys[tempEnemyCount].IsAlive == true)
				{
					// A weak pull toward (240, 294), the centre of the designed 480×588 area. An
					// enemy at x = 440 loses 200/16384 ≈ 0.012 of OffsetX per frame.
					Enemys[tempEnemyCount].OffsetX-=((Enemys[tempEnemyCount].Pos.X-240)/16384);
					Enemys[tempEnemyCount].OffsetY-=((Enemys[tempEnemyCount].Pos.Y-294)/16384);
				
					// An offset of 4 over a 40 ms frame moves 4 × 40 / 64 = 2.5 px.
					Enemys[tempEnemyCount].Pos.X+=Enemys[tempEnemyCount].OffsetX*millisecondsElapsed/64;
					Enemys[tempEnemyCount].Pos.Y+=Enemys[tempEnemyCount].OffsetY*millisecondsElapsed/64;
				//----------Steer Enemy Towards Target Direction----
					if(Enemys[tempEnemyCount].OffsetX < Enemys[tempEnemyCount].TargetOffsetX)
						Enemys[tempEnemyCount].OffsetX+=Enemys[tempEnemyCount].SteerSpeed;
					// Each axis moves toward its target by SteerSpeed per frame. Near the target
					// it can step back and forth by that amount.
					if(Enemys[tempEnemyCount].OffsetX > Enemys[tempEnemyCount].TargetOffsetX)
						Enemys[tempEnemyCount].OffsetX-=Enemys[tempEnemyCount].SteerSpeed;
					if(Enemys[tempEnemyCount].OffsetY < Enemys[tempEnemyCount].TargetOffsetY)
						Enemys[tempEnemyCount].OffsetY+=Enemys[tempEnemyCount].SteerSpeed;
					if(Enemys[tempEnemyCount].OffsetY > Enemys[tempEnemyCount].TargetOffsetY)
						Enemys[tempEnemyCount].OffsetY-=Enemys[tempEnemyCount].SteerSpeed;
					//----------Calculate New Direction After 30 Frames Have Passed--
					Enemys[tempEnemyCount].TimeToNewDirection--;
					// The counter drops once per paint, so a new random heading comes every 31
					// frames after a reset to 30, unless a wall bounce resets the counter first.
					if(Enemys[tempEnemyCount].TimeToNewDirection < 0)
					{
						while(true)
						{
							
							// Same range and dead-zone rejection as the wall bounces, but free in
							// all directions. Next's upper bound is exclusive, so the maximum is
							// just below Speed*10/8.
							Enemys[tempEnemyCount].TargetOffsetX = ((float)MyRandom.Next((int)(-Enemys[tempEnemyCount].Speed)*10,(int)Enemys[tempEnemyCount].Speed*10)/8);
							Enemys[tempEnemyCount].TargetOffsetY = ((float)MyRandom.Next((int)(-Enemys[tempEnemyCount].Speed)*10,(int)Enemys[tempEnemyCount].Speed*10)/8);
							if(!(Enemys[tempEnemyCount].TargetOffsetY > -Enemys[tempEnemyCount].Speed+MaxSpeedMod &&
								Enemys[tempEnemyCount].TargetOffsetY < Enemys[tempEnemyCount].Speed-MaxSpeedMod) 
								&&
								!(Enemys[tempEnemyCount].TargetOffsetX > -Enemys[tempEnemyCount].Speed+MaxSpeedMod &&
								Enemys[tempEnemyCount].TargetOffsetX < Enemys[tempEnemyCount].Speed-MaxSpeedMod)) break;
						}
						Enemys[tempEnemyCount].TimeToNewDirection = 30;
					}
					//----------Update The Addons For Enemys-----
					for(int tempEnemyAddons = 0; tempEnemyAddons < 2; tempEnemyAddons ++)
					{
						
						// Living enemies' type 1 rings pulse and chain-follow like the player's,
						// but step only 1/PartFollowSpeed of the gap, so a 40 px gap gives 4 px
						// instead of the player's 8.
						if(Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].AddonType == 1)
						{
							if(OddOrEvenFrame)
							{
								if(Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].UpOrDown == false)
								{
									Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].CurrentSize--;
									if(Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].CurrentSize < Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].SizeSmall)
									{
										Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].CurrentSize ++;
										Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].UpOrDown = true;
									}
								}
								else
								{
									Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].CurrentSize ++;
									if(Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].CurrentSize > Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].SizeLarge)
									{
										Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].CurrentSize --;
										Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].UpOrDown = false;
									}
								}
							}
							Vector2D tempVec = new Vector2D(0,0);
							if(tempEnemyAddons == 0)
							{
								tempVec = new Vector2D(Enemys[tempEnemyCount].Pos.X-Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].Pos.X,Enemys[tempEnemyCount].Pos.Y-Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].Pos.Y);
							}
							else
							{
								tempVec = new Vector2D(Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons-1].Pos.X-Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].Pos.X,Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons-1].Pos.Y-Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].Pos.Y);
							}
							float tempDist = (float)Math.Sqrt((tempVec.X*tempVec.X)+(tempVec.Y*tempVec.Y));
							if(tempDist < Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].Size*2.2f)
							{
								tempVec.X = tempVec.X/2;
								tempVec.Y = tempVec.Y/2;
								if(tempDist < Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].Size * 1.5f)
								{
									tempVec.X = tempVec.X/32;
									tempVec.Y = tempVec.Y/32;
								}
							}
							Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].Pos.X+=tempVec.X/PartFollowSpeed;
							Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].Pos.Y+=tempVec.Y/PartFollowSpeed;
						}
					}
				}

					
				//----------Update Addons For Enemys------
				if(Enemys[tempEnemyCount].IsAlive == false)
				{
					// After a ram the type 0 rings wander freely for the player to chase.
					// Collected type 2 rings are skipped.
					for(int tempEnemyAddons = 0; tempEnemyAddons < 2; tempEnemyAddons ++)
					{
						if(Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].AddonType == 0)
						{
							//-------The Juice Breathing Does-----
							if(OddOrEvenFrame)
							{
								if(Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].UpOrDown == false)
								{
									Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].CurrentSize--;
									if(Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].CurrentSize < Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].SizeSmall)
									{
										Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].CurrentSize ++;
										Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].UpOrDown = true;
									}
								}
								else
								{
									Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].CurrentSize ++;
									if(Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].CurrentSize > Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].SizeLarge)
									{
										Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].CurrentSize --;
										Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].UpOrDown = false;
									}
								}
							}
						
							// This pull toward the centre divides by 4096, four times stronger
							// than the 16384 used for living enemies, so loose rings drift back
							// toward the middle more firmly.
							Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].OffsetX-=((Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].Pos.X-240)/4096);
							Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].OffsetY-=((Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].Pos.Y-294)/4096);
				
							Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].Pos.X+=Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].OffsetX*millisecondsElapsed/64;
							Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].Pos.Y+=Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].OffsetY*millisecondsElapsed/64;
							//----------Steer Addon Towards Target Direction----
							if(Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].OffsetX < Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].TargetOffsetX)
								Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].OffsetX+=Enemys[tempEnemyCount].SteerSpeed;
							if(Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].OffsetX > Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].TargetOffsetX)
								Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].OffsetX-=Enemys[tempEnemyCount].SteerSpeed;
							if(Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].OffsetY < Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].TargetOffsetY)
								Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].OffsetY+=Enemys[tempEnemyCount].SteerSpeed;
							if(Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].OffsetY > Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].TargetOffsetY)
								Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].OffsetY-=Enemys[tempEnemyCount].SteerSpeed;
							//----------Calculate New Direction After 30 Frames Have Passed--
							Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].TimeToNewDirection--;
							// Each ring keeps its own countdown and target, independent of its
							// owner's.
							if(Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].TimeToNewDirection < 0)
							{
								while(true)
								{
								
									Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].TargetOffsetX = ((float)MyRandom.Next((int)(-Enemys[tempEnemyCount].Speed)*10,(int)Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].Speed*10)/8);
									Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].TargetOffsetY = ((float)MyRandom.Next((int)(-Enemys[tempEnemyCount].Speed)*10,(int)Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].Speed*10)/8);
									if(!(Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].TargetOffsetY > -Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].Speed+MaxSpeedMod &&
										Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].TargetOffsetY < Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].Speed-MaxSpeedMod) 
										&&
										!(Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].TargetOffsetX > -Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].Speed+MaxSpeedMod &&
										Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].TargetOffsetX < Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].Speed-MaxSpeedMod)) break;
								}
								Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddons].TimeToNewDirection = 30;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Living enemies are drawn as grey rings, optional grey links and a red body. Rammed
		/// enemies show only their collectable rings in blue. Collected rings and rammed bodies are
		/// not drawn.
		/// </summary>
		private void renderEnemys()
		{
			//---------Render Enemy--------
			for(int tempEnemyCount = 0; tempEnemyCount < MaxEnemys; tempEnemyCount ++)
			{
				if(Enemys[tempEnemyCount].IsAlive == true)
				{
					//---------Render Enemy Addons---(grey)-------
					for(int tempEnemyAddon = 0; tempEnemyAddon < 2; tempEnemyAddon ++)
					{
						if(Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddon].AddonType == 1)
						{
							// Enemy rings are drawn at CurrentSize/2, which is half the size the
							// player's rings use for the same CurrentSize.
							myBackBufferGraphics.DrawEllipse(GreyLine,(int)Math.Round(Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddon].Pos.X - (Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddon].Size/2)),
								(int)Math.Round(Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddon].Pos.Y - (Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddon].Size/2)),Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddon].CurrentSize/2,Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddon].CurrentSize/2);
							if(DrawLines == true)
							{
								Vector2D tempVec = new Vector2D(0,0);
								Vector2D tempVec2 = new Vector2D(0,0);
								if(tempEnemyAddon == 0)
								{
									tempVec = new Vector2D(Enemys[tempEnemyCount].Pos.X,Enemys[tempEnemyCount].Pos.Y);
									tempVec2 = new Vector2D(Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddon].Pos.X, Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddon].Pos.Y);
								}
								else
								{
									tempVec = new Vector2D(Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddon-1].Pos.X,Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddon-1].Pos.Y);
									tempVec2 = new Vector2D(Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddon].Pos.X, Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddon].Pos.Y);
								}
								myBackBufferGraphics.DrawLine(GreyLine,(int)Math.Round(tempVec.X),(int)Math.Round(tempVec.Y),(int)Math.Round(tempVec2.X),(int)Math.Round(tempVec2.Y));
							}
						}
					}
					// The body is drawn after its rings, so it sits on top of them.
					myBackBufferGraphics.DrawEllipse(RedLine,(int)Math.Round(Enemys[tempEnemyCount].Pos.X - (Enemys[tempEnemyCount].SizeXDiv2)),
						(int)Math.Round(Enemys[tempEnemyCount].Pos.Y - (Enemys[tempEnemyCount].SizeYDiv2)), Enemys[tempEnemyCount].SizeX, Enemys[tempEnemyCount].SizeY);
				}

				//---------Render Enemy Addons---(blue)------
				if(Enemys[tempEnemyCount].IsAlive == false)
				{
					for(int tempEnemyAddon = 0; tempEnemyAddon < 2; tempEnemyAddon ++)
					{
						// Only rings still collectable are shown; collecting one sets type 2,
						// which hides it.
						if(Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddon].AddonType == 0)
						{
							myBackBufferGraphics.DrawEllipse(BlueLine,(int)Math.Round(Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddon].Pos.X - (Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddon].Size/2)),
								(int)Math.Round(Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddon].Pos.Y - (Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddon].Size/2)),Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddon].CurrentSize/2,Enemys[tempEnemyCount].EnemyAddons[tempEnemyAddon].CurrentSize/2);
						}
					}
				}
			}
				
		}

		/// <summary>
		/// The Exit menu closes the form, which leads to Dispose.
		/// </summary>
		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed drawing objects are released only on an explicit dispose, not from a
			// finalizer path.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				// The back buffer and its Graphics are released along with the pens, brushes and
				// font created as fields.
				DisposeBackBuffer();
				BlackLine.Dispose();
				GreyLine.Dispose();
				RedLine.Dispose();
				BlueLine.Dispose();
				DarkGrayLine.Dispose();
				PlayerBrushRed.Dispose();
				TextBrushBlue.Dispose();
				myFont.Dispose();
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Builds the menus, the timer and the labels. It fixes the designed client size at 480×588
		/// and opens the form maximized. High Color and 320 By 240 Mode get no Click handler here.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.DebugToggleButton = new System.Windows.Forms.MenuItem();
			this.myTimer = new System.Windows.Forms.Timer();
			this.LabelX = new System.Windows.Forms.Label();
			this.LabelY = new System.Windows.Forms.Label();
			this.LabelZ = new System.Windows.Forms.Label();
			this.PlayerStatLabel = new System.Windows.Forms.Label();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.LabelAbout = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.mainMenu1.MenuItems.Add(this.menuItem2);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "Exit";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.MenuItems.Add(this.menuItem4);
			this.menuItem2.MenuItems.Add(this.menuItem6);
			this.menuItem2.MenuItems.Add(this.menuItem7);
			this.menuItem2.MenuItems.Add(this.DebugToggleButton);
			this.menuItem2.Text = "Options";
			// 
			// menuItem4
			// 
			this.menuItem4.Text = "About";
			this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Text = "Reset";
			this.menuItem6.Click += new System.EventHandler(this.menuItem6_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.MenuItems.Add(this.menuItem8);
			this.menuItem7.MenuItems.Add(this.menuItem9);
			this.menuItem7.MenuItems.Add(this.menuItem10);
			this.menuItem7.MenuItems.Add(this.menuItem5);
			this.menuItem7.Text = "Graphics Options";
			this.menuItem7.Click += new System.EventHandler(this.menuItem7_Click);
			// 
			// menuItem8
			// 
			this.menuItem8.Text = "Draw Lines";
			this.menuItem8.Click += new System.EventHandler(this.menuItem8_Click);
			// 
			// menuItem9
			// 
			this.menuItem9.Text = "High Color";
			// 
			// menuItem10
			// 
			this.menuItem10.Text = "320 By 240 Mode";
			// 
			// menuItem5
			// 
			this.menuItem5.Text = "Show Framerate";
			this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
			// 
			// DebugToggleButton
			// 
			this.DebugToggleButton.Text = "Debug Mode";
			this.DebugToggleButton.Click += new System.EventHandler(this.DebugToggleButton_Click);
			// 
			// myTimer
			// 
			this.myTimer.Enabled = true;
			this.myTimer.Interval = 40;
			this.myTimer.Tick += new System.EventHandler(this.myTimer_Tick);
			// 
			// LabelX
			// 
			this.LabelX.Location = new System.Drawing.Point(1, 0);
			this.LabelX.Name = "LabelX";
			this.LabelX.Size = new System.Drawing.Size(99, 32);
			this.LabelX.Text = "LabelX";
			// 
			// LabelY
			// 
			this.LabelY.Location = new System.Drawing.Point(93, 0);
			this.LabelY.Name = "LabelY";
			this.LabelY.Size = new System.Drawing.Size(99, 32);
			this.LabelY.Text = "LabelY";
			// 
			// LabelZ
			// 
			this.LabelZ.Enabled = false;
			this.LabelZ.Location = new System.Drawing.Point(182, 0);
			this.LabelZ.Name = "LabelZ";
			this.LabelZ.Size = new System.Drawing.Size(99, 32);
			this.LabelZ.Text = "LabelZ";
			this.LabelZ.Visible = false;
			// 
			// PlayerStatLabel
			// 
			this.PlayerStatLabel.Location = new System.Drawing.Point(-1, 24);
			this.PlayerStatLabel.Name = "PlayerStatLabel";
			this.PlayerStatLabel.Size = new System.Drawing.Size(306, 27);
			this.PlayerStatLabel.Text = "Player Stats";
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.Add(this.menuItem3);
			// 
			// menuItem3
			// 
			this.menuItem3.Text = "Options";
			// 
			// LabelAbout
			// 
			this.LabelAbout.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.LabelAbout.Location = new System.Drawing.Point(-1, 0);
			this.LabelAbout.Name = "LabelAbout";
			this.LabelAbout.Size = new System.Drawing.Size(481, 588);
			this.LabelAbout.Text = "\r\n\r\nG-Flow\r\nVer 0.2 Alpha\r\n\r\n\r\n\r\n\r\n\r\n\r\nSend your game ideas to \r\nideas@gameideas.example\r\n\r\nMade By Jordan Blake";
			this.LabelAbout.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.LabelAbout.Visible = false;
			// 
			// GFlow
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(192F, 192F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(480, 588);
			this.Controls.Add(this.PlayerStatLabel);
			this.Controls.Add(this.LabelZ);
			this.Controls.Add(this.LabelY);
			this.Controls.Add(this.LabelX);
			this.Controls.Add(this.LabelAbout);
			this.Location = new System.Drawing.Point(0, 0);
			this.Menu = this.mainMenu1;
			this.Name = "GFlow";
			this.Text = "G-Flow";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Shows or hides the X, Y and player-stat labels together. LabelZ is hidden by the
		/// designer and stays hidden.
		/// </summary>
		private void DebugToggleButton_Click(object sender, System.EventArgs e)
		{
			if(IsDebugOn == false)
			{
				PlayerStatLabel.Visible = true;
				LabelX.Visible = true;
				LabelY.Visible = true;
				IsDebugOn = true;
			}
			else
			{
				PlayerStatLabel.Visible = false;
				LabelX.Visible = false;
				LabelY.Visible = false;
				IsDebugOn = false;
			}
		}

		/// <summary>
		/// Score is cleared before the rebuild. The new player is centred on the current client
		/// size, and the enemies get fresh random positions.
		/// </summary>
		private void menuItem6_Click(object sender, System.EventArgs e)
		{
			Score = 0;
			CreatePlayerAndEnemys();
		}

		private void menuItem7_Click(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Flips whether chain links are drawn. The next paint picks up the change.
		/// </summary>
		private void menuItem8_Click(object sender, System.EventArgs e)
		{
			if(DrawLines == false)
				DrawLines = true;
			else
				DrawLines = false;
		}

		/// <summary>
		/// Flips the frame-rate readout next to the score.
		/// </summary>
		private void menuItem5_Click(object sender, System.EventArgs e)
		{
			if(ShowFrameRate == false)
				ShowFrameRate = true;
			else
				ShowFrameRate = false;
		}

		/// <summary>
		/// Shows or hides the label that covers the designed client area. The game keeps running
		/// and painting underneath it.
		/// </summary>
		private void menuItem4_Click(object sender, System.EventArgs e)
		{
			if(ShowAbout == false)
			{
				ShowAbout = true;
				LabelAbout.Visible = true;
			}
			else
			{
				ShowAbout = false;
				LabelAbout.Visible = false;
			}
		}

		
	}
}
