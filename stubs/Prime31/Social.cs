// Stand-in for Prime31's Facebook and Twitter plug-ins for Android (Prime31): a plain stand-in
// for these sign-in and social services. Nothing is sent; what would be shown or posted is printed.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public static class FacebookAndroid
	{
		public static void showFacebookShareDialog(Dictionary<string, object> parameters)
		{
			Console.WriteLine("Facebook share dialog: " + parameters["link"] + " | " + parameters["name"] + " | " + parameters["description"]);
		}
	}

	public static class TwitterAndroid
	{
		static string consumerKey, consumerSecret, callbackUrlScheme;
		static bool loggedIn;

		public static void init(string key, string secret, string urlScheme)
		{
			consumerKey = key; consumerSecret = secret; callbackUrlScheme = urlScheme;
		}

		public static bool isLoggedIn() { return loggedIn; }

		/// <summary>Opens the login dialog; the user logs in, as finishing it would.</summary>
		public static void showLoginDialog(bool useExternalBrowser)
		{
			Console.WriteLine("Twitter login dialog opened");
			loggedIn = true;
		}

		public static void postStatusUpdate(string status) { Console.WriteLine("Twitter status posted: " + status); }
	}
}
