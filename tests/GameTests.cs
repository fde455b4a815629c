/*
 * Exercises a Game built on a new GameState: its start values, bubble expiry and renewal, each
 * bubble's effect, a collision with a bomb, the screen bounds, the timing of the Crazy effect,
 * pausing, the end of play and quitting. Each frame is made by calling OnPaint directly, and each
 * timer tick by calling its handler, so the test drives every step instead of the clock. Private
 * fields such as bubbles and myBall are reached by reflection and changed in place.
 */
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Gapple.Bubbles;
using Xunit;

namespace Gapple.Tests
{
	public class GameTests : Driver
	{
		private readonly GameState state = new GameState();
		private readonly Game game;

		public GameTests()
		{
			game = new Game(state);
		}

		[Fact]
		public void PlayShowsTheBackgroundAndBubblesThatExpireAndAreRenewed()
		{
			// A new game starts with 60 seconds, no score, three lives and 7 to 9 bubbles.
			Assert.Equal(60, game.TTL);
			Assert.Equal(0, game.Score);
			Assert.Equal(3, game.Live);
			ArrayList bubbles = Get<ArrayList>(game, "bubbles");
			Assert.InRange(bubbles.Count, 7, 9);
			Assert.True(Share(Paint(game), GreenBackground) > 0.3);

			// 250 frames of 40 ms outlast every bubble's 3 to 9 s.
			object[] first = bubbles.ToArray();
			for (int i = 0; i < 250; i++)
				Paint(game);
			// None of the starting bubbles may still be in the list; each one has expired and been
			// removed.
			Assert.Empty(first.Intersect(bubbles.Cast<object>()));

			Pointer ball = Get<Pointer>(game, "myBall");
			ball.Velocity = new Vector2D(0, 0);
			TimePlus far = new TimePlus(game.ClientSize);
			// The bubble goes to the quadrant opposite the ball, at least 80 pixels away on each
			// axis, so the still ball cannot touch it.
			far.Position = new Vector2D(ball.Position.X < 120 ? 200 : 40, ball.Position.Y < 160 ? 280 : 40);
			bubbles.Clear();
			bubbles.Add(far);
			Paint(game);
			// Painting alone must add no bubble.
			Assert.Single(bubbles);
			// A tick of the add timer brings a new bubble, which is in the list after the next
			// frame.
			Tap(game, "addBubbleTimer_Tick");
			Paint(game);
			Assert.True(bubbles.Count > 1);
		}

		[Fact]
		public void EachBubbleDoesWhatItSays()
		{
			Positive positive = new Positive(game.ClientSize);
			Negative negative = new Negative(game.ClientSize);
			positive.Apply(game);
			negative.Apply(game);
			// Positive adds and Negative takes away their own seconds left, so from a score of 0
			// the result is the difference of the two.
			Assert.Equal(positive.GetRestOfTime() - negative.GetRestOfTime(), game.Score);

			new NewPointer(game.ClientSize).Apply(game);
			Assert.Equal(4, game.Live);
			new TimePlus(game.ClientSize).Apply(game);
			// TimePlus adds 15 seconds to both the time left and the total time: 60 + 15 = 75.
			Assert.Equal(75, game.TTL);
			Assert.Equal(75, game.TotalTime);
		}

		[Fact]
		public void TheBallHittingABombCostsALife()
		{
			// No random first bubble may be hit in the first frame.
			ArrayList bubbles = Get<ArrayList>(game, "bubbles");
			bubbles.Clear();
			Paint(game);
			Pointer ball = Get<Pointer>(game, "myBall");
			// Still, whatever tilt the mouse gives, so that the next frame does not carry it off.
			ball.Velocity = new Vector2D(0, 0);
			Bomb bomb = new Bomb(game.ClientSize);
			bomb.Position = new Vector2D(ball.Position.X, ball.Position.Y);
			bubbles.Clear();
			bubbles.Add(bomb);
			Paint(game);
			Assert.Equal(2, game.Live);
			Assert.DoesNotContain(bomb, bubbles.Cast<object>());
		}

		[Fact]
		public void TheBallStaysWhollyOnTheScreen()
		{
			Pointer ball = Get<Pointer>(game, "myBall");
			ball.Position = new Vector2D(1000, 1000);
			// No first bubble in the corner may hit the ball and send it back to the centre.
			Get<ArrayList>(game, "bubbles").Clear();
			Paint(game);
			// A ball placed far off the area is kept 24 pixels inside the right and bottom edges
			// of 240 by 320.
			Assert.Equal(new double[] { 240 - 24, 320 - 24 }, new[] { ball.Position.X, ball.Position.Y });
		}

		[Fact]
		public void CrazyCentresTheBallAndReversesItForSixSeconds()
		{
			Get<Pointer>(game, "myBall").Position.X = 30;
			new Crazy(game.ClientSize).Apply(game);
			Pointer ball = Get<Pointer>(game, "myBall");
			// Crazy puts the ball at the centre of 240 by 320, which is (120, 160), wherever it
			// was.
			Assert.Equal(new double[] { 120, 160 }, new[] { ball.Position.X, ball.Position.Y });
			// Six one-second ticks leave the reversed tilt on, and the seventh turns it off.
			for (int second = 0; second < 6; second++)
				Tap(game, "ttlTimer_Tick");
			Assert.True(ball.MadnessMode());
			Tap(game, "ttlTimer_Tick");
			Assert.False(ball.MadnessMode());
		}

		[Fact]
		public void ATapPausesAndAnotherResumes()
		{
			Tap(game, "Game_Click");
			Assert.False(Get<Timer>(game, "ttlTimer").Enabled);
			// A paused frame is mostly the dark grey 0x202020 instead of the background.
			Assert.True(Share(Paint(game), Color.FromArgb(0x20, 0x20, 0x20)) > 0.3);
			Tap(game, "Game_Click");
			Assert.True(Get<Timer>(game, "ttlTimer").Enabled);
			Assert.True(Share(Paint(game), GreenBackground) > 0.3);
		}

		[Theory]
		[InlineData(0, 3)]
		[InlineData(30, 0)]
		public void TheEndRecordsTheScoreInTheTopTenAndShowsIt(int timeLeft, int livesLeft)
		{
			// Ten scores from 10 to 100 fill the list. A score of 55 must drop 10 and fall between
			// 60 and 50, flagged as the latest.
			for (int points = 10; points <= 100; points += 10)
				state.ScoresList.Add(new ScoreListElem(points, 60));
			Paint(game);
			game.Score = 55;
			game.TTL = timeLeft;
			game.Live = livesLeft;
			// The tick ends play. After one more frame and a tap, the game must be closed and the
			// scores shown.
			Tap(game, "ttlTimer_Tick");
			Paint(game);
			Tap(game, "Game_Click");

			Assert.True(game.IsDisposed);
			Assert.Equal(new[] { 100, 90, 80, 70, 60, 55, 50, 40, 30, 20 }, state.ScoresList.Cast<ScoreListElem>().Select(s => s.Score));
			Assert.Equal(55, state.ScoresList.Cast<ScoreListElem>().Single(s => s.lastScore).Score);
			Assert.Same(state.ScoresList, Shown<ScoresListForm>().Scores);
		}

		[Fact]
		public void ADoubleClickQuitsAndRecordsNothing()
		{
			Paint(game);
			game.Score = 20;
			Tap(game, "Game_DoubleClick");
			Assert.True(game.IsDisposed);
			// A double-click quit records no score and opens no scores form, even with 20 points.
			Assert.Empty(state.ScoresList);
			Assert.Empty(Application.OpenForms.OfType<ScoresListForm>());
		}
	}
}
