// Stands in for the DebugConsole script: its messages go to the log.
using UnityEngine;

public class DebugConsole
{
	public static void LogWarning(string message)
	{
		Debug.Log("Warning: " + message);
	}

	public static void LogError(string message)
	{
		Debug.Log("Error: " + message);
	}
}
