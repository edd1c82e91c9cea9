/*
 * Sends log calls to the Unity console by log type, adding the class and method names in brackets.
 * Plain logs and asserts print only when IsDebuggingEnabled is true, while warnings, errors and
 * exceptions print either way.
 */
using UnityEngine;

public class LogDebugger
{
	[SerializeField]
	public static bool IsDebuggingEnabled = false;

	public static void Log( string message, string className, string method, LogType type )
	{
		if ( IsDebuggingEnabled && ( type == LogType.Log || type == LogType.Assert ) )
			LogMessage( message, className, method );
		else if( type == LogType.Warning )
			LogWarning( message, className, method );
		else if( type == LogType.Error || type == LogType.Exception )
		    LogError( message, className, method );
	}

	private static void LogError( string message, string className, string method )
	{
		Debug.LogError( FormatMessage( message, className, method ) );
	}

	private static void LogWarning( string message, string className, string method )
	{
		Debug.LogWarning( FormatMessage( message, className, method ) );
	}

	private static void LogMessage( string message, string className, string method )
	{
		Debug.Log( FormatMessage( message, className, method ) );
	}

	private static string FormatMessage( string message, string className, string method )
	{
		// Example: ("Saved", "Shop", "Buy") gives "Saved   [Shop: Buy]", with three spaces before
		// the bracket.
		return string.Format("{0}   [{1}: {2}]", message, className, method);
	}
}
