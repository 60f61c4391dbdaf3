// The base of every test: a fresh engine, an empty prefs file and the game's and plug-ins' static
// fields back at their first values, then the host's scenes and typed commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class HostTest : IDisposable
{
	static readonly Dictionary<FieldInfo, object> firstValues = new Dictionary<FieldInfo, object>();
	protected GameHost host;
	readonly string prefsFile = Path.Combine(Path.GetTempPath(), "skating-prefs-" + Guid.NewGuid());

	static HostTest()
	{
		foreach (var assembly in new[] { typeof(Game).Assembly, typeof(UIManager).Assembly })
			foreach (var type in assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition))
				foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.IsInitOnly) firstValues[f] = Copy(f.GetValue(null));
	}

	static object Copy(object value) => value is Array a ? a.Clone() : value is HashSet<string> h ? new HashSet<string>(h) : value;

	protected HostTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
		host = Restart();
	}

	/// <summary>Starts the program anew, as a new process would, on the same prefs file.</summary>
	protected GameHost Restart()
	{
		foreach (var pair in firstValues) pair.Key.SetValue(null, Copy(pair.Value));
		UnityEngine.Random.seed = 1;
		return host = new GameHost(null);
	}

	public void Dispose() => File.Delete(prefsFile);

	/// <summary>Starts the program as the start command does, and runs the typed commands.</summary>
	protected void Play(params string[] commands)
	{
		if (Time.frameCount == 0) host.Start();
		foreach (var c in commands) Assert.True(host.Execute(c), c + "\n" + Output);
	}

	protected string Output => string.Join("\n", host.Log);

	/// <summary>Launches and waits until the menu's title and buttons are in and taps are let through.</summary>
	protected void Launch() => Play("wait 3.5");

	/// <summary>From launch to the skater list.</summary>
	protected void ToSkaters()
	{
		Launch();
		Play("click Play", "wait 1.2");
	}

	/// <summary>From launch through the skater and rink lists to the program screen.</summary>
	protected void ToProgramScreen(int skater = 1, int rink = 1)
	{
		ToSkaters();
		Play("click Player Item(Clone) " + skater, "wait 1.2", "click Rink Item(Clone) " + rink, "wait 1.2");
	}

	/// <summary>From launch to a round of that program, its round title in and the rink taking taps.</summary>
	protected void StartRound(string program = "Short Program", int skater = 1, int rink = 1)
	{
		ToProgramScreen(skater, rink);
		Play("click " + program, "wait 2");
	}

	/// <summary>The text of the active TextMesh on the object of that name.</summary>
	protected static string Text(string name) => GameObject.Find(name).GetComponent<TextMesh>().text;

	/// <summary>The lines the last `show` printed.</summary>
	protected string Shown()
	{
		int start = host.Log.FindLastIndex(l => l.StartsWith("scene: "));
		return string.Join("\n", host.Log.Skip(start));
	}

	protected void AssertNoErrors() => Assert.DoesNotContain(host.Log, l => l.StartsWith("Error:"));
}
