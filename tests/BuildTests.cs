/*
 * Checks two helpers against what they print and store: LogDebugger's filtering by log type and
 * its debugging switch, and RemotePlayerPrefs' round trip of int, float and string values through
 * a PlayerPrefs file with its isDirty flag.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BuildTests : Play
{
	[Fact]
	public void LogDebuggerPrintsLogsOnlyWhileDebuggingAndProblemsAlways()
	{
		int from = Output.Length;
		LogDebugger.Log("hidden", "Shop", "Buy", LogType.Log);
		LogDebugger.Log("careful", "Shop", "Buy", LogType.Warning);
		LogDebugger.Log("broken", "Shop", "Buy", LogType.Exception);
		LogDebugger.IsDebuggingEnabled = true;
		LogDebugger.Log("Saved", "Shop", "Buy", LogType.Assert);
		LogDebugger.IsDebuggingEnabled = false;
		// Only three lines are expected: the plain Log is dropped while debugging is off, Warning
		// and Exception always print with their prefixes, and the Assert prints while debugging is
		// on.
		Assert.Equal(new[] { "Warning: careful   [Shop: Buy]", "Error: broken   [Shop: Buy]", "Saved   [Shop: Buy]" },
			Output.Substring(from).Split('\n', System.StringSplitOptions.RemoveEmptyEntries).Select(l => l.Trim()));
	}

	[Fact]
	public void RemotePlayerPrefsStoreMarkDirtyAndSave()
	{
		string file = Path.GetTempFileName();
		PlayerPrefs.Load(file);
		RemotePlayerPrefs.SetInt("cash", 1500);
		RemotePlayerPrefs.SetFloat("volume", 0.5f);
		RemotePlayerPrefs.SetString("access", "hj");
		// Loading the same file again before reading checks that the values survived the reload
		// rather than only staying in memory.
		PlayerPrefs.Load(file);
		Assert.Equal(1500, RemotePlayerPrefs.GetInt("cash", 0));
		Assert.Equal(0.5f, RemotePlayerPrefs.GetFloat("volume", 0f));
		Assert.Equal("hj", RemotePlayerPrefs.GetString("access", ""));
		Assert.Equal(1, PlayerPrefs.GetInt("isDirty"));
		// A key that was never set returns the default passed in, 7 here.
		Assert.Equal(7, RemotePlayerPrefs.GetInt("kills", 7));
		File.Delete(file);
	}
}
