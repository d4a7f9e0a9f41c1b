/*
 * Displays gold, gem and BP from saved game data. Awake registers the instance, Start fills the
 * texts once, and other code calls UpdateUI through Instance to refresh after the values change.
 */
using UnityEngine;

public class GoldGemBPController : MonoBehaviour
{
	public	SpriteText		_textGold;
	public	SpriteText		_textGem;
	public	SpriteText		_textBP;
	
	public	static GoldGemBPController Instance
	{
		get {return _instance;}
	}
	
	private static GoldGemBPController _instance = null;
	
	void Awake ()
	{
		// The last instance to wake replaces any earlier one.
		_instance = this;
	}
	
	void OnEnable ()
	{
		// 보여질 때마다 화면내에 오도록 처리.
		BroadcastMessage("PositionOnScreen", SendMessageOptions.DontRequireReceiver);
	}
	
	// Use this for initialization
	void Start () 
	{
		UpdateUI();
	}
	
	public void UpdateUI ()
	{
		_textGold.Text = PridaRix.JDGameData.Gold.ToString();
		_textGem.Text = PridaRix.JDGameData.Gem.ToString();
		_textBP.Text = PridaRix.JDGameData.BP.ToString();
	}
}
