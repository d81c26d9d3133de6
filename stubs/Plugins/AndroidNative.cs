// Stand-in for the Android Native plug-in's immersive mode: a device setting, so the call prints.
using System;

public static class AN_ImmersiveModeProxy
{
	public static void enableImmersiveMode () { Console.WriteLine ("[android] enableImmersiveMode"); }
}
