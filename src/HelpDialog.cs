/*
 * Three-page help overlay. OnEnable fills every label from the string table, shows the move page,
 * hides the attack and rage pages, and scales the dialog in when no menu is open. Each OnTouch
 * advances from move to attack to rage. A touch on the rage page destroys the dialog, so help
 * needs a new instance to show again. The nested serializable classes group each page's panel with
 * its labels for inspector assignment.
 */
using System;
using UnityEngine;

public class HelpDialog : MonoBehaviour
{
	[Serializable]
	public class HelpMove
	{
		public	GameObject	_panel;
		
		public	SpriteText	_title;
		public	SpriteText	_playerStateTitle;
		public	SpriteText	_playerStateDesc;
		public	SpriteText	_potionTitle;
		public	SpriteText	_potionDesc;
		public	SpriteText	_moveTitle;
		public	SpriteText	_moveDesc;
	}
	
	[Serializable]
	public class HelpAttack
	{
		public	GameObject 	_panel;
		
		public	SpriteText	_title;
		public	SpriteText	_combo1;
		public	SpriteText	_combo2;
		public	SpriteText	_combo3;
		public	SpriteText	_attackTitle;
		public	SpriteText	_attackDesc;
	}
	
	[Serializable]
	public class HelpRage
	{
		public	GameObject 	_panel;
	
		public	SpriteText	_title;
		public	SpriteText	_rage1;
		public	SpriteText	_rage2;
		public	SpriteText	_rage3;
	}
	
	public HelpMove				_helpMove;
	public HelpAttack			_helpAttack;
	public HelpRage				_helpRage;
	
	public	SpriteText		_touchScreen;
	
	void OnEnable ()
	{	
		_helpMove._title.Text = TorchStringTable.Instance.GetString("help_move_status");
		_helpMove._playerStateTitle.Text = TorchStringTable.Instance.GetString("help_playerstate_title");
		_helpMove._playerStateDesc.Text = TorchStringTable.Instance.GetString("help_playerstate_desc");
		_helpMove._potionTitle.Text = TorchStringTable.Instance.GetString("help_potion_title");
		_helpMove._potionDesc.Text = TorchStringTable.Instance.GetString("help_potion_desc");
		_helpMove._moveTitle.Text = TorchStringTable.Instance.GetString("help_move_title");
		_helpMove._moveDesc.Text = TorchStringTable.Instance.GetString("help_move_desc");
		
		_helpAttack._title.Text = TorchStringTable.Instance.GetString("help_attack");
		_helpAttack._attackTitle.Text = TorchStringTable.Instance.GetString("help_attack_title");
		_helpAttack._attackDesc.Text = TorchStringTable.Instance.GetString("help_attack_desc");
		// help_combo is a format string. The same text is filled with 1, 2 and 3 for the three
		// combo labels.
		_helpAttack._combo1.Text = string.Format(TorchStringTable.Instance.GetString("help_combo"), 1);
		_helpAttack._combo2.Text = string.Format(TorchStringTable.Instance.GetString("help_combo"), 2);
		_helpAttack._combo3.Text = string.Format(TorchStringTable.Instance.GetString("help_combo"), 3);
		
		_helpRage._title.Text = TorchStringTable.Instance.GetString("help_rage");
		_helpRage._rage1.Text = TorchStringTable.Instance.GetString("help_rage1");
		_helpRage._rage2.Text = TorchStringTable.Instance.GetString("help_rage2");
		_helpRage._rage3.Text = TorchStringTable.Instance.GetString("help_rage3");
		
		_touchScreen.Text = TorchStringTable.Instance.GetString("help_next");
		
		// Every enable restarts on the move page.
		_helpMove._panel.SetActiveRecursively(true);
		_helpAttack._panel.SetActiveRecursively(false);
		_helpRage._panel.SetActiveRecursively(false); 
		
		// The scale-in animation is skipped while the menu-phase flag is set.
		if (!JDConfig.Instance._menuPhase)
		{
			AnimateScale.Do(gameObject,
				EZAnimation.ANIM_MODE.FromTo,
				0.001f * Vector3.one, 
				Vector3.one,
				new EZAnimation.Interpolator(EZAnimation.cubicOut),
				0.5f, 0f, null, null);
		}
	}
	
	void OnTouch ()
	{
		// The current page is read from which panel is active; it is not stored separately.
		if (_helpMove._panel.active)
		{
			_helpMove._panel.SetActiveRecursively(false);
			_helpAttack._panel.SetActiveRecursively(true);
		}
		else if (_helpAttack._panel.active)
		{
			_helpAttack._panel.SetActiveRecursively(false);
			_helpRage._panel.SetActiveRecursively(true);	
		} 
		else
		{
			_helpRage._panel.SetActiveRecursively(false);
			// Any state where neither the move nor the attack page is active, including the rage
			// page, closes the dialog.
			Destroy (gameObject);
		}
	}
}
