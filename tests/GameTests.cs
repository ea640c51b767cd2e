/*
 * Drives the game from outside through reflection. Private GFlow fields are read and written by
 * name, menu items are clicked with PerformClick, and each frame is painted by invoking OnPaint
 * directly. Every test gets one shown form with its enemies parked away from the centre and the
 * pointer centred. Assertions then read positions, velocities, score and the back buffer's pixels,
 * and the form is disposed afterwards.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace G_Flow.Tests
{
	/// <summary>
	/// Each test plays on a fresh, shown GFlow, made as Program makes it; its private state and steps
	/// are reached by reflection. The pointer's offset from the screen's centre is the phone's tilt.
	/// </summary>
	public class GameTests : IDisposable
	{
		/// <summary>
		/// Both flags are needed, since reflection finds no members when neither Instance nor
		/// Static is given.
		/// </summary>
		private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
		/// <summary>
		/// xUnit builds a new class instance per test, so each test gets its own form from this
		/// initializer.
		/// </summary>
		private readonly GFlow form = new GFlow();

		public GameTests()
		{
			// Parking comes before Show and DoEvents, so no frame painted on showing can begin
			// with a kill.
			ParkEnemies();
			form.Show();
			Application.DoEvents();
			// A centred pointer means no tilt.
			Tilt(0, 0);
		}

		public void Dispose()
		{
			form.Dispose();
		}

		private object Field(string name)
		{
			// GetField returns null for an unknown name, so a misspelt name fails here with a
			// NullReferenceException.
			return typeof(GFlow).GetField(name, Private).GetValue(form);
		}

		private Player Player { get { return (Player)Field("playerOne"); } }
		private Enemy[] Enemys { get { return (Enemy[])Field("Enemys"); } }
		private int Score { get { return (int)Field("Score"); } }

		private static void Tilt(int x, int y)
		{
			// Offsets are from the primary screen's centre; for example, Tilt(40, -40) on a 1920
			// by 1080 screen puts the pointer at (1000, 500).
			Rectangle screen = Screen.PrimaryScreen.Bounds;
			Cursor.Position = new Point(screen.Width / 2 + x, screen.Height / 2 + y);
		}

		/// <summary>Paints one frame, 40 ms after the last, as the timer does.</summary>
		private void Paint()
		{
			// Backdating the last paint makes every frame see the same gap, however long test
			// setup took.
			typeof(GFlow).GetField("myLastPaint", Private).SetValue(form, Environment.TickCount - 40);
			// OnPaint is protected, so it is invoked by reflection with a fresh Graphics that is
			// disposed after the call.
			using (Graphics graphics = form.CreateGraphics())
				typeof(GFlow).GetMethod("OnPaint", Private).Invoke(form, new object[] { new PaintEventArgs(graphics, form.ClientRectangle) });
		}

		private void Click(string menuItem)
		{
			((MenuItem)Field(menuItem)).PerformClick();
		}

		/// <summary>Moves every enemy and its rings to the top left, out of the player's way, so that
		/// no test starts with a kill.</summary>
		private void ParkEnemies()
		{
			foreach (Enemy enemy in Enemys)
			{
				// Each enemy gets a new vector, so that moving one in place never moves another.
				enemy.Pos = new Vector2D(40, 40);
				foreach (PlayerAddon ring in enemy.EnemyAddons)
					ring.Pos = new Vector2D(40, 40);
			}
		}

		private bool Drawn(Rectangle area)
		{
			// The off-screen frame is read, so the check doesn't depend on what the window shows.
			Bitmap frame = (Bitmap)Field("myBackBuffer");
			// Any pixel not in the system window colour counts as drawn; the first hit returns,
			// and an untouched area gives false.
			for (int x = area.Left; x < area.Right; x++)
				for (int y = area.Top; y < area.Bottom; y++)
					if (frame.GetPixel(x, y).ToArgb() != SystemColors.Window.ToArgb())
						return true;
			return false;
		}

		[Fact]
		public void StartShowsTheFieldAndTheScore()
		{
			Assert.Equal(new Size(480, 588), form.ClientSize);
			Assert.Equal(new[] { "Exit", "Options" }, form.Menu.MenuItems.Cast<MenuItem>().Select(item => item.Text));
			// The player starts at the centre of the 480 by 588 client area: 480 / 2 = 240 and 588
			// / 2 = 294.
			Assert.Equal(240, Player.Pos.X);
			Assert.Equal(294, Player.Pos.Y);
			// Only the first two slots start as active chain rings.
			Assert.Equal(2, Player.PlayersAddons.Count(ring => ring.AddonType == 1));
			Assert.Equal(20, Enemys.Count(enemy => enemy.IsAlive));
			Assert.Equal(40, ((Timer)Field("myTimer")).Interval);

			Paint();
			Assert.True(Drawn(new Rectangle(260, 0, 140, 20)));
		}

		[Fact]
		public void TiltSteersThePlayerAndAWallStopsIt()
		{
			Tilt(40, -40);
			Paint();
			Assert.True(Player.Velocity.X > 0);
			Assert.True(Player.Velocity.Y < 0);
			Assert.True(Player.Pos.X > 240);
			Assert.True(Player.Pos.Y < 294);

			// Placed far past the right wall; one frame clamps X to 468 (480 minus 12) and zeroes
			// the horizontal speed.
			Player.Pos.X = 1000;
			Paint();
			Assert.Equal(468, Player.Pos.X);
			Assert.Equal(0, Player.Velocity.X);
		}

		[Fact]
		public void TiltIsCappedAt10AFrameAndSpeedAt150()
		{
			// Even the largest tilt on screen, half the width less one, adds only 10 in one frame.
			Tilt(Screen.PrimaryScreen.Bounds.Width / 2 - 1, 0);
			Paint();
			Assert.Equal(10, Player.Velocity.X);

			Player.Pos.X = 240;
			Player.Velocity.X = 145;
			Paint();
			Assert.Equal(145, Player.Velocity.X);
		}

		[Fact]
		public void EnemiesDriftToTheCentreTurnEvery30FramesAndBounceOffWalls()
		{
			Enemy drifting = Enemys[0];
			drifting.Pos = new Vector2D(400, 100);
			// Zeroed offsets and turn counter make this frame pick a new heading.
			drifting.OffsetX = drifting.OffsetY = drifting.TargetOffsetX = drifting.TargetOffsetY = 0;
			drifting.TimeToNewDirection = 0;
			Enemy bouncing = Enemys[1];
			// Starting left of the wall, the enemy is expected to end between 7 and 9 and head
			// right.
			bouncing.Pos.X = -10;
			Paint();

			Assert.True(drifting.Pos.X < 400);
			Assert.True(drifting.Pos.Y > 100);
			Assert.Equal(30, drifting.TimeToNewDirection);
			Assert.True(Math.Abs(drifting.TargetOffsetX) >= 2 && Math.Abs(drifting.TargetOffsetY) >= 2);
			Assert.InRange(bouncing.Pos.X, 7, 9);
			Assert.True(bouncing.TargetOffsetX >= 2);
			// The bounce leaves the turn counter at 29 rather than restarting it.
			Assert.Equal(29, bouncing.TimeToNewDirection);
		}

		[Fact]
		public void RammingALiveEnemyScores200FreesItsRingsAndLengthensTheChain()
		{
			Enemy enemy = Enemys[0];
			enemy.Pos = new Vector2D(240, 294);
			// Setting the ring to 1 first shows that the kill resets it to 0.
			enemy.EnemyAddons[0].AddonType = 1;
			Paint();

			Assert.Equal(200, Score);
			Assert.False(enemy.IsAlive);
			Assert.Equal(0, enemy.EnemyAddons[0].AddonType);
			// Two starting rings plus one gained give three of type 1, and the next slot reads 2.
			Assert.Equal(new[] { 1, 1, 1, 2 }, Player.PlayersAddons.Take(4).Select(ring => ring.AddonType));
		}

		[Fact]
		public void AKillWithNoSpareSlotLeftStillScoresButAddsNoRing()
		{
			// With every slot filled, the kill has nowhere to add a ring.
			foreach (PlayerAddon ring in Player.PlayersAddons)
				ring.AddonType = 1;
			Enemys[0].Pos = new Vector2D(240, 294);
			Paint();

			Assert.Equal(200, Score);
			Assert.Equal(23, Player.PlayersAddons.Count(ring => ring.AddonType == 1));
		}

		[Fact]
		public void AFreedRingScores75OnceIsRemovedAndThickensTheChain()
		{
			Enemy enemy = Enemys[0];
			// A dead enemy's ring of type 0 is a freed ring that can be collected.
			enemy.IsAlive = false;
			enemy.EnemyAddons[0].AddonType = 0;
			enemy.EnemyAddons[0].Pos = new Vector2D(240, 294);
			// Both active rings of the chain check the touch in the same frame.
			Paint();

			// Two chain rings touch it in this frame, yet it scores only once and turns to type 2.
			Assert.Equal(75, Score);
			Assert.Equal(2, enemy.EnemyAddons[0].AddonType);
			Assert.All(Player.PlayersAddons, ring => Assert.Equal(13f, ring.Health));
		}

		[Fact]
		public void TheChainFollowsOneRingBehindAnotherAndPulses()
		{
			PlayerAddon first = Player.PlayersAddons[0];
			PlayerAddon second = Player.PlayersAddons[1];
			// The first ring closes a fifth of its 40 gap to the player at 240, moving from 280 to
			// 272. The second then closes a fifth of its 48 gap to 272, moving from 320 to 310.4.
			first.Pos = new Vector2D(280, 294);
			second.Pos = new Vector2D(320, 294);
			first.CurrentSize = 12;
			// With UpOrDown false, the size is expected to fall from 12 to 11 by the second frame.
			first.UpOrDown = false;
			Paint();

			Assert.Equal(272, first.Pos.X);
			Assert.Equal(310.4f, second.Pos.X, 3);
			Paint();
			Assert.Equal(11, first.CurrentSize);
		}

		[Fact]
		public void AFreedRingSteersTowardItsOwnHeading()
		{
			Enemy enemy = Enemys[0];
			enemy.IsAlive = false;
			// The dead enemy heads the opposite way, so the ring's motion shows it steers by its
			// own targets.
			enemy.TargetOffsetX = -3;
			enemy.TargetOffsetY = 3;
			PlayerAddon ring = enemy.EnemyAddons[0];
			ring.AddonType = 0;
			ring.Pos = new Vector2D(400, 294);
			ring.OffsetX = ring.OffsetY = 0;
			ring.TargetOffsetX = 3;
			ring.TargetOffsetY = -3;
			// A nonzero counter keeps this frame from picking a new heading.
			ring.TimeToNewDirection = 10;
			Paint();

			Assert.True(ring.OffsetX > 0);
			Assert.True(ring.OffsetY < 0);
		}

		[Fact]
		public void ResetStartsTheGameAgainAndKeepsTheOptions()
		{
			Enemys[0].Pos = new Vector2D(240, 294);
			Paint();
			Assert.Equal(200, Score);
			// Debug is turned on so the reset can be shown to keep it.
			Click("DebugToggleButton");

			// menuItem6 is the reset.
			Click("menuItem6");
			Assert.Equal(0, Score);
			Assert.Equal(20, Enemys.Count(enemy => enemy.IsAlive));
			Assert.Equal(2, Player.PlayersAddons.Count(ring => ring.AddonType == 1));
			Assert.Equal(240, Player.Pos.X);
			Assert.True((bool)Field("IsDebugOn"));
		}

		[Fact]
		public void OptionsShowAndHideAboutDebugLinesAndFramerate()
		{
			Label about = (Label)Field("LabelAbout");
			// Each click on menuItem4 flips the about label's visibility.
			Click("menuItem4");
			Assert.True(about.Visible);
			Click("menuItem4");
			Assert.False(about.Visible);

			Click("DebugToggleButton");
			Assert.True(((Label)Field("LabelX")).Visible && ((Label)Field("LabelY")).Visible);
			Paint();
			Label stats = (Label)Field("PlayerStatLabel");
			Assert.True(stats.Visible);
			// After a paint in debug mode, the stats label holds the player's ToString.
			Assert.Equal(Player.ToString(), stats.Text);
			Click("DebugToggleButton");
			Assert.False(stats.Visible);

			// menuItem8 is expected to set DrawLines, and each click on menuItem5 flips
			// ShowFrameRate.
			Click("menuItem8");
			Click("menuItem5");
			Assert.True((bool)Field("DrawLines"));
			Paint();
			// The frame rate is expected in this top right strip.
			Assert.True(Drawn(new Rectangle(420, 0, 60, 20)));
			Click("menuItem5");
			Assert.False((bool)Field("ShowFrameRate"));
		}

		[Fact]
		public void ExitClosesTheGame()
		{
			Click("menuItem1");
			// DoEvents lets the close run before the form is checked.
			Application.DoEvents();
			Assert.True(form.IsDisposed);
		}
	}
}
