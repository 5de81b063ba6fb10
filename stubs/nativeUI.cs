// Stand-in for the native UI and sharing plug-ins the game calls (IOSNativePopUpManager,
// IOSNativeUtility, IOSRateUsPopUp, AndroidRateUsPopUp, AndroidNativeUtility, IOSSocialManager,
// AndroidSocialGate, IOSNativeAppEvents). Each call prints one line with its text. A rate dialog stays
// open until the host passes on the player's answer, then fires its completion. The app life-cycle
// events fire when the host says the app leaves or comes back. Only the members the game calls, and
// those host calls.
using System;
using System.Collections.Generic;

public enum IOSDialogResult { RATED, REMIND, DECLINED }

public enum AndroidDialogResult { RATED, REMIND, DECLINED }

public static class IOSNativePopUpManager
{
	public static void showMessage(string title, string message) => Console.WriteLine("IOSNativePopUpManager: " + title + " - " + message);
}

public static class IOSNativeUtility
{
	public static void ShowPreloader() => Console.WriteLine("IOSNativeUtility: preloader shown");

	public static void HidePreloader() => Console.WriteLine("IOSNativeUtility: preloader hidden");

	public static void RedirectToAppStoreRatingPage() => Console.WriteLine("IOSNativeUtility: the store's rating page");
}

public static class AndroidNativeUtility
{
	public static void OpenAppRatingPage(string url) => Console.WriteLine("AndroidNativeUtility: rating page " + url);
}

public class IOSRateUsPopUp
{
	static List<IOSRateUsPopUp> open = new List<IOSRateUsPopUp>();
	public event Action<IOSDialogResult> OnComplete;

	public static IOSRateUsPopUp Create(string title, string message)
	{
		Console.WriteLine("IOSRateUsPopUp: " + title + " " + message);
		var popup = new IOSRateUsPopUp();
		open.Add(popup);
		return popup;
	}

	/// <summary>Host: the player's answer closes every open dialog.</summary>
	public static void Answer(IOSDialogResult result)
	{
		var answered = open.ToArray();
		open.Clear();
		foreach (var popup in answered) popup.OnComplete?.Invoke(result);
	}
}

public class AndroidRateUsPopUp
{
	static List<AndroidRateUsPopUp> open = new List<AndroidRateUsPopUp>();
	public event Action<AndroidDialogResult> ActionComplete;

	public static AndroidRateUsPopUp Create(string title, string message, string url)
	{
		Console.WriteLine("AndroidRateUsPopUp: " + title + " " + message);
		var dialog = new AndroidRateUsPopUp();
		open.Add(dialog);
		return dialog;
	}

	/// <summary>Host: the player's answer closes every open dialog.</summary>
	public static void Answer(AndroidDialogResult result)
	{
		var answered = open.ToArray();
		open.Clear();
		foreach (var dialog in answered) dialog.ActionComplete?.Invoke(result);
	}
}

public class IOSSocialManager
{
	public static IOSSocialManager Instance = new IOSSocialManager();

	public void ShareMedia(string text) => Console.WriteLine("IOSSocialManager shares: " + text);
}

public static class AndroidSocialGate
{
	public static void StartShareIntent(string caption, string message, string subject)
	{
		Console.WriteLine("AndroidSocialGate shares (" + caption + "): " + message);
	}
}

public class IOSNativeAppEvents
{
	public static IOSNativeAppEvents Instance = new IOSNativeAppEvents();
	public static event Action OnApplicationDidReceiveMemoryWarning;
	public static event Action OnApplicationDidBecomeActive;
	public static event Action OnApplicationWillResignActive;
	bool subscribed;

	public void Subscribe() => subscribed = true;

	/// <summary>Host: the app leaves.</summary>
	public void Leave()
	{
		if (subscribed) OnApplicationWillResignActive?.Invoke();
	}

	/// <summary>Host: the app comes back.</summary>
	public void Return()
	{
		if (subscribed) OnApplicationDidBecomeActive?.Invoke();
	}
}
