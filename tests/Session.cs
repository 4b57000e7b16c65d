using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A start of the program in a save folder of its own: typed lines go through the example's
/// runner, and each call returns what they printed.
/// </summary>
class Session
{
	Runner runner;
	public string Save;

	public Session(string save = null, string resources = null)
	{
		Save = save ?? NewFolder();
		Capture(() => runner = new Runner(resources, Save));
	}

	public static string NewFolder()
	{
		string folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		return folder;
	}

	/// <summary>PlayerPrefs values that a session in this folder starts with.</summary>
	public static string Prefs(params object[] keysAndValues)
	{
		string folder = NewFolder();
		Host.SaveFolder = folder;
		for (int i = 0; i < keysAndValues.Length; i += 2) PlayerPrefs.SetInt((string)keysAndValues[i], (int)keysAndValues[i + 1]);
		return folder;
	}

	/// <summary>A session that has gone from the home screen into the chapter scene.</summary>
	public static Session Chapter(string scene = "Wa11", string save = null, string resources = null)
	{
		Session s = new Session(save, resources);
		s.Do("click LoadScreen LoadSceen HomeScreen\nclick Canvas/HomeScreen LoadLevel " + scene + "\nwait 0.2");
		return s;
	}

	public string Do(string script)
	{
		return Capture(() => { foreach (string line in script.Split('\n')) runner.Run(line); });
	}

	static string Capture(Action action)
	{
		TextWriter old = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { action(); }
		finally { Console.SetOut(old); }
		return output.ToString();
	}

	/// <summary>The last printed line of the object with that name, without its indent.</summary>
	public static string Line(string output, string name)
	{
		return output.Split('\n').Select(l => l.Trim()).LastOrDefault(l => l == name || l.StartsWith(name + " ")) ?? string.Empty;
	}

	public static int Count(string output, string text) { return Regex.Matches(output, Regex.Escape(text)).Count; }
}
