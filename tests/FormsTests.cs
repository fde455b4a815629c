/*
 * Checks the start form's buttons from end to end. Each test starts in an empty folder, runs
 * handlers by name and reads gapple.ini back through Serializer. Together they follow the state
 * from the first start, through exit and reload, into the scores, settings and about forms, and
 * into a Game opened after a settings change.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace Gapple.Tests
{
	public class FormsTests : Driver
	{
		private static GameState Saved()
		{
			// Reads the file afresh on each call, so the asserts check what was written to disk,
			// not the state held in memory.
			return (GameState)Serializer.Deserialize("gapple.ini", "Gapple.GameState");
		}

		[Fact]
		public void FirstStartWritesTheDefaultState()
		{
			// The folder starts empty, so creating and disposing a start form must alone write a
			// default gapple.ini.
			new StartForm().Dispose();
			GameState saved = Saved();
			Assert.Equal("greenBkg", saved.Settings.backgroundImage);
			Assert.Equal(75, saved.Settings.myArbitraryFeelGoodConstant);
			Assert.Empty(saved.ScoresList);
		}

		[Fact]
		public void ExitSavesTheStateAndTheNextStartLoadsIt()
		{
			StartForm start = new StartForm();
			GameState state = Get<GameState>(start, "gameState");
			state.ScoresList.Add(new ScoreListElem(40, 75));
			state.Settings.backgroundImage = "blueBkg";
			Tap(start, "exitButton_Click");
			Assert.True(start.IsDisposed);

			// A second start form in the same folder must load what the exit handler saved.
			GameState loaded = Get<GameState>(new StartForm(), "gameState");
			Assert.Equal("blueBkg", loaded.Settings.backgroundImage);
			Assert.Equal(40, ((ScoreListElem)Assert.Single(loaded.ScoresList)).Score);
		}

		[Fact]
		public void ScoresShowsTheListWithTheLatestInYellowAndATapClosesIt()
		{
			StartForm start = new StartForm();
			GameState state = Get<GameState>(start, "gameState");
			state.ScoresList.Add(new ScoreListElem(40, 75));
			Tap(start, "scoresButton_Click");
			ScoresListForm scores = Shown<ScoresListForm>();
			// The scores form is given the state's own list instance, not a copy.
			Assert.Same(state.ScoresList, scores.Scores);
			// Yellow marks the latest score, so a single yellow pixel is enough.
			Assert.True(Share(Paint(scores), System.Drawing.Color.Yellow) > 0);
			Tap(scores, "ScoresList_Click");
			Assert.True(scores.IsDisposed);
		}

		[Fact]
		public void SettingsSavesTheBackgroundAndSensitivityThatTheNextPlayUses()
		{
			StartForm start = new StartForm();
			Tap(start, "settingsButton_Click");
			SettingsForm settings = Shown<SettingsForm>();
			Get<ComboBox>(settings, "backgroundBox").SelectedItem = "blueBkg";
			Get<TextBox>(settings, "sensitivityBox").Text = "30";
			Tap(settings, "okButton_Click");
			Assert.True(settings.IsDisposed);
			Assert.Equal("blueBkg", Saved().Settings.backgroundImage);
			Assert.Equal(30, Saved().Settings.myArbitraryFeelGoodConstant);

			Tap(start, "playButton_Click");
			Game game = Get<Game>(start, "gameForm");
			Assert.Equal(30, game.Settings.myArbitraryFeelGoodConstant);
			// More than 30% of the frame in the blue background's exact colour shows that the
			// saved background was used.
			Assert.True(Share(Paint(game), BlueBackground) > 0.3);
		}

		[Theory]
		[InlineData("abc")]
		[InlineData("0")]
		public void SettingsRefusesASensitivityThatIsNotAboveZero(string sensitivity)
		{
			GameState state = new GameState();
			// With no start form involved, the state keeps its default of 75 and no file may
			// appear.
			SettingsForm settings = new SettingsForm(state, new Serializer("gapple.ini", state));
			Get<TextBox>(settings, "sensitivityBox").Text = sensitivity;
			Tap(settings, "okButton_Click");
			Assert.False(settings.IsDisposed);
			Assert.Equal(75, state.Settings.myArbitraryFeelGoodConstant);
			Assert.False(File.Exists("gapple.ini"));
		}

		[Fact]
		public void AboutTellsHowToPlayAndATapClosesIt()
		{
			StartForm start = new StartForm();
			Tap(start, "aboutButton_Click");
			About about = Shown<About>();
			Assert.Contains("double-click quits", Get<Label>(about, "helpLabel").Text);
			Tap(about, "About_Click");
			Assert.True(about.IsDisposed);
			// Closing About must leave the start form open.
			Assert.False(start.IsDisposed);
		}
	}
}
