// Stands in for EZ GUI's UIRadioBtn: it holds its Value; a TAP checks it. Checking one unchecks the other
// radio buttons under the same parent; each button whose Value changes calls its value-changed delegate.
using UnityEngine;

public class UIRadioBtn : AutoSpriteControlBase
{
	bool _value;
	EZValueChangedDelegate _changeDelegate;

	public bool Value
	{
		get { return _value; }
		set
		{
			if (_value == value)
			{
				return;
			}
			_value = value;
			if (value && transform.parent != null)
			{
				for (int i = 0; i < transform.parent.GetChildCount(); i++)
				{
					UIRadioBtn other = transform.parent.GetChild(i).GetComponent<UIRadioBtn>();
					if (other != null && other != this)
					{
						other.Value = false;
					}
				}
			}
			if (_changeDelegate != null)
			{
				_changeDelegate(this);
			}
		}
	}

	public void SetValueChangedDelegate(EZValueChangedDelegate del)
	{
		_changeDelegate = del;
	}

	public override void OnInput(ref POINTER_INFO ptr)
	{
		base.OnInput(ref ptr);
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
		{
			Value = true;
		}
	}
}
