// Stand-in for Umeng analytics: an outside service, so each call prints.
using System;

namespace Umeng
{
	public class Analytics
	{
		public static void StartWithAppKeyAndChannelId (string appKey, string channelId) { Console.WriteLine ("[umeng] StartWithAppKeyAndChannelId " + appKey + " " + channelId); }
		public static void SetLogEnabled (bool value) { Console.WriteLine ("[umeng] SetLogEnabled " + value); }
	}

	public class GA : Analytics
	{
		public static void StartLevel (string level) { Console.WriteLine ("[umeng] StartLevel " + level); }
	}
}
