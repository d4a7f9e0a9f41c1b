using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Persistent loading page shown across scene loads, with a random tip; also serves the tips of
/// the resurrect menu. The tips come from _assetTips (tables "LoadingTip" and "ResurrectTip",
/// one column per language in LangID order: Korean, English, Japanese, Chinese Simplified,
/// Chinese Traditional).
/// </summary>
public class TorchLoadingManager : MonoBehaviour
{
	public GameObject _loadingPage;
	public SpriteText _textTip;
	public TextAsset _assetTips;

	private static TorchLoadingManager _instance = null;
	private List<string> _loadingTips = new List<string>();
	private List<string> _resurrectTips = new List<string>();

	public static TorchLoadingManager Instance
	{
		get { return _instance; }
	}

	void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(transform.gameObject);
		DontDestroyOnLoad(this);

		LoadTips();
		_loadingPage.SetActiveRecursively(false);
	}

	/// <summary>
	/// Reads the tips of the current language.
	/// </summary>
	public void LoadTips()
	{
		int column = (int)TorchStringTable.GetLangId() - 1;

		PridaRix.CSVTableReader reader = new PridaRix.CSVTableReader(_assetTips.text);
		readTips(reader.GetTable("LoadingTip"), column, _loadingTips);
		readTips(reader.GetTable("ResurrectTip"), column, _resurrectTips);
	}

	public void ShowLoadingPage()
	{
		_textTip.Text = randomTip(_loadingTips);
		_loadingPage.SetActiveRecursively(true);
	}

	/// <summary>
	/// Shows the page until the operation is done.
	/// </summary>
	public void StartLoading(AsyncOperation op)
	{
		if (!_loadingPage.active)
			ShowLoadingPage();
		StartCoroutine("Process_Loading", op);
	}

	public string GetRandomResurrectTip()
	{
		return randomTip(_resurrectTips);
	}

	IEnumerator Process_Loading(AsyncOperation op)
	{
		while (!op.isDone)
			yield return null;

		_loadingPage.SetActiveRecursively(false);
	}

	static void readTips(List<List<object>> table, int column, List<string> tips)
	{
		tips.Clear();
		foreach (List<object> row in table)
		{
			string tip = "" + row[column];
			if (tip.Length > 0)
				tips.Add(tip.Replace("\\n", "\n"));
		}
	}

	static string randomTip(List<string> tips)
	{
		if (0 == tips.Count)
			return string.Empty;
		return tips[UnityEngine.Random.Range(0, tips.Count)];
	}
}
