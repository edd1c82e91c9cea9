/*
 * Wraps PlayerPrefs so that every write also sets the isDirty key to 1 and saves to disk straight
 * away. Reads pass straight through and return the caller's default when a key is missing.
 */
using UnityEngine;

public class RemotePlayerPrefs
{
	public static void SetInt( string key, int value )
	{
		PlayerPrefs.SetInt( key, value );
		// Marks that stored data has changed. Nothing in this class clears the mark.
		PlayerPrefs.SetInt( "isDirty", 1 );
		PlayerPrefs.Save();
	}

	public static void SetFloat( string key, float value )
	{
		PlayerPrefs.SetFloat( key, value );
		PlayerPrefs.SetInt( "isDirty", 1 );
		PlayerPrefs.Save();
	}

	public static void SetString( string key, string value )
	{
		PlayerPrefs.SetString( key, value );
		PlayerPrefs.SetInt( "isDirty", 1 );
		PlayerPrefs.Save();
	}
	
	public static int GetInt( string key, int defaultValue  )
	{
		return PlayerPrefs.GetInt( key, defaultValue );
	}

	public static float GetFloat( string key, float defaultValue  )
	{
		return PlayerPrefs.GetFloat( key, defaultValue );
	}
	
	public static string GetString( string key, string defaultValue  )
	{
		return PlayerPrefs.GetString( key, defaultValue );
	}
}
