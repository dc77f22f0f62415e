// Stand-in for the Firebase Analytics SDK: the analytics service is not part of this project, so
// every user property and event that would be sent to it is printed to the standard output.
using System;

namespace Firebase.Analytics
{
	public class Parameter
	{
		private string name;
		private object value;

		public Parameter(string parameterName, string parameterValue)
		{
			name = parameterName;
			value = parameterValue;
		}

		public Parameter(string parameterName, long parameterValue)
		{
			name = parameterName;
			value = parameterValue;
		}

		public override string ToString()
		{
			return name + "=" + value;
		}
	}

	public static class FirebaseAnalytics
	{
		public const string EventAppOpen = "app_open";
		public const string EventLogin = "login";
		public const string EventSignUp = "sign_up";
		public const string EventTutorialBegin = "tutorial_begin";
		public const string EventTutorialComplete = "tutorial_complete";
		public const string EventUnlockAchievement = "unlock_achievement";
		public const string ParameterAchievementId = "achievement_id";

		public static void SetUserProperty(string name, string property)
		{
			Console.WriteLine("User property " + name + ": " + property);
		}

		public static void LogEvent(string name)
		{
			Console.WriteLine("Event " + name);
		}

		public static void LogEvent(string name, string parameterName, string parameterValue)
		{
			LogEvent(name, new Parameter[] { new Parameter(parameterName, parameterValue) });
		}

		public static void LogEvent(string name, Parameter[] parameters)
		{
			Console.WriteLine("Event " + name + ": " + string.Join(", ", parameters));
		}
	}
}
