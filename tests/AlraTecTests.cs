/*
 * Runs the compiled example host as a child process, feeding it scripted input lines and checking
 * what it prints. Run passes the package name and the Java classes present as arguments and
 * returns the non-empty output lines. Calls keeps only Java calls and copy notices.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

// Each case starts the example host afresh, since AlraTec keeps its instance and event class in statics.
public class AlraTecTests {
	const string Event = "Java call: com.example.cases.Event.";

	static string[] Run(string input, string arguments = "com.example.game com.example.cases.Event") {
		ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll") + " " + arguments) {
			RedirectStandardInput = true, RedirectStandardOutput = true
		};
		using Process host = Process.Start(start);
		host.StandardInput.Write(input);
		// Closing input makes the host's ReadLine return null and end its loop; without it,
		// ReadToEnd would wait forever.
		host.StandardInput.Close();
		string[] lines = host.StandardOutput.ReadToEnd().Split('\n', StringSplitOptions.RemoveEmptyEntries);
		host.WaitForExit();
		return lines;
	}

	static string[] Calls(string input) {
		return Run(input).Where(line => line.StartsWith("Java call") || line.StartsWith("Copy")).ToArray();
	}

	[Fact]
	public void StartFindsEventClassAndKeepsOneCopy() {
		Assert.Equal(new[] { "Event Class: com.example.cases.Event", "Copy kept across scenes", "Copy destroyed" }, Run("load Menu\nload Level1\n"));
		// Package com.example.game gives com.example.cases.Event, while the bare game gives
		// cases.Event.
		Assert.Equal("Event Class: cases.Event", Run("load Menu\n", "game")[0]);
	}

	[Fact]
	public void NewSceneOnFirstAndChangedSceneNotOnReload() {
		// Reloading Menu sends no newScene, loading Level1 does, and the OnNewScene message sends
		// one more.
		Assert.Equal(new[] { "Copy kept across scenes", Event + "newScene", "Copy destroyed", "Copy destroyed", Event + "newScene", Event + "newScene" },
			Calls("load Menu\n1 Portrait\nload Menu\n1 Portrait\nload Level1\n1 Portrait\nOnNewScene\n"));
	}

	[Fact]
	public void PauseOnZeroTimeScaleResumeOnlyFromZero() {
		// Of the time scales 1, 0, 0, 1, 0.5, only the first 0 pauses and only the step from 0 to
		// 1 resumes.
		Assert.Equal(new[] { "Copy kept across scenes", Event + "newScene", Event + "pauseScene", Event + "resumeScene", Event + "pauseScene", Event + "resumeScene" },
			Calls("load Menu\n1 Portrait\n0 Portrait\n0 Portrait\n1 Portrait\n0.5 Portrait\nOnPauseEvent\nOnResumeEvent\n"));
	}

	[Fact]
	public void ApplicationInactiveReachesJava() {
		Assert.Equal(new[] { "Copy kept across scenes", Event + "applicationInactive" }, Calls("load Menu\nOnApplicationInactive\n"));
	}

	[Fact]
	public void OrientationChangeOnlyWhenOrientationDiffers() {
		Assert.Equal(2, Run("load Menu\n1 Unknown\n1 Portrait\n1 Portrait\n1 LandscapeLeft\n").Count(line => line == "HandleOrientationChangeEvent"));
	}

	[Fact]
	public void LabelOnlyInDebugMode() {
		Assert.Equal(2, Run("load Menu\n1 Portrait debug\n1 Portrait\n1 Portrait debug\n").Count(line => line == "AlraTec"));
	}

	[Fact]
	public void MissingEventClassIsLoggedAndRunGoesOn() {
		string[] lines = Run("load Menu\n1 Portrait\n0 Portrait\n1 Portrait\nOnApplicationInactive\n", "com.example.game");
		Assert.Contains("Exception: java.lang.ClassNotFoundException: com.example.cases.Event", lines);
		// There is one exception for each of the newScene, pause, resume and inactive sends that
		// the four later lines would trigger.
		Assert.Equal(4, lines.Count(line => line.StartsWith("NullReferenceException")));
		Assert.DoesNotContain(lines, line => line.StartsWith("Java call"));
	}
}
