// Stand-in for Unity's Input, Screen and Android bridge classes (AndroidJavaClass, AndroidJavaObject,
// AndroidJavaRunnable): nothing is pressed or touched; Java calls are written out and return defaults.
// The sign-in and pay SDKs answer as the device does, by UnitySendMessage on a later frame: a login
// succeeds, a payment fails.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Escape = 27, Alpha1 = 49, Alpha2 = 50, Alpha5 = 53, E = 101, F = 102, G = 103, O = 111, T = 116,
		KeypadEnter = 271, RightArrow = 275, LeftArrow = 276, Home = 278, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, Menu = 319
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static int touchCount { get { return 0; } }

		public static bool GetKeyDown(KeyCode key) { return false; }
		public static bool GetKeyUp(KeyCode key) { return false; }
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }

		public static Touch GetTouch(int index) { throw new ArgumentException("Index out of bounds."); }
	}

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static Resolution currentResolution { get { return new Resolution { width = 1280, height = 720 }; } }

		// the window stays 1280×720
		public static void SetResolution(int width, int height, bool fullscreen) { }
	}

	public delegate void AndroidJavaRunnable();

	// a Java object on the device: calls return defaults (an empty string for a string, another such object
	// for an object)
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }

		public void Call(string methodName, params object[] args) { Asked(methodName, args); }
		public T Call<T>(string methodName, params object[] args) { Asked(methodName, args); return Default<T>(); }
		public void CallStatic(string methodName, params object[] args) { Asked(methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { Asked(methodName, args); return Default<T>(); }
		public T GetStatic<T>(string fieldName) { return Default<T>(); }
		public T Get<T>(string fieldName) { return Default<T>(); }
		public void Dispose() { }

		// the objects named by SetMsgReciver (ExScript) and _SetMsgReciver (IPAScript), and the answers not yet sent
		static string receiver, payReceiver;
		static List<string[]> answers = new List<string[]>();

		// what the game asks of the device is written out, as the device's log would show it
		static void Asked(string methodName, object[] args)
		{
			Console.WriteLine("[device] " + methodName + "(" + string.Join(", ", args) + ")");
			switch (methodName) {
			case "SetMsgReciver": receiver = (string)args[0]; break;
			case "_SetMsgReciver": payReceiver = (string)args[0]; break;
			case "login": answers.Add(new[] { receiver, "LogincSuccess", (string)args[0] }); break;
			// Buy(code, money, tradeNo, failMark, successMark): never paid
			case "Buy": answers.Add(new[] { receiver, "RechargeResult", args[0] + "," + args[3] }); break;
			case "_Buy": answers.Add(new[] { payReceiver, "RechargeFail", args[0].ToString() }); break;
			}
		}

		// the engine sends the answers at the start of a frame, to the receiver found by name
		internal static void SendAnswers()
		{
			string[][] now = answers.ToArray();
			answers.Clear();
			foreach (string[] a in now) {
				GameObject target = a[0] == null ? null : GameObject.Find(a[0]);
				Console.WriteLine("[device] answers " + a[1] + "(" + a[2] + ") to " + (a[0] ?? "no receiver"));
				if (target != null)
					target.SendMessage(a[1], a[2]);
			}
		}

		internal static void Reset()
		{
			receiver = payReceiver = null;
			answers.Clear();
		}

		static T Default<T>()
		{
			if (typeof(T) == typeof(string))
				return (T)(object)"";
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject("java.lang.Object") : default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
