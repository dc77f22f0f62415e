/*
 * Builds settings and running-game data for one three-player game with two humans, then calls each
 * analytics helper method in turn, printing the dependency check's answer first. Both objects
 * share one player list, so the start, end and load events report the same player and human
 * counts.
 */
using System;
using System.Collections.Generic;
using RoadSettlers.Scripts.ServerManagement;

// Plays the part of the game's scripts: makes a game's data and reports every player action once.
NewGameData gameData = new NewGameData();
gameData.MultiplayerGame = true;
gameData.GoodTokens = true;
gameData.MapNumber = 2;
gameData.PlayersData = new List<PlayerData>
{
	new PlayerData { IsHuman = true },
	new PlayerData { IsHuman = true },
	new PlayerData { IsHuman = false }
};

GameState gameState = new GameState();
gameState.MultiplayerGame = true;
gameState.GoodsTokenGame = true;
gameState.Board = new Board();
// Only the first map's number is reported, so the start and end events show 2, not 5.
gameState.Board.Maps.Add(new Map { MapPrefabNumber = 2 });
gameState.Board.Maps.Add(new Map { MapPrefabNumber = 5 });
gameState.GamesAmountInSet = 1;
gameState.PlayersData = gameData.PlayersData;
// Starting 25 minutes ago gives the end-game event a nonzero whole-minute duration.
gameState.StartTimeInMiliseconds = DateTimeOffset.UtcNow.AddMinutes(-25).ToUnixTimeMilliseconds();

Console.WriteLine("Dependencies available: " + AnalyticsHelper.CheckDependencies());
AnalyticsHelper.SetCurrentPlatform();
AnalyticsHelper.SetCurrentLanguage("English");
// An empty language is skipped and prints nothing, as the tests expect.
AnalyticsHelper.SetCurrentLanguage("");
AnalyticsHelper.SetAmountOfFinishedGames(3);
AnalyticsHelper.LogAppOpen();
AnalyticsHelper.LogLoginEvent();
AnalyticsHelper.LogSignUpEvent();
AnalyticsHelper.LogStartTutorialEvent();
AnalyticsHelper.LogCompleteTutorialEvent();
AnalyticsHelper.LogStartGameEvent(gameData);
AnalyticsHelper.LogStartGameEvent(gameState);
AnalyticsHelper.LogEndGameEvent(gameState);
AnalyticsHelper.LogLoadGameEvent(gameData);
AnalyticsHelper.LogOpenCrosspromotionLinkEvent("Castles");
AnalyticsHelper.LogUnlockAchievementEvent("first_road");
AnalyticsHelper.LogMainMenuWindowEnterEvent("Settings");
