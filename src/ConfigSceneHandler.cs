/*
 * Prepares persistent game data before the menu loads, then seeds the random generator and starts
 * loading the menu scene asynchronously.
 */
using UnityEngine;
using System;

public class ConfigSceneHandler : MonoBehaviour
{
	void Awake ()
	{
		DontDestroyOnLoad(transform.gameObject);
		DontDestroyOnLoad( this );

		PridaRix.JDGameData.GetInstallId ();
		PridaRix.JDGameData.GameDataError loadError = PridaRix.JDGameData.LoadGameData();
		
		
		// A failed load is retried once, and data is reset only if the retry also fails; the error
		// recorded afterwards is always the first attempt's result.
		if(loadError != PridaRix.JDGameData.GameDataError.e_OK && PridaRix.JDGameData.LoadGameData() != PridaRix.JDGameData.GameDataError.e_OK)
			PridaRix.JDGameData.ResetGameData();
		
		PridaRix.JDGameData.SetGameDataError(loadError);
	}

	// Use this for initialization
	void Start ()
	{
		UnityEngine.Random.seed = (int) DateTime.Now.Ticks;
		Application.LoadLevelAsync("JawDropper_Menu");
		enabled = false;
	}

}
