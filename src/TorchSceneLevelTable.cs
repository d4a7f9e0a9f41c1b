/*
 * Holds a fixed list of stages built once in the private constructor and looks them up by linear
 * scan, either by stage order or by level index. GetSceneName goes through the level-index lookup
 * and returns only the scene name. The single instance is created on first access to Instance.
 */
using System.Collections.Generic;

using obritia.Game;

/// <summary>
/// The stages: stage order (the stage menu's button number) to level index, scene and room type.
/// Several levels share a scene; the scene enables LevelRoot/&lt;levelIndex&gt;.
/// </summary>
public class TorchSceneLevelTable
{
	public class StageContext
	{
		public int _stageOrder;
		public int _stageIndex;
		public string _sceneName;
		public RoomType _levelType;
	}

	static TorchSceneLevelTable _instance = null;
	public static TorchSceneLevelTable Instance
	{
		get
		{
			if (null == _instance)
			{
				_instance = new TorchSceneLevelTable();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Kept in insertion order; both lookups return the first match, so a later row with the same
	/// order or index would never be found.
	/// </summary>
	List<StageContext> _stages = new List<StageContext>();

	TorchSceneLevelTable()
	{
		// single play: stage order 1..40 = level index 101..140
		add(1, 101, "JawDropper_Level_01", RoomType.Normal);
		// Each block of ten orders shares one scene: orders 1–10 load JawDropper_Level_01, 11–20
		// Level_02, 21–30 Level_03 and 31–40 Level_04, and the level index is always order + 100.
		add(2, 102, "JawDropper_Level_01", RoomType.Normal);
		add(3, 103, "JawDropper_Level_01", RoomType.Normal);
		add(4, 104, "JawDropper_Level_01", RoomType.Normal);
		add(5, 105, "JawDropper_Level_01", RoomType.Normal);
		add(6, 106, "JawDropper_Level_01", RoomType.Normal);
		add(7, 107, "JawDropper_Level_01", RoomType.Normal);
		add(8, 108, "JawDropper_Level_01", RoomType.Normal);
		add(9, 109, "JawDropper_Level_01", RoomType.Normal);
		add(10, 110, "JawDropper_Level_01", RoomType.Normal);
		add(11, 111, "JawDropper_Level_02", RoomType.Normal);
		add(12, 112, "JawDropper_Level_02", RoomType.Normal);
		add(13, 113, "JawDropper_Level_02", RoomType.Normal);
		add(14, 114, "JawDropper_Level_02", RoomType.Normal);
		add(15, 115, "JawDropper_Level_02", RoomType.Normal);
		add(16, 116, "JawDropper_Level_02", RoomType.Normal);
		add(17, 117, "JawDropper_Level_02", RoomType.Normal);
		add(18, 118, "JawDropper_Level_02", RoomType.Normal);
		add(19, 119, "JawDropper_Level_02", RoomType.Normal);
		add(20, 120, "JawDropper_Level_02", RoomType.Normal);
		add(21, 121, "JawDropper_Level_03", RoomType.Normal);
		add(22, 122, "JawDropper_Level_03", RoomType.Normal);
		add(23, 123, "JawDropper_Level_03", RoomType.Normal);
		add(24, 124, "JawDropper_Level_03", RoomType.Normal);
		add(25, 125, "JawDropper_Level_03", RoomType.Normal);
		add(26, 126, "JawDropper_Level_03", RoomType.Normal);
		add(27, 127, "JawDropper_Level_03", RoomType.Normal);
		add(28, 128, "JawDropper_Level_03", RoomType.Normal);
		add(29, 129, "JawDropper_Level_03", RoomType.Normal);
		add(30, 130, "JawDropper_Level_03", RoomType.Normal);
		add(31, 131, "JawDropper_Level_04", RoomType.Normal);
		add(32, 132, "JawDropper_Level_04", RoomType.Normal);
		add(33, 133, "JawDropper_Level_04", RoomType.Normal);
		add(34, 134, "JawDropper_Level_04", RoomType.Normal);
		add(35, 135, "JawDropper_Level_04", RoomType.Normal);
		add(36, 136, "JawDropper_Level_04", RoomType.Normal);
		add(37, 137, "JawDropper_Level_04", RoomType.Normal);
		add(38, 138, "JawDropper_Level_04", RoomType.Normal);
		add(39, 139, "JawDropper_Level_04", RoomType.Normal);
		add(40, 140, "JawDropper_Level_04", RoomType.Normal);

		// not in the stage menu: order 0
		add(0, 301, "JawDropper_Level_PVP", RoomType.DeathMatch);
		// These rows can be reached only through GetStageContextByStageIndex, e.g. 901 gives the
		// tower scene.
		add(0, 901, "JawDropper_Level_Tower", RoomType.Tower);
	}

	void add(int stageOrder, int stageIndex, string sceneName, RoomType levelType)
	{
		StageContext stage = new StageContext();
		stage._stageOrder = stageOrder;
		stage._stageIndex = stageIndex;
		stage._sceneName = sceneName;
		stage._levelType = levelType;
		_stages.Add(stage);
	}

	// null for a stage order without a stage
	public StageContext GetStageContext(int stageOrder)
	{
		// Rejecting order 0 before the scan means the PVP and tower rows, which both carry order
		// 0, are never returned here.
		if (stageOrder <= 0)
		{
			return null;
		}

		foreach (StageContext stage in _stages)
		{
			if (stage._stageOrder == stageOrder)
			{
				return stage;
			}
		}
		return null;
	}

	public StageContext GetStageContextByStageIndex(uint levelIndex)
	{
		foreach (StageContext stage in _stages)
		{
			// Comparing the int field with the uint argument promotes both to long, so the
			// comparison is exact for every stored index.
			if (stage._stageIndex == levelIndex)
			{
				return stage;
			}
		}
		return null;
	}

	public string GetSceneName(uint levelIndex)
	{
		StageContext stage = GetStageContextByStageIndex(levelIndex);
		// An unknown level index such as 141 gives null rather than a scene name; 115 gives
		// JawDropper_Level_02.
		if (null == stage)
		{
			return null;
		}
		return stage._sceneName;
	}
}
