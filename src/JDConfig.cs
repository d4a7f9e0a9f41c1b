using UnityEngine;
using obritia.Game;

/// <summary>
/// Persistent object of the start scene holding what the menus and the level scenes hand each
/// other: the menu to return to, the room type, level and stage. Instance is null when play did
/// not start in the start scene.
/// </summary>
public class JDConfig : MonoBehaviour
{
	public class Versions
	{
		public string clientVer_ = "1.0.1";
	}

	public const uint TowerKeyPriceGem = 3;
	public const uint ResurrectGemPrice = 5;

	public bool _menuPhase = true;
	public string _menuName = string.Empty;
	public RoomType _roomType = RoomType.Normal;
	public uint _levelIndex = 0;
	public uint _stageNo = 0;
	public string _sceneName = string.Empty;
	public bool _isNetworkPlay = false;
	public bool _inGameSaveAlways = true;
	public bool _testDirectEnterScene = false;
	public string _id = string.Empty;
	public Versions versions_ = new Versions();

	private static JDConfig _instance = null;
	public static JDConfig Instance
	{
		get { return _instance; }
	}

	void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(transform.gameObject);
		DontDestroyOnLoad(this);
	}

	public bool IsPVP()
	{
		return RoomType.DeathMatch == _roomType;
	}

	public bool IsSingleNormal()
	{
		return RoomType.Normal == _roomType;
	}

	public bool IsSingleTimeAttack()
	{
		return RoomType.TimeAttack_Single == _roomType;
	}

	public bool IsMultiTimeAttack()
	{
		return RoomType.TimeAttack_Network == _roomType;
	}

	public bool IsUnlimitTower()
	{
		return RoomType.Tower == _roomType;
	}

	/// <summary>
	/// True for single and network time attack and for the unlimited tower, which also runs
	/// against the clock.
	/// </summary>
	public bool IsTimeAttack()
	{
		return IsSingleTimeAttack() || IsMultiTimeAttack() || IsUnlimitTower();
	}
}
