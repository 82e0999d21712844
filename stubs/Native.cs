// Stand-in for the phone's native layer (device, SNS apps, Google+ sign-in, web views, analytics):
// plain; each call prints one line. What the device answers (network, installed packages, market,
// sign-in) the host sets.
using System.Collections.Generic;
using UnityEngine;

public static class Native
{
	public static bool network = true;
	public static readonly List<string> installedPackages = new List<string>();
	public static int market = (int)GameControllerBase.MARKET.GOOGLE_PLAY;
	public static bool signInSucceeds;
	/// <summary>The object that the sign-in answers, as the native plug-in sends its message back.</summary>
	public static string signInAnswerTo;
	public static bool signedInGooglePlus;

	static void Print(string call) { Engine.Print("Native: " + call); }

	public static void ProcessKillCommit() { Print("ProcessKillCommit"); }
	public static bool checkInstallPackage(string package) { Print("checkInstallPackage " + package); return installedPackages.Contains(package); }
	public static int GetMarketType() { Print("GetMarketType " + market); return market; }
	public static bool IsConnectedNetwork() { Print("IsConnectedNetwork " + network); return network; }
	public static void ShowMessage(string title, string message, string button) { Print("ShowMessage [" + title + "] " + message + " [" + button + "]"); }
	public static void TrackPageView(string page) { Print("TrackPageView " + page); }
	public static void SNSTrackPageView(string page) { Print("SNSTrackPageView " + page); }
	public static void postFacebook(string link, string name, string description, string picture)
	{
		Print("postFacebook link=" + link + " name=" + name + " description=" + description + " picture=" + picture);
	}
	public static bool isConnectedGooglePlus() { Print("isConnectedGooglePlus " + signedInGooglePlus); return signedInGooglePlus; }
	public static void signInGooglePlus()
	{
		Print("signInGooglePlus");
		signedInGooglePlus = signInSucceeds;
		var receiver = signInAnswerTo == null ? null : GameObject.Find(signInAnswerTo);
		if (receiver != null) receiver.SendMessage(signInSucceeds ? "OnSuccessSigninGooglePlus" : "OnFailedSigninGooglePlus");
	}
	public static void postGooglePlus(string message) { Print("postGooglePlus " + message); }
	public static void OpenWebView(string url) { Print("OpenWebView " + url); }
	public static void CloseWebView(string url) { Print("CloseWebView " + url); }
}
