/*
 * Checks the analytics helper by capturing everything it prints and comparing those lines with
 * exact expected text. The fixture builders give settings and running-game data that describe the
 * same game, so one parameter string serves the start, end and load events. Further tests feed
 * empty, null and missing data and expect no output. One test forces an unavailable dependency
 * status through reflection to check which calls are blocked.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Firebase;
using RoadSettlers.Scripts.ServerManagement;
using Xunit;

// The helper's cached status and the console are shared by every test.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class AnalyticsHelperTests
{
	/// <summary>
	/// Derived from the fixtures: multiplayer gives Online_Game=True, no goods tokens gives False,
	/// a three-game set or GamesAmountInSet of 3 gives 3, and two humans among three players give
	/// the last two counts.
	/// </summary>
	private const string GameParameters =
		"Online_Game=True, Good_Tokens=False, Mountains_Expansion=True, Map_Number=4, Games_Amount_In_Set=3, Players_Count=3, Human_Players_Count=2";

	/// <summary>
	/// Restores the real console in finally, so a call that throws cannot leave later tests writing
	/// into a discarded buffer. Removing empty entries drops the blank piece after the final
	/// newline.
	/// </summary>
	private static string[] Printed(Action calls)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			calls();
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
	}

	/// <summary>
	/// Two humans out of three players, which the expected counts rely on.
	/// </summary>
	private static List<PlayerData> Players()
	{
		return new List<PlayerData>
		{
			new PlayerData { IsHuman = true },
			new PlayerData { IsHuman = false },
			new PlayerData { IsHuman = true }
		};
	}

	private static NewGameData NewGame()
	{
		return new NewGameData { MultiplayerGame = true, MountainsExpansionRules = true, ThreeGamesSet = true, MapNumber = 4, PlayersData = Players() };
	}

	/// <summary>
	/// Map 4 comes first and map 7 second, so a reported Map_Number=4 shows that only the first map
	/// is used.
	/// </summary>
	private static GameState Game(int minutesAgo)
	{
		GameState gameState = new GameState { MultiplayerGame = true, MountainsBuildersSettlersGame = true, GamesAmountInSet = 3, PlayersData = Players() };
		gameState.Board = new Board();
		gameState.Board.Maps.Add(new Map { MapPrefabNumber = 4 });
		gameState.Board.Maps.Add(new Map { MapPrefabNumber = 7 });
		// The extra half minute keeps the start mid-minute, so a start 42 minutes and 30 seconds
		// ago truncates to 42 even after milliseconds pass while the test runs.
		gameState.StartTimeInMiliseconds = DateTimeOffset.UtcNow.AddMinutes(-minutesAgo).AddSeconds(-30).ToUnixTimeMilliseconds();
		return gameState;
	}

	[Fact]
	public void DescribesThePlayer()
	{
		Assert.Equal(new[] { "User property Used_Platfrom: GooglePlay", "User property Language: German", "User property Finished_Games: 12" }, Printed(() =>
		{
			AnalyticsHelper.SetCurrentPlatform();
			AnalyticsHelper.SetCurrentLanguage("German");
			AnalyticsHelper.SetAmountOfFinishedGames(12);
		}));
	}

	[Fact]
	public void LogsAppOpen()
	{
		Assert.Equal(new[] { "Event app_open" }, Printed(AnalyticsHelper.LogAppOpen));
	}

	[Fact]
	public void LogsLoginAndSignUp()
	{
		Assert.Equal(new[] { "Event login", "Event sign_up" }, Printed(() =>
		{
			AnalyticsHelper.LogLoginEvent();
			AnalyticsHelper.LogSignUpEvent();
		}));
	}

	[Fact]
	public void LogsTutorial()
	{
		Assert.Equal(new[] { "Event tutorial_begin", "Event tutorial_complete" }, Printed(() =>
		{
			AnalyticsHelper.LogStartTutorialEvent();
			AnalyticsHelper.LogCompleteTutorialEvent();
		}));
	}

	[Fact]
	public void LogsStartGameFromNewGameData()
	{
		Assert.Equal(new[] { "Event Start_Game: " + GameParameters }, Printed(() => AnalyticsHelper.LogStartGameEvent(NewGame())));
	}

	[Fact]
	public void LogsStartGameFromGameStateWithTheFirstMap()
	{
		Assert.Equal(new[] { "Event Start_Game: " + GameParameters }, Printed(() => AnalyticsHelper.LogStartGameEvent(Game(0))));
	}

	[Fact]
	public void LogsEndGameWithWholeMinutesPlayed()
	{
		Assert.Equal(new[] { "Event End_Game: " + GameParameters + ", Game_Duration=42" }, Printed(() => AnalyticsHelper.LogEndGameEvent(Game(42))));
	}

	[Fact]
	public void LogsLoadGame()
	{
		Assert.Equal(new[] { "Event Load_Game: " + GameParameters }, Printed(() => AnalyticsHelper.LogLoadGameEvent(NewGame())));
	}

	[Fact]
	public void LogsCrosspromotionLinkAchievementAndWindow()
	{
		Assert.Equal(new[] { "Event Open_Crosspromotion_Link: Game_Name=Islands", "Event unlock_achievement: achievement_id=builder", "Event Open_Window: Window_Name=Shop" }, Printed(() =>
		{
			AnalyticsHelper.LogOpenCrosspromotionLinkEvent("Islands");
			AnalyticsHelper.LogUnlockAchievementEvent("builder");
			AnalyticsHelper.LogMainMenuWindowEnterEvent("Shop");
		}));
	}

	/// <summary>
	/// Empty and null names, and counts of zero or below, must print nothing at all.
	/// </summary>
	[Fact]
	public void SkipsEmptyNamesAndNonPositiveCounts()
	{
		Assert.Empty(Printed(() =>
		{
			foreach (string name in new[] { "", null })
			{
				AnalyticsHelper.SetCurrentLanguage(name);
				AnalyticsHelper.LogOpenCrosspromotionLinkEvent(name);
				AnalyticsHelper.LogUnlockAchievementEvent(name);
				AnalyticsHelper.LogMainMenuWindowEnterEvent(name);
			}
			AnalyticsHelper.SetAmountOfFinishedGames(0);
			AnalyticsHelper.SetAmountOfFinishedGames(-1);
		}));
	}

	/// <summary>
	/// Each input lacks something the events need; the test expects no output, and an exception
	/// would fail it.
	/// </summary>
	[Fact]
	public void SkipsMissingGameData()
	{
		GameState noMaps = Game(0);
		noMaps.Board.Maps.Clear();
		GameState noMapList = Game(0);
		noMapList.Board.Maps = null;
		GameState noBoard = Game(0);
		noBoard.Board = null;
		NewGameData noPlayers = NewGame();
		noPlayers.PlayersData = null;

		Assert.Empty(Printed(() =>
		{
			foreach (NewGameData gameData in new[] { null, noPlayers })
			{
				AnalyticsHelper.LogStartGameEvent(gameData);
				AnalyticsHelper.LogLoadGameEvent(gameData);
			}
			foreach (GameState gameState in new[] { null, noBoard, noMapList, noMaps })
			{
				AnalyticsHelper.LogStartGameEvent(gameState);
				AnalyticsHelper.LogEndGameEvent(gameState);
			}
		}));
	}

	/// <summary>
	/// Sets the private cached fields by name, so renaming them makes GetField return null and this
	/// test throw. The finally block puts the old values back for the other tests.
	/// </summary>
	[Fact]
	public void KeepsAnUnavailableStatusWarnsOnEveryCallAndSendsOnlyAccountAndTutorial()
	{
		FieldInfo checkedField = typeof(AnalyticsHelper).GetField("dependenciesChecked", BindingFlags.NonPublic | BindingFlags.Static);
		FieldInfo statusField = typeof(AnalyticsHelper).GetField("dependencyStatus", BindingFlags.NonPublic | BindingFlags.Static);
		object wasChecked = checkedField.GetValue(null);
		object status = statusField.GetValue(null);
		checkedField.SetValue(null, true);
		statusField.SetValue(null, DependencyStatus.UnavailableOther);
		try
		{
			string warning = "Warning: Firebase error. Status: UnavailableOther";
			// The three warnings come from the check, the app-open call and the start-game call;
			// the login and tutorial events still print, without a warning.
			Assert.Equal(new[] { warning, warning, warning, "Event login", "Event tutorial_begin" }, Printed(() =>
			{
				Assert.False(AnalyticsHelper.CheckDependencies());
				AnalyticsHelper.LogAppOpen();
				AnalyticsHelper.LogStartGameEvent(Game(0));
				AnalyticsHelper.LogLoginEvent();
				AnalyticsHelper.LogStartTutorialEvent();
			}));
		}
		finally
		{
			checkedField.SetValue(null, wasChecked);
			statusField.SetValue(null, status);
		}
	}
}
