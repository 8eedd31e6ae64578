// Stand-in for the mail client and the app-store pages: each opens its link.
using UnityEngine;

public static class AGameUtils
{
	public static void moreAppsLink() { Application.OpenURL("market://search?q=pub:developer"); }

	public static void SendFeedbackMail() { Application.OpenURL("mailto:feedback@example.com?subject=Feedback"); }

	public static void rateUsLink() { Application.OpenURL("market://details?id=com.example.drivingschool"); }
}
