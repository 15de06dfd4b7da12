/*
 * Forwards Unity scene, pause and orientation changes to a Java class on Android. One persistent
 * instance polls each frame for a new scene name, for Time.timeScale moving to or from zero, and
 * for orientation changes, then raises the matching static events. That instance subscribes its
 * own handlers, and most of them call a static method on the Java class resolved in Awake.
 */
using UnityEngine;
using System;

namespace AlraTec {
public class AlraTec : MonoBehaviour {
	private const string PLUGIN_VERSION = "1.0.2_google_play_amsdk";
	
	public bool DebugMode = false;
	private string msg = "AlraTec";
	private string currentLevel = string.Empty;
	private float time = 0;
	/// <summary>
	/// Set once in Awake; if that lookup throws it stays null, and each handler's call then fails
	/// inside its try block and is logged.
	/// </summary>
	private static AndroidJavaObject eventClass;
	private float currentTimescale = 1.0f;
	/// <summary>
	/// The first instance keeps this slot and alone subscribes handlers, so each event reaches Java
	/// once.
	/// </summary>
	static AlraTec Instance;
	ScreenOrientation CurrentOrientation;
	public static event Action NewSceneEvent;
	public static event Action PauseEvent;
	public static event Action ResumeEvent;
	public static event Action ApplicationInactiveEvent;
	public static event Action OrientationChangeEvent;
	
	void Awake() {
		
		if (Instance == null) {
			Instance = this;
			UnityEngine.Object.DontDestroyOnLoad(gameObject);
			NewSceneEvent += HandleNewSceneEvent;
			PauseEvent += HandlePauseEvent;
			ResumeEvent += HandleResumeEvent;
			ApplicationInactiveEvent += HandleApplicationInactiveEvent;
			OrientationChangeEvent += HandleOrientationChangeEvent;
			
			
			// Get the Class of the running application
			try {
				AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); 
				AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"); 
				string packageName = jo.Call<string>("getPackageName");
				
				String[] parts = packageName.Split('.');
				int numOfParts = parts.Length;
				string packageLocation = string.Empty;
				// Drops the last segment: package a.b.c gives prefix a.b., loading
				// a.b.cases.Event; a one-segment name gives just cases.Event.
				for (int i=0; i<numOfParts-1; i++) {
					packageLocation += parts[i] + ".";
				}

				Debug.Log("Event Class: "+packageLocation+"cases.Event");
				eventClass = new AndroidJavaObject(packageLocation+"cases.Event");
			} catch(Exception e) {
				Debug.LogException(e);
			}

		} else {
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public static void OnApplicationInactive() {
		if (ApplicationInactiveEvent != null) {
			ApplicationInactiveEvent();
		}
	}
	
	public void OnNewScene() {
		if (NewSceneEvent != null) {
			NewSceneEvent();
		}
	}

	public void OnPauseEvent() {
		if (PauseEvent != null) {
			PauseEvent();
		}
	}

	public void OnResumeEvent() {
		if (ResumeEvent != null) {
			ResumeEvent();
		}
	}

	void Update() {
		// time trails Time.timeSinceLevelLoad; a scene load resets that clock below time, sending
		// control to SetNewLevel.
		if (time >= Time.timeSinceLevelLoad) {
			SetNewLevel();
		} else {
			time += Time.deltaTime;
		}
		
		if (Time.timeScale != currentTimescale) {
			ProcessTimescale();
		}
		
		CheckOrientation();
	}
	
	void CheckOrientation() {
		if (CurrentOrientation != Screen.orientation) {
			CurrentOrientation = Screen.orientation;
			OrientationChangeEvent();
		}
		
	}

	void SetNewLevel() {
		string loaded = Application.loadedLevelName;
		
		// Reloading the same scene matches here, so time is not reset and no event fires.
		if (loaded != currentLevel) {
			time = 0;
			currentLevel = loaded;
			if (NewSceneEvent != null) {
				NewSceneEvent();
			}
		}
	}

	void ProcessTimescale() {
		// Only moves through zero raise events: 1 to 0 pauses, 0 to 0.5 resumes, 1 to 0.5 just
		// records the scale.
		if (Time.timeScale == 0.0f) {
			if (PauseEvent != null) {
				PauseEvent();
			}
			currentTimescale = Time.timeScale;
		} else if (currentTimescale == 0.0f) {
			currentTimescale = Time.timeScale;
			if (ResumeEvent != null) {
				ResumeEvent();
			}
		} else {
			currentTimescale = Time.timeScale;
		}
	}


	void HandleNewSceneEvent() {
		Debug.Log ("HandleNewSceneEvent");
		try {
			eventClass.CallStatic("newScene");

		} catch (Exception e) {
			Debug.LogException(e);
		}
	}
	
	void HandlePauseEvent() {
		Debug.Log ("HandlePauseEvent");
		try {
			eventClass.CallStatic("pauseScene");

		} catch (Exception e) {
			Debug.LogException(e);
		}
	}
	
	void HandleResumeEvent() {
		Debug.Log ("HandleResumeEvent");
		try {
			eventClass.CallStatic("resumeScene");
		} catch (Exception e) {
			Debug.LogException(e);
		}
	}
	
	void HandleApplicationInactiveEvent() {
		Debug.Log ("HandleApplicationInactiveEvent");
		try {
			eventClass.CallStatic("applicationInactive");

		} catch (Exception e) {
			Debug.LogException(e);
		}
	}
	
	public void HandleOrientationChangeEvent() {
		Debug.Log ("HandleOrientationChangeEvent");
	}
	
	
	
	void OnGUI() {
		if (DebugMode) {
			GUI.Label(new Rect(0, 0, Screen.width, Screen.height), msg);
		}
	}
}

}
