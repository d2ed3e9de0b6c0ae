using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Drives the example's levels with the example's own commands.
/// </summary>
static class Host {

	/// <summary>Clears PlayerPrefs, runs the commands (prefs to set) and loads the level.</summary>
	public static void Start (string level, params string[] before) {
		PlayerPrefs.DeleteAll ();
		Time.timeScale = 1f;
		Engine.quitting = false;
		Run (before);
		Run ("load " + level);
	}

	/// <summary>An operation level, running: its first frame, then StartGameIsPlay.</summary>
	public static void Operation (params string[] before) {
		Start ("Game", before);
		Run ("frames 1", "click GameManager StartGameIsPlay");
	}

	public static void Run (params string[] commands) {
		foreach (string command in commands) {
			Program.Run (command);
		}
	}

	/// <summary>What the commands write to the log.</summary>
	public static string Log (params string[] commands) {
		var output = Console.Out;
		var log = new StringWriter ();
		Console.SetOut (log);
		try {
			Run (commands);
		} finally {
			Console.SetOut (output);
		}
		return log.ToString ();
	}

	public static GameObject Obj (string name) {
		return Program.Named (name);
	}

	public static T Get<T> (string name) where T : class {
		return Obj (name).GetComponent<T> ();
	}

	public static bool Shown (string name) {
		return Obj (name).activeSelf;
	}

	public static string Text (string name) {
		return Get<Text> (name).text;
	}

	public static int Pref (string key) {
		return PlayerPrefs.GetInt (key);
	}

	public static void Near (Vector3 expected, Vector3 actual, float tolerance = 1e-3f) {
		Assert.True ((expected - actual).magnitude < tolerance, "expected " + expected + ", got " + actual);
	}
}
