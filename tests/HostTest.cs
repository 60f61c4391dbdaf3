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
	protected readonly GameHost host;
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
		foreach (var pair in firstValues) pair.Key.SetValue(null, Copy(pair.Value));
		host = new GameHost(null);
	}

	public void Dispose() => File.Delete(prefsFile);

	/// <summary>Starts the program as the start command does, and runs the typed commands.</summary>
	protected void Play(params string[] commands)
	{
		if (Time.frameCount == 0) host.Start();
		foreach (var c in commands) Assert.True(host.Execute(c), c + "\n" + Output);
	}

	protected string Output => string.Join("\n", host.Log);

	protected void AssertNoErrors() => Assert.DoesNotContain(host.Log, l => l.StartsWith("Error:"));
}
