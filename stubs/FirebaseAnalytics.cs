// Stand-in for Firebase Analytics: nothing is sent, LogEvent prints the event.
namespace Firebase.Analytics
{
	public static class FirebaseAnalytics
	{
		public static void LogEvent (string name) => UnityEngine.Debug.Log ("Analytics: " + name);
	}
}
