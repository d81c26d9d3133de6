// Stand-in for Unity's Android Java bridge (UnityEngine): each call prints its class, method and arguments.
// runOnUiThread runs its runnable; a call that returns a value gives that type's default.
using System;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable ();

	public class AndroidJavaObject
	{
		protected string className;

		public AndroidJavaObject (string className) { this.className = className; }

		object Print (string method, object[] args)
		{
			Console.WriteLine ("[android] " + className + "." + method + "(" + string.Join (", ", Array.ConvertAll (args, a => a is AndroidJavaRunnable ? "runnable" : "" + a)) + ")");
			if (method == "runOnUiThread")
				((AndroidJavaRunnable)args [0]) ();
			return null;
		}

		public void Call (string method, params object[] args) { Print (method, args); }
		public void CallStatic (string method, params object[] args) { Print (method, args); }
		public T CallStatic<T> (string method, params object[] args) { Print (method, args); return default(T); }

		/// <summary>An object field gives an object of that name.</summary>
		public T GetStatic<T> (string field)
		{
			Console.WriteLine ("[android] " + className + "." + field);
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject (className + "." + field) : default(T);
		}

		public override string ToString () { return className; }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) : base (className) { }
	}
}
