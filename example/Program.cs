// Example host: plays the Unity player's part for AlraTec. Arguments: the app's package name, then
// the Java classes present on the device. Each line of input is `load <scene>`, a frame
// `<timeScale> <orientation> [debug]`, or the name of a method that the Android side sends.
using System;
using System.Linq;
using UnityEngine;

AndroidJavaObject.packageName = args[0];
AndroidJavaObject.classes.UnionWith(args.Skip(1));
AlraTec.AlraTec plugin = null;
string line;
while ((line = Console.ReadLine()) != null) {
	string[] words = line.Split(' ');
	if (words[0] == "load") {
		Application.loadedLevelName = words[1];
		Time.timeSinceLevelLoad = 0;
		AlraTec.AlraTec copy = new AlraTec.AlraTec();
		plugin ??= copy;
		copy.SendMessage("Awake");
		if (copy.gameObject.kept) Console.WriteLine("Copy kept across scenes");
		if (copy.gameObject.destroyed) Console.WriteLine("Copy destroyed");
	} else if (words.Length == 1) {
		plugin.SendMessage(words[0]);
	} else {
		Time.timeScale = float.Parse(words[0]);
		Screen.orientation = Enum.Parse<ScreenOrientation>(words[1]);
		plugin.DebugMode = words.Length > 2 && words[2] == "debug";
		plugin.SendMessage("Update");
		plugin.SendMessage("OnGUI");
		Time.timeSinceLevelLoad += Time.deltaTime;
	}
}
