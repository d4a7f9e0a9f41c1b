/*
 * Base for skill projectiles. It stores the hit data that subclasses use when they apply damage.
 * In LateUpdate it either steers the projectile toward a target or pins it to the owner's socket.
 */
using UnityEngine;

public class ProjectileBase : MonoBehaviour
{
	public bool _chaseTarget = false;
	public float _chaseThresholdCos = 0.17f;
	
	protected int _damage = 50;
	protected Transform _Owner;	
	protected Transform _Socket = null;
	protected Transform _target = null;
	protected uint _skillIndex;
	protected TorchCharacterController.HitStatusAttr _applyAttr;
	private bool _bChaseFinished = false;
	protected bool _critical = false;
	protected Vector3 _skillStartPos;
	protected float _skillStartRotY;
	
	/// <summary>
	/// The owner must be non-null because its pose is recorded. A null attr keeps the previous
	/// _applyAttr.
	/// </summary>
	public virtual void Initialize(int damage, Transform owner, Transform target, uint skillIndex, TorchCharacterController.HitStatusAttr attr, Transform socket, bool critical)
	{
		_damage = damage;			
		_Owner = owner;
		_target = target;
		_Socket = socket;
		_skillIndex = skillIndex;			
		if (attr != null)
		{
			_applyAttr = attr;
		}
		_bChaseFinished = false;
		_critical = critical;

		_skillStartPos = owner.position;
		_skillStartRotY = owner.rotation.eulerAngles.y;
	}

	public Vector3 SkillStartPos
	{
		get
		{
			return _skillStartPos;
		}
	}

	public float SkillStartRotY
	{
		get
		{
			return _skillStartRotY;
		}
	}
	
	void LateUpdate()
	{
		// Chasing has priority. The socket branch runs only when chasing is off, there is no
		// target, or the chase has finished.
		if (_chaseTarget && _target && !_bChaseFinished)
		{
			// The direction is flattened so only yaw is steered. A target at the same spot gives a
			// zero vector with a dot product of 0, which ends the chase.
			Vector3 dir = _target.transform.position - transform.position;
			dir.y = 0;
			// 0.17 keeps steering only while the target is within about 80 degrees of forward; the
			// turn is capped at 0.5 degrees per frame. Once the target leaves that cone, the chase
			// stays finished until Initialize runs again.
			if (Vector3.Dot(transform.forward, dir.normalized) > _chaseThresholdCos)
			{
				transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(dir), 0.5f);
			}
			else
			{
				_bChaseFinished = true;
			}
		}
		else if (null != _Socket)
		{
			TorchCharacterController myCharacterController = _Owner.GetComponent<TorchCharacterController>();
			if (null != myCharacterController)
			{
				// A socketed projectile lives only while its owner is attacking.
				if (myCharacterController.IsAttackState() == false)
				{
					Destroy(gameObject, 0.0f);
				}
				else
				{
					transform.position = _Socket.position;
					transform.rotation = _Owner.rotation;
				}				
			}
		}
	}
}
