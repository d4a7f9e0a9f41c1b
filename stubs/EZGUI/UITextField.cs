// Stands in for EZ GUI's UITextField: a TAP gives it focus (GotFocus); Commit() is the keyboard's Return: it
// calls the commit delegates, then the focus delegate with gotFocus false. Type by setting Text.
using UnityEngine;

public class UITextField : AutoSpriteControlBase, IKeyFocusable
{
	public delegate void FocusDelegate(UITextField field, bool gotFocus);

	FocusDelegate _focusDelegate;
	EZKeyboardCommitDelegate _commitDelegate;

	public string Content
	{
		get { return Text; }
	}

	public void SetFocusDelegate(FocusDelegate del)
	{
		_focusDelegate = del;
	}

	public void AddCommitDelegate(EZKeyboardCommitDelegate del)
	{
		_commitDelegate += del;
	}

	public void GotFocus()
	{
		if (_focusDelegate != null)
		{
			_focusDelegate(this, true);
		}
	}

	public void Commit()
	{
		if (_commitDelegate != null)
		{
			_commitDelegate(this);
		}
		if (_focusDelegate != null)
		{
			_focusDelegate(this, false);
		}
	}

	public override void OnInput(ref POINTER_INFO ptr)
	{
		base.OnInput(ref ptr);
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			GotFocus();
		}
	}
}
