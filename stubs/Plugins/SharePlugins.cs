// Stands in for the native share plug-ins: Android Native Plugin's AndroidSocialGate and the
// SNSMessage Twitter bridge. Each call is logged.
using UnityEngine;

public class AndroidSocialGate
{
	public static void StartShareIntent(string caption, string message, string subject)
	{
		Debug.Log("[Share] AndroidSocialGate.StartShareIntent " + caption + ": " + message);
	}

	public static void StartShareIntent(string caption, string message, Texture2D texture)
	{
		Debug.Log("[Share] AndroidSocialGate.StartShareIntent " + caption + ": " + message + " (image " + texture.width + "x" + texture.height + ")");
	}
}

public class SNSMessage
{
	public static void twitterMessage(string text, string url)
	{
		Debug.Log("[Share] SNSMessage.twitterMessage " + text + " " + url);
	}
}
