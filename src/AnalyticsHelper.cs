/*
 * Sends gameplay and menu analytics to Firebase from a static class with no instance state. Each
 * public method first asks CheckDependencies whether Firebase is available, then builds event
 * parameters or user properties from the game data it is given and logs them. The login, sign-up
 * and tutorial methods are the exception and log directly. CheckDependencies queries Firebase once
 * and caches the status in two static fields, so the first logging call decides whether all later
 * calls get through. Inputs that are null, empty or missing required nested data are skipped
 * quietly, and nothing is logged for them.
 */
using System;
using UnityEngine;
using RoadSettlers.Scripts.ServerManagement;
using Firebase.Analytics;
using Firebase;

/// <summary>
/// Helper-class for logging events in Firebase
/// </summary>
public static class AnalyticsHelper
{
	/// <summary>
	/// Custom event and parameter names sent to Firebase as they are, so renaming one splits the
	/// data into a new event or parameter in reports.
	/// </summary>
	private static string StartGameEventName = "Start_Game";
	private static string EndGameEventName = "End_Game";
	private static string LoadGameEventName = "Load_Game";
	private static string MainMenuWindowEnterEventName = "Open_Window";
	private static string WindowNameParameterName = "Window_Name";

	private static string OnlineGameParameterName = "Online_Game";
	private static string GoodTokensParameterName = "Good_Tokens";
	private static string MountainsExpansionParameterName = "Mountains_Expansion"; 
	private static string MapNumberParameterName = "Map_Number";
	private static string GameAmountInSetParameterName = "Games_Amount_In_Set";
	private static string PlayersCountParameterName = "Players_Count";
	private static string HumanPlayersCountParameterName = "Human_Players_Count";
    private static string GameDurationParameterName = "Game_Duration";

    private static string OpenCrossPromotionLinkEventName = "Open_Crosspromotion_Link";
    private static string CrosspromotionGameParameterName = "Game_Name";

    /// <summary>
    /// User property names; Firebase keeps the last value set for each property per user.
    /// </summary>
    private static string PlatformPropertyName = "Used_Platfrom";
    private static string LanguagePropertyName = "Language";
    private static string FinishedGamesPropertyName = "Finished_Games";

    /// <summary>
    /// Cache for CheckDependencies. Once dependenciesChecked is true the status is never queried
    /// again, so an unavailable result lasts for the rest of the process. The initial
    /// UnavailableOther is never returned, because the first check overwrites it.
    /// </summary>
    private static bool dependenciesChecked = false;
	private static DependencyStatus dependencyStatus = DependencyStatus.UnavailableOther;

    #region Public Methods

    /// <summary>
    /// Always reports the fixed value "GooglePlay", whatever device the app runs on.
    /// </summary>
    public static void SetCurrentPlatform()
    {
        if (CheckDependencies())
            FirebaseAnalytics.SetUserProperty(PlatformPropertyName, "GooglePlay");
    }

    /// <summary>
    /// A null or empty name is skipped, so the previously set language stays on the user.
    /// </summary>
    public static void SetCurrentLanguage( string languageName)
    {
        if (CheckDependencies() && !string.IsNullOrEmpty(languageName))
            FirebaseAnalytics.SetUserProperty(LanguagePropertyName, languageName);
    }

    /// <summary>
    /// Zero or negative counts are skipped. The count is sent as text because user property values
    /// are strings, so 5 becomes "5".
    /// </summary>
    public static void SetAmountOfFinishedGames(int amountOfFinishedGames)
    {
        if (CheckDependencies() && amountOfFinishedGames > 0)
            FirebaseAnalytics.SetUserProperty(FinishedGamesPropertyName, amountOfFinishedGames.ToString());
    }

