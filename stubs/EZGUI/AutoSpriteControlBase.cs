// Stands in for EZ GUI's AutoSpriteControlBase, the base of its controls: text (shown by a child SpriteText),
// Data, and the input delegates. OnInput(ref POINTER_INFO) is what EZ GUI calls on a touch: a tap is a PRESS
// then a TAP event.
using UnityEngine;

public class AutoSpriteControlBase : SpriteRoot, IUIObject
{
	SpriteText _spriteText;
	EZInputDelegate _inputDelegate;

	public SpriteText spriteText
	{
		get
		{
			if (_spriteText == null)
			{
				GameObject textObj = new GameObject(name + "_text");
				textObj.active = gameObject.active;
				textObj.transform.parent = transform;
				_spriteText = textObj.AddComponent<SpriteText>();
			}
			return _spriteText;
		}
	}

	public virtual string Text
	{
		get { return _spriteText == null ? "" : _spriteText.Text; }
		set { spriteText.Text = value; }
	}

	public object Data { get; set; }

	public void SetInputDelegate(EZInputDelegate del)
	{
		_inputDelegate = del;
	}

	public void AddInputDelegate(EZInputDelegate del)
	{
		_inputDelegate += del;
	}

	public virtual void OnInput(ref POINTER_INFO ptr)
	{
		if (ptr.targetObj == null)
		{
			ptr.targetObj = this;
		}
		if (_inputDelegate != null)
		{
			_inputDelegate(ref ptr);
		}
	}
}
