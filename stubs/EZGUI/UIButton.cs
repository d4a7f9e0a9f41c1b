// Stands in for EZ GUI's UIButton: it holds its state; on a TAP it calls its input delegates, then the method
// named methodToInvoke on scriptWithMethodToInvoke (public or not, found up the class chain). A DISABLED
// button takes no input.
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

public class UIButton : AutoSpriteControlBase
{
	public enum CONTROL_STATE
	{
		NORMAL,
		ACTIVE,
		DISABLED
	}

	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";

	CONTROL_STATE _state;

	public bool controlIsEnabled
	{
		get { return _state != CONTROL_STATE.DISABLED; }
		set { SetControlState(value ? CONTROL_STATE.NORMAL : CONTROL_STATE.DISABLED); }
	}

	public void SetControlState(CONTROL_STATE s)
	{
		_state = s;
	}

	public override void OnInput(ref POINTER_INFO ptr)
	{
		if (!controlIsEnabled)
		{
			return;
		}
		base.OnInput(ref ptr);
		if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && scriptWithMethodToInvoke != null && methodToInvoke.Length > 0)
		{
			InvokeByName(scriptWithMethodToInvoke, methodToInvoke);
		}
	}

	static void InvokeByName(MonoBehaviour script, string method)
	{
		for (Type t = script.GetType(); t != null; t = t.BaseType)
		{
			MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			if (m != null)
			{
				try
				{
					m.Invoke(script, null);
				}
				catch (TargetInvocationException e)
				{
					ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				}
				return;
			}
		}
		Debug.Log("Trying to Invoke method: " + script.GetType().Name + "." + method + " couldn't be called.");
	}
}