    public static void LogAppOpen()
	{
		if (CheckDependencies())
            FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventAppOpen);
	}

	/// <summary>
	/// Logs the predefined Firebase login event without going through CheckDependencies; the
	/// sign-up and tutorial methods below do the same.
	/// </summary>
	public static void LogLoginEvent()
	{
        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLogin);
    }

	public static void LogSignUpEvent()
	{
        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventSignUp);
    }

	public static void LogStartTutorialEvent()
	{
        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventTutorialBegin);
    }

	public static void LogCompleteTutorialEvent()
	{
        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventTutorialComplete);
    }

	/// <summary>
	/// Builds Start_Game from the setup data before play. Booleans go through ToString, so they
	/// arrive as "True" or "False" strings. A three-game set is reported as 3, anything else as 1.
	/// The player count is the length of PlayersData, which must be non-null or nothing is logged.
	/// </summary>
	public static void LogStartGameEvent(NewGameData gameData)
	{
		if (CheckDependencies() &&
			gameData != null &&
            gameData.PlayersData != null)
        {
            Parameter[] parameters = new Parameter[]
			{
				new Parameter(OnlineGameParameterName, gameData.MultiplayerGame.ToString()),
				new Parameter(GoodTokensParameterName, gameData.GoodTokens.ToString()),
				new Parameter(MountainsExpansionParameterName, gameData.MountainsExpansionRules.ToString()),
				new Parameter(MapNumberParameterName, gameData.MapNumber),
				new Parameter(GameAmountInSetParameterName, gameData.ThreeGamesSet ? 3 : 1),
				new Parameter(PlayersCountParameterName, gameData.PlayersData.Count),
				new Parameter(HumanPlayersCountParameterName, gameData.GetHumanPlayersCount())
			};
            
            FirebaseAnalytics.LogEvent(StartGameEventName, parameters);
		}
	}

	/// <summary>
	/// Same Start_Game parameters, but read from a running GameState. The map number comes from the
	/// first map only, so a board with no maps logs nothing. The set size is taken as stored, not
	/// limited to 1 or 3.
	/// </summary>
	public static void LogStartGameEvent(GameState gameState)
	{
		if (CheckDependencies() &&
			gameState != null &&
			gameState.Board != null &&
			gameState.Board.Maps != null &&
			gameState.Board.Maps.Count > 0)
		{
            Parameter[] parameters = new Parameter[]
			{
				new Parameter(OnlineGameParameterName, gameState.MultiplayerGame.ToString()),
				new Parameter(GoodTokensParameterName, gameState.GoodsTokenGame.ToString()),
				new Parameter(MountainsExpansionParameterName, gameState.MountainsBuildersSettlersGame.ToString()),
				new Parameter(MapNumberParameterName, gameState.Board.Maps[0].MapPrefabNumber),
				new Parameter(GameAmountInSetParameterName, gameState.GamesAmountInSet),
				new Parameter(PlayersCountParameterName, gameState.NumberOfPlayers),
				new Parameter(HumanPlayersCountParameterName, gameState.GetNumberOfHumanPlayers())
			};

            FirebaseAnalytics.LogEvent(StartGameEventName, parameters);
		}
	}

	/// <summary>
	/// Sends the same fields as the GameState start event, plus Game_Duration, which GlobalConsts
	/// computes from the stored start time in milliseconds. It is skipped under the same null and
	/// empty-map conditions.
	/// </summary>
	public static void LogEndGameEvent(GameState gameState)
	{
		if (CheckDependencies() && 
			gameState != null &&
			gameState.Board != null &&
			gameState.Board.Maps != null &&
			gameState.Board.Maps.Count > 0)
		{
            Parameter[] parameters = new Parameter[]
			{
				new Parameter(OnlineGameParameterName, gameState.MultiplayerGame.ToString()),
				new Parameter(GoodTokensParameterName, gameState.GoodsTokenGame.ToString()),
				new Parameter(MountainsExpansionParameterName, gameState.MountainsBuildersSettlersGame.ToString()),
				new Parameter(MapNumberParameterName, gameState.Board.Maps[0].MapPrefabNumber),
				new Parameter(GameAmountInSetParameterName, gameState.GamesAmountInSet),
				new Parameter(PlayersCountParameterName, gameState.NumberOfPlayers),
				new Parameter(HumanPlayersCountParameterName, gameState.GetNumberOfHumanPlayers()),
				new Parameter(GameDurationParameterName, GlobalConsts.GetTimeLeftFromTimeInMinutes(gameState.StartTimeInMiliseconds))
			};

            FirebaseAnalytics.LogEvent(EndGameEventName, parameters);
		}
	}

	/// <summary>
	/// Same parameters as the NewGameData start event; only the event name differs, so loads and
	/// new starts are counted apart.
	/// </summary>
	public static void LogLoadGameEvent(NewGameData gameData)
	{
		if (CheckDependencies() &&
			gameData != null &&
            gameData.PlayersData != null)
        {
            Parameter[] parameters = new Parameter[]
			{
				new Parameter(OnlineGameParameterName, gameData.MultiplayerGame.ToString()),
				new Parameter(GoodTokensParameterName, gameData.GoodTokens.ToString()),
				new Parameter(MountainsExpansionParameterName, gameData.MountainsExpansionRules.ToString()),
				new Parameter(MapNumberParameterName, gameData.MapNumber),
				new Parameter(GameAmountInSetParameterName, gameData.ThreeGamesSet ? 3 : 1),
				new Parameter(PlayersCountParameterName, gameData.PlayersData.Count),
				new Parameter(HumanPlayersCountParameterName, gameData.GetHumanPlayersCount())
			};

            FirebaseAnalytics.LogEvent(LoadGameEventName, parameters);
		}
	}

	/// <summary>
	/// Sends one Game_Name parameter; a null or empty name logs nothing.
	/// </summary>
	public static void LogOpenCrosspromotionLinkEvent(string gameName)
	{
		if (CheckDependencies() &&
			!string.IsNullOrEmpty(gameName))
		{
            Parameter[] parameters = new Parameter[]
			{
				new Parameter(CrosspromotionGameParameterName, gameName)
			};

            FirebaseAnalytics.LogEvent(OpenCrossPromotionLinkEventName, parameters);
		}
	}

	/// <summary>
	/// Uses Firebase's predefined unlock-achievement event and achievement-id parameter through the
	/// single-parameter LogEvent overload, not a Parameter array.
	/// </summary>
	public static void LogUnlockAchievementEvent(string achievementId)
	{
		if (CheckDependencies() &&
			!string.IsNullOrEmpty(achievementId))
        {
            FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventUnlockAchievement, FirebaseAnalytics.ParameterAchievementId, achievementId);
		}
	}

	public static void LogMainMenuWindowEnterEvent(string windowName)
	{
		if (CheckDependencies() &&
			!string.IsNullOrEmpty(windowName))
		{
            Parameter[] parameters = new Parameter[]
			{
				new Parameter(WindowNameParameterName, windowName)
			};

            FirebaseAnalytics.LogEvent(MainMenuWindowEnterEventName, parameters);
		}
	}


	/// <summary>
	/// Returns true only for DependencyStatus.Available. Every public method except the login,
	/// sign-up and tutorial ones calls this first, so an unavailable status turns them into no-ops.
	/// </summary>
	public static bool CheckDependencies()
	{
        if (!dependenciesChecked)
        {
            // Runs on the first call only; the result is cached in dependencyStatus, and
            // dependenciesChecked stops later queries.
            dependencyStatus = FirebaseApp.CheckDependencies();
            dependenciesChecked = true;
        }
		
		bool stateIsFine = dependencyStatus == DependencyStatus.Available;

		if (!stateIsFine)
		{
			// Because the status is cached, this warning repeats on every logging call while
			// Firebase stays unavailable.
			Debug.LogWarning("Firebase error. Status: " + dependencyStatus);
		}

		return stateIsFine;
	}

    #endregion
}
