/*
 * Loads the scene for the configured level additively and asynchronously and hands the load to the
 * loading manager; without a config it returns to the start scene.
 */
using UnityEngine;

public class TorchLevelLoader : MonoBehaviour
{
	void Awake()
	{
		if( null == JDConfig.Instance )	// Editor에서 시작 할 때 체크
		{
			// A disabled script never gets Start, so Start's use of JDConfig is skipped.
			enabled = false;
			Application.LoadLevel( "JawDropper_Start" );
			return;
		}
	}

	void Start()
	{
		uint level_idx = JDConfig.Instance._levelIndex;
		// A direct test entry loads the scene by name instead of looking up the level table.
		if( JDConfig.Instance._testDirectEnterScene )
		{
			AsyncOperation async_load_op = Application.LoadLevelAdditiveAsync( JDConfig.Instance._sceneName );
			TorchLoadingManager.Instance.StartLoading( async_load_op );
		}
		else
		{
			string scene_name = TorchSceneLevelTable.Instance.GetSceneName( level_idx );
			if( null != scene_name )
			{
				AsyncOperation async_load_op = Application.LoadLevelAdditiveAsync( scene_name );
				TorchLoadingManager.Instance.StartLoading( async_load_op );
			}
			else
				TorchLogger.LogError( string.Format( "TorchLevelLoader: Not implemented scene !! - levelIndex {0}", level_idx ) );
		}
	}

	void Update()
	{
	}
}
