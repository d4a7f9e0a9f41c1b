using UnityEngine;

/// <summary>
/// Hooks a boss mob's own behaviour into TorchMobAIController. The mob asks for this component
/// on itself; each hook does nothing by default, and the bool hooks let the hit go on.
/// </summary>
public class TorchAIStrategy : MonoBehaviour
{
	public virtual void StartWarp()
	{
	}

	public virtual void EndWarp()
	{
	}

	public virtual void CancelAttack(Transform target)
	{
	}

	public virtual void StartNotiForPowerfulAttack(Transform target, TorchMobAIController.AttackContext atkContext)
	{
	}

	public virtual void StartAttack(Transform target, TorchMobAIController.AttackContext atkContext)
	{
	}

	public virtual void EndAttack(Transform target, TorchMobAIController.AttackContext atkContext)
	{
	}

	// false cancels the mob's hit reaction
	public virtual bool ProcessHit_StatusAttr(TorchCharacterController.HitStatusAttr attr)
	{
		return true;
	}

	public virtual void EndHitState(TorchCharacterController.HitStatusAttr attr)
	{
	}

	// false consumes the hit before the mob applies it
	public virtual bool ProcessHit_Local(Transform attacker, uint skillIndex, uint comboIndex, uint hitDetectIndex
										, int damage, TorchCharacterController.HitStatusAttr applyAttr
										, bool isProjectile, bool isCritical, Vector3 skillStartPos, float skillStartRotY)
	{
		return true;
	}
}
