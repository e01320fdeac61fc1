/*
 * Static wrappers over native functions linked into the iOS player through "__Internal". They
 * schedule a notification with a cancel label and two further labels, open a share sheet for text,
 * and ask whether sharing is available.
 */
using System.Runtime.InteropServices;

public class IOSBridge 
{
	[DllImport ("__Internal")]
	private static extern void _AddNotification(string title, string body, string cancelLabel, string firstLabel, string secondLabel);	

	[DllImport ("__Internal")]
	private static extern void _ShowShare(string text);

	[DllImport ("__Internal")]
	private static extern bool _CanShare();	

	public static void AddNotification(string title, string body, string cancelLabel, string firstLabel, string secondLabel)
	{
		_AddNotification(title, body, cancelLabel, firstLabel, secondLabel);
	}

	public static void ShowShare(string text)
	{
		_ShowShare(text);
	}

	public static bool CanShare()
	{
		return _CanShare();
	}
}
