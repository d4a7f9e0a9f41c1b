using UnityEngine;

/// <summary>
/// The game's log calls; each goes to the engine's log.
/// </summary>
public static class TorchLogger
{
	public static void Log(string message)
	{
		Debug.Log(message);
	}

	public static void LogWarning(string message)
	{
		Debug.LogWarning(message);
	}

	public static void LogError(string message)
	{
		Debug.LogError(message);
	}
}
