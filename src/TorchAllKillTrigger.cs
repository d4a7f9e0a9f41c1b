/*
 * Trigger that fires once no living mob remains, then opens or closes configured gates. Each frame
 * after its previous trigger has fired, it counts toward _checkTime. In offline mode it then scans
 * the object table for mob AI controllers not in the dead state and sets _triggered when none are
 * found. triggerActions returns true only on the first firing, which notifies the local player and
 * processes each gate context.
 */
using UnityEngine;
using System.Collections;

public class TorchAllKillTrigger : TorchTrigger {

	[System.Serializable]
	public class GateControlContext
	{
		public Transform _gate;
		public bool _openGate = false;
		public bool _processWhenApproached = true;
	}
	public GateControlContext[] _gateContexts;
	
	private float _elapsed = 0f;
	public float _checkTime = 0.5f;
	private bool _expired = false;

	void Update () {

		// Unlike isPrevTriggered alone, this also returns when no previous trigger is set, so this
		// trigger runs only when chained after another.
		if (null == _checkPrevTrigger || !isPrevTriggered())
			return;

		_elapsed += Time.deltaTime;
		
		// With _checkTime 0.5 the scan runs about twice a second; _elapsed resets to 0 rather than
		// subtracting, so leftover time is dropped.
		if (_elapsed >= _checkTime)
		{
			_elapsed = 0f;

			if (Network.Instance._offlineMode) 
			{
				int aliveMobCount = 0;
				foreach (System.Collections.DictionaryEntry kv in ObjectManager.Instance.GetObjectTable())
				{
					Transform obj = kv.Value as Transform;
					TorchMobAIController controller = obj.GetComponent<TorchMobAIController>();
					if (null != controller && TorchCharacterController.eCharState.e_Dead != controller.GetCharState())
					{
						aliveMobCount++;
					}
				}
				if(aliveMobCount == 0)
				{
					_triggered = true;
					TorchLogger.Log(string.Format("AllKillTrigger is called {0}, check time {1}", gameObject.name, _checkTime));
				}
			}
			
		}

		if (triggerActions()) 
		{
			TorchPCLocalController pc = ObjectManager.Instance.GetLocalPC().GetComponent<TorchPCLocalController>();
			if (null != pc & null != _targeObj)
				pc.OnNotifyAllKill(_targeObj.transform);
			
			if (null == _gateContexts) {
				return;
			}
			
			foreach(GateControlContext ctx in _gateContexts)
			{
				if (null == ctx._gate)
					continue;
				GateBehaviour g = ctx._gate.GetComponent<GateBehaviour>();
				if (null == g)
					continue;

				// _openGate chooses opening or closing; with _processWhenApproached the gate gets
				// the player transform and 4 for opening or 2.5 for closing, otherwise Open or
				// Close is called directly.
				if (ctx._openGate)
				{
					if (ctx._processWhenApproached)
					{
						g.Process_WhenApproached(pc.transform, 4f, true);
					}
					else
					{
						g.Open();
					}
				}
				else
				{
					if (ctx._processWhenApproached)
					{
						g.Process_WhenApproached(pc.transform, 2.5f, false);
					}
					else
					{
						g.Close();
					}
				}
			}
		}
	}
}
