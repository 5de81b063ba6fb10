// Stand-in for the analytics plug-in (GameAnalyticsSDK.GameAnalytics: each event prints one line), the
// gameplay recording plug-in (Everyplay: keeps whether it records and whether it is paused; each change
// prints one line) and the plug-ins' shared result type (SA.Common.Models.Result). Only the members the
// game calls.
using System;

namespace SA.Common.Models
{
	public class Result
	{
		public bool IsSucceeded { get; }

		public Result(bool succeeded) { IsSucceeded = succeeded; }
	}
}

namespace GameAnalyticsSDK
{
	public static class GameAnalytics
	{
		public static void NewBusinessEvent(string currency, int amount, string itemType, string itemId, string cartType)
		{
			Console.WriteLine("GameAnalytics business event: " + currency + " " + amount + " " + itemType + " " + itemId + " " + cartType);
		}

		public static void NewBusinessEventGooglePlay(string currency, int amount, string itemType, string itemId, string cartType, string receipt, string signature)
		{
			Console.WriteLine("GameAnalytics business event (store receipt): " + currency + " " + amount + " " + itemType + " " + itemId + " " + cartType);
		}

		public static void NewDesignEvent(string eventName, float eventValue)
		{
			Console.WriteLine("GameAnalytics design event: " + eventName + " " + eventValue);
		}
	}
}

public static class Everyplay
{
	static bool recording;
	static bool paused;

	public static bool IsRecording() => recording;

	public static bool IsPaused() => paused;

	public static void StartRecording() => Change(true, false, "recording started");

	public static void StopRecording() => Change(false, false, "recording stopped");

	public static void PauseRecording() => Change(recording, true, "recording paused");

	public static void ResumeRecording() => Change(recording, false, "recording resumed");

	public static void SetMetadata(string key, object value) => Console.WriteLine("Everyplay metadata " + key + ": " + value);

	static void Change(bool record, bool pause, string what)
	{
		recording = record;
		paused = pause;
		Console.WriteLine("Everyplay " + what);
	}
}
