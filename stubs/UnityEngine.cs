// Stand-in for the Unity engine and its Java bridge: only what AlraTec and the example host use.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight }

public class Object {
	public bool kept, destroyed;

	public static void DontDestroyOnLoad(Object target) { target.kept = true; }
	public static void Destroy(Object target) { target.destroyed = true; }
}

public class GameObject : Object {}

public class MonoBehaviour : Object {
	public GameObject gameObject = new GameObject();

	public void SendMessage(string methodName) {
		// A missing method makes Invoke throw a NullReferenceException here, while Unity's
		// SendMessage logs an error; it also reaches only this object, not every component on the
		// game object.
		GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).Invoke(this, null);
	}
}

public static class Time {
	public static float timeSinceLevelLoad, deltaTime = 0.02f, timeScale = 1;
}

public static class Screen {
	public static ScreenOrientation orientation;
	public static int width = 800, height = 600;
}

public static class Application {
	public static string loadedLevelName = "";
}

public struct Rect {
	/// <summary>
	/// The arguments are dropped, unlike Unity's Rect, which keeps them.
	/// </summary>
	public Rect(float x, float y, float width, float height) {}
}

public static class GUI {
	public static void Label(Rect position, string text) { Console.WriteLine(text); }
}

public static class Debug {
	public static void Log(object message) { Console.WriteLine(message); }
	public static void LogException(Exception exception) { Console.WriteLine(exception.GetType().Name + ": " + exception.Message); }
}

// The device's Java side: the host sets the app's package name and the classes present.
public class AndroidJavaObject {
	public static string packageName = "";
	public static HashSet<string> classes = new HashSet<string> { "com.unity3d.player.UnityPlayer" };
	string className;

	public AndroidJavaObject(string className) {
		if (!classes.Contains(className)) {
			throw new Exception("java.lang.ClassNotFoundException: " + className);
		}
		this.className = className;
	}

	AndroidJavaObject() { className = "android.app.Activity"; }

	// The running activity; getPackageName is the only call that AlraTec makes on it.
	public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(); }
	public T Call<T>(string methodName) { return (T)(object)packageName; }

	public void CallStatic(string methodName) { Console.WriteLine("Java call: " + className + "." + methodName); }
}

public class AndroidJavaClass : AndroidJavaObject {
	public AndroidJavaClass(string className) : base(className) {}
}
}
